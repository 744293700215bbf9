/*
 * Keeps the PTZ button, the main PTZ bar, the heads-up display (HUD) overlay and the tear-off PTZ
 * bar in step with the selected workspace tile and with the user's site privileges. Tile selection
 * events go to OnSeletectedTileChanged. It closes the HUD on the old tile and checks the
 * "EnablePTZMenuItems" action-catalog gate. It then enables the PTZ button only for a camera that
 * supports PTZ, plays in LiveOrPlayback mode and may be controlled, and in that case requests a
 * PTZ manager without waiting. Turning the button on cascades into EnablePTZButtonsByPrivilege,
 * which enables or disables the individual bar controls by lock and configuration privilege.
 * Command handlers show or hide the HUD and digital zoom on a player taken from
 * EventArgs<IPlayer>, or from GetCameraAsPlayer otherwise, and several entry points first re-post
 * themselves to the UI thread through UISyncContextControl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using System.Diagnostics;

namespace Syravex.Video.Modules.Ptz
{
    public partial class PtzModuleController : WorkItemController
    {
        /// <summary>
        /// Sets the bar's individual controls from the site privileges of the camera in the
        /// selected tile. With no workspace service, no selected player tile or no camera from
        /// GetCameraFromPlayer, nothing is changed and the controls keep their previous state.
        /// EnablePtzButton calls this every time it turns a button on.
        /// </summary>
        public void EnablePTZButtonsByPrivilege()
        {
            IWorkSpaceService wss = this.WorkItem.Services.Get<IWorkSpaceService>();
            IPlayerTile player = null;
            if (wss != null)
                player = wss.SelectedTile as IPlayerTile;

            IReviewCamera camera = GetCameraFromPlayer(player);
            if (camera != null)
            {
                bool hasPtzCameraConfigurationPrivilege = HasPtzCameraConfigurationPrivilege(camera.SiteID);
                bool hasPtzLockPrivilege = HasPtzLockPrivilege(camera.SiteID);
                
                // The lock button depends only on the lock privilege, independent of the
                // configuration privilege below.
                m_MainPtzBar.PtzLockBtn.Enabled = hasPtzLockPrivilege;
                // Chained assignment: the menu, auxiliary, focus, iris, pattern and preset
                // controls all take the configuration privilege value together.
                m_MainPtzBar.MenuBtn.Enabled = m_MainPtzBar.AuxiliaryBtn.Enabled = m_MainPtzBar.FocusButton.Enabled = m_MainPtzBar.IrisButton.Enabled = m_MainPtzBar.CmbPatterns.Enabled = m_MainPtzBar.CmbPresets.Enabled = hasPtzCameraConfigurationPrivilege;
                
                if (hasPtzCameraConfigurationPrivilege)
                {
                    // Fired in global scope only when configuration is allowed, so capability
                    // updates are requested only when those controls are usable.
                    base.WorkItem.EventTopics["UpdatePTZSupportedCapabilities"].Fire(this, EventArgs.Empty, base.WorkItem, PublicationScope.Global);
                }
            }
        }

        /// <summary>
        /// The closeMainBar flag starts true and is cleared only when the new tile shows a camera
        /// whose PTZ button gets enabled. At the end, a true flag closes the main bar and releases
        /// the pressed button. Any exception is logged and shown to the user as a localized message
        /// box instead of propagating to the event broker.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSeletectedTileChanged(object sender, SelectedTileChangedEventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - On Seletected Tile Changed");
            try
            {
                bool closeMainBar = true;
                // The old tile's HUD is closed here only when both the old and the new tile exist.
                if (args != null && args.OldTile != null && args.NewTile != null)
                {
                    //close old player ptz HUD
                    CloseHudForTile(args.OldTile);
                }

                //check if action cataloge of PTZ is enabled
                IActionCatalogService acs = this.WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                // When the action catalog denies PTZ menu items, PTZ is turned off for the new
                // tile whatever its camera or privileges, and the method returns before any camera
                // check.
                bool enabled = acs.CanExecute("EnablePTZMenuItems", this.WorkItem, null, null);
                if (!enabled)
                {
                    EnablePtzButton(m_PTZButton, false);
                    CloseHudForTile(args.OldTile);

                    CloseMainPtzBar();
                    CloseMainPtzBar();
                    ChangePressedPtzButton(m_PTZButton, false);

                    // The new tile's PTZ context menu is disabled only when the tile is a player
                    // with something playing.
                    IPlayerTile newPlayer = args.NewTile as IPlayerTile;
                    if (newPlayer != null && newPlayer.PlayingItem != null)
                    {
                        SetPtzContextMenuStatus(args.NewTile, false);
                    }
                    return;
                }

                if (args != null)
                {
                    IPlayerTile newPlayer = args.NewTile as IPlayerTile;
                    if (newPlayer != null && newPlayer.PlayingItem != null)
                    {
                        IReviewCamera camera = newPlayer.PlayingItem.ContentItem as IReviewCamera;
                        if (camera != null)
                        {
                            bool hasPrivilege = HasPtzPrivilege(camera.SiteID, camera.ResourceID);
                            // Example: a PTZ camera in a tile whose PlayMode is not LiveOrPlayback
                            // keeps the button disabled, even when the user holds the control
                            // privilege.
                            bool isPtzButtonEnabled = camera.IsPTZ && newPlayer.PlayMode == ContentType.LiveOrPlayback && hasPrivilege;

                            EnablePtzButton(m_PTZButton, isPtzButtonEnabled);
                            // closeMainBar becomes false only when the button was just enabled, so
                            // the final block leaves the bar open for a usable PTZ camera.
                            closeMainBar = !isPtzButtonEnabled;

                            if (isPtzButtonEnabled && hasPrivilege)
                            {
                                // get the PTZ Unit
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "inside OnSeletectedTileChanged, calling CreatePtzManagerAsync. cam = " + camera.Name);

                                base.WorkItem.EventTopics["UpdatePTZMenuDisable"].Fire(this, EventArgs.Empty, base.WorkItem, PublicationScope.Global);
                                // The manager is requested without waiting for it.
                                // OnPtzCameraManagerFailed in this class handles the
                                // PtzCameraManagerCreatedFailure event by re-enabling the button
                                // and showing an error.
                                CreatePtzManagerAsync(newPlayer);
                            }
                            else
                            {
                                // Reached only when the button is not enabled; besides the
                                // EnablePtzButton call above, Enabled is also set directly on
                                // m_PTZButton.
                                m_PTZButton.Enabled = false;
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "inside OnSeletectedTileChanged, skipped the call to CreatePtzManagerAsync. " + camera.Name + "Isenabled = " + isPtzButtonEnabled.ToString() + "HasPrivileges = " + hasPrivilege.ToString());
                            }
                        }
                        else
                        {
                            // Content that is not a camera leaves the button disabled, and because
                            // closeMainBar stays true the bar is closed and unpressed below.
                            EnablePtzButton(m_PTZButton, false);
                        }
                    }
                    else
                    {
                        // The new tile is empty or not a player. closeMainBar is still true, so
                        // the pressed state of the button is also released below.
                        CloseMainPtzBar();
                    }
                }
                else
                {
                    EnablePtzButton(m_PTZButton, false);
                }
                if (closeMainBar)
                {
                    CloseMainPtzBar();
                    ChangePressedPtzButton(m_PTZButton, false);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());

                // The exception message is passed through localization before it is shown.
                Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks the lock operation with Select permission at site level. There is no try/catch,
        /// so an authorization exception reaches the caller.
        /// </summary>
        private bool HasPtzLockPrivilege(string siteID)
        {
            IAuthorizationManagerService auth = this.WorkItem.Services.Get<IAuthorizationManagerService>();

            return auth.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.PtzLock, ReviewPermissions.Select);
        }

        private bool HasPtzCameraConfigurationPrivilege(string siteID)
        {
            IAuthorizationManagerService auth = this.WorkItem.Services.Get<IAuthorizationManagerService>();
            return auth.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.PtzCameraConfiguration, ReviewPermissions.Select);
        }

        /// <summary>
        /// Unlike the two checks above, this one swallows exceptions and returns false. A failing
        /// authorization call therefore denies PTZ control instead of reaching the selection
        /// handler's message box.
        /// </summary>
        private bool HasPtzPrivilege(string siteID, string resorceID)
        {
            try
            {
                IAuthorizationManagerService auth = this.WorkItem.Services.Get<IAuthorizationManagerService>();
                return auth.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.PtzControl, ReviewPermissions.Select);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                return false;
            }

        }

        /// <summary>
        /// When every tile is closed, the bar is closed, the button is unpressed and the button is
        /// disabled. Disabling does not trigger EnablePTZButtonsByPrivilege.
        /// </summary>
        [EventSubscription("AllTilesClosed", ThreadOption.UserInterface)]
        public void OnAllTilesClosed(object sender, EventArgs<string> args)
        {
            CloseMainPtzBar();
            ChangePressedPtzButton(m_PTZButton, false);

            EnablePtzButton(m_PTZButton, false);
        }

        /// <summary>
        /// Turns off mouse PTZ on a player tile. If the HUD is showing, it also removes the lock
        /// overlay, hides the HUD for PTZ cameras and turns digital zoom back on. A non-player
        /// tile, a null tile or a missing WorkSpaceService leaves everything unchanged.
        /// </summary>
        private void CloseHudForTile(IWorkspaceTile tile)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - CloseHudForTile");
            if (tile != null && WorkSpaceService != null)
            {
                IPlayer player = tile as IPlayer;
                if (player != null)
                {
                    IReviewCamera camera = GetCameraFromPlayer(player);
                    // Mouse PTZ control is disabled even when the HUD is already hidden.
                    player.PtzOverlay.EnableMousePtzControl = false;
                    if (player.PtzOverlay.ShowHud)
                    {
                        RemovePtzLockOverlay(player as IPlayerTile);

                        // For a null or non-PTZ camera the HUD flag is left as it is, while
                        // digital zoom is still switched back on below.
                        if (camera != null && camera.IsPTZ)
                            player.PtzOverlay.ShowHud = false;
                        player.DigitalZoom = true;
                    }
                }
            }
        }

        /// <summary>
        /// One lock overlay per tile, registered in SmartParts under "PtzLockOverlay" plus the
        /// TileID, so a second call for the same tile adds nothing. The overlay is registered,
        /// given the camera, added to the tile and sent to the back, so the tile's other overlay
        /// controls draw above it.
        /// </summary>
        private void AddPtzLockOverlay(IPlayerTile player)
        {
            //add PTZ lock overlay control
            if (!base.WorkItem.SmartParts.Contains("PtzLockOverlay" + player.TileID))
            {
                PtzLockOverlayView ptzLockOverlay = new PtzLockOverlayView(player);
                ptzLockOverlay.Dock = System.Windows.Forms.DockStyle.Fill;

                base.WorkItem.SmartParts.Add(ptzLockOverlay, "PtzLockOverlay" + player.TileID);

                IReviewCamera camera = GetCameraFromPlayer(player);
                ptzLockOverlay.Presenter.Camera = camera;

                player.AddOverlayControl(ptzLockOverlay);
                ptzLockOverlay.SendToBack();
            }
        }

        /// <summary>
        /// Hides the tear-off PTZ bar for a tile and switches the context menu item back to its
        /// show mode. A call from a non-UI thread is re-posted with BeginInvoke and returns at
        /// once, so the caller does not wait for the hide. Exceptions are only logged.
        /// </summary>
        internal void CloseTearOffPTZBar(IWorkspaceTile tile)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IWorkspaceTile> d = new GenericEventHandler<IWorkspaceTile>(CloseTearOffPTZBar);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, new object[] { tile });
                return;
            }
            try
            {
                PtzToolBarView ptzToolBar = GetPtzToolBarForTile(tile);
                if (ptzToolBar != null)
                {
                    ptzToolBar.Visible = false;
                    // The bar's parent container is hidden together with the bar itself.
                    ptzToolBar.Parent.Hide();
                    // The tile parameter is reassigned here, so the menu item updated belongs to
                    // the GetCameraAsPlayer tile rather than necessarily the tile passed in.
                    tile = GetCameraAsPlayer();
                    UpdatePtzContextMenuItemToShowPtzBar(tile);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Looks up the per-tile toolbar in SmartParts by "PtzToolBarView" plus the TileID. A
        /// missing entry, or one of another type, yields null and therefore false.
        /// </summary>
        private bool IsPtzToolBarVisible(IWorkspaceTile tile)
        {
            PtzToolBarView ptzToolBar;
            ptzToolBar = base.WorkItem.SmartParts["PtzToolBarView" + tile.TileID] as PtzToolBarView;
            return ptzToolBar != null && ptzToolBar.Visible;
        }

        /// <summary>
        /// Both menu-update methods target the same root LightItems key, "Hide Ptz Bar" plus the
        /// TileID. They rewrite that item's text and EventName, which toggles the event the item
        /// raises when clicked. With a missing key or an item of another type, nothing happens.
        /// </summary>
        private void UpdatePtzContextMenuItemToShowPtzBar(IWorkspaceTile tile)
        {
            if (tile != null && base.WorkItem.RootWorkItem.LightItems.ContainsKey("Hide Ptz Bar" + tile.TileID))
            {
                Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem item = base.WorkItem.RootWorkItem.LightItems["Hide Ptz Bar" + tile.TileID] as Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem;
                if (item != null)
                {
                    item.Text = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz Bar");
                    item.EventName = "ShowPtzBarEvent";
                }
            }
        }


        /// <summary>
        /// Counterpart of the method above: puts the same item into hide mode, raising
        /// ClosePtzBarEvent.
        /// </summary>
        private void UpdatePtzContextMenuItemToClosePtzBar(IWorkspaceTile tile)
        {
            const string CLOSE_PTZ_BAR = "Hide PTZ bar";
            if (tile != null && base.WorkItem.RootWorkItem.LightItems.ContainsKey("Hide Ptz Bar" + tile.TileID))
            {
                Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem item = base.WorkItem.RootWorkItem.LightItems["Hide Ptz Bar" + tile.TileID] as Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem;
                if (item != null)
                {
                    item.Text = ReviewLocalizationManager.Instance.LocalizeString(CLOSE_PTZ_BAR);
                    item.EventName = "ClosePtzBarEvent";
                }
            }
        }

        /// <summary>
        /// Shows the tear-off bar and its parent. It then switches the menu item of the
        /// GetCameraAsPlayer tile into close mode, so the next click hides the bar.
        /// </summary>
        private void ShowTearOffPtzBar(PtzToolBarView ptzToolBar)
        {
            ptzToolBar.Visible = true;
            ptzToolBar.Parent.Show();
            //change the menu item if pptz bar is showed in tear off layout

            IPlayerTile tile = GetCameraAsPlayer();
            UpdatePtzContextMenuItemToClosePtzBar(tile);

        }

        /// <summary>
        /// Sets a PTZ button's enabled state, and turning it on also refreshes the bar's controls
        /// through EnablePTZButtonsByPrivilege. Off the UI sync control's thread, it checks the
        /// button's own InvokeRequired: it either re-posts itself to the button's thread or sets
        /// the state directly. On the UI thread a null button is ignored.
        /// </summary>
        private void EnablePtzButton(System.Windows.Forms.Control ptzButton, bool isEnabled)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                if (ptzButton.InvokeRequired)
                {
                    GenericEventHandler<System.Windows.Forms.Control, bool> d = new GenericEventHandler<System.Windows.Forms.Control, bool>(EnablePtzButton);
                    ptzButton.BeginInvoke(d, new object[] { ptzButton, isEnabled });
                }
                else
                {
                    ptzButton.Enabled = isEnabled;
                    if (isEnabled)
                    {
                        EnablePTZButtonsByPrivilege();
                    }

                }
                return;
            }
            else if (ptzButton != null)
            {
                ptzButton.Enabled = isEnabled;
                if (isEnabled)
                {
                    EnablePTZButtonsByPrivilege();
                }
            }
        }


        /// <summary>
        /// The action-catalog gate overrides isEnabled: when "EnablePTZMenuItems" is denied, the
        /// item is always disabled. The call is re-posted to the UI thread when needed, and a null
        /// item is ignored.
        /// </summary>
        private void EnablePtzMenuItem(Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem ptzMenuItem, bool isEnabled)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem, bool> d = new GenericEventHandler<Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedToolStripMenuItem, bool>(EnablePtzMenuItem);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, new object[] { ptzMenuItem, isEnabled });
                return;
            }

            if (ptzMenuItem != null)
            {
                IActionCatalogService acs = this.WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                bool enabled = acs.CanExecute("EnablePTZMenuItems", this.WorkItem, null, null);
                if (!enabled)
                {
                    ptzMenuItem.Enabled = false;
                    return;
                }
                ptzMenuItem.Enabled = isEnabled;
            }
        }

        /// <summary>
        /// When PTZ manager creation fails, the error is logged and a localized error is shown. The
        /// current camera player's PTZ button is then re-enabled, unpressed and given the "Show Ptz
        /// bar" tooltip, so the user can try again. A tear-off player gets its own button;
        /// otherwise the main m_PTZButton is used. With no player, the handler only logs.
        /// </summary>
        [EventSubscription("PtzCameraManagerCreatedFailure", ThreadOption.UserInterface)]
        public void OnPtzCameraManagerFailed(object sender, EventArgs<Exception> ex)
        {
            // ex.Data is the Exception carried by EventArgs<Exception>.
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Data.Message + "; " + ex.Data.ToString());

            Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("PTZ error, please try later or contact your system administrator"),
                                                                                            System.Windows.Forms.MessageBoxButtons.OK,
                                                                                            System.Windows.Forms.MessageBoxIcon.Error);
            IPlayerTile player = GetCameraAsPlayer();
            if (player != null)
            {
                if (player.IsTearOff)
                {
                    Syravex.Video.Modules.Infrastructure.Interface.UI.NGImageButton tearOffPtzButton = GetPtzButtonFromTearOff(player);

                    EnablePtzButton(tearOffPtzButton, true);
                    ChangePressedPtzButton(tearOffPtzButton, false);
                    tearOffPtzButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");
                }
                else
                {
                    EnablePtzButton(m_PTZButton, true);
                    ChangePressedPtzButton(m_PTZButton, false);
                    m_PTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Show Ptz bar");
                }
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "GetCameraAsPlayer() return null");
            }
        }
        /// <summary>
        /// Returns false as soon as the camera is found playing in LiveOrPlayback mode in two
        /// tiles, counting default-workspace and tear-off tiles together; otherwise it returns
        /// true. The counter is shared by both loops. Example: one default tile plus one tear-off
        /// tile of the same camera gives 2 and returns false, while a single tile returns true.
        /// Cameras are matched with Equals.
        /// </summary>
        private bool CanClosePtzManager(IReviewCamera camera)
        {
            IList<IPlayer> tiles = WorkSpaceService.GetOpenedTileItems<IPlayer>("Default");
            IEnumerable<IPlayer> tearOffTiles = WorkSpaceService.GetOpenedTearOffTiles<IPlayer>();
            int playingCount = 0;
            foreach (IPlayer player in tiles)
            {
                if (player.PlayingItem != null && player.PlayMode == ContentType.LiveOrPlayback && player.PlayingItem.ContentItem is IReviewCamera && ((IReviewCamera)player.PlayingItem.ContentItem).Equals(camera))
                {
                    playingCount++;
                    if (playingCount >= 2)
                        return false;
                }
            }

            // Tear-off tiles add to the same playingCount as the default tiles above.
            foreach (IPlayer player in tearOffTiles)
            {
                if (player.PlayMode == ContentType.LiveOrPlayback && player.PlayingItem.ContentItem is IReviewCamera && ((IReviewCamera)player.PlayingItem.ContentItem).Equals(camera))
                {
                    playingCount++;
                    if (playingCount >= 2)
                    {
                        return false;
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// Turns digital zoom on for the player carried in EventArgs&lt;IPlayer&gt;, or for
        /// GetCameraAsPlayer when the arguments are of another type. The call is re-posted to the
        /// UI thread when needed, and exceptions are only logged.
        /// </summary>
        [CommandHandler("DigitalZoomShowCommand")]
        public void OnDigitalZoomShowCommand(object sender, EventArgs args)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, EventArgs> d = new GenericEventHandler<object, EventArgs>(OnDigitalZoomShowCommand);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, new object[] { sender, args });
                return;
            }
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnDigitalZoomShowCommand");
            try
            {
                EventArgs<IPlayer> eventArgs = args as EventArgs<IPlayer>;
                IPlayer player = null;
                if (eventArgs == null)
                {
                    player = GetCameraAsPlayer();
                }
                else
                {
                    player = eventArgs.Data;
                }


                player.DigitalZoom = true;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Resolves the player the same way as the show command and turns digital zoom off. This
        /// handler has no UI-thread re-posting, and a null player changes nothing.
        /// </summary>
        [CommandHandler("DigitalZoomHideCommand")]
        public void OnDigitalZoomHideCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnDigitalZoomHideCommand");
            try
            {
                EventArgs<IPlayer> eventArgs = args as EventArgs<IPlayer>;
                IPlayer player = null;
                if (eventArgs == null)
                {
                    player = GetCameraAsPlayer();
                }
                else
                {
                    player = eventArgs.Data;
                }

                if (player != null)
                {
                    player.DigitalZoom = false;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Enables mouse PTZ and shows the HUD, except when the action catalog denies PTZ menu
        /// items, in which case it returns without changes.
        /// </summary>
        [CommandHandler("PtzHudShowCommand")]
        public void OnPtzHudShowCommand(object sender, EventArgs args)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPtzHudShowCommand");
            try
            {
                IActionCatalogService acs = this.WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                bool enabled = acs.CanExecute("EnablePTZMenuItems", this.WorkItem, null, null);
                if (!enabled)
                {
                    return;
                }

                EventArgs<IPlayer> eventArgs = args as EventArgs<IPlayer>;
                IPlayer player = null;
                if (eventArgs == null)
                {
                    player = GetCameraAsPlayer();
                }
                else
                {
                    player = eventArgs.Data;
                }

                player.PtzOverlay.EnableMousePtzControl = true;
                // ShowHud is set only when it is not already showing, while mouse control is
                // enabled either way.
                if (!player.PtzOverlay.ShowHud)
                {
                    player.PtzOverlay.ShowHud = true;
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, ex.ToString());
            }
        }

        /// <summary>
        /// Asks the user with an OK/Cancel question and returns true only for OK; any other answer
        /// returns false.
        /// </summary>
        private bool TerminateRecordingPatternRequired(IReviewCamera camera)
        {
            string question = ReviewLocalizationManager.Instance.LocalizeString("Pattern recording is in progress. Click OK to stop recording without saving or cancel to continue.");
            DialogResult answer = Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedMessageBox.ShowMessage(question,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.OK)//terminate recording
                return true;
            return false;
        }

        /// <summary>
        /// True only when the camera is non-null, has an entry in m_PtzState and that entry's
        /// CurrentRecordedPattern is non-null.
        /// </summary>
        private bool IsCameraInStartRecordingState(IReviewCamera camera)
        {
            if (camera != null && m_PtzState.Contains(camera) && m_PtzState[camera].CurrentRecordedPattern != null)
                return true;
            return false;
        }

        /// <summary>
        /// Reverses the HUD show command: disables mouse PTZ, and if the HUD was showing, hides it
        /// and turns digital zoom back on. Digital zoom is restored only when the HUD was actually
        /// visible. It runs on the UI thread and has no action-catalog check, so hiding still works
        /// while PTZ menu items are denied.
        /// </summary>
        [CommandHandler("PtzHudHideCommand")]
        public void OnPtzHudHideCommand(object sender, EventArgs args)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<object, EventArgs> d = new GenericEventHandler<object, EventArgs>(OnPtzHudHideCommand);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, new object[] { sender, args });
                return;
            }

            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - OnPtzHudHideCommand");

            EventArgs<IPlayer> eventArgs = args as EventArgs<IPlayer>;
            IPlayer player = null;
            if (eventArgs == null)
            {
                player = GetCameraAsPlayer();
            }
            else
            {
                player = eventArgs.Data;
            }

            if (player != null)
            {
                player.PtzOverlay.EnableMousePtzControl = false;
                if (player.PtzOverlay.ShowHud)
                {
                    player.PtzOverlay.ShowHud = false;
                    player.DigitalZoom = true;
                }
            }
        }
    }
}

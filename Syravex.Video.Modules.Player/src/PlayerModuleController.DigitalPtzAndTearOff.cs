/*
 * Manages Digital PTZ and the toolbar and menu entries of player tiles, mainly tiles torn off into
 * their own window. Broker events for tear-off, return and closing add or remove a Digital PTZ
 * toggle button, a Tools menu with Close Tile and other menu groups on the tile's "TileTopBar"
 * extension site. Each added item is stored in the work item's Items under a key built from a
 * fixed label and the tile's TileID. The removal methods find items again only through those same
 * keys, so labels in the add and remove paths must match. The Digital PTZ command applies the
 * relevant button's pressed state to the player's PTZ overlay, then flips the tile's context menu
 * entry between starting and stopping Digital PTZ.
 */
namespace Syravex.Video.Modules.Player
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Commands;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Interface.UI;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;

    public partial class PlayerModuleController : WorkItemController
    {
        #region ContextMenu and MenuBar menu items

        /// <summary>
        /// Switches the tile's Digital PTZ context menu entry back to its starting form: localized
        /// "Digital PTZ" text and the event that turns Digital PTZ on. The entry is looked up in
        /// the root work item's LightItems under "Digital PTZTools" plus TileID, so for a tile with
        /// TileID 7 the key is "Digital PTZTools7". A null tile, a missing key or an entry that is
        /// not an ExtendedToolStripMenuItem leaves everything unchanged.
        /// </summary>
        private void UpdateDigitalPTZContextMenuItemToDigitalPTZ(IWorkspaceTile tile)
        {
            if (tile != null && WorkItem.RootWorkItem.LightItems.ContainsKey("Digital PTZTools" + tile.TileID))
            {
                ExtendedToolStripMenuItem contextMenuItem = WorkItem.RootWorkItem.LightItems["Digital PTZTools" + tile.TileID] as ExtendedToolStripMenuItem;
                if (contextMenuItem != null)
                {
                    contextMenuItem.Text = ReviewLocalizationManager.Instance.LocalizeString("Digital PTZ");
                    contextMenuItem.EventName = "DigitalPTZFromContextMenuEvent";
                }
            }
        }

        /// <summary>
        /// Mirror of the method above that turns the same entry into "Stop Digital PTZ" and points
        /// it at the stop event, so the next click from the context menu turns Digital PTZ off. The
        /// same key and the same silent return on a missing entry apply.
        /// </summary>
        private void UpdateDigitalPTZMenuItemToStopDigitalPTZ(IWorkspaceTile tile)
        {
            if (tile != null && WorkItem.RootWorkItem.LightItems.ContainsKey("Digital PTZTools" + tile.TileID))
            {
                ExtendedToolStripMenuItem contextMenuItem = WorkItem.RootWorkItem.LightItems["Digital PTZTools" + tile.TileID] as ExtendedToolStripMenuItem;
                if (contextMenuItem != null)
                {
                    contextMenuItem.Text = ReviewLocalizationManager.Instance.LocalizeString("Stop Digital PTZ");
                    contextMenuItem.EventName = "StopDigitalPTZFromContextMenuEvent";
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs for the command's invokers, including the tear-off toggle buttons registered on
        /// MouseDown. When the arguments carry an ITile, that tile is used; otherwise the currently
        /// selected player is used. A non-player tile or no selection gives a null player, and
        /// nothing happens.
        /// </summary>
        [CommandHandler("DigitalPTZCommand")]
        public void OnDigitalPTZCommand(object sender, EventArgs e)
        {
            try
            {
                IPlayerTile player = null;
                EventArgs<ITile> ePtz = e as EventArgs<ITile>;
                if (ePtz != null)
                {
                    player = ePtz.Data as IPlayerTile;
                }
                else
                {
                    player = GetSelectedPlayer();
                }

                if (player != null)
                {
                    NGImageButton digitalPTZButton;
                    // A torn-off tile has its own toggle button, stored under "DigitalPTZTearOff"
                    // plus TileID, while tiles in the workspace share m_DigitalPTZButton. The
                    // button's Pressed state is the value applied, so the overlay follows whatever
                    // the button shows.
                    if (player.IsTearOff)
                    {
                        digitalPTZButton = GetDigitalPTZButtonFromTearOff(player);
                    }
                    else
                    {
                        digitalPTZButton = m_DigitalPTZButton;
                    }
                    SetPTZButtonsState(player, digitalPTZButton.Pressed);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and reported to the user in a localized message box instead
                // of propagating to the command dispatcher.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(@"Error occurred while opening Digital PTZ"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Applies one on/off state to all three overlay flags together, so digital PTZ, mouse PTZ
        /// control and the HUD are set as a group by this path. For 360 tiles the state is also
        /// published globally on the DisplayDigitalZoomBar topic so the zoom bar follows it. The
        /// context menu entry is then set to offer the opposite action: true leaves "Stop Digital
        /// PTZ", false leaves "Digital PTZ".
        /// </summary>
        private void SetPTZButtonsState(IPlayerTile player, bool state)
        {
            player.PtzOverlay.EnableDigitalPtz = state;
            player.PtzOverlay.EnableMousePtzControl = state;
            player.PtzOverlay.ShowHud = state;

            if (player.IsThreeSixty())
            {
                WorkItem.EventTopics["DisplayDigitalZoomBar"].Fire(this, new EventArgs<bool>(state), WorkItem, PublicationScope.Global);
            }

            if ( state )
            {
                UpdateDigitalPTZMenuItemToStopDigitalPTZ(player);
            }
            else
            {
                UpdateDigitalPTZContextMenuItemToDigitalPTZ(player);
            }
        }

        /// <summary>
        /// Create a tearoff main menu and context menu for Digital PTZ option.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Tearoff</param>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        public void OnTearOffDisplayed(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                // Only player tiles get these additions; other tile types pass through untouched.
                IPlayerTile tearOff = args.Data as IPlayerTile;

                if (tearOff != null)
                {
                    AddTearOffLoopVideoToolsMenu(tearOff);
                    AddTearOffSetFrameAdvanceToolsMenu(tearOff);

                    // The button is added first and the tile's context menu entry is then reset to
                    // "Digital PTZ", so a new tear-off starts with Digital PTZ offered rather than
                    // stopped.
                    AddTearOffDigitalPTZButton(tearOff);
                    UpdateDigitalPTZContextMenuItemToDigitalPTZ(tearOff);

                    AddTearOffCloseTileToolsMenu(tearOff);
                    AddTearOffTearOffTileToolsMenu(tearOff);

                    //Disable Tearoff option from context menu for already tearoff tile
                    if (ReviewHelper.Instance.WorkItem.LightItems.ContainsKey("Tear Off Tile" + tearOff.TileID))
                    {
                        // The lookup uses ReviewHelper's work item rather than this controller's
                        // root work item. A missing key or a different item type leaves the option
                        // as it was.
                        ToolStripMenuItem tearOfTileMenuItem = ReviewHelper.Instance.WorkItem.LightItems["Tear Off Tile" + tearOff.TileID] as ToolStripMenuItem;
                        if (tearOfTileMenuItem != null)
                        {
                            tearOfTileMenuItem.Enabled = false;
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                // Catching here keeps the exception from propagating to the event broker's
                // UI-thread delivery; the user sees a localized message instead.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(@"Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handle event of tearoff return to the workspace.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Tearoff</param>
        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        public void OnTileTearOffReturned(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                // Undoes OnTearOffDisplayed for a player tile returning to the workspace: each
                // group added there has a matching removal here, and the Tear Off Tile option is
                // enabled again afterwards.
                IPlayerTile tearOff = args.Data as IPlayerTile;
                if (tearOff != null)
                {
                    RemoveTearOffLoopVideoToolsMenu(tearOff);
                    RemoveTearOffSetFrameAdvanceToolsMenu(tearOff);

                    // Remove Digital PTZ button from tear off
                    RemoveTearOffDigitalPTZButtonReturned(tearOff);
                    // This method and the next both search the TileTopBar site for the wrapper
                    // headed "Tools" plus TileID. The first removes it, so the second then finds
                    // nothing, which its null check allows. Each method removes its own Items key.
                    RemoveTearOffCloseTileToolsMenu(tearOff);
                    RemoveTearOffTearOffTileToolsMenu(tearOff);

                    //Enable Tearoff option from context menu for the returned tile
                    if (ReviewHelper.Instance.WorkItem.LightItems.ContainsKey("Tear Off Tile" + tearOff.TileID))
                    {
                        ToolStripMenuItem tearOfTileMenuItem = ReviewHelper.Instance.WorkItem.LightItems["Tear Off Tile" + tearOff.TileID] as ToolStripMenuItem;
                        if (tearOfTileMenuItem != null)
                        {
                            tearOfTileMenuItem.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(@"Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Remove tear off menu items and Digital PTZ button on closing tile
        /// </summary>
        [EventSubscription("TearOffClosing", ThreadOption.UserInterface)]
        public void OnTearOffClosing(object sender, EventArgs<IWorkspaceTile> args)
        {
            // Unlike the displayed and returned handlers, this handler has no try/catch, so an
            // exception from any removal here reaches the event's publisher.
            IPlayerTile tearOff = args.Data as IPlayerTile;
            if (tearOff != null)
            {
                RemoveTearOffLoopVideoMenuItems(tearOff);
                RemoveTearOffSetFrameAdvanceMenuItems(tearOff);
                // The closing path detaches the MouseDown invoker from DigitalPTZCommand and drops
                // the Items registration, while the returned path removes the toolbar wrapper
                // instead.
                RemoveTearOffDigitalPTZButton(tearOff);
                RemoveTearOffCloseTileToolsMenu(tearOff);
            }
        }

        /// <summary>
        /// Loop video from tear off Toolbar
        /// </summary>
        private void RemoveTearOffLoopVideoMenuItems(IPlayerTile tearoff)
        {
            // Use work item Items for collection
            string loopVideoContextMenuKey = "Loop Video" + "TearOff" + tearoff.TileID;
            // Keys join the label, "TearOff" and TileID; for TileID 7 this gives "Loop
            // VideoTearOff7".
            if (WorkItem.Items.Contains(loopVideoContextMenuKey))
            {
                // The invoker is detached before the item is removed because the item is fetched
                // from Items by the same key, and that lookup needs the item to still be
                // registered. Detaching also stops a Click on the dropped item from firing
                // LoopVideo.
                WorkItem.Commands["LoopVideo"].RemoveInvoker(WorkItem.Items[loopVideoContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[loopVideoContextMenuKey]);
            }
        }

        /// <summary>
        /// Removes the tear-off frame advance entries: one header entry and six interval entries,
        /// each under its label plus "TearOff" plus TileID. Each key is checked on its own, so
        /// whatever subset is registered is removed and absent keys are skipped.
        /// </summary>
        private void RemoveTearOffSetFrameAdvanceMenuItems(IPlayerTile tearoff)
        {
            // Use work item Items for collection
            string playVideoSeparatorContextMenuKey = "Set Frame Advance" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(playVideoSeparatorContextMenuKey))
            {
                // For this entry only the Items registration is dropped; no command invoker is
                // detached, unlike the interval entries below.
                WorkItem.Items.Remove(WorkItem.Items[playVideoSeparatorContextMenuKey]);
            }

            string singleFrameStopContextMenuKey = "Single Frame" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(singleFrameStopContextMenuKey))
            {
                // Each interval entry is tied to a command whose name ends in the interval number:
                // "Single Frame" goes with SetFrameAdvance0 and "5 Seconds" with SetFrameAdvance5.
                // A label and its command name must therefore change together.
                WorkItem.Commands["SetFrameAdvance0"].RemoveInvoker(WorkItem.Items[singleFrameStopContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[singleFrameStopContextMenuKey]);
            }

            string frameAdvance1SecondsContextMenuKey = "1 Second" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(frameAdvance1SecondsContextMenuKey))
            {
                WorkItem.Commands["SetFrameAdvance1"].RemoveInvoker(WorkItem.Items[frameAdvance1SecondsContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[frameAdvance1SecondsContextMenuKey]);
            }

            string frameAdvance2SecondsContextMenuKey = "2 Seconds" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(frameAdvance2SecondsContextMenuKey))
            {
                WorkItem.Commands["SetFrameAdvance2"].RemoveInvoker(WorkItem.Items[frameAdvance2SecondsContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[frameAdvance2SecondsContextMenuKey]);
            }

            string frameAdvance5SecondsContextMenuKey = "5 Seconds" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(frameAdvance5SecondsContextMenuKey))
            {
                WorkItem.Commands["SetFrameAdvance5"].RemoveInvoker(WorkItem.Items[frameAdvance5SecondsContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[frameAdvance5SecondsContextMenuKey]);
            }

            string frameAdvance15SecondsContextMenuKey = "15 Seconds" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(frameAdvance15SecondsContextMenuKey))
            {
                WorkItem.Commands["SetFrameAdvance15"].RemoveInvoker(WorkItem.Items[frameAdvance15SecondsContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[frameAdvance15SecondsContextMenuKey]);
            }

            string frameAdvance60SecondsContextMenuKey = "60 Seconds" + "TearOff" + tearoff.TileID;
            if (WorkItem.Items.Contains(frameAdvance60SecondsContextMenuKey))
            {
                WorkItem.Commands["SetFrameAdvance60"].RemoveInvoker(WorkItem.Items[frameAdvance60SecondsContextMenuKey], "Click");
                WorkItem.Items.Remove(WorkItem.Items[frameAdvance60SecondsContextMenuKey]);
            }
        }

        // Remove Content close tile Item tools menu
        private void RemoveTearOffCloseTileToolsMenu(IPlayerTile player)
        {
            // When the tile has no TileTopBar site, the whole removal is skipped, including the
            // Items cleanup, because both steps sit inside this check.
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                UIExtensionSite tileRightTopSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];
                // Matches the wrapper created by AddTearOffCloseTileToolsMenu by its header name
                // "Tools" plus TileID rather than by reference.
                object find = tileRightTopSite.Find(wrapper => wrapper is ExtendedToolBarMenuItemWrapper && ((ExtendedToolBarMenuItemWrapper)wrapper).HeaderName == "Tools" + player.TileID);

                if (find != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(find);
                }

                if (WorkItem.Items.Contains("Close TileTearOff" + player.TileID))
                {
                    WorkItem.Items.Remove(WorkItem.Items.Get("Close TileTearOff" + player.TileID));
                }
            }
        }

        // Add Content close tile Item tools menu into a Tools menu
        private void AddTearOffCloseTileToolsMenu(IPlayerTile player)
        {
            try
            {
                // Builds a one-item Tools dropdown holding Close Tile and adds it to the tile's
                // TileTopBar site.
                NGToolStripMenuItemCollection menuItems = new NGToolStripMenuItemCollection();

                NGToolStripMenuItem closeTileMenuItem = new NGToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Close Tile"));

                menuItems.Add(closeTileMenuItem);

                ExtendedToolBarMenuItemWrapper rightMenuItem = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(menuItems, "Tools" + player.TileID);

                // The site is indexed without a Contains check. If this or any later step throws,
                // the catch below only logs it, with no message box, and any remaining steps are
                // not run.
                WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(rightMenuItem);

                // Click on the item fires the root work item's CloseTile command. The item is
                // stored under "Close TileTearOff" plus TileID, the key
                // RemoveTearOffCloseTileToolsMenu looks for.
                WorkItem.RootWorkItem.Commands["CloseTile"].AddInvoker(closeTileMenuItem, "Click");
                WorkItem.Items.Add(closeTileMenuItem, "Close TileTearOff" + player.TileID);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        // Remove tear off tile Item tools menu
        private void RemoveTearOffTearOffTileToolsMenu(IPlayerTile player)
        {
            // Same shape as the close-tile removal: a missing site skips everything, the wrapper
            // search uses the same "Tools" header, and the Items key is "Tear Off TileTearOff"
            // plus TileID.
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                UIExtensionSite tileRightTopSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];
                object find = tileRightTopSite.Find(wrapper => wrapper is ExtendedToolBarMenuItemWrapper && ((ExtendedToolBarMenuItemWrapper)wrapper).HeaderName == "Tools" + player.TileID);

                if (find != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(find);
                }

                if (WorkItem.Items.Contains("Tear Off TileTearOff" + player.TileID))
                {
                    WorkItem.Items.Remove(WorkItem.Items.Get("Tear Off TileTearOff" + player.TileID));
                }
            }
        }

        #region DigitalPTZ button on TearOff

        // Turn Digital PTZ off for all opened tiles that are playing
        private void CloseDigitalPTZForAllTiles()
        {
            // Acts only on opened tiles that are players with something playing. It clears the
            // same three overlay flags SetPTZButtonsState sets and resets each context menu entry
            // to "Digital PTZ", but it does not publish the DisplayDigitalZoomBar topic.
            IList<IWorkspaceTile> tiles = WorkspaceService.GetOpenedTileItems<IWorkspaceTile>();
            foreach (IWorkspaceTile tile in tiles)
            {
                IPlayer playerTile = tile as IPlayer;
                if (playerTile != null && playerTile.PlayingItem != null)
                {
                    playerTile.PtzOverlay.EnableDigitalPtz = false;
                    playerTile.PtzOverlay.EnableMousePtzControl = false;
                    playerTile.PtzOverlay.ShowHud = false;
                    UpdateDigitalPTZContextMenuItemToDigitalPTZ(tile);
                }
            }
        }

        private NGImageButton GetDigitalPTZButtonFromTearOff(IPlayerTile tearOff)
        {
            // Reads the button under the key AddTearOffDigitalPTZButton registered it with; the
            // as-cast yields null for an item of any other type.
            return WorkItem.Items["DigitalPTZTearOff" + tearOff.TileID] as NGImageButton;
        }

        // Remove the digitalPTZ button from the tearoff when it is returned
        private void RemoveTearOffDigitalPTZButtonReturned(IPlayerTile player)
        {
            // Used when the tile goes back to the workspace. It removes the toolbar wrapper headed
            // "Digital PTZ" plus TileID and the Items registration, and leaves the command invoker
            // as it is, unlike the closing path.
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                UIExtensionSite tileRightTopSite = WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID];
                object find = tileRightTopSite.Find(wrapper => wrapper is ExtendedToolBarMenuItemWrapper && ((ExtendedToolBarMenuItemWrapper)wrapper).HeaderName == "Digital PTZ" + player.TileID);
                if (find != null)
                {
                    WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Remove(find);
                }

                if (WorkItem.Items.Contains("DigitalPTZTearOff" + player.TileID))
                {
                    WorkItem.Items.Remove(WorkItem.Items.Get("DigitalPTZTearOff" + player.TileID));
                }
            }
        }

        // Add digital PTZ button when the tearoff is created
        private void AddTearOffDigitalPTZButton(IPlayerTile player)
        {
            // Creates a toggle button from three image names, used for the normal, hover and
            // disabled looks.
            NGImageButton digitalPTZButton = new NGImageButton("DigitalPTZ.png", "DigitalPTZ_Hover.png", "DigitalPTZ_Disabled.png");
            digitalPTZButton.ToggleButton = true;

            IAuthorizationManagerService sessionAuthManger = WorkItem.RootWorkItem.Services.Get<IAuthorizationManagerService>();

            // A tile with nothing playing has no camera.
            IReviewCamera camera = player.PlayingItem != null ? player.PlayingItem.ContentItem as IReviewCamera : null;
            bool hasPtzPermission = false;
            if (camera != null)
            {
                // Digital PTZ is disabled for live video from a PTZ camera the user may control,
                // and for audio. Example: a live PTZ camera with PtzControl execute permission
                // gives (false || false || false) && true = false, so the button is disabled. The
                // same camera in playback gives true, and a non-PTZ camera gives true in any mode
                // except Audio.
                hasPtzPermission = sessionAuthManger.HasPrivilegePermissions(camera.SiteID, ReviewPrivilegeTypes.Operations.PtzControl, ReviewPermissions.Execute);
                digitalPTZButton.Enabled = (!camera.IsPTZ || !hasPtzPermission || player.PlayMode != ContentType.Live) && player.PlayMode != ContentType.Audio;
            }
            else
            {
                // Without a camera, the button is enabled only for local file playback or media
                // binder content; any other content shows the disabled image.
                digitalPTZButton.Enabled = player.PlayMode == ContentType.LocalFile || player.PlayingItem is IReviewMediaBinderContent;
            }

            digitalPTZButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Digital PTZ");
            // The button is placed, wired and registered only when the tile has a TileTopBar site.
            // Otherwise it is discarded, and no later lookup under "DigitalPTZTearOff" plus TileID
            // will find it.
            if (WorkItem.RootWorkItem.UIExtensionSites.Contains("TileTopBar" + player.TileID))
            {
                ExtendedToolBarMenuItemWrapper digitalPTZButtonWrapper = ExtendedToolBarMenuItemWrapper.CreateNewHeaderItem(digitalPTZButton, "Digital PTZ" + player.TileID);
                WorkItem.RootWorkItem.UIExtensionSites["TileTopBar" + player.TileID].Add(digitalPTZButtonWrapper);

                // MouseDown on the button runs DigitalPTZCommand, which reads this button's
                // Pressed state through GetDigitalPTZButtonFromTearOff.
                WorkItem.Commands["DigitalPTZCommand"].AddInvoker(digitalPTZButton, "MouseDown");
                WorkItem.Items.Add(digitalPTZButton, "DigitalPTZTearOff" + player.TileID);
            }
        }

        // Remove digital PTZ button when tearoff is closing
        private void RemoveTearOffDigitalPTZButton(IPlayerTile player)
        {
            // Used when the tear-off closes. The invoker is detached first because the button is
            // fetched from Items by this key, and then its registration is dropped; the toolbar
            // wrapper itself is left alone here.
            string tearOffDigitalPTZButtonKey = "DigitalPTZTearOff" + player.TileID;
            if (WorkItem.Items.Contains(tearOffDigitalPTZButtonKey))
            {
                WorkItem.Commands["DigitalPTZCommand"].RemoveInvoker(WorkItem.Items[tearOffDigitalPTZButtonKey], "MouseDown");
                WorkItem.Items.Remove(WorkItem.Items[tearOffDigitalPTZButtonKey]);
            }
        }
        #endregion
    }
}

/*
 * Keeps the player module's View menu, tear-off menus and per-tile context menus in step with the
 * selected tile's aspect ratio, looping, frame-advance and digital PTZ state, and handles the tile
 * font size menu. A selected-tile change enables or disables the main menu items and copies the
 * player's loop and frame-advance state into them. Commands from the main menu and events from
 * context menus change the player, then mirror the check mark onto the other menus. Context menu
 * items are looked up in RootWorkItem.LightItems by caption plus TileID, and tear-off items in
 * WorkItem.Items. m_SelectedFrameAdvanceItem holds the checked main-menu frame-advance item, while
 * each player holds its own tear-off and context-menu selections.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Services.Interface;
using EventArgs = System.EventArgs;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// This is the primary controller for the PlayerModule.
    /// </summary>
    public partial class PlayerModuleController : WorkItemController
    {
        /// <summary>
        /// Drops this tile's context menu entries from RootWorkItem.LightItems, using the same
        /// caption-plus-TileID keys that the loop and frame-advance handlers below look up. An
        /// argument that is not an IWorkspaceTile is ignored.
        /// </summary>
        private void RemovePlayerContextMenuItems(object player)
        {
            IWorkspaceTile tile = player as IWorkspaceTile;
            if (tile != null)
            {
                WorkItem.RootWorkItem.LightItems.Remove("Set Frame AdvanceTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Single FrameTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("1 SecondTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("15 SecondsTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("2 SecondsTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("5 SecondsTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("60 SecondsTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Loop VideoTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Digital PTZTools" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Sync With..." + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Create Sync Group" + tile.TileID);
                WorkItem.RootWorkItem.LightItems.Remove("Panomorph View" + tile.TileID);
            }
        }

        /// <summary>
        /// Expects the command data to be the clicked menu item. The toggled check state chooses
        /// the mode: checked means Maintain, unchecked means Stretch. The global AspectRatioChanged
        /// topic is then fired so subscribers can read the new AspectRatio.
        /// </summary>
        [CommandHandler("MaintainAspectRatioCommand")]
        public void OnMaintainAspectRatioCommand(object sender, EventArgs e)
        {
            CommandEventArgs<object> ce = e as CommandEventArgs<object>;
            NGToolStripMenuItem item = ce.Data as NGToolStripMenuItem;
            item.Checked = !item.Checked;
            
            if (item.Checked)
            {
                AspectRatio = AspectRatioMode.Maintain;
            }
            else
            {
                AspectRatio = AspectRatioMode.Stretch;
            }
            WorkItem.EventTopics["AspectRatioChanged"].Fire(this,  EventArgs.Empty, WorkItem,  PublicationScope.Global);
        }

        /// <summary>
        /// Runs on the UI thread whenever the selected tile changes. Frame-advance and loop items
        /// are usable only for Playback, SyncedPlayback and MediaBinder content, and are disabled
        /// for other modes or when no extended player is selected. After that, digital PTZ is reset
        /// for every tile and the button's enabled state is worked out again for the new tile.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption.UserInterface)]
        public void OnSeletectedTileChangedEvent(object sender, SelectedTileChangedEventArgs e)
        {
            try
            {
                IExtendedPlayerTileView selectedPlayer = e.NewTile as IExtendedPlayerTileView;
                if (selectedPlayer != null)
                {
                    if (selectedPlayer.PlayMode == ContentType.Playback ||
                       selectedPlayer.PlayMode == ContentType.SyncedPlayback ||
                       selectedPlayer.PlayMode == ContentType.MediaBinder)
                    {
                        // The chained assignment sets all eight items, the frame-advance parent
                        // and its six intervals plus Loop Video, to true.
                        m_faMenuItem.Enabled = faMenuItemS.Enabled = m_faMenuItem1.Enabled =
                        faMenuItem2.Enabled = faMenuItem5.Enabled = faMenuItem15.Enabled =
                        faMenuItem60.Enabled = m_LoopVideoMenuItem.Enabled = true;
                        // Each link in the chain may be missing. In that case the loop check keeps
                        // whatever state it had from the previously selected tile.
                        if (selectedPlayer.Player != null && selectedPlayer.Player.Player != null && selectedPlayer.Player.Player.PlaybarOverlay != null)
                            m_LoopVideoMenuItem.Checked = selectedPlayer.Player.Player.PlaybarOverlay.Loop;
                        // Checks the interval that matches the player's stored FrameAdvance value,
                        // using the int overload below.
                        UpdateMainFrameAdvanceMenuItems(selectedPlayer.FrameAdvance);
                    }
                    else
                    {
                        m_faMenuItem.Enabled = faMenuItemS.Enabled = m_faMenuItem1.Enabled =
                        faMenuItem2.Enabled = faMenuItem5.Enabled = faMenuItem15.Enabled =
                        faMenuItem60.Enabled = m_LoopVideoMenuItem.Enabled = false;
                    }
                }
                else
                {
                    m_faMenuItem.Enabled = faMenuItemS.Enabled = m_faMenuItem1.Enabled =
                    faMenuItem2.Enabled = faMenuItem5.Enabled = faMenuItem15.Enabled =
                    faMenuItem60.Enabled = m_LoopVideoMenuItem.Enabled = false;
                }
                
                //do PTZ specific stuff
                m_DigitalPTZButton.Pressed = false;
                // Closes digital PTZ on all tiles and releases the button, so no tile stays in
                // digital PTZ once selection moves away.
                CloseDigitalPTZForAllTiles();

                if (e != null)
                { 
                    if (selectedPlayer != null && selectedPlayer.PlayingItem != null)
                    { 
                        try
                        {
                            // This is null when the playing content is not a camera, and that
                            // sends control to the else branch further down.
                            IReviewCamera reviewCam = selectedPlayer.PlayingItem.ContentItem as IReviewCamera;

                            IAuthorizationManagerService authorizationManagerService = WorkItem.RootWorkItem.Services.Get<IAuthorizationManagerService>();
                            if (reviewCam != null)
                            {
                                // The PTZ privilege is checked against the camera's own site,
                                // granted by location.
                                bool hasPTZPrivilege =
                                    (authorizationManagerService.HasPrivilegePermissions(
                                        reviewCam.SiteID, ReviewPrivilegeTypes.Operations.PtzControl, ReviewPermissions.GrantByLocation));

                                IActionCatalogService AS = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                                // The action catalog can veto the PTZ menu items. When it does,
                                // the button is disabled whatever the camera and privileges are.
                                bool b = AS.CanExecute("EnablePTZMenuItems", this.WorkItem, null, null);

                                if (b == false)
                                {
                                    m_DigitalPTZButton.Enabled = false;
                                }
                                else
                                {
                                    // The button is disabled when the camera is PTZ, the user
                                    // holds PTZ privilege and the tile is live. It is also
                                    // disabled for snapshots and tiles that are not opened.
                                    // Example: a PTZ camera in live mode with privilege gives
                                    // !(true) and stays disabled. A non-PTZ camera in Playback on
                                    // an opened tile gives true && true && true, which enables it.
                                    m_DigitalPTZButton.Enabled = !(
                                                reviewCam.IsPTZ 
                                                && hasPTZPrivilege
                                                && selectedPlayer.PlayMode == ContentType.Live)
                                            && selectedPlayer.PlayMode != ContentType.Snapshot
                                            && selectedPlayer.IsOpened;
                                }
                                
                                if (selectedPlayer.IsTearOff)
                                {
                                    // A torn-off tile has its own button, keyed
                                    // "DigitalPTZTearOff" plus TileID. It uses the same rule but
                                    // ignores IsOpened, and it is skipped when no such item is
                                    // registered.
                                    NGImageButton tearOffDigitalPtzButton = WorkItem.Items.Get("DigitalPTZTearOff" + selectedPlayer.TileID) as NGImageButton;
                                    if (tearOffDigitalPtzButton != null)
                                        tearOffDigitalPtzButton.Enabled = !(reviewCam.IsPTZ 
                                                                    && hasPTZPrivilege
                                                                    && selectedPlayer.PlayMode == ContentType.Live)
                                                                && !(selectedPlayer.PlayMode == ContentType.Snapshot);
                                }
                            }
                            else
                            {
                                // For content that is not a camera, digital PTZ is offered only in
                                // synced playback or when the playing item is media-binder
                                // content.
                                m_DigitalPTZButton.Enabled = selectedPlayer.PlayMode == ContentType.SyncedPlayback || selectedPlayer.PlayingItem is IReviewMediaBinderContent;
                            }
                        }
                        catch (Exception ree)
                        {
                            // Any failure while evaluating PTZ is logged and leaves the button
                            // disabled and released, so the rest of the handler does not see the
                            // exception.
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ree.ToString());
                            m_DigitalPTZButton.Enabled = false;
                            m_DigitalPTZButton.Pressed = false;
                        }

                    }
                    else
                    {
                        m_DigitalPTZButton.Pressed = false;
                        m_DigitalPTZButton.Enabled = false;
                    }
                }
                else
                {
                    m_DigitalPTZButton.Pressed = false;
                    m_DigitalPTZButton.Enabled = false;
                }
            }
            catch (Exception ex )
            {
                // Any other failure is logged and also shown to the user as a localized error
                // message.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the six interval check marks from a stored FrameAdvance value: 0 is faMenuItemS,
        /// and 1, 2, 5, 15 and 60 are the matching interval items. All six are cleared first, so a
        /// value such as 10 leaves none checked. m_SelectedFrameAdvanceItem is not updated here.
        /// </summary>
        private void UpdateMainFrameAdvanceMenuItems( int frame )
        {
            m_faMenuItem1.Checked = faMenuItemS.Checked = faMenuItem2.Checked = faMenuItem5.Checked =
            faMenuItem15.Checked = faMenuItem60.Checked = false;
            
            switch( frame )
            {
                case 0:
                    faMenuItemS.Checked = true;
                    break;
                case 1:
                    m_faMenuItem1.Checked = true;
                    break;
                case 2:
                    faMenuItem2.Checked = true;
                    break;
                case 5:
                    faMenuItem5.Checked = true;
                    break;
                case 15:
                    faMenuItem15.Checked = true;
                    break;
                case 60:
                    faMenuItem60.Checked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates the Tile Font Size menu item
        /// </summary>
        public void AddFontSizeMenuItem()
        {
            // Builds a "Tile Font Size" submenu with Increase and Decrease entries. It is wrapped
            // as a child of the "ViewMenuHeader" item and added to the ToolBarStrip extension site
            // of ReviewHelper's WorkItem.
            NGToolStripMenuItem tileFontSizeMenuItem = new NGToolStripMenuItem(
                ReviewLocalizationManager.Instance.LocalizeString("Tile Font Size"));

            NGToolStripMenuItemCollection FontSizeItems = new NGToolStripMenuItemCollection();

            NGToolStripMenuItem increaseItem = new NGToolStripMenuItem(
                ReviewLocalizationManager.Instance.LocalizeString("Increase Font Size"));
            increaseItem.Click += new EventHandler(On_increase_Click);

            NGToolStripMenuItem decreaseItem = new NGToolStripMenuItem(
                ReviewLocalizationManager.Instance.LocalizeString("Decrease Font Size"));
            decreaseItem.Click += new EventHandler(On_decrease_Click);

            tileFontSizeMenuItem.DropDownItems.Add(increaseItem);
            tileFontSizeMenuItem.DropDownItems.Add(decreaseItem);

            FontSizeItems.Add(tileFontSizeMenuItem);


            ExtendedToolBarMenuItemWrapper parentItem = ExtendedToolBarMenuItemWrapper.CreateNewChildItem(FontSizeItems, "ViewMenuHeader");

            ReviewHelper.Instance.WorkItem.UIExtensionSites["ToolBarStrip"].Add(parentItem);
        }



        /// <summary>
        /// Changes the Policy and config file to update the text size for the bookmarks and syslog
        /// </summary>
        private void On_decrease_Click(object sender, EventArgs e)
        {
            // The current size is read from the "Font Size" setting. A missing or unparsable value
            // throws, and the empty catch swallows it, so the click does nothing.
            try
            {
                float fontSize = float.Parse(ReviewHelper.Instance.Settings.GetString("Font Size"));

                // The lower bound is 8. Example: 9 becomes 8 and is applied, while 8 would give 7,
                // so nothing happens.
                if (fontSize - 1 >= 8)
                {
                    // Subscribers get the new size at once through the global FontSizeChanged
                    // topic, before the setting itself is written.
                    WorkItem.RootWorkItem.EventTopics["FontSizeChanged"].Fire(this,
                        new EventArgs<float>(fontSize - 1), WorkItem, PublicationScope.Global);

                    OnUpdateConfigFile cfgFileDelegate = new OnUpdateConfigFile(UpdateConfig);

                    // The setting is written through the delegate's BeginInvoke, so the write
                    // finishes on a thread-pool thread after this handler returns. The delegate is
                    // passed as the async state to UpdateConfigCompleted.
                    cfgFileDelegate.BeginInvoke((fontSize - 1).ToString(), new AsyncCallback(UpdateConfigCompleted), cfgFileDelegate);
                }
            }
            catch { }
        }

        /// <summary>
        /// Changes the Policy and config file to update the text size for the bookmarks and syslog
        /// </summary>
        private void On_increase_Click(object sender, EventArgs e)
        {
            try
            {
                float fontSize = float.Parse(ReviewHelper.Instance.Settings.GetString("Font Size"));
                
                // The upper bound is 14. Example: 13 becomes 14 and is applied, while 14 would
                // give 15, so nothing happens. The event is fired and the setting is written in
                // the same order as for decrease.
                if (fontSize + 1 <= 14)
                {
                    WorkItem.RootWorkItem.EventTopics["FontSizeChanged"].Fire(this,
                        new EventArgs<float>(fontSize + 1), WorkItem, PublicationScope.Global);

                    OnUpdateConfigFile cfgFileDelegate = new OnUpdateConfigFile(UpdateConfig);

                    cfgFileDelegate.BeginInvoke((fontSize + 1).ToString(), new AsyncCallback(UpdateConfigCompleted), cfgFileDelegate);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Updates the font size setting
        /// </summary>
        public bool UpdateConfig(string str)
        {
            // Stores the size string in the "Font Size" setting that both click handlers parse,
            // and returns SetString's result.
            return ReviewHelper.Instance.Settings.SetString("Font Size", str);
        }

        public void UpdateConfigCompleted(IAsyncResult res)
        {
        }


        /// <summary>
        /// Enables the frame-advance parent and interval items only for Playback and MediaBinder
        /// tiles. Unlike the selected-tile event handler above, it does not include SyncedPlayback
        /// and does not touch the Loop Video item.
        /// </summary>
        public void SelectedTileChanged(IPlayerTile player)
        { 
            if (player.PlayMode == ContentType.Playback || 
                player.PlayMode == ContentType.MediaBinder )
            { 
                m_faMenuItem.Enabled = faMenuItemS.Enabled = m_faMenuItem1.Enabled =
                faMenuItem2.Enabled = faMenuItem5.Enabled = faMenuItem15.Enabled =
                faMenuItem60.Enabled = true;
            }
            else
            {
                m_faMenuItem.Enabled = faMenuItemS.Enabled = m_faMenuItem1.Enabled =
                faMenuItem2.Enabled = faMenuItem5.Enabled = faMenuItem15.Enabled =
                faMenuItem60.Enabled = false;
            }
        } 

        private void SaveAspectRatio()
        {
            // Maintain is stored as true. Stretch, or any other mode, is stored as false.
            bool keepRatio = (AspectRatio == AspectRatioMode.Maintain)?true:false;
            ReviewHelper.Instance.Settings.SetBoolean("MaintainAspectRatio", keepRatio);
        }

        /// <summary>
        /// Gets a reference to the currently selected player.
        /// </summary>
        private IPlayerTile GetSelectedPlayer()
        {
            // Returns null when no tile is selected or the selected tile is not a player.
            return WorkspaceService.SelectedTile as IPlayerTile;
        }

        [CommandHandler("LoopVideo")]
        public void OnLoopVideoCommand(object sender, EventArgs e)
        {
            // Handles the main menu's Loop Video command. Nothing changes unless the selected tile
            // is an ExtendedPlayerTileView and the command data is the menu item.
            IPlayerTile player = GetSelectedPlayer();
            ExtendedPlayerTileView extendedPlayer = player as ExtendedPlayerTileView;
            CommandEventArgs<object> ce = e as CommandEventArgs<object>;
            NGToolStripMenuItem item = ce.Data as NGToolStripMenuItem;

            if (extendedPlayer != null && item != null)
            {
                // The main menu item is toggled here, and its new state decides whether looping is
                // set or reset on the player's presenter.
                item.Checked = !item.Checked;

                if (item.Checked)
                {
                    extendedPlayer.Presenter.SetLoop();
                }
                else
                {
                    extendedPlayer.Presenter.ResetLoop();
                }

                //update checkbox in toolstrip button
                if (WorkItem.RootWorkItem.LightItems.ContainsKey("Loop VideoTools" + extendedPlayer.TileID))
                {
                    // Copies the new state onto this tile's context menu loop item, if one is
                    // registered, so both menus agree.
                    ToolStripMenuItem loopvideoContextMenuItem = WorkItem.RootWorkItem.LightItems["Loop VideoTools" + extendedPlayer.TileID] as ToolStripMenuItem;
                    if (loopvideoContextMenuItem != null)
                    {
                        loopvideoContextMenuItem.Checked = item.Checked;
                    }
                }
            }
        }

        [EventSubscription("LoopVideoEvent", ThreadOption.UserInterface)]
        public void OnLoopVideoEvent(object sender, EventArgs e)
        {
            // Handles a Loop Video click from a tile's context menu, where the event data carries
            // the tile. The sender's current check state is applied as it is, without toggling.
            EventArgs<ITile> ce = e as EventArgs<ITile>;

            ExtendedPlayerTileView extendedPlayer = null;
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            if (ce != null)
                extendedPlayer = ce.Data as ExtendedPlayerTileView;

            if (extendedPlayer != null && item != null)
            {
                if (item.Checked)
                {
                    extendedPlayer.Presenter.SetLoop();
                }
                else
                {
                    extendedPlayer.Presenter.ResetLoop();
                }

                // The main menu shows only the selected tile, so a docked tile updates it only
                // when it is the selected workspace tile. A torn-off tile updates its own "Loop
                // VideoTearOff" item instead.
                if (!extendedPlayer.IsTearOff)
                {
                    IPlayerTile selectedPlayer = WorkspaceService.SelectedWorkSpaceTile as IPlayerTile;
                    if ( selectedPlayer == extendedPlayer )
                    {
                        m_LoopVideoMenuItem.Checked = item.Checked;
                    }
                }
                else
                {
                    NGToolStripMenuItem loopVideoMenuItemTot = WorkItem.Items["Loop VideoTearOff" + extendedPlayer.TileID] as NGToolStripMenuItem;
                    loopVideoMenuItemTot.Checked = item.Checked;
                }
            }
        }     
        
        /// <summary>
        /// Used to update main single frame advance menu items
        /// </summary>
        public void UpdateMainFrameAdvanceMenuItems(NGToolStripMenuItem item)
        {
            // Gives the main frame-advance items radio-button behaviour. The previously tracked
            // item is unchecked, the new one is checked and recorded. A null item falls back to
            // m_faMenuItem1, the one-second item in the int overload's mapping.
            if (item == null)
                item = m_faMenuItem1;

            if (m_SelectedFrameAdvanceItem != null)
                m_SelectedFrameAdvanceItem.Checked = false;

            item.Checked = true;
            m_SelectedFrameAdvanceItem = item;
        }

        /// <summary>
        /// Used to update tear off single frame advance menu items
        /// </summary>
        public void UpdateTearOffFrameAdvanceMenuItems(NGToolStripMenuItem item, IExtendedPlayerTileView player)
        {
            // Does the same radio-button work for a torn-off player, whose selection lives on the
            // player itself. A null item falls back to the tile's "Single FrameTearOff" item.
            if (item == null)
            {
                item = WorkItem.Items["Single FrameTearOff" + player.TileID] as NGToolStripMenuItem;
            }

            if (player.SelectedFrameAdvanceMenuItem != null)
                player.SelectedFrameAdvanceMenuItem.Checked = false;

            item.Checked = true;
            player.SelectedFrameAdvanceMenuItem = item;
        }


        /// <summary>
        /// Handles SetFrameAdvance0 - ViewMenu  and sets single frame advance
        /// </summary>
        [CommandHandler("SetFrameAdvance0")]
        public void OnSetFrameAdvanceSingleFrameCommand(object sender, EventArgs e)
        {
            // Handles Single Frame from the main View menu. FrameAdvance 0 is the single-frame
            // setting that the int overload maps to faMenuItemS.
            CommandEventArgs<object> ce = e as CommandEventArgs<object>;
            if (ce != null)
            {
                NGToolStripMenuItem item = ce.Data as NGToolStripMenuItem;
                IExtendedPlayerTileView selectedPlayer = GetSelectedPlayer() as IExtendedPlayerTileView;

                if (selectedPlayer != null && item != null)
                {
                    selectedPlayer.FrameAdvance = 0;

                    if (selectedPlayer.IsTearOff)
                    {
                        // If this returns null, UpdateTearOffFrameAdvanceMenuItems falls back to
                        // the item registered as "Single FrameTearOff" for this tile.
                        NGToolStripMenuItem singleFrameAdvanceTOMenuItem = GetTearOffSingleFrameAdvanceMenuItem(selectedPlayer);
                        UpdateTearOffFrameAdvanceMenuItems(singleFrameAdvanceTOMenuItem, selectedPlayer);
                    }
                    else
                    {
                        UpdateMainFrameAdvanceMenuItems(item);
                    }

                    //update context menu strip

                    if (WorkItem.RootWorkItem.LightItems.ContainsKey("Set Frame AdvanceTools" + selectedPlayer.TileID))
                    {
                        // The parent "Set Frame AdvanceTools" key is checked for existence, and
                        // then its "Single FrameTools" child is taken. That child becomes the
                        // player's checked context-menu item, and the one checked before it is
                        // cleared.
                        ToolStripMenuItem item2 = WorkItem.RootWorkItem.LightItems["Single FrameTools" + selectedPlayer.TileID] as ToolStripMenuItem;
                        if (selectedPlayer.SelectedContextMenuFrameAdvanceMenuItem != null)
                            selectedPlayer.SelectedContextMenuFrameAdvanceMenuItem.Checked = false;
                        item2.Checked = true;
                        selectedPlayer.SelectedContextMenuFrameAdvanceMenuItem = item2;
                    }
                }
            }
        }

        /// <summary>
        /// Handles SetFrameAdvance0Event - From context menu  and sets single frame advance
        /// </summary>
        [EventSubscription("SetFrameAdvance0Event", ThreadOption.UserInterface)]
        public void OnSetFrameAdvanceSingleFrameEvent(object sender, EventArgs e)
        {
            // Handles Single Frame clicked in a tile's context menu. The sender is the clicked
            // item, and the event data carries the tile it belongs to.
            EventArgs<ITile> ce = e as EventArgs<ITile>;

            IExtendedPlayerTileView player = null;
            ToolStripMenuItem item = sender as ToolStripMenuItem;


            if (ce != null && item != null)
            {
                player = ce.Data as IExtendedPlayerTileView;

                if (player != null)
                {
                    
                    player.FrameAdvance = 0;
                    if (player.SelectedContextMenuFrameAdvanceMenuItem != null)
                    {
                        player.SelectedContextMenuFrameAdvanceMenuItem.Checked = false;
                    }

                    // The clicked context item becomes this player's checked context-menu
                    // selection. Its own check state is left as the menu set it.
                    player.SelectedContextMenuFrameAdvanceMenuItem = item;

                    // A torn-off player mirrors the choice only onto its own tear-off menu, and
                    // only when a single-frame tear-off item is found.
                    if( player.IsTearOff )
                    {
                        if( player.SelectedFrameAdvanceMenuItem != null )
                        player.SelectedFrameAdvanceMenuItem.Checked = false;

                        NGToolStripMenuItem singleFrameAdvanceTOMenuItem = GetTearOffSingleFrameAdvanceMenuItem(player);
                        if (singleFrameAdvanceTOMenuItem != null)
                        {
                            singleFrameAdvanceTOMenuItem.Checked = true;
                            player.SelectedFrameAdvanceMenuItem = singleFrameAdvanceTOMenuItem;
                        }
                    }
                    else
                    {
                        if (player.SelectedContextMenuFrameAdvanceMenuItem != null)
                            player.SelectedContextMenuFrameAdvanceMenuItem = item;

                        // The shared main menu reflects only the selected tile, so it is updated
                        // only when this player is the selected one.
                        if (GetSelectedPlayer() == player)
                        {
                            if( m_SelectedFrameAdvanceItem != null )
                                m_SelectedFrameAdvanceItem.Checked = false;
                            // faMenuItemS is the single-frame main menu item, the same one the int
                            // overload checks for value 0.
                            m_SelectedFrameAdvanceItem = faMenuItemS;
                            faMenuItemS.Checked = true;
                        }
                    }
                }
            }
        }
    }       
}

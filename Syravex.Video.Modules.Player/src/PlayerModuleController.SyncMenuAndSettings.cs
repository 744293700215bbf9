/*
 * Keeps each player tile's synchronization and frame-advance context menus in step with the
 * synchronization manager and with the module's settings. The "SynchronizationItemsChanged" event
 * leads to UpdateSyncContextMenu, which reads the current groups and players from
 * m_SynchronizationManagerService and works out what to add and remove. It then updates each open
 * tile's "Sync With..." menu through UpdatePlayerContexMenu and enables it through
 * SetSyncMenusEnabled. Afterwards the lists are saved in m_syncState, which the next update reads.
 * Frame-advance handlers keep the per-player selected item, tear-off items and module-wide items
 * checked consistently. Other handlers pass property changes, log levels and USB axis values on to
 * the video control.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Player.Constants;
using Syravex.Video.Modules.Services.Interface;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// This Class contains the Controller part of the Player MVC pattern.
    /// It may subscribe or publish events (from/to) other modules.
    /// It may interact with the Player's PlayerView class but it is not recommended as the 
    /// Controller should be loosely coupled with the View.
    /// This class in herited from WorkItemController which enables to add services to its WorkItem instance and more.    
    /// </summary>
    public partial class PlayerModuleController : WorkItemController
    {
        #region Private Fields

        #endregion

        #region Event Handlers

        /// <summary>
        /// This event handler is invoked when a context menu for Player should be updated.
        /// </summary>
        /// <param name="player"></param>
        /// <param name="groupsToAdd"></param>
        /// <param name="playersToAdd"></param>
        /// <param name="groupsToRemove"></param>
        /// <param name="iplayersToRemove"></param>
        /// <param name="syncWithMenu"></param>
        public void UpdatePlayerContexMenu(IPlayerTile player, List<IReviewSynchronizationGroup> groupsToAdd, List<IPlayer> playersToAdd, List<IReviewSynchronizationGroup> groupsToRemove, List<IPlayer> iplayersToRemove, ExtendedToolStripMenuItem syncWithMenu)
        {
            bool showSeperator = false;
            int groupsToRemoveCount = 0;
            if (groupsToRemove != null)
            {
                groupsToRemoveCount = groupsToRemove.Count;
            }
            // IsAddSepetator uses the add and remove counts, the tile's player ID and the menu to
            // decide whether a separator is inserted in this pass.
            showSeperator = this.IsAddSepetator(groupsToAdd.Count, playersToAdd.Count, groupsToRemoveCount, player.PlayerID, syncWithMenu);

            // m_syncState.groups still holds the previous update's groups, so its count marks
            // where existing group items end. Example: 2 known groups and 5 items (2 groups,
            // separator, 2 players) keep onlyGroupsInMenu true, so new groups are inserted at
            // positions 2 and 3, ahead of the separator. With exactly 2 items, new groups are
            // appended instead.
            int index = m_syncState.groups.Count;

            bool onlyGroupsInMenu = true;

            if (index == syncWithMenu.DropDown.Items.Count)
                onlyGroupsInMenu = false;

            // An empty menu is being built from scratch, so every item is appended, starting at
            // position 0.
            if (syncWithMenu.DropDownItems.Count == 0)
            {
                onlyGroupsInMenu = false;
                index = 0;
            }


            foreach (IReviewSynchronizationGroup group in groupsToAdd)
            {
                ExtendedToolStripMenuItem miGroup = new ExtendedToolStripMenuItem();
                miGroup.Text = group.SyncGroupName;
                // GroupID is used as the item name because removal later finds the item by this
                // key with RemoveByKey.
                miGroup.Name = group.GroupID;
                miGroup.Tag = group;
                // The item starts checked when the tile already belongs to a group with the same
                // name.
                miGroup.Checked = player.SyncGroupName == group.SyncGroupName;
                miGroup.EventName = "OnGroupSyncItemClicked"; //used by player tile view registerMenuItemEvents.
                player.RegisterMenuItemEvents(miGroup);
                if (onlyGroupsInMenu)
                {
                    syncWithMenu.DropDown.Items.Insert(index, miGroup);
                }
                else
                {
                    syncWithMenu.DropDown.Items.Add(miGroup);
                }
                index++;
            }

            // index has moved past every group just inserted, so the separator goes directly after
            // the last group.
            if (showSeperator)
            {
                ToolStripSeparator sep_2 = new ToolStripSeparator();
                sep_2.Name = PlayerModuleController.SEPARATOR;
                syncWithMenu.DropDown.Items.Insert(index, sep_2);
            }

            foreach (IPlayer player1 in playersToAdd)
            {
                if (player1 != player) // don't show the playerTile itself.
                {
                    ExtendedToolStripMenuItem miPlayer = new ExtendedToolStripMenuItem();
                    miPlayer.Text = player1.PlayingItem.ContentItem.Name;
                    // PlayerID is the key under which this item is found again when the player is
                    // removed.
                    miPlayer.Name = player1.PlayerID;
                    miPlayer.Tag = player1;
                    miPlayer.EventName = "OnPlayerSyncItemClicked"; //used by player tile view registerMenuItemEvents.
                    player.RegisterMenuItemEvents(miPlayer);
                    syncWithMenu.DropDown.Items.Add(miPlayer);
                }
            }

            if (groupsToRemove != null)
            {
                foreach (IReviewSynchronizationGroup group in groupsToRemove)
                {
                    // Events are unregistered from the matching items first. The removal runs
                    // after this loop so the collection is not changed while it is being
                    // enumerated.
                    foreach (ToolStripItem menuItem in syncWithMenu.DropDown.Items)
                    {
                        if (menuItem.Name.Equals(group.GroupID))
                        {
                            player.UnRegisterMenuItemEvents(menuItem);
                        }
                    }
                    syncWithMenu.DropDown.Items.RemoveByKey(group.GroupID);
                }
            }

            if (iplayersToRemove != null)
            {
                foreach (IPlayer player1 in iplayersToRemove)
                {
                    foreach (ToolStripItem menuItem in syncWithMenu.DropDown.Items)
                    {
                        if (menuItem.Name.Equals(player1.PlayerID))
                        {
                            player.UnRegisterMenuItemEvents(menuItem);
                        }
                    }
                    syncWithMenu.DropDown.Items.RemoveByKey(player1.PlayerID);
                }
            }

            // Once items have been removed, a separator can be left with nothing on one side;
            // GetDanglingSeparatorIndex returns its position, or -1 when it should stay.
            int seperatorIndex = this.GetDanglingSeparatorIndex(syncWithMenu);
            if (seperatorIndex != -1)
            {
                syncWithMenu.DropDown.Items.RemoveAt(seperatorIndex);
            }

            // This is called after all inserts and removals, so it sees the final list of items.
            this.SetCheckGruopInPlayerMenu(syncWithMenu, player);
        }



        /// <summary>
        /// Enables "Sync With" only when it has entries and the tile plays LiveMedia, LiveVideo,
        /// Live or Playback content, or PlaybackMedia that IsMediaFile accepts.
        /// ActionEnableToolStripItem must also allow it. An empty menu stays disabled without any
        /// play-mode check.
        /// </summary>
        private void SetSyncWithMenuItemEnabled(ExtendedToolStripMenuItem syncWithMenu, IPlayerTile player)
        {
            syncWithMenu.Enabled = syncWithMenu.DropDown.Items.Count > 0;

            if (syncWithMenu.Enabled)
            {
                //check pprecondition only if the enabled state was not yet decided upon
                //precondition: controller is in compatible mode (live/playback) with the playerView class

                //Enable action if player playing Live or in Media mode
                syncWithMenu.Enabled = ((player.PlayMode == ContentType.LiveMedia) ||
                                        (player.PlayMode == ContentType.LiveVideo) ||
                                        (player.PlayMode == ContentType.Live) ||
                                        (player.PlayMode == ContentType.Playback) ||
                                        ((player.PlayMode == ContentType.PlaybackMedia) && IsMediaFile(player)))
                                      && ActionEnableToolStripItem(player);

            }
        }

        /// <summary>
        /// Finds this tile's item under "Create Sync Group" plus TileID. It is enabled for two or
        /// more players in the list, or for exactly one player that is not this tile. Example: a
        /// list holding only this tile leaves nobody to group with, so the item is disabled. The
        /// mode check admits LiveVideo, Playback and qualifying PlaybackMedia, but not Live or
        /// LiveMedia.
        /// </summary>
        private void SetCreateSyncGroupItemEnabled(IPlayerTile player, List<IPlayer> unsynchronizedPlayers)
        {
            ExtendedToolStripMenuItem createSyncGroupItem = WorkItem.RootWorkItem.LightItems["Create Sync Group" + player.TileID] as ExtendedToolStripMenuItem;
            createSyncGroupItem.Enabled = unsynchronizedPlayers.Count > 1 || (unsynchronizedPlayers.Count == 1 && !unsynchronizedPlayers.Contains(player));

            if (createSyncGroupItem.Enabled)
            {
                createSyncGroupItem.Enabled = ((player.PlayMode == ContentType.LiveVideo) ||
                                        (player.PlayMode == ContentType.Playback) ||
                                        ((player.PlayMode == ContentType.PlaybackMedia) && IsMediaFile(player)))
                                      && ActionEnableToolStripItem(player);
            }
        }

        /// <summary>
        /// The two checks are independent: Create Sync Group is evaluated even when "Sync With"
        /// ends up disabled.
        /// </summary>
        private void SetSyncMenusEnabled(ExtendedToolStripMenuItem syncWithMenu, IPlayerTile player, List<IPlayer> unsynchronizedPlayers)
        {
            SetSyncWithMenuItemEnabled(syncWithMenu, player);
            SetCreateSyncGroupItemEnabled(player, unsynchronizedPlayers);
        }

        /// <summary>
        /// A tile counts as a media file only with a real time window: its start is not
        /// DateTime.MinValue, its end is not DateTime.MaxValue, and the two differ.
        /// </summary>
        private bool IsMediaFile(IPlayerTile player)
        {
            return (player.StartTime != DateTime.MinValue && player.EndTime != DateTime.MaxValue && player.EndTime != player.StartTime);
        }


        /// <summary>
        /// Specialized EventSubscription attribute is used for subscription to this event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("SynchronizationItemsChanged", ThreadOption.UserInterfaceThread)]
        public void OnSyncItemsChanged(object sender, EventArgs e)
        {
            // The attribute delivers this on the UI thread, which the WinForms menu edits below
            // need.
            UpdateSyncContextMenu();
        }

        /// <summary>
        /// Updates the "Sync With..." menu of every opened tile that has a playing item and a menu
        /// registered under that text plus TileID. The add and remove lists are computed once and
        /// shared by all tiles. A tile whose menu is still empty gets the full group and player
        /// lists instead. Any exception is logged at Error level and not rethrown, and the timing
        /// entry is written only on success.
        /// </summary>
        private void UpdateSyncContextMenu()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            try
            {
                //Get the current groups and add menu items to all open players
                List<IReviewSynchronizationGroup> groupsInManager = m_SynchronizationManagerService.GetAllGroups();
                List<IPlayer> playersInManager = m_SynchronizationManagerService.GetAvailablePlayersForSynchronization(false);
                // The list fetched with true is used only to enable Create Sync Group. The list
                // fetched with false fills the menus and becomes the stored player state.
                List<IPlayer> unsynchronizedPlayers = m_SynchronizationManagerService.GetAvailablePlayersForSynchronization(true);

                // Both differences are computed before m_syncState is overwritten at the end of
                // this method.
                SyncItems groupAndPlayerItemsToAdd = FindItemsToAddToMenu(groupsInManager, playersInManager);
                SyncItems groupAndPlayerItemsToRemove = FindItemsToRemoveFromMenu(groupsInManager, playersInManager);

                //Check if there is any opened tile : if yes , Add items  to Sync-With... context menu
                IEnumerable<IPlayerTile> players = WorkspaceService.GetOpenedTiles<IPlayerTile>();
                foreach (IPlayerTile player in players)
                {
                    if (player != null && player.PlayingItem != null)
                    {
                        if (WorkItem.RootWorkItem.LightItems.ContainsKey("Sync With..." + player.TileID))
                        {
                            ExtendedToolStripMenuItem syncWithMenu = WorkItem.RootWorkItem.LightItems["Sync With..." + player.TileID] as ExtendedToolStripMenuItem;
                            syncWithMenu.AccessibleName = "Sync";
                            if (syncWithMenu != null)
                            {
                                if (syncWithMenu.DropDown.Items.Count == 0) // No existing items in this menu. Build from scratch.
                                {
                                    UpdatePlayerContexMenu(player, groupsInManager, playersInManager, null, null, syncWithMenu);
                                }
                                else
                                {
                                    UpdatePlayerContexMenu(player, groupAndPlayerItemsToAdd.groups, groupAndPlayerItemsToAdd.players, groupAndPlayerItemsToRemove.groups, groupAndPlayerItemsToRemove.players, syncWithMenu);
                                }

                                SetSyncMenusEnabled(syncWithMenu, player, unsynchronizedPlayers);
                                UpdateMenuCameraNames(syncWithMenu);
                            }

                        }
                    }
                }

                // Stored only after every tile is processed. UpdatePlayerContexMenu reads
                // m_syncState.groups.Count as the previous number of group items, so replacing it
                // earlier would give later tiles a wrong insertion index.
                m_syncState.groups = groupsInManager;
                m_syncState.players = playersInManager;
                sw.Stop();

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "On Sync Items Changed-(BUILDING CONTEXT MEN)--" + sw.Elapsed.TotalMilliseconds);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error while SynchronizationItemsChanged: " + ex.ToString());
            }

        }

        /// <summary>
        /// One handler serves five frame-advance topics. The sender must be the clicked
        /// ToolStripMenuItem and the arguments an EventArgs&lt;ITile&gt; carrying an
        /// IExtendedPlayerTileView; otherwise nothing happens.
        /// </summary>
        [EventSubscription("SetFrameAdvance60Event", ThreadOption.UserInterfaceThread)]
        [EventSubscription("SetFrameAdvance1Event", ThreadOption.UserInterfaceThread)]
        [EventSubscription("SetFrameAdvance2Event", ThreadOption.UserInterfaceThread)]
        [EventSubscription("SetFrameAdvance5Event", ThreadOption.UserInterfaceThread)]
        [EventSubscription("SetFrameAdvance15Event", ThreadOption.UserInterfaceThread)]
        public void OnSetFrameAdvanceEvent(object sender, EventArgs e)
        {
            EventArgs<ITile> eData = e as EventArgs<ITile>;
            ToolStripMenuItem fa = sender as ToolStripMenuItem;
            if (eData != null && fa != null)
            {
                IExtendedPlayerTileView player = eData.Data as IExtendedPlayerTileView;
                if (player != null)
                {
                    // The advance is the leading number of the item text, so "15 Seconds" gives
                    // 15. It falls back to 1 when the item is not checked.
                    int faValue = Convert.ToInt32(fa.Text.Split(' ')[0]);
                    if (fa.Checked == false)
                    {
                        faValue = 1;
                    }
                    player.FrameAdvance = faValue;
                    // The previously selected context-menu item is unchecked before the new one is
                    // stored, so only one stays checked per player.
                    if (player.SelectedContextMenuFrameAdvanceMenuItem != null)
                    {
                        player.SelectedContextMenuFrameAdvanceMenuItem.Checked = false;
                    }
                    player.SelectedContextMenuFrameAdvanceMenuItem = fa;

                    // A torn-off view has its own frame-advance items in WorkItem.Items. Only
                    // those are updated, and the return leaves the module-wide items unchanged.
                    if (player.IsTearOff)
                    {
                        if (player.SelectedFrameAdvanceMenuItem != null)
                            player.SelectedFrameAdvanceMenuItem.Checked = false;

                        // The lookup uses the untrimmed text and has no "Single Frame" case, so
                        // for that choice no tear-off item gets checked.
                        NGToolStripMenuItem tearOffFrameAdvanceMenuItem = GetTearOffSetFrameAdvanceMenuItem(fa.Text, player);
                        if (tearOffFrameAdvanceMenuItem != null)
                        {
                            tearOffFrameAdvanceMenuItem.Checked = true;
                            player.SelectedFrameAdvanceMenuItem = tearOffFrameAdvanceMenuItem;
                        }
                        return;
                    }

                    if (player.SelectedContextMenuFrameAdvanceMenuItem != null)
                    {
                        player.SelectedContextMenuFrameAdvanceMenuItem = fa;
                    }

                    // m_SelectedFrameAdvanceItem must already point to an item, since it is
                    // unchecked without a null check. All six module items are cleared so that at
                    // most one is checked after the switch.
                    m_SelectedFrameAdvanceItem.Checked = false;
                    m_faMenuItem1.Checked = faMenuItemS.Checked = faMenuItem60.Checked =
                        faMenuItem5.Checked = faMenuItem2.Checked = faMenuItem15.Checked = false;

                    // The text is trimmed before matching. Text with no matching case leaves every
                    // item unchecked and m_SelectedFrameAdvanceItem on its previous item.
                    switch (fa.Text.Trim())
                    {

                        case "Single Frame":
                            faMenuItemS.Checked = true;
                            m_SelectedFrameAdvanceItem = faMenuItemS;
                            break;
                        case "1 Second":
                            m_faMenuItem1.Checked = true;
                            m_SelectedFrameAdvanceItem = m_faMenuItem1;
                            break;
                        case "2 Seconds":
                            faMenuItem2.Checked = true;
                            m_SelectedFrameAdvanceItem = faMenuItem2;
                            break;
                        case "5 Seconds":
                            faMenuItem5.Checked = true;
                            m_SelectedFrameAdvanceItem = faMenuItem5;
                            break;
                        case "60 Seconds":
                            faMenuItem60.Checked = true;
                            m_SelectedFrameAdvanceItem = faMenuItem60;
                            break;
                        case "15 Seconds":
                            faMenuItem15.Checked = true;
                            m_SelectedFrameAdvanceItem = faMenuItem15;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The key joins "Single Frame", "TearOff" and the tile ID. The as-cast yields null when
        /// the stored object is not an NGToolStripMenuItem.
        /// </summary>
        private NGToolStripMenuItem GetTearOffSingleFrameAdvanceMenuItem(IExtendedPlayerTileView player)
        {
            return WorkItem.Items["Single FrameTearOff" + player.TileID] as NGToolStripMenuItem;
        }

        /// <summary>
        /// Keys join the exact menu text, "TearOff" and the tile ID. Any text outside the five
        /// listed cases returns null.
        /// </summary>
        private NGToolStripMenuItem GetTearOffSetFrameAdvanceMenuItem(string frameAdvanceText, IExtendedPlayerTileView player)
        {
            switch (frameAdvanceText)
            {
                case "1 Second":
                    return WorkItem.Items["1 SecondTearOff" + player.TileID] as NGToolStripMenuItem;
                case "2 Seconds":
                    return WorkItem.Items["2 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                case "15 Seconds":
                    return WorkItem.Items["15 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                case "5 Seconds":
                    return WorkItem.Items["5 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
                case "60 Seconds":
                    return WorkItem.Items["60 SecondsTearOff" + player.TileID] as NGToolStripMenuItem;
            }
            return null;
        }


        /// <summary>
        /// Maps the published level name to NextivaVideoControlUtils.LogLevels by exact,
        /// case-sensitive comparison. An unknown name leaves the level unchanged, and exceptions
        /// are logged rather than thrown.
        /// </summary>
        [EventSubscription("ChangePlayerLogLevel", ThreadOption.UserInterfaceThread)]
        public void OnChangePlayerLogLevel(object sender, EventArgs<string> args)
        {
            try
            {
                string logData = args.Data;
                if (logData == "Default")
                    NextivaVideoControlUtils.LogLevel(NextivaVideoControlUtils.LogLevels.Default);

                if (logData == "Debug")
                    NextivaVideoControlUtils.LogLevel(NextivaVideoControlUtils.LogLevels.Debug);

                if (logData == "Info")
                    NextivaVideoControlUtils.LogLevel(NextivaVideoControlUtils.LogLevels.Info);

                if (logData == "DiagInfo")
                    NextivaVideoControlUtils.LogLevel(NextivaVideoControlUtils.LogLevels.DiagInfo);

                if (logData == "DiagDebug")
                    NextivaVideoControlUtils.LogLevel(NextivaVideoControlUtils.LogLevels.DiagDebug);

            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion


        #region PrivateMethods

        /// <summary>
        /// Frame advance is offered only for Playback and LiveMedia tiles. For any other mode, the
        /// parent item and all six choices are disabled together.
        /// </summary>
        internal void SelectedTileChanged(IExtendedPlayerTileView player)
        {
            if (player.PlayMode == ContentType.Playback
                || player.PlayMode == ContentType.LiveMedia)
            {
                m_faMenuItem.Enabled = true;
                faMenuItemS.Enabled = true;
                m_faMenuItem1.Enabled = true;
                faMenuItem2.Enabled = true;
                faMenuItem5.Enabled = true;
                faMenuItem15.Enabled = true;
                faMenuItem60.Enabled = true;
            }
            else
            {
                m_faMenuItem.Enabled = false;
                faMenuItemS.Enabled = false;
                m_faMenuItem1.Enabled = false;
                faMenuItem2.Enabled = false;
                faMenuItem5.Enabled = false;
                faMenuItem15.Enabled = false;
                faMenuItem60.Enabled = false;
            }
        }

        [EventSubscription("SeekWhileChangingPosition", ThreadOption.UserInterfaceThread)]
        public void OnSeekWhileChangingPositionChanged(object sender, PropertyItemEventArgs e)
        {
            // The value is read from m_PropertyService, not from the event arguments. Only the
            // exact string "On" turns seeking on; any other value turns it off.
            NextivaVideoControlPreferences.SeekWhileChangingPosition = m_PropertyService["Seek While Changing Position"] == "On";
        }

        [EventSubscription("VideoQualityMode", ThreadOption.UserInterfaceThread)]
        public void OnVideoQualityModeChanged(object sender, PropertyItemEventArgs e)
        {
            // Only "Best Quality" turns on improved quality; every other value turns it off.
            NextivaVideoControlPreferences.IsImprovedVideoQuality = m_PropertyService["Video Quality Mode"] == "Best Quality";
        }

        /// <summary>
        /// Drives digital pan, tilt and zoom on the selected tile when it shows a camera whose
        /// IsPTZ is false. PTZ cameras and non-camera content are ignored.
        /// </summary>
        [EventSubscription("UsbAxisValueChanged", ThreadOption.UserInterfaceThread)]
        public void OnUsbAxisValueChanged(object sender, EventArgs<List<int>> args)
        {
            try
            {
                IReviewCamera reviewCamera = null;

                IPlayerTile player = GetSelectedPlayer();
                if (player != null)
                {
                    reviewCamera = player.PlayingItem.ContentItem as IReviewCamera;
                    if (reviewCamera != null && !reviewCamera.IsPTZ)
                    {
                        // The overlay's digital PTZ is turned on, if needed, before any speed is
                        // applied.
                        if (!player.PtzOverlay.EnableDigitalPtz)
                        {
                            player.PtzOverlay.EnableDigitalPtz = true;
                        }

                        // The list is read as pan, tilt, zoom in that order. Fewer than three
                        // values raise an index error, which the catch logs.
                        int panSpeed = args.Data[0];
                        int tiltSpeed = args.Data[1];
                        int zoomSpeed = args.Data[2];



                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, string.Format("Axis value changed in camera(not ptz): panSpeed:{0},tiltSpeed:{1}, zoomSpeed:{2}", panSpeed, tiltSpeed, zoomSpeed));
                        IPlayerService playerService = WorkItem.Services.Get<IPlayerService>();
                        if (playerService != null)
                        {
                            // All three speeds at zero stop every digital movement; otherwise the
                            // speeds are sent together. Example: (0, 0, 0) calls DigitalStopAll,
                            // while (5, 0, 0) calls DigitalPanTiltZoom with those values.
                            if (panSpeed == 0 && tiltSpeed == 0 && zoomSpeed == 0)
                            {
                                playerService.DigitalStopAll(player);
                            }
                            else
                            {
                                playerService.DigitalPanTiltZoom(player, panSpeed, tiltSpeed, zoomSpeed);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }


        #endregion
    }
}

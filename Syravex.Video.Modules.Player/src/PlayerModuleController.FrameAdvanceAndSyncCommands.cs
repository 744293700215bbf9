/*
 * Handles the frame-advance menu commands and the player synchronization menus of the player
 * module. A frame-advance command reads the step from the clicked menu item's caption, applies it
 * to the selected player and moves the check mark in the matching menus. Creating a group, joining
 * a group and pairing with one player all follow one path: the tile leaves any current group, each
 * player's time range is aligned with the leader through PlayRecorded or ModifyRange as
 * IsChangeSourceTimesNeeded decides, and the players go to the synchronization service's waiting
 * list. The remaining helpers compare current groups and unsynchronized players with m_syncState
 * to decide which sync menu entries and separators to add or remove, and refresh entry captions
 * and check marks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Player.Properties;

namespace Syravex.Video.Modules.Player
{
    public partial class PlayerModuleController : WorkItemController
    {
        #region Command Handling

            #region FrameAdvance

            /// <summary>
            /// One handler serves all five frame-advance commands. The step comes from the clicked
            /// item's caption; the command name itself is never read.
            /// </summary>
            [CommandHandler("SetFrameAdvance60")]
            [CommandHandler("SetFrameAdvance2")]
            [CommandHandler("SetFrameAdvance15")]
            [CommandHandler("SetFrameAdvance5")]
            [CommandHandler("SetFrameAdvance1")]
            public void OnSetFrameAdvanceCommand(object sender, EventArgs e)
            {
                // When e is not a CommandEventArgs<object>, no menu item is known. The step stays
                // at 1, the menu updates below get a null item, and the method returns before
                // touching the per-tile context menu.
                CommandEventArgs<object> value = e as CommandEventArgs<object>;
                NGToolStripMenuItem toolStripMenuItem = null;
                int frameAdvanceValue = 1;

                IExtendedPlayerTileView selectedPlayer = GetSelectedPlayer() as IExtendedPlayerTileView;


                if (value != null)
                {
                    // Command args whose Data is not an NGToolStripMenuItem end the call without
                    // changing any player.
                    toolStripMenuItem = value.Data as NGToolStripMenuItem;
                    if (toolStripMenuItem == null)
                        return;

                    // The step is the first space-separated word of the caption, so "15 Frames"
                    // gives 15. A caption whose first word is not a whole number makes
                    // Convert.ToInt32 throw.
                    frameAdvanceValue = Convert.ToInt32(toolStripMenuItem.Text.Split(' ')[0]);
                }

                // With no selected extended player tile, nothing changes, including the menu check
                // marks.
                if (selectedPlayer != null)
                {
                    selectedPlayer.FrameAdvance = frameAdvanceValue;

                    // Tear-off players have their menu items updated with the player passed along;
                    // other players update the main menu items.
                    if (selectedPlayer.IsTearOff)
                        UpdateTearOffFrameAdvanceMenuItems(toolStripMenuItem, selectedPlayer);
                    else
                        UpdateMainFrameAdvanceMenuItems(toolStripMenuItem);

                    // The previously remembered per-tile item is cleared first, so at most one
                    // stays checked. If no match is found below, none stays checked.
                    if (selectedPlayer.SelectedContextMenuFrameAdvanceMenuItem != null)
                        selectedPlayer.SelectedContextMenuFrameAdvanceMenuItem.Checked = false;

                    if (toolStripMenuItem == null)
                        return;
                    string selectedMenuName = toolStripMenuItem.Text.Trim();

                    // Per-tile items are kept in the root LightItems under the trimmed caption +
                    // "Tools" + TileID. For caption "15 Frames" and tile 3 the key is "15
                    // FramesTools3".
                    if (WorkItem.RootWorkItem.LightItems.ContainsKey(selectedMenuName + "Tools" + selectedPlayer.TileID))
                    {
                        ToolStripMenuItem playerItem = WorkItem.RootWorkItem.LightItems[selectedMenuName + "Tools" + selectedPlayer.TileID] as ToolStripMenuItem;
                        playerItem.Checked = true;
                        // Remembering the item lets the next frame-advance change uncheck it.
                        selectedPlayer.SelectedContextMenuFrameAdvanceMenuItem = playerItem;
                    }
                }
            }

            #endregion

            #region Sync

            /// <summary>
            /// Runs on the UI thread. Any failure while joining or leaving a group is logged and
            /// shown in a localized error box instead of leaving the handler.
            /// </summary>
            [EventSubscription("OnGroupSyncItemClicked", ThreadOption.UserInterface)]
            public void OnGroupSyncItemClicked(object sender, EventArgs<ITile> e)
            {
                try
                {
                    // The tile arrives in the event data and the clicked group entry arrives as
                    // the sender. GroupSyncItemClicked reads the sender's caption and check state.
                    ExtendedPlayerTileView playerView = e.Data as ExtendedPlayerTileView;
                    ExtendedToolStripMenuItem toolStripMenuItem = sender as ExtendedToolStripMenuItem;

                    GroupSyncItemClicked(playerView, toolStripMenuItem);
                }
                catch (Exception exception)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exception.ToString());
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while synchronizing"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            /// <summary>
            /// Opens a modal picker of other players. If the user confirms, the clicked tile
            /// becomes the leader of a new sync group.
            /// </summary>
            [EventSubscription("CreateSyncGroupClicked", ThreadOption.UserInterface)]
            public void OnCreateSyncGroupClicked(object sender, EventArgs<ITile> e)
            {
                IGuardToursService guardToursService = WorkItem.Services.Get<IGuardToursService>();
                // Creating a group is refused while the guard tour service reports tour mode. The
                // message here is not localized.
                if (guardToursService != null && guardToursService.GuardTourMode)
                {
                    ExtendedMessageBox.ShowMessage("Unable to create Sync Group while running a Guard Tour. Stop the Guard Tour and try again.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }



                IExtendedPlayerTileView playerTileView = (e.Data as IExtendedPlayerTileView);
                // The clicked tile is removed from the candidates, so it cannot be picked to sync
                // with itself.
                List<IPlayer> availablePlayersForSyncing = SynchronizationManagerService.GetAvailablePlayersForSynchronization(true);
                availablePlayersForSyncing.Remove(playerTileView);

                ExtendedWindowSmartPartInfo windowWorkSpaceInfo = new ExtendedWindowSmartPartInfo();
                windowWorkSpaceInfo.AccessibiltyName = "CreateSyncGroupWindow";
                windowWorkSpaceInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("create sync group");
                windowWorkSpaceInfo.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
                windowWorkSpaceInfo.Modal = true;
                windowWorkSpaceInfo.MaximizeBox = false;
                windowWorkSpaceInfo.MinimizeBox = false;
                windowWorkSpaceInfo.FormBorderStyle = FormBorderStyle.Fixed3D;
                windowWorkSpaceInfo.DockStyle = DockStyle.Fill;
                windowWorkSpaceInfo.FormStartPosition = FormStartPosition.CenterParent;
                // The view is added to the work item's smart parts and is disposed at the end
                // whether or not the dialog was accepted.
                CreateSyncGroupView createSyncGroupView = WorkItem.SmartParts.AddNew<CreateSyncGroupView>("AddCreateSyncGroupView");

                createSyncGroupView.Presenter.Players = availablePlayersForSyncing;

                // If no ExtendedModalWindow workspace is registered, no dialog is shown and the
                // view is only disposed.
                ExtendedWindowWorkSpace workspace = WorkItem.Workspaces["ExtendedModalWindow"] as ExtendedWindowWorkSpace;

                if (workspace != null)
                {
                    // Only OK applies changes; cancelling leaves every player as it was.
                    if (workspace.ShowDialog(createSyncGroupView, windowWorkSpaceInfo) == DialogResult.OK)
                    {
                        // The old group name is read before any playback change, so the leader can
                        // be taken out of that group afterwards.
                        string oldSyncGroupName = playerTileView.SyncGroupName;
                        // A live leader's group plays its recordings on, as the live video went on.
                        bool continuousPlayback = playerTileView.ContinuousPlayback || playerTileView.PlayMode == ContentType.Live;

                        // The leader goes in at index 0 so that it comes first in the list handed
                        // to the waiting list; a live leader is moved onto its recording as the
                        // others are.
                        createSyncGroupView.Presenter.Players.Insert(0, playerTileView);
                        // Every picked player, and the leader itself, is aligned to the leader's
                        // range. For the leader the ranges are equal, so it is switched only when
                        // it plays live.
                        foreach (IPlayer player in createSyncGroupView.Presenter.Players)
                        {
                            // The player's own play mode decides. A live player always changes; a
                            // recorded one changes only if either end differs from the leader's by
                            // more than 500 ms.
                            if (IsChangeSourceTimesNeeded(player.StartTime, player.EndTime, playerTileView.StartTime, playerTileView.EndTime, player.PlayMode))
                            {

                                IReviewCamera camera = player.PlayingItem.ContentItem as IReviewCamera;
                                // Live players, and cameras for which IsLimitedClient holds, get
                                // new recorded content with the leader's range. Other players keep
                                // their content and have only their range and current frame moved.
                                if ((player.PlayMode == ContentType.Live) || IsLimitedClient(camera))
                                {
                                    IReviewPlayableMediaContent playingPlayableMediaContent = player.PlayingItem as IReviewPlayableMediaContent;
                                    ReviewRecordedMediaContent playingMediaContent = null;
                                    // Content with a digital preset is rebuilt from that preset,
                                    // using DateTime.MinValue and the manager's time zone mode.
                                    // Otherwise it is built from the camera.
                                    if (playingPlayableMediaContent != null && playingPlayableMediaContent.DigitalPreset != null)
                                    {
                                        playingMediaContent = new ReviewRecordedMediaContent(playingPlayableMediaContent.DigitalPreset, playerTileView.StartTime, playerTileView.EndTime, DateTime.MinValue, ReviewHelper.Instance.DateTimeManager.TimeZoneMode, continuousPlayback);
                                    }
                                    else
                                    {
                                        playingMediaContent = new ReviewRecordedMediaContent(camera, playerTileView.StartTime, playerTileView.EndTime, continuousPlayback);
                                    }

                                    player.PlayRecorded(playingMediaContent);
                                }
                                else
                                {
                                    // The leader's current frame time is passed along with its
                                    // range.
                                    player.ModifyRange(playerTileView.StartTime, playerTileView.EndTime, playerTileView.CurrentFrameTime);
                                }
                            }

                            // Continuous playback is set on every picked player, even one whose
                            // range did not need changing.
                            player.ContinuousPlayback = continuousPlayback;
                        }

                        // The leader leaves its former group only after all players are aligned
                        // and just before the new list is queued.
                        if (!string.IsNullOrEmpty(oldSyncGroupName))
                            SynchronizationManagerService.RemovePlayerFromGroup(playerTileView);

                        // The whole list, leader first, is queued without a group name, unlike the
                        // join-group path, which names the group.
                        SynchronizationManagerService.AddToWaitingList(createSyncGroupView.Presenter.Players);
                    }
                }

                createSyncGroupView.Dispose();
            }

            /// <summary>
            /// The entry for another player carries that player in its Tag; the tile in the event
            /// data is the one being synced.
            /// </summary>
            [EventSubscription("OnPlayerSyncItemClicked", ThreadOption.UserInterface)]
            public void OnPlayerSyncItemClicked(object sender, EventArgs<ITile> e)
            {
                try
                {
                    ExtendedPlayerTileView playerTileView = e.Data as ExtendedPlayerTileView;
                    ExtendedToolStripMenuItem toolStripMenuItem = sender as ExtendedToolStripMenuItem;
                    // A sender that is not an ExtendedToolStripMenuItem throws here and ends in
                    // the catch below, as does any failure in the sync itself.
                    IPlayer playerToSync = toolStripMenuItem.Tag as IPlayer;
                    PlayerSyncItemClicked(playerTileView, playerToSync, toolStripMenuItem);
                }
                catch (Exception exception)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exception.ToString());
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while synchronizing"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }


            /// <summary>
            /// Pairs playerView with playerToSync. playerView leaves its current group, takes on
            /// playerToSync's range, current frame and continuous flag if needed, and then both are
            /// queued.
            /// </summary>
            private void PlayerSyncItemClicked(IExtendedPlayerTileView playerView, IPlayer playerToSync, ExtendedToolStripMenuItem playerMenu)
            {
                string syncedGroupName = playerView.SyncGroupName;
                if (!string.IsNullOrEmpty(syncedGroupName))
                    SynchronizationManagerService.RemovePlayerFromGroup(playerView);

                // Unlike group creation, the range test uses this tile's play mode, and the tile
                // follows the other player rather than the other way round.
                if (IsChangeSourceTimesNeeded(playerView.StartTime, playerView.EndTime, playerToSync.StartTime, playerToSync.EndTime, playerView.Player.PlayMode))
                {
                    IReviewPlayableMediaContent playingMediaItem = playerView.PlayingItem as IReviewPlayableMediaContent;
                    if (playingMediaItem != null && playingMediaItem.DigitalPreset != null)
                    {
                        PlayRecorded(playerView, playerToSync.StartTime, playerToSync.EndTime, playerToSync.CurrentFrameTime, playerToSync.ContinuousPlayback, playingMediaItem.DigitalPreset);
                    }
                    else
                    {
                        PlayRecorded(playerView, playerToSync.StartTime, playerToSync.EndTime, playerToSync.CurrentFrameTime, playerToSync.ContinuousPlayback);
                    }
                }

                // The pair is queued without a group name, with playerToSync first.
                SynchronizationManagerService.AddToWaitingList(new List<IPlayer>() { playerToSync, playerView });
            }

            /// <summary>
            /// Check if source times needed to be changed - time difference more then 500ms for playback or any difference in live
            /// </summary>
            private bool IsChangeSourceTimesNeeded(DateTime sourceStart, DateTime sourceEnd, DateTime targetStart, DateTime targetEnd, ContentType sourceType)
            {
                // The gaps are signed, so Math.Abs below applies the 500 ms limit in either
                // direction. For recorded starts 10:00:00.000 and 10:00:00.400 and ends
                // 10:05:00.000 and 10:05:00.600, the gaps are 400 ms and 600 ms, so the result is
                // true.
                TimeSpan startRangeGap = sourceStart - targetStart;
                TimeSpan enRangeGap = sourceEnd - targetEnd;

                // A gap of exactly 500 ms does not count. Content types other than Live and
                // Recorded always give false, whatever the times.
                if ((sourceType == ContentType.Live) || ((sourceType == ContentType.Recorded) && ((Math.Abs(startRangeGap.TotalMilliseconds) > 500) || (Math.Abs(enRangeGap.TotalMilliseconds) > 500))))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Toggles the tile's membership in the group named by the clicked entry's caption.
            /// </summary>
            private void GroupSyncItemClicked(IExtendedPlayerTileView playerView, ExtendedToolStripMenuItem toolStripMenuItem)
            {
                string menuItemText = toolStripMenuItem.Text;
                // A checked entry means the tile is in that group, since SetCheckGruopInPlayerMenu
                // checks entries by group name. The click then removes the tile and rebuilds the
                // sync menu.
                if (toolStripMenuItem.Checked)
                {
                    SynchronizationManagerService.RemovePlayerFromGroup(playerView);

                    UpdateSyncContextMenu();
                }
                else
                {
                    // Joining another group first takes the tile out of its current one.
                    if (!string.IsNullOrEmpty(playerView.SyncGroupName))
                        SynchronizationManagerService.RemovePlayerFromGroup(playerView);

                    // The group is looked up by the entry's caption, so group entries must carry
                    // the exact group name as their text.
                    IReviewSynchronizationGroup groupToSyncWith = m_SynchronizationManagerService.GetSyncGroupByName(menuItemText);

                    // The tile follows the group's range, current frame and continuous flag when
                    // its play mode or the 500 ms test calls for it.
                    if (IsChangeSourceTimesNeeded(playerView.StartTime, playerView.EndTime, groupToSyncWith.StartTime, groupToSyncWith.EndTime, playerView.Player.PlayMode))
                    {
                        IReviewPlayableMediaContent playingMediaItem = playerView.PlayingItem as IReviewPlayableMediaContent;
                        if (playingMediaItem != null && playingMediaItem.DigitalPreset != null)
                        {
                            PlayRecorded(playerView, groupToSyncWith.StartTime, groupToSyncWith.EndTime, groupToSyncWith.CurrentFrameTime, groupToSyncWith.ContinuousPlayback, playingMediaItem.DigitalPreset);
                        }
                        else
                        {
                            PlayRecorded(playerView, groupToSyncWith.StartTime, groupToSyncWith.EndTime, groupToSyncWith.CurrentFrameTime, groupToSyncWith.ContinuousPlayback);
                        }
                    }

                    // Queued under the group's name, so the tile joins that existing group.
                    SynchronizationManagerService.AddToWaitingList(new List<IPlayer>() { playerView }, groupToSyncWith.SyncGroupName);
                }

            }

            /// <summary>
            /// Shared by the pair and group paths. Live tiles and limited-client cameras get new
            /// recorded content; other tiles keep their content and have only their range and
            /// current frame changed.
            /// </summary>
            private void PlayRecorded(IExtendedPlayerTileView playerView, DateTime startTime, DateTime endTime, DateTime? CurrentTimeFrame, bool continuousPlayback, IReviewDigitalPreset digitalPreset = null)
            {
                // The camera comes from the player's playing item. It serves both the
                // limited-client test and building content when no preset is passed.
                IReviewCamera camera = playerView.Player.PlayingItem.ContentItem as IReviewCamera;
                if ((playerView.PlayMode == ContentType.Live) || IsLimitedClient(camera))
                {
                    ReviewRecordedMediaContent recordedContent = null;
                    if (digitalPreset != null)
                    {
                        // With a preset, the content is built from it using DateTime.MinValue and
                        // the global time zone mode, matching the group creation path.
                        recordedContent = new ReviewRecordedMediaContent(digitalPreset, startTime, endTime, DateTime.MinValue, ReviewHelper.Instance.DateTimeManager.TimeZoneMode, continuousPlayback);
                    }
                    else
                    {
                        recordedContent = new ReviewRecordedMediaContent(camera, startTime, endTime, continuousPlayback);
                    }
                    playerView.PlayRecorded(recordedContent);
                }
                else
                {
                    playerView.ModifyRange(startTime, endTime, CurrentTimeFrame);
                }
            }

            /// <summary>
            /// Returns what is new since the menu was last built: groups and unsynchronized players
            /// not already in m_syncState.
            /// </summary>
            private SyncItems FindItemsToAddToMenu(List<IReviewSynchronizationGroup> allGroups, List<IPlayer> unsynchronizedPlayers)
            {
                List<IReviewSynchronizationGroup> groupsToAdd = new List<IReviewSynchronizationGroup>();
                List<IPlayer> playersToAdd = new List<IPlayer>();
                foreach (IReviewSynchronizationGroup group in allGroups)
                {
                    if (!m_syncState.groups.Contains(group))
                        groupsToAdd.Add(group);
                }

                foreach (IPlayer unsynchronizedPlayer in unsynchronizedPlayers)
                {
                    // Players whose start equals their end have a zero-length range and are not
                    // offered, even when unsynchronized.
                    if (!m_syncState.players.Contains(unsynchronizedPlayer) && unsynchronizedPlayer.StartTime != unsynchronizedPlayer.EndTime)
                        playersToAdd.Add(unsynchronizedPlayer);
                }

                SyncItems syncItems = new SyncItems();
                syncItems.players = playersToAdd;
                syncItems.groups = groupsToAdd;

                return syncItems;
            }

            /// <summary>
            /// The reverse comparison: entries in m_syncState that are no longer among all groups
            /// or among the unsynchronized players.
            /// </summary>
            private SyncItems FindItemsToRemoveFromMenu(List<IReviewSynchronizationGroup> allGroups, List<IPlayer> unsynchronizedPlayers)
            {
                List<IReviewSynchronizationGroup> groupsToRemove = new List<IReviewSynchronizationGroup>();
                List<IPlayer> playersToRemove = new List<IPlayer>();
                foreach (IReviewSynchronizationGroup group in m_syncState.groups)
                {
                    if (!allGroups.Contains(group))
                        groupsToRemove.Add(group);
                }

                // Zero-range players are not filtered here, so one already in m_syncState stays
                // for as long as it remains unsynchronized.
                foreach (IPlayer player in m_syncState.players)
                {
                    if (!unsynchronizedPlayers.Contains(player))
                        playersToRemove.Add(player);
                }

                SyncItems syncItems = new SyncItems();
                syncItems.groups = groupsToRemove;
                syncItems.players = playersToRemove;

                return syncItems;
            }


            /// <summary>
            /// Decides whether a separator between group entries and player entries must be added
            /// now, given the pending counts and the menu's current items.
            /// </summary>
            private bool IsAddSepetator(int numGroupsToAdd, int numPlayersToAdd, int numGroupsToRemove, string playerID, ExtendedToolStripMenuItem syncWithMenu)
            {
                // A separator already present, found by its SEPARATOR name, is never doubled.
                foreach (ToolStripItem toolStripItem in syncWithMenu.DropDown.Items)
                {
                    if (toolStripItem.Name.Equals(SEPARATOR))
                        return false;
                }

                // An empty menu needs a separator only when both groups and players are about to
                // be added.
                if (syncWithMenu.DropDown.Items.Count == 0)
                {
                    if (numGroupsToAdd > 0 && numPlayersToAdd > 0)
                        return true;
                }
                else if (((m_syncState.groups.Count - numGroupsToRemove) > 0) && numPlayersToAdd > 0)
                {
                    // With groups left after removals and players being added, a separator is
                    // needed only if no players are listed yet, or the one listed has the given
                    // playerID. For example, two groups, one to remove, three players to add and
                    // no listed players gives true.
                    if (m_syncState.players.Count == 0 || (m_syncState.players.Count == 1 && m_syncState.players[0].PlayerID == playerID))
                        return true;
                }
                else if (numGroupsToAdd > 0 && m_syncState.groups.Count == 0)
                {
                    // Otherwise, groups arriving in a non-empty menu that listed none need a
                    // separator. For example, two player entries, no groups, one group to add and
                    // no players to add gives true.
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Finds a separator left at either end of the menu, checking the first item before the
            /// last. It returns -1 for an empty menu or when neither end is a separator; with three
            /// items and the separator last, it returns 2.
            /// </summary>
            private int GetDanglingSeparatorIndex(ExtendedToolStripMenuItem syncWithMenu)
            {
                int seperatorIndex = -1;
                int syncWithMenuItemsCount = syncWithMenu.DropDown.Items.Count;

                if (syncWithMenuItemsCount > 0)
                {
                    if (syncWithMenu.DropDown.Items[0].Name.Equals(SEPARATOR))
                    {
                        seperatorIndex = 0;
                    }
                    else if (syncWithMenu.DropDown.Items[syncWithMenuItemsCount - 1].Name.Equals(SEPARATOR))
                    {
                        seperatorIndex = syncWithMenuItemsCount - 1;
                    }
                }


                return seperatorIndex;
            }

            /// <summary>
            /// Sets each player entry's caption to the name of what that player is currently
            /// playing, so entries follow content changes.
            /// </summary>
            public void UpdateMenuCameraNames(ExtendedToolStripMenuItem syncWithMenu)
            {
                // A null or disabled menu is left untouched.
                if (syncWithMenu != null && syncWithMenu.Enabled)
                {


                    foreach (var menuItem in syncWithMenu.DropDown.Items)
                    {
                        ExtendedToolStripMenuItem stripMenuItem = menuItem as ExtendedToolStripMenuItem;
                        if (stripMenuItem != null)
                        {
                            // Player entries are recognized by their event name; group entries and
                            // separators are skipped.
                            if (stripMenuItem.EventName == "OnPlayerSyncItemClicked")
                            {
                                // A player entry's Tag must be an ExtendedPlayerTileView; a Tag of
                                // any other type makes this cast throw.
                                ExtendedPlayerTileView tag = (ExtendedPlayerTileView)stripMenuItem.Tag;
                                stripMenuItem.Text = tag.PlayingItem.ContentItem.Name;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Sets the check marks on a player menu's group entries to show the player's current
            /// group.
            /// </summary>
            public void SetCheckGruopInPlayerMenu(ExtendedToolStripMenuItem playerMenu, IPlayerTile player)
            {
                string playerSyncGroupName = player.SyncGroupName;
                if (!string.IsNullOrEmpty(playerSyncGroupName))
                {
                    // The player's group name counts only if the service confirms membership. If
                    // it does not, the check marks are left as they are.
                    bool isInGrouop = SynchronizationManagerService.Contains(playerSyncGroupName, player);

                    if (isInGrouop)
                    {
                        foreach (ToolStripItem menuItem in playerMenu.DropDownItems)
                        {
                            // Only entries tagged with a sync group are touched, and each must be
                            // an ExtendedToolStripMenuItem. Entries whose text equals the group
                            // name are checked; all others are unchecked.
                            if (menuItem.Tag is IReviewSynchronizationGroup)
                            {
                                if (menuItem.Text.Equals(playerSyncGroupName))
                                    ((ExtendedToolStripMenuItem)menuItem).Checked = true;
                                else
                                    ((ExtendedToolStripMenuItem)menuItem).Checked = false;
                            }
                        }
                    }
                }
                else
                {
                    // A player with no group name has every group entry unchecked.
                    foreach (ToolStripItem menuItem in playerMenu.DropDownItems)
                    {
                        if (menuItem.Tag is IReviewSynchronizationGroup)
                            ((ExtendedToolStripMenuItem)menuItem).Checked = false;
                    }
                }
            }


            #endregion
        #endregion

    }
}

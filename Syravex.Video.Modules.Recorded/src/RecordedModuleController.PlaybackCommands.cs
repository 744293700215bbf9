/*
 * Runs the recorded-video module's playback navigation commands and builds and switches its views.
 * Quick query, quick forward and quick backward each take a player from the event's tile or from
 * the workspace's selected tile, and a camera from that player's playing item. They then seek
 * inside the current recorded window, open a new recorded window with PlayRecorded, or switch to
 * live with PlayLive, judging the window edges against the site's system time. Jump sizes come
 * from the property service. AddViews places the pane views in named workspaces, which the
 * state-change and pane-switch handlers later reactivate. Recent-playback events place player
 * tiles, start recorded playback for each listed item and record each tile in m_RecentPlayers.
 */
namespace Syravex.Video.Modules.Recorded
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Services;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Infrastructure.Interface;
    using Infrastructure.Interface.Helpers;
    using Infrastructure.Interface.Services;
    using Infrastructure.Interface.BusinessEntities;
    using Syravex.VideoSolutions.Business.Client;
    using Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.Commands;
    using Microsoft.Practices.CompositeUI.WinForms;
    using System.Linq;

    public partial class RecordedModuleController : WorkItemController
    {
        #region event handlers

        #region Helper Functions

        /// <summary>
        /// Return the camera assoiated with a player, null if there is not such a camera
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        private IReviewCamera GetCameraFromPlayer(IPlayer player)
        {
            IReviewCamera result = null;

            // A null player, a player with no playing item, or content that is not an
            // IReviewCamera all give null, because the as-cast yields null rather than throwing.
            if (player != null && player.PlayingItem != null)
            {
                result = player.PlayingItem.ContentItem as IReviewCamera;
            }
            return result;
        }

        /// <summary>
        /// Retuan the player assoiated with the selected tile in EventArgs, null if there is not such a player
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private IPlayer GetPlayerFromEventArgs(EventArgs e)
        {
            // A tile carried in EventArgs<ITile> takes priority, and any other args fall back to
            // the workspace's selected tile; if the carried tile is not an IPlayer the result is
            // null with no fallback.
            EventArgs<ITile> tileArgs = e as EventArgs<ITile>;
            IPlayer player = null;

            if (tileArgs != null)
            {
                player = tileArgs.Data as IPlayer;
            }
            else
            {
                player = GetPlayerFromSelectedTile();
            }
            return player;
        }

        /// <summary>
        /// Retuan the player assoiated with the selected tile, null if there is not such a player
        /// </summary>
        private IPlayer GetPlayerFromSelectedTile()
        {
            IPlayer player = null;

            // Gives null when the workspace service is absent or the selected tile is not a
            // player.
            if (WorkSpaceService != null)
            {
                IWorkspaceTile tile = WorkSpaceService.SelectedTile;
                player = tile as IPlayer;
            }
            return player;
        }

        /// <summary>
        /// Play the given camera from the instant replay frame time to the current time
        /// </summary>
        /// <param name="player"></param>
        /// <param name="camera"></param>
        private void PreformInstantReplay(int timeFrame, IPlayer player, IReviewCamera camera, IReviewPlayableMediaContent mediaContent)
        {

            // A null camera makes the whole replay a no-op.
            if (camera != null)
            {
                DateTime siteTimeForQQ;
                try
                {
                    // If the site clock cannot be read, the window is anchored to the local UTC
                    // clock instead and the failure is logged, so the replay still starts.
                    siteTimeForQQ = SitesService.GetSiteSystemTime(camera.SiteID);
                }
                catch (Exception)
                {
                    siteTimeForQQ = DateTime.UtcNow;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed to get site's time for Quick Query");
                }


                // The session opens at least five minutes before site time and seeks timeFrame
                // seconds back. With timeFrame 30 and site time 12:00:00, start is 11:55:00 and
                // the seek point 11:59:30; with timeFrame 600 the seek point 11:50:00 is earlier,
                // so start moves back to 11:50:00.
                DateTime startTime = siteTimeForQQ - new TimeSpan(0, 5, 0);
                DateTime quickQueryStartTime = siteTimeForQQ - new TimeSpan(0, 0, timeFrame);

                //The session should not start after the quick query start time
                if (quickQueryStartTime < startTime)
                {
                    startTime = quickQueryStartTime;
                }

                // In both callers the camera is this same content item, so the site checked is the
                // camera's site.
                bool allowNoVideoSegments = !this.SitesService.IsLimitedClientAccordingToSiteID(player.PlayingItem.ContentItem.SiteID); //This flag is for not causing twitching for limited client
                ReviewRecordedMediaContent mediaToPlay = null;
                // With a digital preset the media is built from the preset rather than the camera;
                // either way it runs from startTime to the site's current time and opens at the
                // replay point.
                if (mediaContent.DigitalPreset == null)
                {
                    mediaToPlay = new ReviewRecordedMediaContent(camera, startTime, siteTimeForQQ, quickQueryStartTime, ReviewHelper.Instance.DateTimeManager.TimeZoneMode, allowNoVideoSegments);
                }
                else
                {
                    mediaToPlay = new ReviewRecordedMediaContent(mediaContent.DigitalPreset, startTime, siteTimeForQQ, quickQueryStartTime, ReviewHelper.Instance.DateTimeManager.TimeZoneMode, allowNoVideoSegments);
                }
                player.PlayRecorded(mediaToPlay);

            }
        }

        [EventSubscription("SwitchToRecorded", ThreadOption.UserInterface)]
        public void OnSwitchToRecorded(object sender, EventArgs e)
        {
            RecordedEventArgs recordedArgs = e as RecordedEventArgs;
            IPlayer player = recordedArgs.Player;
            ReviewLiveMediaContent currentMediaContent = player.PlayingItem as ReviewLiveMediaContent;
            IReviewCamera openCamera = player.PlayingItem.ContentItem as IReviewCamera;
            DateTime start = recordedArgs.StartTime;
            DateTime end = recordedArgs.EndTime;
            DateTime seekTime = recordedArgs.SeekTime;
            ReviewRecordedMediaContent mediaToOpen = null;



            // Content that is not live, or live content without a digital preset, opens by camera;
            // live content with a preset opens by that preset. Unlike instant replay,
            // missing-video segments are always allowed here.
            if (currentMediaContent == null || currentMediaContent.DigitalPreset == null)
            {
                mediaToOpen = new ReviewRecordedMediaContent(openCamera, start, end, seekTime, ReviewHelper.Instance.DateTimeManager.TimeZoneMode, true);
            }
            else
            {
                mediaToOpen = new ReviewRecordedMediaContent(currentMediaContent.DigitalPreset, start, end, seekTime, ReviewHelper.Instance.DateTimeManager.TimeZoneMode, true);
            }
            mediaToOpen.PauseOnOpen = recordedArgs.PauseOnOpen;
            // Copies the preset ID and preset from the live content so the recorded session keeps
            // them; when the player was not showing live content nothing is copied.
            if (currentMediaContent != null)
            {
                mediaToOpen.DigitalPresetID = currentMediaContent.DigitalPresetID;
                mediaToOpen.DigitalPreset = currentMediaContent.DigitalPreset;

            }
            player.PlayRecorded(mediaToOpen);

        }

        private void PreformQuickQuery(IPlayer player, IReviewCamera camera, IReviewPlayableMediaContent mediaContent)
        {
            // The replay length in seconds is read from the property service on every call, so a
            // changed setting applies to the next quick query.
            PreformInstantReplay(Convert.ToInt32(m_PropertyService["Quick query time frame (sec)"]), player, camera, mediaContent);
        }

        [EventSubscription("QuickQueryEvent", ThreadOption.UserInterface)]
        [CommandHandler("QuickQuery")]
        public void OnQuickQueryCommand(object sender, EventArgs e)
        {
            // If no camera is found, PreformInstantReplay does nothing.
            IPlayer player = GetPlayerFromEventArgs(e);
            IReviewCamera camera = GetCameraFromPlayer(player);
            IReviewPlayableMediaContent mediaContent = GetPlayableMediaContent(player);
            PreformQuickQuery(player, camera, mediaContent);
        }

        private void PreformQuickForward(IPlayer player, IReviewCamera camera)
        {
            if (camera != null)
            {
                // The jump size is read from the property service on each call. The branches below
                // either reopen a wider window, go live, or seek within the current window.
                int jumpTimeFrame = Convert.ToInt32(m_PropertyService["Quick jump time frame (sec)"]);
                DateTime newFrameTime = player.CurrentFrameTime + new TimeSpan(0, 0, jumpTimeFrame);

                // Past the window end without continuous playback, the window is widened if the
                // site clock allows. With a 10 s jump, frame 11:59:45, end 11:59:50 and site time
                // 12:00:30, the target 11:59:55 is past the end and 12:00:05 is before site time,
                // so a window ending 12:00:05 opens at 11:59:55.
                if (newFrameTime > player.EndTime && (player.ContinuousPlayback == false))
                {
                    if (newFrameTime + new TimeSpan(0, 0, jumpTimeFrame) < SitesService.GetSiteSystemTime(camera.SiteID))
                    {
                        // These recorded windows are built from the camera alone and keep the
                        // player's existing start time; no digital preset is carried over.
                        ReviewRecordedMediaContent mediaContent = new ReviewRecordedMediaContent(camera, player.StartTime, newFrameTime + new TimeSpan(0, 0, jumpTimeFrame), newFrameTime, false);
                        player.PlayRecorded(mediaContent);
                    }
                    else if (newFrameTime + new TimeSpan(0, 0, m_forwardBuffer) < SitesService.GetSiteSystemTime(camera.SiteID)) // Play with the buffer if to small
                    {
                        ReviewRecordedMediaContent mediaContent = new ReviewRecordedMediaContent(camera, player.StartTime, newFrameTime + new TimeSpan(0, 0, m_forwardBuffer), newFrameTime, false);
                        player.PlayRecorded(mediaContent);
                    }
                    else
                    {
                        //Play Live
                        ReviewLiveMediaContent mediaContent = new ReviewLiveMediaContent(camera);
                        player.PlayLive(mediaContent);
                    }
                }
                else if ((player.ContinuousPlayback == true) && (newFrameTime >= SitesService.GetSiteSystemTime(camera.SiteID)))
                {
                    ReviewLiveMediaContent mediaContent = new ReviewLiveMediaContent(camera);
                    player.PlayLive(mediaContent);
                }
                else
                {
                    // Reached for jumps inside the window without continuous playback, and for
                    // continuous playback targets still before site time.
                    player.Seek(newFrameTime);
                }
            }
        }

        [EventSubscription("QuickForwardEvent", ThreadOption.UserInterface)]
        [CommandHandler("QuickForward")]
        public void OnQuickForward(object sender, EventArgs e)
        {
            IPlayer player = GetPlayerFromEventArgs(e);
            IReviewCamera camera = GetCameraFromPlayer(player);
            PreformQuickForward(player, camera);
        }

        private void PreformQuickBackward(IPlayer player, IReviewCamera camera)
        {
            // The playable content is fetched before the camera check, so its preset can be
            // carried into a widened window.
            IReviewPlayableMediaContent mediaContent = GetPlayableMediaContent(player);
            if (camera != null)
            {
                int jumpTimeFrame = Convert.ToInt32(m_PropertyService["Quick jump time frame (sec)"]);
                // Jumping back from live becomes an instant replay of one jump length, ending at
                // site time.
                if (player.PlayMode == ContentType.Live)
                {
                    PreformInstantReplay(jumpTimeFrame, player, camera, mediaContent);
                }
                else
                {
                    DateTime newFrameTime = player.CurrentFrameTime - new TimeSpan(0, 0, jumpTimeFrame);
                    // Before the window start without continuous playback, a window reopens from
                    // the new frame to the old end and keeps the preset. Start 11:55:00, frame
                    // 11:55:05 and a 10 s jump give 11:54:55, so the window 11:54:55 to EndTime
                    // opens there.
                    if (newFrameTime < player.StartTime && (player.ContinuousPlayback == false))
                    {
                        ReviewRecordedMediaContent mediaContent2 = new ReviewRecordedMediaContent(camera, newFrameTime, player.EndTime, newFrameTime, false);
                        mediaContent2.DigitalPreset = mediaContent.DigitalPreset;
                        player.PlayRecorded(mediaContent2);
                    }
                    else
                    {
                        player.Seek(newFrameTime);
                    }
                }
            }
        }

        [EventSubscription("QuickBackwardEvent", ThreadOption.UserInterface)]
        [CommandHandler("QuickBackward")]
        public void OnQuickBackward(object sender, EventArgs e)
        {
            IPlayer player = GetPlayerFromEventArgs(e);
            IReviewCamera camera = GetCameraFromPlayer(player);

            PreformQuickBackward(player, camera);

        }

        [EventSubscription("ApplicationHeaderPropertyChanged", ThreadOption.UserInterface)]
        public void OnApplicationPropertyChanged(object sender, PropertyItemEventArgs eArgs)
        {
            // Only changes raised by a property service are handled; any other sender is logged
            // and ignored.
            IPropertyService propertyService = sender as IPropertyService;
            if (propertyService == null)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not react to application property change. sender is not propery service!");
                return;
            }

            // Entries with a null key or value are ignored. Keys are trimmed before matching, and
            // only the continuous range key has an effect; the parse result is discarded.
            if (eArgs.Key == null || eArgs.Value == null)
                return;

            switch (eArgs.Key.Trim())
            {
                case "continuous range (%)":
                    {
                        UpdateContinuousRange(eArgs.Value);
                    }
                    break;
            }

        }

      

        private bool UpdateContinuousplayback(string value)
        {
            // Only the exact, case-sensitive string "On" enables the continuous range property
            // item; any other value disables it. The method always returns true.
            var enablePlayBack = value == "On";
            m_PropertyService.ChangeItemState("continuous range (%)", enablePlayBack);
            return true;
        }

        private bool UpdateContinuousRange(string value)
        {
            double val ;
            // Parsing uses the current culture. A non-numeric value leaves the preference
            // unchanged and returns false.
            if (double.TryParse(value, out val))
            {
                NextivaVideoControlPreferences.ContinuousPlaybackRangeChangePercentage =  val;
                return true;
            }
            return false;

        }

        [EventSubscription("ApplicationStateChangedEvent", ThreadOption.UserInterface)]
        public void OnApplicationStateChanged(object sender, StateChangedEventArgs<ApplicationMode> eArgs)
        {
            // The saved tab and bottom-workspace state are restored only on a real change into
            // Recorded mode, not when the same mode is raised again.
            if (eArgs.NewValue != eArgs.OldValue)
            {
                IShellLayoutViewService shellView = WorkItem.Services.Get<IShellLayoutViewService>();
                if (eArgs.NewValue == ApplicationMode.Recorded)
                {
                    if (!String.IsNullOrEmpty(m_LastSelectedTabName))
                    {
                        // ShowTabOnSelect is turned off only while the saved tab name is assigned,
                        // and then turned back on.
                        shellView.ShowTabOnSelect = false;
                        shellView.SelectedTabName = m_LastSelectedTabName;
                        shellView.ShowTabOnSelect = true;
                    }
                    if (m_LastStateMainBottomWorkspace)
                    {
                        shellView.ShowBottomMainWorkSpace();
                    }
                    else
                    {
                        shellView.HideBottomMainWorkSpace();
                    }
                }
            }
            // Runs whenever the new mode is Recorded, even if unchanged, so the recorded pane is
            // reactivated in the left workspace each time.
            if (eArgs.NewValue == ApplicationMode.Recorded)
            {
                WorkItem.Commands["SwitchToRecordedView"].Execute();
            }
        }

        [CommandHandler("SwitchToRecordedView")]
        public void SwitchToRecordedView(object sender, EventArgs e)
        {
            // Activation is skipped when the recorded pane is already active there. m_FirstLoad is
            // cleared on the first call and stays false afterward.
            if (WorkItem.Workspaces["LeftMainWorkSpace"].ActiveSmartPart != m_RecordedPaneView)
            {
                WorkItem.Workspaces["LeftMainWorkSpace"].Activate(m_RecordedPaneView);
            }
            if (m_FirstLoad)
            {
                m_FirstLoad = false;
            }
        }

        private void ExtendToolStrip()
        {
        }

        private void AddWorkspaceView()
        {
            // If the workspace service is not registered, no main workspace is created and no
            // error is raised.
            IWorkSpaceService workSpaceService = WorkItem.Services.Get<IWorkSpaceService>();
            if (workSpaceService != null)
            {
                workSpaceService.CreateAndShowNewWorkSpace("Default", "MainWorkSpace");
            }

        }


        [CommandHandler("ShowRecordedPane")]
        public void SwitchToViewPane(object sender, EventArgs e)
        {
            // Both center views were shown by AddViews, so switching panes only changes which one
            // is active.
            if (WorkItem.Workspaces["RecordedMainCenter"].ActiveSmartPart != m_RecordedViewPaneView)
            {
                WorkItem.Workspaces["RecordedMainCenter"].Activate(m_RecordedViewPaneView);
            }
        }

        [CommandHandler("ShowSearchPane")]
        public void SwitchToSearchPane(object sender, EventArgs e)
        {
            if (WorkItem.Workspaces["RecordedMainCenter"].ActiveSmartPart != m_RecordedSearchPaneView)
            {
                WorkItem.Workspaces["RecordedMainCenter"].Activate(m_RecordedSearchPaneView);
            }
        }

        private void AddViews()
        {
            // Each pane view gets its presenter and WorkItem before RegisterWorkSpaces runs, and
            // every pane view is registered before any workspace is addressed by name below.
            AddWorkspaceView();

            m_RecordedPaneView = new RecordedPaneView();
            m_RecordedPaneView.Presenter = new RecordedPaneViewPresenter();
            m_RecordedPaneView.Presenter.WorkItem = WorkItem;
            m_RecordedPaneView.RegisterWorkSpaces();

            m_RecordedPaneView.HandleCreated += new EventHandler(m_RecordedPaneView_HandleCreated);

            m_RecordedViewPaneView = new RecordedViewPaneView();
            m_RecordedViewPaneView.Presenter = new RecordedViewPaneViewPresenter();
            m_RecordedViewPaneView.Presenter.WorkItem = WorkItem;
            m_RecordedViewPaneView.RegisterWorkSpaces();

            m_RecordedSearchPaneView = new RecordedSearchPaneView();
            m_RecordedSearchPaneView.Presenter = new RecordedSearchPaneViewPresenter();
            m_RecordedSearchPaneView.Presenter.WorkItem = WorkItem;
            m_RecordedSearchPaneView.RegisterWorkSpaces();

            WorkItem.Workspaces["LeftMainWorkSpace"].Show(m_RecordedPaneView);

            m_ModeSelectorView = new RecordedModeSelectorView();
            m_ModeSelectorView.Presenter = new RecordedModeSelectorViewPresenter();
            m_ModeSelectorView.Presenter.WorkItem = WorkItem;
            WorkItem.Workspaces["RecordedMainTop"].Show(m_ModeSelectorView);

            // Both center views are shown, then the view pane is activated so the recorded pane is
            // in front and the search pane waits behind it.
            WorkItem.Workspaces["RecordedMainCenter"].Show(m_RecordedViewPaneView);
            WorkItem.Workspaces["RecordedMainCenter"].Show(m_RecordedSearchPaneView);
            WorkItem.Workspaces["RecordedMainCenter"].Activate(m_RecordedViewPaneView);

            // The two filter lists go into separate bottom workspaces, one under the view pane and
            // one under the search pane.
            RecordedListFilterView recordedListView = new RecordedListFilterView();
            recordedListView.Presenter = new RecordedListFilterViewPresenter();
            recordedListView.Presenter.WorkItem = WorkItem;
            WorkItem.Workspaces["RecordedViewPaneBottomWorkspace"].Show(recordedListView);

            RecordedSearchListFilterView recordedSearchListView = new RecordedSearchListFilterView();
            recordedSearchListView.Presenter = new RecordedSearchListFilterViewPresenter();
            recordedSearchListView.Presenter.WorkItem = WorkItem;
            WorkItem.Workspaces["RecordedSearchPaneBottomWorkspace"].Show(recordedSearchListView);

        }


        private bool CanExecuteAction(IWorkspaceTile tile, string actionString)
        {
            // Allowed by default. The action catalog is asked only for a tile that has a host and
            // a layout parent, using the workspace name of the tile's location; any exception is
            // logged and treated as allowed.
            bool result = true;
            try
            {
                if (tile != null && tile.WorkSpaceHost != null && tile.LayoutParent != null)
                {
                    Cell currentWorkSpaceLocation = tile.LayoutParent.ControlLocation;
                    result = ActionCatalogService.CanExecute(actionString, WorkItem, tile.LayoutParent.ControlLocation.WorkSpaceName, null);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                result = true;
            }

            return result;
        }

        #endregion

        private void m_RecordedPaneView_HandleCreated(object sender, EventArgs e)
        {
        }

        [EventSubscription("DisplayRecordedSearch", ThreadOption.UserInterface)]
        public void OnDisplayRecordedSearch(object sender, EventArgs args)
        {
            // If the application is not already in Recorded mode, it is switched through the
            // action catalog first. The mode selector view from AddViews must already exist before
            // the search pane is shown.
            ApplicationMode mode = (ApplicationMode)WorkItem.RootWorkItem.State["ApplicationMode"];
            if (mode != ApplicationMode.Recorded)
            {
                IActionCatalogService actionCatalogService = WorkItem.Services.Get<IActionCatalogService>();
                actionCatalogService.Execute("ChangeApplicationMode", WorkItem, this, ApplicationMode.Recorded);
            }
            m_ModeSelectorView.SelectState(false);
            WorkItem.Commands["ShowSearchPane"].Execute();
        }

        [EventSubscription("DisplayRecentPlayback", ThreadOption.UserInterface)]
        public void OnDispayRecentPlayback(object sender, DisplayEventArgs e)
        {
            try
            {
                DisplayEventArgs args = e;

                IPlayerService playerService = WorkItem.RootWorkItem.Services.Get<IPlayerService>();
                // Each entry's extended data picks the tile. A player tile is reused and
                // un-maximized, a non-player tile is replaced in its own cell by a cached player
                // tile, and otherwise a cached player is placed at the given cell and workspace
                // mode.
                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> kvp in args.List)
                {
                    IRecentPlaybackObject recentPlaybackObject = kvp.Key as IRecentPlaybackObject;
                    try
                    {
                        IPlayerTile tile = null;
                        // Cell.Empty stays in place when the entry gives no cell.
                        Cell cell = Cell.Empty;
                        String workSpaceModeName = null;
                        if (kvp.Value != null && kvp.Value["TileExtenstion"] is IWorkspaceTile)
                        {
                            if (kvp.Value["TileExtenstion"] is IPlayerTile)
                            {
                                tile = kvp.Value["TileExtenstion"] as IPlayerTile;
                                if (tile.IsMaximazed)
                                {
                                    WorkSpaceService.UnMaximizeTile(tile);
                                }
                            }
                            else
                            {
                                IWorkspaceTile notPlayerTile = kvp.Value["TileExtenstion"] as IWorkspaceTile;
                                tile = playerService.GetPlayerTileFromCache();
                                // The old tile's location is read before it is closed, so the
                                // cached player tile can be shown in the same cell.
                                cell = WorkSpaceService.GetTileLocation(notPlayerTile);
                                notPlayerTile.Close();
                                WorkSpaceService.Show(tile, cell);
                            }
                        }
                        else
                        {
                            tile = playerService.GetPlayerTileFromCache();
                            if (kvp.Value != null && kvp.Value["CellExtension"] != null)
                            {
                                cell = (Cell)kvp.Value["CellExtension"];
                            }
                            if (kvp.Value != null && kvp.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                workSpaceModeName = kvp.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            WorkSpaceService.Show(tile, cell, workSpaceModeName);
                        }
                        ReviewRecordedMediaContent mediaToPlay = null;
                        // Without a digital preset ID the media is built from the camera, with
                        // tile image names and DateTime.MinValue as the seek time; with one, it is
                        // built from the resource, site and preset IDs.
                        if (string.IsNullOrEmpty(recentPlaybackObject.DigitalPresetID))
                        {
                            mediaToPlay = new ReviewRecordedMediaContent(recentPlaybackObject.Camera, recentPlaybackObject.Start, recentPlaybackObject.End, DateTime.MinValue, new string[] { "RecordedTile.png" }, new string[] { "RecordedTileOverlay.png" }, recentPlaybackObject.ContinuousPlayback);
                        }
                        else
                        {
                            mediaToPlay = new ReviewRecordedMediaContent(recentPlaybackObject.ResourceID, recentPlaybackObject.SiteID, recentPlaybackObject.DigitalPresetID, recentPlaybackObject.Start, recentPlaybackObject.End, recentPlaybackObject.ContinuousPlayback);
                        }
                        // Each tile is kept in m_RecentPlayers at most once, however many entries
                        // play in it.
                        if (!m_RecentPlayers.Contains(tile))
                        {
                            m_RecentPlayers.Add(tile);
                        }
                        tile.PlayRecorded(mediaToPlay);

                    }
                    catch (Exception ex)
                    {
                        // A failed entry shows an error naming the item, is logged, and processing
                        // continues with the next entry. If the entry's key was not an
                        // IRecentPlaybackObject, the exception is rethrown to the outer handler.
                        if (recentPlaybackObject != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm recent video") + ": " + recentPlaybackObject.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            throw;
                        }
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown failures and failures outside the loop end processing of any remaining
                // entries, with a generic error message and a log entry.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm recent video"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }


        }

        #endregion
    }
}

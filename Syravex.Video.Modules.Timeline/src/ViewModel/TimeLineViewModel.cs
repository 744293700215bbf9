/*
 * Keeps a video timeline view in step with whichever player tile is selected, in both directions.
 * A selected-tile event runs UpdateTilePlayer, which swaps player event subscriptions, rebuilds
 * the timeline groups, derives the first visible and available ranges and starts the timers. A 100
 * ms timer then pulls the player's frame time and range into Position, VisibleRange and
 * AvailableRange. Setting those properties from the view pushes seeks and range changes back to
 * the player and its synchronization group, except while the playhead is dragged with seeking
 * turned off. The player works in UTC, and every time exposed to the view is local, converted
 * through ToLocal and ToUtc, with DateTime.MinValue meaning "no value".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;
using Infrastructure.UI.WPF.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Providers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Timeline.Enums;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client;
namespace Syravex.Video.Modules.Timeline.ViewModel
{
    /// <summary>
    /// Serves as the timeline's data provider and view model at once. Most members assume they run
    /// on the UI dispatcher thread: tile events are subscribed with ThreadOption.UserInterface, the
    /// timers are DispatcherTimers, and the asynchronous range callback marshals itself back before
    /// touching any state.
    /// </summary>
    public class TimeLineViewModel : ViewModelBase, ITimeLineDataProvider
    {
        #region constHandling
        /// <summary>
        /// Command captions are localized once, when the instance is built, and passed to the
        /// ExtendedCommand constructors in CommandsInitialization.
        /// </summary>
        private readonly string playCommandName                 = ReviewLocalizationManager.Instance.LocalizeString("Play");
        private readonly string pauseCommandName                = ReviewLocalizationManager.Instance.LocalizeString("Pause");
        private readonly string fastFwCommandName               = ReviewLocalizationManager.Instance.LocalizeString("Fast Forward");
        private readonly string rewindCommandName               = ReviewLocalizationManager.Instance.LocalizeString("Rewind");
        private readonly string stepFWCommandName               = ReviewLocalizationManager.Instance.LocalizeString("Step Forward");
        private readonly string stepBWCommandName               = ReviewLocalizationManager.Instance.LocalizeString("Step Backward");
        private readonly string clearExportMarkersCommandName   = ReviewLocalizationManager.Instance.LocalizeString("Clear");
        private readonly string playLiveCommandName             = ReviewLocalizationManager.Instance.LocalizeString("Play Live");
        #endregion
        #region ctor
        /// <summary>
        /// Built by the ObjectBuilder container with the owning WorkItem injected.
        /// CommandsInitialization has to run before anything that reads the command fields. The
        /// available-range timer gets its handler and interval here but is only started by
        /// UpdateTilePlayer, once a player exists.
        /// </summary>
        [InjectionConstructor]
        public TimeLineViewModel([ServiceDependency] WorkItem workItem)
        {
            // A non-zero TimelineLiveDefaultDuration setting is read as seconds and replaces the
            // five-minute default live window. For example, a value of 600 gives a ten-minute
            // window. Zero keeps the default.
            if (ReviewHelper.Instance.Settings.GetInt("TimelineLiveDefaultDuration") != 0)
            {
                m_liveVisibleRangeDuration = TimeSpan.FromSeconds(ReviewHelper.Instance.Settings.GetInt("TimelineLiveDefaultDuration"));
            }

            m_groups = new ObservableCollection<TimelineGroup>();
            WorkItem = workItem;
            CommandsInitialization();
            m_PropertyService = WorkItem.Services.Get<IPropertyService>();
            m_contentManagerService = WorkItem.Services.Get<IContentManagerService>();

            Message = ReviewLocalizationManager.Instance.LocalizeString("no tile selected");
            InitAvailableRangeUpdater();
        }
        private void SelectedTimelineToolChanged()
        {
           
        }
        #endregion

        #region private string SiteId
        /// <summary>
        /// Site of the selected camera, used for time-zone conversion and privilege checks. It is
        /// empty when no camera is bound.
        /// </summary>
        private string SiteId
        {
            get
            {
                if (SelectedPlayerCamera != null)
                {
                    return SelectedPlayerCamera.SiteID;
                }
                return string.Empty;
            }
        }
        #endregion
        #region public WorkItem WorkItem { get; private set; }
        public WorkItem WorkItem
        {
            get;
            private set;
        }
        #endregion
        #region public ObservableCollection<TimelineGroup> Groups
        private ObservableCollection<TimelineGroup> m_groups;
        public ObservableCollection<TimelineGroup> Groups
        {
            get
            {
                return m_groups;
            }
        }
        #endregion
        #region public IEnumerable<TimeLineTools> TimeLineToolsList
        /// <summary>
        /// Lists every TimeLineTools enum value in declaration order, for a tool picker to bind to.
        /// </summary>
        public IEnumerable<TimeLineTools> TimeLineToolsList
        {
            get
            {
                return Enum.GetValues(typeof(TimeLineTools)).Cast<TimeLineTools>();
            }
        }
        #endregion
        #region public IPlayerTile SelectedPlayer
        public IPlayerTile SelectedPlayer
        {
            get;
            private set;
        }
        #endregion        
        #region public TimeLineTools SelectedTool
        private TimeLineTools m_SelectedTool;
        public TimeLineTools SelectedTool
        {
            get
            {
                return m_SelectedTool;
            }
            set
            {
                if (m_SelectedTool != value)
                {
                    m_SelectedTool = value;
                    SelectedTimelineToolChanged();
                    NotifyPropertyChanged("SelectedTool");
                }
            }
        }
        #endregion
        #region ControlVideo
        /// <summary>
        /// True when the view model may drive the player and read its frame time back. That needs a
        /// selected player, and either no playhead drag in progress or the "seek while changing
        /// position" option turned on. While this is false, Position keeps whatever the view last
        /// set, and the 100 ms timer stops overwriting it.
        /// </summary>
        private bool ControlVideo
        {
            get
            {
                return SelectedPlayer != null && (!m_isDraggingPlayhead || SeekWhileChangingPosition);
            }
        }
        #endregion

        #region public bool IsDraggingPlayhead
        private bool m_isDraggingPlayhead;
        public bool IsDraggingPlayhead
        {
            get
            {
                return m_isDraggingPlayhead;
            }
            set
            {
                // Only the true-to-false edge takes this branch, which happens when a drag ends.
                // The flag is cleared before the two updates so that ControlVideo is true inside
                // them. The final range and the dropped playhead position are then sent to the
                // player even if seeking during the drag was off.
                if(m_isDraggingPlayhead && value == false &&
                    m_isDraggingPlayhead != value)
                {
                    m_isDraggingPlayhead = false;
                    UpdatePlayerRangeFromViewModel();
                    UpdatePlayerPositionFromViewModel();
                }
                else
                    m_isDraggingPlayhead = value;
                NotifyPropertyChanged("IsDraggingPlayhead");
            }
        }
        #endregion
        #region public DateTime Position
        public DateTime Position
        {
            get
            {
                // When the player is in control, each read refreshes the cached position from the
                // player's current frame.
                if (ControlVideo)
                {
                    m_currentPosition = ToLocal(SelectedPlayer.CurrentFrameTime);
                }

                return m_currentPosition;
            }
            set
            {
                // Writes are ignored when no player is selected or the player is not opened, so
                // nothing is seeked and no change is raised.
                if (SelectedPlayer == null)
                    return;

                if (!SelectedPlayer.IsOpened)
                    return;

                // The cached value is stored first because UpdatePlayerPositionFromViewModel reads
                // m_currentPosition rather than the argument.
                m_currentPosition = value;
                UpdatePlayerPositionFromViewModel();
                NotifyPropertyChanged("Position");
            }
        }
        #endregion
        #region public bool IsDraggingMarkers
        public bool IsDraggingMarkers
        {
            get;
            set;
        }
        #endregion
        #region public ICommand StepForwardCommand
        public ICommand StepForwardCommand
        {
            get
            {
                return m_stepfwCommand;
            }
        }
        #endregion
        #region public ICommand StepBackwardCommand { get; }
        public ICommand StepBackwardCommand
        {
            get
            {
                return m_stepbwCommand;
            }
        }
        #endregion
        #region public ICommand FFCommand { get; }
        public ICommand FFCommand
        {
            get
            {
                return m_ffCommand;
            }
        }
        #endregion
        #region public ICommand RewCommand { get; }
        public ICommand RewCommand
        {
            get
            {
                return m_rewCommand;
            }
        }
        #endregion
        #region public ICommand MouseScrollCommand { get; }
        public ICommand MouseScrollCommand
        {
            get
            {
                return m_mouseScrollCommand;
            }
        }
        #endregion
        #region public ICommand PlayLiveCommand { get; }
        public ICommand PlayLiveCommand
        {
            get
            {
                return m_playLiveCommand;
            }
        }
        #endregion
        #region public DateTime StartMarkerPosition
        public DateTime StartMarkerPosition
        {
            get
            {
                // The player stores markers in UTC, with MinValue meaning "no marker". That
                // sentinel is passed through without conversion, so an unset marker reads as
                // MinValue.
                if (SelectedPlayer != null && SelectedPlayer.StartExportMarker != DateTime.MinValue)
                {
                    return ToLocal(SelectedPlayer.StartExportMarker);
                }
                return DateTime.MinValue;
            }
            set
            {
                if (SelectedPlayer != null)
                {
                    // MinValue clears the marker and is stored as is, because ToUtc would log an
                    // error for it. Any other value is converted to UTC before it reaches the
                    // player.
                    SelectedPlayer.StartExportMarker = value == DateTime.MinValue ? DateTime.MinValue : ToUtc(value);
                    // While a marker is being dragged, the playhead follows it, so the frame at
                    // the marker shows in the player.
                    if(IsDraggingMarkers)
                    {
                        Position = value;
                    }
                    NotifyPropertyChanged("StartMarkerPosition");
                }                
            }
        }
        #endregion
        #region public DateTime EndMarkerPosition
        public DateTime EndMarkerPosition
        {
            get
            {
                if (SelectedPlayer != null && SelectedPlayer.EndExportMarker != DateTime.MinValue)
                {
                    return ToLocal(SelectedPlayer.EndExportMarker);
                }
                return DateTime.MinValue;
            }
            set
            {
                if (SelectedPlayer != null)
                {
                    // Same rules as the start marker: MinValue clears, other values go to the
                    // player as UTC, and during a marker drag the playhead moves to the marker.
                    SelectedPlayer.EndExportMarker =value == DateTime.MinValue ? DateTime.MinValue : ToUtc(value);
                    if (IsDraggingMarkers)
                    {
                        Position = value;
                    }

                    NotifyPropertyChanged("EndMarkerPosition");   
                }
            }
        }
        #endregion
        #region private void ClearExportMarkers()
        /// <summary>
        /// Goes through both setters so the player's markers are cleared and the view is notified.
        /// It does nothing while no player is selected.
        /// </summary>
        private void ClearExportMarkers()
        {
            StartMarkerPosition = DateTime.MinValue;
            EndMarkerPosition = DateTime.MinValue;
        }
        #endregion
        #region public DateTimeRange VisibleRange
        /// <summary>
        /// Span of time the timeline currently shows, in local time. Equal values are ignored,
        /// which stops the 100 ms poll from raising events when nothing moved.
        /// </summary>
        private DateTimeRange m_visibleRange;
        public DateTimeRange VisibleRange
        {
            get
            {
                return m_visibleRange;
            }
            set
            {
                if (m_visibleRange.Equals(value))
                {
                    return;
                }
                m_visibleRange = value;

                // The order matters: the player's range, then the sync group and then the rows are
                // updated before the change is raised. Each of these reads m_visibleRange.
                UpdatePlayerRangeFromViewModel();
                UpdateSyncGroupsRangeFromViewModel();
                UpdageGroupsVisibleRange();

                // The first assignment after a player is loaded only sets up the range. Every
                // later change to a recorded player's range turns on continuous playback, which is
                // what enables CanScroll.
                if (m_IsFirstTime)
                {
                    m_IsFirstTime = false;
                }
                else if (CurrentContentType == ContentType.Recorded)
                {
                    if (SelectedPlayer.IsOpened && SelectedPlayer.ContinuousPlayback == false)
                    {
                        SelectedPlayer.ContinuousPlayback = true;
                        NotifyPropertyChanged("CanScroll");
                    }                    
                }
                NotifyPropertyChanged("VisibleRange");
            }
        }
        #endregion

        /// <summary>
        /// Throttle for FetchAvailableRecordingsRange: the full recordings-range query runs at most
        /// once a minute. Resetting it to MinValue makes the next tick query at once.
        /// </summary>
        DateTime m_lastTimeGetAvailableRecordingsRangeWasCalled = DateTime.MinValue;
        /// <summary>
        /// Time of the last update to the available range's end. The timer only extends the end
        /// itself when this is more than 5 seconds old.
        /// </summary>
        DateTime m_lastTimeAvailableRangeWasUpdated = DateTime.MinValue;
        /// <summary>
        /// Ticks every second on the dispatcher at background priority to refresh AvailableRange.
        /// </summary>
        DispatcherTimer m_availableRangeUpdater = new DispatcherTimer(DispatcherPriority.Background);
        /// <summary>
        /// Set whenever a new player's range is being set up, so the next VisibleRange assignment
        /// skips turning on continuous playback.
        /// </summary>
        private bool m_IsFirstTime = true;

        private DateTimeRange m_availableRange = DateTimeRange.Empty;
        #region public DateTimeRange AvailableRange
        public DateTimeRange AvailableRange
        {
            get
            {
                return m_availableRange;
            }
            set
            {
                // A value that IsSame reports as matching the current range within a one-second
                // tolerance is dropped. Small drifts in the end time therefore raise no change or
                // log line.
                if (m_availableRange.IsSame(value, TimeSpan.FromSeconds(1)))
                {
                    return;
                }
                m_availableRange = value;

                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "VM: AvailableRange has change {0}", m_availableRange);

                NotifyPropertyChanged("AvailableRange");
            }
        }
        #endregion

        #region private void InitAvailableRangeUpdater()
        /// <summary>
        /// Only wires up the tick handler and the interval. The timer is started in
        /// UpdateTilePlayer.
        /// </summary>
        private void InitAvailableRangeUpdater()
        {            
            m_availableRangeUpdater.Tick += new EventHandler(FetchAvailableRecordingsRange);
            m_availableRangeUpdater.Interval = TimeSpan.FromSeconds(1.0);
        }
        #endregion
        #region private void FetchAvailableRecordingsRange(object sender, EventArgs e)
        /// <summary>
        /// Keeps AvailableRange (the span of stored recordings) current on each one-second tick, at
        /// two rates. Once a minute it asks the content manager asynchronously for the oldest and
        /// newest clips. Between those queries, every 5 seconds it only moves the end forward to
        /// the player's newest available frame. Failures are logged and the next tick tries again.
        /// </summary>
        private void FetchAvailableRecordingsRange(object sender, EventArgs e)
        {
            if (SelectedPlayer == null)
                return;

            if (m_contentManagerService == null)
                return;            
            try
            {
                // For example, if the last query ran at 10:00:00 UTC, ticks up to 10:01:00 take
                // the cheaper branch and the first tick after that queries again. The timestamp is
                // stored before the call, so a slow reply does not trigger a second query.
                if (m_lastTimeGetAvailableRecordingsRangeWasCalled.AddMinutes(1) < DateTime.UtcNow)
                {
                    var camera = SelectedPlayer.PlayingItem.ContentItem as IReviewCamera;
                    m_lastTimeGetAvailableRecordingsRangeWasCalled = DateTime.UtcNow;
                    m_contentManagerService.BeginGetAvailableRecordingsRange(camera, OnGotAvailableRecordingsRange);
                }
                else
                {
                    // The start is kept as is and only the end is extended. No update happens
                    // while the player reports no maximum time.
                    if (m_lastTimeAvailableRangeWasUpdated.AddSeconds(5) < DateTime.UtcNow)
                    {
                        var recentClipEndTime = MaxAvailableTime;
                        if (recentClipEndTime > DateTime.MinValue)
                        {
                            var newRange = new DateTimeRange(AvailableRange.StartTime, recentClipEndTime);
                            m_lastTimeAvailableRangeWasUpdated = DateTime.UtcNow;
                            AvailableRange = newRange;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Exception in FetchAvailableRecordingsRange " + exc);
            }
        }
        #endregion
        #region private DateTime MaxAvailableTime
        /// <summary>
        /// Newest frame time the opened player reports, in local time. It is MinValue when the
        /// player is not opened or has no value.
        /// </summary>
        private DateTime MaxAvailableTime
        {
            get
            {                
                DateTime ret = DateTime.MinValue;
                if (SelectedPlayer.IsOpened)
                {                    
                    ret = SelectedPlayer.MaxAvailableTime;
                }

                if (ret == DateTime.MinValue)  
                    return DateTime.MinValue;
                    


                return ToLocal(ret);
            }
        }
        #endregion
        #region private void OnGotAvailableRecordingsRange(IAsyncResult ar)
        private void OnGotAvailableRecordingsRange(IAsyncResult ar)
        {
            // The reply may arrive on another thread, so it is re-posted to the dispatcher that
            // owns the timer, and all view-model state is touched only there.
            if (!m_availableRangeUpdater.Dispatcher.CheckAccess())
            {
                m_availableRangeUpdater.Dispatcher.BeginInvoke(new Action(() => OnGotAvailableRecordingsRange(ar)));
                return;
            }
            try
            {
                IReviewRecordingsRange ranges = m_contentManagerService.EndGetAvailableRecordingsRange(ar);
                if (ranges == null)
                    return;
                // The player's own newest frame is preferred for the end. The service's newest
                // clip end is used only when the player has none.
                var recentClipEndTime = MaxAvailableTime;
                if (recentClipEndTime == DateTime.MinValue)
                    recentClipEndTime = ToLocal(ranges.RecentClipEndTime);
                var newRange = new DateTimeRange(ToLocal(ranges.OldestClipStartTime),recentClipEndTime);
                // For recorded content whose start lies before the oldest clip the service
                // reports, the range is widened back to that start, so the content being played
                // always fits inside the available range.
                var reviewMediaContent = SelectedPlayer.PlayingItem as ReviewRecordedMediaContent;
                if(reviewMediaContent!=null)
                {
                    var startTime = ToLocal(reviewMediaContent.StartTime);
                    if(startTime<newRange.StartTime)
                    {
                        newRange = new DateTimeRange(startTime, newRange.EndTime);
                    }
                }
                

                AvailableRange = newRange;
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Exception in OnGotAvailableRecordingsRange " + exc);
            }
        }
        #endregion

        /// <summary>
        /// Local-time playhead position, shared by Position, the timer poll, SwitchToRecorded and
        /// the sync-group update. MinValue means unknown.
        /// </summary>
        private DateTime m_currentPosition = DateTime.MinValue;
        DispatcherTimer m_playerUpdaterTimer = null;
        #region private void InitPlayerUpdaterTimer()
        /// <summary>
        /// Created and started only once, no matter how many times players change. Each tick copies
        /// the player's state into the view model every 100 ms.
        /// </summary>
        private void InitPlayerUpdaterTimer()
        {
            if (m_playerUpdaterTimer == null)
            {
                m_playerUpdaterTimer = new DispatcherTimer(DispatcherPriority.Background);
                m_playerUpdaterTimer.Interval = TimeSpan.FromMilliseconds(100);
                m_playerUpdaterTimer.Tick += m_playerUpdaterTimer_Tick;
                m_playerUpdaterTimer.Start();
            }
        }
        #endregion
        #region private void SubscribePlayerEvents()
        /// <summary>
        /// Must run after SelectedPlayer is assigned. UnsubscribePlayerEvents must run before it is
        /// reassigned, so handlers are removed from the same player they were added to.
        /// </summary>
        private void SubscribePlayerEvents()
        {
            if (SelectedPlayer == null)
                return;

            SelectedPlayer.PlaybackStateChanged += SelectedPlayer_PlaybackStateChanged;
            SelectedPlayer.VideoOpened += SelectedPlayer_VideoOpened;
        }
        #endregion
        #region private void UnsubscribePlayerEvents()
        private void UnsubscribePlayerEvents()
        {
            if (SelectedPlayer == null)
                return;

            SelectedPlayer.VideoOpened -= SelectedPlayer_VideoOpened;
            SelectedPlayer.PlaybackStateChanged -= SelectedPlayer_PlaybackStateChanged;
        }
        #endregion
        #region private void UpdatePlayerRangeFromViewModel()
        /// <summary>
        /// Range changes are pushed only for recorded content, and only while ControlVideo allows
        /// it. A live player gets no range.
        /// </summary>
        private void UpdatePlayerRangeFromViewModel()
        {
            if (SelectedPlayer != null && ControlVideo && CurrentContentType == ContentType.Recorded)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "VM: Changing player range to {0}", m_visibleRange);
                SelectedPlayer.ModifyRange(ToUtc(m_visibleRange.StartTime), ToUtc(m_visibleRange.EndTime));
            }
        }
        #endregion
        #region private void UpdatePlayerPositionFromViewModel()
        /// <summary>
        /// For live content, moving the playhead cannot seek. It asks for a switch to recorded
        /// playback starting at the new position, without pausing. For recorded content it seeks
        /// directly, and a seek that throws is logged and does not reach the caller.
        /// </summary>
        private void UpdatePlayerPositionFromViewModel()
        {
            if (ControlVideo)
            {
                if (CurrentContentType == ContentType.Live)
                {
                    SwitchToRecorded(false, m_currentPosition);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "VM: Changing player position to {0}", m_currentPosition);
                    try
                    {
                        SelectedPlayer.Seek(ToUtc(m_currentPosition));
                    }
                    catch (Exception e)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Seek failed" + e.ToString());
                    }
                }
            }
        }
        #endregion
        #region internal void UpdateSyncGroupsRangeFromViewModel()
        /// <summary>
        /// Copies the visible range and playhead, as UTC, into the player's synchronization group
        /// and publishes them through the manager, so other players in the group follow this
        /// timeline. It does nothing when the player's group name is not registered.
        /// </summary>
        internal void UpdateSyncGroupsRangeFromViewModel()
        {
            if (SelectedPlayer != null)
            {
                var service = WorkItem.Services.Get<IPlayerSynchronizationManagerService>();
                if (service.Contains(SelectedPlayer.SyncGroupName))
                {
                    IReviewSynchronizationGroup reviewSynchronizationGroup = service[SelectedPlayer.SyncGroupName];
                    if (reviewSynchronizationGroup != null)
                    {
                        reviewSynchronizationGroup.StartTime = ToUtc(m_visibleRange.StartTime);
                        reviewSynchronizationGroup.EndTime = ToUtc(m_visibleRange.EndTime);
                        reviewSynchronizationGroup.CurrentFrameTime = ToUtc(m_currentPosition);
                        service.UpdateTimeSyncGroup(SelectedPlayer.SyncGroupName, reviewSynchronizationGroup.StartTime, reviewSynchronizationGroup.EndTime, reviewSynchronizationGroup.CurrentFrameTime);
                    }
                }
            }
        }
        #endregion        
        #region private void m_playerUpdaterTimer_Tick(object sender, EventArgs e)
        private void m_playerUpdaterTimer_Tick(object sender, EventArgs e)
        {
            
            UpdateViewModelRangesAndPositionFromPlayer();                                                         
        }
        #endregion
        #region private void HandleMarkersWhenSwitchFromLiveToRecorded()
        /// <summary>
        /// Restores the export markers saved by SwitchToRecorded once the recorded video has
        /// opened. A saved start of MinValue means nothing was saved. Both saved values are reset
        /// afterwards so they are used only once.
        /// </summary>
        private void HandleMarkersWhenSwitchFromLiveToRecorded()
        {
            if (m_PrevStartMarkerPosition != DateTime.MinValue)
            {
                StartMarkerPosition = m_PrevStartMarkerPosition;
                EndMarkerPosition = m_PrevEndMarkerPosition;
                m_PrevStartMarkerPosition = m_PrevEndMarkerPosition = DateTime.MinValue;
            }
        }
        #endregion
        #region private void SelectedPlayer_VideoOpened(object sender, VideoOpenedEventArgs e)
        /// <summary>
        /// Runs when the player finishes opening content, for example after a live-to-recorded
        /// switch. Commands, ranges and the opened-state flags are refreshed before saved markers
        /// are restored and the date format is taken from the player.
        /// </summary>
        private void SelectedPlayer_VideoOpened(object sender, VideoOpenedEventArgs e)
        {
            UpdateCommandState(SelectedPlayer.PlaybackState, SelectedPlayer.Rate);
            UpdateViewModelRangesAndPositionFromPlayer();
            UpdateOpenedProperties();
            HandleMarkersWhenSwitchFromLiveToRecorded();
            TileDateFormat = SelectedPlayer.DateTimeFormat;
        }
        #endregion
        #region private void SelectedPlayer_PlaybackStateChanged(object sender, PlaybackStateChangedEventArgs e)
        private void SelectedPlayer_PlaybackStateChanged(object sender, PlaybackStateChangedEventArgs e)
        {
            // Command states are recalculated from the rate carried in the event rather than by
            // querying the player again.
            UpdateCommandState((ReviewPlaybackStates)e.PlaybackState, e.PlayRate);

            // A live stream that stops is replaced by recorded playback at the current frame,
            // paused on open. SwitchToRecorded does nothing for users without the recorded-video
            // privilege.
            if (e.PlaybackState == Syravex.VideoSolutions.Business.Common.EPlaybackState.Stop)
            {
                if (CurrentContentType == ContentType.Live)
                {
                    SwitchToRecorded(true, null);
                }
            }
        }
        #endregion

        #region private void UpdateInitialVisibleRangeAccordingToPlayerContent()
        /// <summary>
        /// Sets the first visible range for a newly selected player. A recorded player whose start
        /// and end are both known gets them as both the visible and the available range. If either
        /// bound is missing, the visible range is emptied. A live player gets the sliding live
        /// window. A player that is not opened only re-arms the first-time flag.
        /// </summary>
        private void UpdateInitialVisibleRangeAccordingToPlayerContent()
        {
            if (SelectedPlayer.IsOpened)
            {
                // set up recording range       
                if (SelectedPlayer.PlayMode == ContentType.Recorded)
                {
                    if (SelectedPlayer.StartTime != DateTime.MinValue && SelectedPlayer.EndTime != DateTime.MinValue)
                    {
                        // Re-arming the flag keeps this setup assignment from switching on
                        // continuous playback in the VisibleRange setter.
                        m_IsFirstTime = true;
                        VisibleRange = new DateTimeRange(ToLocal(SelectedPlayer.StartTime), ToLocal(SelectedPlayer.EndTime));
                        AvailableRange = VisibleRange;
                    }
                    else
                    {
                        VisibleRange = DateTimeRange.Empty;
                    }
                }

                // set up live range
                if (SelectedPlayer.PlayMode == ContentType.Live)
                {
                    UpdateLiveVisibleRange();                    
                }
            }
            else
            {
                m_IsFirstTime = true;
            }
        }
        #endregion
        #region private void UpdateViewModelRangesAndPositionFromPlayer()
        /// <summary>
        /// Handler for the 100 ms timer. It does nothing while the player has no playback state or
        /// while a drag without seeking is in progress, and exceptions are logged so a failing
        /// player cannot stop the timer.
        /// </summary>
        private void UpdateViewModelRangesAndPositionFromPlayer()
        {
            try
            {
                if (SelectedPlayer != null && SelectedPlayer.PlaybackState != ReviewPlaybackStates.None && ControlVideo)
                {
                    var currentFrameTime = SelectedPlayer.CurrentFrameTime;
                    // MinValue and MaxValue mean the player has no frame yet. Such ticks are
                    // skipped so the playhead does not jump to a sentinel.
                    if (currentFrameTime == DateTime.MinValue || currentFrameTime == DateTime.MaxValue)
                        return;

                    m_currentPosition = ToLocal(currentFrameTime);
                    NotifyPropertyChanged("Position");

                    // For recorded content, the player's own range becomes the visible range and
                    // the available end follows the newest frame. Recording the update time also
                    // holds back the separate 5-second extension in FetchAvailableRecordingsRange.
                    if (CurrentContentType == ContentType.Recorded)
                    {
						VisibleRange = new DateTimeRange(ToLocal(SelectedPlayer.StartTime), ToLocal(SelectedPlayer.EndTime));
						if (MaxAvailableTime != DateTime.MinValue)
							AvailableRange = new DateTimeRange(AvailableRange.StartTime, MaxAvailableTime);
						m_lastTimeAvailableRangeWasUpdated = DateTime.UtcNow;
                    }

					if (CurrentContentType == ContentType.Live)
					{
						UpdateLiveVisibleRange();
					}
                }
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }
		#endregion
		#region private void UpdageGroupsVisibleRange()
		/// <summary>
		/// Refreshes every group's rows for the new visible range. When the view reaches past the
		/// end of the available range (for example while following live time), a 10-second timer is
		/// started to keep the rows refreshing as recordings grow into that gap. Otherwise that
		/// timer is stopped.
		/// </summary>
		private void UpdageGroupsVisibleRange()
		{
			foreach (var group in m_groups)
			{
				group.UpdateRowsVisibleRange();
			}

			var vr = VisibleRange;
			if (vr.EndTime > AvailableRange.EndTime)
			{
				StartVisibleRangeUpdaterTimer();
			}
			else
			{
				StopVisibleRangeUpdaterTimer();
			}
		}
		#endregion
		#region private void StartVisibleRangeUpdaterTimer()
		/// <summary>
		/// Exists only while the visible range ends after the available range. It is null
		/// otherwise, and that null check keeps at most one instance running.
		/// </summary>
		private DispatcherTimer m_updateVisibleRangeTimer;
		private void StartVisibleRangeUpdaterTimer()
		{
			if (m_updateVisibleRangeTimer == null)
			{
				m_updateVisibleRangeTimer = new DispatcherTimer(DispatcherPriority.Background);
				m_updateVisibleRangeTimer.Tick += m_updateLiveTimer_Tick;
				m_updateVisibleRangeTimer.Interval = TimeSpan.FromSeconds(10);
				m_updateVisibleRangeTimer.Start();
			}
		}
		#endregion
		#region private void StopVisibleRangeUpdaterTimer()
		/// <summary>
		/// Detaches the handler, stops the timer and drops it, so a later
		/// StartVisibleRangeUpdaterTimer builds a fresh one.
		/// </summary>
		private void StopVisibleRangeUpdaterTimer()
		{
			if (m_updateVisibleRangeTimer != null)
			{
				m_updateVisibleRangeTimer.Tick -= m_updateLiveTimer_Tick;
				m_updateVisibleRangeTimer.Stop();
				m_updateVisibleRangeTimer = null;
			}
		}
		#endregion 
		#region private void m_updateLiveTimer_Tick(object sender, EventArgs e)
		/// <summary>
		/// Once the available data has caught up past the visible end, the timer stops itself. The
		/// rows are still refreshed on that last tick.
		/// </summary>
		private void m_updateLiveTimer_Tick(object sender, EventArgs e)
		{
			var vr = VisibleRange;
			if (vr.EndTime < AvailableRange.EndTime)
			{
				StopVisibleRangeUpdaterTimer();
			}

			foreach (var group in m_groups)
			{
				group.UpdateRowsVisibleRange();
			}
		}
		#endregion

		#region private void ClearGroups()
		/// <summary>
		/// Each group is closed before the collection is emptied, so groups tied to the previous
		/// player are released.
		/// </summary>
		private void ClearGroups()
        {
            foreach (var group in m_groups)
            {
                group.Close();
            }
            m_groups.Clear();
        }
        #endregion
        #region private void UpdateOpenedProperties()
        /// <summary>
        /// These properties derive from the player rather than from stored fields, so their changes
        /// are raised here by name whenever the player or its opened state changes.
        /// </summary>
        private void UpdateOpenedProperties()
        {
            NotifyPropertyChanged("PlayerOpened");
            NotifyPropertyChanged("CanSlide");
            NotifyPropertyChanged("CanZoom");
            NotifyPropertyChanged("CanScroll");
            NotifyPropertyChanged("StartMarkerPosition");
            NotifyPropertyChanged("EndMarkerPosition");
        }
        #endregion
        #region private void BindSelectedPlayerCamera(IReviewCamera camera)
        /// <summary>
        /// Stores the camera for SiteId and adds one timeline group for it. It is only called after
        /// ClearGroups, so a selected player has exactly one group.
        /// </summary>
        private void BindSelectedPlayerCamera(IReviewCamera camera)
        {
            SelectedPlayerCamera = camera;            
            AddNewGroup(SelectedPlayerCamera);            
        }
        #endregion
        #region private void ClearInfo()
        /// <summary>
        /// Resets everything when no supported player is selected. It runs after SelectedPlayer is
        /// set to null, so the setters called here skip all player and sync-group updates. Clearing
        /// the fetch timestamps makes the next player query its range at once.
        /// </summary>
        private void ClearInfo()
        {
            VisibleRange = DateTimeRange.Empty;
            AvailableRange = DateTimeRange.Empty;
			m_lastTimeAvailableRangeWasUpdated = DateTime.MinValue;
			m_lastTimeGetAvailableRecordingsRangeWasCalled = DateTime.MinValue;

            DisableCommands();
            ClearExportMarkers();
            m_IsFirstTime = true;
        }
        #endregion
        #region private bool HasRecordedPrivilege()
        /// <summary>
        /// Checks read permission for recorded video on the current site. Any exception from the
        /// authorization service is logged and counts as no permission.
        /// </summary>
        private bool HasRecordedPrivilege()
        {
            bool value = false;
            try
            {
                IAuthorizationManagerService serv = WorkItem.Services.Get<IAuthorizationManagerService>();
                value=serv.HasPrivilegePermissions(SiteId, ReviewPrivilegeTypes.Operations.RecordedVideo, ReviewPermissions.Read); 
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            } 
            return value;
        }
        #endregion
        #region public void AddNewGroup(IReviewCamera camera)
        /// <summary>
        /// The group is attached to this timeline and added to the collection before its camera is
        /// set.
        /// </summary>
        public void AddNewGroup(IReviewCamera camera)
        {
            TimelineGroup newGroup = new TimelineGroup();
            newGroup.AddToTimeline(this);
            m_groups.Add(newGroup);
            newGroup.Camera = camera;
        }
        #endregion
        #region private bool IsContetTypeSupported(IPlayerTile player)
        /// <summary>
        /// Only recorded and live play modes are supported. The type test compares exact types, so
        /// only content whose runtime type is exactly ReviewMediaBinderContent is turned away.
        /// </summary>
        private bool IsContetTypeSupported(IPlayerTile player)
        {
            return (player.PlayMode == ContentType.Recorded || player.PlayMode == ContentType.Live) && player.PlayingItem.GetType() != typeof(ReviewMediaBinderContent);
        }
        #endregion
        #region private void UpdateMessage(IWorkspaceTile tile)
        /// <summary>
        /// Chooses the text shown in place of the timeline. Null means the timeline is usable.
        /// </summary>
        private void UpdateMessage(IWorkspaceTile tile)
        {
            // When a tear-off tile is selected while the main workspace still has a selected tile,
            // the current message is kept, which matches OnSeletectedTileChangedEvent keeping the
            // current player for tear-offs.
            if(tile!=null && tile.IsTearOff)
            {
                var workspace= WorkItem.Services.Get<IWorkSpaceService>();
                if(workspace!=null && workspace.SelectedTile!=null)
                {
                    return;
                }                
            }
            
            if (tile == null || tile.IsTearOff)
            {
                Message = ReviewLocalizationManager.Instance.LocalizeString("no tile selected");
                return;
            }
            // Player tiles are checked in the same order as in OnSeletectedTileChangedEvent:
            // unsupported content first, then limited clients. Any other kind of tile is
            // unsupported.
            if (tile is IPlayerTile)
            {
                IPlayerTile player = tile as IPlayerTile;
                if (!IsContetTypeSupported(player))
                {
                    Message = ReviewLocalizationManager.Instance.LocalizeString("tile content is not supported");
                    return;
                }
                if (IsLimitedClient(player))
                {
                    Message = ReviewLocalizationManager.Instance.LocalizeString("timeline isn't supported for limited user");
                    return;
                }
                Message = null;
            }
            else
            {
                Message = ReviewLocalizationManager.Instance.LocalizeString("tile content is not supported");
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Backing commands for the transport controls. Their enabled state is set through
        /// CanExecuteCommand by UpdateCommandState and DisableCommands.
        /// </summary>
        private ExtendedCommand<object> m_playCommand;
        private ExtendedCommand<object> m_pauseCommand;
        private ExtendedCommand<object> m_rewCommand;
        private ExtendedCommand<object> m_ffCommand;
        private ExtendedCommand<object> m_stepfwCommand;
        private ExtendedCommand<object> m_stepbwCommand;
        private ExtendedCommand<object> m_playLiveCommand;
        private ExtendedCommand<object> m_removeMarkersCommand;
        private ExtendedCommand<object> m_selectPositionToolCommand;
        private ExtendedCommand<object> m_selectMarkersToolCommand;
        private ExtendedCommand<int> m_mouseScrollCommand;
        #region public ExtendedCommand<object> PlayPauseCommand
        /// <summary>
        /// Single toggle button command. UpdateCommandState points it at either m_playCommand or
        /// m_pauseCommand, and PlayPauseCommandState compares against those references.
        /// </summary>
        private ExtendedCommand<object> m_playPauseCommand;
        public ExtendedCommand<object> PlayPauseCommand
        {
            get
            {
                return m_playPauseCommand;
            }
            set
            {
                m_playPauseCommand = value;
                NotifyPropertyChanged("PlayPauseCommand");
            }
        }
        #endregion
        #region public bool PlayPauseCommandState
        /// <summary>
        /// True when the toggle currently holds the pause command, which is how the view can tell
        /// that playback is running.
        /// </summary>
        public bool PlayPauseCommandState
        {
            get
            {
                return PlayPauseCommand == m_pauseCommand;
            }
        }
        #endregion
        #region public bool PlayPauseEnabled
        private bool m_PlayPauseEnabled;
        public bool PlayPauseEnabled
        {
            get
            {
                return m_PlayPauseEnabled;
            }
            set
            {
                m_PlayPauseEnabled = value;
                NotifyPropertyChanged("PlayPauseEnabled");
            }
        }
        #endregion
        #region public ICommand RemoveMarkersCommand
        public ICommand RemoveMarkersCommand
        {
            get
            {
                return m_removeMarkersCommand;
            }
        }
        #endregion
        #region public ExtendedCommand<object> SelectPositionToolCommand
        public ExtendedCommand<object> SelectPositionToolCommand
        {
            get
            {
                return m_selectPositionToolCommand;
            }
        }
        #endregion
        #region public ExtendedCommand<object> SelectMarkersToolCommand
        public ExtendedCommand<object> SelectMarkersToolCommand
        {
            get
            {
                return m_selectMarkersToolCommand;
            }
        }
        #endregion
        #region private void CommandsInitialization()
        private void CommandsInitialization()
        {

            // Each command is built from its handler, an initial flag and, for the captioned ones,
            // its localized name.
            m_playCommand = new ExtendedCommand<object>(OnPlay, false, playCommandName);
            m_pauseCommand = new ExtendedCommand<object>(OnPause, false, pauseCommandName);
            m_rewCommand = new ExtendedCommand<object>(OnRew, false, rewindCommandName);
            m_ffCommand = new ExtendedCommand<object>(OnFastforward, false, fastFwCommandName);
            m_playLiveCommand = new ExtendedCommand<object>(OnPlayLive, false, playLiveCommandName);
            m_stepbwCommand = new ExtendedCommand<object>(OnStepBW, false, stepBWCommandName);
            m_stepfwCommand = new ExtendedCommand<object>(OnStepFW, false, stepFWCommandName);
            // This first toggle instance is a separate command bound to OnPlay. The first
            // UpdateCommandState that finds play or pause executable replaces it with one of the
            // two shared commands.
            m_playPauseCommand = new ExtendedCommand<object>(OnPlay, true, playCommandName);
            
            m_mouseScrollCommand = new ExtendedCommand<int>(OnMouseScroll, true);
            m_selectPositionToolCommand = new ExtendedCommand<object>(OnPositionToolSelected, true);
            m_selectMarkersToolCommand = new ExtendedCommand<object>(OnMarkersToolSelected, true);
            m_removeMarkersCommand = new ExtendedCommand<object>(OnRemoveMarkersCommand, true, clearExportMarkersCommandName);
        }
        #endregion
        #region private void UpdateCommandState(ReviewPlaybackStates ePlaybackState, double rate)
        /// <summary>
        /// Derives which transport commands are available from the playback state and rate, then
        /// picks what the play/pause toggle shows. A player that is not opened, or content that is
        /// neither recorded nor live, disables everything.
        /// </summary>
        private void UpdateCommandState(ReviewPlaybackStates ePlaybackState, double rate)
        {
            if (SelectedPlayer.IsOpened)
            {
                switch (CurrentContentType)
                {
                    case ContentType.Recorded:
                        // Pause is offered only during normal-speed playback. At any other rate,
                        // or while paused or stopped, play is offered instead, so exactly one of
                        // the two is enabled.
                        m_pauseCommand.CanExecuteCommand = (rate == 1.0) && (ePlaybackState == ReviewPlaybackStates.Play);
                        m_playCommand.CanExecuteCommand = !m_pauseCommand.CanExecuteCommand;

                        // Fast forward and rewind need active playback, with the rate at or below
                        // the table's last entry (100) for forward and at or above its first entry
                        // (-100) for rewind. For example, a rate of 8 while playing enables both.
                        m_ffCommand.CanExecuteCommand = ((ePlaybackState == ReviewPlaybackStates.Play) && (rate <= SpeedRotateTable[SpeedRotateTable.Length - 1]));
                        m_rewCommand.CanExecuteCommand = ((ePlaybackState == ReviewPlaybackStates.Play) && (rate >= SpeedRotateTable[0]));

                        // Single-frame stepping is offered only while paused.
                        m_stepbwCommand.CanExecuteCommand = (ePlaybackState == ReviewPlaybackStates.Pause);
                        m_stepfwCommand.CanExecuteCommand = (ePlaybackState == ReviewPlaybackStates.Pause);

                        m_playLiveCommand.CanExecuteCommand = true;

                        PlayPauseEnabled = true;
                        break;
                    // A live stream can only be paused, and only by users with the recorded-video
                    // privilege, because pausing live leads to recorded playback through
                    // SwitchToRecorded.
                    case ContentType.Live:
                        m_stepbwCommand.CanExecuteCommand = false;
                        m_stepfwCommand.CanExecuteCommand = false;
                        m_ffCommand.CanExecuteCommand = false;
                        m_playCommand.CanExecuteCommand = false;
                        m_playLiveCommand.CanExecuteCommand = false;
                        bool hasPrivilegeRecorded = HasRecordedPrivilege();
                        PlayPauseEnabled = hasPrivilegeRecorded;
                        m_pauseCommand.CanExecuteCommand = hasPrivilegeRecorded;
                        m_rewCommand.CanExecuteCommand = false;
                        
                        break;
                    default:
                        DisableCommands();
                        break;
                }
            }
            else
            {
                DisableCommands();
            }

            // The toggle prefers play, falls back to pause, and is disabled when neither can run.
            // The state notification is raised in all three cases.
            if (m_playCommand.CanExecute(null))
            {
                PlayPauseCommand = m_playCommand;
            }
            else if (m_pauseCommand.CanExecute(null))
            {
                PlayPauseCommand = m_pauseCommand;
            }
            else
            {
                PlayPauseEnabled = false;
            }
            NotifyPropertyChanged("PlayPauseCommandState");
        }
        #endregion
        #region private void DisableCommands()
        /// <summary>
        /// Turns off every transport command and the toggle. The tool-selection, scroll and
        /// marker-removal commands are not touched.
        /// </summary>
        private void DisableCommands()
        {

            m_playCommand.CanExecuteCommand = false;
            m_pauseCommand.CanExecuteCommand = false;

            m_ffCommand.CanExecuteCommand = false;
            m_rewCommand.CanExecuteCommand = false;

            m_stepbwCommand.CanExecuteCommand = false;
            m_stepfwCommand.CanExecuteCommand = false;

            m_playLiveCommand.CanExecuteCommand = false;

            PlayPauseEnabled = false;
        }
        #endregion
        #region public void OnRemoveMarkersCommand(object obj)
        public void OnRemoveMarkersCommand(object obj)
        {
            ClearExportMarkers();
        }
        #endregion
        #region public void OnPositionToolSelected(object obj)
        public void OnPositionToolSelected(object obj)
        {
            SelectedTool = TimeLineTools.Position;
        }
        #endregion
        #region public void OnMarkersToolSelected(object obj)
        public void OnMarkersToolSelected(object obj)
        {
            SelectedTool = TimeLineTools.Marker;
        }
        #endregion
        #region public void OnPlay(object o)
        /// <summary>
        /// TogglePlay switches the player between playing and paused, so the same call serves for
        /// both play and pause.
        /// </summary>
        public void OnPlay(object o)
        {
            if(SelectedPlayer!=null)
            {
                SelectedPlayer.TogglePlay();
            }
        }
        #endregion
        #region public void OnPause(object o)
        public void OnPause(object o)
        {
            SelectedPlayer.TogglePlay();
        }
        #endregion
        #region public void OnRew(object o)
        public void OnRew(object o)
        {
            SelectedPlayer.Rewind();
        }
        #endregion
        #region public void OnFastforward(object o)
        public void OnFastforward(object o)
        {
            SelectedPlayer.Forward();
        }
        #endregion
        #region public void OnPlayLive(object o)
        /// <summary>
        /// Only a recorded player can go to live. The request is published globally as
        /// PlayLiveEvent instead of being sent to the player directly.
        /// </summary>
        public void OnPlayLive(object o)
        {
           if(SelectedPlayer!=null && SelectedPlayer.PlayMode==ContentType.Recorded)
            {
                WorkItem.EventTopics["PlayLiveEvent"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
        }
        #endregion
        #region public void OnStepBW(object o)
        public void OnStepBW(object o)
        {
            SelectedPlayer.Rewind();
        }
        #endregion
        #region public void OnStepFW(object o)
        public void OnStepFW(object o)
        {
            SelectedPlayer.Forward();
        }
        #endregion
        #region public void OnMouseScroll(int delta)
        /// <summary>
        /// A positive wheel delta steps forward, and zero or a negative delta steps back.
        /// </summary>
        public void OnMouseScroll(int delta)
        {
            if (SelectedPlayer == null)
                return;
            
            if(delta > 0)
                SelectedPlayer.Forward();
            else
                SelectedPlayer.Rewind();
        }
        #endregion
        #endregion
        #region public bool PlayerOpened
        /// <summary>
        /// True if selected player is opened
        /// </summary>
        public bool PlayerOpened
        {
            get
            {
                if (SelectedPlayer == null)
                    return false;
                return SelectedPlayer.IsOpened;
            }
        }
        #endregion
        #region public bool CanSlide
        /// <summary>
        /// True if player can slide according to CanSlide property
        /// </summary>
        public bool CanSlide
        {
            get
            {
                return SelectedPlayer != null && (SelectedPlayer.IsOpened && SelectedPlayer.PlayMode==ContentType.Recorded);
            }
        }
        #endregion
        #region public bool CanScroll
        /// <summary>
        /// True if player can scroll according to continuous back property
        /// </summary>
        public bool CanScroll
        {
            get
            {
                // Scrolling the timeline also needs continuous playback, which the VisibleRange
                // setter turns on after the first change to a recorded range.
                return SelectedPlayer != null && (SelectedPlayer.IsOpened && SelectedPlayer.PlayMode == ContentType.Recorded && SelectedPlayer.ContinuousPlayback);
            }
        }
        #endregion
        #region public bool CanZoom
        /// <summary>
        /// True if player can zoom
        /// </summary>
        public bool CanZoom
        {
            get
            {
                return SelectedPlayer != null && (SelectedPlayer.IsOpened && SelectedPlayer.PlayMode == ContentType.Recorded);
            }
        }
        #endregion
        #region public bool SeekWhileChangingPosition
        private bool m_SeekWhileChangingPosition;
        /// <summary>
        /// When the property service is available, each read reloads the option from it and
        /// overwrites the stored value. A value given to the setter therefore lasts only while no
        /// property service is present.
        /// </summary>
        public bool SeekWhileChangingPosition
        {
            get
            {
                if (m_PropertyService != null)
                {
                    m_SeekWhileChangingPosition = m_PropertyService["Seek While Changing Position"] == "On";
                }
                return m_SeekWhileChangingPosition;
            }
            set
            {
                m_SeekWhileChangingPosition = value;
            }
        }
        #endregion

        #region private ContentType CurrentContentType
        /// <summary>
        /// Reports Undefined when no player is selected, so the content-type checks elsewhere fail
        /// without any null test.
        /// </summary>
        private ContentType CurrentContentType
        {
            get
            {
                ContentType ctType = ContentType.Undefined;                
                if (SelectedPlayer != null)
                {
                    ctType = SelectedPlayer.PlayMode;
                }
                return ctType;
            }
        }
        #endregion       
        #region public IReviewCamera SelectedCamera
        /// <summary>
        /// Null when no player is selected or when the playing content is not a camera.
        /// </summary>
        public IReviewCamera SelectedCamera
        {
            get
            {
                IReviewCamera camera = null;
                if (SelectedPlayer != null)
                {
                    camera = SelectedPlayer.PlayingItem.ContentItem as IReviewCamera;
                }

                return camera;
            }
        }
        #endregion

        #region public string TileDateFormat
        /// <summary>
        /// Date/time format the timeline uses, taken from the tile. It starts as the standard "g"
        /// pattern and is replaced with the player's format when a player is selected or opens
        /// video.
        /// </summary>
        private string m_tileDateFormat = "g";
        public string TileDateFormat
        {
            get
            {
                return m_tileDateFormat;
            }
            set
            {
                if (m_tileDateFormat != value)
                {
                    m_tileDateFormat = value;
                    NotifyPropertyChanged("TileDateFormat");
                }

            }
        }
        #endregion

        #region public string Message
        private string m_Message;
        public string Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                if (m_Message!=value)
                {
                    m_Message = value;
                    NotifyPropertyChanged("Message");
                }

            }
        }
        #endregion
                
        #region public void UpdateTilePlayer(IPlayerTile player)
        /// <summary>
        /// Switches the timeline to a new player, or clears it when given null. The old player's
        /// events are removed and the groups closed before SelectedPlayer changes. The new player's
        /// position and range are then loaded, its first range fetch is forced, and the periodic
        /// refresh is started.
        /// </summary>
        public void UpdateTilePlayer(IPlayerTile player)
        {
            
            UnsubscribePlayerEvents();
            ClearGroups();

            SelectedPlayer = player;
            if (SelectedPlayer != null)
            {
                // This is a direct cast, unlike SelectedCamera, so content that is not an
                // IReviewCamera throws here. OnSeletectedTileChangedEvent catches and logs such
                // exceptions.
                var camera = (IReviewCamera)SelectedPlayer.PlayingItem.ContentItem;

                // Clearing both timestamps makes the FetchAvailableRecordingsRange call below
                // query the service at once instead of waiting out the previous player's minute.
                m_lastTimeAvailableRangeWasUpdated = DateTime.MinValue;
                m_lastTimeGetAvailableRecordingsRangeWasCalled = DateTime.MinValue;

                SubscribePlayerEvents();                
                InitPlayerUpdaterTimer();
                BindSelectedPlayerCamera(camera);
                // The ranges are set after the camera's group exists, so the group's rows receive
                // the first visible range.
                UpdateInitialVisibleRangeAccordingToPlayerContent();
                TileDateFormat = SelectedPlayer.DateTimeFormat;

                UpdateCommandState(SelectedPlayer.PlaybackState, SelectedPlayer.Rate);

                m_currentPosition = ToLocal(SelectedPlayer.CurrentFrameTime);
                NotifyPropertyChanged("Position");

                // Only a player that belongs to a synchronization group pushes its range to that
                // group on selection.
                if (SelectedPlayer.SyncGroupName != string.Empty)
                {
                    UpdateSyncGroupsRangeFromViewModel();
                }

                FetchAvailableRecordingsRange(this, EventArgs.Empty);

                UpdateMarkers();
                m_availableRangeUpdater.Start();
            }
            else
            {
                ClearInfo();
            }
            NotifyPropertyChanged("SelectedPlayer");
            UpdateOpenedProperties();
        }        

        /// <summary>
        /// Reloads the markers from the new player, converted to local time, through the setters so
        /// the view is notified. Unset markers stay MinValue.
        /// </summary>
        private void UpdateMarkers()
        {
            StartMarkerPosition = SelectedPlayer.StartExportMarker != DateTime.MinValue 
                ? ToLocal(SelectedPlayer.StartExportMarker) 
                : DateTime.MinValue;
            EndMarkerPosition = SelectedPlayer.EndExportMarker != DateTime.MinValue 
                ? ToLocal(SelectedPlayer.EndExportMarker) 
                : DateTime.MinValue;
        }
        #endregion

        /// <summary>
        /// Reacts to tile selection on the UI thread. A supported, non-limited player is loaded
        /// unless it is a tear-off, in which case the current timeline is kept. Any other tile
        /// clears the timeline. The message is updated in every case, and failures are logged
        /// instead of reaching the event broker.
        /// </summary>
        [EventSubscription("SeletectedTileChangedEvent", ThreadOption = ThreadOption.UserInterface)]
        public void OnSeletectedTileChangedEvent(object sender, SelectedTileChangedEventArgs args)
        {
            try
            {
                IPlayerTile player = args.NewTile as IPlayerTile;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "VM: Selected tile has change {0}", args.NewTile);
                if (player != null && IsContetTypeSupported(player) && !IsLimitedClient(player))
                {
                    if (!player.IsTearOff)
                    {
                        UpdateTilePlayer(player);
                    }
                }
                else
                {
                    UpdateTilePlayer(null);
                }

                UpdateMessage(args.NewTile);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        /// <summary>
        /// Re-reads the option when it changes. The getter re-reads it anyway, so this mainly keeps
        /// the stored field current.
        /// </summary>
        [EventSubscription("SeekWhileChangingPosition", ThreadOption = ThreadOption.UserInterface)]
        public void OnSeekWhileChangingPositionChanged(object sender, PropertyItemEventArgs e)
        {
            SeekWhileChangingPosition = m_PropertyService["Seek While Changing Position"] == "On";
        }

        #region IsLive
        /// <summary>
        /// Keeps live content in a sliding window of m_liveVisibleRangeDuration that puts
        /// FutureTimePercentage of the window ahead of the live point. With the default of 5
        /// minutes (300 s) and 0.25, the window ends 75 s after the live position and starts 225 s
        /// before it.
        /// </summary>
        private void UpdateLiveVisibleRange()
        {
            var livePosition = Position;
            // A position more than a day old, including MinValue, is taken as having no live
            // frame, and one second before now is used in its place.
            if (livePosition <= DateTime.Now.AddDays(-1))
            {
                livePosition = DateTime.Now.AddSeconds(-1);
            }

            // An empty available range stays empty. Otherwise its end follows the live point.
            if (!AvailableRange.IsEmpty())
            {
                AvailableRange = new DateTimeRange(AvailableRange.StartTime, livePosition);
            }

            var viewTime = livePosition;

            // The window is rebuilt only when live time passes its end or its length differs from
            // the configured duration. Between rebuilds it stays fixed while the playhead moves
            // through the 75 s of headroom.
            if (livePosition > VisibleRange.EndTime || !VisibleRange.Duration.Equals(m_liveVisibleRangeDuration))
            {
                double duration = m_liveVisibleRangeDuration.TotalSeconds;
                DateTime dataTo = viewTime.AddSeconds(duration * FutureTimePercentage);
                VisibleRange = new DateTimeRange(dataTo.AddSeconds(-duration), dataTo);
            }
        }
        #endregion
        
        #region public static double FutureTimePercentage = 0.25
        /// <summary>
        /// Fraction of the live window placed after the live point. It is static, so a change
        /// applies to every instance.
        /// </summary>
        public static double FutureTimePercentage = 0.25;
        #endregion

        #region public DateTime ToUtc(DateTime local)
        /// <summary>
        /// MinValue and MaxValue cannot be converted. They are logged and returned as MinValue,
        /// which the rest of the class reads as "no value". Any other value is converted with the
        /// site's time zone and the player's time-zone mode.
        /// </summary>
        public DateTime ToUtc(DateTime local)
        {
            if (local == DateTime.MinValue || local == DateTime.MaxValue)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error Converting to Utc, cant convert " + local.ToString());
                return DateTime.MinValue;
            }
            return ReviewHelper.Instance.DateTimeManager.ToUTC(local, SiteId, SelectedPlayer.TimeZoneMode);
        }
        #endregion
        #region public DateTime ToLocal(DateTime utc)
        public DateTime ToLocal(DateTime utc)
        {
            // Sentinel inputs, including the zero file time, are logged and mapped to MinValue so
            // that unset player times stay unset in local time.
            if (utc == DateTime.MinValue || utc == DateTime.MaxValue || utc == DateTime.FromFileTimeUtc(0))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error Converting to local, cant convert " + utc.ToString());
                return DateTime.MinValue;
            }
            if (SelectedPlayer != null)
            {
                return ReviewHelper.Instance.DateTimeManager.ToLocalTime(utc, SiteId, SelectedPlayer.TimeZoneMode);
            }
            // Without a selected player there is no site or time-zone mode, so the machine's local
            // time zone is used.
            return utc.ToLocalTime();
        }
        #endregion
        #region private void SwitchToRecorded(bool bShouldPause, DateTime? position)
        /// <summary>
        /// Asks for the selected player to be reopened on recorded video over the current visible
        /// range, and does nothing without the recorded-video privilege. The request is published
        /// globally as SwitchToRecorded, carrying UTC times, the seek point and whether to pause on
        /// open.
        /// </summary>
        private void SwitchToRecorded(bool bShouldPause, DateTime? position)
        {
            if (!HasRecordedPrivilege())
            {             
                return;
            }
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "VM: SwitchToRecorded");
            DateTime szStart = ToUtc(VisibleRange.StartTime);
            DateTime szEnd = ToUtc(VisibleRange.EndTime); 
            DateTime seekTime;
            // A given position is local and is converted to UTC. Without one, the player's current
            // frame time is used as is, since the player already reports it in UTC.
            if(position!=null)
            {
                seekTime = ToUtc(position.Value);
            }
            else
            {
                seekTime = SelectedPlayer.CurrentFrameTime;
                NotifyPropertyChanged("Position");
            }
           
            var args = new RecordedEventArgs()
            {
                Player = SelectedPlayer,
                StartTime = szStart,
                EndTime = szEnd,
                SeekTime = seekTime,
                PauseOnOpen = bShouldPause
            };
            try
            {
                // The export markers are saved before the switch so
                // HandleMarkersWhenSwitchFromLiveToRecorded can restore them when the recorded
                // video opens. An exception while publishing is logged as a warning.
                m_PrevStartMarkerPosition = StartMarkerPosition;
                m_PrevEndMarkerPosition = EndMarkerPosition;
                WorkItem.EventTopics["SwitchToRecorded"].Fire(this, args, WorkItem, PublicationScope.Global);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, e.ToString());
            }
        }
        #endregion
        #region private ISitesManagerService SiteManagerService
        /// <summary>
        /// Resolved from the WorkItem on first use and then cached.
        /// </summary>
        private ISitesManagerService m_siteManagerService;
        private ISitesManagerService SiteManagerService
        {
            get
            {
                if (m_siteManagerService == null)
                {
                    m_siteManagerService = WorkItem.Services.Get<ISitesManagerService>();
                }
                return m_siteManagerService;
            }
        }
        #endregion
        #region public bool IsLimitedClient(IPlayerTile player)
        /// <summary>
        /// A player with no playing item, or content with no site, is not treated as limited.
        /// Otherwise the site manager decides from the site ID.
        /// </summary>
        public bool IsLimitedClient(IPlayerTile player)
        {
            if (player == null || player.PlayingItem == null) return false;
            var siteId = player.PlayingItem.ContentItem.SiteID;
            if (siteId == null) return false;
            return SiteManagerService.IsLimitedClientAccordingToSiteID(siteId);
        } 
        #endregion

        private IPropertyService m_PropertyService;
        /// <summary>
        /// Camera bound by BindSelectedPlayerCamera. It backs SiteId, so it has to be set before
        /// any time conversion or privilege check for a new player.
        /// </summary>
        private IReviewCamera SelectedPlayerCamera;
        /// <summary>
        /// Markers saved by SwitchToRecorded, in local time, until the recorded video opens.
        /// MinValue means nothing is saved.
        /// </summary>
        private DateTime m_PrevStartMarkerPosition;
        private DateTime m_PrevEndMarkerPosition;

        IContentManagerService m_contentManagerService;
        /// <summary>
        /// Length of the live window. It defaults to five minutes and can be overridden by the
        /// constructor from settings.
        /// </summary>
        TimeSpan m_liveVisibleRangeDuration = TimeSpan.FromMinutes(5);

        /// <summary>
        /// Play rates that bound the transport commands: UpdateCommandState uses only the first
        /// entry (-100) as the rewind limit and the last entry (100) as the fast-forward limit.
        /// </summary>
        private static int[] SpeedRotateTable = new int[] { -100, -64, -32, -16, -8, -4, -2, -1, 1, 2, 4, 8, 16, 32, 64, 100 };
    }
}

/*
 * Wraps a media framework service provider, built from the creation data, as a source that a media
 * control can play. InternalLoad builds the provider and subscribes to the core's events. It then
 * asks the core for the streams and raises NewStreamAdded, SourceLoaded and the control's
 * SourceLoaded. InternalUnload stops playback, detaches the handlers, destroys the core and clears
 * the streams and provider. Play, Pause and Stop all go through ChangeState, which checks the
 * load, runs the framework call under a lock and only then records and reports the new state.
 * Getters return neutral values (MinValue, empty string, 0, 1.0, null) while no provider exists.
 */
using System;
using System.Collections;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.MediaPlayer.Utils;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// A recorded or live source played by a media control. Load builds its media framework
    /// services from the creation data and opens its streams; the control then moves it through
    /// Play, Pause and Stop, each reported by StateChanged. Positions are absolute times (FILETIME,
    /// UTC) in the graph and DateTime values outside.
    /// </summary>
    internal class MediaSource : MediaSourceBase, IMediaSource, InternalMediaSource, IMediaSourceAsyncLoading
    {
        /// <summary>
        /// Read by the provider on every load and by Initiator for the player type, decision reason
        /// and application mode.
        /// </summary>
        private readonly MediaSourceCreationData m_creationData;
        private readonly Hashtable m_properties = new Hashtable();
        /// <summary>
        /// Serializes ChangeState, so the recorded state always matches the last framework call
        /// that succeeded.
        /// </summary>
        private readonly object m_stateLock = new object();
        private MediaFrameworkServiceProvider m_provider;
        private ArrayList m_streams = new ArrayList();
        private IMediaControl m_control;
        /// <summary>
        /// Reset to Stopped on every successful load; ChangeState changes it only after the
        /// framework call succeeds.
        /// </summary>
        private VMPControlState m_state = VMPControlState.Stopped;
        /// <summary>
        /// None before loading and after unloading, Loaded on success, Error after a failed load.
        /// Seekable, IsLive and CheckLoaded require Loaded, not just a provider.
        /// </summary>
        private MediaStatus m_status = MediaStatus.None;
        /// <summary>
        /// Set by OnStreamComplete and cleared by a successful load or a position change, so a seek
        /// after the end lets completion be reported again.
        /// </summary>
        private bool m_completed;
        /// <summary>
        /// Set only by OnRecordingStatusChange; it keeps its last value across unloads.
        /// </summary>
        private bool m_stillRecording;

        /// <summary>
        /// A source made from the creation data; asyncInvoker may be shared with other sources
        /// (null: the source makes its own).
        /// </summary>
        public MediaSource(MediaSourceCreationData creationData, AsyncInvoker asyncInvoker, int videoControlId)
            : base(asyncInvoker, videoControlId)
        {
            m_creationData = creationData;
            // The id goes to the base constructor and is also kept here for the read-only
            // property.
            VideoControlId = videoControlId;
        }

        /// <summary>
        /// The video control the source plays in.
        /// </summary>
        public int VideoControlId { get; }

        /// <summary>
        /// The creation data the source was made from.
        /// </summary>
        public MediaSourceCreationData CreationData
        {
            get { return m_creationData; }
        }

        /// <summary>
        /// Null before the first load and after unload, because InternalUnload clears m_provider;
        /// callers either test it or call CheckLoaded first.
        /// </summary>
        private IMediaFrameworkPlayerCoreService Core
        {
            get { return m_provider?.PlayerCoreService; }
        }

        private IMediaFrameworkPlayerControlService ControlService
        {
            get { return m_provider?.PlayerControlService; }
        }

        private IVMSMediaSourceInitiator Initiator
        {
            // Null when the creation data carries no initiator; PlayerType then reports DS and the
            // string getters return empty.
            get { return m_creationData?.VMSMediaSourceCreationData as IVMSMediaSourceInitiator; }
        }

        #region IMediaSource

        public Hashtable Properties
        {
            get { return m_properties; }
        }

        public bool StillRecording
        {
            get { return m_stillRecording; }
        }

        public bool Seekable
        {
            // Needs Loaded status as well as a provider, so the answer is false during a load and
            // after a failed load, even though the provider exists then.
            get { return m_status == MediaStatus.Loaded && (ControlService?.Seekable ?? false); }
        }

        public bool IsLive
        {
            get { return m_status == MediaStatus.Loaded && (Core?.IsLive ?? false); }
        }

        public MediaStatus Status
        {
            get { return m_status; }
        }

        public IMediaControl Control
        {
            get { return m_control; }
            // Assigning the same control returns early, so the control is not removed and added
            // again. The field is set before RemoveSource and AddSource run, so both controls
            // already see the new value.
            set
            {
                IMediaControl former = m_control;
                if (former == value)
                    return;
                m_control = value;
                (former as InternalMediaControl)?.RemoveSource(this);
                (value as InternalMediaControl)?.AddSource(this);
            }
        }

        public DateTime StartTime
        {
            get
            {
                long start;
                long end;
                // GetAvailableTime reports the available range as FILETIME ticks; when it returns
                // false or nothing is loaded, DateTime.MinValue stands for "no range".
                if (Core != null && Core.GetAvailableTime(out start, out end))
                    return DateTime.FromFileTimeUtc(start);
                return DateTime.MinValue;
            }
        }

        public DateTime EndTime
        {
            get
            {
                long start;
                long end;
                if (Core != null && Core.GetAvailableTime(out start, out end))
                    return DateTime.FromFileTimeUtc(end);
                return DateTime.MinValue;
            }
        }

        public DateTime InternalPosition
        {
            get { return Position; }
        }

        public ArrayList Streams
        {
            // A shallow copy: callers can reorder or change the list without touching m_streams,
            // but they share the stream objects.
            get { return (ArrayList)m_streams.Clone(); }
        }

        public PlayerType? PlayerType
        {
            get
            {
                if (m_provider == null)
                    return null;
                // Null until a provider exists. Only MediaFoundation maps to MF; any other
                // framework type, or no initiator, maps to DS.
                return Initiator != null && Initiator.MediaFrameworkType == VmsMediaFrameworkType.MediaFoundation
                    ? Syravex.MediaPlayer.PlayerType.MF
                    : Syravex.MediaPlayer.PlayerType.DS;
            }
        }

        public string PlayerTypeDecisionReason
        {
            get { return Initiator?.MediaFrameworkTypeDecisionReason ?? string.Empty; }
        }

        public string PlayerDecodingBy
        {
            get { return Core?.DecodingBy ?? string.Empty; }
        }

        public string ApplicationMode
        {
            get { return Initiator?.ApplicationMode ?? string.Empty; }
        }

        public event SourceLoadedDeleagte SourceLoaded;
        public event SourceUnloadedDeleagte SourceUnloaded;
        public event SourceExceptionDeleagte SourceException;
        public event NewStreamAddedDeleagte NewStreamAdded;

        #endregion

        #region InternalMediaSource

        public VMPControlState State
        {
            get { return m_state; }
        }

        public DateTime Position
        {
            get
            {
                IMediaFrameworkPlayerControlService control = ControlService;
                if (control == null)
                    return DateTime.MinValue;
                long position = control.Position;
                // A position of zero or below falls back to the start of the available range, e.g.
                // before the first frame has been rendered.
                return position > 0 ? DateTime.FromFileTimeUtc(position) : StartTime;
            }
            set
            {
                CheckLoaded(m_state);
                // Local times are converted. Utc and Unspecified values pass through unchanged, so
                // an Unspecified value is taken as UTC.
                DateTime utc = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
                // PositionChanging is raised before the seek and PositionChanged after it. If the
                // ControlService assignment throws, only PositionChanging has been raised and
                // m_completed keeps its value.
                PositionChanging?.Invoke(utc);
                ControlService.Position = utc.ToFileTimeUtc();
                m_completed = false;
                PositionChanged?.Invoke(utc);
            }
        }

        public bool IsCompleted
        {
            get { return m_completed; }
        }

        public double BufferFullness
        {
            get { return m_provider?.PlayerBufferFullnessService?.BufferFullness ?? 0; }
        }

        public MediaFrameworkServiceProvider MediaFrameworkServiceProvider
        {
            get { return m_provider; }
        }

        public double Rate
        {
            // Reports 1.0 while nothing is loaded. The setter checks the load with the current
            // state, so a failure reports that state as the one requested.
            get { return ControlService?.Rate ?? 1.0; }
            set
            {
                CheckLoaded(m_state);
                ControlService.Rate = value;
            }
        }

        public DateTime VideoRendererTime
        {
            get { return Position; }
        }

        public bool ForceCheckPrivateClock { get; set; }

        public void Play(long ClockStartTime)
        {
            // ClockStartTime goes to the control service unchanged.
            ChangeState(VMPControlState.Started, () => ControlService.Play(ClockStartTime));
        }

        public void Pause()
        {
            ChangeState(VMPControlState.Paused, () =>
            {
                // Throws CannotPauseLiveStreams when the core cannot pause; ChangeState rethrows
                // it as it is instead of wrapping it.
                if (!Core.IsPausable)
                    throw new CannotPauseLiveStreams();
                ControlService.Pause();
            });
        }

        public void Stop()
        {
            ChangeState(VMPControlState.Stopped, () => ControlService.Stop());
        }

        public void SendMessage(MediaSourceGenericMessage msg)
        {
            // Nothing loaded is reported as MediaSourceCouldntSendMessage wrapping
            // MediaSourceNotLoaded, not as a null reference.
            if (Core == null)
                throw new MediaSourceCouldntSendMessage(new MediaSourceNotLoaded());
            Core.SendMessage(msg);
        }

        public void DrainGraphMessages()
        {
            Core?.Flush();
        }

        public void Abort()
        {
            Core?.Abort();
        }

        public void DeliverAvailableGraphMessages()
        {
            Core?.DeliverAvailableEvents();
        }

        public void ReadyToTransferStateToStarted()
        {
            Core?.ReleaseState();
        }

        public event SourceStateChangedDelegate StateChanged;
        public event SourcePositionChangedDelegate PositionChanging;
        public event SourcePositionChangedDelegate PositionChanged;
        public event SourceBufferingFinishedDelegate BufferingComplete;

        public void Fire_SourceException(Exception ex)
        {
            // The exception is logged, raised on this source, then passed to the owning control if
            // it is an InternalMediaControl.
            m_logger.Warn("Source exception: {0}", ex);
            SourceException?.Invoke(this, ex);
            (m_control as InternalMediaControl)?.SourceException(this, ex);
        }

        #endregion

        #region IMediaSourceAsyncLoading

        private delegate void LoadDelegate(ExecutionMode mode);

        public IAsyncResult BeginLoading(AsyncCallback callback, object obj)
        {
            // BeginInvoke on the delegate runs Load on a thread-pool thread; Load itself runs in
            // Sync mode there, so the asynchrony comes only from the delegate.
            return new LoadDelegate(Load).BeginInvoke(ExecutionMode.Sync, callback, obj);
        }

        /// <summary>
        /// ar must come from BeginLoading, or the casts fail. EndInvoke blocks until Load ends and
        /// rethrows any exception it threw.
        /// </summary>
        public void EndLoading(IAsyncResult ar)
        {
            ((LoadDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
        }

        public void Close()
        {
            Unload(ExecutionMode.Sync);
        }

        #endregion

        #region Load / unload

        protected override void InternalLoad()
        {
            // A second load of a loaded source does nothing and raises no events.
            if (m_status == MediaStatus.Loaded)
                return;
            // Clears a previous Error, so Status reads None while the load runs.
            m_status = MediaStatus.None;
            try
            {
                m_provider = new MediaFrameworkServiceProvider(m_creationData);
                IMediaFrameworkPlayerCoreService core = Core;
                if (core == null)
                    throw new CouldntLoadStream(new MediaSourceNotLoaded());
                // Handlers are attached before core.Load, so events raised during the load already
                // reach this source.
                core.StreamCompleteEvent += OnStreamComplete;
                core.RecordingStatusChangeEvent += OnRecordingStatusChange;
                core.BufferingDataEvent += OnBufferingData;
                core.SourceExceptionEvent += OnCoreException;
                ArrayList streams = core.Load(this);
                // A null or empty stream list counts as a failed load.
                if (streams == null || streams.Count == 0)
                    throw new MediaSourceNoStreamsException();
                m_streams = streams;
                m_state = VMPControlState.Stopped;
                m_completed = false;
                m_status = MediaStatus.Loaded;
            }
            catch (Exception e)
            {
                m_status = MediaStatus.Error;
                // Exceptions of the ExceptionBase family are reported and rethrown as they are;
                // any other is wrapped in CouldntLoadStream. m_provider stays set, so a later
                // unload still destroys the core.
                Exception reported = e is ExceptionBase ? e : new CouldntLoadStream(e);
                Fire_SourceException(reported);
                throw reported;
            }
            // The events are raised outside the try, so an exception from a handler neither marks
            // the source Error nor is reported as a load failure.
            foreach (IMediaStream stream in m_streams)
                NewStreamAdded?.Invoke(this, stream);
            SourceLoaded?.Invoke(this);
            (m_control as InternalMediaControl)?.SourceLoaded(this);
        }

        protected override void InternalUnload()
        {
            // Nothing to release when no provider was built.
            if (m_provider == null)
                return;
            try
            {
                // Stops only a loaded source that is not already stopped. A failing Stop is only
                // logged, so teardown still finishes.
                if (m_status == MediaStatus.Loaded && m_state != VMPControlState.Stopped)
                    Stop();
            }
            catch (Exception e)
            {
                m_logger.Warn("Stop on unload failed: {0}", e);
            }
            // Handlers are removed before Destroy, so none of them runs during teardown.
            IMediaFrameworkPlayerCoreService core = Core;
            if (core != null)
            {
                core.StreamCompleteEvent -= OnStreamComplete;
                core.RecordingStatusChangeEvent -= OnRecordingStatusChange;
                core.BufferingDataEvent -= OnBufferingData;
                core.SourceExceptionEvent -= OnCoreException;
                core.Destroy();
            }
            foreach (MediaStream stream in m_streams)
                stream.Unload();
            // A new list is assigned, so copies taken earlier from Streams still hold the unloaded
            // streams.
            m_streams = new ArrayList();
            m_provider = null;
            m_status = MediaStatus.None;
            SourceUnloaded?.Invoke(this);
            (m_control as InternalMediaControl)?.SourceUnloaded(this);
        }

        protected override void m_AsyncInvoker_InvokeError(AsyncInvoker sender, AsyncInvoker.InvokeCommand Pair, Exception e)
        {
            // A failed load has already been reported by InternalLoad.
            m_logger.Warn("Queued media source command failed: {0}", e);
        }

        #endregion

        #region Private

        private void CheckLoaded(VMPControlState requested)
        {
            // requested is used only to build the exception message.
            if (m_status != MediaStatus.Loaded || ControlService == null)
                throw new SourceCannotChangeState(requested, new MediaSourceNotLoaded());
        }

        private void ChangeState(VMPControlState target, Action change)
        {
            CheckLoaded(target);
            VMPControlState from;
            lock (m_stateLock)
            {
                from = m_state;
                try
                {
                    change();
                }
                catch (CannotPauseLiveStreams)
                {
                    // Kept unwrapped, so callers can tell a live stream that cannot pause apart
                    // from other failures.
                    throw;
                }
                catch (Exception e)
                {
                    // Any other framework failure is wrapped with the target state; m_state keeps
                    // its previous value.
                    throw new SourceCannotChangeState(target, e);
                }
                m_state = target;
            }
            // Raised outside the lock, and only on a real transition: a second Play still calls
            // the framework but raises no StateChanged.
            if (from != target)
                StateChanged?.Invoke(from, target);
        }

        private void OnStreamComplete(string streamName, int iParam1, int lParam2)
        {
            // The flag is set before the control is told, so IsCompleted already reads true inside
            // Completed.
            m_completed = true;
            (m_control as InternalMediaControl)?.Completed(this);
        }

        private void OnRecordingStatusChange(int iParam1, long lParam2)
        {
            // Any non-zero value means the recording is still running.
            m_stillRecording = iParam1 != 0;
        }

        private void OnBufferingData(int iParam1, long lParam2)
        {
            // Only a value of 100 or more counts as finished; lParam2 is passed on to the handlers
            // unchanged.
            if (iParam1 >= 100)
                BufferingComplete?.Invoke(this, lParam2);
        }

        private void OnCoreException(IMediaFrameworkPlayerCoreService sender, Exception ex)
        {
            Fire_SourceException(ex);
        }

        #endregion
    }
}

using System;
using System.Collections;
using System.Threading;
using Syravex.Diagnostics;
using Syravex.Logging;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// The player's state machine: drives every source added to it through Play, Pause and Stop
    /// together, keeps them at one position and rate, and reports the changes through its events.
    /// A source loaded while the control is playing, paused or stopped is brought to the control's
    /// state (AddStreamWhilePlaying / Pausing / Stopping).
    /// </summary>
    public class BaseMediaControl : IMediaControl, InternalMediaControl, IMediaControlMessages, IDisposable
    {
        /// <summary>
        /// How long a state change waits for a source to report the new state.
        /// </summary>
        private const int c_stateTransitionTimeoutMs = 10000;

        private readonly ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_BaseMediaControl", string.Empty);
        private readonly ArrayList m_mediaSources = new ArrayList();
        private readonly object m_syncRoot = new object();
        private readonly bool m_bUseClock;
        private VMPControlState m_state = VMPControlState.Stopped;
        private double m_rate = 1.0;
        private DateTime m_position = DateTime.MinValue;
        private bool m_disposed;

        /// <summary>
        /// The breaker that releases the waits of an operation in progress.
        /// </summary>
        protected StopCondition m_abortOperation;

        public BaseMediaControl(int videoControlId)
            : this(true, videoControlId)
        {
        }

        public BaseMediaControl(bool bUseClock, int videoControlId)
            : this(new StopCondition(videoControlId), videoControlId)
        {
            m_bUseClock = bUseClock;
        }

        internal BaseMediaControl(StopCondition abortCondition, int videoControlId)
        {
            m_abortOperation = abortCondition ?? new StopCondition(videoControlId);
            m_bUseClock = true;
            VideoControlId = videoControlId;
            ContextId = ContextIdGenerator.New;
        }

        #region Properties

        /// <summary>
        /// The lock every state change of the control is made under.
        /// </summary>
        public object SyncRoot
        {
            get { return m_syncRoot; }
        }

        /// <summary>
        /// The video control the player plays in.
        /// </summary>
        public int VideoControlId { get; }

        /// <summary>
        /// Ties the control's traces together.
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// Whether the sources are played against one start time taken from the clock.
        /// </summary>
        public bool UseClock
        {
            get { return m_bUseClock; }
        }

        public ArrayList MediaSources
        {
            get { lock (m_mediaSources) return (ArrayList)m_mediaSources.Clone(); }
        }

        /// <summary>
        /// True when one of the sources is live.
        /// </summary>
        public bool IsLive
        {
            get
            {
                foreach (IMediaSource ms in MediaSources)
                    if (ms.Status == MediaStatus.Loaded && ms.IsLive)
                        return true;
                return false;
            }
        }

        public VMPControlState State
        {
            get { return m_state; }
        }

        public virtual DateTime Position
        {
            get
            {
                InternalMediaSource ims = FirstLoadedSource();
                return ims != null ? ims.Position : m_position;
            }
            set
            {
                PrepareSetPosition(value);
                lock (SyncRoot)
                    ((InternalMediaControl)this).SyncSetPosition(value);
            }
        }

        public virtual double Rate
        {
            get { return m_rate; }
            set
            {
                PrepareSetRate(value);
                lock (SyncRoot)
                {
                    if (IsLive && value != 1.0)
                        throw new SourceCannotChangeRate(value, null);
                    foreach (InternalMediaSource ims in LoadedSources())
                    {
                        try
                        {
                            ims.Rate = value;
                        }
                        catch (Exception e)
                        {
                            throw new SourceCannotChangeRate(value, e);
                        }
                    }
                    m_rate = value;
                }
                RateChanged?.Invoke(this, value);
            }
        }

        public DateTime StartTime
        {
            get
            {
                DateTime start = DateTime.MaxValue;
                foreach (IMediaSource ms in MediaSources)
                    if (ms.Status == MediaStatus.Loaded && ms.StartTime < start)
                        start = ms.StartTime;
                return start == DateTime.MaxValue ? DateTime.MinValue : start;
            }
        }

        public DateTime EndTime
        {
            get
            {
                DateTime end = DateTime.MinValue;
                foreach (IMediaSource ms in MediaSources)
                    if (ms.Status == MediaStatus.Loaded && ms.EndTime > end)
                        end = ms.EndTime;
                return end;
            }
        }

        public TimeSpan Duration
        {
            get { return EndTime - StartTime; }
        }

        public bool AquireStateFromFirstMediaSource { get; set; }

        #endregion

        #region Events

        public event BufferingStartedDelegate BufferingStarted;
        public event BufferingDelegate Buffering;
        public event BufferingFinishedDelegate BufferingFinished;
        public event StateChangingDelegate StateChanging;
        public event StateChangedDelegate StateChanged;
        public event PositionChangingDelegate PositionChanging;
        public event PositionChangedDelegate PositionChanged;
        public event RateChangingDelegate RateChanging;
        public event RateChangedDelegate RateChanged;
        public event CompletedDelegate Completed;
        public event ErrorDelegate Error;
        public event MessageSentDeleagte MessageSent;
        public event MessageErrorDeleagte MessageError;
        public event LongTermCodeEnterDelegate LongTermCodeEnter;
        public event LongTermCodeLeaveDelegate LongTermCodeLeave;

        #endregion

        #region Player control

        /// <summary>
        /// Moves every loaded source to the started state.
        /// </summary>
        public virtual void Play()
        {
            lock (SyncRoot)
                ((InternalMediaControl)this).SyncPlay();
        }

        /// <summary>
        /// Moves every loaded source to the paused state. A live source cannot pause.
        /// </summary>
        public virtual void Pause()
        {
            lock (SyncRoot)
                ((InternalMediaControl)this).SyncPause();
        }

        /// <summary>
        /// Moves every loaded source to the stopped state.
        /// </summary>
        public virtual void Stop()
        {
            lock (SyncRoot)
                ((InternalMediaControl)this).SyncStop();
        }

        /// <summary>
        /// Steps every loaded source by the given number of video frames.
        /// </summary>
        public virtual void SeekVideoFrames(int frames)
        {
            lock (SyncRoot)
            {
                foreach (InternalMediaSource ims in LoadedSources())
                {
                    var control = ims.MediaFrameworkServiceProvider?.PlayerControlService;
                    if (control != null && control.CanSeek(frames))
                        control.Seek(frames);
                }
            }
        }

        /// <summary>
        /// Sends a message to every source's graph.
        /// </summary>
        public virtual void SendMessage(IMediaControlMessage msg)
        {
            foreach (IMediaSource ms in MediaSources)
            {
                try
                {
                    InternalMediaSource ims = ms as InternalMediaSource;
                    MediaSourceGenericMessage generic = msg as MediaSourceGenericMessage;
                    if (ims == null || generic == null)
                        throw new MediaSourceDoesntSupportMessages(null);
                    ims.SendMessage(generic);
                    MessageSent?.Invoke(this, ms, msg);
                }
                catch (Exception e)
                {
                    MessageError?.Invoke(this, ms, msg, e);
                }
            }
        }

        /// <summary>
        /// Raises PositionChanging before a seek is made.
        /// </summary>
        protected void PrepareSetPosition(DateTime value)
        {
            PositionChanging?.Invoke(this, value);
        }

        /// <summary>
        /// Raises RateChanging before a rate change is made.
        /// </summary>
        protected void PrepareSetRate(double value)
        {
            RateChanging?.Invoke(this, value);
        }

        /// <summary>
        /// A source finished loading while the control plays: it starts playing too.
        /// </summary>
        protected virtual void AddStreamWhilePlaying(IMediaSource sender)
        {
            lock (SyncRoot)
            {
                InternalMediaSource ims = sender as InternalMediaSource;
                if (ims == null || m_state != VMPControlState.Started)
                    return;
                if (m_rate != 1.0 && !sender.IsLive)
                    ims.Rate = m_rate;
                ims.Play(ClockStartTime());
            }
        }

        /// <summary>
        /// A source finished loading while the control is paused: it pauses at the control's
        /// position.
        /// </summary>
        protected virtual void AddStreamWhilePausing(IMediaSource sender)
        {
            lock (SyncRoot)
            {
                InternalMediaSource ims = sender as InternalMediaSource;
                if (ims == null || m_state != VMPControlState.Paused)
                    return;
                if (!sender.IsLive)
                    ims.Pause();
            }
        }

        /// <summary>
        /// A source finished loading while the control is stopped: it stays stopped.
        /// </summary>
        protected virtual void AddStreamWhileStopping(IMediaSource sender)
        {
            m_logger.Debug("Source {0} loaded while stopped", sender.ContextId);
        }

        /// <summary>
        /// Raises the Error event.
        /// </summary>
        protected void OnError(IMediaControl sender, IMediaSource source, Exception e)
        {
            m_logger.Warn("Media control error: {0}", e);
            Error?.Invoke(sender, source, e);
        }

        public virtual void Dispose()
        {
            if (m_disposed)
                return;
            m_disposed = true;
            m_abortOperation.abort();
            lock (SyncRoot)
            {
                m_abortOperation.reset();
                try
                {
                    ((InternalMediaControl)this).SyncStop();
                }
                catch (Exception e)
                {
                    m_logger.Warn("Stop on dispose failed: {0}", e);
                }
            }
        }

        #endregion

        #region InternalMediaControl

        void InternalMediaControl.AddSource(IMediaSource ms)
        {
            lock (m_mediaSources)
            {
                if (m_mediaSources.Contains(ms))
                    return;
                m_mediaSources.Add(ms);
            }
            if (ms.Status == MediaStatus.Loaded)
                ((InternalMediaControl)this).SourceLoaded(ms);
        }

        void InternalMediaControl.RemoveSource(IMediaSource ms)
        {
            lock (m_mediaSources)
            {
                if (!m_mediaSources.Contains(ms))
                    return;
                m_mediaSources.Remove(ms);
            }
            InternalMediaSource ims = ms as InternalMediaSource;
            if (ims != null && ms.Status == MediaStatus.Loaded && ims.State != VMPControlState.Stopped)
            {
                try
                {
                    ims.Stop();
                }
                catch (Exception e)
                {
                    m_logger.Warn("Stop of a removed source failed: {0}", e);
                }
            }
        }

        void InternalMediaControl.Completed(IMediaSource ms)
        {
            Completed?.Invoke(this, ms);
        }

        void InternalMediaControl.SourceLoaded(IMediaSource ms)
        {
            if (AquireStateFromFirstMediaSource && MediaSources.Count == 1)
            {
                InternalMediaSource ims = ms as InternalMediaSource;
                if (ims != null)
                    m_state = ims.State == VMPControlState.Paused ? VMPControlState.Paused : m_state;
            }
            switch (m_state)
            {
                case VMPControlState.Started:
                case VMPControlState.Starting:
                    AddStreamWhilePlaying(ms);
                    break;
                case VMPControlState.Paused:
                case VMPControlState.Pausing:
                    AddStreamWhilePausing(ms);
                    break;
                default:
                    AddStreamWhileStopping(ms);
                    break;
            }
        }

        void InternalMediaControl.SourceUnloaded(IMediaSource ms)
        {
            m_logger.Debug("Source {0} unloaded", ms.ContextId);
        }

        void InternalMediaControl.SourceException(IMediaSource ms, Exception ex)
        {
            OnError(this, ms, ex);
        }

        void InternalMediaControl.SyncPlay()
        {
            ChangeState(VMPControlState.Starting, VMPControlState.Started, ims =>
            {
                if (m_rate != 1.0 && !((IMediaSource)ims).IsLive)
                    ims.Rate = m_rate;
                ims.Play(ClockStartTime());
            });
        }

        void InternalMediaControl.SyncPause()
        {
            foreach (InternalMediaSource ims in LoadedSources())
                if (((IMediaSource)ims).IsLive)
                    throw new CannotPauseLiveStreams();
            ChangeState(VMPControlState.Pausing, VMPControlState.Paused, ims => ims.Pause());
        }

        void InternalMediaControl.SyncStop()
        {
            ChangeState(VMPControlState.Stopping, VMPControlState.Stopped, ims => ims.Stop());
        }

        void InternalMediaControl.SyncSetPosition(DateTime value)
        {
            foreach (InternalMediaSource ims in LoadedSources())
            {
                if (!((IMediaSource)ims).Seekable)
                    throw new SourceCannotChangePosition(value, null);
                try
                {
                    ims.Position = value;
                }
                catch (Exception e)
                {
                    throw new SourceCannotChangePosition(value, e);
                }
            }
            m_position = value;
            PositionChanged?.Invoke(this, value);
        }

        #endregion

        #region Private

        private delegate void SourceAction(InternalMediaSource ims);

        /// <summary>
        /// Moves the control through the transitional state to the target one, applying the action
        /// to every loaded source and waiting (up to the timeout, or until the breaker is set) for
        /// each to report the target state. A source that fails leaves the control in its former
        /// state and the failure is thrown as SourceCannotChangeState.
        /// </summary>
        private void ChangeState(VMPControlState transitional, VMPControlState target, SourceAction action)
        {
            if (m_state == target)
                return;
            VMPControlState former = m_state;
            StateChanging?.Invoke(this);
            m_state = transitional;
            try
            {
                foreach (InternalMediaSource ims in LoadedSources())
                {
                    using (ManualResetEvent reached = new ManualResetEvent(false))
                    {
                        SourceStateChangedDelegate handler = (from, to) =>
                        {
                            if (to == target)
                                reached.Set();
                        };
                        ims.StateChanged += handler;
                        try
                        {
                            action(ims);
                            if (ims.State != target && !m_abortOperation.Wait(reached, c_stateTransitionTimeoutMs)
                                && !m_abortOperation.IsAborted)
                                throw new MediaSourceStateTransitionFailed(former, target);
                        }
                        finally
                        {
                            ims.StateChanged -= handler;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_state = former;
                StateChanged?.Invoke(this);
                if (e is ExceptionBase)
                    throw;
                throw new SourceCannotChangeState(target, e);
            }
            m_state = target;
            StateChanged?.Invoke(this);
        }

        /// <summary>
        /// The start time every source of one Play is given (now, in 100 ns units), or 0 when the
        /// control plays without a clock.
        /// </summary>
        private long ClockStartTime()
        {
            return m_bUseClock ? DateTime.UtcNow.ToFileTimeUtc() : 0;
        }

        private ArrayList LoadedSources()
        {
            ArrayList loaded = new ArrayList();
            foreach (IMediaSource ms in MediaSources)
                if (ms.Status == MediaStatus.Loaded && ms is InternalMediaSource)
                    loaded.Add(ms);
            return loaded;
        }

        private InternalMediaSource FirstLoadedSource()
        {
            ArrayList loaded = LoadedSources();
            return loaded.Count > 0 ? (InternalMediaSource)loaded[0] : null;
        }

        #endregion
    }
}

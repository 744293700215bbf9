/*
 * Shows a fixed list of tour items in a loop, one item's media source at a time. Load raises
 * SourceLoaded and shows item 0. ShowItem releases the previous source and loads the new one
 * synchronously. It passes the new source's audio stream to the shared audio proxy, attaches it to
 * the tour's control, and schedules Next through m_timer after the item's dwell time. Next and
 * Previous wrap around the array. m_current and m_index are shared between callers and the timer's
 * callback, so they are swapped under m_syncObject, while loading and unloading run outside the
 * lock.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Syravex.Logging;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.Utils;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// A source that shows the items of a tour one after the other: each item's source is made,
    /// loaded and handed to the tour's media control for the item's dwell time, then unloaded for
    /// the next. Its streams are proxies, so what the caller sets on them (volume, balance...)
    /// carries over to every item.
    /// </summary>
    internal class TourMediaSource : IMediaSource, ITourMediaSource, IDisposable
    {
        private readonly ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_ToursMediaSource", string.Empty);
        private readonly TourMediaSourceItem[] m_items;
        private readonly AsyncInvoker m_asyncInvoker;
        /// <summary>
        /// Used only when a shown item is replaced; Unload uses its own mode, and a source that
        /// fails to load is always released synchronously.
        /// </summary>
        private readonly ExecutionMode m_unloadExecutionMode;
        private readonly int m_videoControlId;
        private readonly OnShotTimer m_timer;
        /// <summary>
        /// The one stream the tour ever lists; each item's audio stream is handed to it, so
        /// settings on the proxy outlast item changes.
        /// </summary>
        private readonly ProxyAudioStream m_audioProxy;
        private readonly ArrayList m_streams = new ArrayList();
        private readonly Hashtable m_properties = new Hashtable();
        private readonly object m_syncObject = new object();
        /// <summary>
        /// Null between items, after unload, and while an item that failed to load is waiting for
        /// its dwell time to pass.
        /// </summary>
        private IMediaSource m_current;
        private IMediaControl m_control;
        /// <summary>
        /// -1 while the tour is not running; Step ignores Next and Previous then.
        /// </summary>
        private int m_index = -1;
        private MediaStatus m_status = MediaStatus.None;

        public TourMediaSource(TourMediaSourceItem[] tourItems, object asyncInvoker, ExecutionMode unloadExecutionMode, int videoControlId)
        {
            // A null item list becomes empty, so Load later throws MediaSourceNoStreamsException.
            m_items = tourItems ?? new TourMediaSourceItem[0];
            // An invoker of any other type is stored as null.
            m_asyncInvoker = asyncInvoker as AsyncInvoker;
            m_unloadExecutionMode = unloadExecutionMode;
            m_videoControlId = videoControlId;
            m_timer = new OnShotTimer(m_logger);
            m_audioProxy = new ProxyAudioStream(this);
            m_streams.Add(m_audioProxy);
            ContextId = Syravex.Diagnostics.ContextIdGenerator.New;
        }

        /// <summary>
        /// Index of the item shown now (-1 before the first load).
        /// </summary>
        public int CurrentIndex
        {
            get { lock (m_syncObject) return m_index; }
        }

        #region ITourMediaSource

        public void Pause()
        {
            // Pause and Resume act only on the timer: they hold the move to the next item, not the
            // playback of the item shown.
            m_timer.Pause();
        }

        public void Resume()
        {
            m_timer.Resume();
        }

        public void Next()
        {
            Step(+1);
        }

        public void Previous()
        {
            Step(-1);
        }

        /// <summary>
        /// Time taken by the item source's Load. LastPrerollDuration covers only the Control
        /// assignment, and LastSwitchingDuration covers all of ShowItem up to the scheduling.
        /// </summary>
        public TimeSpan LastLoadDuration { get; private set; }

        public TimeSpan LastPrerollDuration { get; private set; }

        public TimeSpan LastSwitchingDuration { get; private set; }

        public IMediaSource MediaSource
        {
            get { lock (m_syncObject) return m_current; }
        }

        #endregion

        #region IMediaSource

        public Hashtable Properties
        {
            get { return m_properties; }
        }

        public bool StillRecording
        {
            get { return MediaSource?.StillRecording ?? false; }
        }

        public bool Seekable
        {
            // A tour can never be seeked, whichever item is shown.
            get { return false; }
        }

        public bool IsLive
        {
            get { return MediaSource?.IsLive ?? false; }
        }

        public MediaStatus Status
        {
            get { return m_status; }
        }

        public IMediaControl Control
        {
            get { return m_control; }
            set
            {
                // Reaches the item shown now; the following items receive the control in ShowItem.
                m_control = value;
                IMediaSource current = MediaSource;
                if (current != null)
                    current.Control = value;
            }
        }

        public DateTime StartTime
        {
            get { return MediaSource?.StartTime ?? DateTime.MinValue; }
        }

        public DateTime InternalPosition
        {
            get { return MediaSource?.InternalPosition ?? DateTime.MinValue; }
        }

        public DateTime EndTime
        {
            get { return MediaSource?.EndTime ?? DateTime.MinValue; }
        }

        public ArrayList Streams
        {
            get { return (ArrayList)m_streams.Clone(); }
        }

        public PlayerType? PlayerType
        {
            get { return MediaSource?.PlayerType; }
        }

        public string PlayerTypeDecisionReason
        {
            get { return MediaSource?.PlayerTypeDecisionReason ?? string.Empty; }
        }

        public string PlayerDecodingBy
        {
            get { return MediaSource?.PlayerDecodingBy ?? string.Empty; }
        }

        public string ApplicationMode
        {
            get { return MediaSource?.ApplicationMode ?? string.Empty; }
        }

        public uint ContextId { get; }

        /// <summary>
        /// Starts the tour at its first item.
        /// </summary>
        public void Load(ExecutionMode mode)
        {
            if (m_items.Length == 0)
                throw new MediaSourceNoStreamsException();
            // Status and SourceLoaded come before the first item is shown, so SourceLoaded is
            // raised even when item 0 fails to load.
            m_status = MediaStatus.Loaded;
            SourceLoaded?.Invoke(this);
            ShowItem(0);
        }

        /// <summary>
        /// Ends the tour and unloads the item shown.
        /// </summary>
        public void Unload(ExecutionMode mode)
        {
            m_timer.Dispose();
            IMediaSource current;
            lock (m_syncObject)
            {
                // The current source is taken and cleared under the lock; it is then released
                // outside the lock, so a slow unload does not block the getters.
                current = m_current;
                m_current = null;
                m_index = -1;
            }
            if (current != null)
                Release(current, mode);
            m_status = MediaStatus.None;
            SourceUnloaded?.Invoke(this);
        }

        public event SourceLoadedDeleagte SourceLoaded;
        public event SourceUnloadedDeleagte SourceUnloaded;
        public event SourceExceptionDeleagte SourceException;
        public event NewStreamAddedDeleagte NewStreamAdded;

        #endregion

        public void Dispose()
        {
            // Only a loaded tour is unloaded, so Dispose after Unload does nothing more.
            if (m_status == MediaStatus.Loaded)
                Unload(ExecutionMode.Sync);
        }

        #region Private

        private void Step(int direction)
        {
            int next;
            lock (m_syncObject)
            {
                if (m_index < 0)
                    return;
                // The double modulo keeps the index in range in both directions. With 3 items,
                // Previous from 0 gives ((-1 % 3) + 3) % 3 = 2, and Next from 2 gives ((3 % 3) +
                // 3) % 3 = 0.
                next = ((m_index + direction) % m_items.Length + m_items.Length) % m_items.Length;
            }
            // The flag stays on for the whole switch and is cleared in finally, even when ShowItem
            // throws.
            m_timer.SwitchingToNextOrPrev = true;
            try
            {
                ShowItem(next);
            }
            finally
            {
                m_timer.SwitchingToNextOrPrev = false;
            }
        }

        /// <summary>
        /// Replaces the item shown by the one at index and schedules the move to the following
        /// item after its dwell time. An item that fails to load is reported and skipped at the
        /// next step.
        /// </summary>
        private void ShowItem(int index)
        {
            Stopwatch switching = Stopwatch.StartNew();
            TourMediaSourceItem item = m_items[index];
            IMediaSource previous;
            lock (m_syncObject)
            {
                previous = m_current;
                // m_current is cleared before the old source is released, so the getters report no
                // source during the switch instead of one being unloaded.
                m_current = null;
                m_index = index;
            }
            if (previous != null)
                Release(previous, m_unloadExecutionMode);

            IMediaSource source = null;
            try
            {
                source = item.CreateMediaSource(item.CreationData, item.UserObject);
                Stopwatch loading = Stopwatch.StartNew();
                // A synchronous load: the caller, or the timer's callback, waits until the item is
                // loaded.
                source.Load(ExecutionMode.Sync);
                LastLoadDuration = loading.Elapsed;
                foreach (IMediaStream stream in source.Streams)
                {
                    // Only audio streams go to the proxy, but NewStreamAdded is raised for every
                    // stream of the item.
                    if (stream is IAudioStream)
                        m_audioProxy.ProcessStreamChanged(stream, null);
                    NewStreamAdded?.Invoke(this, stream);
                }
                // Published only after a successful load, so getters never see a half-loaded
                // source.
                lock (m_syncObject)
                    m_current = source;
                Stopwatch preroll = Stopwatch.StartNew();
                source.Control = m_control;
                LastPrerollDuration = preroll.Elapsed;
            }
            catch (Exception e)
            {
                m_logger.Warn("Couldn't load tour item {0}: {1}", index, e);
                // A partly built source is released at once; m_current stays null, m_index keeps
                // the failed index, and the event carries the item.
                if (source != null)
                    Release(source, ExecutionMode.Sync);
                SourceException?.Invoke(this, new CouldntLoadTourItem(e, item));
            }
            LastSwitchingDuration = switching.Elapsed;

            // A single item is never replaced. With more, the next step is scheduled even after a
            // failed load, so a failed item is skipped after its dwell time; for example, a 10 s
            // dwell schedules Next after 10000 ms.
            if (m_items.Length > 1)
                m_timer.ExecuteAction(Next, (long)item.DwellTime.TotalMilliseconds);
        }

        private void Release(IMediaSource source, ExecutionMode mode)
        {
            try
            {
                // Control is cleared first, so the control drops the source before it unloads. A
                // failure is only logged, so switching and unloading still go on.
                source.Control = null;
                source.Unload(mode);
            }
            catch (Exception e)
            {
                m_logger.Warn("Couldn't unload tour item: {0}", e);
            }
        }

        #endregion
    }
}

/*
 * Owns one graph and the native source it wraps, from Load to Destroy. m_graphLock guards building
 * and tearing down DsGraph, and the renderer and enhancement fields are internal so that code
 * elsewhere in the assembly can reach them. m_stateLock only serves AquireState and ReleaseState.
 * Graph events arrive in OnGraphEvent and either go straight to Deliver or, while processing is
 * stopped, wait in m_events with WaitHandle signalled until DeliverAvailableEvents or Flush
 * empties the queue. Load must come before the source-based calls, and Destroy tears down only
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Syravex.DirectShow;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.MediaPlayer.Utils;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    /// <summary>
    /// The core DirectShow service of a media source: Load has the creation data's initiator make
    /// the native source, builds the graph around it (source filter, audio renderer and
    /// enhancements, video post processor, the creation data's plugins) and returns the source's
    /// streams. The other DirectShow services work on the graph it holds; the graph's events
    /// (completion, step) are passed on through its events.
    /// </summary>
    public class MediaFrameworkDirectShowgraphService : IMediaFrameworkPlayerCoreService
    {
        /// <summary>
        /// Deliver matches these two codes; every other code goes to OleEvent.
        /// </summary>
        private const int EcComplete = 0x01;
        private const int EcStepComplete = 0x24;

        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        /// <summary>
        /// Exposed as WaitHandle. It is set while queued events wait and reset only once the queue
        /// is empty, both times under the m_events lock.
        /// </summary>
        private readonly ManualResetEvent m_eventsAvailable = new ManualResetEvent(false);
        /// <summary>
        /// Each entry holds the event code, param1 and param2, in that order.
        /// </summary>
        private readonly Queue<int[]> m_events = new Queue<int[]>();
        private readonly object m_stateLock = new object();
        /// <summary>
        /// Starts true, so events reach the handlers as soon as the graph raises them.
        /// </summary>
        private bool m_processEvents = true;
        private IVMSMediaSource m_vmsMediaSource;

        /// <summary>Lock the services take around graph changes.</summary>
        internal readonly object m_graphLock = new object();

        /// <summary>The audio renderer of the graph (null without audio).</summary>
        internal IBasicAudio m_audioRenderer;

        /// <summary>The audio enhancements filter of the graph (null without audio).</summary>
        internal IVMSAudioEnhancements m_audioEnhancements;

        /// <summary>The video renderer of the graph (null where no renderer could be made).</summary>
        internal IVideoRenderer m_videoRenderer;

        public MediaFrameworkDirectShowgraphService(MediaSourceCreationData creationData)
        {
            CreationData = creationData;
            // A null creationData is accepted here and gives control id 0; Load then fails with
            // BadParameter.
            VideoControlId = creationData?.VideoControlId ?? 0;
            ExceptionswhileLoading = new List<Exception>();
        }

        /// <summary>Raised once when the graph is destroyed.</summary>
        public event MediaFrameworkEventDelegate OnDistroyEvent;

        public event MediaFrameworkStreamCompleteDelegate StreamCompleteEvent;
        public event MediaFrameworkEventDelegate VideoSizeChangeEvent;
        public event MediaFrameworkEventDelegate BufferingDataEvent;
        public event MediaFrameworkEventDelegate OleEvent;
        public event MediaFrameworkEventDelegate GapEnterEvent;
        public event MediaFrameworkEventDelegate GapLeftEvent;
        public event MediaFrameworkEventDelegate RecordingStatusChangeEvent;
        public event MediaFrameworkBatchEventsProcessorDeleagate BatchEventsProcessor;
        public event MediaFrameworkExceptionDelegate SourceExceptionEvent;
        public event MediaFrameworkErrorEventDelegate ErrorEvent;
        public event MediaFrameworkVideoStreamDelegate VideoStreamEvent;
        public event MediaFrameworkStreamAddedDelegate StreamAddedEvent;
        public event MediaFrameworkEventDelegate UpdatePositionEvent;
        public event MediaFrameworkEventDelegate StepCompleteEvent;

        /// <summary>The graph (null before Load and after Destroy).</summary>
        public MediaPlayerGraph DsGraph { get; private set; }

        public MediaSourceCreationData CreationData { get; }

        public int VideoControlId { get; }

        /// <summary>Name of the source in the traces.</summary>
        internal string PropertyName { get; private set; } = string.Empty;

        public bool IsDestroyed { get; private set; }

        public List<Exception> ExceptionswhileLoading { get; set; }

        public List<Exception> ExceptionsWhileLoading
        {
            // Returns the same list as ExceptionswhileLoading, so replacing that list through its
            // setter changes this too.
            get { return ExceptionswhileLoading; }
        }

        public WaitHandle WaitHandle
        {
            get { return m_eventsAvailable; }
        }

        public bool IsLive { get; private set; }

        public bool IsPausable { get; private set; }

        public bool DewarpEnable
        {
            get { return false; }
        }

        public string DecodingBy
        {
            get { return "CPU"; }
        }

        public bool IsFileMediaSource
        {
            // A source counts as a file source exactly when its properties carry a "FileName"
            // entry.
            get { return CreationData?.Properties != null && CreationData.Properties.NamedPropertyExists("FileName"); }
        }

        /// <summary>
        /// Makes the native source and builds the graph around it; returns one stream per stream of
        /// the source (audio streams drive the audio filters, the others are plain streams).
        /// </summary>
        public ArrayList Load(IMediaSource mediaSource)
        {
            // The creation data's own VMSMediaSourceCreationData must implement the initiator, and
            // it is passed to its own Init.
            IVMSMediaSourceInitiator initiator = CreationData?.VMSMediaSourceCreationData as IVMSMediaSourceInitiator;
            if (initiator == null)
                throw new CouldntLoadStream(new BadParameter());

            m_vmsMediaSource = initiator.Init(CreationData.VMSMediaSourceCreationData);
            if (m_vmsMediaSource == null)
                throw new CouldntLoadStream(new MediaSourceNotLoaded());
            // The native source is written back so the creation data's holders can reach it.
            CreationData.m_VMSMediaSource = m_vmsMediaSource;
            if (CreationData.Properties != null && CreationData.Properties.NamedPropertyExists("Name"))
                PropertyName = CreationData.Properties.GetPropertyByName("Name") as string ?? string.Empty;

            SMediaSourceMetaData meta = m_vmsMediaSource.MetaData;
            IsLive = m_vmsMediaSource.IsLive;
            // A live source is never pausable, whatever the source reports.
            IsPausable = m_vmsMediaSource.Pausable && !IsLive;

            ArrayList streams = new ArrayList();
            lock (m_graphLock)
            {
                // The second argument is a duration: a start of 1000 and an end of 5000 give 4000,
                // in the metadata's time units.
                MediaPlayerGraph graph = new MediaPlayerGraph(meta.tStartTime, meta.tEndTime - meta.tStartTime, IsLive, m_vmsMediaSource.Seekable);
                // Subscribed before any filter is added, so events raised while the graph is built
                // are not missed.
                graph.GraphEvent += OnGraphEvent;
                graph.AddFilter(new VMSMediaSourceFilterClass(m_vmsMediaSource), "Source");
                graph.AddFilter(new VMSVideoPostProcessorClass(), "Video Post Processor");
                foreach (IMediaSourcePlugin plugin in CreationData.GetPlugins())
                    graph.AddFilter(plugin, plugin.Type.ToString());

                for (uint i = 0; i < m_vmsMediaSource.Streams; i++)
                {
                    IVMSMediaFormat format = m_vmsMediaSource.get_StreamFormat(i);
                    if (format is IVMSAudioFormat)
                    {
                        // Only the first audio stream creates the enhancements and renderer; later
                        // audio streams share them, and the enhancements filter is added before
                        // the renderer.
                        if (m_audioRenderer == null)
                        {
                            AudioRendererClass renderer = new AudioRendererClass();
                            VMSAudioEnhancementsClass enhancements = new VMSAudioEnhancementsClass();
                            graph.AddFilter(enhancements, "Audio Enhancements");
                            graph.AddFilter(renderer, "Audio Renderer");
                            m_audioRenderer = renderer;
                            m_audioEnhancements = enhancements;
                        }
                        streams.Add(new AudioStream("audio", mediaSource as MediaSource));
                    }
                    else
                    {
                        // The conditional binds looser than +, so "stream" + i applies only to
                        // non-video formats: a third stream (i = 2) that is neither audio nor
                        // video is named "stream2". A mediaSource that is not a MediaSource is
                        // passed as null.
                        streams.Add(new BasicMediaStream(format is IVMSVideoFormat ? "video" : "stream" + i, mediaSource as MediaSource));
                    }
                }
                // Published only once fully built; if a filter fails midway, DsGraph keeps its
                // earlier value.
                DsGraph = graph;
            }
            // Raised outside the graph lock, so handlers can call back into the service.
            StreamAddedEvent?.Invoke(streams);
            return streams;
        }

        /// <summary>The first filter or plugin of the graph that implements T.</summary>
        public T GetPlugin<T>()
        {
            MediaPlayerGraph graph = DsGraph;
            // Before Load and after Destroy this gives default(T), null for interfaces.
            return graph == null ? default(T) : graph.FindInterface<T>();
        }

        public bool GetAvailableTime(out long start, out long end)
        {
            start = 0;
            end = 0;
            IVMSMediaSource source = m_vmsMediaSource;
            if (source == null || IsDestroyed)
                return false;
            SMediaSourceMetaData meta = source.MetaData;
            start = meta.tStartTime;
            // For a live source the end is the current UTC time as a file time (100 ns ticks since
            // 1601), so the window grows while playing.
            end = IsLive ? DateTime.UtcNow.ToFileTimeUtc() : meta.tEndTime;
            return true;
        }

        public Hashtable GetStreamProperties(int index)
        {
            return NativeSourceCalls.GetStreamProperties(m_vmsMediaSource, index);
        }

        public void SendMessage(MediaSourceGenericMessage msg)
        {
            NativeSourceCalls.SendMessage(m_vmsMediaSource, msg);
        }

        public void StartProcessingEvent()
        {
            m_processEvents = true;
        }

        public void StopProcessingEvent()
        {
            m_processEvents = false;
        }

        /// <summary>Delivers the graph events queued while event processing was stopped.</summary>
        public void DeliverAvailableEvents()
        {
            // One event is taken per turn under the lock and delivered outside it, so handlers can
            // queue or flush without deadlock. The reset happens under the same lock, so a Set
            // from a concurrent enqueue is not lost.
            while (true)
            {
                int[] ev;
                lock (m_events)
                {
                    if (m_events.Count == 0)
                    {
                        m_eventsAvailable.Reset();
                        return;
                    }
                    ev = m_events.Dequeue();
                }
                Deliver(ev[0], ev[1], ev[2]);
            }
        }

        public void AquireState()
        {
            // Monitor locks are reentrant; each Enter needs an Exit from the same thread.
            Monitor.Enter(m_stateLock);
        }

        public void ReleaseState()
        {
            // An Exit without a matching Enter by this thread is skipped instead of throwing.
            if (Monitor.IsEntered(m_stateLock))
                Monitor.Exit(m_stateLock);
        }

        /// <summary>Drops the graph events not yet delivered.</summary>
        public void Flush()
        {
            lock (m_events)
            {
                m_events.Clear();
                m_eventsAvailable.Reset();
            }
        }

        public void Abort()
        {
            // Only stops the graph; it stays loaded until Destroy.
            DsGraph?.Stop();
        }

        public void Destroy()
        {
            MediaPlayerGraph graph;
            lock (m_graphLock)
            {
                // The flag is checked and set under m_graphLock, so concurrent or repeated calls
                // tear down once.
                if (IsDestroyed)
                    return;
                IsDestroyed = true;
                graph = DsGraph;
                DsGraph = null;
            }
            // Raised before the graph stops, with both parameters 0.
            OnDistroyEvent?.Invoke(0, 0);
            if (graph != null)
            {
                // Unsubscribed before Stop, so events the stop raises are not delivered.
                graph.GraphEvent -= OnGraphEvent;
                graph.Stop();
                graph.Dispose();
            }
            m_audioRenderer = null;
            m_audioEnhancements = null;
            m_videoRenderer = null;
            if (m_vmsMediaSource != null)
                DsUtils.ReleaseCom(m_vmsMediaSource);
            m_vmsMediaSource = null;
        }

        private void OnGraphEvent(int eventCode, int param1, int param2)
        {
            // While processing is stopped, the event is queued and WaitHandle signalled for
            // DeliverAvailableEvents.
            if (!m_processEvents)
            {
                lock (m_events)
                {
                    m_events.Enqueue(new[] { eventCode, param1, param2 });
                    m_eventsAvailable.Set();
                }
                return;
            }
            Deliver(eventCode, param1, param2);
        }

        private void Deliver(int eventCode, int param1, int param2)
        {
            try
            {
                switch (eventCode)
                {
                    case EcComplete:
                        StreamCompleteEvent?.Invoke(PropertyName, param1, param2);
                        break;
                    case EcStepComplete:
                        StepCompleteEvent?.Invoke(param1, param2);
                        break;
                    default:
                        OleEvent?.Invoke(param1, param2);
                        break;
                }
            }
            catch (Exception e)
            {
                m_logger.Warn("Graph event {0} handler failed: {1}", eventCode, e);
                SourceExceptionEvent?.Invoke(this, e);
            }
        }
    }
}

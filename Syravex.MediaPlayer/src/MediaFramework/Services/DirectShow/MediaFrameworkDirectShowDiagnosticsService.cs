/*
 * Reads video-quality and source statistics from the filters of a DirectShow graph, reached
 * through the graph service, for the player diagnostics interface. The renderer counters (frame
 * rate, frames drawn and dropped, jitter, sync offset) go through one lazily fetched IQualProp
 * that is kept until the graph's destroy event fires. The time-shifter and media-source values
 * fetch a fresh plugin reference on each read and release it before returning. The destroy handler
 * releases and clears the cached IQualProp so the next read fetches it again, and the finalizer
 * covers the case where that event never fires. Most getters are gated on a presenter being
 * present; ActuallyBypassingTranscoding and InputBitrate are not, and those two together with
 * SourceInputStatistics return a default rather than a cached value.
 */
using System;
using Syravex.Diagnostics;
using Syravex.DirectShow;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    /// <summary>
    /// Reports renderer and source statistics from DirectShow plugins. Each getter caches the last
    /// good value in a field and returns that cached value when the plugin is missing, the call
    /// fails or an exception is thrown. The getters never throw.
    /// </summary>
    public class MediaFrameworkDirectShowDiagnosticsService : IMediaFrameworkPlayerDiagnosticsService
    {
        /// <summary>
        /// Source of every plugin and of the destroy event; the constructor dereferences it, so it
        /// is non-null in any instance whose constructor finished.
        /// </summary>
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        /// <summary>
        /// Only ever tested against null: when it is null, the gated getters skip the plugin calls
        /// and return their cached value without touching the graph.
        /// </summary>
        private readonly IMediaFrameworkPlayerVideoPresenterService m_presenter;

        /// <summary>
        /// These caches start at zero or TimeSpan.Zero, so a getter that has never taken a reading
        /// returns 0.
        /// </summary>
        private double m_fps;
        private int m_framesDrawn;
        private int m_framesDropped;
        private int m_jitter;
        private int m_devSyncOffset;
        private TimeSpan m_lateness;
        private long m_avgFrameDropped;
        private TimeSpan m_currentBufferedTime;

        /// <summary>
        /// Errors from the getters' catch blocks go here, while progress goes to ETW through
        /// EtwLogger.
        /// </summary>
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        /// <summary>
        /// Assigned once in the constructor and sent with most DONE events and with the release
        /// events, so events from instances sharing a VideoControlId can be told apart.
        /// </summary>
        public uint ContextId { get; }

        public int VideoControlId
        {
            get
            {
                // Falls back to 0 when there is no graph service, so the log calls always have a
                // value.
                return m_graphService?.VideoControlId ?? 0;
            }
        }

        public MediaFrameworkDirectShowDiagnosticsService(MediaFrameworkDirectShowgraphService graphService, IMediaFrameworkPlayerVideoPresenterService presenter)
        {
            m_graphService = graphService;
            m_presenter = presenter;
            // Subscribes to the graph's destroy event so the cached IQualProp is released before
            // the graph goes away. A null graphService throws here.
            m_graphService.OnDistroyEvent += m_onDistroyEvent;
            ContextId = Syravex.Diagnostics.ContextIdGenerator.New;
        }

        /// <summary>
        /// Fallback release of the cached IQualProp if the destroy event never fired.
        /// </summary>
        ~MediaFrameworkDirectShowDiagnosticsService()
        {
            if (m_qualProp != null)
            {
                // Release/null the instance without exception (if an exception occurs it will be logged internally)
                int result = Syravex.DirectShow.DsUtils.ReleaseCom(m_qualProp);
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, ExtendedLogIdentities.AnyUnimportantCommand, VideoControlId, ContextId, result);
            }
            m_qualProp = null;
        }

        #region IPlayerDiagnosticsService Members
        public double FPS
        {
            get
            {
                try
                {
                    // Each getter writes an entry event carrying only VideoControlId, and it
                    // writes a DONE event only when it takes a fresh reading, so an entry without
                    // a DONE marks a call that returned the cached or default value.
                    EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FPS, VideoControlId);
                    // The presenter check comes first, so QualProp, together with its plugin fetch
                    // and event subscription, is touched only when a presenter exists. The second
                    // QualProp read in the condition is served from the cache.
                    int fpsTemp;
                    // get_AvgFrameRate reports frames per second times 100, and a return of 0
                    // means success. For example, 2997 becomes 29.97.
                    if (m_presenter != null && QualProp != null && (QualProp.get_AvgFrameRate(out fpsTemp) == 0))
                    {
                        // On a pausable graph a reading of 0 is ignored, so the last non-zero rate
                        // is kept while paused. Non-pausable graphs accept 0.
                        if ((!m_graphService.IsPausable) || (fpsTemp > 0))
                        {
                            // Dividing by 100.0 rather than 100 keeps the fraction; integer
                            // division would turn 2997 into 29.
                            m_fps = fpsTemp / 100.0;
                            // m_fps is truncated to long for the log, so 29.97 is logged as 29
                            // next to the raw 2997.
                            EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FPS_DONE, VideoControlId, ContextId, (long)m_fps, fpsTemp);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow FPS  : {0}", ex);
                }
                return m_fps;
            }
        }

        public int FramesDrawn
        {
            get
            {
                try
                {
                    EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDrawn, VideoControlId);
                    int frameDrawnTemp;
                    if (m_presenter != null && QualProp != null && (QualProp.get_FramesDrawn(out frameDrawnTemp) == 0))
                    {
                        // Logs the previous cached value next to the new reading before the cache
                        // is updated.
                        EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDrawn_DONE, VideoControlId, ContextId, (long)m_framesDrawn, frameDrawnTemp);
                        // Any successful reading overwrites the cache, even one lower than before;
                        // nothing accumulates across readings.
                        m_framesDrawn = frameDrawnTemp;
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow FramesDrawn  : {0}", ex);
                }
                return m_framesDrawn;
            }
        }

        public int FramesDropped
        {
            get
            {
                try
                {
                    EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDropped, VideoControlId);
                    int frameDroppedTemp;
                    if (m_presenter != null && QualProp != null && (QualProp.get_FramesDroppedInRenderer(out frameDroppedTemp) == 0))
                    {
                        // Unlike FramesDrawn, the cache is updated before the DONE log, so both
                        // logged values are the new reading.
                        m_framesDropped = frameDroppedTemp;
                        EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_FramesDropped_DONE, VideoControlId, ContextId, (long)m_framesDropped, frameDroppedTemp);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow FrameDropped  : {0}", ex);
                }
                return m_framesDropped;
            }
        }

        public int Jitter
        {
            get
            {
                try
                {
                    EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Jitter, VideoControlId);
                    int jitterTemp;
                    if (m_presenter != null && QualProp != null && (QualProp.get_Jitter(out jitterTemp) == 0))
                    {
                        // As in FramesDrawn, the previous cached jitter is logged beside the new
                        // reading before the cache changes.
                        EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Jitter_DONE, VideoControlId, ContextId, (long)m_jitter, jitterTemp);
                        m_jitter = jitterTemp;
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow Jitter  : {0}", ex);
                }

                return m_jitter;
            }
        }

        public int DevSyncOffset
        {
            get
            {
                try
                {
                    EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_DevSyncOffset, VideoControlId);
                    int devSyncOffsetTemp;
                    if (m_presenter != null && QualProp != null && (QualProp.get_DevSyncOffset(out devSyncOffsetTemp) == 0))
                    {
                        // Same order as Jitter: the old offset is logged, then replaced.
                        EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_DevSyncOffset_DONE, VideoControlId, ContextId, (long)m_devSyncOffset, devSyncOffsetTemp);
                        m_devSyncOffset = devSyncOffsetTemp;
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow DevSyncOffset  : {0}", ex);
                }

                return m_devSyncOffset;
            }
        }

        public TimeSpan Lateness
        {
            get
            {
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Lateness, VideoControlId);
                // m_presenter gates only the plugin fetch; the entry event above is written either
                // way.
                if (m_presenter != null)
                {
                    // The plugin is fetched again on every read and released in finally.
                    // ReleaseCom is called even when the plugin is null.
                    IVMSTimeShifterFilter timeShifterFilter = null;
                    try
                    {
                        // GetPlugin gives null when there is no graph service or no such plugin;
                        // then no DONE is logged and the cached lateness is returned.
                        timeShifterFilter = GetPlugin<IVMSTimeShifterFilter>();
                        if (timeShifterFilter != null)
                        {
                            // The Lateness property is read once here for the log and again for
                            // the cache, as two separate calls to the plugin.
                            EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_Lateness_DONE, VideoControlId, ContextId, timeShifterFilter.Lateness);
                            // Lateness is reported in 100 ns units, which matches TimeSpan ticks.
                            m_lateness = TimeSpan.FromTicks(timeShifterFilter.Lateness);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error("Exception while getting DirectShow Lateness  : {0}", ex);
                    }
                    finally
                    {
                        Syravex.DirectShow.DsUtils.ReleaseCom(timeShifterFilter);
                    }
                }
                return m_lateness;
            }
        }

        public long AvgFrameDropped
        {
            get
            {
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_AvgFrameDropped, VideoControlId);
                if (m_presenter != null)
                {
                    IVMSTimeShifterFilter timeShifterFilter = null;
                    try
                    {
                        timeShifterFilter = GetPlugin<IVMSTimeShifterFilter>();
                        if (timeShifterFilter != null)
                        {
                            // The cache takes the first read, and the log's last argument is a
                            // second read of the same property.
                            m_avgFrameDropped = timeShifterFilter.AvgFrameDropped;
                            EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_AvgFrameDropped_DONE, VideoControlId, ContextId, m_avgFrameDropped, timeShifterFilter.AvgFrameDropped);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error("Exception while getting DirectShow AvgFrameDropped  : {0}", ex);
                    }
                    finally
                    {
                        Syravex.DirectShow.DsUtils.ReleaseCom(timeShifterFilter);
                    }
                }
                return m_avgFrameDropped;
            }
        }

        public TimeSpan CurrentBufferedTime
        {
            get
            {
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_CurrentBufferedTime, VideoControlId);
                if (m_presenter != null)
                {
                    IVMSMediaSourceFilter liveSource = null;
                    try
                    {
                        liveSource = GetPlugin<IVMSMediaSourceFilter>();
                        if (liveSource != null)
                        {
                            // Buffer fullness of stream 0, taken as TimeSpan ticks.
                            m_currentBufferedTime = TimeSpan.FromTicks(liveSource.get_BufferFullness(0));
                            // The logged Ticks are the raw fullness value that was passed to
                            // FromTicks.
                            EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_CurrentBufferedTime_DONE, VideoControlId, ContextId, m_currentBufferedTime.Ticks);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error("Exception while getting DirectShow CurrentBufferTime  : {0}", ex);
                    }
                    finally
                    {
                        Syravex.DirectShow.DsUtils.ReleaseCom(liveSource);
                    }
                }
                return m_currentBufferedTime;
            }
        }

        public object SourceInputStatistics
        {
            get
            {
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_SourceInputStatistics, VideoControlId);
                if (m_presenter != null)
                {
                    IVMSMediaSourceFilter liveSource = null;
                    try
                    {
                        liveSource = GetPlugin<IVMSMediaSourceFilter>();
                        if (liveSource != null)
                        {
                            // This DONE event carries no ContextId, unlike the other getters' DONE
                            // events.
                            EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_SourceInputStatistics_DONE, VideoControlId);
                            // The return happens inside try, so the finally block still releases
                            // liveSource. The statistics object is not cached, so null is returned
                            // on any failure.
                            return liveSource.GetInputStatistics();
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error("Exception while getting DirectShow SourceInputStatistics  : {0}", ex);
                    }
                    finally
                    {
                        Syravex.DirectShow.DsUtils.ReleaseCom(liveSource);
                    }
                }
                // Reached when the presenter is null, the plugin is missing or the call threw, so
                // callers must handle a null result.
                return null;
            }
        }

        /// <summary>
        /// Unlike the getters above, this is not gated on m_presenter.
        /// </summary>
        public bool ActuallyBypassingTranscoding
        {
            get
            {
                // Not cached: false is returned whenever the plugin is missing or a call throws,
                // so a false cannot be told apart from a failed read.
                var retVal = false;
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_ActuallyBypassingTranscoding, VideoControlId);
                IVMSTimeShifterFilter timeShifterFilter = null;
                try
                {
                    timeShifterFilter = GetPlugin<IVMSTimeShifterFilter>();

                    if (timeShifterFilter != null)
                    {
                        retVal = timeShifterFilter.ActuallyBypassingTranscoding;
                        // Convert.ToInt32 logs true as 1 and false as 0.
                        EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_ActuallyBypassingTranscoding_DONE, VideoControlId, ContextId, Convert.ToInt32(retVal));
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow ActuallyBypassingTranscoding  : {0}", ex);
                }
                finally
                {
                    Syravex.DirectShow.DsUtils.ReleaseCom(timeShifterFilter);
                }
                return retVal;
            }
        }

        public uint InputBitrate
        {
            get
            {
                // As with ActuallyBypassingTranscoding, there is no cache and no presenter gate: 0
                // means either a zero rate or that no reading was taken.
                uint retVal = 0;
                IVMSTimeShifterFilter timeShifterFilter = null;
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_InputBitrate, VideoControlId);
                try
                {
                    timeShifterFilter = GetPlugin<IVMSTimeShifterFilter>();
                    if (timeShifterFilter != null)
                    {
                        retVal = timeShifterFilter.InputBitrate;
                        EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_InputBitrate_DONE, VideoControlId, ContextId, retVal);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error("Exception while getting DirectShow InputBitrate  : {0}", ex);
                }
                finally
                {
                    Syravex.DirectShow.DsUtils.ReleaseCom(timeShifterFilter);
                }
                return retVal;
            }
        }

        #endregion
        #region Private Methods
        #region Members
        private void m_onDistroyEvent(int iParam1, long lParam2)
        {
            // Unsubscribes first so the handler runs once per cached IQualProp, then drops it so
            // QualProp refetches it from a new graph and subscribes again.
            m_graphService.OnDistroyEvent -= m_onDistroyEvent;
            if (m_qualProp != null)
            {
                // Release/null the instance without exception (if an exception occurs it will be logged internally)
                int result = Syravex.DirectShow.DsUtils.ReleaseCom(m_qualProp);
                // Unlike the finalizer, this release is logged under its own dedicated identity.
                EtwLogger.EtwLog((ushort)EtwLogLevel.Full, LoggingClientIdentities.VM_VMP_MediaFrameworkDirectShowDiagnosticsService_onDistroyEvent, VideoControlId, ContextId, result);
            }
            // Clearing the field also stops the finalizer from releasing the same reference a
            // second time.
            m_qualProp = null;
        }
       
        #endregion

        /// <summary>
        /// Set only by QualProp and cleared only by the destroy handler. The handler releases it,
        /// and the finalizer releases it only if the handler has not already done so.
        /// </summary>
        private IQualProp m_qualProp;

        private IQualProp QualProp
        {
            get
            {
                // Fetched lazily and cached. A null result is not cached, so the fetch is retried
                // on the next read.
                if (m_qualProp == null)
                {
                    m_qualProp = GetPlugin< IQualProp>();
                    if (m_qualProp != null)
                    {
                        // Removing before adding leaves exactly one subscription, because -= on a
                        // handler that is not attached does nothing. The constructor's handler, or
                        // one removed by an earlier destroy event, is replaced rather than
                        // doubled.
                        m_graphService.OnDistroyEvent -= m_onDistroyEvent;
                        m_graphService.OnDistroyEvent += m_onDistroyEvent;
                    }
                }
                return m_qualProp;
            }
        }

        /// <summary>
        /// Delegates to the graph service. When there is no graph service it returns default(T),
        /// which is null for the interface types requested here.
        /// </summary>
        private T GetPlugin<T>()
        {
            if (m_graphService != null)
                return m_graphService.GetPlugin<T>();
            return default(T);
        }
        #endregion Private methods
    }
}

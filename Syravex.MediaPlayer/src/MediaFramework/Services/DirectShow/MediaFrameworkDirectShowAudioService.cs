/*
 * Exposes volume, balance, pitch compensation, equalizer and playback statistics for one
 * DirectShow playback graph, by reaching into the audio renderer and the audio enhancement filter
 * that the shared graph service holds. Each property reads those two fields fresh on every access,
 * so it follows whatever the graph service currently holds. When the renderer is present it takes
 * priority for volume and balance, and the enhancement filter is the fallback. With neither object
 * present, getters return neutral values (0, Disabled, null, zero time) and setters do nothing.
 * Unload releases both objects and clears them on the graph service, so every later call takes
 * those fallback paths.
 */
using System;
using Syravex.Diagnostics;
using Syravex.DirectShow;
using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Math = System.Math;
using FiltersPitchCompensationState = Syravex.MediaCore.FiltersLib.PitchCompensationState;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    public class MediaFrameworkDirectShowAudioService : IMediaFrameworkPlayerAudioService
    {
        /// <summary>
        /// Owns the renderer and enhancement fields this service reads and clears; it may be null,
        /// in which case every property takes its fallback path.
        /// </summary>
        private readonly MediaFrameworkDirectShowgraphService m_graphService;
        public int VideoControlId => m_graphService?.VideoControlId ?? 0;      
        /// <summary>
        /// Re-read from the graph service on each access, so a renderer set or cleared elsewhere is
        /// seen at once.
        /// </summary>
        private IBasicAudio AudioRenderer => m_graphService?.m_audioRenderer != null ? m_graphService.m_audioRenderer : null;
        private IVMSAudioEnhancements AudioEnhancements => m_graphService?.m_audioEnhancements != null ? m_graphService.m_audioEnhancements : null;
        #region Logger

        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        #endregion Logger

        public MediaFrameworkDirectShowAudioService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
        }

        /// <summary>
        /// Controls the audio volume.
        /// </summary>
        public double Volume
        {
            get
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceGetVolume, VideoControlId);
                // Without a renderer the enhancement filter's volume is reported as is, with no
                // scaling.
                if (AudioRenderer == null)
                {
                    return AudioEnhancements == null ? 0d : m_graphService.m_audioEnhancements.Volume;
                }
                m_graphService.m_audioRenderer.get_Volume(out var p);
                // A renderer volume of exactly 0 is treated as unset and falls through to the
                // enhancement filter's value.
                if (p != 0)
                {
                    // The renderer works in hundredths, so a reading of -2550 is returned as
                    // -25.5.
                    return p/100.0;
                }
                return AudioEnhancements == null ? 0d : m_graphService.m_audioEnhancements.Volume;
            }
            set
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceSetVolume, VideoControlId, 0,(long)value);
                if (AudioRenderer != null)
                {
                    // Scales by 100 and clamps to -10000..0, e.g. -25.5 becomes -2550, 5 becomes 0
                    // and -150 becomes -10000.
                    var num = Math.Min(0, Math.Max(-10000, (int)(value*100.0)));
                    m_graphService.m_audioRenderer.put_Volume(num);
                    if (AudioEnhancements != null)
                    {
                        // The enhancement filter is kept in step but never given a negative value,
                        // so -25.5 stores 0.
                        m_graphService.m_audioEnhancements.Volume = Math.Max(value, 0.0);
                    }
                }
                else if (AudioEnhancements != null)
                {
                    // Only here does the enhancement filter receive the value unchanged.
                    m_graphService.m_audioEnhancements.Volume = value;
                }
            }
        }

        /// <summary>
        /// Controls the left-right audio balance.
        /// +1 = right balance ... -1 = left balance
        /// </summary>
        public double Balance
        {
            get
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceGetBalance, VideoControlId);
                if (AudioRenderer == null)
                {
                    return AudioEnhancements == null ? 0d : m_graphService.m_audioEnhancements.Balance;
                }
                m_graphService.m_audioRenderer.get_Balance(out var p);
                // Reverses the setter's scaling, e.g. a stored 50 reads back as 0.5.
                return p/100.0;
            }
            set
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceSetBalance, VideoControlId, 0, (long)value);
                // When a renderer exists it alone gets the balance; the enhancement filter is left
                // untouched because of the return.
                if (AudioRenderer != null)
                {
                    m_graphService.m_audioRenderer.put_Balance((int)(value*100.0));
                    return;
                }
                if (AudioEnhancements != null)
                {
                    m_graphService.m_audioEnhancements.Balance = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the pitch compensation state.
        /// If the state is enabled the resulting audio will be speeded up to the pace at which the audio frames were captured.
        /// </summary>
        /// <value>The pitch compensation.</value>
        public PitchCompensationState PitchCompensation
        {
            get
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceGetPitchCompensation, VideoControlId);
                if (AudioEnhancements == null)
                {
                    return PitchCompensationState.Disabled;
                }
                // Any filter state other than Enabled is reported as Disabled.
                return m_graphService.m_audioEnhancements.PitchCompensation != FiltersPitchCompensationState.Enabled
                    ? PitchCompensationState.Disabled
                    : PitchCompensationState.Enabled;
            }
            set
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceSetPitchCompensation, VideoControlId, 0, (long)value);
                if (AudioEnhancements == null)
                {
                    return;
                }
                if (value == PitchCompensationState.Enabled)
                {
                    m_graphService.m_audioEnhancements.PitchCompensation = FiltersPitchCompensationState.Enabled;
                }
                else
                {
                    m_graphService.m_audioEnhancements.PitchCompensation = FiltersPitchCompensationState.Disabled;
                }
            }
        }

        /// <summary>
        /// Used to set the audio equalizer bands
        /// </summary>
        public SAudioEqualizerBand[] AudioEqualizerParams
        {
            get
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceGetAudioEqalizerParams, VideoControlId);
                // Returns the filter's array directly, or null when there is no enhancement
                // filter.
                return AudioEnhancements == null ? null : m_graphService.m_audioEnhancements.AudioEqualizerParams;
            }
            set
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceSetAudioEqalizerParams, VideoControlId);
                if (AudioEnhancements != null)
                {
                    m_graphService.m_audioEnhancements.AudioEqualizerParams = value;
                }
            }
        }

        /// <summary>
        /// Count of audio breaks (while playing) 
        /// </summary>
        /// <value>The break count.</value>
        public uint BreakCount
        {
            get
            {
                EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceGetBreakCount, VideoControlId);
                var amAudioRendererStats = AudioRenderer as IAMAudioRendererStats;
                if (amAudioRendererStats == null)
                {
                    return 0;
                }
                int ret;
                int iOut2;
                // Only the first out value is used; the second is discarded.
                amAudioRendererStats.GetStatParam(AMAudioRendererStatsParam.AM_AUDREND_STAT_PARAM_BREAK_COUNT, out ret, out iOut2);
                return (uint)ret;
            }
        }

        
        /// <summary>Amount of audio being jitter comapensated  (while playing)</summary>
        public TimeSpan Jitter
        {
            get { return AudioEnhancements == null ? TimeSpan.Zero : TimeSpan.FromTicks(m_graphService.m_audioEnhancements.BufferFullness); }
        }
        
        /// <summary> Amount of audio waiting to be presented  (while playing)</summary>
        public TimeSpan BufferFullness
        {
            // The filter value is taken as 100-nanosecond ticks, so 2,000,000 reads as 0.2
            // seconds.
            get { return AudioEnhancements == null ? TimeSpan.Zero : TimeSpan.FromTicks(m_graphService.m_audioEnhancements.BufferFullness); }
        }

        public ushort PresenterBufferFullness
        {
            get
            {
                var amAudioRendererStats = AudioRenderer as IAMAudioRendererStats;
                if (amAudioRendererStats == null)
                {
                    return 0;
                }
                int ret;
                int iOut2;
                amAudioRendererStats.GetStatParam(AMAudioRendererStatsParam.AM_AUDREND_STAT_PARAM_BUFFERFULLNESS, out ret, out iOut2);
                // The cast to ushort keeps only the low 16 bits of the statistic.
                return (ushort)ret;
            }
        }

        /// <summary>
        /// Unloade Audio parameters
        /// </summary>
        public void Unload()
        {
            EtwLogger.EtwLog(EtwLogger.LogTypes.Trace, EventLogEvents.MediaFrameworkDirectShowAudioServiceUnload, VideoControlId);
            // Clears the shared field after release so the graph service and these properties stop
            // using the released object.
            if (AudioRenderer != null)
            {
                DsUtils.ReleaseCom(m_graphService.m_audioRenderer, -1);
                m_graphService.m_audioRenderer = null;
            }

            // Tested on the graph service directly, with the same effect as the AudioEnhancements
            // check.
            if (m_graphService != null && m_graphService.m_audioEnhancements != null)
            {
                DsUtils.ReleaseCom(m_graphService.m_audioEnhancements);
                m_graphService.m_audioEnhancements = null;
            }
        }
    }
}

using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// A mock implementation of IMediaFrameworkMediaGatewayEncoderService
    /// </summary>
    public class MediaFrameworkMediaFoundationMgEncoderService : IMediaFrameworkMediaGatewayEncoderService
    {
        #region Data Members

        /// <summary>
        /// The pipeline service this encoder's settings belong to. The settings below are only
        /// stored here and are never forwarded to it.
        /// </summary>
        private readonly MediaFrameworkMediaFoundationServerPipelineService m_mediaPipelineService;
        /// <summary>
        /// Shares the "NMI_MediaSource" log category with the other media source adapters.
        /// </summary>
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        /// <summary>
        /// Cached from the pipeline so that it can tag diagnostics for this video control.
        /// </summary>
        private readonly int m_videoControlId;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationMgEncoderService(MediaFrameworkMediaFoundationServerPipelineService mediaPipelineService)
        {
            // Read before anything is stored, so a null pipeline service throws
            // NullReferenceException here and no half-built object escapes.
            m_videoControlId      = mediaPipelineService.VideoControlId;
            // The reference is kept but never used by the members below.
            m_mediaPipelineService = mediaPipelineService;
        }

        #endregion

        #region IMediaFrameworkMediaGatewayEncoderService Members


        /// <summary>
        /// Bitrate (BPS = Bit Per Second) encoder 
        /// </summary>
        public int Bitrate { get; set; }


        /// <summary>
        /// The Frame Rate of encoder 
        /// </summary>
        public double FrameRate { get; set; }


        /// <summary>
        /// Sets the distance from one I-Frame to the next. You can specify an interval based on time or number of frames.
        /// </summary>
        public int KeyframeDistance { get; set; }


        /// <summary>
        /// Minimum Compression Value, not supported by through virtual encoder
        /// </summary>
        public int MinimumCompression { get; set; }


        /// <summary>
        /// Maximum Compression Level, not supported by through virtual encoder
        /// </summary>
        public int MaximumCompression { get; set; }


        /// <summary>
        /// Encoder Rate Control method, not supported by through virtual encoder
        /// </summary>
        public VMSRateControlMethods RateControlMethod { get; set; }


        /// <summary>
        /// Encoder Presets, not supported by through virtual encoder
        /// </summary>
        public VMSEncoderSettingsPresets EncoderSettingsPreset { get; set; }


        /// <summary>
        /// Current input Frame rate (for diagnostics)
        /// </summary>
        public string CurrentInputFrameRate { get; }


        /// <summary>
        /// Current output Frame rate (for diagnostics)
        /// </summary>
        public string CurrentOutputFrameRate { get; }


        /// <summary>
        /// Current output Bit rate (for diagnostics)
        /// </summary>
        public string CurrentOutputBitRate { get; }


        /// <summary>
        /// The Performance Logger for the encoder
        /// </summary>
        public IVMSPerformance Performance { get; }

        #endregion
    }
}

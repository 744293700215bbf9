using Syravex.Logging;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// A mock implementation of IMediaFrameworkPlayerDecoderService
    /// </summary>
    public partial class MediaFrameworkMediaFoundationServerDecoderService : IMediaFrameworkPlayerDecoderService
    {
        #region Data Members

        /// <summary>
        /// This is stored only. The decoder members below do not use it.
        /// </summary>
        private readonly MediaFrameworkMediaFoundationServerPipelineService m_mediaPipelineService;
        /// <summary>
        /// Shares the "NMI_MediaSource" log category with the other media source adapters.
        /// </summary>
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);
        private readonly int m_videoControlId;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationServerDecoderService(MediaFrameworkMediaFoundationServerPipelineService mediaPipelineService)
        {
            // A null pipeline service throws NullReferenceException here.
            m_videoControlId      = mediaPipelineService.VideoControlId;
            m_mediaPipelineService = mediaPipelineService;

        }

        #endregion

        #region IMediaFrameworkPlayerDecoderService Members

        /// <summary>
        /// The Performance Logger for the decoder
        /// </summary>
        public IVMSPerformance Performance
        {
            // There is never a performance logger, so callers must handle null.
            get { return null; }
        }


        /// <summary>
        /// Returns the underlying VSSVMP decoder object for motion detection
        /// </summary>
        public IVVSMediaDecoderMotionCallback SetDecoderCallbacks { get; set; }
        #endregion
    }
}

using Syravex.Logging;
using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// A mock implementation of IMediaFrameworkMediaGatewayResizerService
    /// </summary>
    public partial class MediaFrameworkMediaFoundationMgResizerService : IMediaFrameworkMediaGatewayResizerService
    {
        #region Data Members

        /// <summary>
        /// Kept for symmetry with the other adapters. The resizer properties are plain stored
        /// values and are never pushed into the pipeline.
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
        public MediaFrameworkMediaFoundationMgResizerService(MediaFrameworkMediaFoundationServerPipelineService mediaPipelineService)
        {
            // A null pipeline service fails here with NullReferenceException, before the field is
            // assigned.
            m_videoControlId      = mediaPipelineService.VideoControlId;
            m_mediaPipelineService = mediaPipelineService;
        }

        #endregion

        #region IMediaFrameworkMediaGatewayResizerService Members


        /// <summary>
        /// The crop rectangle
        /// </summary>
        public RectF CropRect { get; set; }


        /// <summary>
        /// Whether clips the video or not.
        /// If the Bypass Transcoding mode is on, the crop is performed by accordingly resizing the resize
        /// in the codec
        /// </summary>
        public bool Crop { get; set; }


        /// <summary>
        /// The newly set video height value
        /// </summary>
        public uint Height { get; set; }


        /// <summary>
        /// The newly set video width value
        /// </summary>
        public uint Width { get; set; }


        /// <summary>
        /// Scalar interpolation method
        /// </summary>
        public uint Interpolation { get; set; }


        /// <summary>
        /// The Performance Logger for the resizer
        /// </summary>
        public IVMSPerformance Performance
        {
            // There is never a performance logger, so callers must handle null.
            get { return null; }
        }

        #endregion
    }
}

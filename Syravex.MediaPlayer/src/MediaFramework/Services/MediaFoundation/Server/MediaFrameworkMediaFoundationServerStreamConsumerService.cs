/*
 * Exposes the server pipeline service's VmsMediaSource as the player's stream consumer, reading it
 * through the pipeline reference handed to the constructor.
 */
using Syravex.Logging;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;
using Syravex.VideoSolutions.General;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// A mock implementation of IMediaFrameworkPlayerStreamConsumerService
    /// </summary>
    public class MediaFrameworkMediaFoundationServerStreamConsumerService : IMediaFrameworkPlayerStreamConsumerService
    {
        #region Data Members

        /// <summary>
        /// The pipeline service given at construction; it may be null, which StreamConsumer allows
        /// for.
        /// </summary>
        private readonly MediaFrameworkMediaFoundationServerPipelineService m_topoService;
        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor
        /// </summary>
        public MediaFrameworkMediaFoundationServerStreamConsumerService(MediaFrameworkMediaFoundationServerPipelineService topoService)
        {
            // Stored without a null check, so a missing pipeline only shows up as a null
            // StreamConsumer.
            m_topoService = topoService;

        }

        #endregion

        #region IMediaFrameworkStreamConsumerService Members


        /// <summary>
        /// The Stream Consumer
        /// </summary>
        public object StreamConsumer
        {
            // Read on every get rather than cached; yields null when no pipeline service was
            // supplied.
            get { return m_topoService?.VmsMediaSource; }
        }
        #endregion
    }
}

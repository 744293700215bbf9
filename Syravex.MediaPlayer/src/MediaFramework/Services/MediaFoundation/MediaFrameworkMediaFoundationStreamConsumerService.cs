/*
 * Exposes the VmsMediaSource of a Media Foundation pipeline service as the player's stream
 * consumer. It returns null when constructed without a pipeline service. The source is read from
 * the pipeline on each access, so it follows whatever source the pipeline currently holds.
 */
using Syravex.Logging;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

using SyravexMediaFoundationPlayer;

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation
{
    public class MediaFrameworkMediaFoundationStreamConsumerService : IMediaFrameworkPlayerStreamConsumerService
    {
        public MediaFrameworkMediaFoundationStreamConsumerService(
           MediaFrameworkMediaFoundationPipelineService topoService)
        {
            m_topoService = topoService;
        }

        public object StreamConsumer
        {
            get
            {
                if (m_topoService == null)
                {
                    return null;
                }

                return m_topoService.VmsMediaSource;
            }
        }

        protected ExtendedLogWrapper m_logger = new ExtendedLogWrapper("NMI_MediaSource", string.Empty);

        private readonly SyravexMediaFoundationPlayer.MediaPlayer m_mediaPlayer;
        private readonly MediaFrameworkMediaFoundationPipelineService m_topoService;
    }
}

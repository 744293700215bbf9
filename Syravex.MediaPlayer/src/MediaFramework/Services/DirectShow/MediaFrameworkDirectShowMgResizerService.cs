using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;
using Syravex.MediaPlayer.MediaFramework.Services.Interfaces;

namespace Syravex.MediaPlayer.MediaFramework.Services.DirectShow
{
    /// <summary>
    /// The media-gateway resizer settings of a DirectShow graph: the output size, crop and
    /// interpolation the gateway asks for, and the transcoding bypass.
    /// </summary>
    public class MediaFrameworkDirectShowMgResizerService : IMediaFrameworkMediaGatewayResizerService
    {
        private readonly MediaFrameworkDirectShowgraphService m_graphService;

        public MediaFrameworkDirectShowMgResizerService(MediaFrameworkDirectShowgraphService graphService)
        {
            m_graphService = graphService;
        }

        public void SetVideoSize(uint width, uint height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Nothing is held back by this graph, so there is no sample to send again.
        /// </summary>
        public void ResendLastSample(bool bSynchronously)
        {
        }

        /// <summary>
        /// Transcoding is bypassed when the quality asked for is the full quality.
        /// </summary>
        public void BypassTranscoding(bool sendFullQualityOnPause, string fullQuality, string requestedVideoQuality)
        {
            Bypassing = sendFullQualityOnPause || string.Equals(fullQuality, requestedVideoQuality);
        }

        /// <summary>Whether transcoding is bypassed.</summary>
        public bool Bypassing { get; private set; }

        public RectF CropRect { get; set; }

        public bool Crop { get; set; }

        public uint Height { get; set; }

        public uint Width { get; set; }

        public uint Interpolation { get; set; }

        public IVMSPerformance Performance
        {
            get { return m_graphService?.GetPlugin<IVMSPerformance>(); }
        }
    }
}

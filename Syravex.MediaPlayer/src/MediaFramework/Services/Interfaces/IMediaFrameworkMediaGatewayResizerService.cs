using Syravex.MediaCore.FiltersLib;
using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.Services.Interfaces
{
    /// <summary>
    /// Resizing and cropping stage of the gateway pipeline.
    /// </summary>
    public interface IMediaFrameworkMediaGatewayResizerService
    {
        /// <summary>
        /// Sets width and height together, instead of using the separate Width and Height
        /// properties.
        /// </summary>
        void SetVideoSize(uint width, uint height);
        /// <summary>
        /// Sends the last sample again so a change shows without waiting for new input.
        /// </summary>
        void ResendLastSample(bool bSynchronously);
        /// <summary>
        /// Quality strings select between full quality and the requested quality.
        /// </summary>
        void BypassTranscoding(bool sendFullQualityOnPause, string fullQuality, string requestedVideoQuality);

        /// <summary>
        /// Gets our sets the crop rect.
        /// </summary>
        /// <value>The crop rect.</value>
        RectF CropRect { get; set; }

        /// <summary>
        /// Indicates whether to crop or not.
        /// </summary>
        /// <value><c>true</c> if [crop]; otherwise, <c>false</c>.</value>
        bool Crop { get; set; }

        /// <summary>
        /// Gets or sets the height of the video image being resized.
        /// </summary>
        /// <value>The height.</value>
        uint Height { get; set; }

        /// <summary>
        /// Gets our sets the width.
        /// </summary>
        /// <value>The width.</value>
        uint Width { get; set; }

        /// <summary>
        /// Gets our sets the interpolation.
        /// </summary>
        /// <value>The interpolation.</value>
        uint Interpolation { get; set; }

        /// <summary>
        /// Gets the performance.
        /// </summary>
        /// <value>The performance.</value>
        IVMSPerformance Performance { get; }
    }
}

namespace Syravex.MediaPlayer.MediaFramework.Services.MediaFoundation.Server
{
    /// <summary>
    /// The resizer requests of the media gateway: like the settings in the other part of the
    /// class, they are kept here and not pushed into the pipeline.
    /// </summary>
    public partial class MediaFrameworkMediaFoundationMgResizerService
    {
        /// <summary>
        /// Sets the output width and height together.
        /// </summary>
        public void SetVideoSize(uint width, uint height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// The Media Foundation pipeline holds back no sample of its own, so there is none to send
        /// again; the next decoded sample carries the change.
        /// </summary>
        public void ResendLastSample(bool bSynchronously)
        {
        }

        /// <summary>
        /// Transcoding is bypassed when full quality is sent on pause or the quality asked for is
        /// the full quality.
        /// </summary>
        public void BypassTranscoding(bool sendFullQualityOnPause, string fullQuality, string requestedVideoQuality)
        {
            Bypassing = sendFullQualityOnPause || string.Equals(fullQuality, requestedVideoQuality);
        }

        /// <summary>
        /// Whether transcoding is bypassed.
        /// </summary>
        public bool Bypassing { get; private set; }
    }
}

namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common
{
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    /// Base of an adaptor's audio stream controller: the adaptor registers its audio stream
    /// consumer (for CompressionModeEnum.Audio) with the transport protocols it serves; the
    /// controller streams the source's audio whatever its video compression.
    /// </summary>
    public abstract class SdkAudioEncoderStreamController : SdkVideoEncoderStreamController
    {
        /// <summary>Audio.</summary>
        protected override CompressionModeEnum StreamedCompressionMode(StreamingConfig streamingConfig)
        {
            return CompressionModeEnum.Audio;
        }

        /// <summary>Audio.</summary>
        protected override PinTypeEnum PinType
        {
            get { return PinTypeEnum.Audio; }
        }
    }
}

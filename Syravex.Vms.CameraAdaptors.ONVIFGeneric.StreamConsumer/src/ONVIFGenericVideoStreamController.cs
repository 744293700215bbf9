/*
 * Registers the generic ONVIF media consumer for three video codecs (H.264, MPEG-4 and MJPEG) over
 * RTP/UDP, in two controller variants that mirror the audio ones. One offers only unicast
 * transports, and the other offers unicast and multicast for each codec. Every codec uses the same
 * consumer type, which tells codecs apart only by the transport string.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.ONVIFGeneric.StreamConsumer
{
    public class ONVIFGenericVideoUnicastOnlyStreamController : SdkVideoEncoderStreamController
    {
        #region Protected Methods

        protected override void Initialize()
        {
            // Each call pairs a compression mode with the transport whose constant maps back to
            // that same mode in ONVIFGenericMediaStreamConsumer.CompressionMode.
            this.AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(ONVIFGenericMediaStreamConsumer), StreamConsumerConstants.OnvifRtspUnicastH264Protocol);
            this.AddMediaStreamConsumer(CompressionModeEnum.MPEG4, typeof(ONVIFGenericMediaStreamConsumer), StreamConsumerConstants.OnvifRtspUnicastMpeg4Protocol);
            this.AddMediaStreamConsumer(CompressionModeEnum.MJPEG, typeof(ONVIFGenericMediaStreamConsumer), StreamConsumerConstants.OnvifRtspUnicastMJpegProtocol);
        }

        #endregion
    }

    public class ONVIFGenericVideoMulticastCapableStreamController : SdkVideoEncoderStreamController
    {
        #region Protected Methods

        protected override void Initialize()
        {
            // For each codec, unicast is listed before multicast, in the same order as in the
            // audio controller.
            this.AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(ONVIFGenericMediaStreamConsumer),
                StreamConsumerConstants.OnvifRtspUnicastH264Protocol, StreamConsumerConstants.OnvifRtspMulticastH264Protocol);
            this.AddMediaStreamConsumer(CompressionModeEnum.MPEG4, typeof(ONVIFGenericMediaStreamConsumer),
                StreamConsumerConstants.OnvifRtspUnicastMpeg4Protocol, StreamConsumerConstants.OnvifRtspMulticastMpeg4Protocol);
            this.AddMediaStreamConsumer(CompressionModeEnum.MJPEG, typeof(ONVIFGenericMediaStreamConsumer),
                StreamConsumerConstants.OnvifRtspUnicastMJpegProtocol, StreamConsumerConstants.OnvifRtspMulticastMJpegProtocol);
        }

        #endregion
    }
}

/*
 * Registers the stream consumer type and protocol constant for each compression mode the
 * controller supports: MJPEG uses the HTTP unicast MJPEG consumer and H264 uses the RTSP unicast
 * H264 consumer.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.CCTVTech.StreamConsumer
{
    public class CCTVTechStreamController : SdkVideoEncoderStreamController
    {
        protected override void Initialize()
        {
            base.AddMediaStreamConsumer(CompressionModeEnum.MJPEG, typeof(CCTVTechMJpegStreamConsumer), CCTVTechConstants.CCTVTechHttpUnicastMJpegProtocol);
            base.AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(CCTVTechH264StreamConsumer), CCTVTechConstants.CCTVTechRtspUnicastH264Protocol);
        }
    }
}

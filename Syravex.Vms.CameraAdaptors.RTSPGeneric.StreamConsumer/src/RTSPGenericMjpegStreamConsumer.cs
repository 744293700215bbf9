/*
 * Binds the generic RTSP consumer to MJPEG with the ZJPG FourCC, and passes the MJPEG multicast
 * protocol string used to recognise a multicast transport.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public class RTSPGenericMjpegStreamConsumer : RTSPGenericStreamConsumer
    {
        public RTSPGenericMjpegStreamConsumer()
            : base(CompressionModeEnum.Mjpeg, FourCcConstants.ZJPG, RTSPGenericStreamProtocols.RTSPGenericMjpegRtspMulticast)
        { }
    }
}

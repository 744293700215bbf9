/*
 * Binds the generic RTSP consumer to H264 with the V264 FourCC, and passes the H264 multicast
 * protocol string used to recognise a multicast transport.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public class RTSPGenericH264StreamConsumer : RTSPGenericStreamConsumer
    {
        public RTSPGenericH264StreamConsumer()
            : base(CompressionModeEnum.H264, FourCcConstants.V264, RTSPGenericStreamProtocols.RTSPGenericH264RtspMulticast)
        {
        }
    }
}

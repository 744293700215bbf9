/*
 * Binds the generic RTSP consumer to MPEG-4 with the VRM4 FourCC, and passes the MPEG-4 multicast
 * protocol string used to recognise a multicast transport.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public class RTSPGenericMpeg4StreamConsumer : RTSPGenericStreamConsumer
    {
        public RTSPGenericMpeg4StreamConsumer()
            : base(CompressionModeEnum.Mpeg4, FourCcConstants.VRM4, RTSPGenericStreamProtocols.RTSPGenericMPEG4RtspMulticast)
        {
        }
    }
}

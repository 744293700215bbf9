/*
 * Registers the three generic RTSP consumer types with the base controller, each under its codec
 * and under both its unicast and multicast protocol strings.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.RTSPGeneric.StreamConsumer
{
    public class RTSPGenericStreamController : SdkVideoEncoderStreamController
    {
        #region implementation of SdkVideoEncoderStreamController

        protected override void Initialize()
        {
            // The same consumer type serves both transports; the consumer tells them apart by
            // comparing the transport with the multicast string it was built with.
            AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(RTSPGenericH264StreamConsumer), 
                RTSPGenericStreamProtocols.RTSPGenericH264RtspUnicast, RTSPGenericStreamProtocols.RTSPGenericH264RtspMulticast);
            AddMediaStreamConsumer(CompressionModeEnum.Mpeg4, typeof(RTSPGenericMpeg4StreamConsumer), 
                RTSPGenericStreamProtocols.RTSPGenericMPEG4RtspUnicast, RTSPGenericStreamProtocols.RTSPGenericMPEG4RtspMulticast);
            AddMediaStreamConsumer(CompressionModeEnum.Mjpeg, typeof(RTSPGenericMjpegStreamConsumer), 
                RTSPGenericStreamProtocols.RTSPGenericMjpegRtspUnicast, RTSPGenericStreamProtocols.RTSPGenericMjpegRtspMulticast);
        }

        #endregion
    }
}

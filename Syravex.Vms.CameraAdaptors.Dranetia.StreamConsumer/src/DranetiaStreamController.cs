/*
 * Maps the MPEG-4 and H.264 compression modes to their Dranetia stream consumer types, and passes
 * each mode the transport protocol constants it is registered with.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;

namespace Syravex.Vms.CameraAdaptors.Dranetia.StreamConsumer
{
    public class DranetiaStreamController : SdkVideoEncoderStreamController
    {
        protected override void Initialize()
        {
            AddMediaStreamConsumer(ServiceSDK.Common.CompressionModeEnum.MPEG4, typeof(DranetiaMpeg4StreamConsumer), DranetiaConstants.DranetiaMpeg4UnicastProtocol);
            // H.264 is given both the unicast and multicast constants, while MPEG-4 above gets
            // only its unicast one.
            AddMediaStreamConsumer(ServiceSDK.Common.CompressionModeEnum.H264, typeof(DranetiaH264StreamConsumer), DranetiaConstants.DranetiaH264UnicastProtocol, DranetiaConstants.DranetiaH264MulticastProtocol);
        }
    }
}

/*
 * Registers the same MPEG-4 and H.264 Dranetia stream consumer types as the other controller, but
 * passes only unicast protocol constants.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;

namespace Syravex.Vms.CameraAdaptors.Dranetia.StreamConsumer
{
    public class DranetiaUnicastOnlyStreamController : SdkVideoEncoderStreamController
    {
        protected override void Initialize()
        {
            AddMediaStreamConsumer(ServiceSDK.Common.CompressionModeEnum.MPEG4, typeof(DranetiaMpeg4StreamConsumer), DranetiaConstants.DranetiaMpeg4UnicastProtocol);
            // Unlike the other controller, this passes no H.264 multicast constant.
            AddMediaStreamConsumer(ServiceSDK.Common.CompressionModeEnum.H264, typeof(DranetiaH264StreamConsumer), DranetiaConstants.DranetiaH264UnicastProtocol);
        }
    }
}

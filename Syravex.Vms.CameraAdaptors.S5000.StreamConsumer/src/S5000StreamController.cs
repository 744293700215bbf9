/*
 * Registers the video stream consumers with the base controller, one consumer type per compression
 * mode. MJpeg registers one protocol entry, while Mpeg4 and H264 each register two entries.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    public class S5000StreamController : SdkVideoEncoderStreamController
    {
        protected override void Initialize()
        {
            AddMediaStreamConsumer(CompressionModeEnum.MJpeg, typeof(S5000MJpegStreamConsumer), StreamConsumerUtils.S5000HttpUnicastMJpegProtocol);
            AddMediaStreamConsumer(CompressionModeEnum.Mpeg4, typeof(S5000Mpeg4StreamConsumer), StreamConsumerUtils.S5000RtspUnicastMpeg4Protocol, StreamConsumerUtils.S5000RtspMulticastMpeg4Protocol);
            AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(S5000H264StreamConsumer), StreamConsumerUtils.S5000RtspUnicastH264Protocol, StreamConsumerUtils.S5000RtspMulticastH264Protocol);
        }		
    }


}

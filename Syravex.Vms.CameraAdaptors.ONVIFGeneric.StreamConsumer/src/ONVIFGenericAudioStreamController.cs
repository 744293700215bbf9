/*
 * Registers the generic ONVIF media consumer as the audio consumer for PCMU over RTP/UDP, in two
 * controller variants: one offers only the unicast transport, and the other offers unicast and
 * multicast.
 */
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.ONVIFGeneric.StreamConsumer
{
    public class ONVIFGenericAudioUnicastOnlyStreamController : SdkAudioEncoderStreamController
    {
        #region Protected Methods

        protected override void Initialize()
        {
            this.AddMediaStreamConsumer(CompressionModeEnum.Audio, typeof(ONVIFGenericMediaStreamConsumer), StreamConsumerConstants.OnvifRtspUnicastPCMUProtocol);

        }

        #endregion
    }

    public class ONVIFGenericAudioMulticastCapableStreamController : SdkAudioEncoderStreamController
    {
        #region Protected Methods

        protected override void Initialize()
        {
            // Each transport string listed here is one that ONVIFGenericMediaStreamConsumer maps
            // back to the Audio mode and to a multicast flag.
            this.AddMediaStreamConsumer(CompressionModeEnum.Audio, typeof(ONVIFGenericMediaStreamConsumer),
                StreamConsumerConstants.OnvifRtspUnicastPCMUProtocol, StreamConsumerConstants.OnvifRtspMulticastPCMUProtocol);

        }

        #endregion
    }
}

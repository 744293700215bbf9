using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;
using Syravex.Vms.ServiceSDK.Common;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
  /// <summary>
  /// A stream controller that handle multiple stream consumers concurrently in a local and/or remote relationship for S5000's audio.
  /// </summary>
  public class S5000AudioStreamController : SdkAudioEncoderStreamController
  {
    #region Protected Methods

    /// <summary>
    /// Registers the PCMU audio stream consumer for the unicast and multicast protocols.
    /// </summary>
    protected override void Initialize()
    {
      // The same consumer type serves both protocols; the unicast and multicast names come from
      // StreamConsumerUtils and must match those strings exactly.
      AddMediaStreamConsumer(CompressionModeEnum.Audio, typeof (S5000PCMUStreamConsumer), StreamConsumerUtils.S5000RtspUnicastPCMUProtocol, StreamConsumerUtils.S5000RtspMulticastPCMUProtocol);
    }

    #endregion
  }
}

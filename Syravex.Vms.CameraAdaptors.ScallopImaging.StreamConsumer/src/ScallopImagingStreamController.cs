/*
 * Registers the H.264 stream consumer with the SDK video-encoder stream controller under its
 * unicast protocol name.
 */
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.CameraAdaptors.StreamConsumer.Common;

namespace Syravex.Vms.CameraAdaptors.ScallopImaging.StreamConsumer
{
    /// <summary>
    /// Scallop Imaging Stream Controller
    /// </summary>
    public class ScallopImagingStreamController : SdkVideoEncoderStreamController
    {
        protected override void Initialize()
        {
            // Maps the H264 compression mode to the consumer type, which is created for the
            // protocol string below.
            AddMediaStreamConsumer(CompressionModeEnum.H264, typeof(ScallopImagingH264StreamConsumer), ScallopImagingStreamProtocols.ScallopImagingH264RtspUnicast);
        }
    }
}

/*
 * Protocol names used to register stream consumers.
 */
namespace Syravex.Vms.CameraAdaptors.ScallopImaging.StreamConsumer
{
    public class ScallopImagingStreamProtocols
    {
        public const string ScallopImagingH264RtspUnicast = @"ScallopImagingH264\rtp\udp\unicast";
    }
}

/*
 * Defines the transport strings that name the codec and the delivery mode for ONVIF RTP over UDP.
 * The controllers register these strings, and the media consumer compares against them exactly to
 * choose the compression mode and the multicast flag.
 */
namespace Syravex.Vms.CameraAdaptors.ONVIFGeneric.StreamConsumer
{
    public sealed class StreamConsumerConstants
    {
        public const string OnvifRtspUnicastMpeg4Protocol = "OnvifMPEG4\\rtp\\udp\\unicast";
        public const string OnvifRtspMulticastMpeg4Protocol = "OnvifMPEG4\\rtp\\udp\\multicast";
        public const string OnvifRtspUnicastMJpegProtocol = "OnvifMJPEG\\rtp\\udp\\unicast";
        public const string OnvifRtspMulticastMJpegProtocol = "OnvifMJPEG\\rtp\\udp\\multicast";
        public const string OnvifRtspUnicastH264Protocol = "OnvifH264\\rtp\\udp\\unicast";
        public const string OnvifRtspMulticastH264Protocol = "OnvifH264\\rtp\\udp\\multicast";
        public const string OnvifRtspUnicastPCMUProtocol = "OnvifPCMU\\rtp\\udp\\unicast";
        public const string OnvifRtspMulticastPCMUProtocol = "OnvifPCMU\\rtp\\udp\\multicast";
    }
}

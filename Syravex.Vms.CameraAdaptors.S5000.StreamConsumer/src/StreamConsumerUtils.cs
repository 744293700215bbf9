namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
    public sealed class StreamConsumerUtils
    {
        /// <summary>
        /// HTTP\TCP Unicast MJPEG Protocol
        /// </summary>
        public static readonly string S5000HttpUnicastMJpegProtocol = "S5000MJPEG\\http\\tcp\\unicast";

        /// <summary>
        /// HTTP\TCP Multicast M-JPEG protocol
        /// </summary>
        public static readonly string S5000HttpMulticastMJpegProtocol = "S5000MJPEG\\http\\tcp\\multicast";

        /// <summary>
        /// RTSP\UDP Unicast Mpeg4 protocol
        /// </summary>
        public static readonly string S5000RtspUnicastMpeg4Protocol = "S5000MPEG4\\rtp\\udp\\unicast";

        /// <summary>
        /// RTSP\UDP Multicast Mpeg4 Protocol
        /// </summary>
        public static readonly string S5000RtspMulticastMpeg4Protocol = "S5000MPEG4\\rtp\\udp\\multicast";

        /// <summary>
        /// RTSP\UDP Unicast H264 protocol
        /// </summary>
        public static readonly string S5000RtspUnicastH264Protocol = "S5000H264\\rtp\\udp\\unicast";

        /// <summary>
        /// RTSP\UDP Multicast H264 Protocol
        /// </summary>
        public static readonly string S5000RtspMulticastH264Protocol = "S5000H264\\rtp\\udp\\multicast";

        /// <summary>
        /// RTSP\UDP Unicast PCMU protocol
        /// </summary>
        public static readonly string S5000RtspUnicastPCMUProtocol = "S5000ULAW\\rtp\\udp\\unicast";

        /// <summary>
        /// RTSP\UDP Multicast PCMU Protocol
        /// </summary>
        public static readonly string S5000RtspMulticastPCMUProtocol = "S5000ULAW\\rtp\\udp\\multicast";
    }
}

/*
 * Holds the protocol names of the Bosch stream consumer host profiles as static strings, each made
 * of backslash-separated parts for codec, transport, network protocol and cast mode.
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer 
{
    public class StreamConsumerUtils
    {

        /// <summary>
        /// consumer host profile names
        /// </summary>
        public static readonly string BoschHttpUnicastMJpegProtocol = "BOSCHMJPEG\\http\\tcp\\unicast";

        /// <summary>
        ///  RTP protocols
        /// </summary>
        public static readonly string BoschRtspUnicastH263Protocol = "BOSCHH263\\rtp\\udp\\unicast";
        public static readonly string BoschRtspMulticastH263Protocol = "BOSCHH263\\rtp\\udp\\multicast";

        /// <summary>
        /// The H.264 names differ from the H.263 names only in their first part.
        /// </summary>
        public static readonly string BoschRtspUnicastH264Protocol = "BOSCHH264\\rtp\\udp\\unicast";
        public static readonly string BoschRtspMulticastH264Protocol = "BOSCHH264\\rtp\\udp\\multicast";

    }
}

/*
 * Transport protocols as single-bit values that can be combined into one int mask; zero marks an
 * unknown protocol.
 */
namespace Syravex.MediaCore.RTSPMediaSourceLib
{
    public enum RtspTransportProtocols : int
    {
        UnknownProtocol = 0,
        RTP_UDP_UNICAST = (1 << 0),
        RTP_UDP_MULTICAST = (1 << 1),
        RTP_TCP = (1 << 2),
        VSIP_UDP = (1 << 3),
        RTP_UDP = (1 << 4),
    }
}

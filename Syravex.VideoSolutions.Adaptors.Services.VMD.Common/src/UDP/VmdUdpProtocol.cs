/*
 * Declares the UDP messaging types: a callback for each received AppCommand, a protocol enum, and
 * the system commands exchanged with units.
 */
using System.Net.Sockets;

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common.UDP
{
    public delegate void CommandReceived(AppCommand cmd);

    public enum Protocol
    {
        Unknown = -1,
        /// <summary>
        /// 17 is the IP protocol number for UDP, the same as ProtocolType.Udp in
        /// System.Net.Sockets.
        /// </summary>
        Udp = 17,
    }
}

namespace Syravex.VideoSolutions.Adaptors.Services.VMD.Common
{
    /// <summary>
    /// Members take values from 0 upward by declaration order, so inserting one shifts every later
    /// value.
    /// </summary>
    public enum SystemCommandEnumUDP
    {
        PingClients,
        VmdCredentials,
        VmdCredentialsAck,
        ResetVmd,
        RebootVmd,
        VmdConfig,
        ConfigAck,
        VmdBoot,
        RemoveOwnership,
        BroadcastForceUpdate,
        ForceUpdate,
        ConfigCallAck,
        RemoveDumpFile,
        UdpDiscover
    }
}

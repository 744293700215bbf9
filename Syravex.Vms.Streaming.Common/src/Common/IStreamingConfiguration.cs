/*
 * Exposes a stream's transmission mode, its multicast address and an array of multicast ports.
 */
#region Using directives

using System.Net;

#endregion

namespace Syravex.Vms.Streaming.Common
{
    public interface IStreamingConfiguration
    {
        ETransmissionMode TransmissionMode { get; }
        IPAddress MuticastAddress { get; }
        int[] MulticastPort { get; }
    }
}

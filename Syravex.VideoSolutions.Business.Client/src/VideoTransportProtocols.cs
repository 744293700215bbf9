/*
 * Bit flags for transport protocols: UdpUnicast 1, UdpMulticast 2 and Tcp 4 combine, so All equals
 * 7 and None is 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Syravex.VideoSolutions.Business.Client
{
    [ComVisible(true)]
    [Guid("71480773-FF8D-43DA-AF01-CEA0CA4E8CEE")]
    [Flags]
    public enum VideoTransportProtocols
	{
        None,
        UdpUnicast = 1,
        UdpMulticast = 2,
        Tcp = 4,
        All = UdpUnicast | UdpMulticast | Tcp
	}

}

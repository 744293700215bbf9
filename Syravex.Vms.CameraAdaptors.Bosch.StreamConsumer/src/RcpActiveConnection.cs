namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

    /// <summary>
    /// One entry of the device's active connection list (RCP ActiveConnectionList, read as an
    /// octet payload): entries follow each other, each the remote address (4 bytes), the session
    /// id (4), the local coder (2) and the connection's flags (2), in network order.
    /// </summary>
    public class RcpActiveConnection
    {
        private const int EntrySize = 12;

        /// <summary>The connection's flags.</summary>
        [Flags]
        public enum ActiveConnectionFlags : ushort
        {
            none = 0,
            using_multicast = 0x0001,
        }

        /// <summary>The address of the connection's other end.</summary>
        public IPAddress m_remoteAddress;

        /// <summary>The connection's session id.</summary>
        public uint m_sessionId;

        /// <summary>The device's coder the connection uses.</summary>
        public int m_localCoder;

        /// <summary>The connection's flags.</summary>
        public ActiveConnectionFlags m_flags;

        /// <summary>The device's active connections; an empty list when it gives none.</summary>
        public static List<RcpActiveConnection> GetActiveConnection(HttpCommunicationHelper helper)
        {
            var connections = new List<RcpActiveConnection>();
            RcpResponse response;
            if (!new RcpHttpWrapper(helper).SendRequest(new RcpRequest(RcpOpCodes.ActiveConnectionList, RcpDirection.READ, RcpType.P_OCTET, 1), out response))
                return connections;

            RcpPayload payload = response.Output;
            payload.Reset();
            var address = new byte[4];
            while (payload.Size >= (connections.Count + 1) * EntrySize)
            {
                payload.ReadByteArrayAdv(address, 4);
                connections.Add(new RcpActiveConnection
                {
                    m_remoteAddress = new IPAddress((byte[])address.Clone()),
                    m_sessionId = payload.ReadUIntAdv(),
                    m_localCoder = payload.ReadUShortAdv(),
                    m_flags = (ActiveConnectionFlags)payload.ReadUShortAdv(),
                });
            }
            return connections;
        }
    }
}

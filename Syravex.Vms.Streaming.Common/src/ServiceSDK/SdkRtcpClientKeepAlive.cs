namespace Syravex.Vms.ServiceSDK.Common
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using Syravex.Vms.ServiceSDK.Common.Loggers;

    /// <summary>
    /// Keeps a device's RTP session alive with RTCP (RFC 3550): from the client's RTCP port it
    /// sends the device's RTCP port a receiver report with the client's name (SDES CNAME) as
    /// feedback, and a goodbye (BYE) when it closes. For multicast both ports are the group's RTCP
    /// port.
    /// </summary>
    public class SdkRtcpClientKeepAlive
    {
        private const byte ReceiverReport = 201, SourceDescription = 202, Goodbye = 203;
        private readonly IAdaptorLogger m_logger;
        private readonly string m_adaptorName;
        private readonly string m_deviceIpAddress;
        private readonly uint m_ssrc;
        private UdpClient m_socket;
        private IPEndPoint m_server;

        /// <summary>A keep-alive toward the device at that address.</summary>
        public SdkRtcpClientKeepAlive(IAdaptorLogger logger, string adaptorName, string deviceIpAddress)
        {
            m_logger = logger;
            m_adaptorName = adaptorName;
            m_deviceIpAddress = deviceIpAddress;
            m_ssrc = (uint)new Random().Next();
        }

        /// <summary>
        /// Binds the client's RTCP port and aims at the device's (for multicast: the group's); false
        /// when the port cannot be bound.
        /// </summary>
        public bool CreateBindAndConnect(int serverRtcpPort, int clientRtcpPort, bool isMulticast, string multicastIpAddress)
        {
            try
            {
                var socket = new UdpClient();
                socket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                socket.Client.Bind(new IPEndPoint(IPAddress.Any, clientRtcpPort));
                m_server = new IPEndPoint(IPAddress.Parse(isMulticast ? multicastIpAddress : m_deviceIpAddress), serverRtcpPort);
                m_socket = socket;
                return true;
            }
            catch (SocketException e)
            {
                m_logger.LogError(m_adaptorName, () => string.Format("[{0}] RTCP port {1}: {2}", m_deviceIpAddress, clientRtcpPort, e.Message));
                return false;
            }
        }

        /// <summary>Sends the receiver report (about the stream of that SSRC) with the client's name.</summary>
        public void KeepAliveByRtcpFeedback(uint streamSsrc)
        {
            if (m_socket == null) return;
            byte[] report = Packet(ReceiverReport, 1, Int(m_ssrc), Int(streamSsrc), new byte[20]);
            byte[] cname = Encoding.ASCII.GetBytes(Dns.GetHostName());
            var item = new byte[(2 + cname.Length + 1 + 3) / 4 * 4];
            item[0] = 1;
            item[1] = (byte)cname.Length;
            Buffer.BlockCopy(cname, 0, item, 2, cname.Length);
            byte[] description = Packet(SourceDescription, 1, Int(m_ssrc), item);
            Send(Join(report, description));
        }

        /// <summary>Says goodbye for the stream of that SSRC and closes the port.</summary>
        public void Close(uint streamSsrc)
        {
            if (m_socket == null) return;
            try
            {
                Send(Packet(Goodbye, 2, Int(m_ssrc), Int(streamSsrc)));
            }
            finally
            {
                m_socket.Close();
                m_socket = null;
            }
        }

        private void Send(byte[] packet)
        {
            m_socket.Send(packet, packet.Length, m_server);
        }

        private static byte[] Packet(byte type, int count, params byte[][] parts)
        {
            byte[] body = Join(parts);
            var packet = new byte[4 + body.Length];
            packet[0] = (byte)(0x80 | count);
            packet[1] = type;
            int words = packet.Length / 4 - 1;
            packet[2] = (byte)(words >> 8);
            packet[3] = (byte)words;
            Buffer.BlockCopy(body, 0, packet, 4, body.Length);
            return packet;
        }

        private static byte[] Int(uint value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        private static byte[] Join(params byte[][] parts)
        {
            int length = 0;
            foreach (byte[] part in parts) length += part.Length;
            var joined = new byte[length];
            int offset = 0;
            foreach (byte[] part in parts)
            {
                Buffer.BlockCopy(part, 0, joined, offset, part.Length);
                offset += part.Length;
            }
            return joined;
        }
    }
}

using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Helpers.Networking
{
    /// <summary>
    /// The datagram ping of the services: a request "PING|token|nonce" is answered with
    /// "PONG|token|nonce" by a <see cref="CustomPingListener"/> that knows the token. Being UDP,
    /// it may share the port number of a TCP endpoint, so a service is pinged at its own port.
    /// </summary>
    public static class CustomPingSender
    {
        internal const string RequestPrefix = "PING|";
        internal const string ResponsePrefix = "PONG|";

        /// <summary>
        /// Pings <paramref name="host"/>:<paramref name="port"/> up to <paramref name="tries"/>
        /// times; true as soon as a reply carrying the token and this request's nonce arrives
        /// within <paramref name="receiveTimeout"/> ms of a request. Other replies are ignored.
        /// </summary>
        public static bool Send(string pingToken, string host, int port, int sendTimeout, int receiveTimeout, int tries)
        {
            if (pingToken == null) throw new ArgumentNullException("pingToken");
            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
            {
                IPAddress[] addresses = Dns.GetHostAddresses(host);
                address = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork);
                if (address == null) return false;
            }
            IPEndPoint destination = new IPEndPoint(address, port);

            for (int attempt = 0; attempt < tries; attempt++)
            {
                using (Socket socket = new Socket(address.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.SendTimeout = sendTimeout;
                    string nonce = Guid.NewGuid().ToString("N");
                    string expected = ResponsePrefix + pingToken + "|" + nonce;
                    try
                    {
                        socket.SendTo(Encoding.UTF8.GetBytes(RequestPrefix + pingToken + "|" + nonce), destination);
                        if (WaitForReply(socket, expected, receiveTimeout)) return true;
                    }
                    catch (SocketException)
                    {
                        // unreachable host or port: this try failed
                    }
                }
            }
            return false;
        }

        private static bool WaitForReply(Socket socket, string expected, int receiveTimeout)
        {
            byte[] buffer = new byte[1024];
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(receiveTimeout);
            while (true)
            {
                int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                if (left <= 0 || !socket.Poll(left * 1000, SelectMode.SelectRead)) return false;
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int read;
                try
                {
                    read = socket.ReceiveFrom(buffer, ref from);
                }
                catch (SocketException)
                {
                    return false;
                }
                if (Encoding.UTF8.GetString(buffer, 0, read) == expected) return true;
            }
        }
    }

    /// <summary>The ping of the site's agents: a <see cref="CustomPingSender"/> with the agents' token.</summary>
    public static class NextivaPingSender
    {
        /// <summary>The token the agents' ping listeners answer.</summary>
        public const string PingToken = "###agent_service_ping###";

        /// <summary>Pings an agent at <paramref name="host"/>:<paramref name="port"/>; true when it answers.</summary>
        public static bool Send(string host, int port, int receiveTimeout, int sendTimeout, int tries)
        {
            return CustomPingSender.Send(PingToken, host, port, sendTimeout, receiveTimeout, tries);
        }
    }

    /// <summary>
    /// Answers the <see cref="CustomPingSender"/> requests carrying its token, on a UDP endpoint,
    /// from a background thread between <see cref="StartListening"/> and <see cref="StopListening"/>.
    /// </summary>
    public class CustomPingListener
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(CustomPingListener));

        private readonly string m_pingToken;
        private readonly IPEndPoint m_endpoint;
        private readonly int m_sendTimeout;
        private readonly int m_receiveTimeout;
        private Socket m_socket;
        private Thread m_thread;
        private volatile bool m_listening;

        /// <summary>A listener for <paramref name="pingToken"/> on <paramref name="endpoint"/>.</summary>
        public CustomPingListener(string pingToken, IPEndPoint endpoint, int sendTimeout, int receiveTimeout)
        {
            if (pingToken == null) throw new ArgumentNullException("pingToken");
            if (endpoint == null) throw new ArgumentNullException("endpoint");
            m_pingToken = pingToken;
            m_endpoint = endpoint;
            m_sendTimeout = sendTimeout;
            m_receiveTimeout = receiveTimeout;
        }

        /// <summary>Binds the endpoint and starts answering.</summary>
        public void StartListening()
        {
            if (m_listening) return;
            m_socket = new Socket(m_endpoint.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            m_socket.SendTimeout = m_sendTimeout;
            m_socket.ReceiveTimeout = m_receiveTimeout;
            m_socket.Bind(m_endpoint);
            m_listening = true;
            m_thread = new Thread(Listen) { IsBackground = true, Name = "CustomPingListener " + m_endpoint };
            m_thread.Start();
        }

        /// <summary>Stops answering and frees the endpoint.</summary>
        public void StopListening()
        {
            if (!m_listening) return;
            m_listening = false;
            m_socket.Close();
            m_thread.Join(m_receiveTimeout + 1000);
            m_socket = null;
        }

        /// <summary>Sends <paramref name="responseToken"/> to the requester.</summary>
        protected virtual void SendPingResponse(string responseToken, EndPoint destinationEP)
        {
            Socket socket = m_socket;
            if (socket == null) return;
            socket.SendTo(Encoding.UTF8.GetBytes(responseToken), destinationEP);
        }

        private void Listen()
        {
            byte[] buffer = new byte[1024];
            string prefix = CustomPingSender.RequestPrefix + m_pingToken + "|";
            while (m_listening)
            {
                try
                {
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    int read = m_socket.ReceiveFrom(buffer, ref from);
                    string request = Encoding.UTF8.GetString(buffer, 0, read);
                    if (!request.StartsWith(prefix, StringComparison.Ordinal)) continue;
                    string nonce = request.Substring(prefix.Length);
                    SendPingResponse(CustomPingSender.ResponsePrefix + m_pingToken + "|" + nonce, from);
                }
                catch (SocketException e)
                {
                    if (e.SocketErrorCode == SocketError.TimedOut || e.SocketErrorCode == SocketError.ConnectionReset) continue;
                    if (m_listening) s_logger.SystemLogger.Warn("CustomPingListener: " + e.Message);
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }
    }
}

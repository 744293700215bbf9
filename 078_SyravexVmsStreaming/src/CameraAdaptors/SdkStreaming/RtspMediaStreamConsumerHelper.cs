namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    /// Base of an adaptor's RTSP stream consumer: it asks the device for the stream over RTSP
    /// (DESCRIBE, SETUP, PLAY, TEARDOWN, with OPTIONS as keep-alive), receives the RTP packets
    /// over UDP and delivers each whole frame through FrameReceived. The adaptor gives the RTSP
    /// resource, the transmission mode and the RTP payload types it accepts.
    /// </summary>
    public abstract class RtspMediaStreamConsumerHelper : MediaStreamConsumerHelper
    {
        private const int DefaultRtspPort = 554;
        private static readonly TimeSpan KeepAliveInterval = TimeSpan.FromSeconds(30);

        private readonly List<int> m_supportedRtpPayloadTypes = new List<int>();
        private readonly object m_rtspLock = new object();
        private TcpClient m_rtsp;
        private StreamReader m_rtspReader;
        private Stream m_rtspStream;
        private int m_cseq;
        private string m_session;
        private Uri m_controlUri;
        private UdpClient m_rtp;
        private Thread m_receiveThread;
        private Timer m_keepAliveTimer;
        private volatile bool m_receiving;

        private MemoryStream m_frame = new MemoryStream();
        private bool m_frameIsKey;
        private uint? m_frameTimestamp;

        /// <summary>Whether the RTSP session is kept alive (OPTIONS every 30 s) while streaming.</summary>
        public virtual bool KeepAliveTimerEnabled
        {
            get { return true; }
        }

        /// <summary>Whether the stream is multicast, as set by SetMediaParameters.</summary>
        public bool IsTransportMulticast { get; private set; }

        /// <summary>The RTP payload types accepted; empty accepts every type.</summary>
        protected List<int> SupportedRtpPayloadTypes
        {
            get { return m_supportedRtpPayloadTypes; }
        }

        /// <summary>
        /// rtsp://device, the device's RTSP root on the default RTSP port (554); an adaptor whose
        /// device serves RTSP elsewhere adds ":port" itself (NextivaStreamConsumer.Port is the
        /// device's HTTP port).
        /// </summary>
        protected Uri BaseRtspResourceUri
        {
            get { return new Uri("rtsp://" + NextivaStreamConsumer.IpAddress); }
        }

        /// <summary>The RTSP resource of the stream.</summary>
        protected abstract Uri RtspResourceUri { get; }

        /// <summary>Sets up the adaptor's media parameters; false when they cannot be set.</summary>
        protected abstract bool SetMediaParameters(out bool isMulticast);

        /// <summary>Fills SupportedRtpPayloadTypes.</summary>
        protected abstract void ProvideSupportedRtpPayloadTypes();

        /// <summary>
        /// Asks the device for the stream (DESCRIBE, SETUP, PLAY) and starts receiving it; false
        /// when the media parameters cannot be set or the device refuses.
        /// </summary>
        public override bool StartRequestMedia()
        {
            bool isMulticast;
            if (!SetMediaParameters(out isMulticast))
            {
                return false;
            }

            IsTransportMulticast = isMulticast;
            m_supportedRtpPayloadTypes.Clear();
            ProvideSupportedRtpPayloadTypes();

            try
            {
                lock (m_rtspLock)
                {
                    Uri resource = RtspResourceUri;
                    m_rtsp = new TcpClient(resource.Host, resource.Port > 0 ? resource.Port : DefaultRtspPort);
                    m_rtspStream = m_rtsp.GetStream();
                    m_rtspReader = new StreamReader(m_rtspStream, Encoding.ASCII);

                    Dictionary<string, string> headers;
                    string sdp;
                    if (Request("DESCRIBE", resource, "Accept: application/sdp\r\n", out headers, out sdp) != 200)
                    {
                        return false;
                    }

                    string contentBase;
                    Uri baseUri = headers.TryGetValue("content-base", out contentBase) ? new Uri(contentBase) : resource;
                    m_controlUri = ControlUri(baseUri, sdp);

                    m_rtp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
                    int clientPort = ((IPEndPoint)m_rtp.Client.LocalEndPoint).Port;
                    string transport = isMulticast
                        ? "Transport: RTP/AVP;multicast\r\n"
                        : string.Format(CultureInfo.InvariantCulture, "Transport: RTP/AVP;unicast;client_port={0}-{1}\r\n", clientPort, clientPort + 1);
                    string body;
                    if (Request("SETUP", m_controlUri, transport, out headers, out body) != 200)
                    {
                        return false;
                    }

                    string session;
                    m_session = headers.TryGetValue("session", out session) ? session.Split(';')[0].Trim() : null;
                    if (isMulticast)
                    {
                        JoinMulticast(headers);
                    }

                    m_receiving = true;
                    m_receiveThread = new Thread(Receive) { IsBackground = true, Name = AdaptorName + " RTP" };
                    m_receiveThread.Start();

                    if (Request("PLAY", resource, "Range: npt=0.000-\r\n", out headers, out body) != 200)
                    {
                        CloseMedia();
                        return false;
                    }
                }

                if (KeepAliveTimerEnabled)
                {
                    m_keepAliveTimer = new Timer(KeepAlive, null, KeepAliveInterval, KeepAliveInterval);
                }

                return true;
            }
            catch (Exception e)
            {
                if (e is SocketException || e is IOException)
                {
                    CloseMedia();
                    return false;
                }

                throw;
            }
        }

        /// <summary>
        /// Stops receiving and ends the device's RTSP session (TEARDOWN).
        /// </summary>
        public override void StopRequestMedia()
        {
            lock (m_rtspLock)
            {
                if (m_rtsp != null && m_session != null)
                {
                    try
                    {
                        Dictionary<string, string> headers;
                        string body;
                        Request("TEARDOWN", RtspResourceUri, "", out headers, out body);
                    }
                    catch (IOException)
                    {
                    }
                    catch (SocketException)
                    {
                    }
                }

                CloseMedia();
            }
        }

        private void CloseMedia()
        {
            m_receiving = false;
            if (m_keepAliveTimer != null) { m_keepAliveTimer.Dispose(); m_keepAliveTimer = null; }
            if (m_rtp != null) { m_rtp.Close(); m_rtp = null; }
            if (m_rtsp != null) { m_rtsp.Close(); m_rtsp = null; }
            m_session = null;
        }

        private void KeepAlive(object state)
        {
            lock (m_rtspLock)
            {
                if (m_rtsp == null) return;
                try
                {
                    Dictionary<string, string> headers;
                    string body;
                    Request("OPTIONS", RtspResourceUri, "", out headers, out body);
                }
                catch (IOException)
                {
                }
                catch (SocketException)
                {
                }
            }
        }

        private int Request(string method, Uri uri, string extraHeaders, out Dictionary<string, string> headers, out string body)
        {
            var request = new StringBuilder();
            request.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} RTSP/1.0\r\nCSeq: {2}\r\n", method, uri.AbsoluteUri, ++m_cseq);
            if (!string.IsNullOrEmpty(NextivaStreamConsumer.UserName))
            {
                string credentials = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(NextivaStreamConsumer.UserName + ":" + NextivaStreamConsumer.Password));
                request.Append("Authorization: Basic ").Append(credentials).Append("\r\n");
            }
            if (m_session != null)
            {
                request.Append("Session: ").Append(m_session).Append("\r\n");
            }
            request.Append(extraHeaders).Append("\r\n");
            byte[] bytes = Encoding.ASCII.GetBytes(request.ToString());
            m_rtspStream.Write(bytes, 0, bytes.Length);

            string status = m_rtspReader.ReadLine();
            if (status == null)
            {
                throw new IOException("The device closed the RTSP connection.");
            }

            headers = new Dictionary<string, string>();
            string line;
            while (!string.IsNullOrEmpty(line = m_rtspReader.ReadLine()))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    headers[line.Substring(0, colon).Trim().ToLowerInvariant()] = line.Substring(colon + 1).Trim();
                }
            }

            string length;
            int contentLength = headers.TryGetValue("content-length", out length) ? int.Parse(length, CultureInfo.InvariantCulture) : 0;
            var content = new char[contentLength];
            int read = 0;
            while (read < contentLength)
            {
                int n = m_rtspReader.Read(content, read, contentLength - read);
                if (n <= 0) break;
                read += n;
            }
            body = new string(content, 0, read);

            string[] parts = status.Split(' ');
            return parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// The control URI of the first video medium in the SDP (the first medium when none is
        /// video), relative to the base URI.
        /// </summary>
        private static Uri ControlUri(Uri baseUri, string sdp)
        {
            string control = null;
            bool inMedia = false, chosen = false;
            foreach (string raw in sdp.Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("m=", StringComparison.Ordinal))
                {
                    if (chosen) break;
                    inMedia = true;
                    chosen = line.StartsWith("m=video", StringComparison.Ordinal);
                    control = null;
                }
                else if (inMedia && line.StartsWith("a=control:", StringComparison.Ordinal))
                {
                    control = line.Substring("a=control:".Length);
                    if (chosen) break;
                }
            }

            if (string.IsNullOrEmpty(control) || control == "*")
            {
                return baseUri;
            }
            if (control.StartsWith("rtsp://", StringComparison.OrdinalIgnoreCase))
            {
                return new Uri(control);
            }
            string root = baseUri.AbsoluteUri.EndsWith("/", StringComparison.Ordinal) ? baseUri.AbsoluteUri : baseUri.AbsoluteUri + "/";
            return new Uri(root + control);
        }

        private void JoinMulticast(Dictionary<string, string> headers)
        {
            string transport;
            if (!headers.TryGetValue("transport", out transport)) return;
            IPAddress group = null;
            int port = 0;
            foreach (string part in transport.Split(';'))
            {
                if (part.StartsWith("destination=", StringComparison.OrdinalIgnoreCase)) group = IPAddress.Parse(part.Substring(12));
                else if (part.StartsWith("port=", StringComparison.OrdinalIgnoreCase)) port = int.Parse(part.Substring(5).Split('-')[0], CultureInfo.InvariantCulture);
            }
            if (group == null || port == 0) return;
            m_rtp.Close();
            m_rtp = new UdpClient();
            m_rtp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            m_rtp.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            // Joined on the interface that reaches the device, where its multicast arrives.
            m_rtp.JoinMulticastGroup(group, ((IPEndPoint)m_rtsp.Client.LocalEndPoint).Address);
        }

        private void Receive()
        {
            UdpClient rtp = m_rtp;
            var from = new IPEndPoint(IPAddress.Any, 0);
            while (m_receiving)
            {
                byte[] packet;
                try
                {
                    packet = rtp.Receive(ref from);
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                OnRtpPacket(packet);
            }
        }

        private void OnRtpPacket(byte[] packet)
        {
            if (packet.Length < 12 || (packet[0] >> 6) != 2) return;
            int offset = 12 + 4 * (packet[0] & 0x0F);
            if ((packet[0] & 0x10) != 0 && packet.Length >= offset + 4)
            {
                offset += 4 + 4 * ((packet[offset + 2] << 8) | packet[offset + 3]);
            }
            int end = packet.Length;
            if ((packet[0] & 0x20) != 0) end -= packet[end - 1];
            if (offset >= end) return;

            bool marker = (packet[1] & 0x80) != 0;
            int payloadType = packet[1] & 0x7F;
            if (m_supportedRtpPayloadTypes.Count > 0 && !m_supportedRtpPayloadTypes.Contains(payloadType)) return;
            uint timestamp = (uint)((packet[4] << 24) | (packet[5] << 16) | (packet[6] << 8) | packet[7]);

            if (m_frameTimestamp.HasValue && m_frameTimestamp.Value != timestamp)
            {
                DeliverFrame();
            }
            m_frameTimestamp = timestamp;

            if (CompressionMode == CompressionModeEnum.H264) AppendH264(packet, offset, end);
            else m_frame.Write(packet, offset, end - offset);

            if (marker)
            {
                DeliverFrame();
            }
        }

        private static readonly byte[] StartCode = { 0, 0, 0, 1 };

        private void AppendH264(byte[] p, int offset, int end)
        {
            int nalType = p[offset] & 0x1F;
            if (nalType >= 1 && nalType <= 23)
            {
                AppendNal(p, offset, end - offset, nalType);
            }
            else if (nalType == 24)
            {
                for (int i = offset + 1; i + 2 <= end;)
                {
                    int size = (p[i] << 8) | p[i + 1];
                    i += 2;
                    if (size == 0 || i + size > end) break;
                    AppendNal(p, i, size, p[i] & 0x1F);
                    i += size;
                }
            }
            else if (nalType == 28 && end - offset > 2)
            {
                byte fu = p[offset + 1];
                int type = fu & 0x1F;
                if ((fu & 0x80) != 0)
                {
                    m_frame.Write(StartCode, 0, 4);
                    m_frame.WriteByte((byte)((p[offset] & 0xE0) | type));
                    m_frameIsKey |= type == 5 || type == 7;
                }
                m_frame.Write(p, offset + 2, end - offset - 2);
            }
        }

        private void AppendNal(byte[] p, int offset, int count, int nalType)
        {
            m_frame.Write(StartCode, 0, 4);
            m_frame.Write(p, offset, count);
            m_frameIsKey |= nalType == 5 || nalType == 7;
        }

        private void DeliverFrame()
        {
            m_frameTimestamp = null;
            if (m_frame.Length == 0) return;
            byte[] data = m_frame.ToArray();
            m_frame = new MemoryStream();

            EFrameType type;
            if (CompressionMode == CompressionModeEnum.H264) type = m_frameIsKey ? EFrameType.IFrame : EFrameType.PFrame;
            else if (CompressionMode == CompressionModeEnum.Mjpeg) type = EFrameType.IFrame;
            else type = Mpeg4FrameType(data);
            m_frameIsKey = false;

            DeliverFrame(data, type);
        }

        /// <summary>The coding type of the first MPEG-4 VOP (start code 00 00 01 B6).</summary>
        private static EFrameType Mpeg4FrameType(byte[] data)
        {
            for (int i = 0; i + 4 < data.Length; i++)
            {
                if (data[i] == 0 && data[i + 1] == 0 && data[i + 2] == 1 && data[i + 3] == 0xB6)
                {
                    switch (data[i + 4] >> 6)
                    {
                        case 0: return EFrameType.IFrame;
                        case 1: return EFrameType.PFrame;
                        case 2: return EFrameType.BFrame;
                        default: return EFrameType.Unknown;
                    }
                }
            }
            return EFrameType.Unknown;
        }
    }
}

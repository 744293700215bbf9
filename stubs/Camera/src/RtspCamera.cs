// Stand-in for a camera (a device, not rebuilt): a tiny RTSP server on 127.0.0.1 that answers
// OPTIONS, DESCRIBE, SETUP (unicast UDP, or multicast to its group on this machine), PLAY and
// TEARDOWN for one path and, on PLAY, sends H.264 frames as RTP packets (a key frame of SPS, PPS
// and an IDR slice split into FU-A fragments, then small P slices) to the client's port or to the
// multicast group, until the frames are sent or TEARDOWN ends the stream. Written only as far as
// the adaptors' stream consumers need to run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CameraStandIn
{
    /// <summary>
    /// A camera on 127.0.0.1 serving one H.264 stream at rtsp://127.0.0.1:Port/Path.
    /// </summary>
    public sealed class RtspCamera : IDisposable
    {
        private const int MaxPayload = 1000;
        private readonly TcpListener m_listener;
        private readonly Thread m_thread;
        private readonly List<string> m_requests = new List<string>();
        private volatile bool m_stopped;
        private int m_activeStreams;

        /// <summary>Starts a camera on a free port of 127.0.0.1 serving the given path, which sends frameCount frames on PLAY.</summary>
        public RtspCamera(string path, int frameCount) : this(path, frameCount, 0)
        {
        }

        /// <summary>As above, on the given port (0 for a free one).</summary>
        public RtspCamera(string path, int frameCount, int port)
        {
            Path = path.TrimStart('/');
            FrameCount = frameCount;
            MulticastGroup = IPAddress.Parse("239.255.42.1");
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true, Name = "RtspCamera" };
            m_thread.Start();
        }

        /// <summary>The RTSP port.</summary>
        public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        /// <summary>The stream's path.</summary>
        public string Path { get; private set; }

        /// <summary>How many frames a PLAY sends.</summary>
        public int FrameCount { get; private set; }

        /// <summary>The request lines received ("METHOD uri"), in order.</summary>
        public string[] Requests { get { lock (m_requests) return m_requests.ToArray(); } }

        /// <summary>The group a multicast stream is sent to, when the client names none.</summary>
        public IPAddress MulticastGroup { get; set; }

        /// <summary>The streams being sent now (PLAYed, not yet ended by TEARDOWN or their last frame).</summary>
        public int ActiveStreams { get { return Thread.VolatileRead(ref m_activeStreams); } }

        /// <summary>The size of the IDR slice of the key frame (sent in FU-A fragments).</summary>
        public const int IdrSize = 2500;

        public void Dispose()
        {
            m_stopped = true;
            m_listener.Stop();
        }

        private void Serve()
        {
            while (!m_stopped)
            {
                TcpClient client;
                try { client = m_listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                var t = new Thread(() => Session(client)) { IsBackground = true };
                t.Start();
            }
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            {
                int clientPort = 0;
                IPAddress group = null;
                var playing = new bool[1];
                IPAddress local = ((IPEndPoint)client.Client.LocalEndPoint).Address;
                // Requests never have their Session header checked here, so PLAY and TEARDOWN act
                // on this connection's own SETUP whatever session they name; an RTSP server checks
                // the Session header against the sessions it knows.
                string session = new Random().Next(100000, 999999).ToString(CultureInfo.InvariantCulture);
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length == 0) continue;
                        string[] request = line.Split(' ');
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        string h;
                        while (!string.IsNullOrEmpty(h = reader.ReadLine()))
                        {
                            int colon = h.IndexOf(':');
                            if (colon > 0) headers[h.Substring(0, colon).Trim()] = h.Substring(colon + 1).Trim();
                        }
                        lock (m_requests) m_requests.Add(request[0] + " " + request[1]);
                        string cseq = headers.ContainsKey("CSeq") ? headers["CSeq"] : "0";
                        bool known = new Uri(request[1]).AbsolutePath.TrimStart('/').StartsWith(Path, StringComparison.Ordinal);

                        string reply;
                        switch (known ? request[0] : "")
                        {
                            case "OPTIONS":
                                reply = Reply(cseq, "Public: OPTIONS, DESCRIBE, SETUP, PLAY, TEARDOWN\r\n", null);
                                break;
                            case "DESCRIBE":
                                // The SDP here carries no sprop-parameter-sets, so the client gets
                                // SPS and PPS only in-band, in the RTP packets of frame 0.
                                string sdp = "v=0\r\no=- 0 0 IN IP4 127.0.0.1\r\ns=camera\r\nt=0 0\r\n" +
                                             "m=video 0 RTP/AVP 96\r\na=rtpmap:96 H264/90000\r\na=control:track1\r\n";
                                reply = Reply(cseq, "Content-Type: application/sdp\r\nContent-Base: " + request[1].TrimEnd('/') + "/\r\n", sdp);
                                break;
                            case "SETUP":
                                string transport = headers.ContainsKey("Transport") ? headers["Transport"] : "";
                                if (transport.IndexOf("multicast", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    // The client's destination and port when it names them, else the camera's group and a free port.
                                    string destination = Field(transport, "destination="), ports = Field(transport, "port=");
                                    group = destination != null ? IPAddress.Parse(destination) : MulticastGroup;
                                    clientPort = ports != null ? int.Parse(ports.Split('-')[0], CultureInfo.InvariantCulture) : FreeUdpPort();
                                    // The reply names an RTCP port (clientPort + 1), but nothing
                                    // is ever sent or received on it, whereas an RTP sender sends
                                    // RTCP sender reports.
                                    reply = Reply(cseq, "Session: " + session + ";timeout=60\r\nTransport: RTP/AVP;multicast;destination=" + group +
                                                        ";port=" + clientPort + "-" + (clientPort + 1) + ";ttl=1\r\n", null);
                                    break;
                                }
                                string clientPorts = Field(transport, "client_port=");
                                if (clientPorts == null) { reply = "RTSP/1.0 461 Unsupported Transport\r\nCSeq: " + cseq + "\r\n\r\n"; break; }
                                clientPort = int.Parse(clientPorts.Split('-')[0], CultureInfo.InvariantCulture);
                                group = null;
                                reply = Reply(cseq, "Session: " + session + ";timeout=60\r\nTransport: RTP/AVP;unicast;client_port=" +
                                                    clientPort + "-" + (clientPort + 1) + "\r\n", null);
                                break;
                            case "PLAY":
                                reply = Reply(cseq, "Session: " + session + "\r\n", null);
                                var to = new IPEndPoint(group ?? IPAddress.Loopback, clientPort);
                                playing = new[] { true };
                                var flag = playing;
                                Interlocked.Increment(ref m_activeStreams);
                                new Thread(() => SendFrames(to, local, flag)) { IsBackground = true }.Start();
                                break;
                            case "TEARDOWN":
                                playing[0] = false;
                                reply = Reply(cseq, "", null);
                                break;
                            default:
                                reply = "RTSP/1.0 404 Not Found\r\nCSeq: " + cseq + "\r\n\r\n";
                                break;
                        }
                        byte[] bytes = Encoding.ASCII.GetBytes(reply);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (IOException) { }
                finally { playing[0] = false; }
            }
        }

        /// <summary>The value of a "name=value" field of a Transport header, or null.</summary>
        private static string Field(string transport, string name)
        {
            foreach (string part in transport.Split(';'))
                if (part.Trim().StartsWith(name, StringComparison.OrdinalIgnoreCase)) return part.Trim().Substring(name.Length);
            return null;
        }

        private static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        private static string Reply(string cseq, string headers, string body)
        {
            return "RTSP/1.0 200 OK\r\nCSeq: " + cseq + "\r\n" + headers +
                   (body == null ? "\r\n" : "Content-Length: " + Encoding.ASCII.GetByteCount(body) + "\r\n\r\n" + body);
        }

        private void SendFrames(IPEndPoint to, IPAddress local, bool[] playing)
        {
            try
            {
                SendFrames(to, local, () => playing[0]);
            }
            finally
            {
                Interlocked.Decrement(ref m_activeStreams);
            }
        }

        private void SendFrames(IPEndPoint to, IPAddress local, Func<bool> playing)
        {
            using (var udp = new UdpClient())
            {
                if (IsMulticast(to.Address))
                {
                    // Sent on the interface the client reached the camera on, and looped back to this machine.
                    udp.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, local.GetAddressBytes());
                    udp.MulticastLoopback = true;
                }
                // Every stream starts its sequence numbers at 0 and uses the same fixed SSRC
                // (bytes 8 to 11 in Send), whereas RTP picks both at random for each stream.
                ushort seq = 0;
                for (int f = 0; f < FrameCount && !m_stopped && playing(); f++)
                {
                    uint ts = (uint)(f * 3600);
                    var nals = new List<byte[]>();
                    if (f == 0)
                    {
                        nals.Add(new byte[] { 0x67, 0x42, 0x00, 0x1E });    // SPS
                        nals.Add(new byte[] { 0x68, 0xCE, 0x3C, 0x80 });    // PPS
                        nals.Add(Nal(0x65, IdrSize));                       // IDR slice
                    }
                    else
                    {
                        nals.Add(Nal(0x41, 200 + f));                       // P slice
                    }

                    for (int n = 0; n < nals.Count; n++)
                    {
                        bool last = n == nals.Count - 1;
                        byte[] nal = nals[n];
                        if (nal.Length <= MaxPayload)
                        {
                            Send(udp, to, seq++, ts, last, nal, 0, nal.Length, null);
                            continue;
                        }
                        // FU-A fragments
                        for (int o = 1; o < nal.Length; o += MaxPayload)
                        {
                            int count = Math.Min(MaxPayload, nal.Length - o);
                            bool start = o == 1, end = o + count >= nal.Length;
                            byte[] fu = { (byte)((nal[0] & 0xE0) | 28), (byte)((start ? 0x80 : 0) | (end ? 0x40 : 0) | (nal[0] & 0x1F)) };
                            Send(udp, to, seq++, ts, last && end, nal, o, count, fu);
                        }
                    }
                    Thread.Sleep(40);
                }
            }
        }

        private static bool IsMulticast(IPAddress address)
        {
            byte first = address.GetAddressBytes()[0];
            return first >= 224 && first <= 239;
        }

        private static byte[] Nal(byte header, int size)
        {
            var nal = new byte[size];
            nal[0] = header;
            for (int i = 1; i < size; i++) nal[i] = (byte)(i % 251 + 1);
            return nal;
        }

        private static void Send(UdpClient udp, IPEndPoint to, ushort seq, uint ts, bool marker, byte[] data, int offset, int count, byte[] prefix)
        {
            int pre = prefix == null ? 0 : prefix.Length;
            var packet = new byte[12 + pre + count];
            packet[0] = 0x80;
            packet[1] = (byte)((marker ? 0x80 : 0) | 96);
            packet[2] = (byte)(seq >> 8); packet[3] = (byte)seq;
            packet[4] = (byte)(ts >> 24); packet[5] = (byte)(ts >> 16); packet[6] = (byte)(ts >> 8); packet[7] = (byte)ts;
            packet[8] = 0x12; packet[9] = 0x34; packet[10] = 0x56; packet[11] = 0x78;
            if (prefix != null) Buffer.BlockCopy(prefix, 0, packet, 12, pre);
            Buffer.BlockCopy(data, offset, packet, 12 + pre, count);
            udp.Send(packet, packet.Length, to);
        }
    }
}

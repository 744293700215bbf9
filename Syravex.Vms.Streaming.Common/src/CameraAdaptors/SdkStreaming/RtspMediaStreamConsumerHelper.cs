namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using Syravex.CommonFoundation.Rtsp;
    using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.Rtp;
    using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.Rtp.Util;
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    /// Base of an adaptor's RTSP stream consumer: it asks the device for the stream over RTSP
    /// (DESCRIBE, SETUP, PLAY, TEARDOWN) through an <see cref="RtspClient"/>, keeps the session
    /// alive while streaming (an RTSP request every KeepAliveTimerFrequencyInMs), receives the RTP
    /// packets over UDP (unicast, or the multicast group the device names) and delivers each whole
    /// frame through FrameReceived. The adaptor gives the RTSP resource, the transmission mode and
    /// the RTP payload types it accepts.
    /// </summary>
    public abstract class RtspMediaStreamConsumerHelper : MediaStreamConsumerHelper
    {
        private const int DefaultKeepAliveInMs = 30000;
        private const int BufferedReceiveSize = 1024 * 1024;
        private static readonly byte[] StartCode = { 0, 0, 0, 1 };

        private readonly List<int> m_supportedRtpPayloadTypes = new List<int>();
        private readonly object m_rtspLock = new object();
        private readonly object m_rtpLock = new object();
        private RtspClient m_client;
        private Uri m_controlUri;
        private UdpClient m_rtp;
        private int[] m_clientPorts;
        private int[] m_serverPorts = new int[2];
        private Timer m_keepAliveTimer;
        private volatile bool m_receiving;
        private bool? m_mediaParametersSet;
        private bool m_settingMediaParameters;
        private byte[] m_parameterSets;

        private MemoryStream m_frame = new MemoryStream();
        private bool m_frameIsKey;
        private bool m_frameHasParameterSets;
        private uint? m_frameTimestamp;

        /// <summary>Whether the stream is multicast, as SetMediaParameters set it.</summary>
        protected bool m_isMulticast;

        /// <summary>Creates the consumer; the session is kept alive with OPTIONS.</summary>
        protected RtspMediaStreamConsumerHelper()
        {
            RtspKeepAliveMessageMode = RtspKeepAliveMessage.Options;
        }

        /// <summary>Whether the RTSP session is kept alive while streaming.</summary>
        public virtual bool KeepAliveTimerEnabled
        {
            get { return true; }
        }

        /// <summary>How often the keep-alive runs (30 s).</summary>
        public virtual int KeepAliveTimerFrequencyInMs
        {
            get { return DefaultKeepAliveInMs; }
        }

        /// <summary>The RTSP request that keeps the session alive.</summary>
        public RtspKeepAliveMessage RtspKeepAliveMessageMode { get; set; }

        /// <summary>Whether the stream is multicast (SetMediaParameters decides, once).</summary>
        public bool IsTransportMulticast
        {
            get
            {
                EnsureMediaParameters();
                return m_isMulticast;
            }
        }

        /// <summary>Whether the UDP socket is given a large (1 MB) receive buffer, for high rates.</summary>
        protected bool IsListenSocketBufferingEnabled { get; set; }

        /// <summary>
        /// Whether the RTP stream carries the H.264 parameter sets itself; when not, those of the
        /// DESCRIBE (sprop-parameter-sets) are put before each key frame.
        /// </summary>
        protected virtual bool RtpMediaStreamContainsParameterSets
        {
            get { return true; }
        }

        /// <summary>Whether a multicast SETUP names the destination (group and port) the stream is given.</summary>
        protected virtual bool IncludeMulticastEndpointInSetupRequest
        {
            get { return true; }
        }

        /// <summary>The RTP payload types accepted; empty accepts every type.</summary>
        protected List<int> SupportedRtpPayloadTypes
        {
            get { return m_supportedRtpPayloadTypes; }
        }

        /// <summary>The RTSP client of the session (made by InitializeMedia).</summary>
        protected RtspClient RtspClient
        {
            get { return m_client; }
        }

        /// <summary>The device's RTP and RTCP ports of the session (from the SETUP reply).</summary>
        protected int[] RtspServerPorts
        {
            get { return m_serverPorts; }
        }

        /// <summary>The local RTP and RTCP ports a unicast stream is received on (opened on first use).</summary>
        protected int[] RtpAndRtcpClientPorts
        {
            get
            {
                lock (m_rtpLock)
                {
                    if (m_clientPorts == null) OpenRtp(new IPEndPoint(IPAddress.Any, 0), null, null);
                    return m_clientPorts;
                }
            }
        }

        /// <summary>The synchronization source (SSRC) of the RTP packets received; 0 before the first.</summary>
        protected uint SynchronizationSourceIdentifier { get; private set; }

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

        /// <summary>Sets up the RTSP client before its first request: here, the device's credentials.</summary>
        protected virtual void InitializeRTSPClient(RtspClient client)
        {
            client.Credentials = new NetworkCredential(NextivaStreamConsumer.UserName, NextivaStreamConsumer.Password);
        }

        /// <summary>
        /// Makes the session's RTSP client for RtspResourceUri and, for unicast, opens the RTP
        /// port; false when the media parameters cannot be set.
        /// </summary>
        public virtual bool InitializeMedia()
        {
            if (!EnsureMediaParameters()) return false;
            lock (m_rtspLock)
            {
                if (m_client == null)
                {
                    m_client = new RtspClient(RtspResourceUri);
                    InitializeRTSPClient(m_client);
                }
            }
            if (!m_isMulticast)
            {
                int[] ports = RtpAndRtcpClientPorts;
                Logger.LogDebug(AdaptorName, () => string.Format("{0}: receiving RTP on port {1}", LogIdentifier, ports[0]));
            }
            return true;
        }

        /// <summary>
        /// Asks the device for the stream (DESCRIBE, SETUP, PLAY) and starts receiving it; false
        /// when the media cannot be initialized or the device refuses.
        /// </summary>
        public override bool StartRequestMedia()
        {
            try
            {
                if (!InitializeMedia()) return false;
                lock (m_rtspLock)
                {
                    Uri resource = m_client.Config.ServerRtspRequestUri;
                    RtspResponse describe = m_client.SendRequest("DESCRIBE", resource, null, "Accept: application/sdp\r\n");
                    if (!describe.IsSuccess)
                    {
                        Logger.LogError(AdaptorName, () => string.Format("{0}: DESCRIBE {1} refused: {2} {3}", LogIdentifier, resource, describe.StatusCode, describe.ReasonPhrase));
                        CloseMedia();
                        return false;
                    }

                    ParserSDP sdp = ParserSDP.Parse(describe.Body);
                    string contentBase = describe["Content-Base"];
                    Uri baseUri = contentBase != null ? new Uri(contentBase) : resource;
                    ParserSDP.Media media = sdp == null ? null : (sdp.FindMedia(MediaType) ?? sdp.MediaList[0]);
                    m_controlUri = ControlUri(baseUri, media == null ? null : media.Control);
                    m_parameterSets = media == null ? null : ParameterSets(media);

                    RtspResponse setup = m_client.SendRequest("SETUP", m_controlUri, null, "Transport: " + SetupTransport() + "\r\n");
                    if (!setup.IsSuccess)
                    {
                        Logger.LogError(AdaptorName, () => string.Format("{0}: SETUP {1} refused: {2} {3}", LogIdentifier, m_controlUri, setup.StatusCode, setup.ReasonPhrase));
                        CloseMedia();
                        return false;
                    }
                    string session = setup["Session"];
                    m_client.Session = session == null ? null : session.Split(';')[0].Trim();
                    ReadSetupTransport(setup["Transport"]);

                    RtspResponse play = m_client.SendRequest("PLAY", resource, null, "Range: npt=0.000-\r\n");
                    if (!play.IsSuccess)
                    {
                        Logger.LogError(AdaptorName, () => string.Format("{0}: PLAY refused: {1} {2}", LogIdentifier, play.StatusCode, play.ReasonPhrase));
                        CloseMedia();
                        return false;
                    }
                }

                if (KeepAliveTimerEnabled)
                {
                    StartKeepAliveTimer();
                }

                return true;
            }
            catch (Exception e)
            {
                if (e is SocketException || e is IOException || e is FormatException)
                {
                    string message = e.Message;
                    Logger.LogError(AdaptorName, () => string.Format("{0}: RTSP request failed: {1}", LogIdentifier, message));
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
            StopKeepAliveTimer();
            lock (m_rtspLock)
            {
                if (m_client != null && m_client.Session != null)
                {
                    try
                    {
                        m_client.SendRequest("TEARDOWN", m_client.Config.ServerRtspRequestUri, null, null);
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

        /// <summary>Starts the keep-alive timer (every KeepAliveTimerFrequencyInMs).</summary>
        public virtual void StartKeepAliveTimer()
        {
            lock (m_rtspLock)
            {
                if (m_keepAliveTimer != null) return;
                int period = KeepAliveTimerFrequencyInMs;
                m_keepAliveTimer = new Timer(state => KeepAliveTimerElapsed(), null, period, period);
            }
        }

        /// <summary>Stops the keep-alive timer.</summary>
        public virtual void StopKeepAliveTimer()
        {
            lock (m_rtspLock)
            {
                if (m_keepAliveTimer != null)
                {
                    m_keepAliveTimer.Dispose();
                    m_keepAliveTimer = null;
                }
            }
        }

        /// <summary>Sends the keep-alive request (RtspKeepAliveMessageMode) in the session.</summary>
        public virtual void KeepAliveTimerElapsed()
        {
            try
            {
                lock (m_rtspLock)
                {
                    if (m_client == null || m_client.Session == null) return;
                    switch (RtspKeepAliveMessageMode)
                    {
                        case RtspKeepAliveMessage.Setup:
                            m_client.SendRequest("SETUP", m_controlUri, null, "Transport: " + SetupTransport() + "\r\n");
                            break;
                        case RtspKeepAliveMessage.GetParameter:
                            m_client.SendRequest("GET_PARAMETER", m_client.Config.ServerRtspRequestUri, null, null);
                            break;
                        default:
                            m_client.SendRequest("OPTIONS", m_client.Config.ServerRtspRequestUri, null, null);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is SocketException || e is ObjectDisposedException)) throw;
                FireKeepAliveProblem(e);
            }
        }

        /// <summary>Reports that keeping the session alive failed.</summary>
        protected void FireKeepAliveProblem(Exception exception)
        {
            string message = exception.Message;
            Logger.LogError(AdaptorName, () => string.Format("{0}: keep-alive failed: {1}", LogIdentifier, message));
        }

        /// <summary>
        /// Asks the device for a key frame with an RTSP PLAY in the session carrying the given
        /// headers and header text, on the session's aggregate URI (All) or its medium's; true when
        /// the device accepted.
        /// </summary>
        protected bool RequestIFrame(WebHeaderCollection headers, string headerText, out RtspResponse response, AggregateOperations operations)
        {
            lock (m_rtspLock)
            {
                response = new RtspResponse(0, "No session", new Dictionary<string, string>(), string.Empty);
                if (m_client == null || m_client.Session == null) return false;
                Uri uri = operations == AggregateOperations.All ? m_client.Config.ServerRtspRequestUri : m_controlUri;
                try
                {
                    response = m_client.SendRequest("PLAY", uri, headers, headerText);
                }
                catch (IOException e)
                {
                    response = new RtspResponse(0, e.Message, new Dictionary<string, string>(), string.Empty);
                }
                return response.IsSuccess;
            }
        }

        /// <summary>
        /// The H.264 parameter sets (base 64), the payload types with their clock rates of the
        /// description's medium of that kind; null when it has none.
        /// </summary>
        protected ParserSDP.Media ExtractParametersFromSdp(ParserSDP parser, PinTypeEnum pinType, out string strSequParameterSet,
                                                           out string strPicParameterSet, out Dictionary<int, int> payloadTypesClockRatePairs)
        {
            strSequParameterSet = string.Empty;
            strPicParameterSet = string.Empty;
            payloadTypesClockRatePairs = null;
            ParserSDP.Media media = parser.FindMedia(pinType == PinTypeEnum.Audio ? "audio" : "video");
            if (media == null) return null;

            payloadTypesClockRatePairs = new Dictionary<int, int>();
            foreach (int payloadType in media.PayloadTypes)
            {
                payloadTypesClockRatePairs[payloadType] = media.ClockRate(payloadType);
                string sets = media.FormatParameter(payloadType, "sprop-parameter-sets");
                if (sets != null)
                {
                    string[] parts = sets.Split(',');
                    strSequParameterSet = parts[0];
                    if (parts.Length > 1) strPicParameterSet = parts[1];
                }
            }
            return media;
        }

        private string MediaType
        {
            get { return NextivaMediaStreamConsumer.PinTypeEnum == PinTypeEnum.Audio ? "audio" : "video"; }
        }

        /// <summary>Calls SetMediaParameters once (the transmission mode and payload types).</summary>
        private bool EnsureMediaParameters()
        {
            lock (m_rtpLock)
            {
                if (m_mediaParametersSet.HasValue || m_settingMediaParameters) return m_mediaParametersSet ?? true;
                m_settingMediaParameters = true;
            }
            try
            {
                bool isMulticast;
                bool set = SetMediaParameters(out isMulticast);
                m_isMulticast = isMulticast;
                m_supportedRtpPayloadTypes.Clear();
                ProvideSupportedRtpPayloadTypes();
                lock (m_rtpLock) m_mediaParametersSet = set;
                return set;
            }
            finally
            {
                lock (m_rtpLock) m_settingMediaParameters = false;
            }
        }

        private string SetupTransport()
        {
            if (!m_isMulticast)
            {
                int[] ports = RtpAndRtcpClientPorts;
                return string.Format(CultureInfo.InvariantCulture, "RTP/AVP;unicast;client_port={0}-{1}", ports[0], ports[1]);
            }
            NextivaStreamDestination destination = NextivaMediaStreamConsumer.Destination;
            if (IncludeMulticastEndpointInSetupRequest && destination != null && destination.IpAddress != null && destination.Port.HasValue)
            {
                return string.Format(CultureInfo.InvariantCulture, "RTP/AVP;multicast;destination={0};port={1}-{2}",
                                     destination.IpAddress, destination.Port.Value, destination.Port.Value + 1);
            }
            return "RTP/AVP;multicast";
        }

        /// <summary>Reads the device's ports and, for multicast, joins the group the device sends to.</summary>
        private void ReadSetupTransport(string transport)
        {
            if (transport == null) return;
            IPAddress group = null;
            int groupPort = 0;
            foreach (string raw in transport.Split(';'))
            {
                string part = raw.Trim();
                if (part.StartsWith("server_port=", StringComparison.OrdinalIgnoreCase)) m_serverPorts = Ports(part.Substring(12));
                else if (part.StartsWith("destination=", StringComparison.OrdinalIgnoreCase)) group = IPAddress.Parse(part.Substring(12));
                else if (part.StartsWith("port=", StringComparison.OrdinalIgnoreCase)) groupPort = Ports(part.Substring(5))[0];
            }
            if (m_isMulticast && group != null && groupPort != 0)
            {
                m_serverPorts = new[] { groupPort, groupPort + 1 };
                lock (m_rtpLock)
                {
                    CloseRtp();
                    // Joined on the interface that reaches the device, where its multicast arrives.
                    OpenRtp(new IPEndPoint(IPAddress.Any, groupPort), group, m_client.LocalAddress);
                }
            }
        }

        private static int[] Ports(string range)
        {
            string[] parts = range.Split('-');
            int first = int.Parse(parts[0], CultureInfo.InvariantCulture);
            return new[] { first, parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : first + 1 };
        }

        /// <summary>Opens the RTP socket (joining the group when one is given) and starts receiving on it.</summary>
        private void OpenRtp(IPEndPoint local, IPAddress group, IPAddress localInterface)
        {
            var rtp = new UdpClient();
            if (group != null) rtp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            if (IsListenSocketBufferingEnabled) rtp.Client.ReceiveBufferSize = BufferedReceiveSize;
            rtp.Client.Bind(local);
            if (group != null) rtp.JoinMulticastGroup(group, localInterface ?? IPAddress.Any);
            int port = ((IPEndPoint)rtp.Client.LocalEndPoint).Port;
            m_clientPorts = new[] { port, port + 1 };
            m_rtp = rtp;
            m_receiving = true;
            new Thread(() => Receive(rtp)) { IsBackground = true, Name = AdaptorName + " RTP" }.Start();
        }

        private void CloseRtp()
        {
            if (m_rtp != null) { m_rtp.Close(); m_rtp = null; }
            m_clientPorts = null;
        }

        private void CloseMedia()
        {
            m_receiving = false;
            StopKeepAliveTimer();
            lock (m_rtpLock) CloseRtp();
            lock (m_rtspLock)
            {
                if (m_client != null) { m_client.Close(); m_client = null; }
            }
        }

        /// <summary>
        /// The control URI of the medium, relative to the base URI (the base for none or "*").
        /// </summary>
        private static Uri ControlUri(Uri baseUri, string control)
        {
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

        /// <summary>The medium's H.264 parameter sets (sprop-parameter-sets), each after a start code; null when none.</summary>
        private static byte[] ParameterSets(ParserSDP.Media media)
        {
            foreach (int payloadType in media.PayloadTypes)
            {
                string sets = media.FormatParameter(payloadType, "sprop-parameter-sets");
                if (sets == null) continue;
                var bytes = new MemoryStream();
                foreach (string set in sets.Split(','))
                {
                    if (set.Length == 0) continue;
                    byte[] nal = System.Convert.FromBase64String(set);
                    bytes.Write(StartCode, 0, StartCode.Length);
                    bytes.Write(nal, 0, nal.Length);
                }
                return bytes.Length == 0 ? null : bytes.ToArray();
            }
            return null;
        }

        private void Receive(UdpClient rtp)
        {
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

                OnRtpPacket(RtpPacket.Parse(packet, packet.Length));
            }
        }

        private void OnRtpPacket(RtpPacket packet)
        {
            if (packet == null) return;
            if (m_supportedRtpPayloadTypes.Count > 0 && !m_supportedRtpPayloadTypes.Contains(packet.PayloadType)) return;
            SynchronizationSourceIdentifier = packet.Ssrc;

            if (m_frameTimestamp.HasValue && m_frameTimestamp.Value != packet.Timestamp)
            {
                DeliverFrame();
            }
            m_frameTimestamp = packet.Timestamp;

            if (CompressionMode == CompressionModeEnum.H264) AppendH264(packet.Data, packet.PayloadOffset, packet.PayloadOffset + packet.PayloadLength);
            else m_frame.Write(packet.Data, packet.PayloadOffset, packet.PayloadLength);

            if (packet.Marker)
            {
                DeliverFrame();
            }
        }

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
                    Mark(type);
                }
                m_frame.Write(p, offset + 2, end - offset - 2);
            }
        }

        private void AppendNal(byte[] p, int offset, int count, int nalType)
        {
            m_frame.Write(StartCode, 0, 4);
            m_frame.Write(p, offset, count);
            Mark(nalType);
        }

        private void Mark(int nalType)
        {
            m_frameIsKey |= nalType == 5 || nalType == 7;
            m_frameHasParameterSets |= nalType == 7;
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

            if (type == EFrameType.IFrame && CompressionMode == CompressionModeEnum.H264 && !m_frameHasParameterSets &&
                !RtpMediaStreamContainsParameterSets && m_parameterSets != null)
            {
                var withSets = new byte[m_parameterSets.Length + data.Length];
                Buffer.BlockCopy(m_parameterSets, 0, withSets, 0, m_parameterSets.Length);
                Buffer.BlockCopy(data, 0, withSets, m_parameterSets.Length, data.Length);
                data = withSets;
            }
            m_frameIsKey = false;
            m_frameHasParameterSets = false;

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

namespace Syravex.CommonFoundation.Rtsp
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    /// <summary>Which URI an RTSP request of a session goes to.</summary>
    public enum AggregateOperations
    {
        /// <summary>The control URI of the session's medium.</summary>
        Media = 0,
        /// <summary>The aggregate URI of the whole session (the requested resource).</summary>
        All = 1,
    }

    /// <summary>Where an RTSP client asks its server.</summary>
    public class RtspClientConfig
    {
        /// <summary>The resource requested (rtsp://host[:port]/path?query).</summary>
        public Uri ServerRtspRequestUri { get; set; }

        /// <summary>How long one request waits for its reply, before the client's multiplier.</summary>
        public int CommandTimeoutInMs { get; set; }
    }

    /// <summary>An RTSP reply: its status, headers (names case aside) and body.</summary>
    public class RtspResponse
    {
        /// <summary>A reply of that status.</summary>
        public RtspResponse(int statusCode, string reasonPhrase, IDictionary<string, string> headers, string body)
        {
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
            Headers = headers;
            Body = body;
        }

        /// <summary>The status code (200 for OK).</summary>
        public int StatusCode { get; private set; }

        /// <summary>The status text.</summary>
        public string ReasonPhrase { get; private set; }

        /// <summary>The headers, by name (case aside).</summary>
        public IDictionary<string, string> Headers { get; private set; }

        /// <summary>The body (an SDP for DESCRIBE).</summary>
        public string Body { get; private set; }

        /// <summary>True for a 2xx status.</summary>
        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        /// <summary>The value of that header, or null.</summary>
        public string this[string header]
        {
            get
            {
                string value;
                return Headers.TryGetValue(header, out value) ? value : null;
            }
        }
    }

    /// <summary>
    /// An RTSP client on one TCP connection to a device: it sends requests (with CSeq, basic
    /// authorization when it has credentials, and the session once the server gave one) and reads
    /// their replies.
    /// </summary>
    public class RtspClient : IDisposable
    {
        private const int DefaultRtspPort = 554;
        private const int DefaultCommandTimeoutInMs = 5000;
        private readonly object m_lock = new object();
        private TcpClient m_tcp;
        private Stream m_stream;
        private StreamReader m_reader;
        private int m_cseq;

        /// <summary>A client asking for that resource.</summary>
        public RtspClient(Uri serverRtspRequestUri)
        {
            Config = new RtspClientConfig { ServerRtspRequestUri = serverRtspRequestUri, CommandTimeoutInMs = DefaultCommandTimeoutInMs };
            RtspCommandTimeoutMyltiplier = 1;
        }

        /// <summary>Where the client asks.</summary>
        public RtspClientConfig Config { get; private set; }

        /// <summary>How many times the command timeout a request may wait (for slow devices).</summary>
        public int RtspCommandTimeoutMyltiplier { get; set; }

        /// <summary>The credentials sent (basic authorization), or null.</summary>
        public NetworkCredential Credentials { get; set; }

        /// <summary>The session the server gave at SETUP, or null.</summary>
        public string Session { get; set; }

        /// <summary>True while connected to the server.</summary>
        public bool IsConnected
        {
            get { lock (m_lock) return m_tcp != null; }
        }

        /// <summary>The local address of the connection (the interface that reaches the device).</summary>
        public IPAddress LocalAddress
        {
            get { lock (m_lock) return m_tcp == null ? null : ((IPEndPoint)m_tcp.Client.LocalEndPoint).Address; }
        }

        /// <summary>Connects to the server of the requested resource (port 554 when it names none).</summary>
        public void Connect()
        {
            lock (m_lock)
            {
                if (m_tcp != null) return;
                Uri uri = Config.ServerRtspRequestUri;
                var tcp = new TcpClient();
                tcp.Connect(uri.Host, uri.IsDefaultPort || uri.Port <= 0 ? DefaultRtspPort : uri.Port);
                m_tcp = tcp;
                m_stream = tcp.GetStream();
                m_stream.ReadTimeout = Config.CommandTimeoutInMs * Math.Max(1, RtspCommandTimeoutMyltiplier);
                m_reader = new StreamReader(m_stream, Encoding.ASCII);
            }
        }

        /// <summary>
        /// Sends a request for that URI with the given headers (or null) and header text (lines
        /// ending in CRLF, or empty) and reads its reply; throws IOException when the connection
        /// fails.
        /// </summary>
        public RtspResponse SendRequest(string method, Uri uri, WebHeaderCollection headers, string headerText)
        {
            lock (m_lock)
            {
                if (m_tcp == null) Connect();
                var request = new StringBuilder();
                request.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} RTSP/1.0\r\nCSeq: {2}\r\n", method, uri.AbsoluteUri, ++m_cseq);
                if (Credentials != null && !string.IsNullOrEmpty(Credentials.UserName))
                {
                    string token = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(Credentials.UserName + ":" + Credentials.Password));
                    request.Append("Authorization: Basic ").Append(token).Append("\r\n");
                }
                if (Session != null) request.Append("Session: ").Append(Session).Append("\r\n");
                if (headers != null)
                    foreach (string name in headers.AllKeys) request.Append(name).Append(": ").Append(headers[name]).Append("\r\n");
                request.Append(headerText ?? string.Empty).Append("\r\n");
                byte[] bytes = Encoding.ASCII.GetBytes(request.ToString());
                m_stream.ReadTimeout = Config.CommandTimeoutInMs * Math.Max(1, RtspCommandTimeoutMyltiplier);
                m_stream.Write(bytes, 0, bytes.Length);
                return ReadResponse();
            }
        }

        private RtspResponse ReadResponse()
        {
            string status = m_reader.ReadLine();
            if (status == null) throw new IOException("The device closed the RTSP connection.");
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string line;
            while (!string.IsNullOrEmpty(line = m_reader.ReadLine()))
            {
                int colon = line.IndexOf(':');
                if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            string length;
            int contentLength = headers.TryGetValue("Content-Length", out length) ? int.Parse(length, CultureInfo.InvariantCulture) : 0;
            var content = new char[contentLength];
            int read = 0;
            while (read < contentLength)
            {
                int n = m_reader.Read(content, read, contentLength - read);
                if (n <= 0) break;
                read += n;
            }

            string[] parts = status.Split(new[] { ' ' }, 3);
            int code = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0;
            return new RtspResponse(code, parts.Length > 2 ? parts[2] : string.Empty, headers, new string(content, 0, read));
        }

        /// <summary>Closes the connection; the session is forgotten.</summary>
        public void Close()
        {
            lock (m_lock)
            {
                if (m_tcp != null) m_tcp.Close();
                m_tcp = null;
                m_stream = null;
                m_reader = null;
                Session = null;
            }
        }

        /// <summary>Closes the connection.</summary>
        public void Dispose()
        {
            Close();
        }
    }
}

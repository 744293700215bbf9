namespace Syravex.Vms.ServiceSDK.Common.SdkHelpers
{
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using Syravex.Vms.ServiceSDK.Common.Loggers;

    /// <summary>
    /// The HTTP tunnel to a device's serial port: a GET connection that stays open carries the
    /// port's data in (DownloadSockStream), a POST connection that stays open carries data out
    /// (SendDataOut). Both name the same session cookie; the POST is accepted when the device
    /// answers it with the expected text. A lost tunnel is reconnected by the owner's timer
    /// (StartReconnection).
    /// </summary>
    public class SerialPortCommunicationHelper
    {
        private const int TunnelContentLength = 32767;
        private const int ReconnectionDelayInMs = 500;
        private const int AnswerTimeoutInMs = 5000;
        private readonly object m_lock = new object();
        private readonly string m_host;
        private readonly int m_port;
        private readonly string m_userName;
        private readonly string m_password;
        private TcpClient m_download;
        private TcpClient m_upload;
        private Stream m_uploadStream;

        /// <summary>The tunnel to the device at that address, signing in with those credentials.</summary>
        public SerialPortCommunicationHelper(IAdaptorLogger logger, string adaptorName, string host, int port, string userName, string password)
        {
            Logger = logger;
            AdaptorName = adaptorName;
            m_host = host;
            m_port = port > 0 ? port : 80;
            m_userName = userName;
            m_password = password;
        }

        /// <summary>The logger.</summary>
        public IAdaptorLogger Logger { get; private set; }

        /// <summary>The adaptor's name, for messages.</summary>
        public string AdaptorName { get; private set; }

        /// <summary>The owner's timer that (re)connects the tunnel.</summary>
        public SdkTimer Timer { get; set; }

        /// <summary>True while the tunnel is open.</summary>
        public bool TunnelConnReady { get; set; }

        /// <summary>The socket of the GET connection.</summary>
        public Socket DownloadSocket
        {
            get { lock (m_lock) return m_download == null ? null : m_download.Client; }
        }

        /// <summary>The stream the serial port's data comes in on.</summary>
        public NetworkStream DownloadSockStream { get; set; }

        /// <summary>
        /// Opens the tunnel: sends the GET request (its header lines) and reads its reply, then
        /// sends the POST request (a template of {0} the basic authorization, {1} the session
        /// cookie, {2} the content length) and waits for the expected answer; false when either is
        /// refused.
        /// </summary>
        public bool Connect(string postRequestTemplate, string getRequest, string sessionCookie, string expectedPostAnswer)
        {
            lock (m_lock)
            {
                CloseConnections();
                try
                {
                    m_download = new TcpClient(m_host, m_port);
                    NetworkStream download = m_download.GetStream();
                    Write(download, getRequest + "\r\n");
                    string status = ReadHeaders(download);
                    if (status == null || status.Split(' ').Length < 2 || status.Split(' ')[1] != "200")
                    {
                        Logger.LogError(AdaptorName, () => string.Format("[{0}] serial tunnel GET refused: {1}", m_host, status));
                        CloseConnections();
                        return false;
                    }
                    DownloadSockStream = download;

                    m_upload = new TcpClient(m_host, m_port);
                    m_uploadStream = m_upload.GetStream();
                    Write(m_uploadStream, string.Format(postRequestTemplate, Authorization(), sessionCookie, TunnelContentLength) + "\r\n");
                    if (!ReadAnswer(m_uploadStream).Contains(expectedPostAnswer))
                    {
                        Logger.LogError(AdaptorName, () => string.Format("[{0}] serial tunnel POST not accepted.", m_host));
                        CloseConnections();
                        return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    if (!(e is IOException || e is SocketException)) throw;
                    Logger.LogError(AdaptorName, () => string.Format("[{0}] serial tunnel failed: {1}", m_host, e.Message));
                    CloseConnections();
                    return false;
                }
            }
        }

        /// <summary>Sends data out through the POST connection; false when the tunnel is lost.</summary>
        public bool SendDataOut(byte[] data)
        {
            lock (m_lock)
            {
                if (m_uploadStream == null) return false;
                try
                {
                    m_uploadStream.Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception e)
                {
                    if (!(e is IOException || e is ObjectDisposedException)) throw;
                    return false;
                }
            }
        }

        /// <summary>Closes the lost tunnel; the owner's timer opens it again shortly.</summary>
        public void StartReconnection()
        {
            lock (m_lock)
            {
                TunnelConnReady = false;
                CloseConnections();
            }
            if (Timer != null) Timer.Change(ReconnectionDelayInMs);
        }

        /// <summary>Asks the device to end the tunnel (the POST template with no content) and closes it.</summary>
        public void Disconnect(string postRequestTemplate)
        {
            if (Timer != null) Timer.Dispose();
            lock (m_lock)
            {
                if (TunnelConnReady)
                {
                    try
                    {
                        using (var close = new TcpClient(m_host, m_port))
                        {
                            Write(close.GetStream(), string.Format(postRequestTemplate, Authorization(), string.Empty, 0) + "\r\n");
                        }
                    }
                    catch (Exception e)
                    {
                        if (!(e is IOException || e is SocketException)) throw;
                    }
                }
                TunnelConnReady = false;
                CloseConnections();
            }
        }

        private string Authorization()
        {
            return System.Convert.ToBase64String(Encoding.ASCII.GetBytes(m_userName + ":" + m_password));
        }

        private void CloseConnections()
        {
            if (m_download != null) m_download.Close();
            if (m_upload != null) m_upload.Close();
            m_download = null;
            m_upload = null;
            m_uploadStream = null;
            DownloadSockStream = null;
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>The status line of a reply, after reading its headers; null when the connection closed.</summary>
        private static string ReadHeaders(NetworkStream stream)
        {
            stream.ReadTimeout = AnswerTimeoutInMs;
            string status = ReadLine(stream);
            string line = status;
            while (!string.IsNullOrEmpty(line)) line = ReadLine(stream);
            stream.ReadTimeout = Timeout.Infinite;
            return status;
        }

        private static string ReadAnswer(Stream stream)
        {
            stream.ReadTimeout = AnswerTimeoutInMs;
            var buffer = new byte[512];
            int read = stream.Read(buffer, 0, buffer.Length);
            stream.ReadTimeout = Timeout.Infinite;
            return read <= 0 ? string.Empty : Encoding.ASCII.GetString(buffer, 0, read);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                if (b == '\n') return line.ToString().TrimEnd('\r');
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }
    }
}

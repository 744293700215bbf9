// Stand-in for a camera's web server (a device, not rebuilt): a tiny HTTP/1.0 server on
// 127.0.0.1 that answers the adaptors' CGI requests from the camera's pages (the reply text a
// CGI gives, as the camera is set up), and streams Motion JPEG (multipart/x-mixed-replace with
// a few small JPEG pictures) on its stream CGI. Written only as far as the adaptors' code needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CameraStandIn
{
    /// <summary>
    /// A camera's web server on 127.0.0.1: GET /cgi?query answers the page of that CGI (404 when
    /// the camera has none); GET on the MJPEG CGI streams FrameCount pictures.
    /// </summary>
    public sealed class HttpCamera : IDisposable
    {
        private const string Boundary = "myboundary";
        private readonly TcpListener m_listener;
        private readonly List<string> m_requests = new List<string>();
        private readonly Dictionary<string, string> m_pages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private volatile bool m_stopped;
        private int m_activeStreams;

        /// <summary>Starts the web server of a camera streaming MJPEG on the given CGI (path without query).</summary>
        public HttpCamera(string mjpegCgi, int frameCount) : this(mjpegCgi, frameCount, 0)
        {
        }

        /// <summary>As above, on the given port (0 for a free one).</summary>
        public HttpCamera(string mjpegCgi, int frameCount, int port)
        {
            MjpegCgi = mjpegCgi.TrimStart('/');
            FrameCount = frameCount;
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "HttpCamera" }.Start();
        }

        /// <summary>The HTTP port.</summary>
        public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        /// <summary>The CGI that streams MJPEG.</summary>
        public string MjpegCgi { get; private set; }

        /// <summary>How many pictures a stream request sends.</summary>
        public int FrameCount { get; private set; }

        /// <summary>Sets the reply of a CGI (path without query), as the camera is set up.</summary>
        public void SetPage(string cgi, string reply)
        {
            lock (m_pages) m_pages[cgi.TrimStart('/')] = reply;
        }

        /// <summary>The MJPEG streams being sent now.</summary>
        public int ActiveStreams { get { return Thread.VolatileRead(ref m_activeStreams); } }

        /// <summary>The request targets received ("/path?query"), in order.</summary>
        public string[] Requests { get { lock (m_requests) return m_requests.ToArray(); } }

        /// <summary>The size of each picture sent.</summary>
        public static int PictureSize(int index)
        {
            return 300 + index;
        }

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
                new Thread(() => Session(client)) { IsBackground = true }.Start();
            }
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string line = reader.ReadLine();
                    if (line == null) return;
                    string h;
                    while (!string.IsNullOrEmpty(h = reader.ReadLine())) { }
                    string target = line.Split(' ')[1];
                    lock (m_requests) m_requests.Add(target);
                    string path = target.Split('?')[0].TrimStart('/');

                    if (path.Equals(MjpegCgi, StringComparison.OrdinalIgnoreCase))
                    {
                        // A stream ends when its pictures are sent or the client closes it.
                        Interlocked.Increment(ref m_activeStreams);
                        try { Stream(stream); }
                        finally { Interlocked.Decrement(ref m_activeStreams); }
                        return;
                    }

                    string page;
                    lock (m_pages) m_pages.TryGetValue(path, out page);
                    byte[] body = Encoding.ASCII.GetBytes(page ?? "Not Found");
                    string head = (page == null ? "HTTP/1.0 404 Not Found" : "HTTP/1.0 200 OK") +
                                  "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    Write(stream, Encoding.ASCII.GetBytes(head));
                    Write(stream, body);
                }
                catch (IOException) { }
            }
        }

        private void Stream(NetworkStream stream)
        {
            Write(stream, Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=" + Boundary + "\r\nConnection: close\r\n\r\n"));
            for (int f = 0; f < FrameCount && !m_stopped; f++)
            {
                byte[] picture = Picture(PictureSize(f));
                // Every other part leaves out Content-Length, so the picture ends at its end marker.
                string head = "--" + Boundary + "\r\nContent-Type: image/jpeg\r\n" +
                              (f % 2 == 0 ? "Content-Length: " + picture.Length + "\r\n" : "") + "\r\n";
                Write(stream, Encoding.ASCII.GetBytes(head));
                Write(stream, picture);
                Write(stream, Encoding.ASCII.GetBytes("\r\n"));
                Thread.Sleep(40);
            }
        }

        private static byte[] Picture(int size)
        {
            var data = new byte[size];
            data[0] = 0xFF; data[1] = 0xD8;
            for (int i = 2; i < size - 2; i++) data[i] = (byte)(i % 200 + 1);
            data[size - 2] = 0xFF; data[size - 1] = 0xD9;
            return data;
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

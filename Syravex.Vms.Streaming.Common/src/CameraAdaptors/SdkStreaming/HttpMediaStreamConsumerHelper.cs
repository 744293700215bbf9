namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Threading;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    /// Base of an adaptor's Motion JPEG stream consumer over HTTP: it asks the device for the
    /// stream (GET on the adaptor's CGI request, with the device's credentials), reads the
    /// multipart/x-mixed-replace reply and delivers each JPEG picture as a key frame; a single
    /// image/jpeg reply gives one frame.
    /// </summary>
    public abstract class HttpMediaStreamConsumerHelper : MediaStreamConsumerHelper
    {
        private readonly object m_lock = new object();
        private HttpWebRequest m_request;
        private Thread m_receiveThread;
        private volatile bool m_receiving;

        /// <summary>The request of the stream: a path relative to the device's root, with its query.</summary>
        protected abstract string HttpResourceRequest { get; }

        /// <summary>
        /// Opens the stream; false when the device refuses it or cannot be reached.
        /// </summary>
        public override bool StartRequestMedia()
        {
            HttpWebResponse response;
            lock (m_lock)
            {
                m_request = HttpCommunicationHelper.CreateRequest(Logger, AdaptorName, NextivaStreamConsumer.IpAddress, NextivaStreamConsumer.Port,
                                                                 HttpResourceRequest, NextivaStreamConsumer.UserName, NextivaStreamConsumer.Password);
                try
                {
                    response = (HttpWebResponse)m_request.GetResponse();
                }
                catch (WebException e)
                {
                    string message = e.Message;
                    Logger.LogError(AdaptorName, () => string.Format("[{0}] MJPEG request failed: {1}", NextivaStreamConsumer.IpAddress, message));
                    m_request = null;
                    return false;
                }

                m_receiving = true;
                m_receiveThread = new Thread(() => Receive(response)) { IsBackground = true, Name = AdaptorName + " MJPEG" };
                m_receiveThread.Start();
            }
            return true;
        }

        /// <summary>Stops reading the stream and closes the connection.</summary>
        public override void StopRequestMedia()
        {
            lock (m_lock)
            {
                m_receiving = false;
                if (m_request != null)
                {
                    m_request.Abort();
                    m_request = null;
                }
            }
        }

        private void Receive(HttpWebResponse response)
        {
            try
            {
                using (response)
                using (Stream stream = response.GetResponseStream())
                {
                    string contentType = response.ContentType ?? string.Empty;
                    if (contentType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                    {
                        DeliverFrame(ReadToEnd(stream), EFrameType.IFrame);
                        return;
                    }

                    while (m_receiving)
                    {
                        byte[] picture = ReadPart(stream);
                        if (picture == null) return;
                        if (picture.Length > 0 && m_receiving) DeliverFrame(picture, EFrameType.IFrame);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (WebException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Reads the next part: its headers, then Content-Length bytes, or up to the JPEG end
        /// marker when the part has no length; null at the end of the stream.
        /// </summary>
        private static byte[] ReadPart(Stream stream)
        {
            int contentLength = -1;
            string line;
            bool inHeaders = false;
            while ((line = ReadLine(stream)) != null)
            {
                if (line.Length == 0)
                {
                    if (inHeaders) break;
                    continue;
                }
                if (line.StartsWith("--", StringComparison.Ordinal) && !inHeaders)
                {
                    inHeaders = true;
                    continue;
                }
                inHeaders = true;
                int colon = line.IndexOf(':');
                if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    contentLength = int.Parse(line.Substring(colon + 1).Trim(), CultureInfo.InvariantCulture);
                }
            }
            if (line == null) return null;

            if (contentLength >= 0)
            {
                var data = new byte[contentLength];
                int read = 0;
                while (read < contentLength)
                {
                    int n = stream.Read(data, read, contentLength - read);
                    if (n <= 0) return null;
                    read += n;
                }
                return data;
            }

            var picture = new MemoryStream();
            int previous = -1, b;
            while ((b = stream.ReadByte()) >= 0)
            {
                picture.WriteByte((byte)b);
                if (previous == 0xFF && b == 0xD9) return picture.ToArray();
                previous = b;
            }
            return null;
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

        private static byte[] ReadToEnd(Stream stream)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            return data.ToArray();
        }
    }
}

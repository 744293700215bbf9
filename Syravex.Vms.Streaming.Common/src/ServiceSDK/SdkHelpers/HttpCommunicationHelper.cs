namespace Syravex.Vms.ServiceSDK.Common.SdkHelpers
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using Syravex.Vms.ServiceSDK.Common.Loggers;

    /// <summary>
    /// Sends an adaptor's HTTP (CGI) requests to its device: GET http://host:port/request with the
    /// device's credentials, the reply read as text. A failure is logged and reported as false.
    /// </summary>
    public class HttpCommunicationHelper
    {
        private const int DefaultHttpPort = 80;
        private const int DefaultTimeoutInMs = 10000;

        /// <summary>
        /// Creates the helper for the device at host:port (0 for the default HTTP port).
        /// </summary>
        public HttpCommunicationHelper(IAdaptorLogger logger, string adaptorName, string host, int port, string userName, string password)
        {
            Logger = logger;
            AdaptorName = adaptorName;
            Host = host;
            HttpPort = port > 0 ? port : DefaultHttpPort;
            UserName = userName;
            Password = password;
            TimeoutInMs = DefaultTimeoutInMs;
            ReadWriteTimeoutInMs = DefaultTimeoutInMs;
        }

        /// <summary>The logger the helper and its callers write to.</summary>
        public IAdaptorLogger Logger { get; private set; }

        /// <summary>The adaptor's name, for messages.</summary>
        public string AdaptorName { get; private set; }

        /// <summary>The device's address.</summary>
        public string Host { get; private set; }

        /// <summary>The device's HTTP port.</summary>
        public int HttpPort { get; private set; }

        /// <summary>The user name sent to the device.</summary>
        public string UserName { get; private set; }

        /// <summary>The password sent to the device.</summary>
        public string Password { get; private set; }

        /// <summary>The time allowed for the reply to start, in ms.</summary>
        public int TimeoutInMs { get; set; }

        /// <summary>The time allowed for each read and write, in ms.</summary>
        public int ReadWriteTimeoutInMs { get; set; }

        /// <summary>Sends the request; true when the device answered with success.</summary>
        public bool SendRequest(string request)
        {
            string response;
            return SendRequest(request, out response);
        }

        /// <summary>
        /// Sends the request (a path relative to the device's root, with its query) and reads the
        /// reply; true when the device answered with success. On failure the response is empty.
        /// </summary>
        public bool SendRequest(string request, out string response)
        {
            HttpStatusCode status;
            return SendRequest(request, out response, out status);
        }

        /// <summary>
        /// Sends a GET of the request (a path relative to the device's root, with its query);
        /// gives the reply's body and status (0 when no reply came). False when the request failed
        /// or the device answered with an error status.
        /// </summary>
        public bool SendRequest(string request, out string response, out HttpStatusCode status)
        {
            response = string.Empty;
            status = 0;
            try
            {
                HttpWebRequest webRequest = CreateRequest(Logger, AdaptorName, Host, HttpPort, request, UserName, Password);
                webRequest.Timeout = TimeoutInMs;
                webRequest.ReadWriteTimeout = ReadWriteTimeoutInMs;
                using (var webResponse = (HttpWebResponse)webRequest.GetResponse())
                using (var reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                {
                    status = webResponse.StatusCode;
                    response = reader.ReadToEnd();
                    return true;
                }
            }
            catch (WebException e)
            {
                var errorResponse = e.Response as HttpWebResponse;
                if (errorResponse != null) status = errorResponse.StatusCode;
                string message = e.Message;
                Logger.LogWarning(AdaptorName, () => string.Format("[{0}] HTTP request \"{1}\" failed: {2}", Host, request, message));
                return false;
            }
            catch (IOException e)
            {
                string message = e.Message;
                Logger.LogWarning(AdaptorName, () => string.Format("[{0}] HTTP request \"{1}\" failed: {2}", Host, request, message));
                return false;
            }
        }

        /// <summary>
        /// Creates the GET request for http://host:port/path with the given credentials (basic or
        /// digest, as the device asks).
        /// </summary>
        public static HttpWebRequest CreateRequest(IAdaptorLogger logger, string adaptorName, string host, int port, string path, string userName, string password)
        {
            var uri = new Uri(string.Format("http://{0}:{1}/{2}", host, port > 0 ? port : DefaultHttpPort, (path ?? string.Empty).TrimStart('/')));
            logger.LogDebug(adaptorName, () => "HTTP GET " + uri);
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "GET";
            request.KeepAlive = false;
            if (!string.IsNullOrEmpty(userName))
            {
                request.Credentials = new NetworkCredential(userName, password);
                request.PreAuthenticate = true;
            }
            return request;
        }
    }
}

/*
 * Provides the static helpers that the Dranetia stream consumer uses to log, find a device by
 * SSDP, manage its UPnP event subscription and build an adaptor configuration. Discovery starts
 * with ProbeUPnPDevice. ExtractSsdpHeaderFields splits its raw reply into the location, server, ST
 * and USN fields, and ExtractGuidFromUSN and GetDeviceEndPointFromUrl turn those values into an
 * identifier and an endpoint. UPnPSubscribeToEventingService returns a SID and a timeout, which
 * UPnPRenewSubscription and UPnPUnsubscribeFromEventingService take back later. LoadConfig picks a
 * stored configuration by model, and the Complete extension then rebuilds its capture modes from
 * capabilities queried on the live camera. Every log entry written here carries the shared static
 * AdaptorName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Syravex.CommonFoundation.IpCamAdaptorCfg;
using Syravex.CommonFoundation.LogUtil;
using Syravex.CommonFoundation.Dranetia;
using Syravex.CommonFoundation.VideoCommon;
using Syravex.Vms.ServiceSDK.Common;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common.SdkMetaData;

namespace Syravex.Vms.CameraAdaptors.Dranetia.StreamConsumer
{
    /// <summary>
    /// Miscellaneous utility methods
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Maps each MessageSeverity onto one TraceLog method, and the names do not line up one to
        /// one: Information goes to LogAudit and Trace goes to LogInfo. A severity with no case
        /// logs nothing. The provider is wrapped in a lambda, so the message text is built only
        /// when the logger invokes it.
        /// </summary>
        public static void LogMessageDelegate(MessageSeverity messageSeverity, MessageProviderDelegate messageProvider)
        {
            switch (messageSeverity)
            {
                case MessageSeverity.Information:
                    AdaptorLogHelper.TraceLog.LogAudit(AdaptorName, () => messageProvider());
                    break;
                case MessageSeverity.Debug:
                    AdaptorLogHelper.TraceLog.LogDebug(AdaptorName, () => messageProvider());
                    break;
                case MessageSeverity.Trace:
                    AdaptorLogHelper.TraceLog.LogInfo(AdaptorName, () => messageProvider());
                    break;
                case MessageSeverity.Warning:
                    AdaptorLogHelper.TraceLog.LogWarning(AdaptorName, () => messageProvider());
                    break;
                case MessageSeverity.Error:
                    AdaptorLogHelper.TraceLog.LogError(AdaptorName, () => messageProvider());
                    break;
            }
        }

        /// <summary>
        /// Adaptor name to be used for logging purposes
        /// </summary>
        public static string AdaptorName { set; get; }

        /// <summary>
        /// Helper function to log exception
        /// </summary>
        public static void LogException(IAdaptorLogger logger, IPAddress ip, Exception e)
        {
            LogException(logger, string.Format("Exception for IP = {0}", ip), e);
        }

        /// <summary>
        /// Helper function to log exception
        /// </summary>
        public static void LogException(IAdaptorLogger logger, Exception e)
        {
            // With an empty prefix, the logged text starts with ': Exception = ' followed by the
            // exception.
            LogException(logger, "", e);
        }

        /// <summary>
        /// Helper function to log exception
        /// </summary>
        public static void LogException(IAdaptorLogger logger, string msg, Exception e)
        {
            // Exception.ToString includes the type, the message, any inner exceptions and the
            // stack trace. The lambda defers building this string until the logger calls it.
            logger.LogError(AdaptorName, () => string.Format("{0}: Exception = {1}", msg, e.ToString()));
        }

        /// <summary>
        /// Extract relevant SSDP response header fields to a dictonary of key-value pairs.
        /// </summary>
        public static Dictionary<string, string> ExtractSsdpHeaderFields(IAdaptorLogger logger, string ssdpResponse)
        {
            // Any exception is logged and turns into a null result rather than a partial
            // dictionary, including one from a null ssdpResponse or a repeated field. Callers must
            // therefore handle null as well as missing keys.
            try
            {
                Dictionary<string, string> headerFields = new Dictionary<string, string>();
                // Splitting on '\r' and '\n' separately turns each CRLF into an empty entry
                // between lines. Empty entries contain none of the field names and fall through
                // every check.
                string[] headerFieldsLines = ssdpResponse.Split((new char[] { '\r', '\n' }));
                foreach (string headerFieldsLine in headerFieldsLines)
                {
                    // Matching is by case-sensitive substring, and the else-if chain stores a line
                    // only under the first field name it contains. Dictionary.Add throws if a
                    // second line contains the same name, and the catch turns that into null.
                    if (headerFieldsLine.Contains(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_LOCATION))
                    {
                        headerFields.Add(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_LOCATION, headerFieldsLine.Trim(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_LOCATION.ToCharArray()));
                    }
                    else if (headerFieldsLine.Contains(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_SERVER))
                    {
                        headerFields.Add(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_SERVER, headerFieldsLine.Trim(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_SERVER.ToCharArray()));
                    }
                    else if (headerFieldsLine.Contains(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_ST))
                    {
                        headerFields.Add(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_ST, headerFieldsLine.Trim(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_ST.ToCharArray()));
                    }
                    else if (headerFieldsLine.Contains(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_USN))
                    {
                        headerFields.Add(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_USN, headerFieldsLine.Trim(DranetiaConstants.SSDP_RESPONSE_HEADER_FIELD_USN.ToCharArray()));
                    }
                }
                // A field that never appeared is simply absent, so the dictionary may be empty.
                return headerFields;
            }
            catch (Exception e) {
                LogException(logger, "Utils - ExtractSsdpHeaderFields", e);
                return null;
            }

        }

        /// <summary>
        /// Extract Guid from uPnP device USN.
        /// </summary>
        public static Guid ExtractGuidFromUSN(IAdaptorLogger logger, string ssdpUSN)
        {
            try
            {
                // Finds the first group of hex digits in the 8-4-4-4-12 pattern anywhere in the
                // USN, ignoring any text before and after it. For
                // 'uuid:0000aaaa-1111-2222-3333-444455556666::x', the match is the middle GUID.
                Match match = Regex.Match(ssdpUSN, "[\\da-fA-F]{8}-[\\da-fA-F]{4}-[\\da-fA-F]{4}-[\\da-fA-F]{4}-[\\da-fA-F]{12}");
                if (match.Success)
                {
                    return Guid.Parse(match.Value);
                }
                // When no GUID-shaped text is found, the failure is logged and Guid.Empty is
                // returned. The catch returns the same value for a null USN, so callers cannot
                // tell the two cases apart.
                logger.LogError(AdaptorName, () => string.Format("Utils::ExtractGuidFromUSN : Failed to extract a Guid from USN = {0}", ssdpUSN));
                return Guid.Empty;
            }
            catch (Exception e)
            {
                LogException(logger, "Utils - ExtractGuidFromUSN", e);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Probes a device for uPnP info
        /// </summary>
        /// <returns>
        /// SSDP response or null if SSDP response string could not be obtained
        /// </returns>
        public static string ProbeUPnPDevice(IAdaptorLogger logger, string remoteIpAddress)
        {
            try
            {
                // The search request is sent as ASCII bytes to the caller's address on the SSDP
                // search port. An address that cannot be parsed throws and ends in the catch with
                // a null result.
                byte[] probeMessage = Encoding.ASCII.GetBytes(DranetiaConstants.DRANETIA_SSDP_SEARCH_REQUEST);
                IPEndPoint ssdpMulticastEndPoint = new IPEndPoint(IPAddress.Parse(remoteIpAddress), DranetiaConstants.SSDP_SEARCH_MULTICAST_PORT);
                var udpClient = new UdpClient();
                try
                {
                    // Binding to the agent's own IP with port 0 lets the OS pick a free port. The
                    // probe is then sent from that address, and replies to it arrive on this
                    // socket.
                    udpClient.Client.Bind(new IPEndPoint(SdkHelpers.SdkIpHelper.AgentIp(logger, AdaptorName), 0));
                    udpClient.Send(probeMessage, probeMessage.Length, ssdpMulticastEndPoint);
                    DateTime lastTime = DateTime.UtcNow;
                    // Socket.Select takes microseconds, so the millisecond constant is multiplied
                    // by 1000; for example, 3000 ms becomes 3,000,000.
                    int remainingSocketSelectTimeout = DranetiaConstants.DRANETIA_SSDP_SOCKET_SELECT_TIMEOUT_MS * 1000;
                    var socketReadList = new List<Socket>();
                    do
                    {
                        // Select removes sockets that are not readable from the list it is given.
                        // The list is therefore rebuilt before each wait, and a non-empty list
                        // afterwards means data is ready.
                        socketReadList.Clear();
                        socketReadList.Add(udpClient.Client);
                        Socket.Select(socketReadList, null, null, remainingSocketSelectTimeout);
                        // The Available check skips Receive when no datagram is queued, so Receive
                        // does not block beyond the timeout.
                        if ((socketReadList.Count > 0) && (udpClient.Client != null) && (udpClient.Client.Available > 0))
                        {
                            // IPAddress.Any with port 0 is only a placeholder, which Receive
                            // overwrites with the sender's endpoint.
                            var remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                            byte[] responseBytes = udpClient.Receive(ref remoteEndPoint);
                            // A reply is accepted only if its sender's address text equals the
                            // probed address. Replies from other devices are logged as warnings,
                            // and the loop keeps waiting for the rest of the time budget.
                            if (remoteIpAddress == remoteEndPoint.Address.ToString())
                            {
                                return Encoding.ASCII.GetString(responseBytes);
                            }
                            else
                            {
                                logger.LogWarning(AdaptorName, () => string.Format("Utils::ProbeUPnPDevice : Wrong device. Target device = {0}, Answering device = {1}.", remoteIpAddress, remoteEndPoint.Address));
                            }
                        }
                        // Elapsed time is converted to microseconds to match the Select timeout.
                        // The loop ends once the remaining budget is zero or below and falls
                        // through to a null result.
                        remainingSocketSelectTimeout -= (int)(DateTime.UtcNow - lastTime).TotalMilliseconds * 1000;
                    } while (remainingSocketSelectTimeout > 0);
                }
                finally
                {
                    // Disposing in finally closes the socket on every exit path, including the
                    // early return with a response.
                    if (udpClient != null)
                        (udpClient as IDisposable).Dispose();
                }
            }
            catch (Exception e)
            {
                LogException(logger, "Utils::ProbeUPnPDevice", e);
            }
            // Reached on timeout or after an exception; null means no matching SSDP reply was
            // obtained.
            return null;
        }


        /// <summary>
        /// Subscribe to device event services
        /// </summary>
        public static bool UPnPSubscribeToEventingService(IAdaptorLogger logger, IPEndPoint remoteEndPoint, IPEndPoint localEndPoint, Uri eventSubUrl, Uri callbackUri, out Guid sid, out TimeSpan subscriptionTimeout)
        {
            // Null checks for remoteEndPoint, eventSubUrl and callbackUri throw before any network
            // work. Every later failure returns false instead.
            if (remoteEndPoint == null)
            {
                throw new ArgumentNullException("remoteEndPoint");
            }
            if (eventSubUrl == null)
            {
                throw new ArgumentNullException("eventSubUrl");
            }
            if (callbackUri == null)
            {
                throw new ArgumentNullException("callbackUri");
            }

            // The outputs are reset first, so a false return leaves them at Guid.Empty and
            // TimeSpan.Zero. The exception is a failure on the TIMEOUT header, which happens after
            // sid has already been parsed and set.
            sid = Guid.Empty;
            subscriptionTimeout = TimeSpan.Zero;

            HttpWebResponse httpWebResp = null;
            try
            {
                Uri remoteBaseUri = new Uri(string.Format("http://{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port));
                var request = HttpWebRequest.Create(new Uri(remoteBaseUri, eventSubUrl)) as HttpWebRequest;
                // HttpWebRequest.Create returns another WebRequest type for non-HTTP schemes, so
                // the as-cast can yield null. That case returns false without logging.
                if (request == null)
                {
                    return false;
                }

                request.KeepAlive = true;
                request.Method = DranetiaConstants.UPNP_METHOD_SUBSCRIBE;
                Uri localBaseUri = new Uri(string.Format("http://{0}:{1}", localEndPoint.Address, localEndPoint.Port));
                Uri callbackUriCompleteUri = new Uri(localBaseUri, callbackUri);
                request.Headers.Add(DranetiaConstants.UPNP_HEADER_CALLBACK, String.Format("<{0}>", callbackUriCompleteUri.AbsoluteUri));
                request.Headers.Add(DranetiaConstants.UPNP_HEADER_NT, DranetiaConstants.UPNP_NT_EVENT);
                request.Headers.Add(DranetiaConstants.UPNP_HEADER_TIMEOUT, string.Format("Second-{0}", (int)subscriptionTimeout.TotalSeconds));
                // GetResponse throws WebException for error status codes, so those failures reach
                // the catch. The check below also rejects any other status that is not exactly
                // 200.
                httpWebResp = request.GetResponse() as HttpWebResponse;
                if (httpWebResp == null)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPSubscribeToEventingService : Failed to get response to SUBSCRIBE request from device {0}.", remoteEndPoint.Address));
                    return false;
                }

                if (httpWebResp.StatusCode != HttpStatusCode.OK)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPSubscribeToEventingService : Device {0} returned status {1} to SUBSCRIBE request.", remoteEndPoint.Address, httpWebResp.StatusCode));
                    return false;
                }

                // WebHeaderCollection.Get matches header names case-insensitively and returns null
                // when the header is absent.
                string sidHeaderValue = httpWebResp.Headers.Get(DranetiaConstants.UPNP_HEADER_SID);
                if (sidHeaderValue == null)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPSubscribeToEventingService : SUBSCRIBE response from device {0} does not contain {1} header.", remoteEndPoint.Address, DranetiaConstants.UPNP_HEADER_SID));
                    return false;
                }
                // Remove "uuid:" from sid string
                sidHeaderValue = sidHeaderValue.Substring(5);
                // The preceding Substring(5) drops the first five characters whatever they are,
                // which removes the 'uuid:' prefix of a well-formed SID. A header shorter than
                // five characters throws and ends in the catch. TryParse leaves sid at Guid.Empty
                // when it fails.
                if (!Guid.TryParse(sidHeaderValue, out sid))
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPSubscribeToEventingService : SID could not be extracted from SID header {0} from device {1}.", sidHeaderValue, remoteEndPoint.Address));
                    return false;
                }

                string timeoutHeaderValue = httpWebResp.Headers.Get(DranetiaConstants.UPNP_HEADER_TIMEOUT);
                if (timeoutHeaderValue == null)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPSubscribeToEventingService : SUBSCRIBE response from device {0} does not contain {1} header.", remoteEndPoint.Address, DranetiaConstants.UPNP_HEADER_TIMEOUT));
                    return false;
                }
                // The value must contain 'Second-' followed by decimal digits. For example,
                // 'Second-1800' yields 1800 seconds (30 minutes), while 'Second-infinite' or a
                // number beyond int range fails and returns false.
                Match timeoutHeaderValueMatch = Regex.Match(timeoutHeaderValue, "Second-(\\d+)");
                int timeout;
                if (!timeoutHeaderValueMatch.Success || !int.TryParse(timeoutHeaderValueMatch.Groups[1].Value, out timeout))
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPSubscribeToEventingService : Failed to extract timeout value from {0} header value {1} (device {2}).", DranetiaConstants.UPNP_HEADER_TIMEOUT, timeoutHeaderValue, remoteEndPoint.Address));
                    return false;
                }
                subscriptionTimeout = TimeSpan.FromSeconds(timeout);

                // True only after a 200 response with a SID and a timeout that both parse. These
                // two outputs are what the renew and unsubscribe helpers take back.
                return true;
            }
            catch (Exception e)
            {
                LogException(logger, "Utils::UPnPSubscribeToEventingService", e);
                return false;
            }
            finally
            {
                // Closing the response in finally releases the connection on every path, including
                // early returns after the response was obtained.
                if (httpWebResp != null)
                {
                    httpWebResp.Close();
                }
            }
        }

        /// <summary>
        /// Renew device event service subscription
        /// </summary>
        public static bool UPnPRenewSubscription(IAdaptorLogger logger, IPEndPoint remoteEndPoint, Uri eventSubUrl, Guid sid, TimeSpan subscriptionTimeout)
        {
            // Unlike subscribing, renewal identifies the subscription by SID and sends no
            // callback. It does not read a timeout from the response, so the caller keeps the
            // value it asked for.
            if (remoteEndPoint == null)
            {
                throw new ArgumentNullException("remoteEndPoint");
            }
            if (eventSubUrl == null)
            {
                throw new ArgumentNullException("eventSubUrl");
            }

            HttpWebResponse httpWebResp = null;
            try
            {
                Uri remoteBaseUri = new Uri(string.Format("http://{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port));
                var request = HttpWebRequest.Create(new Uri(remoteBaseUri, eventSubUrl)) as HttpWebRequest;
                if (request == null)
                {
                    return false;
                }

                request.KeepAlive = true;
                request.Method = DranetiaConstants.UPNP_METHOD_RENEW;
                // Guid.ToString uses the default hyphenated lowercase form, so the header reads
                // 'uuid:' followed by that text. The TIMEOUT header asks for whole seconds of
                // subscriptionTimeout, so 30.9 s is cast down to 'Second-30'.
                request.Headers.Add(DranetiaConstants.UPNP_HEADER_SID, "uuid:" + sid);
                request.Headers.Add(DranetiaConstants.UPNP_HEADER_TIMEOUT, string.Format("Second-{0}", (int)subscriptionTimeout.TotalSeconds));
                // As in subscribing, error statuses arrive in the catch as WebException, and only
                // 200 passes the check below.
                httpWebResp = request.GetResponse() as HttpWebResponse;
                if (httpWebResp == null)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPRenewSubscription : Failed to get response to SUBSCRIBE request from device {0}.", remoteEndPoint.Address));
                    return false;
                }

                if (httpWebResp.StatusCode != HttpStatusCode.OK)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPRenewSubscription : Device {0} returned status {1} to SUBSCRIBE request.", remoteEndPoint.Address, httpWebResp.StatusCode));
                    return false;
                }

                string sidHeaderValue = httpWebResp.Headers.Get(DranetiaConstants.UPNP_HEADER_SID);
                if (sidHeaderValue == null)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPRenewSubscription : SUBSCRIBE response from device {0} does not contain {1} header.", remoteEndPoint.Address, DranetiaConstants.UPNP_HEADER_SID));
                    return false;
                }
                // Remove "uuid:" from sid string
                sidHeaderValue = sidHeaderValue.Substring(5);
                Guid responseSid;
                // As in subscribing, the first five characters of the header are dropped before
                // parsing.
                if (!Guid.TryParse(sidHeaderValue, out responseSid))
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPRenewSubscription : SID could not be extracted from SID header {0} from device {1}.", sidHeaderValue, remoteEndPoint.Address));
                    return false;
                }
                // A device that answers with a different SID counts as a failure. A true result
                // therefore means the same subscription was extended.
                if (!sid.Equals(responseSid))
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPRenewSubscription : SID mismatch. SID in request ({0}) does not match SID in response ({1}) from device {2}.", sid, responseSid, remoteEndPoint.Address));
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                LogException(logger, "Utils::UPnPRenewSubscription", e);
                return false;
            }
            finally
            {
                if (httpWebResp != null)
                {
                    httpWebResp.Close();
                }
            }
        }

        /// <summary>
        /// Unsubscribe from device event services
        /// </summary>
        public static bool UPnPUnsubscribeFromEventingService(IAdaptorLogger logger, IPEndPoint remoteEndPoint, Uri eventSubUrl, Guid sid)
        {
            // Sends only the SID. Success is any 200 response, and no response headers are
            // checked.
            if (remoteEndPoint == null)
            {
                throw new ArgumentNullException("remoteEndPoint");
            }
            if (eventSubUrl == null)
            {
                throw new ArgumentNullException("eventSubUrl");
            }
            HttpWebResponse httpWebResp = null;
            try
            {
                Uri remoteBaseUri = new Uri(string.Format("http://{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port));
                var request = HttpWebRequest.Create(new Uri(remoteBaseUri, eventSubUrl)) as HttpWebRequest;
                if (request == null)
                {
                    return false;
                }

                request.KeepAlive = true;
                request.Method = DranetiaConstants.UPNP_METHOD_UNSUBSCRIBE;
                request.Headers.Add(DranetiaConstants.UPNP_HEADER_SID, "uuid:" + sid);
                httpWebResp = request.GetResponse() as HttpWebResponse;
                if (httpWebResp == null)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPUnsubscribeFromEventingService : Failed to get response to SUBSCRIBE request from device {0}.", remoteEndPoint.Address));
                    return false;
                }

                if (httpWebResp.StatusCode != HttpStatusCode.OK)
                {
                    logger.LogError(AdaptorName, () => string.Format("Utils::UPnPUnsubscribeFromEventingService : Device {0} returned status {1} to SUBSCRIBE request.", remoteEndPoint.Address, httpWebResp.StatusCode));
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                LogException(logger, "Utils::UPnPUnsubscribeFromEventingService", e);
                return false;
            }
            finally
            {
                if (httpWebResp != null)
                {
                    httpWebResp.Close();
                }
            }
        }

        /// <summary>
        /// Retrieve device socket from url
        /// </summary>
        public static IPEndPoint GetDeviceEndPointFromUrl(IAdaptorLogger logger, string url)
        {
            // Null or empty input throws, unlike the other failures, which are logged and return
            // null.
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentException("Invalid url. Null or empty sring.", "url");
            }

            try
            {

                // Trim removes the characters of the service specifier from both ends of the URL.
                // What remains is expected to start with host[:port] and contain a '/' before the
                // path.
                string baseUrl = url.Trim(DranetiaConstants.HTTP_SERVICE_SPECIFIER.ToCharArray());
                // Without a '/', IndexOf returns -1 and Substring throws, which the catch turns
                // into a null result.
                int firstSlashPos = baseUrl.IndexOf('/');
                string ipPort = baseUrl.Substring(0, firstSlashPos);
                string[] ipPortPair = ipPort.Split(new char[] { ':' });
                int port = ipPortPair.Length < 2 ? DranetiaConstants.HTTP_DEFAULT_PORT : int.Parse(ipPortPair[1]);
                return new IPEndPoint(IPAddress.Parse(ipPortPair[0]), port);
            }
            catch (Exception e)
            {
                Utils.LogException(logger, "Utils::GetDeviceEndPointFromUrl", e);
            }
            return null;
        }

        /// <summary>
        /// Create Dranetia camera information.
        /// </summary>
        public static void CreateDranetiaCameraInfo(IAdaptorLogger logger, IPEndPoint deviceEndpoint, NetworkCredential deviceCredentials, Dictionary<string, string> uPnpDeviceInfo, out DranetiaCameraInformation camInfo)
        {
            // camInfo stays null if any required key is missing, the web service port is not an
            // integer, or deviceEndpoint or deviceCredentials is null. This is because the object
            // is assigned only after the whole initializer succeeds, so callers must check it.
            camInfo = null;
            try
            {
                camInfo = new DranetiaCameraInformation
                    {
                        Server = uPnpDeviceInfo[DranetiaConstants.DEVICE_SERVER_KEY],
                        MacAddress = uPnpDeviceInfo[DranetiaConstants.MAC_ADDRESS_KEY],
                        IpAddress = deviceEndpoint.Address.ToString(),
                        HttpPort = deviceEndpoint.Port,
                        UserName = deviceCredentials.UserName,
                        Password = deviceCredentials.Password,
                        WebServicePort = Int32.Parse(uPnpDeviceInfo[DranetiaConstants.WEB_SERVICE_PORT_KEY]),
                        SerialNumber = uPnpDeviceInfo[DranetiaConstants.SERIAL_NUMBER_KEY],
                        Model = uPnpDeviceInfo[DranetiaConstants.MODEL_KEY]
                    };

                // Any entry whose key contains at least one web service type tag is registered as
                // a supported web service, with its key and value; a tag present makes Split yield
                // more than one piece. An exception in this loop leaves camInfo set, holding only
                // the services added so far.
                foreach (var portInfo in uPnpDeviceInfo)
                {
                    if (portInfo.Key.Split(DranetiaConstants.DRANETIA_WEBSERVICE_TYPE_TAGS, StringSplitOptions.None).Length > 1)
                    {
                        camInfo.AddSupportedWebService(portInfo.Key, portInfo.Value);
                    }

                }
            }
            catch (Exception e)
            {
                Utils.LogException(logger, "Utils::ConvertDiscoveryInfoToCameraInfo", e);
            }
        }

        /// <summary>
        /// Convert from Dranetia camera to SDK status
        /// </summary>
        /// <param name="status">Status from Dranetia camera</param>
        /// <returns>SDK status</returns>
        public static SdkStatusEnum ConvertOperationStatus(OperationStatus status)
        {
            // Both OperationFailed and NetworkCommunicationError become NetworkCommunicationError,
            // and EndpointInformationNotAvailable becomes MissingMandatoryData. Any value not
            // listed becomes UnspecifiedFailure.
            switch (status)
            {
                case OperationStatus.OperationOk:
                    return SdkStatusEnum.OperationOk;

                case OperationStatus.NetworkCommunicationError:
                    return SdkStatusEnum.NetworkCommunicationError;

                case OperationStatus.EndpointInformationNotAvailable:
                    return SdkStatusEnum.MissingMandatoryData;

                case OperationStatus.OperationFailed:
                    return SdkStatusEnum.NetworkCommunicationError;

                case OperationStatus.AuthenticationFailed:
                    return SdkStatusEnum.AuthenticationFailed;

                default:
                    return SdkStatusEnum.UnspecifiedFailure;
            }

        }


        /// <summary>
        /// Helper function for load the Adaptor config of the input IP camera 
        /// </summary>
        public static AdaptorConfig LoadConfig(IAdaptorLogger logger, string model, VideoInputStandardEnum standard,
            out DeviceCertificationLevel certificationLevel, out SdkStatusEnum sdkStatus)
        {
            // Only NTSC maps to NTSC; every other input standard loads the PAL variant.
            var videoStandard = standard == VideoInputStandardEnum.NTSC ? VideoStandard.NTSC : VideoStandard.PAL;
            // Lookup runs in three tiers: the exact model string, then a model family extracted by
            // pattern, then the manufacturer's generic config with a null model. Each tier is
            // tried only if the previous one returned null.
            AdaptorConfig adaptorConfig = AdaptorConfigParser.LoadConfig(DranetiaConstants.MANUFACTURER_NAME, videoStandard,
                                                                         model);
            if (adaptorConfig != null)
            {
                // A config with an empty LastTestedVersion is rated Recorded, and one with a
                // version is rated Minimum. The family tier repeats the same rule.
                certificationLevel = string.IsNullOrEmpty(adaptorConfig.LastTestedVersion)
                                         ? DeviceCertificationLevel.Recorded
                                         : DeviceCertificationLevel.Minimum;
                sdkStatus = SdkStatusEnum.OperationOk;
                return adaptorConfig;
            }

            // Each pattern searches anywhere in the model string, and the first one that succeeds,
            // in the order I, TI, XME, supplies the lookup value. For 'AB-TI3', only the TI
            // pattern matches, so 'TI3' is looked up.
            Match iMatch = Regex.Match(model, @"I\w(E|P)?(S|\d)(0|1)(C|DN|LW|\d+)?");
            Match tiMatch = Regex.Match(model, @"(ES)?TI\d");
            Match esMatch = Regex.Match(model, @"ES\d{2}E?");
            Match xmeMatch = Regex.Match(model, @"\w+XME");
            if (iMatch.Success || tiMatch.Success || xmeMatch.Success)
            {
                string matchValue = iMatch.Success ? iMatch.Value : (tiMatch.Success ? tiMatch.Value : xmeMatch.Value);
                adaptorConfig = AdaptorConfigParser.LoadConfig(DranetiaConstants.MANUFACTURER_NAME, videoStandard,
                                                                         matchValue);
            }

            if (adaptorConfig != null)
            {
                certificationLevel = string.IsNullOrEmpty(adaptorConfig.LastTestedVersion)
                                         ? DeviceCertificationLevel.Recorded
                                         : DeviceCertificationLevel.Minimum;
                sdkStatus = SdkStatusEnum.OperationOk;
                return adaptorConfig;
            }

            // Reached when neither the exact lookup nor the family lookup found a config. The
            // fallback is marked UnCertified whether or not it loads.
            logger.LogWarning(AdaptorName, () => string.Format("Adaptor config could not be loaded for model {0}. Trying to load a compatible one...", model));
            certificationLevel = DeviceCertificationLevel.UnCertified;
            adaptorConfig = AdaptorConfigParser.LoadConfig(DranetiaConstants.MANUFACTURER_NAME, videoStandard, null);
            if (adaptorConfig != null)
            {
                sdkStatus = SdkStatusEnum.OperationOk;
                return adaptorConfig;
            }

            // On total failure, certificationLevel stays UnCertified and null is returned with
            // UnspecifiedFailure.
            sdkStatus = SdkStatusEnum.UnspecifiedFailure;
            return null;
        }

        /// <summary>
        /// Helper function for complete the Adaptor config for the input IP camera 
        /// </summary>
        public static bool Complete(this AdaptorConfig adaptorConfig, IAdaptorLogger logger, IPEndPoint deviceEndpoint, NetworkCredential deviceCredentials, Dictionary<string, string> uPnpDevInfo,
            VideoInputStandardEnum standard)
        {
            // Rebuilds adaptorConfig's capture modes from the live camera and returns false when
            // it cannot. A false return before the capture-mode loop leaves the config untouched.
            // camInfo may be null if CreateDranetiaCameraInfo failed, and it is passed to the
            // factory as is.
            DranetiaCameraInformation camInfo;
            CreateDranetiaCameraInfo(logger, deviceEndpoint, deviceCredentials, uPnpDevInfo, out camInfo);
            DranetiaCamera camera;
            OperationStatus opStatus = DranetiaFactory.GetCamera(camInfo, out camera);
            if (opStatus != OperationStatus.OperationOk)
            {
                logger.LogWarning(AdaptorName, () => string.Format("Utils::Complete : Failed to get DranetiaCamera object for device @ {0} from DranetiaFactory . Resolution list in config might be inaccurate.", deviceEndpoint.Address));
                return false;
            }

            List<CompressionModeEnum?> supportedCompressionModes;
            // Failure here ends completion, because every later query needs a chosen compression
            // mode.
            opStatus = camera.GetCapabilityVideoCompression(SdkHelpers.Converters.ConvertVideoCompressionMode, out supportedCompressionModes);
            if (opStatus != OperationStatus.OperationOk)
            {
                logger.LogWarning(AdaptorName, () => string.Format("Utils::Complete : GetCapabilityVideoCompression failed for device @ {0}. Can't populate config dynamically.", deviceEndpoint.Address));
                return false;
            }

            VideoCompressionMode compressionMode;
            // H.264 is preferred over MPEG-4. A camera offering neither, for example only MJPEG,
            // is rejected.
            if (supportedCompressionModes.Contains(CompressionModeEnum.H264))
            {
                compressionMode = VideoCompressionMode.H264;
            }
            else if (supportedCompressionModes.Contains(CompressionModeEnum.MPEG4))
            {
                compressionMode = VideoCompressionMode.MPEG4;
            }
            else
            {
                logger.LogWarning(AdaptorName, () => string.Format("Utils::Complete : Camera @ {0} does not support H.264 or MPeg4. Camera is therefore unsupported.", deviceEndpoint.Address));
                return false;
            }


            bool supDualEncoding;
            // A failed dual-encoder query is not fatal: the camera is treated as single-encoder,
            // so encoder 2 and its default are never added.
            opStatus = camera.GetCapabilityDualEncoder(compressionMode, out supDualEncoding);
            if (opStatus != OperationStatus.OperationOk)
            {
                logger.LogWarning(AdaptorName, () => string.Format("Utils::Complete : Failed to retrieve dual encoding capability from camera @ {0}. Only one encoder will be published.", deviceEndpoint.Address));
                supDualEncoding = false;
            }

            List<Resolution> supResolutions;
            // Failure here is fatal, because every capture mode is derived from this resolution
            // list.
            opStatus = camera.GetCapabilityPrimaryVideoStreamResolutions(compressionMode, out supResolutions);
            if (opStatus != OperationStatus.OperationOk)
            {
                logger.LogWarning(AdaptorName, () => string.Format("Utils::Complete : GetCapabilityPrimaryVideoStreamResolutions failed for camera @ {0}. Resolutions cannot be retrieved from camera. Can't populate config dynamically.", deviceEndpoint.Address));
                return false;
            }

            // These three lists are declared once, outside both loops, and passed by ref to every
            // frame-rate query. Whatever one call leaves in them is what the next call, and the
            // next capture mode, sees.
            List<float> frameRateList = null;
            List<Resolution> secondaryEncResolutionList = null;
            List<float> secondaryEncFrameRateList = null;
            // Existing capture modes are replaced, not merged.
            adaptorConfig.SupportedCaptureModes = new List<CaptureMode>();
            // Full-screen is built first, so when both modes exist the full-screen one is first in
            // the list and becomes the default.
            foreach (string captureModeName in new[] { DranetiaConstants.CAPTURE_MODE_LITTERAL_FULLSCREEN, DranetiaConstants.CAPTURE_MODE_LITTERAL_WIDESCREEN })
            {
                List<Resolution> supResolutionsList = new List<Resolution>();
                float[] secondaryEncFrList = new float[0];

                List<Resolution> supResolutionsListForCaptureMode;
                // Resolutions are split by IsWideScreen, which tests width/height above 1.5:
                // 1280x720 goes to widescreen, while 640x480 and 720x480 go to full screen. A
                // capture mode with no resolutions is skipped entirely.
                if (DranetiaConstants.CAPTURE_MODE_LITTERAL_WIDESCREEN.Equals(captureModeName, StringComparison.InvariantCultureIgnoreCase))
                {
                    supResolutionsListForCaptureMode = supResolutions.Where(res => res.IsWideScreen()).ToList();
                }
                else
                {
                    supResolutionsListForCaptureMode = supResolutions.Where(res => !res.IsWideScreen()).ToList();
                }
                if (!supResolutionsListForCaptureMode.Any())
                {
                    continue;
                }

                // The default frame rate starts at 30 for NTSC and 25 otherwise. The primary
                // default is replaced by the highest reported rate at the largest resolution,
                // while the secondary default keeps this starting value.
                float defEncFramerate = (standard == VideoInputStandardEnum.NTSC) ? 30 : 25;
                float defSecEncFramerate = defEncFramerate;

                Resolution minRes, maxRes;
                // GetMinMaxResolution sorts this list in place by descending area, so the loop
                // below visits resolutions largest first.
                GetMinMaxResolution(supResolutionsListForCaptureMode, out minRes, out maxRes);

                List<EncoderResolutionInfo> encoderPrimaryResolutionInfo = new List<EncoderResolutionInfo>();
                foreach (Resolution supRes in supResolutionsListForCaptureMode)
                {
                    // A resolution whose frame-rate query fails is skipped and gets no primary
                    // entry. If that resolution is the largest one, the primary default keeps the
                    // standard-based rate.
                    opStatus = camera.GetCapabilityPrimaryVideoStreamFrameRates(compressionMode, supRes, ref frameRateList,
                                                                      ref secondaryEncResolutionList,
                                                                      ref secondaryEncFrameRateList);
                    if (opStatus != OperationStatus.OperationOk)
                    {
                        logger.LogWarning(AdaptorName, () => string.Format("Utils::Complete: GetCapabilityPrimaryVideoStreamFrameRates failed for camera @ {0}. Framerates cannot be retrieved from camera. Can't populate config dynamically.", deviceEndpoint.Address));
                        continue;
                    }

                    // The secondary resolutions and frame rates reported at each primary
                    // resolution are merged as unions. Encoder 2 therefore offers each distinct
                    // value once, compared with Resolution equality and exact float equality.
                    if (secondaryEncResolutionList != null)
                    {
                        supResolutionsList = supResolutionsList.Union(secondaryEncResolutionList).ToList();
                    }
                    if (secondaryEncFrameRateList != null)
                    {
                        secondaryEncFrList = secondaryEncFrList.Union(secondaryEncFrameRateList).ToArray();
                    }

                    if (supRes.Equals(maxRes))
                    {
                        defEncFramerate = frameRateList.Max();
                    }

                    // Each primary entry pairs the resolution and its mapped ID with the frame
                    // rates reported for it. The rates are copied to an array, so later calls that
                    // refill frameRateList do not change the entry.
                    encoderPrimaryResolutionInfo.Add(new EncoderResolutionInfo(supRes,
                                                                  ResolutionIDMapping.Get(supRes), frameRateList.ToArray()));
                }

                Resolution secondEncMinRes = null;
                if (supDualEncoding && supResolutionsList.Any())
                {
                    Resolution tempRes;
                    // The out parameter order is (min, max). Passing secondEncMinRes as minRes
                    // makes it receive the smallest resolution. Example: from 640x480 and 320x240,
                    // it gets 320x240.
                    GetMinMaxResolution(supResolutionsList, out secondEncMinRes, out tempRes);
                }

                // With dual encoding, the GetMinMaxResolution call above has already sorted
                // supResolutionsList by descending area, so the secondary entries come out in that
                // order. Without it, they keep their order of first appearance. Every secondary
                // resolution shares the same merged frame-rate array.
                List<EncoderResolutionInfo> encoderSecondaryResolutionInfo = null;
                if (supResolutionsList.Any())
                {
                    encoderSecondaryResolutionInfo = supResolutionsList.ConvertAll(res => new EncoderResolutionInfo(res,
                                                                  ResolutionIDMapping.Get(res), secondaryEncFrList));
                }



                Dictionary<uint, EncoderDefaultValue> defaultValues = new Dictionary<uint, EncoderDefaultValue>();
                // Encoder 1 defaults to the largest resolution of this capture mode. Encoder 2,
                // when present, defaults to the smallest secondary resolution at the
                // standard-based rate.
                defaultValues.Add(1,
                                  new EncoderDefaultValue(1, maxRes, compressionMode,
                                                          defEncFramerate));
                // Encoder 2 and its default are added under the same condition, so the defaults
                // and encoders dictionaries always have matching keys.
                if (supDualEncoding && encoderSecondaryResolutionInfo != null)
                {
                    defaultValues.Add(2,
                                      new EncoderDefaultValue(2, secondEncMinRes,
                                                              compressionMode,
                                                              defSecEncFramerate));

                }
                Dictionary<uint, Encoder> encoders = new Dictionary<uint, Encoder>();
                encoders.Add(1, new Encoder(1, new List<VideoCompressionMode>{compressionMode}, encoderPrimaryResolutionInfo, null));
                if (supDualEncoding && encoderSecondaryResolutionInfo != null)
                {
                    encoders.Add(2, new Encoder(2, new List<VideoCompressionMode>{compressionMode}, encoderSecondaryResolutionInfo, null));
                }
                // All encoders go into a single profile named '0'.
                List<EncoderProfile> encoderProfiles = new List<EncoderProfile>()
                              {
                                      new EncoderProfile("0", encoders)
                              };

                // The code after the loop reads the first capture mode, so it relies on at least
                // one mode being added here. If neither mode had resolutions, that read throws
                // ArgumentOutOfRangeException out of Complete.
                adaptorConfig.SupportedCaptureModes.Add(new CaptureMode(captureModeName, defaultValues, encoderProfiles, 1, (uint)(supDualEncoding ? 2 : 1), null));
            }
            ///// Set default capture mode to the first in the list of supported capture modes
            adaptorConfig.DefaultCaptureMode = adaptorConfig.SupportedCaptureModes[0].CaptureModeName;

            // The status of GetFirmwareVersion is not checked. The config version becomes whatever
            // string the call leaves, starting from empty, and reaching this point returns true.
            string fwVersion = String.Empty;
            camera.GetFirmwareVersion(ref fwVersion);
            adaptorConfig.AdaptorConfigVersion = fwVersion;
            return true;
        }

        /// <summary>
        /// Helper function to get the default compression mode
        /// </summary>
        /// <param name="supportedCompressionModes">List of supported compression modes</param>
        /// <returns>Default compression mode</returns>
        public static CompressionModeEnum GetDefaultCompressionMode(List<CompressionModeEnum> supportedCompressionModes)
        {
            // A single supported mode is returned as is, whatever it is; for example, [MJPEG]
            // gives MJPEG. Otherwise the order of preference is H.264, MPEG-4, then MJPEG. An
            // empty list, or one holding none of these, falls back to H.264.
            if (supportedCompressionModes.Count == 1)
            {
                return supportedCompressionModes[0];
            }

            if (supportedCompressionModes.Contains(CompressionModeEnum.H264))
            {
                return CompressionModeEnum.H264;
            }

            if (supportedCompressionModes.Contains(CompressionModeEnum.MPEG4))
            {
                return CompressionModeEnum.MPEG4;
            }

            if (supportedCompressionModes.Contains(CompressionModeEnum.MJPEG))
            {
                return CompressionModeEnum.MJPEG;
            }

            return CompressionModeEnum.H264;

        }

        /// <summary>
        /// Sets a default video stream setting (such as resolution, framerate, ...)
        /// </summary>
        /// <returns></returns>
        public static VideoStreamSettings GetDefaultVideoStreamSettings()
        {
            // Each call returns a new object, so callers may modify it. At 30 fps, a GOP of 30
            // spans one second of video. CompressionMode is left null for the caller to choose.
            VideoStreamSettings videoStreamSettings = new VideoStreamSettings
                {
                    CompressionMode = null,
                    Resolution = new Resolution(640, 480),
                    Framerate = new decimal(30.0),
                    Bitrate = 1240000,
                    Gop = 30
                };
            return videoStreamSettings;
        }

        /// <summary>
        /// Gets Minimum and Maximum resolution from list of resolutions.
        /// </summary>
        /// <param name="supResolutions">Source resolution list</param>
        /// <param name="minRes">Min resolution id</param>
        /// <param name="maxRes">Max resolution id</param>
        public static void GetMinMaxResolution(List<Resolution> supResolutions, out Resolution minRes, out Resolution maxRes)
        {
            // Both outputs are null for a null or empty list. Otherwise the caller's list itself
            // is sorted in place and so is reordered.
            minRes = maxRes = null;
            if (supResolutions == null || supResolutions.Count == 0)
            {
                return;
            }

            // The comparer returns 1 when the first area is at most the second and -1 otherwise,
            // which orders by descending width*height. For example, [320x240, 1280x720, 640x480]
            // becomes [1280x720, 640x480, 320x240], giving max 1280x720 and min 320x240.
            supResolutions.Sort((firstRes, secondRes) =>
                                       {
                                           if (firstRes.Equals(secondRes))
                                           {
                                               return 0;
                                           }
                                           return (firstRes.Width*firstRes.Height) <= (secondRes.Width*secondRes.Height) ? 1 : -1;
                                       });

            maxRes = supResolutions[0];
            minRes = supResolutions[supResolutions.Count - 1];
        }

        /// <summary>
        /// The division runs in float, so 1280/720 gives about 1.78 (widescreen) and 640/480 about
        /// 1.33 (not widescreen). A ratio of exactly 1.5, as with 720x480, is not widescreen
        /// because the test is strict. A null resolution throws.
        /// </summary>
        public static bool IsWideScreen(this Resolution res)
        {
            if (res == null)
            {
                throw new ArgumentNullException("res");
            }
            return (float)res.Width/res.Height > 1.5;
        }

    }
}

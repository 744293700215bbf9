/*
 * Sends RCP requests as query strings through an HttpCommunicationHelper and wraps the text reply
 * in an RcpResponse. Every overload funnels into SendRequest(string, out RcpResponse). That method
 * returns true only when the transport call succeeds and the reply does not contain "<err>".
 */
namespace Syravex.Vms.CameraAdaptors.Bosch.StreamConsumer.Rcp
{
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

    public class RcpHttpWrapper
    {
        private readonly HttpCommunicationHelper m_communicator;

        public RcpHttpWrapper(HttpCommunicationHelper http)
        {
            m_communicator = http;
        }

        public bool SendRequest(string req)
        {
            RcpResponse payload;
            return SendRequest(req, out payload);
        }

        public bool SendRequest(RcpRequest req)
        {
            return SendRequest(req.ToString());
        }

        public bool SendRequest(RcpRequest req, out RcpResponse payload)
        {
            return SendRequest(req.ToString(), out payload);
        }

        public bool SendRequest(string req, out RcpResponse payload)
        {
            payload = null;            
            try
            {
                string reply;
                if (m_communicator.SendRequest(req, out reply))
                {
                    // The response is built before the "<err>" check, so on a false result the
                    // caller may still get a response holding the error reply. It is null only
                    // when the transport fails or throws.
                    payload = new RcpResponse(reply);
                    if (!reply.Contains("<err>"))
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged as a warning under the fixed name "Bosch" and reported to
                // the caller as false.
                ComHelper.Logger.LogWarning(
                    "Bosch", () => "SendRequest failed due to ex=" + ex);
            }            
            return false;
        }

        public string IpAddress
        {
            get
            {
                // Returns an empty string instead of null when no communicator was given.
                return null == m_communicator ? "" : m_communicator.Host;
            }
        }
        public HttpCommunicationHelper ComHelper
        {
            get { return m_communicator; }
        }
    }
}

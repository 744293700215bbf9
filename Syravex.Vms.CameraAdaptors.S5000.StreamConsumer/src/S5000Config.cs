/*
 * Wraps one camera connection. The constructor builds a single HttpCommunicationHelper from the
 * address, port and credentials, and the request methods forward to it, so Host and Port are read
 * back from that helper. SendHttpRequest adds HTML parsing on top of SendHttpRequestList.
 * CreateRequest instead builds a fresh HttpWebRequest for the same camera without going through
 * the shared helper.
 */
using System.Net;
using Syravex.Vms.ServiceSDK.Common.Loggers;
using Syravex.Vms.ServiceSDK.Common.SdkHelpers;

namespace Syravex.Vms.CameraAdaptors.S5000.StreamConsumer
{
  public class S5000Config
  {
    #region Fields

    private readonly HttpCommunicationHelper m_httpRequest;
    private readonly NetworkCredential m_credentials;

    #endregion

    #region Properties

    private string AdaptorName { get { return m_httpRequest.AdaptorName; } }
    public IAdaptorLogger Logger { get { return m_httpRequest.Logger; } }

    #endregion Properties

    #region Public Methods

    /// <summary>
    /// credentials is dereferenced straight away, so a null argument throws NullReferenceException
    /// here.
    /// </summary>
    public S5000Config(IAdaptorLogger logger, string adaptorName, string ip, int port, NetworkCredential credentials)
    {
      m_credentials = credentials;
      m_httpRequest = new HttpCommunicationHelper(logger, adaptorName, ip, port, m_credentials.UserName, m_credentials.Password);
    }

    public override string ToString()
    {
      // Only the password is masked, so the string can go to logs; the user name appears in clear.
      return string.Format("ip = {0}, port = {1}, user = {2}, passwd = {3}", Host, Port, m_credentials.UserName, "****");
    }

    public string Host { get { return m_httpRequest.Host; } }
    public NetworkCredential Credential { get { return m_credentials; } }
    public int Port { get { return m_httpRequest.HttpPort; } }
    public string[] SendHttpRequest(string request)
    {
      bool result;
      return SendHttpRequest(request, out result);
    }

    public string[] SendHttpRequest(string request, out bool result)
    {
      string[] list = null;

      var html = SendHttpRequestList(request, out result);

      // The body is parsed only when the helper reported success and returned text; otherwise null
      // is returned and result shows whether the request itself failed.
      if (result && html != null)
      {
        list = Utils.ExtractStringArrayFromHtml(Logger, html);
      }

      return list;
    }

    public string SendHttpRequestList(string request, out bool result)
    {
      result = false;
      string response;
      // response is returned whatever the outcome, so on failure the caller gets whatever the
      // helper assigned to it alongside result false.
      if (m_httpRequest.SendRequest(request, out response))
      {
        result = true;
      }
      return response;
    }

    public bool SendRequest(string request, out string response)
    {
      return m_httpRequest.SendRequest(request, out response);
    }

    public bool SendRequest(string request)
    {
      return m_httpRequest.SendRequest(request);
    }

    public bool SendRequest(string request, out string response, out HttpStatusCode status)
    {
      return m_httpRequest.SendRequest(request, out response, out status);
    }

    /// <summary>
    /// A convenient method for creating an HttpWebRequest.
    /// </summary>
    /// <param name="path">The path to the resource on the camera.</param>
    public HttpWebRequest CreateRequest(string path)
    {
      // Builds a new request object on each call through the static helper rather than
      // m_httpRequest, using the stored user name and password.
      return HttpCommunicationHelper.CreateRequest(Logger, AdaptorName, Host, Port, path, m_credentials.UserName, m_credentials.Password);
    }

    #endregion Public Methods
  }
}

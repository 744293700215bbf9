using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using Syravex.Logging;
using Syravex.Logging.spi;

using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Remoting;
using Syravex.VideoSolutions.Helpers.Networking;
using Syravex.VideoSolutions.General;

namespace Syravex.VideoSolutions
{
  /// <summary>
  /// Represents endpoint validation functionality.
  /// </summary>
  public abstract class EndpointValidator
  {
    /// <summary>
    /// The uri schema used for endpoint validation.
    /// </summary>
    public static readonly string EndpointValidatorUri = @"###agent_service_ping###";
    /// <summary>
    /// Key under which the shared endpoint cache is stored as AppDomain data, so every validator in
    /// the domain sees the same collection.
    /// </summary>
    public static readonly string EndpointValidatorCollection = "endpoint.validator.collection";
    /// <summary>
    /// Interned string used as the lock for every read and write of the shared cache; all static
    /// methods below lock on it.
    /// </summary>
    private static readonly string m_lockGuid = Guid.Empty.ToString();

    private readonly Uri m_endpoint;
    private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(EndpointValidator));
    /// <summary>
    /// Once an hour the whole cache is cleared inside IsEndpointValid, so stale entries are rebuilt
    /// and pinged again.
    /// </summary>
    private static readonly TimeSpan s_endpointCleanupTime = new TimeSpan(1, 0, 0); // cleanup time is 1 hour
    private static DateTime s_lastCleanupTime = DateTime.Now;

    /// <summary>
    /// Validates that the endpoint is valid.
    /// </summary>
    /// <param name="receiveTimeout"></param>
    /// <param name="serviceId"></param>
    /// <returns></returns>
    public abstract bool Validate(int receiveTimeout, string serviceId);

    /// <summary>
    /// Creates a new endpoint validator.
    /// </summary>
    /// <param name="endpoint">The endpoint to be validated.</param>
    protected EndpointValidator(string endpoint)
    {
      if (endpoint == null) throw new ArgumentNullException("endpoint");

      try
      {
        this.m_endpoint = new Uri(endpoint);

        // Resolve hostname -> IpAddress
        if (this.m_endpoint.HostNameType == UriHostNameType.Dns)
        {
          // A hostname here is logged as an error with the call stack, so callers passing names
          // instead of addresses can be traced.
          StackTrace stackTrace = new StackTrace(true);

          string message = string.Empty;
          message += "*************************************************************************************";
          message += "\n*********** EndpointValidator received a endpoint with a hostname: " + endpoint;
          message += "\n*********** Callstack: \n" + stackTrace.ToString();
          message += "\n*************************************************************************************";
          s_logger.SystemLogger.Error(message);

          // Without a directory service setting, or with one given by hostname, the endpoint's
          // first IPv4 address is taken; else the one on the directory service's subnet.
          string upstreamEndpoint = ConfigurationSettings.DirectoryServiceEndpoint;
          bool hasUpstream = upstreamEndpoint.Length > 0;
          IPAddress upstreamIp = null;
          if (hasUpstream) IPAddress.TryParse(new Uri(upstreamEndpoint).Host, out upstreamIp);
          
          this.m_endpoint = IPHelper.DnsResolve(this.m_endpoint, hasUpstream, upstreamIp);
        }

      }
      catch (Exception e)
      {
        ExceptionManager.Publish(e);
        // Any parse or resolve failure becomes an ArgumentException; the inner exception keeps the
        // cause.
        throw new ArgumentException("The endpoint is invalid.", "endpoint", e);
      }
    }
    /// <summary>
    /// The endpoint to validate.
    /// </summary>
    public Uri Endpoint
    {
      get { return this.m_endpoint; }
    }
    /// <summary>
    /// Returns an endpoint validator for the given endpoint uri.
    /// </summary>
    /// <param name="endpoint">The endpoint for which to get a validator.</param>
    /// <returns>Returns an endpoint validator for the given endpoint uri.</returns>
    public static EndpointValidator GetValidator(string endpoint)
    {
      try
      {
        Uri uri = new Uri(endpoint);

        // Only http and tcp schemes get a validator; any other scheme returns null, so callers
        // must check for it.
        if (uri.Scheme == Uri.UriSchemeHttp) return new HttpEndpointValidator(endpoint);
        else if (uri.Scheme == @"tcp") return new TcpEndpointValidator(endpoint);
        else return null;
      }
      catch (Exception e)
      {
        ExceptionManager.Publish(e);
        throw new ArgumentException("The endpoint", "endpoint", e);
      }
    }
    /// <summary>
    /// Returns the first entry whose literal IP lies on the same subnet as the reference, and sets
    /// index to its position or to -1 when none is found. Hostname entries are skipped. The
    /// reference host must be a literal IP or Parse throws.
    /// </summary>
    public static Uri GetIPAddressOnSameNetwork(IList<Uri> uris, Uri reference, out int index)
    {
      IPAddress referenceIp = IPAddress.Parse(reference.Host);
      index = 0;

      foreach (Uri compare in uris)
      {
        IPAddress compareIp;
        if (IPAddress.TryParse(compare.Host, out compareIp))
          if (IPHelper.AreOnSameSubnetAsLocalHost(referenceIp, compareIp))
          {
            if (s_logger.SystemLogger.IsDebugEnabled)
              s_logger.SystemLogger.Debug(String.Format("Following Ips are on the same network. Referenre={0}, ip={1}", reference, compare));

            return compare;
          }

        // The counter is advanced for every entry, parsed or not, so index always matches the
        // position in the list.
        index++;
      }

      index = -1;
      return null;
    }
    /// <summary>
    /// Cached-valid endpoints come first, then the rest, in input order. With a preferred network,
    /// the first same-subnet entry in each group is swapped to the front of that group, and again
    /// to the front of the joined list. Example: valid [A,B], invalid [C,D], with D on the subnet
    /// gives [A,B,D,C], then D swaps with A to give [D,B,A,C].
    /// </summary>
    public static List<Uri> GetOptimizedSearchingUriList(IList<Uri> endpoints, Uri preferredNetwork)
    {
      List<Uri> listValid = new List<Uri>();
      List<Uri> listInvalid = new List<Uri>();

      lock (m_lockGuid)
      {
        EndpointInfoCollection endpointsCollection = EndpointValidator.GetEndpointInfoCollection();

        foreach (Uri endpoint in endpoints)
        {
          // Looking up an endpoint adds a not-yet-valid entry for it to the cache, so unknown
          // endpoints end up in the invalid group.
          EndpointInfo info = GetEndpointInfo(endpointsCollection, endpoint.Authority, endpoint.Host, endpoint.Port);
          if (info.m_valid)
          {
            listValid.Add(endpoint);
          }
          else
          {
            // not found, but may be can be pinged
            listInvalid.Add(endpoint);
          }
        }
      }

      if (preferredNetwork != null)
      {
        SetFirstIndexToBeOnSameNetworkAsPreferredOne(listValid, preferredNetwork);
        SetFirstIndexToBeOnSameNetworkAsPreferredOne(listInvalid, preferredNetwork);
      }

      List<Uri> list = new List<Uri>();
      foreach (Uri uri in listValid) list.Add(uri);
      foreach (Uri uri in listInvalid) list.Add(uri);

      if (preferredNetwork != null)
        SetFirstIndexToBeOnSameNetworkAsPreferredOne(list, preferredNetwork);

      return list;
    }
    /// <summary>
    /// Swaps rather than inserts, so the entry that was first moves to the matched slot and the
    /// list length does not change. Lists of zero or one entry are left alone.
    /// </summary>
    private static void SetFirstIndexToBeOnSameNetworkAsPreferredOne(IList<Uri> uris, Uri preferredNet)
    {
      int index;
      Uri first;
      if (uris.Count > 1
        && EndpointValidator.GetIPAddressOnSameNetwork(uris, preferredNet, out index) != null)
      {
        first = uris[index];
        uris[index] = uris[0];
        uris[0] = first;
      }
    }
    /// <summary>
    /// Must be called under the lock, because the check and the create are not atomic. Because the
    /// collection lives in AppDomain data, it is shared by all callers in the domain.
    /// </summary>
    public static EndpointInfoCollection GetEndpointInfoCollection()
    {
      EndpointInfoCollection coll = AppDomain.CurrentDomain.GetData(EndpointValidatorCollection) as EndpointInfoCollection;
      if (coll == null)
      {
        coll = new EndpointInfoCollection();
        AppDomain.CurrentDomain.SetData(EndpointValidatorCollection, coll);
      }

      return coll;
    }
    /// <summary>
    /// Keyed by authority, host:port, and creates the entry if it is missing. The lookup-or-create
    /// is not atomic, so callers hold the lock.
    /// </summary>
    public static EndpointInfo GetEndpointInfo(EndpointInfoCollection _endpointsCollection, string _authority, string _endpoint, int _port)
    {
      EndpointInfo info = _endpointsCollection[_authority] as EndpointInfo;
      if (info == null)
      {
        info = new EndpointInfo();
        info.m_endpoint = _endpoint;
        info.m_port = _port;

        _endpointsCollection[_authority] = info;
      }

      return info;
    }
    public bool IsEndpointValid()
    {
      if (Endpoint == null)
      {
        s_logger.SystemLogger.Warn(@"IsEndpointValid: Endpoint==null!?");
        return false;
      }

      string authority = Endpoint.Authority;
      string host = Endpoint.Host;
      int port = Endpoint.Port;

      EndpointInfoCollection endpointsCollection;
      EndpointInfo info;

      lock (m_lockGuid)
      {
        endpointsCollection = EndpointValidator.GetEndpointInfoCollection();
        // The timestamp is reset before clearing, so only the first caller after the hour clears
        // the cache.
        if ((DateTime.Now - s_lastCleanupTime) >= s_endpointCleanupTime)
        {
          s_lastCleanupTime = DateTime.Now; // clear only once, no spam
          endpointsCollection.Clear();
        }
        info = EndpointValidator.GetEndpointInfo(endpointsCollection, authority, host, port);

      } // end lock

      // A new entry starts one hour in the past, so its first check pings at once as long as the
      // validation timeout is under an hour.
      TimeSpan timeFromLastVerification = DateTime.Now - info.m_lastVerified;

      // Case 1: endpoint is not valid and it is time for validation
      if (!info.m_valid
        && timeFromLastVerification.TotalSeconds > endpointsCollection.EndpointValidationTimeout) // time for validation.
      {
        // Entries that are already valid are never pinged here; they stay valid until
        // InvalidateEndpoint or the hourly clear. This update happens outside the lock.
        info.m_valid = RemotingHelper.Ping(info.m_endpoint, info.m_port, endpointsCollection.PingSendTimeout, endpointsCollection.PingReceiveTimeout);
        info.m_lastVerified = DateTime.Now;

        if (!info.m_valid && s_logger.SystemLogger.IsDebugEnabled)
        {
          string message = string.Format(@"IsEndpointValid: Ping to {0}:{1} failed", info.m_endpoint, info.m_port);
          s_logger.SystemLogger.Debug(message);
        }
      }
      // Case 2: endopoint isn't valid and it is not time for next validation -> do nothing b/c it is not valid
      else if (!info.m_valid && s_logger.SystemLogger.IsDebugEnabled)
      {
        s_logger.SystemLogger.Debug(string.Format(@"IsEndpointValid: endpoint is invalid {0}:{1} but it is not time to ping yet, last verif={2}", info.m_endpoint, info.m_port, info.m_lastVerified));
      }

      return info.m_valid;
    }
    /// <summary>
    /// Marks the endpoint invalid, creating a cache entry if needed, so the next IsEndpointValid
    /// pings it once the validation timeout has passed.
    /// </summary>
    internal static void InvalidateEndpoint(Uri uri)
    {
      EndpointInfo info;

      lock (m_lockGuid)
      {
        EndpointInfoCollection endpointsCollection = EndpointValidator.GetEndpointInfoCollection();
        info = EndpointValidator.GetEndpointInfo(endpointsCollection, uri.Authority, uri.Host, uri.Port);
      }

      info.m_valid = false;
    }
    /// <summary>
    /// Unlike the other lookup, this one does not create an entry and returns null for an unknown
    /// authority.
    /// </summary>
    internal static EndpointInfo GetEndpointInfo(Uri uri)
    {
      EndpointInfo info;

      lock (m_lockGuid)
      {
        EndpointInfoCollection endpointsCollection = EndpointValidator.GetEndpointInfoCollection();
        info = endpointsCollection[uri.Authority] as EndpointInfo;
      }

      return info;
    }
    protected bool IsServiceAlive(string serviceId)
    {
      bool isAlive = false;

      // Uses the cached or ping result first, so an endpoint known to be unreachable is never
      // asked for the remote service.
      if (!this.IsEndpointValid())
        return false;

      // The service URL is the endpoint's absolute URI with the service id appended directly, with
      // no separator added.
      IService service = SyravexActivator.GetObject(typeof(IService), this.Endpoint.AbsoluteUri + serviceId) as IService;

      if (service != null)
      {
        try
        {
          isAlive = service.IsAlive();

          if (!isAlive && s_logger.SystemLogger.IsDebugEnabled)
            s_logger.SystemLogger.Debug(string.Format(@"IsServiceAlive: IsAlive returned false for service={0}", Endpoint.AbsoluteUri + serviceId));
        }
        catch (Exception e)
        {
          string message = string.Format("EndpointValidator.IsServiceAlive: exception while trying to determine if service is alive with url=\"{0}\"", this.Endpoint.AbsoluteUri + serviceId);

          if (s_logger.SystemLogger.IsDebugEnabled)
            s_logger.SystemLogger.Debug(message + @" exception=" + e.Message);

          // A failed IsAlive call is published at debug level only and reported as not alive.
          ExceptionManager.PublishNow(e, message, Level.DEBUG);
        }
      }
      else
      {
        if (s_logger.SystemLogger.IsDebugEnabled)
          s_logger.SystemLogger.Debug(string.Format(@"IsServiceAlive: GetObject({0}) returned null!", this.Endpoint.AbsoluteUri + serviceId));
      }

      return isAlive;
    }
  }

  /// <summary>
  /// Represents http endpoint validation functionality.
  /// </summary>
  public sealed class HttpEndpointValidator : EndpointValidator
  {
    internal HttpEndpointValidator(string endpoint)
      : base(endpoint) {

    }

    /// <summary>
    /// Validates the http endpoint.
    /// </summary>
    /// <param name="receiveTimeout">Receive timeout to use when trying to connect to the http endpoint to determine if it is valid.</param>
    /// <param name="serviceId">The serviceID that is being determined for existence.</param>
    /// <returns>Returns true if the http endpoint is valid and was able to be reached within the specified timeout.  Otherwise, return false.</returns>
    public override bool Validate(int receiveTimeout, string serviceId)
    {
      if (serviceId == null) throw new ArgumentNullException("serviceId");

      try
      {
        bool isAlive = true;

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.Endpoint.ToString());
        request.Timeout = receiveTimeout;
        request.Headers[Constants.ServiceAvailable] = serviceId;

        HttpWebResponse response = null;
        try
        {
          response = (HttpWebResponse)request.GetResponse();
          if (response.StatusCode != HttpStatusCode.OK) isAlive = false;
        }
        catch (WebException e)
        {
          ExceptionManager.PublishNow(e);
          if (e.Response != null) e.Response.Close();
          isAlive = false;
        }

        if (response != null) response.Close();
        // When there is no response, or the response lacks the availability header, the result
        // falls back to the remoting IsAlive check. This means the HTTP status result is ignored
        // in that case.
        if ((response != null && (response.Headers[Constants.ServiceAvailable] == null)) || response == null)
          return this.IsServiceAlive(serviceId);

        // Only the exact header value "false" marks the service unavailable; any other value keeps
        // the status-code result.
        if (response != null && response.Headers[Constants.ServiceAvailable] == "false") isAlive = false;

        return isAlive;
      }
      catch (Exception exc)
      {
        ExceptionManager.PublishNow(exc);
        return false;
      }
    }
  }

  /// <summary>
  /// Represents tcp endpoint validation functionality.
  /// </summary>
  public sealed class TcpEndpointValidator : EndpointValidator
  {
    internal TcpEndpointValidator(string endpoint) : base(endpoint) { }
    /// <summary>
    /// Validates the tcp endpoint.
    /// </summary>
    /// <param name="receiveTimeout">Receive timeout to use when trying to connect to the tcp endpoint to determine if it is valid.</param>
    /// <param name="serviceId">The serviceID that is being determined for existence.</param>
    /// <returns>Returns true if the tcp endpoint is valid and was able to be reached within the specified timeout.  Otherwise, return false.</returns>
    public override bool Validate(int receiveTimeout, string serviceId)
    {
      if (serviceId == null) throw new ArgumentNullException("serviceId");

      return IsServiceAlive(serviceId);
    }
  }

  public sealed class EndpointInfo
  {
    public int m_port;
    public bool m_valid;
    public string m_endpoint = String.Empty;
    /// <summary>
    /// Starts one hour stale, so the first validity check is due for a ping.
    /// </summary>
    public DateTime m_lastVerified = DateTime.Now - new TimeSpan(1, 0, 0);
  }
}

namespace Syravex.VideoSolutions.WebServiceHelper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;

    /// <summary>
    /// Builds a <see cref="ServiceClient"/> for another site from the endpoints the site published.
    /// </summary>
    public static class ThinWebServiceHelper
    {
        /// <summary>
        /// One published endpoint of a site's web service: host, port and rank (the lowest rank is
        /// the preferred one).
        /// </summary>
        public class SiteEndpoint
        {
            /// <summary>
            /// Host name or address of the endpoint.
            /// </summary>
            public string Host { get; set; }

            /// <summary>
            /// TCP port of the endpoint.
            /// </summary>
            public int Port { get; set; }

            /// <summary>
            /// Rank of the endpoint; the lowest rank is tried first.
            /// </summary>
            public int Rank { get; set; }
        }

        /// <summary>
        /// Returns a client of site <paramref name="siteId"/>'s web service (SOAP over HTTP) at its
        /// lowest-ranked endpoint. Throws <see cref="ArgumentException"/> when the site has no endpoint.
        /// </summary>
        public static ServiceClient GetWebServiceClient(int siteId, List<SiteEndpoint> endpoints)
        {
            SiteEndpoint endpoint = endpoints == null ? null : endpoints.OrderBy(e => e.Rank).FirstOrDefault();
            if (endpoint == null)
            {
                throw new ArgumentException("Site " + siteId + " has no web service endpoint.", "endpoints");
            }

            Uri address = new UriBuilder(Uri.UriSchemeHttp, endpoint.Host, endpoint.Port).Uri;
            return new ServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
        }
    }
}

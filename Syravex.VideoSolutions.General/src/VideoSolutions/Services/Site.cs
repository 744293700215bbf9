using System;
using System.Collections;
using System.Text;
using Syravex.VideoSolutions.Security;

namespace Syravex.VideoSolutions
{
    /// <summary>
    /// A site as its services and clients reach it: the directory service endpoints that answer
    /// for it, and the identity the caller was given when it signed in to it.
    /// </summary>
    [Serializable]
    public partial class Site
    {
        private readonly ArrayList m_directoryServiceEndpoints = new ArrayList();

        /// <summary>Use <see cref="Create()"/>.</summary>
        protected Site()
        {
        }

        /// <summary>A site with no endpoint yet.</summary>
        public static Site Create()
        {
            return new Site();
        }

        /// <summary>A site answered for by those directory service endpoints, in that order.</summary>
        public static Site Create(Uri[] directoryServiceEndpoints)
        {
            Site site = new Site();
            if (directoryServiceEndpoints != null)
                foreach (Uri uri in directoryServiceEndpoints)
                    site.AddDirectoryServiceEndpoint(uri);
            return site;
        }

        /// <summary>The directory service endpoints (<see cref="Uri"/>s), the first one preferred.</summary>
        public IList DirectoryServiceEndpoints
        {
            get { return m_directoryServiceEndpoints; }
        }

        /// <summary>Adds a directory service endpoint after the others.</summary>
        public void AddDirectoryServiceEndpoint(Uri endpoint)
        {
            if (endpoint == null) throw new ArgumentNullException("endpoint");
            m_directoryServiceEndpoints.Add(endpoint);
        }

        /// <summary>The site's id.</summary>
        public string SiteID { get; set; }

        /// <summary>How the site checks its users' identity (its own accounts by default).</summary>
        public AuthenticationModes AuthenticationMode { get; set; }

        /// <summary>The identity given at sign-in, or null before.</summary>
        public SyravexIdentity Identity { get; set; }

        /// <summary>True once the caller signed in to the site.</summary>
        public bool IsAuthenticated
        {
            get { return Identity != null && Identity.IsAuthenticated; }
        }

        /// <summary>The directory service endpoints, separated by ';'.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (object endpoint in m_directoryServiceEndpoints)
            {
                if (text.Length > 0) text.Append(';');
                text.Append(endpoint);
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// How a site checks the identity of the users who sign in to it.
    /// </summary>
    public enum AuthenticationModes
    {
        /// <summary>With the site's own user accounts and passwords.</summary>
        Nextiva = 0,
        /// <summary>With the users' Windows accounts.</summary>
        Windows = 1,
        /// <summary>With a custom authentication provider.</summary>
        Custom = 2,
        /// <summary>With the users' Windows accounts, through Kerberos.</summary>
        WindowsKerberos = 3,
    }
}

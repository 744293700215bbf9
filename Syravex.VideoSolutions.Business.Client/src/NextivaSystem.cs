using System;

namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// The entry of the client SDK: the site the program logged in to. Other sites are reached
    /// through that site's <see cref="NextivaSite.MultiSiteHelper"/>.
    /// </summary>
    public static class NextivaSystem
    {
        private static readonly object s_Lock = new object();
        private static NextivaSite s_LoginSite;

        /// <summary>
        /// The site logged in to by <see cref="Login"/>; null before it and after Logout.
        /// </summary>
        public static NextivaSite LoginSite
        {
            get { return s_LoginSite; }
        }

        /// <summary>
        /// Logs in to the site at <paramref name="_siteEndpoint"/> (from the caller's settings) and
        /// makes it the login site. A refused password throws the SDK's authentication error and
        /// leaves the login site as it was.
        /// </summary>
        public static NextivaSite Login(string _siteEndpoint, string _userName, string _password)
        {
            NextivaSite site = new NextivaSite(_siteEndpoint);
            site.Login(_userName, _password);
            NextivaSite previous;
            lock (s_Lock)
            {
                previous = s_LoginSite;
                s_LoginSite = site;
            }
            if (previous != null)
            {
                previous.Logout();
            }
            return site;
        }

        /// <summary>
        /// Logs out of the login site.
        /// </summary>
        public static void Logout()
        {
            NextivaSite site;
            lock (s_Lock)
            {
                site = s_LoginSite;
                s_LoginSite = null;
            }
            if (site != null)
            {
                site.Logout();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface;
using Syravex.Video.Modules.Services.Interface.Data;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;
using NextivaWS = schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="ISitesManagerService"/> the shell registers in the root WorkItem: the sites of
    /// the client SDK's multi-site helper of the site logged in to, as review sites. It is also
    /// the <see cref="ISiteServiceContract"/> that the Services module's hosted service hands on to.
    /// </summary>
    public class SitesManagerService : ISitesManagerService, ISiteServiceContract
    {
        private readonly NextivaSite m_LoginSite;
        private readonly IMultiSiteHelper m_Helper;

        /// <summary>
        /// The sites of <paramref name="loginSite"/>'s multi-site helper.
        /// </summary>
        public SitesManagerService(NextivaSite loginSite)
        {
            m_LoginSite = loginSite;
            m_Helper = loginSite.MultiSiteHelper;
        }

        /// <summary>Raised when connecting to an added site fails.</summary>
        public event GenericEventHandler<LoginError> ConnectToSiteFailed;

        /// <summary>Raised with the new site's ID once a site is added.</summary>
        public event GenericEventHandler<string> AddSiteCompleted;

        /// <summary>
        /// The site groups at the root: the client SDK groups no sites, so there are none.
        /// </summary>
        public IList<IReviewSiteGroup> GetRootSiteGroups()
        {
            return new List<IReviewSiteGroup>();
        }

        /// <summary>The information of every site of the helper.</summary>
        public IList<IReviewSiteInformation> GetAllSiteInformations()
        {
            List<IReviewSiteInformation> sites = new List<IReviewSiteInformation>();
            foreach (string siteID in m_Helper.GetAllSiteIDs())
            {
                sites.Add(GetSiteInformationByResourceID(siteID));
            }
            return sites;
        }

        /// <summary>The information of the site <paramref name="siteID"/>; null when the helper has no such site.</summary>
        public IReviewSiteInformation GetSiteInformationByResourceID(string siteID)
        {
            NextivaSite site = string.IsNullOrEmpty(siteID) ? null : m_Helper.GetNextivaSite(siteID) as NextivaSite;
            if (site == null)
            {
                return null;
            }
            ReviewSiteInformation information = new ReviewSiteInformation();
            information.ResourceID = siteID;
            information.SiteID = siteID;
            information.Name = site.ToString();
            information.LoginEndpoint = site.EndpointAddress;
            // The site as the keyboards' virtual matrix names it: the SDK knows no other number for
            // it, and the keyboard commands fall back on the site ID too.
            information.VirtualMatrixSiteID = siteID;
            // The client SDK reaches a site only over the contracts of its own version.
            information.IsVersionCompatible = true;
            return information;
        }

        /// <summary>The information of the site logged in to.</summary>
        public IReviewSiteInformation GetSiteInformation()
        {
            return GetSiteInformationByResourceID(m_Helper.LoginSiteID);
        }

        /// <summary>The endpoints of every site, ranked in the order each site gives them.</summary>
        public IReviewEndPoint[] GetAllSiteEndPoints()
        {
            List<IReviewEndPoint> endPoints = new List<IReviewEndPoint>();
            foreach (string siteID in m_Helper.GetAllSiteIDs())
            {
                endPoints.AddRange(GetSiteEndpoints(siteID));
            }
            return endPoints.ToArray();
        }

        /// <summary>The endpoints of the site <paramref name="siteID"/>, ranked in the order it gives them.</summary>
        public IReviewEndPoint[] GetSiteEndpoints(string siteID)
        {
            ISiteEndPoints siteEndPoints = m_Helper.GetSiteEndPoints(siteID);
            if (siteEndPoints == null || siteEndPoints.Uris == null)
            {
                return new IReviewEndPoint[0];
            }
            IReviewEndPoint[] endPoints = new IReviewEndPoint[siteEndPoints.Uris.Length];
            for (int i = 0; i < endPoints.Length; i++)
            {
                endPoints[i] = new SiteEndPoint(i, new Uri(siteEndPoints.Uris[i]));
            }
            return endPoints;
        }

        /// <summary>The site logged in to.</summary>
        public IReviewSite GetLoginSite()
        {
            return GetReviewSiteBySiteID(m_Helper.LoginSiteID);
        }

        /// <summary>The ID of the site reached at <paramref name="siteAddress"/>; null when no site is.</summary>
        public string ContainsSite(string siteAddress)
        {
            foreach (string siteID in m_Helper.GetAllSiteIDs())
            {
                NextivaSite site = m_Helper.GetNextivaSite(siteID) as NextivaSite;
                if (site != null && SameEndpoint(site.EndpointAddress, siteAddress))
                {
                    return siteID;
                }
            }
            return null;
        }

        /// <summary>The information of the sites whose session is open.</summary>
        public IList<IReviewSiteInformation> GetConnectedSites()
        {
            List<IReviewSiteInformation> sites = new List<IReviewSiteInformation>();
            foreach (string siteID in m_Helper.GetAllSiteIDs())
            {
                INextivaSite site = m_Helper.GetNextivaSite(siteID);
                if (site != null && site.NextivaSiteStatus == NextivaStatus.Connected)
                {
                    sites.Add(GetSiteInformationByResourceID(siteID));
                }
            }
            return sites;
        }

        /// <summary>
        /// The site's clock in UTC: the client SDK gives no site clock, so the machine's UTC clock.
        /// </summary>
        public DateTime GetSiteSystemTime(IReviewSite site)
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// The site's clock in UTC: the client SDK gives no site clock, so the machine's UTC clock.
        /// </summary>
        public DateTime GetSiteSystemTime(string siteID)
        {
            return DateTime.UtcNow;
        }

        /// <summary>The number of sites in the helper.</summary>
        public int SiteCount
        {
            get { return m_Helper.SiteCount; }
        }

        /// <summary>True when the helper has the site <paramref name="id"/>.</summary>
        public bool ContainsSiteID(string id)
        {
            return !string.IsNullOrEmpty(id) && m_Helper.ContainsSite(id);
        }

        /// <summary>Not called by the modules.</summary>
        public byte[] GetCredentials()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// True when the client shows the sites added explicitly (the MultiStoreSupported setting).
        /// </summary>
        public bool IsMultiStoreSupported
        {
            get { return Setting("MultiStoreSupported"); }
        }

        /// <summary>
        /// True when the user may add sites by hand (the EnableAddSiteManually setting).
        /// </summary>
        public bool IsEnableAddSiteManually
        {
            get { return Setting("EnableAddSiteManually"); }
        }

        /// <summary>Not called by the modules.</summary>
        public void AddSiteStartAsync(string siteEndpoint, string userName, string password)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Adds the site at <paramref name="siteEndpoint"/> to the helper with the user's
        /// credentials; its ID.
        /// </summary>
        public string AddSite(string siteEndpoint, string userName, string password)
        {
            string siteID = m_Helper.AddSite(siteEndpoint, userName, password);
            if (AddSiteCompleted != null)
            {
                AddSiteCompleted(siteID);
            }
            return siteID;
        }

        /// <summary>Removes the site reached at <paramref name="siteEndpoint"/> (or whose ID it is).</summary>
        public void RemoveSite(string siteEndpoint)
        {
            string siteID = ContainsSite(siteEndpoint) ?? siteEndpoint;
            if (ContainsSiteID(siteID))
            {
                m_Helper.RemoveSite(siteID);
            }
        }

        /// <summary>Not called by the modules.</summary>
        public void CancelSiteAdd(string siteid)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Logs in to the added site <paramref name="siteId"/>; a refused login raises
        /// <see cref="ConnectToSiteFailed"/>.
        /// </summary>
        public void ConnectToSite(string siteId)
        {
            try
            {
                m_Helper.PerformLogin(siteId);
            }
            catch (ClientSDKException ex)
            {
                if (ConnectToSiteFailed != null)
                {
                    ConnectToSiteFailed(ex.HResult == ClientSDKErrors.AuthenticationFailedException
                        ? LoginError.InvalidUserNamePassword : LoginError.SiteCannotBeReached);
                }
            }
        }

        /// <summary>Not called by the modules.</summary>
        public void ConnectToSiteSync(string siteId)
        {
            throw new NotSupportedException();
        }

        /// <summary>The site <paramref name="siteID"/> as a review site; null when the helper has no such site.</summary>
        public IReviewSite GetReviewSiteBySiteID(string siteID)
        {
            IReviewSiteInformation information = GetSiteInformationByResourceID(siteID);
            if (information == null)
            {
                return null;
            }
            ReviewSite site = new ReviewSite();
            site.ResourceID = siteID;
            site.SiteID = siteID;
            site.SiteInformation = information;
            return site;
        }

        /// <summary>True when the client reaches the site <paramref name="siteID"/> over limited bandwidth.</summary>
        public bool IsLimitedClientAccordingToSiteID(string siteID)
        {
            INextivaSite site = ContainsSiteID(siteID) ? m_Helper.GetNextivaSite(siteID) : null;
            return site != null && site.GetConnectionSettings().IsBandwidthLimited;
        }

        /// <summary>True when the client reaches the site <paramref name="siteID"/> over limited bandwidth.</summary>
        public bool IsLimitedClientBySite(string siteID)
        {
            return IsLimitedClientAccordingToSiteID(siteID);
        }

        /// <summary>Not called by the modules.</summary>
        public bool IsRemoteClientBySite(string siteID)
        {
            throw new NotSupportedException();
        }

        /// <summary>The site logged in to, as the hosted service names it.</summary>
        NextivaWS.SiteInfo ISiteServiceContract.GetLoginSite()
        {
            return SiteInfo(m_Helper.LoginSiteID);
        }

        /// <summary>Every site of the helper, as the hosted service names them.</summary>
        IList<NextivaWS.SiteInfo> ISiteServiceContract.GetAllSitesInformation()
        {
            List<NextivaWS.SiteInfo> sites = new List<NextivaWS.SiteInfo>();
            foreach (string siteID in m_Helper.GetAllSiteIDs())
            {
                sites.Add(SiteInfo(siteID));
            }
            return sites;
        }

        /// <summary>The endpoint addresses of the site, in the order it gives them.</summary>
        string[] ISiteServiceContract.GetSiteEndpoints(NextivaWS.SiteID siteID)
        {
            IReviewEndPoint[] endPoints = GetSiteEndpoints(siteID.ResourceID);
            string[] addresses = new string[endPoints.Length];
            for (int i = 0; i < endPoints.Length; i++)
            {
                addresses[i] = endPoints[i].Uri.ToString();
            }
            return addresses;
        }

        /// <summary>
        /// Adds the site at <paramref name="siteEndPoint"/> with the user name and password of
        /// <paramref name="credentials"/> (the client SDK logs in with no other credentials); the
        /// task ends before this returns: completed, named by the new site's ID, or failed.
        /// </summary>
        TaskInfo ISiteServiceContract.AddSite(string siteEndPoint, Credentials credentials)
        {
            UserNameCredentials user = credentials as UserNameCredentials;
            if (user != null)
            {
                try
                {
                    return new TaskInfo(AddSite(siteEndPoint, user.UserName, user.Password), TaskStatus.Completed);
                }
                catch (ClientSDKException)
                {
                }
            }
            return new TaskInfo(siteEndPoint, TaskStatus.Failed);
        }

        /// <summary>Removes the site.</summary>
        void ISiteServiceContract.RemoveSite(NextivaWS.SiteID site)
        {
            RemoveSite(site.ResourceID);
        }

        private static NextivaWS.SiteInfo SiteInfo(string siteID)
        {
            NextivaWS.SiteInfo site = new NextivaWS.SiteInfo();
            site.ResourceID = siteID;
            return site;
        }

        private static bool Setting(string key)
        {
            bool value;
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) && value;
        }

        private static bool SameEndpoint(string endpoint, string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }
            return string.Equals(endpoint.TrimEnd('/'), address.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>One endpoint of a site and its rank.</summary>
        private class SiteEndPoint : IReviewEndPoint
        {
            public SiteEndPoint(int rank, Uri uri)
            {
                Rank = rank;
                Uri = uri;
            }

            public int Rank { get; private set; }

            public Uri Uri { get; private set; }
        }
    }
}

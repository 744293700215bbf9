using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IAuthorizationManagerService"/> the shell registers in the root WorkItem:
    /// the client's privilege checks over the sites of the client SDK's multi-site helper. The
    /// client SDK hands the client no per-privilege permissions of the logged-in user (the site's
    /// server checks each privilege on the call itself), so a privilege counts as held on a site
    /// while the user's session on that site is open.
    /// </summary>
    public class AuthorizationManagerService : IAuthorizationManagerService
    {
        private readonly IMultiSiteHelper m_Helper;

        /// <summary>The checks over the sites of <paramref name="helper"/>.</summary>
        public AuthorizationManagerService(IMultiSiteHelper helper)
        {
            m_Helper = helper;
        }

        /// <summary>True when the user holds <paramref name="_privilege"/> on the site for the component.</summary>
        public bool HasComponentPrivilegePermissions(string siteID, IReviewPrivilege _privilege, string _resourceID, ReviewPermissions _permission)
        {
            return IsLoggedIn(siteID);
        }

        /// <summary>True when the user holds both privileges on the site for the component.</summary>
        public bool HasOperationPrivilegePermissionsForComponent(string siteID, IReviewPrivilege _operationPrivilege, IReviewPrivilege _componentPrivilege, string _resourceID, ReviewPermissions _permission)
        {
            return IsLoggedIn(siteID);
        }

        /// <summary>True when the user holds <paramref name="_privilege"/> on the site <paramref name="siteID"/>.</summary>
        public bool HasPrivilegePermissions(string siteID, IReviewPrivilege _privilege, ReviewPermissions _permission)
        {
            return IsLoggedIn(siteID);
        }

        /// <summary>The IDs of the sites on which the user holds <paramref name="privilege"/>.</summary>
        public IList<string> GetAllSitesForPrivilege(IReviewPrivilege privilege)
        {
            List<string> sites = new List<string>();
            foreach (string siteID in m_Helper.GetAllSiteIDs())
            {
                if (IsLoggedIn(siteID))
                {
                    sites.Add(siteID);
                }
            }
            return sites;
        }

        /// <summary>The IDs of the sites on which the user holds every one of <paramref name="_privileges"/>.</summary>
        public IList<string> GetAllSitesForPrivileges(IReviewPrivilege[] _privileges)
        {
            return GetAllSitesForPrivilege(null);
        }

        /// <summary>True when the user holds <paramref name="privilege"/> on the site.</summary>
        public bool HasPrivilegeHint(string siteID, IReviewPrivilege privilege)
        {
            return IsLoggedIn(siteID);
        }

        /// <summary>True when the user holds every one of <paramref name="_privileges"/> on the site.</summary>
        public bool HasPrivilegeHints(string siteId, IReviewPrivilege[] _privileges)
        {
            return IsLoggedIn(siteId);
        }

        /// <summary>True when the user holds <paramref name="privilege"/> on some site.</summary>
        public bool SitesHasPrivilege(IReviewPrivilege privilege)
        {
            return GetAllSitesForPrivilege(privilege).Count > 0;
        }

        /// <summary>True when the user holds every one of <paramref name="_privileges"/> on some site.</summary>
        public bool SitesHasPrivileges(IReviewPrivilege[] _privileges)
        {
            return GetAllSitesForPrivileges(_privileges).Count > 0;
        }

        private bool IsLoggedIn(string siteID)
        {
            if (string.IsNullOrEmpty(siteID) || !m_Helper.ContainsSite(siteID))
            {
                return false;
            }
            INextivaSite site = m_Helper.GetNextivaSite(siteID);
            return site != null && site.NextivaSiteStatus == NextivaStatus.Connected && site.LoggedInUser != null;
        }
    }
}

/*
 * Permission and privilege queries, either scoped to one site ID or answered across all sites.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    public interface IAuthorizationManagerService
    {
        /// <summary>
        /// Checks a permission on one resource for a component privilege at the given site.
        /// </summary>
        bool HasComponentPrivilegePermissions(string siteID, IReviewPrivilege _privilege, string _resourceID, ReviewPermissions _permission);
        /// <summary>
        /// Takes an operation privilege together with a component privilege for the same resource
        /// and permission.
        /// </summary>
        bool HasOperationPrivilegePermissionsForComponent(string siteID, IReviewPrivilege _operationPrivilege, IReviewPrivilege _componentPrivilege, string _resourceID, ReviewPermissions _permission);
        bool HasPrivilegePermissions(string siteID, IReviewPrivilege _privilege, ReviewPermissions _permission);
        /// <summary>
        /// Returns site IDs as strings; the next overload takes an array of privileges.
        /// </summary>
        IList<string> GetAllSitesForPrivilege(IReviewPrivilege privilege);
        IList<string> GetAllSitesForPrivileges(IReviewPrivilege[] _privileges);
        bool HasPrivilegeHint(string siteID, IReviewPrivilege privilege);
        bool HasPrivilegeHints(string siteId, IReviewPrivilege[] _privileges);
        bool SitesHasPrivilege(IReviewPrivilege privilege);
        bool SitesHasPrivileges(IReviewPrivilege[] _privileges);
    }
}

// STAND-IN. The site's access control lists live in database tables (and their stored
// procedures) that the first commit does not hold, so the data layer's ACL manager cannot be
// rebuilt. This stand-in lets the code that asks for a manager run, and keeps security in force:
// it grants no right to anyone.
using System;
using System.Collections;
using System.Collections.Generic;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Security.ACL;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Gives the ACL manager that answers access questions on behalf of a token.
    /// </summary>
    public static class ACLManagerFactory
    {
        /// <summary>
        /// The ACL manager for <paramref name="token"/>.
        /// </summary>
        public static IACLManager GetManager(ISecurityToken token)
        {
            return GetManager(token, null);
        }

        /// <summary>
        /// The ACL manager for <paramref name="token"/>; <paramref name="settings"/> may be null.
        /// </summary>
        public static IACLManager GetManager(ISecurityToken token, Hashtable settings)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            return new DenyingACLManager();
        }

        /// <summary>
        /// Stand-in manager: no right on anything, no administrator, no parameter value.
        /// </summary>
        private sealed class DenyingACLManager : IACLManager
        {
            public ACLPermissionFlags GetPrivilegePermission(int securityObjectId, Guid privilegeId)
            {
                return ACLPermissionFlags.None;
            }

            public ACLPermissionFlags GetComponentPrivilegePermission(int securityObjectId, Guid privilegeId, string componentId)
            {
                return ACLPermissionFlags.None;
            }

            public ICollection<ACLPrivilegePermission> GetPrivilegePermissionList(int securityObjectId)
            {
                return new List<ACLPrivilegePermission>();
            }

            public ICollection<ACLComponentPrivilegePermission> GetComponentPrivilegePermissionList(int securityObjectId)
            {
                return new List<ACLComponentPrivilegePermission>();
            }

            public object GetParameterValue(int securityObjectId, Guid privilegeParameterId)
            {
                return null;
            }

            public bool HasAdministrativePermissions(int userId)
            {
                return false;
            }

            public void ForceRefreshAndNotifyMembers(ICollection<int> securityObjectIds)
            {
            }
        }
    }
}

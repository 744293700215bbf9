using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Security.ACL;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Gives the access control lists of the site's database: the permissions each security
    /// object (a user, group or keyboard) holds on each privilege, for the whole privilege or for
    /// one component (a camera, a server...), and its privilege parameter values.
    /// </summary>
    public static class ACLManagerFactory
    {
        /// <summary>
        /// The ACL manager reading the database of <paramref name="token"/>.
        /// </summary>
        public static IACLManager GetManager(ISecurityToken token)
        {
            return GetManager(token, null);
        }

        /// <summary>
        /// The ACL manager reading the database of <paramref name="token"/>; the settings are
        /// not used by this manager.
        /// </summary>
        public static IACLManager GetManager(ISecurityToken token, Hashtable settings)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            return new DatabaseACLManager(token);
        }

        /// <summary>
        /// Reads the ACL tables on each call: a privilege's permissions are those of its rows for
        /// the security object; a component's are those of its own rows, else the privilege's.
        /// </summary>
        private sealed class DatabaseACLManager : DataAccessBase, IACLManager
        {
            private const string SelectPermissions = "SELECT privilegeid, componentid, permissions FROM aclprivilegepermissions WHERE securityobjectid = @securityobjectid";

            public DatabaseACLManager(ISecurityToken token)
                : base(token)
            {
            }

            public ACLPermissionFlags GetPrivilegePermission(int securityObjectId, Guid privilegeId)
            {
                return Flags(Permissions(securityObjectId, " AND privilegeid = @privilegeid AND componentid IS NULL", privilegeId, null));
            }

            public ACLPermissionFlags GetComponentPrivilegePermission(int securityObjectId, Guid privilegeId, string componentId)
            {
                DataRowCollection rows = Permissions(securityObjectId, " AND privilegeid = @privilegeid AND componentid = @componentid", privilegeId, componentId);
                return rows.Count > 0 ? Flags(rows) : GetPrivilegePermission(securityObjectId, privilegeId);
            }

            public ICollection<ACLPrivilegePermission> GetPrivilegePermissionList(int securityObjectId)
            {
                List<ACLPrivilegePermission> list = new List<ACLPrivilegePermission>();
                foreach (DataRow row in Permissions(securityObjectId, " AND componentid IS NULL ORDER BY privilegeid", null, null))
                {
                    list.Add(new ACLPrivilegePermission((Guid)row["privilegeid"], (ACLPermissionFlags)Convert.ToInt32(row["permissions"])));
                }
                return list;
            }

            public ICollection<ACLComponentPrivilegePermission> GetComponentPrivilegePermissionList(int securityObjectId)
            {
                List<ACLComponentPrivilegePermission> list = new List<ACLComponentPrivilegePermission>();
                foreach (DataRow row in Permissions(securityObjectId, " AND componentid IS NOT NULL ORDER BY privilegeid, componentid", null, null))
                {
                    list.Add(new ACLComponentPrivilegePermission((Guid)row["privilegeid"], (ACLPermissionFlags)Convert.ToInt32(row["permissions"]), (string)row["componentid"]));
                }
                return list;
            }

            /// <summary>The security object's value of the parameter: a number when it reads as one; null when it has none.</summary>
            public object GetParameterValue(int securityObjectId, Guid privilegeParameterId)
            {
                string value = CallGetScalar("SELECT parametervalue FROM aclparametervalues WHERE securityobjectid = @securityobjectid AND parameterid = @parameterid",
                    new ArrayList { new SyravexSqlParameter("@securityobjectid", securityObjectId), new SyravexSqlParameter("@parameterid", privilegeParameterId) }) as string;
                int number;
                return value != null && int.TryParse(value, out number) ? (object)number : value;
            }

            public bool HasAdministrativePermissions(int userId)
            {
                return Convert.ToInt32(CallGetScalar("SELECT COUNT(*) FROM users WHERE userid = @userid AND isadministrator = @isadministrator",
                    new ArrayList { new SyravexSqlParameter("@userid", userId), new SyravexSqlParameter("@isadministrator", true) })) > 0;
            }

            /// <summary>
            /// This manager keeps no copy of the lists: every call reads the tables, so there is
            /// nothing to refresh.
            /// </summary>
            public void ForceRefreshAndNotifyMembers(ICollection<int> securityObjectIds)
            {
            }

            private DataRowCollection Permissions(int securityObjectId, string where, Guid? privilegeId, string componentId)
            {
                IList sqlparams = new ArrayList { new SyravexSqlParameter("@securityobjectid", securityObjectId) };
                if (privilegeId.HasValue)
                {
                    sqlparams.Add(new SyravexSqlParameter("@privilegeid", privilegeId.Value));
                }
                if (componentId != null)
                {
                    sqlparams.Add(new SyravexSqlParameter("@componentid", componentId));
                }
                return CallReader(new DataSet(), SelectPermissions + where, sqlparams).Tables[0].Rows;
            }

            private static ACLPermissionFlags Flags(DataRowCollection rows)
            {
                ACLPermissionFlags flags = ACLPermissionFlags.None;
                foreach (DataRow row in rows)
                {
                    flags |= (ACLPermissionFlags)Convert.ToInt32(row["permissions"]);
                }
                return flags;
            }
        }
    }
}

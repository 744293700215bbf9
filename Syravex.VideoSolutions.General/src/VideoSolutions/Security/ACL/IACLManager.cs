using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Security.ACL
{
    /// <summary>The rights an ACL grants on a privilege.</summary>
    [Flags]
    public enum ACLPermissionFlags
    {
        /// <summary>No right.</summary>
        None = 0,
        /// <summary>May read.</summary>
        Read = 1,
        /// <summary>May write.</summary>
        Write = 2,
        /// <summary>May create.</summary>
        Create = 4,
        /// <summary>May delete.</summary>
        Delete = 8,
        /// <summary>Every right.</summary>
        Full = Read | Write | Create | Delete,
    }

    /// <summary>The rights a security object has on one privilege.</summary>
    [Serializable]
    public class ACLPrivilegePermission
    {
        /// <summary>The rights on <paramref name="privilegeId"/>.</summary>
        public ACLPrivilegePermission(Guid privilegeId, ACLPermissionFlags permissions)
        {
            PrivilegeID = privilegeId;
            Permissions = permissions;
        }

        /// <summary>The privilege.</summary>
        public Guid PrivilegeID { get; private set; }

        /// <summary>The rights granted.</summary>
        public ACLPermissionFlags Permissions { get; private set; }
    }

    /// <summary>The rights a security object has on one privilege of one component (a camera, a monitor...).</summary>
    [Serializable]
    public class ACLComponentPrivilegePermission : ACLPrivilegePermission
    {
        /// <summary>The rights on <paramref name="privilegeId"/> for component <paramref name="componentId"/>.</summary>
        public ACLComponentPrivilegePermission(Guid privilegeId, ACLPermissionFlags permissions, string componentId)
            : base(privilegeId, permissions)
        {
            ComponentID = componentId;
        }

        /// <summary>The component.</summary>
        public string ComponentID { get; private set; }
    }

    /// <summary>The version of the access rights; it changes each time they are refreshed.</summary>
    [Serializable]
    public class ACLVersion
    {
        /// <summary>Version <paramref name="value"/>.</summary>
        public ACLVersion(long value)
        {
            Value = value;
        }

        /// <summary>The version number.</summary>
        public long Value { get; private set; }
    }

    /// <summary>
    /// The access rights of the site's security objects (users, groups, keyboards), as the data
    /// layer's ACL manager serves them.
    /// </summary>
    public interface IACLManager
    {
        /// <summary>The rights of security object <paramref name="securityObjectId"/> on a privilege.</summary>
        ACLPermissionFlags GetPrivilegePermission(int securityObjectId, Guid privilegeId);

        /// <summary>The rights of a security object on a privilege of one component.</summary>
        ACLPermissionFlags GetComponentPrivilegePermission(int securityObjectId, Guid privilegeId, string componentId);

        /// <summary>Every privilege right of a security object.</summary>
        ICollection<ACLPrivilegePermission> GetPrivilegePermissionList(int securityObjectId);

        /// <summary>Every component privilege right of a security object.</summary>
        ICollection<ACLComponentPrivilegePermission> GetComponentPrivilegePermissionList(int securityObjectId);

        /// <summary>The value of a privilege parameter for a security object (null when not set).</summary>
        object GetParameterValue(int securityObjectId, Guid privilegeParameterId);

        /// <summary>True when the user belongs to an administrative role.</summary>
        bool HasAdministrativePermissions(int userId);

        /// <summary>
        /// Reloads the rights and tells the connected members; <paramref name="securityObjectIds"/>
        /// limits it to those objects (null: all).
        /// </summary>
        void ForceRefreshAndNotifyMembers(ICollection<int> securityObjectIds);
    }
}

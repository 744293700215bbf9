using Syravex.VideoSolutions.Diagnostics.Logging;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Container for permissions associated with one priviledge.
	/// </summary>
    public class PermissionContainer
    {
		static private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
		private List<Permission> m_permissions;
		private Dictionary<string,Permission> m_permissionsByComponentId;

		/// <summary>
		/// Constructor.
		/// </summary>
		public PermissionContainer()
        {
            // With no list, Add and Remove do nothing and Count is 0 until Permissions is
            // assigned.
            m_permissions = null;
			m_permissionsByComponentId = null;
        }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="permissions">All permission for a privilege.</param>
		public PermissionContainer(List<Permission> permissions)
        {
            m_permissions = permissions;
            m_permissionsByComponentId = null;
        }

		/// <summary>
		/// Gets the number of permissions in the container.
		/// </summary>
        public int Count
        {
            get
            {
                if (m_permissions == null)
                {
                    return 0;
                }

                return m_permissions.Count;
            }
        }

		/// <summary>
		/// Duplicates are not checked to keep this operation fast.
		/// </summary>
		/// <param name="permission">Permission to be added.</param>
		public void Add(Permission permission)
        {
            if (m_permissions != null)
            {
                m_permissions.Add(permission);
				// Any change clears the cached dictionary, so the next GetPermissionsByComponentId
				// call rebuilds it.
				m_permissionsByComponentId = null;
            }
        }

		/// <summary>
		/// Removes a permission from the list.
		/// </summary>
		/// <param name="permission">Permission to be removed.</param>
        public void Remove(Permission permission)
        {
            if (m_permissions != null)
            {
                m_permissions.Remove(permission);
				m_permissionsByComponentId = null;
            }
        }

		/// <summary>
		/// Gets or sets the permissions list.
		/// </summary>
		public List<Permission> Permissions
		{
			get
			{
				return m_permissions;
			}
			set
			{
				m_permissions = value;
				m_permissionsByComponentId = null;
			}
		}

		/// <summary>
		/// Generates a dictionary of permissions, hashed by component id.
		/// </summary>
		/// <returns>Dictionary of permissions indexed by component id.</returns>
		public Dictionary<string,Permission> GetPermissionsByComponentId()
		{
			// The dictionary is built lazily. A null list is replaced by an empty one as a side
			// effect.
			if (m_permissionsByComponentId == null)
			{
				SetPermissions(m_permissions);
			}
			return m_permissionsByComponentId;
		}

		/// <summary>
		/// Checks if a given component is present in the collection of permissions and if it has Full access rights.
		/// </summary>
		/// <param name="componentId">Id of component to be checked.</param>
		/// <returns>True if the component is found and has Full access rights else returns false.</returns>
		public bool HasAccess(string componentId)
		{
			if (m_permissions != null)
			{
				// This is a linear search that uses the first matching permission. Unlike the
				// dictionary, it does not filter by privilege.
				Permission foundPermission = m_permissions.Find(delegate(Permission p) { return p.ComponentId == componentId; });

				if (foundPermission != null)
				{
					return foundPermission.FullAccess;
				}
			}

			return false;
		}

		/// <summary>
		/// Sets the permissions list and rebuilds the dictionary of permissions indexed by component id.
		/// </summary>
		/// <param name="permissions">Permissions of one privilege.</param>
		private void SetPermissions(List<Permission> permissions)
		{
			// The dictionary holds only permissions that share the privilege of the first list
			// entry. For each component id, the first one wins and later duplicates are logged and
			// left out of the dictionary but kept in the list.
			m_permissions = permissions;
			m_permissionsByComponentId = new Dictionary<string,Permission>();

			if (permissions == null)
			{
				m_permissions = new List<Permission>();
				return;
			}

			if (m_permissions.Count > 0)
			{
				string priviledgeId = m_permissions[0].PrivilegeId;
				foreach (Permission permission in m_permissions)
				{
					if (permission.PrivilegeId == priviledgeId)
					{
						if (!m_permissionsByComponentId.ContainsKey(permission.ComponentId))
						{
							m_permissionsByComponentId.Add(permission.ComponentId, permission);
						}
						else
						{
							m_logger.Warn(string.Format("Tried to add the same permission ({0}) twice in the PermissionContainer internal dictionary.", permission.ComponentId));
						}
					}
					else
					{
						m_logger.Warn(string.Format("Permission '{0}' for privilege '{1}' does not belong to privilege '{2}' like all others. Rejected.", permission.ComponentId, permission.PrivilegeId, priviledgeId));
					}
				}
			}
		}
    }
}

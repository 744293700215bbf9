/*
 * Decides which security entities the current operator may see, and caches each group's result
 * until Initialize is called again. The ViewAll administration permission makes every group
 * visible. Otherwise a group is visible only when it lacks the system-configuration permission. A
 * user is visible when it is not global and all of its groups are visible. Keyboards are always
 * visible.
 */
using System.Collections.Generic;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GroupAndMembersFilter
    {
        UserManager m_userManager;

        /// <summary>
        /// Starts as true so that the first query builds the caches. Initialize sets it to true
        /// again, which forces a rebuild on the next query.
        /// </summary>
        bool m_needInitialization = true;
        bool m_canViewAllgroups;
        Dictionary<string, GroupSecurityEntity> m_allowedGroups;
        Dictionary<string, GroupSecurityEntity> m_deniedGroups;

        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        public GroupAndMembersFilter(UserManager userManager)
        {
            m_userManager = userManager;
        }

        public void Initialize()
        {
            m_needInitialization = true;
        }

        public bool HasPermissionsToSee(SecurityEntity entity)
        {
            CheckResetCache();

            if (entity is GroupSecurityEntity)
            {
                if (m_canViewAllgroups) return true;

                // Cached results let a group skip HasSystemConfigurationPermission after its first
                // check.
                if (m_allowedGroups.ContainsKey(entity.Id)) return true;
                if (m_deniedGroups.ContainsKey(entity.Id)) return false;

                return CheckGroup(entity as GroupSecurityEntity);
            }

            if (entity is UserSecurityEntity)
            {
                // A global user is hidden whatever its groups are. A user with no groups passes
                // the loop and is visible.
                if (entity.IsGlobalUser) return false;
                foreach (GroupSecurityEntity group in entity.GetGroups())
                {
                    // This recursion goes through the group branch, so ViewAll and the cache are
                    // checked before CheckGroup runs.
                    if (!HasPermissionsToSee(group)) return false;
                }
                return true;
            }

            if (entity is KeyboardSecurityEntity) return true;

            m_logger.Error(string.Format("Type unsupported in HasPermissionsToSee: '{0}'", entity.GetType()));
            return false;
        }

        private bool CheckGroup(GroupSecurityEntity group)
        {
            // The result is inverted. For example, a group without the permission gives false,
            // lands in m_allowedGroups, and the method returns true.
            bool checkResult = group.HasSystemConfigurationPermission();

            if (checkResult) 
            {
                // The ContainsKey guards stop Add from throwing on a duplicate Id.
                if (!m_deniedGroups.ContainsKey(group.Id)) m_deniedGroups.Add(group.Id, group);
            }
            else
            {
                if (!m_allowedGroups.ContainsKey(group.Id)) m_allowedGroups.Add(group.Id, group);
            }

            return !checkResult;
        }

        private void CheckResetCache()
        {
            if (m_needInitialization)
            {
                m_needInitialization = false;
                // Permissions are read only once per Initialize, so later permission changes take
                // effect only after the next Initialize.
                ISyravexPermissions iNextivaOperator = NextivaSDKConnector.AdministrationPermissions;
                m_canViewAllgroups = iNextivaOperator.HasAnyPermission(AdministrationPermission.ViewAll);
                m_allowedGroups = new Dictionary<string, GroupSecurityEntity>();
                m_deniedGroups = new Dictionary<string, GroupSecurityEntity>();
            }
        }
    }
}

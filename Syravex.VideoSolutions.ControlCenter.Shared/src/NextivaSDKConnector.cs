using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// The administration rights the control center checks before showing or changing a part of
    /// the system's configuration.
    /// </summary>
    [Flags]
    public enum AdministrationPermission
    {
        /// <summary>No right.</summary>
        None = 0,
        /// <summary>See every part of the configuration.</summary>
        ViewAll = 1 << 0,
        /// <summary>See the roles (security groups).</summary>
        ViewRoles = 1 << 1,
        /// <summary>See the users and user groups.</summary>
        View_UsersAndUserGroups = 1 << 2,
        /// <summary>See the multi-site settings.</summary>
        View_SettingsMultisites = 1 << 3,
        /// <summary>Change the system's configuration.</summary>
        SystemConfiguration = 1 << 4,
        /// <summary>Manage the system's configuration.</summary>
        ManageSystemConfiguration = 1 << 5,
        /// <summary>Administer the system.</summary>
        SystemAdministration = 1 << 6,
        /// <summary>Configure the adaptors.</summary>
        Adaptor = 1 << 7,
        /// <summary>Configure the business logic (schedules, recording...).</summary>
        Logic = 1 << 8,
        /// <summary>Configure the event manager (alarm scenarios).</summary>
        EventManager = 1 << 9,
        /// <summary>Manage users and groups.</summary>
        UserManagement = 1 << 10,
        /// <summary>Change users.</summary>
        Users = 1 << 11,
        /// <summary>Take part in the multi-site system.</summary>
        MultiSite = 1 << 12,
        /// <summary>Administer the multi-site system.</summary>
        MultiSiteAdministration = 1 << 13,
        /// <summary>Manage the multi-site data.</summary>
        MultiSiteManagement = 1 << 14,
    }

    /// <summary>
    /// The administration rights of the user the control center is connected as.
    /// </summary>
    public interface ISyravexPermissions
    {
        /// <summary>True when the user has at least one of the rights <paramref name="permissions"/>.</summary>
        bool HasAnyPermission(AdministrationPermission permissions);
    }

    /// <summary>The connection of the control center's user: who it is and the rights it has.</summary>
    public interface ISyravexSession : ISyravexPermissions
    {
        /// <summary>The user logged in.</summary>
        string Username { get; }
    }

    /// <summary>
    /// The control center's connection to its site: the client SDK site the user logged in to,
    /// the site whose services (directory, business logic) are reached by remoting, the user and
    /// the administration rights the user's security groups give.
    /// </summary>
    public class NextivaSDKConnector : ISyravexSession
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
        private static readonly object s_lock = new object();
        private static NextivaSDKConnector s_instance;

        private readonly Business.Client.NextivaSite m_clientSite;
        private readonly Site m_site;
        private readonly string m_username;
        private readonly DateTime m_logonDateTime;
        private AdministrationPermission? m_permissions;

        private NextivaSDKConnector(Business.Client.NextivaSite clientSite, Site site, string username)
        {
            m_clientSite = clientSite;
            m_site = site;
            m_username = username;
            m_logonDateTime = DateTime.Now;
        }

        /// <summary>
        /// Logs <paramref name="username"/> in to the site: the client SDK at
        /// <paramref name="sdkEndpoint"/> (net.tcp), the site's services through its directory
        /// service at <paramref name="directoryServiceEndpoint"/> (tcp). A refused login throws and
        /// leaves the previous connection as it was.
        /// </summary>
        public static NextivaSDKConnector Connect(string sdkEndpoint, string directoryServiceEndpoint, string username, string password)
        {
            Business.Client.NextivaSite clientSite = new Business.Client.NextivaSite(sdkEndpoint);
            clientSite.Login(username, password);
            Site site = Site.Create(new[] { new Uri(directoryServiceEndpoint) });
            site.SiteID = clientSite.Name;
            // The site's services know the control center's session by the client SDK login's.
            site.Identity = new Security.SyravexIdentity(username, Business.Extended.Client.SiteSessions.GetSessionId(clientSite), null, true);
            NextivaSDKConnector connector = new NextivaSDKConnector(clientSite, site, username);
            lock (s_lock)
            {
                Disconnect();
                s_instance = connector;
                // The services' proxies and subscribers find the site under this name.
                AppDomain.CurrentDomain.SetData("site.settings", site);
            }
            s_logger.Info(string.Format("Connected to {0} as {1}.", sdkEndpoint, username));
            return connector;
        }

        /// <summary>Logs out of the site, if connected.</summary>
        public static void Disconnect()
        {
            lock (s_lock)
            {
                if (s_instance != null)
                {
                    try
                    {
                        s_instance.m_clientSite.Logout();
                    }
                    catch (Exception ex)
                    {
                        s_logger.Warn("The logout failed.", ex);
                    }
                    s_instance = null;
                    AppDomain.CurrentDomain.SetData("site.settings", null);
                }
            }
        }

        /// <summary>The current connection, or null.</summary>
        public static ISyravexSession Instance
        {
            get { lock (s_lock) { return s_instance; } }
        }

        private static NextivaSDKConnector Current
        {
            get { lock (s_lock) { return s_instance; } }
        }

        /// <summary>The site whose services are reached by remoting; null when not connected.</summary>
        public static Site NextivaSite
        {
            get { NextivaSDKConnector instance = Current; return instance == null ? null : instance.m_site; }
        }

        /// <summary>The client SDK site logged in to; null when not connected.</summary>
        public static Business.Client.NextivaSite ClientSDKSite
        {
            get { NextivaSDKConnector instance = Current; return instance == null ? null : instance.m_clientSite; }
        }

        /// <summary>The client SDK site's address; null when not connected.</summary>
        public static string NextivaSiteUri
        {
            get { NextivaSDKConnector instance = Current; return instance == null ? null : instance.m_clientSite.EndpointAddress; }
        }

        /// <summary>When the user logged in (DateTime.MinValue when not connected).</summary>
        public static DateTime LogonDateTime
        {
            get { NextivaSDKConnector instance = Current; return instance == null ? DateTime.MinValue : instance.m_logonDateTime; }
        }

        /// <summary>The rights of the connected user; none when not connected.</summary>
        public static ISyravexPermissions AdministrationPermissions
        {
            get { return (ISyravexPermissions)Instance ?? NoPermissions.Value; }
        }

        /// <summary>The user logged in; null when not connected.</summary>
        public static string Username
        {
            get { NextivaSDKConnector instance = Current; return instance == null ? null : instance.m_username; }
        }

        string ISyravexSession.Username
        {
            get { return m_username; }
        }

        /// <inheritdoc/>
        public bool HasAnyPermission(AdministrationPermission permissions)
        {
            lock (s_lock)
            {
                if (m_permissions == null)
                {
                    m_permissions = ReadPermissions();
                }
                return (m_permissions.Value & permissions) != 0;
            }
        }

        /// <summary>
        /// The rights of the user's security groups: every right for a member of the
        /// administrators group; the configuration rights for a group granted the system
        /// configuration privilege; the multi-site rights for one granted the multi-site
        /// administration privilege. A site that cannot tell gives no right (logged).
        /// </summary>
        private AdministrationPermission ReadPermissions()
        {
            AdministrationPermission granted = AdministrationPermission.None;
            try
            {
                IUserManager users = m_clientSite.GetManager<IUserManager>();
                IExSecurityGroupManager groups = m_clientSite.GetManager<IExSecurityGroupManager>();
                IUser2 user = null;
                foreach (IUser2 candidate in users.GetAllUsers())
                {
                    if (string.Equals(candidate.Login, m_username, StringComparison.OrdinalIgnoreCase))
                    {
                        user = candidate;
                    }
                }
                HashSet<string> memberOf = new HashSet<string>();
                foreach (ISecurityGroup group in users.GetAllSecurityGroupsByUser(user))
                {
                    memberOf.Add(group.Identifier.ResourceID);
                }
                foreach (IExSecurityGroup group in groups.GetAllSecurityGroups())
                {
                    if (!memberOf.Contains(group.ResourceID))
                    {
                        continue;
                    }
                    if (group.IsAdministratorsGroup)
                    {
                        return (AdministrationPermission)(-1);
                    }
                    foreach (IExPrivilegePermissions permission in group.Permissions)
                    {
                        if (permission.Permissions == Permissions.None)
                        {
                            continue;
                        }
                        if (string.Equals(permission.PrivilegeID, PrivilegeTypes.Operations.AdministratorOperations.SystemConfiguration.UniqueID, StringComparison.OrdinalIgnoreCase))
                        {
                            granted |= ConfigurationRights;
                        }
                        else if (string.Equals(permission.PrivilegeID, PrivilegeTypes.Operations.AdministratorOperations.MultiSiteAdministration.UniqueID, StringComparison.OrdinalIgnoreCase))
                        {
                            granted |= MultiSiteRights;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_logger.Error("The administration rights of " + m_username + " cannot be read.", ex);
            }
            return granted;
        }

        private const AdministrationPermission ConfigurationRights = AdministrationPermission.ViewAll | AdministrationPermission.ViewRoles
            | AdministrationPermission.View_UsersAndUserGroups | AdministrationPermission.SystemConfiguration
            | AdministrationPermission.ManageSystemConfiguration | AdministrationPermission.SystemAdministration
            | AdministrationPermission.Adaptor | AdministrationPermission.Logic | AdministrationPermission.EventManager
            | AdministrationPermission.UserManagement | AdministrationPermission.Users;

        private const AdministrationPermission MultiSiteRights = AdministrationPermission.MultiSite | AdministrationPermission.MultiSiteAdministration
            | AdministrationPermission.MultiSiteManagement | AdministrationPermission.View_SettingsMultisites;

        /// <summary>The rights when no user is connected: none.</summary>
        private sealed class NoPermissions : ISyravexPermissions
        {
            public static readonly NoPermissions Value = new NoPermissions();

            public bool HasAnyPermission(AdministrationPermission permissions)
            {
                return false;
            }
        }
    }
}

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>The IDs the site's services are registered under in its directory.</summary>
    public static class ServiceNames
    {
        /// <summary>The site's directory of services.</summary>
        public const string DirectoryService = "DirectoryService";

        /// <summary>The site's business logic service.</summary>
        public const string BusinessLogicService = "BusinessLogicService";
    }
}

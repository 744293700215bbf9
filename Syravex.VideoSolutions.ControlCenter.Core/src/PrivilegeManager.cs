/*
 * Wraps security privileges and privilege parameter values from the client SDK, and defines the
 * entity base classes used in the security hierarchy. Privilege resolves its display name and
 * description through a shared localizer, and reaches its component tree through a UserManager
 * that must be assigned first. HierarchicalEntity supplies type tests and overridable defaults for
 * entities. SecurityEntity adds group membership, permission merging and privilege-parameter
 * ranges. Each of these asks the assigned UserManager for the entity's groups and falls back to
 * null, false or the defaults when no manager is set.
 */
using System;
using System.Collections.Generic;
using SDK = Syravex.VideoSolutions.Business.Extended.Client;
using SDKClientInterfaces = Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Values seeded into parameter reads. They are returned unchanged when no group of the entity
    /// defines the parameter.
    /// </summary>
    public class ParameterValueDefaults
    {
        public const int PtzPriority = 2;

        public const int RemoteViewingBandwidth = 1024;
        public const int RemoteViewingPriority = 2;
    }

    /// <summary>
    /// A thin wrapper that keeps a reference to the SDK value, so reads and writes go straight
    /// through to that object.
    /// </summary>
    public class ParameterValue
    {
        private readonly SDK.Interfaces.IExPrivilegeParameterValue m_paramValue;

        public ParameterValue(SDK.Interfaces.IExPrivilegeParameterValue value)
        {
            m_paramValue = value;
        }

        public string PrivilegeParameterID
        {
            // The cast requires the wrapped SDK object to also implement IPrivilegeParameterValue;
            // otherwise it throws InvalidCastException.
            get { return ((IPrivilegeParameterValue)m_paramValue).PrivilegeParameterID; }
        }

        public object Value
        {
            get { return m_paramValue.ParameterValue; }
            set { m_paramValue.ParameterValue = value; }
        }

        internal SDKClientInterfaces.IExPrivilegeParameterValue SDKValue
        {
            get { return m_paramValue; }
        }
    }

    public class Privilege
    {
        #region Types
        #endregion Types

        #region Constants
        /// <summary>
        /// This prefix is prepended to each localization id to form the resource key passed to the
        /// localizer.
        /// </summary>
        private const string m_localizePrefix = "Syravex.VideoSolutions.Business.Client.Localization.Privileges!UserInterface.";
        #endregion Constants

        #region Constructors
        /// <summary>
        /// Each access builds a new instance with an empty id, name and description, no manager and
        /// no SDK privilege.
        /// </summary>
        public static Privilege Root
        {
            get
            {
                return new Privilege();
            }
        }

        #endregion Constructors

        #region Events
        #endregion Events

        #region Members
        private string m_id = string.Empty;
        private string m_name = string.Empty;
        private string m_displayName = string.Empty;
        private string m_description = string.Empty;

        private UserManager m_userManager;
        private bool m_isComponent;
        private SDKClientInterfaces.IExPrivilege m_sdkPrivilege;
        #endregion Members

        #region Enums
        #endregion Enums

        #region Global
        #endregion Global

        #region Functions

        private Privilege()
        {

        }

        public Privilege(IPrivilege privilege, bool isComponent)
        {
            m_id = privilege.UniqueID;
            m_name = privilege.Name;
            m_displayName = m_name;
            m_description = string.Empty;
            m_isComponent = isComponent;

            // Only SDK privileges carry localization ids. For any other privilege the display name
            // stays equal to the name, the description stays empty, and SDKPrivilege stays null.
            SDKClientInterfaces.IExPrivilege sdkPriv = privilege as SDKClientInterfaces.IExPrivilege;
            if (sdkPriv != null)
            {
                m_sdkPrivilege = sdkPriv;
                string id = sdkPriv.NameLocalizationID;

                if (id != null && id != string.Empty)
                {
                    string key = m_localizePrefix + id;
                    string localized = m_stringLocalizer.Localize(key);

                    // A missing or empty translation only logs a warning, and the plain name stays
                    // as the display name.
                    if (localized == null || localized == string.Empty)
                    {
                        m_logger.Warn(string.Format("No localization string found in resources ('{0}') for privilege '{1}' (guid='{2}')", key, m_name, m_id));
                    }
                    else
                    {
                        m_displayName = localized;
                    }
                }

                string descriptionID = sdkPriv.DescriptionLocalizationID;

                if (descriptionID != null && descriptionID != string.Empty)
                {
                    string key = m_localizePrefix + descriptionID;
                    string localized = m_stringLocalizer.Localize(key);

                    if (localized == null || localized == string.Empty)
                    {
                        m_logger.Warn(string.Format("No localization string found in resources ('{0}') for privilege description '{1}' (guid='{2}')", key, m_name, m_id));
                    }
                    else
                    {
                        m_description = localized;
                    }
                }
            }
        }

        /// <summary>
        /// These static fields are initialized before any instance constructor runs, so the
        /// constructor above can use them even though they are declared after it.
        /// </summary>
        static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        static StringLocalizer m_stringLocalizer = new StringLocalizer();

        /// <summary>
        /// Write-only link to the UserManager. GetComponents depends on it being set.
        /// </summary>
        internal UserManager Manager
        {
            set { m_userManager = value; }
        }

        public string Description
        {
            get { return m_description; }
        }

        public string Id
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
        }

        public bool IsComponentPrivilege
        {
            get { return m_isComponent; }
        }

        /// <summary>
        /// Returns null, and logs an error, when no manager has been assigned yet. Otherwise the
        /// manager builds the component tree for this privilege.
        /// </summary>
        public Node<ISecurityComponent> GetComponents()
        {
            if (m_userManager == null)
            {
                m_logger.Error("Accessing Privilege.GetComponents before the manager was set. Returning null tree.");
                return null;
            }

            return m_userManager.GetComponents(this);
        }

        public SDKClientInterfaces.IExPrivilege SDKPrivilege
        {
            get { return m_sdkPrivilege; }
        }

        #endregion Functions
    }

    public abstract class HierarchicalEntity : IHierarchicalEntity
    {
        #region Constants
        /// <summary>
        /// Negative ids are reserved: one marks an invalid id and the rest identify the four
        /// built-in special groups. The IsAll properties compare Id against these strings.
        /// </summary>
        public static readonly string INVALID_SECURITY_ID = "-1";
        public static readonly string SPECIAL_GROUP_ALLUSERS_ID = "-2";
        public static readonly string SPECIAL_GROUP_ALLKEYBOARDS_ID = "-3";
        public static readonly string SPECIAL_GROUP_ALLRECIPIENTGROUPS_ID = "-4";
        public static readonly string SPECIAL_GROUP_ALLWORKSTATIONS_ID = "-5";
        #endregion Constants

        protected bool m_isEditable = true;
        protected bool m_isPersisted;

        #region IHierarchicalEntity Members
        public abstract string Id { get; }

        public abstract string Name { get; set; }

        /// <summary>
        /// A one-way latch. Once set to true it cannot go back, and assigning false has no effect.
        /// </summary>
        public bool Persisted
        {
            get { return m_isPersisted; }
            set
            {
                if (!m_isPersisted)
                {
                    if (value)
                    {
                        m_isPersisted = value;
                    }
                }
            }
        }

        public virtual bool IsEditable
        {
            get { return m_isEditable; }
        }

        public virtual bool IsDeletable
        {
            get { return false; }
        }

        public virtual bool IsRenamable
        {
            get { return true; }
        }

        public virtual bool CanRenameTo(string newName)
        {
            return false;
        }

        public virtual bool CanAddMember
        {
            get { return false; }
        }

        public virtual bool CanAddTo(IHierarchicalEntity containerEntity)
        {
            throw new NotImplementedException();
        }

        public virtual bool CanRemoveMember
        {
            get { return false; }
        }

        public virtual bool CanRemoveFrom(IHierarchicalEntity containerEntity)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// These type tests use exact type equality, so an instance of a class derived from these
        /// types does not count.
        /// </summary>
        public bool IsUser
        {
            get { return GetType() == typeof(Core.UserSecurityEntity); }
        }

        public virtual bool IsGlobalUser
        {
            get { return IsUser; }
        }

        public bool IsSecurityGroup
        {
            // Special groups count as security groups even though they are a different type.
            get { return (GetType() == typeof(Core.GroupSecurityEntity)) || (IsSpecialGroup); }
        }

        public virtual bool IsGlobalSecurityGroup
        {
            get
            {
                return IsSecurityGroup;
            }
        }

        public bool IsSpecialGroup
        {
            get { return GetType() == typeof(Core.SpecialGroupEntity); }
        }

        public bool IsKeyboard
        {
            get { return GetType() == typeof(Core.KeyboardSecurityEntity); }
        }

        public bool IsRecipientGroup
        {
            get { return GetType() == typeof(Core.RecipientGroupEntity); }
        }

        public bool IsWorkstation
        {
            get { return GetType() == typeof(Core.WorkstationEntity); }
        }

        public bool IsAllUsersGroup
        {
            get { return IsSpecialGroup && (Id == SPECIAL_GROUP_ALLUSERS_ID); }
        }

        public bool IsAllKeyboardsGroup
        {
            get { return IsSpecialGroup && (Id == SPECIAL_GROUP_ALLKEYBOARDS_ID); }
        }

        public bool IsAllRecipientGroups
        {
            get { return IsSpecialGroup && Id == SPECIAL_GROUP_ALLRECIPIENTGROUPS_ID; }
        }

        public bool IsAllWorkstationsGroup
        {
            get { return IsSpecialGroup && Id == SPECIAL_GROUP_ALLWORKSTATIONS_ID; }
        }

        /// <summary>
        /// These default to false and are meant to be overridden by entity types that can be
        /// administrators.
        /// </summary>
        public virtual bool IsAdministratorsGroup
        {
            get { return false; }
        }

        public virtual bool IsUserAdministrator
        {
            get { return false; }
        }

        public virtual bool IsMssAdministratorsGroup
        {
            get { return false; }
        }

        public virtual bool IsMssUserAdministrator
        {
            get { return false; }
        }
        #endregion
    }

    public abstract class SecurityEntity : HierarchicalEntity
    {
        #region init/deinit

        protected SecurityEntity()
        {
        }

        #endregion

        #region public

        public abstract bool HasSystemConfigurationPermission();

        public abstract bool HasMultisiteManagementPermission();

        public abstract void Reset();

        /// <summary>
        /// When this is null, GetGroups returns null, SetGroups returns false and
        /// IsMemberOfAdministrators returns false.
        /// </summary>
        internal UserManager Manager
        {
            get
            {
                return m_manager;
            }
            set
            {
                m_manager = value;
            }
        }

        /// <summary>
        /// The manager decides whether the new name is unique, so a manager must be assigned before
        /// this is called.
        /// </summary>
        public override bool CanRenameTo(string newName)
        {
            return m_manager.IsUniqueName(this, newName);
        }

        public bool IsMemberOfAdministrators
        {
            get
            {
                if (Manager == null)
                {
                    return false;
                }
                return Manager.IsMemberOfAdministrators(this);
            }
        }

        public List<GroupSecurityEntity> GetGroups()
        {
            if (Manager == null)
            {
                return null;
            }
            return Manager.GetGroups(this);
        }

        public bool SetGroups(List<GroupSecurityEntity> groups)
        {
            if (Manager == null)
            {
                return false;
            }
            return Manager.SetGroups(this, groups);
        }

        /// <summary>
        /// Merges permissions from all groups without duplicates, relying on the equality of
        /// Permission. Returns null when no group grants anything, which includes the case where
        /// GetGroups returns null without a manager.
        /// </summary>
        public virtual PermissionContainer GetPermissions(Privilege privilege)
        {
            Dictionary<Permission, Permission> permissionMap = new Dictionary<Permission, Permission>();

            foreach (GroupSecurityEntity group in GetGroups() ?? new List<GroupSecurityEntity>())
            {
                // For component privileges each group is asked about this specific privilege;
                // otherwise the group's general permissions are used.
                PermissionContainer container = privilege.IsComponentPrivilege == true ? group.GetPermissions(privilege) : group.GetPermissions();

                foreach (Permission permission in container.Permissions)
                {
                    // The dictionary acts as a set, and the first of any equal permissions is the
                    // one kept.
                    if (permissionMap.ContainsKey(permission) == false)
                    {
                        permissionMap.Add(permission, permission);
                    }
                }
            }

            if (permissionMap.Count > 0)
            {
                List<Permission> permissions = new List<Permission>(permissionMap.Count);
                permissions.AddRange(permissionMap.Values);
                return new PermissionContainer(permissions);
            }
            else
            {
                return null;
            }
        }

        #region privilege parameters

        /// <summary>
        /// Combines the ranges of all groups into the widest range: the lowest minimum and the
        /// highest maximum. When no groups exist, or none defines the parameter, the method returns
        /// false and leaves the caller's values unchanged.
        /// </summary>
        public virtual bool GetParameterValue(string parameterId, ref int minValue, ref int maxValue)
        {
            int absoluteMin = 0;
            int absoluteMax = Int32.MaxValue;
            List<GroupSecurityEntity> groups = GetGroups();

            if (groups != null && groups.Count > 0)
            {
                bool firstValue = true;
                foreach (GroupSecurityEntity group in groups)
                {
                    // Each group starts from the caller's incoming values, so every group sees the
                    // same seeds.
                    int tmpMin = minValue;
                    int tmpMax = maxValue;

                    if (group.GetParameterValue(parameterId, ref tmpMin, ref tmpMax))
                    {
                        if (firstValue)
                        {
                            firstValue = false;
                            absoluteMin = tmpMin;
                            absoluteMax = tmpMax;
                        }
                        else
                        {
                            // For example, if one group gives 2..5 and another gives 1..3, the
                            // result is 1..5.
                            if (tmpMax > absoluteMax)
                            {
                                absoluteMax = tmpMax;
                            }

                            if (tmpMin < absoluteMin)
                            {
                                absoluteMin = tmpMin;
                            }
                        }
                    }
                }

                // Returns false when no group defines the parameter, so the caller's defaults are
                // kept.
                if (firstValue)
                {
                    return false;
                }

                minValue = absoluteMin;
                maxValue = absoluteMax;

                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// The base method always throws. Only entity types that override it can store parameter
        /// values.
        /// </summary>
        public virtual void SetParameterValue(IPrivilegeParameter parameter, int newValue)
        {
            throw new NotImplementedException("Cannot set parameter values for other entity than security groups.");
        }

        // PTZ Priority
        public int PtzPriorityParameter
        {
            get
            {
                // Both bounds are seeded with 2, and the lowest minimum across groups is returned.
                // If the groups give 1..3 and 2..4, this returns 1; with no defining group it
                // returns 2.
                int minPriority = ParameterValueDefaults.PtzPriority;
                int maxPriority = minPriority;
                GetParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel.UniqueID, ref minPriority, ref maxPriority);
                return minPriority;
            }
            set
            {
                SetParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel, value);
            }
        }
        // Remote Viewing Priority
        public int RemoteViewingPriorityParameter
        {
            get
            {
                // Works the same way as the PTZ priority: it returns the lowest minimum across
                // groups, or 2 when no group defines a remote viewing priority.
                int minPriority = ParameterValueDefaults.RemoteViewingPriority;
                int maxPriority = minPriority;
                GetParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.Priority.UniqueID, ref minPriority, ref maxPriority);
                return minPriority;
            }
            set
            {
                SetParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.Priority, value);
            }
        }
        // Remote Viewing Bandwidth
        public int RemoteViewingMaxBandwidthParameter
        {
            get
            {
                // Here the highest maximum is returned. If the groups give 512..2048 and
                // 256..1024, this returns 2048; with no defining group it returns 1024.
                int minBandwidthInKbytes = ParameterValueDefaults.RemoteViewingBandwidth;
                UserManager mgr = Manager ?? UserManager.Instance;
                int minBandwidth = ParameterValueDefaults.RemoteViewingBandwidth, maxBandwidth = ParameterValueDefaults.RemoteViewingBandwidth;
                GetParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth.UniqueID, ref minBandwidth, ref maxBandwidth);
                return maxBandwidth;
            }
            set
            {
                SetParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth, value);
            }
        }
        #endregion

        #endregion


        #region MembersSecurity
        /// <summary>
        /// Stays null until the Manager setter is called. The group-based members check for null
        /// before using it.
        /// </summary>
        private UserManager m_manager = null;
        #endregion
    }
}

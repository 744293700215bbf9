/*
 * Wraps an SDK security group so the control center can read and edit its name, members,
 * permissions and privilege parameters. Members, permissions and parameter values are loaded from
 * the SDK or the manager on first use, cached and edited in memory, and each cache has its own
 * change flag. Commit pushes each flagged cache back through the manager, and Reset drops the
 * caches so the next access reloads them. The SDK object is also checked to tell administrators,
 * multisite and global groups apart, and those checks decide the rename, delete and permission
 * rules.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
  public class GroupSecurityEntity : SecurityEntity
  {
    /// <summary>
    /// Shared by every instance; used only to record data and commit problems, never to throw.
    /// </summary>
    private static Diagnostics.Logging.IExtendedLog m_logger = Diagnostics.Logging.GlobalLogManager.GetClassLogger();

    private IExSecurityGroup m_sdkGroup; // SDK object

    /// <summary>
    /// Lazily filled by GetMembers; null means not loaded yet.
    /// </summary>
    private List<SecurityEntity> m_members;
    private bool m_membersChanged = false;

    private List<Permission> m_permissions;

    /// <summary>
    /// Parameter values keyed by privilege parameter id, built by SetupParameters.
    /// </summary>
    private Dictionary<string, ParameterValue> m_values;
    private bool m_permissionsChanged = false;
    private bool m_parametersChanged = false;

    public GroupSecurityEntity()
      : base()
    {
    }

    internal GroupSecurityEntity(IExSecurityGroup sdkGroup)
      : base()
    {
      m_sdkGroup = sdkGroup;
    }

    /// <summary>
    /// Only a group that is not global and has a manager can be cloned, and the copy gets a new
    /// unique name from the manager; in every other case the result is null.
    /// </summary>
    public GroupSecurityEntity Clone()
    {
      GroupSecurityEntity newGroup = null;

      if (Manager != null && SDKGlobalGroup == null)
      {
        IExSecurityGroup sdkGroup = ((ICloneable)m_sdkGroup).Clone() as IExSecurityGroup;
        sdkGroup.Name = Manager.GenerateUniqueGroupName();

        newGroup = new GroupSecurityEntity(sdkGroup);
        newGroup.Manager = Manager;
      }
      return newGroup;
    }

    #region Security Entity Interface Implementation
    public override string Id
    {
      get { return m_sdkGroup.ResourceID == null ? string.Empty : m_sdkGroup.ResourceID; }
    }

    public override string Name
    {
      get { return m_sdkGroup.Name == null ? string.Empty : m_sdkGroup.Name; }
      set { m_sdkGroup.Name = value; }
    }

    public override bool CanAddMember
    {
      get { return true; }
    }

    public override bool CanRemoveMember
    {
      get { return true; }
    }

    public override bool IsRenamable
    {
      // Both administrators groups and global groups keep their names.
      get { return !IsAdministratorsGroup && !IsGlobalSecurityGroup; }
    }

    public override bool IsDeletable
    {
      get 
      { 
        if(IsAdministratorsGroup || IsGlobalSecurityGroup)
        {
          return false;
        }
        
        // administrator could remove multisite group.
        if(HasMultisiteManagementPermission() && !NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.MultiSite))
        {
          return false;
        }

        return true;
      }
    }

    public override bool IsAdministratorsGroup
    {
      get { return m_sdkGroup.IsAdministratorsGroup; }
    }

    public override bool IsMssAdministratorsGroup
    {
      // A global group counts as the MSS administrators group when the SDK flags it, or when its
      // name equals "MultiSite Admins" ignoring case.
      get { return SDKGlobalGroup != null && (SDKGlobalGroup.IsMSSAdministratorsGroup || string.Compare(SDKGlobalGroup.Name, "MultiSite Admins", true) == 0 ); } // hard coded
    }

    public override bool IsGlobalSecurityGroup
    {
     // Requires both the base flag and an SDK object that really is a global group.
     get { return base.IsGlobalSecurityGroup && SDKGlobalGroup != null; }
    }

    /// <summary>
    /// Builds the parameter cache once; while m_values is non-null, later calls do nothing.
    /// </summary>
    private void SetupParameters()
    {
      if (m_values == null)
      {
        m_values = new Dictionary<string, ParameterValue>();
        DataObjectCollection parameters = m_sdkGroup.ParameterValues;
        if (parameters != null)
        {
          foreach (IExPrivilegeParameterValue sdkParameter in parameters)
          {
            ParameterValue parameter = new ParameterValue(sdkParameter);

            // If a parameter id appears twice, the first entry is kept and the duplicate is only
            // logged.
            if (m_values.ContainsKey(parameter.PrivilegeParameterID))
            {
              m_logger.Error(string.Format("Database problem: parameter for privilege {0} is duplicated.", parameter.PrivilegeParameterID));
            }
            else
            {
              m_values.Add(parameter.PrivilegeParameterID, parameter);
            }
          }
        }
        
        // Missing parameters are given defaults. For example, if the SDK holds only the PTZ
        // priority, the bandwidth and remote-viewing priority entries are generated here.
        if (!m_values.ContainsKey(PrivilegeParameterTypes.PtzControl.PriorityLevel.UniqueID))
        {
          ParameterValue parameter = (Manager ?? UserManager.Instance).GenerateParameterValue(PrivilegeParameterTypes.PtzControl.PriorityLevel.UniqueID, ParameterValueDefaults.PtzPriority);
          m_values.Add(parameter.PrivilegeParameterID, parameter);

          // The default is also added to the SDK collection, when there is one, so the cache and the
          // SDK object hold the same entries.
          if (parameters != null) parameters.Add(parameter.SDKValue);
        }

        if (!m_values.ContainsKey(PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth.UniqueID))
        {
          int defaultValue = ParameterValueDefaults.RemoteViewingBandwidth;
          ParameterValue parameter = (Manager ?? UserManager.Instance).GenerateParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.MaximumBandwidth.UniqueID, defaultValue);
          m_values.Add(parameter.PrivilegeParameterID, parameter);

          if (parameters != null) parameters.Add(parameter.SDKValue);
        }

        if (!m_values.ContainsKey(PrivilegeParameterTypes.RemoteViewingAccess.Priority.UniqueID))
        {
          ParameterValue parameter = (Manager ?? UserManager.Instance).GenerateParameterValue(PrivilegeParameterTypes.RemoteViewingAccess.Priority.UniqueID, ParameterValueDefaults.RemoteViewingPriority);
          m_values.Add(parameter.PrivilegeParameterID, parameter);

          if (parameters != null) parameters.Add(parameter.SDKValue);
        }
      }
    }

    /// <summary>
    /// On success the single stored value is returned as both bounds, for example 5 gives min 5 and
    /// max 5. On a missing or non-convertible value the bounds stay 0 and int.MaxValue and the
    /// result is false.
    /// </summary>
    public override bool GetParameterValue(string parameterId, ref int minValue, ref int maxValue)
    {
      minValue = 0;
      maxValue = int.MaxValue;

      SetupParameters();
      if (m_values.ContainsKey(parameterId))
      {
        ParameterValue parameter = m_values[parameterId];
        try
        {
          minValue = Convert.ToInt32(parameter.Value);
          maxValue = minValue;
          return true;
        }
        catch (Exception)
        {
          m_logger.Error(string.Format("Could not convert object of type '{0}' into an integer.", parameter.Value));
        }
      }
      else
      {
        m_logger.Error(string.Format("Requesting value for inexistent parameter '{0}'.", parameterId));
      }
      return false;
    }

    public override void SetParameterValue(IPrivilegeParameter parameter, int newValue)
    {
      SetParameterValue(parameter.UniqueID, newValue);
    }

    public bool SetParameterValue(string parameterId, int value)
    {
      SetupParameters();
      // The flag is set before the lookup, so even a call for an unknown id marks the parameters
      // as changed.
      m_parametersChanged = true;
      if (m_values.ContainsKey(parameterId))
      {
        // The cached entry is replaced rather than changed, so the SDK object keeps its value until
        // Commit, and Reset discards the edit.
        m_values[parameterId] = (Manager ?? UserManager.Instance).GenerateParameterValue(parameterId, value);
        return true;
      }

      ParameterValue parameter = Manager.GenerateParameterValue(parameterId, value);
      m_values.Add(parameter.PrivilegeParameterID, parameter);

      m_logger.Error(string.Format("Trying to set a value for inexistent parameter '{0}'.", parameterId));
      return false;
    }

    /// <summary>
    /// Members of the administrators group always pass. Any other group passes only when its first
    /// permission for the SystemConfiguration privilege (id compared ignoring case) has any rights.
    /// </summary>
    public override bool HasSystemConfigurationPermission()
    {
      if (IsAdministratorsGroup)
      {
        return true;
      }

      string privilegeId = PrivilegeTypes.Operations.AdministratorOperations.SystemConfiguration.UniqueID.ToString();
      foreach (Permission permmission in GetPermissions().Permissions)
      {
        if (string.Compare(permmission.PrivilegeId, privilegeId, true) == 0)
        {
          return permmission.FullAccess;
        }
      }
      return false;
    }

    /// <summary>
    /// Same scan as HasSystemConfigurationPermission, but the MSS administrators group and global
    /// groups of the multisite type pass without checking permissions.
    /// </summary>
    public override bool HasMultisiteManagementPermission()
    {
      if (IsMssAdministratorsGroup)
      {
        return true;
      }

      if(IsGlobalSecurityGroup && SDKGlobalGroup.GroupType == GlobalSecurityGroupType.MultiSiteGroup)
      {
        return true;
      }

      string privilegeId = PrivilegeTypes.Operations.AdministratorOperations.MultiSiteAdministration.UniqueID.ToString();
      foreach (Permission permmission in GetPermissions().Permissions)
      {
        if (string.Compare(permmission.PrivilegeId, privilegeId, true) == 0)
        {
          return permmission.FullAccess;
        }
      }
      return false;
    }
    #endregion

    #region Hierarchical Entity interface implementation
    /// <summary>
    /// Each SDK permission is copied into a Permission that carries this group's manager. Loading
    /// resets the permission flag, because a fresh cache has no edits.
    /// </summary>
    public PermissionContainer GetPermissions()
    {
      if (m_permissions == null)
      {
        DataObjectCollection permissions = m_sdkGroup.Permissions;
        m_permissions = new List<Permission>(permissions.Count);
        foreach (IExPrivilegePermissions sdkPermission in permissions)
        {
          Permission permission = new Permission(sdkPermission);
          permission.Manager = Manager;
          m_permissions.Add(permission);
        }
        m_permissionsChanged = false;
      }
      return new PermissionContainer(m_permissions);
    }

    /// <summary>
    /// Filters by privilege id only, so component permissions for different components of the same
    /// privilege are all returned.
    /// </summary>
    public override PermissionContainer GetPermissions(Privilege privilege)
    {
      List<Permission> permissions = null;
      PermissionContainer myPermissions = GetPermissions();
      if (myPermissions != null)
      {
        permissions = new List<Permission>(myPermissions.Count);
        foreach (Permission permission in myPermissions.Permissions)
        {
          if (permission.DoesReferToPrivilege(privilege))
          {
            permissions.Add(permission);
          }
        }
      }
      return new PermissionContainer(permissions);
    }

    /// <summary>
    /// Dropping the caches makes the next access reload members, permissions and parameters from the
    /// SDK and clears every change flag.
    /// </summary>
    public override void Reset()
    {
      m_members = null;
      m_permissions = null;
      m_values = null;

      IsModified = false;
      ArePermissionsModified = false;
    }
    #endregion

    #region Group Public helpers
    public bool CanAddThisMember(SecurityEntity member)
    {
      // Both the group's own rule and the manager's permission check must allow the addition.
      return CanAddMember && Manager.HasPermissionToAddToGroup(member, this);
    }

    public bool CanRemoveThisMember(SecurityEntity member)
    {
      if (CanRemoveMember)
      {
        // An administrator user cannot be taken out of the administrators group, and the same
        // applies to an MSS administrator and the MSS administrators group, whatever the manager
        // allows.
        if (member.IsUserAdministrator && IsAdministratorsGroup)
        {
          return false;
        }
        if (member.IsMssUserAdministrator && IsMssAdministratorsGroup)
        {
          return false;
        }
        return Manager.HasPermissionToRemoveFromGroup(member, this);
      }
      return false;
    }

    public DateTime CreationTime
    {
      // An unset creation time reads as default(DateTime), that is DateTime.MinValue.
      get { return m_sdkGroup.CreationTime ?? default(DateTime); }
    }


    public string Notes
    {
      get
      {
        return m_sdkGroup.Notes == null ? string.Empty : m_sdkGroup.Notes;
      }
      set
      {
        m_sdkGroup.Notes = value;
      }
    }

    public string MappedGroup
    {
      get
      {
        if (m_sdkGroup.AssociatedExternalGroups != null && m_sdkGroup.AssociatedExternalGroups.Count > 0)
        {
          // Only the first associated external group is shown, as domain, backslash, name; for
          // example domain CORP and name Viewers give "CORP\Viewers".
          return ((IExExternalGroup)m_sdkGroup.AssociatedExternalGroups[0]).DomainName + '\\' + ((IExExternalGroup)m_sdkGroup.AssociatedExternalGroups[0]).Name;
        }
        return string.Empty;
      }
      set
      {
        if (m_sdkGroup.AssociatedExternalGroups != null)
        {
          if (m_sdkGroup.AssociatedExternalGroups.Count > 0)
          {
            // Setting the value always clears any existing mapping first, so a blank or whitespace
            // value just removes the mapping.
            m_sdkGroup.AssociatedExternalGroups.Clear();
          }
          if (value.Trim() != string.Empty)
          {
            Manager.GenerateExternalGroup(this, value);
          }
        }
        else
        {
          m_logger.Error("Cannot set a value to mapped group, since SDK AssociatedExternalGroups property is null");
        }
      }
    }

    public bool IsMapped()
    {
      if (m_sdkGroup == null)
      {
        return false;
      }
      return (m_sdkGroup != null && m_sdkGroup.AssociatedExternalGroups != null && m_sdkGroup.AssociatedExternalGroups.Count > 0);

    }

    /// <summary>
    /// Returns the cached list itself, so AddMember and RemoveMember edit it in place. The result
    /// is null when there is no manager.
    /// </summary>
    public List<SecurityEntity> GetMembers()
    {
      if (Manager == null)
      {
        return null;
      }
      if (m_members == null)
      {
        m_members = Manager.GetMembers(this);
        m_membersChanged = false; 
      }
      return m_members;
    }

    public bool AddMember(SecurityEntity member)
    {
      if (member == null)
      {
        return false;
      }

      List<SecurityEntity> members = GetMembers();
      // Duplicates are rejected using the list's equality check, unlike Contains, which compares
      // by Id.
      if (!members.Contains(member))
      {
        members.Add(member);
        m_membersChanged = true;
        return true;
      }
      return false;
    }

    public bool RemoveMember(SecurityEntity member)
    {
      if (member == null)
      {
        return false;
      }

      List<SecurityEntity> members = GetMembers();
      bool found = members.Remove(member);
      if (found)
      {
        m_membersChanged = true;
      }
      return found;
    }

    /// <summary>
    /// Returns the symmetric difference between the cached members and the manager's current
    /// members, without saying which side each came from. For example, cache {A, B} and current {B,
    /// C} give [A, C]. It expects GetMembers to have filled the cache.
    /// </summary>
    internal List<SecurityEntity> GetMembershipDelta()
    {
      List<SecurityEntity> delta = new List<SecurityEntity>();

      List<SecurityEntity> currentMembers = Manager.GetMembers(this);

      // check removed members;
      foreach (SecurityEntity member in m_members)
      {
        if (!currentMembers.Contains(member))
        {
          delta.Add(member);
        }
      }

      // check added members
      foreach (SecurityEntity member in currentMembers)
      {
        if (!m_members.Contains(member))
        {
          delta.Add(member);
        }
      }
      return delta;
    }

    /// <summary>
    /// Matches by Id, so a different instance for the same entity is still found.
    /// </summary>
    public bool Contains(SecurityEntity member)
    {
      GetMembers();
      if (m_members != null)
      {
        foreach (SecurityEntity current in m_members)
        {
          if (current.Id == member.Id)
          {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// The given list becomes the cache as-is; later changes to it by the caller are seen here too.
    /// </summary>
    public void SetPermissions(List<Permission> permissions)
    {
      m_permissionsChanged = true;
      m_permissions = permissions;
    }

    public bool AddPermission(Privilege privilege, string componentId)
    {
      if (privilege == null)
      {
        return false;
      }

      PermissionContainer permissions = GetPermissions();
      Permission newPermission = null;
      foreach (Permission permission in permissions.Permissions)
      {
        // An existing entry for the same privilege and component is reused and given full access
        // instead of adding a second one.
        if (permission.IsSamePermission(privilege, componentId))
        {
          newPermission = permission;
          break;
        }
      }
      
      if (newPermission == null)
      {
        newPermission = new Permission(privilege);
        // New permissions always start with full rights. The method returns true for any non-null
        // privilege, even when nothing actually changed.
        newPermission.FullAccess = true;
        newPermission.ComponentId = componentId;
        permissions.Add(newPermission);
        m_permissionsChanged = true;
      }
      else
      {
        newPermission.FullAccess = true;
        m_permissionsChanged = true;
      }
      return true;
    }

    public bool RemovePermission(Privilege privilege, string componentId)
    {
      if (privilege == null)
      {
        return false;
      }

      PermissionContainer permissions = GetPermissions();

      Permission existingPermission = null;
      foreach (Permission permission in permissions.Permissions)
      {
        if (permission.IsSamePermission(privilege, componentId))
        {
          existingPermission = permission;
          break;
        }
      }

      if (existingPermission != null)
      {
        // Only the first matching entry is removed; the return value tells whether one was found.
        permissions.Remove(existingPermission);
        m_permissionsChanged = true;
      }
      return existingPermission != null;
    }

    public bool IsModified
    {
      get { return (m_membersChanged || m_parametersChanged || m_permissionsChanged); }
      // Assigning false clears all three flags; assigning true is ignored, since only edits raise
      // a flag.
      set
      {
        if (!value)
        {
          m_membersChanged = value;
          m_permissionsChanged = value;
          m_parametersChanged = value;
        }
      }
    }

    public bool ArePermissionsModified
    {
      get { return m_permissionsChanged; }
      // As with IsModified, this setter can only clear the flag.
      set
      {
        if (!value)
        {
          m_permissionsChanged = value;
        }
      }
    }
    #endregion

    #region SDK dependent Stuff
    internal void Commit()
    {
      // A collection is sent only when it is both flagged and loaded. A failed save is logged and
      // the remaining collections are still tried.
      if (m_membersChanged && m_members != null && !Manager.SetMembers(this, m_members))
      {
        m_logger.Error(string.Format("Could not commit members change for group '{0}'", Name));
      }
     
      if (m_permissionsChanged && m_permissions != null && !Manager.SetPermissions(this, m_permissions))
      {
        m_logger.Error(string.Format("Could not commit permissions change for group '{0}'", Name));
      }
      if (m_parametersChanged && m_values != null && !Manager.SetParameters(this, m_values))
      {
        m_logger.Error(string.Format("Could not commit parameters change for group '{0}'", Name));
      }

      // Rebuilds the parameter cache and its defaults, but only when the cache is currently null.
      SetupParameters();
    }

    internal IExGlobalSecurityGroup SDKGlobalGroup
    {
      get { return m_sdkGroup as IExGlobalSecurityGroup; }
    }

    internal IExSecurityGroup SDKGroup
    {
      get { return m_sdkGroup; }
      // Switching the SDK object drops only the member cache; the cached permissions and parameter
      // values are kept.
      set
      {
        m_sdkGroup = value;
        m_members = null;
      }
    }
    #endregion

    public override string ToString()
    {
      return Name;
    }

  }
}

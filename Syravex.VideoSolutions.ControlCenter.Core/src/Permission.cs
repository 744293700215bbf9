/*
 * Holds one grant: a privilege id, a set of rights flags and, for component permissions, a
 * component id. It is copied from an SDK permission or created from a privilege. The boolean
 * properties read and change single flags, and IsSamePermission decides whether a grant matches a
 * privilege and component.
 */
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
  public class Permission
  {
    private static Diagnostics.Logging.IExtendedLog m_logger = Diagnostics.Logging.GlobalLogManager.GetClassLogger();

    private Permissions m_rights;
    private string m_privilegeId = string.Empty;
    private string m_compomentId = string.Empty;
    private UserManager m_manager;
    private IExPrivilegePermissions m_SDKPermission;

    /// <summary>
    /// A permission made from a privilege has no component id and no SDK object until Assign
    /// supplies one.
    /// </summary>
    public Permission(Privilege privilege)
    {
      m_privilegeId = privilege.Id;
    }

    internal Permission(IExPrivilegePermissions permission)
    {
      m_privilegeId = ((IPrivilegePermissions)permission).PrivilegeID;
      m_rights = permission.Permissions;
      // Only component permissions carry a component id; any other SDK permission keeps the empty
      // string.
      if (permission is IExComponentPrivilegePermissions)
      {
        m_compomentId = ((IExComponentPrivilegePermissions)permission).ComponentResourceID;
      }
      m_SDKPermission = permission;
    }

    /// <summary>
    /// Copies the fields from another permission but keeps this object's own manager.
    /// </summary>
    public void Assign(Permission permission)
    {
      m_privilegeId = permission.m_privilegeId;
      m_rights = permission.m_rights;
      m_compomentId = permission.m_compomentId;
      m_SDKPermission = permission.SDKPermission;
    }

    public bool DoesReferToSamePrivilege(Privilege privilege)
    {
      return string.Compare(m_privilegeId, privilege.Id, true) == 0;
    }

    public bool DoesReferToPrivilege(Privilege privilege)
    {
      return string.Compare(m_privilegeId, privilege.Id, true) == 0;
    }

    internal UserManager Manager
    {
      get { return m_manager; }
      set { m_manager = value; }
    }

    public bool FullAccess
    {
      // Any right counts as full access on read; setting true grants Full and false removes all
      // rights.
      get { return m_rights != Permissions.None; }
      set { m_rights = value ? Permissions.Full : Permissions.None; }
    }

    public bool CanRead
    {
      // A flag reads true only when its bit is set, whatever the other bits are.
      get { return (m_rights & Permissions.Read) == Permissions.Read; }
      // These setters add their flag on true and clear it on false.
      set { m_rights = value ? (m_rights | Permissions.Read) : (m_rights & ~Permissions.Read); }
    }

    public bool CanWrite
    {
      get { return (m_rights & Permissions.Write) == Permissions.Write; }
      set { m_rights = value ? (m_rights | Permissions.Write) : (m_rights & ~Permissions.Write); }
    }

    public bool CanCreate
    {
      get { return (m_rights & Permissions.Create) == Permissions.Create; }
      set { m_rights = value ? (m_rights | Permissions.Create) : (m_rights & ~Permissions.Create); }
    }

    public bool CanDelete
    {
      get { return (m_rights & Permissions.Delete) == Permissions.Delete; }
      set { m_rights = value ? (m_rights | Permissions.Delete) : (m_rights & ~Permissions.Delete); }
    }

    public string PrivilegeId
    {
      get { return m_privilegeId; }
    }

    public bool IsComponentPermission
    {
      // An empty component id marks a permission that applies to the privilege as a whole.
      get { return m_compomentId != string.Empty; }
    }

    public string ComponentId
    {
      get { return m_compomentId; }
      set { m_compomentId = value; }
    }

    /// <summary>
    /// Privilege ids are compared ignoring case. A component permission also needs an exact id
    /// match, so component cam1 against id cam2 gives false, while a non-component permission
    /// matches any id.
    /// </summary>
    public bool IsSamePermission(Privilege privilege, string id)
    {
      bool isSame = DoesReferToSamePrivilege(privilege);
      if(isSame && IsComponentPermission)
      {
        isSame = (id == m_compomentId);
      }
      return isSame;
    }

    public IExPrivilegePermissions SDKPermission
    {
      get { return m_SDKPermission; }
    }

    internal Permissions SDKPermissions
    {
      get { return m_rights; }
    }
  }
}

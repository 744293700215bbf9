/*
 * Holds users, keyboards, security groups and their permissions, parameter values and directory
 * mappings on the client side. ExUser and ExKeyboard wrap the contract object they were read with,
 * and their setters write straight into it, so a save sends that same object. The other types copy
 * values out of their contracts. ExSecurityGroup turns its contract into collections of these
 * objects when it is built and turns them back with ToData, which the group manager sends to the
 * site. Clone also goes through ToData to make an unsaved copy.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Business.Extended.Client.WCF;

namespace Syravex.VideoSolutions.Business.Extended.Client
{
    /// <summary>
    /// A user account as the administration SDK holds it.
    /// </summary>
    internal class ExUser : IExUser
    {
        /// <summary>
        /// The object the setters write into and the user manager sends on save; it is never
        /// replaced.
        /// </summary>
        private readonly ExUserDC m_data;

        internal ExUser(ExUserDC _data)
        {
            m_data = _data;
        }

        /// <summary>
        /// Lets the user manager reach the wrapped contract to send it on save.
        /// </summary>
        internal ExUserDC Data
        {
            get { return m_data; }
        }

        public string ResourceID { get { return m_data.ResourceID; } }
        public string Login { get { return m_data.Login; } set { m_data.Login = value; } }
        /// <summary>
        /// Write-only: the value goes into the contract for the next save and cannot be read back
        /// here.
        /// </summary>
        public string Password { set { m_data.Password = value; } }
        public string EncryptedPassword { get { return m_data.EncryptedPassword; } set { m_data.EncryptedPassword = value; } }
        public bool IsActive { get { return m_data.IsActive; } set { m_data.IsActive = value; } }
        public string FirstName { get { return m_data.FirstName; } set { m_data.FirstName = value; } }
        public string LastName { get { return m_data.LastName; } set { m_data.LastName = value; } }
        public string Email { get { return m_data.Email; } set { m_data.Email = value; } }
        public string PhoneNumber { get { return m_data.PhoneNumber; } set { m_data.PhoneNumber = value; } }
        public DateTime? CreationTime { get { return m_data.CreationTime; } }
        public string Notes { get { return m_data.Notes; } set { m_data.Notes = value; } }
        public bool IsAdministratorUser { get { return m_data.IsAdministratorUser; } }

        public override string ToString()
        {
            // Empty rather than null for an unsaved user with no login.
            return Login ?? string.Empty;
        }
    }

    /// <summary>
    /// A keyboard as the administration SDK holds it.
    /// </summary>
    internal class ExKeyboard : IExKeyboard
    {
        private readonly ExKeyboardDC m_data;

        internal ExKeyboard(ExKeyboardDC _data)
        {
            m_data = _data;
        }

        internal ExKeyboardDC Data
        {
            get { return m_data; }
        }

        public string ResourceID { get { return m_data.ResourceID; } }
        public string Name { get { return m_data.Name; } set { m_data.Name = value; } }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }

    /// <summary>
    /// A directory group a security group is mapped to.
    /// </summary>
    internal class ExExternalGroup : IExExternalGroup
    {
        public string DomainName { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            // String concatenation treats null as empty, so a group with no domain shows as \Name.
            return DomainName + "\\" + Name;
        }
    }

    /// <summary>
    /// A privilege of the site's security.
    /// </summary>
    internal class ExPrivilege : IExPrivilege
    {
        internal ExPrivilege(ExPrivilegeNodeDC _data)
        {
            // Values are copied, so later changes to the contract object do not reach the
            // privilege.
            UniqueID = _data.UniqueID;
            Name = _data.Name;
            NameLocalizationID = _data.NameLocalizationID;
            DescriptionLocalizationID = _data.DescriptionLocalizationID;
            IsComponentPrivilege = _data.IsComponentPrivilege;
        }

        public string UniqueID { get; private set; }
        public string Name { get; private set; }
        public string NameLocalizationID { get; private set; }
        public string DescriptionLocalizationID { get; private set; }
        public bool IsComponentPrivilege { get; private set; }

        public override string ToString()
        {
            // Returns Name as is, which may be null.
            return Name;
        }
    }

    /// <summary>
    /// A group's rights on one privilege.
    /// </summary>
    internal class ExPrivilegePermissions : IExPrivilegePermissions
    {
        internal ExPrivilegePermissions(string _privilegeID, Permissions _rights)
        {
            PrivilegeID = _privilegeID;
            Permissions = _rights;
        }

        public string PrivilegeID { get; private set; }
        public Permissions Permissions { get; set; }

        internal virtual ExPermissionDC ToData()
        {
            // The rights flags go out as their int value; the component subclass adds its own
            // fields on top.
            return new ExPermissionDC { PrivilegeID = PrivilegeID, Rights = (int)Permissions };
        }
    }

    /// <summary>
    /// A group's rights on one privilege for one component.
    /// </summary>
    internal class ExComponentPrivilegePermissions : ExPrivilegePermissions, IExComponentPrivilegePermissions
    {
        internal ExComponentPrivilegePermissions(string _privilegeID, Permissions _rights, string _componentResourceID)
            : base(_privilegeID, _rights)
        {
            ComponentResourceID = _componentResourceID;
        }

        /// <summary>
        /// Settable, because the privilege manager creates these with a null component ID.
        /// </summary>
        public string ComponentResourceID { get; set; }

        /// <summary>
        /// Builds the base contract first, then marks it as a component permission and adds the
        /// component's resource ID, which is still null if the caller never set it.
        /// </summary>
        internal override ExPermissionDC ToData()
        {
            ExPermissionDC data = base.ToData();
            data.IsComponentPermission = true;
            data.ComponentResourceID = ComponentResourceID;
            return data;
        }
    }

    /// <summary>
    /// A group's value of one privilege parameter.
    /// </summary>
    internal class ExPrivilegeParameterValue : IExPrivilegeParameterValue
    {
        /// <summary>
        /// The value is held as any object; the group's ToData later converts it to an int.
        /// </summary>
        internal ExPrivilegeParameterValue(string _parameterID, object _value)
        {
            PrivilegeParameterID = _parameterID;
            ParameterValue = _value;
        }

        public string PrivilegeParameterID { get; private set; }
        public object ParameterValue { get; set; }
    }

    /// <summary>
    /// A security group as the administration SDK holds it: the members, permissions, parameter
    /// values and directory mappings are collections the caller changes in place before saving.
    /// </summary>
    internal class ExSecurityGroup : IExSecurityGroup, ICloneable
    {
        /// <summary>
        /// Each collection is created once and returned as is by its property; callers edit it in
        /// place, and ToData reads it.
        /// </summary>
        private readonly DataObjectCollection m_members = new DataObjectCollection();
        private readonly DataObjectCollection m_parameterValues = new DataObjectCollection();
        private readonly DataObjectCollection m_permissions = new DataObjectCollection();
        private readonly DataObjectCollection m_externalGroups = new DataObjectCollection();

        /// <summary>A group read from <paramref name="_data"/>; members are referenced by resource ID.</summary>
        internal ExSecurityGroup(ExSecurityGroupDC _data)
        {
            ResourceID = _data.ResourceID;
            Name = _data.Name;
            Notes = _data.Notes;
            CreationTime = _data.CreationTime;
            IsAdministratorsGroup = _data.IsAdministratorsGroup;
            // Null lists from the site count as empty.
            foreach (ExMemberDC member in _data.Members ?? new List<ExMemberDC>())
            {
                // Members arrive only as an ID and a type, so each becomes a stub wrapper holding
                // just the ResourceID; any type other than User or Keyboard is treated as a group.
                switch (member.Type)
                {
                    case SecurityObjectTypes.User:
                        m_members.Add(new ExUser(new ExUserDC { ResourceID = member.ResourceID }));
                        break;
                    case SecurityObjectTypes.Keyboard:
                        m_members.Add(new ExKeyboard(new ExKeyboardDC { ResourceID = member.ResourceID }));
                        break;
                    default:
                        m_members.Add(new ExSecurityGroup(new ExSecurityGroupDC { ResourceID = member.ResourceID }));
                        break;
                }
            }
            foreach (ExPermissionDC permission in _data.Permissions ?? new List<ExPermissionDC>())
            {
                // IsComponentPermission picks the subclass, so the component resource ID survives
                // a round trip through ToData.
                m_permissions.Add(permission.IsComponentPermission
                    ? new ExComponentPrivilegePermissions(permission.PrivilegeID, (Permissions)permission.Rights, permission.ComponentResourceID)
                    : new ExPrivilegePermissions(permission.PrivilegeID, (Permissions)permission.Rights));
            }
            foreach (ExParameterValueDC value in _data.ParameterValues ?? new List<ExParameterValueDC>())
            {
                m_parameterValues.Add(new ExPrivilegeParameterValue(value.ParameterID, value.Value));
            }
            foreach (ExExternalGroupDC external in _data.ExternalGroups ?? new List<ExExternalGroupDC>())
            {
                m_externalGroups.Add(new ExExternalGroup { DomainName = external.DomainName, Name = external.Name });
            }
        }

        public string ResourceID { get; private set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public DateTime? CreationTime { get; private set; }
        public bool IsAdministratorsGroup { get; private set; }
        public DataObjectCollection Members { get { return m_members; } }
        public DataObjectCollection ParameterValues { get { return m_parameterValues; } }
        public DataObjectCollection Permissions { get { return m_permissions; } }
        public DataObjectCollection AssociatedExternalGroups { get { return m_externalGroups; } }

        /// <summary>
        /// The group as it is sent to the site.
        /// </summary>
        internal ExSecurityGroupDC ToData()
        {
            // Lists are always created, so the site receives empty lists rather than null.
            ExSecurityGroupDC data = new ExSecurityGroupDC
            {
                ResourceID = ResourceID,
                Name = Name,
                Notes = Notes,
                CreationTime = CreationTime,
                IsAdministratorsGroup = IsAdministratorsGroup,
                Members = new List<ExMemberDC>(),
                Permissions = new List<ExPermissionDC>(),
                ParameterValues = new List<ExParameterValueDC>(),
                ExternalGroups = new List<ExExternalGroupDC>(),
            };
            // Every member must implement IExSecurityMember, or the foreach cast throws.
            foreach (IExSecurityMember member in m_members)
            {
                // The type comes from the interface each member implements: IExUser gives User,
                // IExKeyboard gives Keyboard, and anything else is sent as Group, matching how the
                // constructor reads members back.
                SecurityObjectTypes type = member is IExUser ? SecurityObjectTypes.User
                    : member is IExKeyboard ? SecurityObjectTypes.Keyboard : SecurityObjectTypes.Group;
                data.Members.Add(new ExMemberDC { ResourceID = member.ResourceID, Type = type });
            }
            // Each entry must be an ExPrivilegePermissions or its component subclass, whose own
            // ToData picks the matching contract shape.
            foreach (ExPrivilegePermissions permission in m_permissions)
            {
                data.Permissions.Add(permission.ToData());
            }
            foreach (IExPrivilegeParameterValue value in m_parameterValues)
            {
                // Convert.ToInt32 requires a value convertible to an int: 1, true or "7" work,
                // while "abc" throws FormatException and a value too large throws
                // OverflowException.
                data.ParameterValues.Add(new ExParameterValueDC { ParameterID = value.PrivilegeParameterID, Value = Convert.ToInt32(value.ParameterValue) });
            }
            foreach (IExExternalGroup external in m_externalGroups)
            {
                data.ExternalGroups.Add(new ExExternalGroupDC { DomainName = external.DomainName, Name = external.Name });
            }
            return data;
        }

        /// <summary>
        /// A new, unsaved group with the same name, notes, members, permissions, parameter values
        /// and directory mappings.
        /// </summary>
        public object Clone()
        {
            // Going through ToData gives the copy fresh permission, parameter value and external
            // group objects, so editing them leaves the original alone.
            ExSecurityGroupDC data = ToData();
            // With no ID the copy is saved as a new group; the administrators flag is not carried
            // over, so a clone of the administrators group is an ordinary group.
            data.ResourceID = null;
            data.CreationTime = null;
            data.IsAdministratorsGroup = false;
            ExSecurityGroup copy = new ExSecurityGroup(data);
            // The constructor built stub members from IDs; these are replaced by the original's
            // member objects, which the two groups now share.
            copy.m_members.Clear();
            foreach (object member in m_members)
            {
                copy.m_members.Add(member);
            }
            return copy;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }

    /// <summary>
    /// A media gateway service of the site.
    /// </summary>
    internal class ExMediaGatewayService : IExMediaGatewayService
    {
        public string ResourceID { get; set; }
        public bool IsConfigured { get; set; }
    }
}

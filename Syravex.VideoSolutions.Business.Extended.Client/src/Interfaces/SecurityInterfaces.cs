using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Extended.Client.Interfaces
{
    /// <summary>
    /// A member of the site's security model (a user, a keyboard or a security group), as the
    /// administration SDK hands it out.
    /// </summary>
    public interface IExSecurityMember
    {
        /// <summary>The member's resource ID; null until the member is saved.</summary>
        string ResourceID { get; }
    }

    /// <summary>
    /// A user account of the site, with the fields the administrators edit.
    /// </summary>
    public interface IExUser : IExSecurityMember
    {
        /// <summary>The login name.</summary>
        string Login { get; set; }

        /// <summary>A new password in clear text, sent with the next save.</summary>
        string Password { set; }

        /// <summary>The password as the site stores it.</summary>
        string EncryptedPassword { get; set; }

        /// <summary>False when the account is disabled.</summary>
        bool IsActive { get; set; }

        /// <summary>The first name.</summary>
        string FirstName { get; set; }

        /// <summary>The last name.</summary>
        string LastName { get; set; }

        /// <summary>The e-mail address.</summary>
        string Email { get; set; }

        /// <summary>The phone number.</summary>
        string PhoneNumber { get; set; }

        /// <summary>When the account was created; null until it is saved.</summary>
        DateTime? CreationTime { get; }

        /// <summary>Free notes.</summary>
        string Notes { get; set; }

        /// <summary>True for the site's built-in administrator account.</summary>
        bool IsAdministratorUser { get; }
    }

    /// <summary>
    /// A user defined by the multi-site server for every member site.
    /// </summary>
    public interface IExGlobalUser : IExUser
    {
        /// <summary>True for the multi-site administrator.</summary>
        bool IsMSSAdministratorUser { get; }
    }

    /// <summary>
    /// A keyboard (such as a DK-1) known to the site's security.
    /// </summary>
    public interface IExKeyboard : IExSecurityMember
    {
        /// <summary>The keyboard's name.</summary>
        string Name { get; set; }
    }

    /// <summary>
    /// A group of a directory (a Windows domain group) that a security group is mapped to.
    /// </summary>
    public interface IExExternalGroup
    {
        /// <summary>The directory's domain.</summary>
        string DomainName { get; set; }

        /// <summary>The group's name in the domain.</summary>
        string Name { get; set; }
    }

    /// <summary>
    /// A security group: its members, the permissions it grants on privileges and its privilege
    /// parameter values.
    /// </summary>
    public interface IExSecurityGroup : IExSecurityMember
    {
        /// <summary>The group's name.</summary>
        string Name { get; set; }

        /// <summary>Free notes.</summary>
        string Notes { get; set; }

        /// <summary>When the group was created; null until it is saved.</summary>
        DateTime? CreationTime { get; }

        /// <summary>True for the site's built-in administrators group.</summary>
        bool IsAdministratorsGroup { get; }

        /// <summary>The members (<see cref="IExUser"/> and <see cref="IExKeyboard"/> objects).</summary>
        DataObjectCollection Members { get; }

        /// <summary>The privilege parameter values (<see cref="IExPrivilegeParameterValue"/>).</summary>
        DataObjectCollection ParameterValues { get; }

        /// <summary>The permissions (<see cref="IExPrivilegePermissions"/>).</summary>
        DataObjectCollection Permissions { get; }

        /// <summary>The directory groups the group is mapped to (<see cref="IExExternalGroup"/>).</summary>
        DataObjectCollection AssociatedExternalGroups { get; }
    }

    /// <summary>
    /// A security group defined by the multi-site server.
    /// </summary>
    public interface IExGlobalSecurityGroup : IExSecurityGroup
    {
        /// <summary>The kind of global group.</summary>
        GlobalSecurityGroupType GroupType { get; }

        /// <summary>True for the multi-site administrators group.</summary>
        bool IsMSSAdministratorsGroup { get; }
    }

    /// <summary>
    /// A privilege of the site's security, with the keys of its localized name and description.
    /// </summary>
    public interface IExPrivilege : IPrivilege
    {
        /// <summary>The localization key of the privilege's name.</summary>
        string NameLocalizationID { get; }

        /// <summary>The localization key of the privilege's description.</summary>
        string DescriptionLocalizationID { get; }
    }

    /// <summary>
    /// The rights a security group has on one privilege.
    /// </summary>
    public interface IExPrivilegePermissions : IPrivilegePermissions
    {
        /// <summary>The rights.</summary>
        Permissions Permissions { get; set; }
    }

    /// <summary>
    /// The rights a security group has on one privilege for one component (a camera, a monitor...).
    /// </summary>
    public interface IExComponentPrivilegePermissions : IExPrivilegePermissions
    {
        /// <summary>The component's resource ID.</summary>
        string ComponentResourceID { get; set; }
    }

    /// <summary>
    /// A security group's value of one privilege parameter.
    /// </summary>
    public interface IExPrivilegeParameterValue : IPrivilegeParameterValue
    {
        /// <summary>The value.</summary>
        object ParameterValue { get; set; }
    }

    /// <summary>
    /// The site's security groups.
    /// </summary>
    public interface IExSecurityGroupManager : IManager
    {
        /// <summary>Every security group of the site.</summary>
        DataObjectCollection GetAllSecurityGroups();

        /// <summary>The group with that resource ID, or null.</summary>
        IExSecurityGroup GetSecurityGroupByResourceID(string resourceID);

        /// <summary>A new group, not saved yet.</summary>
        IExSecurityGroup NewSecurityGroup();

        /// <summary>Saves the group; returns it as saved. A name another group has is refused.</summary>
        IExSecurityGroup Save(IExSecurityGroup group);

        /// <summary>Saves the groups; returns them as saved, in the same order.</summary>
        DataObjectCollection Save(DataObjectCollection groups);

        /// <summary>Deletes the group.</summary>
        void DeleteSecurityGroup(IExSecurityGroup group);
    }

    /// <summary>
    /// The site's user accounts.
    /// </summary>
    public interface IExUserManager : IManager
    {
        /// <summary>Every user of the site.</summary>
        DataObjectCollection GetAllUsers();

        /// <summary>A new user, not saved yet.</summary>
        IExUser NewUser();

        /// <summary>Saves the user; returns it as saved. An empty or taken login is refused.</summary>
        IExUser Save(IExUser user);

        /// <summary>Deletes the user.</summary>
        void DeleteUser(IExUser user);
    }

    /// <summary>
    /// The site's keyboards.
    /// </summary>
    public interface IExKeyboardManager : IManager
    {
        /// <summary>Every keyboard of the site.</summary>
        DataObjectCollection GetAllKeyboards();

        /// <summary>Saves the keyboard; returns it as saved.</summary>
        IExKeyboard Save(IExKeyboard keyboard);

        /// <summary>Deletes the keyboard.</summary>
        void DeleteKeyboard(IExKeyboard keyboard);
    }

    /// <summary>
    /// The privileges of the site's security and the permission objects of the security groups.
    /// </summary>
    public interface IExPrivilegeManager : IManager
    {
        /// <summary>The privileges a member of that type can be given, as trees.</summary>
        List<Node<ExPrivilegeWrapper>> GetPossiblePrivileges(SecurityObjectTypes securityObjectType);

        /// <summary>A new permission on the privilege, with no right.</summary>
        IExPrivilegePermissions NewPrivilegePermissions(IExPrivilege privilege);

        /// <summary>A new permission on the privilege for one component, with no right.</summary>
        IExComponentPrivilegePermissions NewComponentPrivilegePermissions(IExPrivilege privilege);

        /// <summary>A new value of the privilege parameter.</summary>
        IExPrivilegeParameterValue NewPrivilegeParameterValue(IPrivilegeParameter parameter);
    }

    /// <summary>
    /// The directory groups the security groups can be mapped to.
    /// </summary>
    public interface IExExternalGroupManager : IManager
    {
        /// <summary>The directory group of that name (DOMAIN\Name) already known to the site, or null.</summary>
        IExExternalGroup GetExternalGroupByName(string groupName);

        /// <summary>A new directory group.</summary>
        IExExternalGroup NewExternalGroup();

        /// <summary>The directory's identifier of the group DOMAIN\Name; refused when the name is not of that form.</summary>
        string ValidateExternalGroupName(string groupName);
    }
}

using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// The rights a security group has on a privilege; the values are those of the site's ACL
    /// flags.
    /// </summary>
    [Flags]
    public enum Permissions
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

    /// <summary>
    /// The rights on one privilege.
    /// </summary>
    [ComVisible(true)]
    public interface IPrivilegePermissions
    {
        /// <summary>The privilege's unique ID.</summary>
        string PrivilegeID { get; }
    }

    /// <summary>
    /// A value of one privilege parameter.
    /// </summary>
    [ComVisible(true)]
    public interface IPrivilegeParameterValue
    {
        /// <summary>The parameter's unique ID.</summary>
        string PrivilegeParameterID { get; }
    }

    /// <summary>
    /// A user account of the site, as the user manager lists it.
    /// </summary>
    [ComVisible(true)]
    public interface IUser2 : IUser
    {
    }

    /// <summary>
    /// A security group of the site, as the user manager lists it.
    /// </summary>
    [ComVisible(true)]
    public interface ISecurityGroup
    {
        /// <summary>The group as a member of the site's security (its resource ID).</summary>
        ISecurityMember Identifier { get; }

        /// <summary>The group's name.</summary>
        string Name { get; }
    }

    /// <summary>
    /// The site's users and the security groups they belong to (got by GetObject).
    /// </summary>
    [ComVisible(true)]
    public interface IUserManager : IManager
    {
        /// <summary>Every user of the site (<see cref="IUser2"/> objects).</summary>
        DataObjectCollection GetAllUsers();

        /// <summary>The security groups <paramref name="user"/> is a member of (<see cref="ISecurityGroup"/> objects).</summary>
        DataObjectCollection GetAllSecurityGroupsByUser(IUser2 user);
    }
}

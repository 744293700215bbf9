/*
 * Each manager reaches its own site service through the inherited Call, wraps the replies in
 * client objects and turns those objects back into contracts on save. Every read builds fresh
 * wrappers, so objects from two reads are never the same instance. Save methods expect the
 * concrete classes these managers produce, and New methods build unsaved objects that have no
 * resource ID until a save returns one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Client.Managers;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions.Extended;
using Syravex.VideoSolutions.Business.Extended.Client.Interfaces;
using Syravex.VideoSolutions.Business.Extended.Client.WCF;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Extended.Client.Managers
{
    /// <summary>
    /// The site's user accounts, read and saved through the site's user service.
    /// </summary>
    [SDKCreatable]
    [Guid("DA508975-22C4-4436-97B5-E8F217B3BAE3")]
    internal class ExUserManager : ManagerSkeleton, IExUserManager
    {
        internal const string ServiceName = "ExUserManager";

        public DataObjectCollection GetAllUsers()
        {
            List<ExUserDC> users = Call<IExUserManagerService, List<ExUserDC>>(ServiceName, s => s.GetAllUsers());
            return new DataObjectCollection(users.Select(u => new ExUser(u)));
        }

        public IExUser NewUser()
        {
            // Active by default; it has no ResourceID until saved.
            return new ExUser(new ExUserDC { IsActive = true });
        }

        public IExUser Save(IExUser user)
        {
            // Only users created by this SDK can be saved; any other IExUser implementation fails
            // this cast with InvalidCastException.
            ExUserDC data = ((ExUser)user).Data;
            // The caller's own contract object is sent, including any password set on it.
            ExUserDC saved = Call<IExUserManagerService, ExUserDC>(ServiceName, s => s.SaveUser(data));
            // The password is then cleared from the caller's object, so a later save of the same
            // object does not send it again; if the call throws, this line is not reached and the
            // password stays.
            data.Password = null;
            // The result wraps the site's reply and the object passed in is not updated, so a new
            // ResourceID appears only on the returned object.
            return new ExUser(saved);
        }

        public void DeleteUser(IExUser user)
        {
            // The ID is read before the call so the lambda captures only the string; Call needs a
            // result type, hence the returned true.
            string id = user.ResourceID;
            Call<IExUserManagerService, bool>(ServiceName, s => { s.DeleteUser(id); return true; });
        }
    }

    /// <summary>
    /// The site's security groups, read and saved through the site's group service. A save
    /// refused for a name another group has comes out as a
    /// <see cref="SecurityGroupNameAlreadyExistsException"/>.
    /// </summary>
    [SDKCreatable]
    [Guid("76708FC0-5BDB-49F5-8C9D-F03C618F8262")]
    internal class ExSecurityGroupManager : ManagerSkeleton, IExSecurityGroupManager
    {
        internal const string ServiceName = "ExSecurityGroupManager";

        public DataObjectCollection GetAllSecurityGroups()
        {
            List<ExSecurityGroupDC> groups = Call<IExSecurityGroupManagerService, List<ExSecurityGroupDC>>(ServiceName, s => s.GetAllSecurityGroups());
            return new DataObjectCollection(groups.Select(g => new ExSecurityGroup(g)));
        }

        public IExSecurityGroup GetSecurityGroupByResourceID(string resourceID)
        {
            // Every lookup fetches all groups from the site and scans them; null when none
            // matches.
            foreach (IExSecurityGroup group in GetAllSecurityGroups())
            {
                if (group.ResourceID == resourceID)
                {
                    return group;
                }
            }
            return null;
        }

        public IExSecurityGroup NewSecurityGroup()
        {
            return new ExSecurityGroup(new ExSecurityGroupDC());
        }

        public IExSecurityGroup Save(IExSecurityGroup group)
        {
            // Wrapped in a one-item collection so single and batch saves take the same path; null
            // if the site returns no group.
            DataObjectCollection saved = Save(new DataObjectCollection(new[] { group }));
            return saved.Count > 0 ? (IExSecurityGroup)saved[0] : null;
        }

        public DataObjectCollection Save(DataObjectCollection groups)
        {
            List<ExSecurityGroupDC> data = new List<ExSecurityGroupDC>();
            // Every item must be an ExSecurityGroup; conversion happens before the call, so a
            // value ToData cannot convert fails with no request sent.
            foreach (ExSecurityGroup group in groups)
            {
                data.Add(group.ToData());
            }
            try
            {
                List<ExSecurityGroupDC> saved = Call<IExSecurityGroupManagerService, List<ExSecurityGroupDC>>(ServiceName, s => s.SaveSecurityGroups(data));
                return new DataObjectCollection(saved.Select(g => new ExSecurityGroup(g)));
            }
            catch (ClientSDKException ex) when (ex.HResult == ClientSDKErrors.ValidationAlreadyExists)
            {
                // Reached only for the already-exists validation error picked by the exception
                // filter; any other ClientSDKException passes through unchanged.
                throw new SecurityGroupNameAlreadyExistsException(ex);
            }
        }

        public void DeleteSecurityGroup(IExSecurityGroup group)
        {
            string id = group.ResourceID;
            Call<IExSecurityGroupManagerService, bool>(ServiceName, s => { s.DeleteSecurityGroup(id); return true; });
        }
    }

    /// <summary>
    /// The site's keyboards, read and saved through the site's keyboard service.
    /// </summary>
    [SDKCreatable]
    [Guid("97C2F7D9-3207-4980-87DF-716D39019C73")]
    internal class ExKeyboardManager : ManagerSkeleton, IExKeyboardManager
    {
        internal const string ServiceName = "ExKeyboardManager";

        public DataObjectCollection GetAllKeyboards()
        {
            List<ExKeyboardDC> keyboards = Call<IExKeyboardManagerService, List<ExKeyboardDC>>(ServiceName, s => s.GetAllKeyboards());
            return new DataObjectCollection(keyboards.Select(k => new ExKeyboard(k)));
        }

        public IExKeyboard Save(IExKeyboard keyboard)
        {
            ExKeyboardDC data = ((ExKeyboard)keyboard).Data;
            // As with users, the caller's contract is sent and a new wrapper around the reply is
            // returned.
            return new ExKeyboard(Call<IExKeyboardManagerService, ExKeyboardDC>(ServiceName, s => s.SaveKeyboard(data)));
        }

        public void DeleteKeyboard(IExKeyboard keyboard)
        {
            string id = keyboard.ResourceID;
            Call<IExKeyboardManagerService, bool>(ServiceName, s => { s.DeleteKeyboard(id); return true; });
        }
    }

    /// <summary>
    /// The privileges of the site's security, read from the site's privilege service, and the
    /// permission and parameter value objects the groups hold.
    /// </summary>
    [SDKCreatable]
    [Guid("C6985D52-35E1-4498-9DCF-D4D84B3D91A5")]
    internal class ExPrivilegeManager : ManagerSkeleton, IExPrivilegeManager
    {
        internal const string ServiceName = "ExPrivilegeManager";

        public List<Node<ExPrivilegeWrapper>> GetPossiblePrivileges(SecurityObjectTypes securityObjectType)
        {
            // The service returns only the root nodes; their children come nested in each
            // contract.
            List<ExPrivilegeNodeDC> roots = Call<IExPrivilegeManagerService, List<ExPrivilegeNodeDC>>(ServiceName, s => s.GetPossiblePrivileges(securityObjectType));
            return roots.Select(ToNode).ToList();
        }

        /// <summary>
        /// Recursive and depth-first: each contract becomes a node wrapping a new ExPrivilege, its
        /// children become child nodes in the same order, and a null child list makes a leaf.
        /// </summary>
        private static Node<ExPrivilegeWrapper> ToNode(ExPrivilegeNodeDC _data)
        {
            Node<ExPrivilegeWrapper> node = new Node<ExPrivilegeWrapper>(new ExPrivilegeWrapper(new ExPrivilege(_data)));
            foreach (ExPrivilegeNodeDC child in _data.Children ?? new List<ExPrivilegeNodeDC>())
            {
                node.Children.Add(ToNode(child));
            }
            return node;
        }

        public IExPrivilegePermissions NewPrivilegePermissions(IExPrivilege privilege)
        {
            // Starts with no rights; the caller sets Permissions and adds it to a group's
            // Permissions collection.
            return new ExPrivilegePermissions(privilege.UniqueID, Permissions.None);
        }

        public IExComponentPrivilegePermissions NewComponentPrivilegePermissions(IExPrivilege privilege)
        {
            // The component resource ID starts null and is left for the caller to set.
            return new ExComponentPrivilegePermissions(privilege.UniqueID, Permissions.None, null);
        }

        public IExPrivilegeParameterValue NewPrivilegeParameterValue(IPrivilegeParameter parameter)
        {
            // The default value is the int 0, which the group's ToData converts unchanged.
            return new ExPrivilegeParameterValue(parameter.UniqueID, 0);
        }
    }

    /// <summary>
    /// The directory groups security groups are mapped to, checked by the site.
    /// </summary>
    [SDKCreatable]
    [Guid("2973505D-BB30-4AA6-8A24-FA565485F77C")]
    internal class ExExternalGroupManager : ManagerSkeleton, IExExternalGroupManager
    {
        internal const string ServiceName = "ExExternalGroupManager";

        public IExExternalGroup GetExternalGroupByName(string groupName)
        {
            // Splits at the first backslash: dom\grp gives domain "dom" and name "grp"; with no
            // backslash the index is -1, so the domain is empty and the name is the whole string.
            int slash = groupName.IndexOf('\\');
            string domain = slash < 0 ? string.Empty : groupName.Substring(0, slash);
            string name = groupName.Substring(slash + 1);
            ExExternalGroupDC found = Call<IExExternalGroupManagerService, ExExternalGroupDC>(ServiceName, s => s.GetExternalGroup(domain, name));
            // Null when the site finds no such group; otherwise a new object copied from the
            // reply.
            return found == null ? null : new ExExternalGroup { DomainName = found.DomainName, Name = found.Name };
        }

        public IExExternalGroup NewExternalGroup()
        {
            return new ExExternalGroup();
        }

        public string ValidateExternalGroupName(string groupName)
        {
            return Call<IExExternalGroupManagerService, string>(ServiceName, s => s.ValidateExternalGroupName(groupName));
        }
    }

    /// <summary>
    /// The site's configurable server services (the media gateways).
    /// </summary>
    [SDKCreatable]
    [Guid("5B0E3E65-6A8D-4C53-9B2E-0F4B9F2D7C11")]
    internal class ExNextivaServiceManager : ManagerSkeleton, IExNextivaServiceManager
    {
        internal const string ServiceName = "ExNextivaServiceManager";

        /// <summary>The ID the manager is asked for by.</summary>
        internal const string ID = "5B0E3E65-6A8D-4C53-9B2E-0F4B9F2D7C11";

        public DataObjectCollection GetNextivaServices(ExNextivaServiceTypes serviceType)
        {
            List<ExMediaGatewayDC> gateways = Call<IExNextivaServiceManagerService, List<ExMediaGatewayDC>>(ServiceName, s => s.GetMediaGateways());
            // Each gateway contract is copied into a new service object holding only its ID and
            // configured flag.
            return new DataObjectCollection(gateways.Select(g => new ExMediaGatewayService { ResourceID = g.ResourceID, IsConfigured = g.IsConfigured }));
        }

        public void DeleteConfiguration(IExMediaGatewayService service)
        {
            string id = service.ResourceID;
            Call<IExNextivaServiceManagerService, bool>(ServiceName, s => { s.DeleteConfiguration(id); return true; });
        }
    }
}

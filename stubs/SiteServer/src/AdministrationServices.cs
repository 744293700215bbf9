// Stand-in for the site's server: the administration services the control center's SDK calls
// (user accounts, security groups, keyboards, the privilege tree, directory groups, media
// gateways), over the site data's users and its SecurityGroup, Keyboard and MediaGateway elements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;
using Syravex.VideoSolutions.Business.Extended.Client;
using Syravex.VideoSolutions.Business.Extended.Client.WCF;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The site's administration data: its users (the logins of the site data, with their details),
    /// security groups, keyboards and media gateways. One per site data, built on first use.
    /// </summary>
    internal class Administration
    {
        private static readonly ConditionalWeakTable<SiteData, Administration> s_sites = new ConditionalWeakTable<SiteData, Administration>();

        public readonly List<ExUserDC> Users = new List<ExUserDC>();
        public readonly List<ExSecurityGroupDC> Groups = new List<ExSecurityGroupDC>();
        public readonly List<ExKeyboardDC> Keyboards = new List<ExKeyboardDC>();
        public readonly List<ExMediaGatewayDC> MediaGateways = new List<ExMediaGatewayDC>();
        public int LastResourceID;

        public static Administration Of(SiteData _data)
        {
            return s_sites.GetValue(_data, Load);
        }

        private static Administration Load(SiteData _data)
        {
            Administration admin = new Administration();
            foreach (XElement user in _data.Root.Elements("User"))
            {
                admin.Users.Add(new ExUserDC
                {
                    ResourceID = (string)user.Attribute("ResourceID"),
                    Login = (string)user.Attribute("Login"),
                    IsActive = (bool?)user.Attribute("IsActive") ?? true,
                    FirstName = (string)user.Attribute("FirstName"),
                    LastName = (string)user.Attribute("LastName"),
                    IsAdministratorUser = (bool?)user.Attribute("IsAdministrator") ?? false,
                    CreationTime = (DateTime?)user.Attribute("Created"),
                });
            }
            foreach (XElement keyboard in _data.Root.Elements("Keyboard"))
            {
                admin.Keyboards.Add(new ExKeyboardDC { ResourceID = (string)keyboard.Attribute("ResourceID"), Name = (string)keyboard.Attribute("Name") });
            }
            foreach (XElement group in _data.Root.Elements("SecurityGroup"))
            {
                admin.Groups.Add(new ExSecurityGroupDC
                {
                    ResourceID = (string)group.Attribute("ResourceID"),
                    Name = (string)group.Attribute("Name"),
                    Notes = (string)group.Attribute("Notes"),
                    IsAdministratorsGroup = (bool?)group.Attribute("IsAdministrators") ?? false,
                    CreationTime = (DateTime?)group.Attribute("Created"),
                    Members = Words(group, "Users").Select(id => new ExMemberDC { ResourceID = id, Type = SecurityObjectTypes.User })
                        .Concat(Words(group, "Keyboards").Select(id => new ExMemberDC { ResourceID = id, Type = SecurityObjectTypes.Keyboard })).ToList(),
                    Permissions = group.Elements("Permission").Select(p => new ExPermissionDC
                    {
                        PrivilegeID = (string)p.Attribute("Privilege"),
                        Rights = (int)Enum.Parse(typeof(Permissions), (string)p.Attribute("Rights")),
                        ComponentResourceID = (string)p.Attribute("Component"),
                        IsComponentPermission = p.Attribute("Component") != null,
                    }).ToList(),
                    ParameterValues = new List<ExParameterValueDC>(),
                    ExternalGroups = new List<ExExternalGroupDC>(),
                });
            }
            foreach (XElement gateway in _data.Root.Elements("MediaGateway"))
            {
                admin.MediaGateways.Add(new ExMediaGatewayDC { ResourceID = (string)gateway.Attribute("ResourceID"), IsConfigured = true });
            }
            admin.LastResourceID = admin.Users.Select(u => u.ResourceID).Concat(admin.Groups.Select(g => g.ResourceID))
                .Concat(admin.Keyboards.Select(k => k.ResourceID)).Select(id => { int n; return int.TryParse(id, out n) ? n : 0; })
                .DefaultIfEmpty(0).Max();
            return admin;
        }

        private static IEnumerable<string> Words(XElement _element, string _attribute)
        {
            return ((string)_element.Attribute(_attribute) ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string NextResourceID()
        {
            return (++LastResourceID).ToString();
        }

        /// <summary>
        /// The privilege tree of the product (the site's security's own): the nested classes of
        /// PrivilegeTypes are its folders, their privileges the leaves; the folder of the
        /// component privileges is the component group.
        /// </summary>
        public static List<ExPrivilegeNodeDC> PrivilegeTree(SecurityObjectTypes _type)
        {
            List<ExPrivilegeNodeDC> roots = typeof(PrivilegeTypes).GetNestedTypes().Select(Folder).ToList();
            if (_type == SecurityObjectTypes.Keyboard)
            {
                // A keyboard drives cameras and monitors: only the component privileges apply.
                roots = roots.Where(r => r.IsComponentPrivilege).ToList();
            }
            return roots;
        }

        private static ExPrivilegeNodeDC Folder(Type _folder)
        {
            bool components = _folder == typeof(PrivilegeTypes.Components);
            ExPrivilegeNodeDC node = new ExPrivilegeNodeDC
            {
                UniqueID = components ? Syravex.VideoSolutions.Security.ACL.ACLPrivilegeTypes.ComponentGroup.ToString() : NameGuid(_folder.FullName).ToString(),
                Name = _folder.Name,
                IsComponentPrivilege = components,
                Children = _folder.GetNestedTypes().Select(Folder).ToList(),
            };
            foreach (FieldInfo field in _folder.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => typeof(IPrivilege).IsAssignableFrom(f.FieldType)))
            {
                IPrivilege privilege = (IPrivilege)field.GetValue(null);
                node.Children.Add(new ExPrivilegeNodeDC
                {
                    UniqueID = privilege.UniqueID,
                    Name = privilege.Name,
                    IsComponentPrivilege = privilege.IsComponentPrivilege,
                    Children = new List<ExPrivilegeNodeDC>(),
                });
            }
            return node;
        }

        private static Guid NameGuid(string _name)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(_name)));
            }
        }
    }

    internal partial class SiteService : IUserManagerService, IExUserManagerService, IExSecurityGroupManagerService, IExKeyboardManagerService,
        IExPrivilegeManagerService, IExExternalGroupManagerService, IExNextivaServiceManagerService
    {
        private Administration Admin
        {
            get { return Administration.Of(Data); }
        }

        List<ExUserDC> IExUserManagerService.GetAllUsers()
        {
            lock (Admin)
            {
                return Admin.Users.ToList();
            }
        }

        List<UserDC> IUserManagerService.GetAllUsers()
        {
            lock (Admin)
            {
                return Admin.Users.Select(u => new UserDC { ResourceID = u.ResourceID, Login = u.Login }).ToList();
            }
        }

        public List<SecurityGroupDC> GetSecurityGroupsOfUser(string _resourceID)
        {
            lock (Admin)
            {
                return Admin.Groups.Where(g => g.Members.Any(m => m.ResourceID == _resourceID))
                    .Select(g => new SecurityGroupDC { ResourceID = g.ResourceID, Name = g.Name }).ToList();
            }
        }

        /// <summary>Creates or changes the user; an empty login, or the login of another user, is refused.</summary>
        public ExUserDC SaveUser(ExUserDC _user)
        {
            if (_user == null || string.IsNullOrWhiteSpace(_user.Login))
            {
                throw Sessions.Fault(ClientSDKErrors.StringCannotBeEmpty, "The user name cannot be empty.");
            }
            lock (Admin)
            {
                if (Admin.Users.Any(u => u.ResourceID != _user.ResourceID && string.Equals(u.Login, _user.Login, StringComparison.OrdinalIgnoreCase)))
                {
                    throw Sessions.Fault(ClientSDKErrors.ValidationAlreadyExists, "The user name is taken.");
                }
                ExUserDC user = Admin.Users.FirstOrDefault(u => u.ResourceID == _user.ResourceID);
                if (user == null)
                {
                    if (_user.ResourceID != null)
                    {
                        throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The user does not exist.");
                    }
                    user = new ExUserDC { ResourceID = Admin.NextResourceID(), CreationTime = DateTime.Now };
                    Admin.Users.Add(user);
                }
                string password = _user.Password;
                KeyValuePair<string, string> login;
                if (user.Login != null && Data.Users.TryGetValue(user.Login, out login))
                {
                    Data.Users.Remove(user.Login);
                    password = password ?? login.Key;
                }
                Data.Users[_user.Login] = new KeyValuePair<string, string>(password ?? string.Empty, user.ResourceID);
                if (!Data.Parameters.ContainsKey(_user.Login))
                {
                    Data.Parameters[_user.Login] = new Dictionary<string, string>();
                }
                user.Login = _user.Login;
                user.IsActive = _user.IsActive;
                user.FirstName = _user.FirstName;
                user.LastName = _user.LastName;
                user.Email = _user.Email;
                user.PhoneNumber = _user.PhoneNumber;
                user.Notes = _user.Notes;
                return user;
            }
        }

        public void DeleteUser(string _resourceID)
        {
            lock (Admin)
            {
                ExUserDC user = Admin.Users.FirstOrDefault(u => u.ResourceID == _resourceID);
                if (user == null)
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The user does not exist.");
                }
                Admin.Users.Remove(user);
                Data.Users.Remove(user.Login);
                foreach (ExSecurityGroupDC group in Admin.Groups)
                {
                    group.Members.RemoveAll(m => m.ResourceID == _resourceID);
                }
            }
        }

        public List<ExSecurityGroupDC> GetAllSecurityGroups()
        {
            lock (Admin)
            {
                return Admin.Groups.ToList();
            }
        }

        /// <summary>
        /// Creates or changes the groups, all or none: a group without a name, or with the name of
        /// another group, is refused and nothing is saved.
        /// </summary>
        public List<ExSecurityGroupDC> SaveSecurityGroups(List<ExSecurityGroupDC> _groups)
        {
            lock (Admin)
            {
                foreach (ExSecurityGroupDC group in _groups)
                {
                    if (string.IsNullOrWhiteSpace(group.Name))
                    {
                        throw Sessions.Fault(ClientSDKErrors.StringCannotBeEmpty, "The group name cannot be empty.");
                    }
                    if (Admin.Groups.Concat(_groups).Any(g => g != group && (g.ResourceID == null || g.ResourceID != group.ResourceID)
                        && string.Equals(g.Name, group.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw Sessions.Fault(ClientSDKErrors.ValidationAlreadyExists, "The group name is taken: " + group.Name);
                    }
                    if (group.ResourceID != null && !Admin.Groups.Any(g => g.ResourceID == group.ResourceID))
                    {
                        throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The group does not exist.");
                    }
                }
                List<ExSecurityGroupDC> saved = new List<ExSecurityGroupDC>();
                foreach (ExSecurityGroupDC group in _groups)
                {
                    ExSecurityGroupDC stored = Admin.Groups.FirstOrDefault(g => g.ResourceID == group.ResourceID);
                    if (stored == null)
                    {
                        stored = new ExSecurityGroupDC { ResourceID = Admin.NextResourceID(), CreationTime = DateTime.Now };
                        Admin.Groups.Add(stored);
                    }
                    stored.Name = group.Name;
                    stored.Notes = group.Notes;
                    stored.Members = (group.Members ?? new List<ExMemberDC>()).ToList();
                    stored.Permissions = (group.Permissions ?? new List<ExPermissionDC>()).ToList();
                    stored.ParameterValues = (group.ParameterValues ?? new List<ExParameterValueDC>()).ToList();
                    stored.ExternalGroups = (group.ExternalGroups ?? new List<ExExternalGroupDC>()).ToList();
                    saved.Add(stored);
                }
                return saved;
            }
        }

        public void DeleteSecurityGroup(string _resourceID)
        {
            lock (Admin)
            {
                ExSecurityGroupDC group = Admin.Groups.FirstOrDefault(g => g.ResourceID == _resourceID);
                if (group == null)
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The group does not exist.");
                }
                Admin.Groups.Remove(group);
            }
        }

        public List<ExKeyboardDC> GetAllKeyboards()
        {
            lock (Admin)
            {
                return Admin.Keyboards.ToList();
            }
        }

        public ExKeyboardDC SaveKeyboard(ExKeyboardDC _keyboard)
        {
            if (string.IsNullOrWhiteSpace(_keyboard.Name))
            {
                throw Sessions.Fault(ClientSDKErrors.StringCannotBeEmpty, "The keyboard name cannot be empty.");
            }
            lock (Admin)
            {
                ExKeyboardDC keyboard = Admin.Keyboards.FirstOrDefault(k => k.ResourceID == _keyboard.ResourceID);
                if (keyboard == null)
                {
                    keyboard = new ExKeyboardDC { ResourceID = Admin.NextResourceID() };
                    Admin.Keyboards.Add(keyboard);
                }
                keyboard.Name = _keyboard.Name;
                return keyboard;
            }
        }

        public void DeleteKeyboard(string _resourceID)
        {
            lock (Admin)
            {
                if (Admin.Keyboards.RemoveAll(k => k.ResourceID == _resourceID) == 0)
                {
                    throw Sessions.Fault(ClientSDKErrors.ObjectDoesNotExist, "The keyboard does not exist.");
                }
                foreach (ExSecurityGroupDC group in Admin.Groups)
                {
                    group.Members.RemoveAll(m => m.ResourceID == _resourceID);
                }
            }
        }

        public List<ExPrivilegeNodeDC> GetPossiblePrivileges(SecurityObjectTypes _securityObjectType)
        {
            return Administration.PrivilegeTree(_securityObjectType);
        }

        /// <summary>The directory group a security group is mapped to, or null.</summary>
        public ExExternalGroupDC GetExternalGroup(string _domainName, string _name)
        {
            lock (Admin)
            {
                return Admin.Groups.SelectMany(g => g.ExternalGroups ?? new List<ExExternalGroupDC>())
                    .FirstOrDefault(e => string.Equals(e.DomainName, _domainName, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(e.Name, _name, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>The stand-in has no directory: a DOMAIN\Name is given an identifier made from the name.</summary>
        public string ValidateExternalGroupName(string _groupName)
        {
            string[] parts = (_groupName ?? string.Empty).Split('\\');
            if (parts.Length != 2 || parts[0].Length == 0 || parts[1].Length == 0)
            {
                throw Sessions.Fault(ClientSDKErrors.StringCannotBeEmpty, "The group name must be DOMAIN\\Name.");
            }
            return _groupName.ToUpperInvariant();
        }

        public List<ExMediaGatewayDC> GetMediaGateways()
        {
            lock (Admin)
            {
                return Admin.MediaGateways.ToList();
            }
        }

        public void DeleteConfiguration(string _resourceID)
        {
            lock (Admin)
            {
                foreach (ExMediaGatewayDC gateway in Admin.MediaGateways.Where(g => g.ResourceID == _resourceID))
                {
                    gateway.IsConfigured = false;
                }
            }
        }
    }
}

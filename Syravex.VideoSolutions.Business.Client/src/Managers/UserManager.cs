using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The site's users and the security groups each belongs to, read from the site's user
    /// service.
    /// </summary>
    [SDKCreatable]
    [Guid("5C1D7A52-8B3E-4F0A-9D61-2E7F4C8A9B03")]
    internal class UserManager : ManagerSkeleton, IUserManager
    {
        internal const string ServiceName = "UserManager";

        /// <inheritdoc/>
        public DataObjectCollection GetAllUsers()
        {
            List<UserDC> users = Call<IUserManagerService, List<UserDC>>(ServiceName, s => s.GetAllUsers());
            return new DataObjectCollection(users.Select(u => new SecurityMember(u.ResourceID, u.Login)));
        }

        /// <inheritdoc/>
        public DataObjectCollection GetAllSecurityGroupsByUser(IUser2 user)
        {
            if (user == null)
            {
                return new DataObjectCollection();
            }
            string id = user.ResourceID;
            List<SecurityGroupDC> groups = Call<IUserManagerService, List<SecurityGroupDC>>(ServiceName, s => s.GetSecurityGroupsOfUser(id));
            return new DataObjectCollection(groups.Select(g => new SecurityGroup(g.ResourceID, g.Name)));
        }

        /// <summary>
        /// A security group as the user manager lists it.
        /// </summary>
        private sealed class SecurityGroup : ISecurityGroup, ISecurityMember
        {
            public SecurityGroup(string _resourceID, string _name)
            {
                ResourceID = _resourceID;
                Name = _name;
            }

            public ISecurityMember Identifier
            {
                get { return this; }
            }

            public string ResourceID { get; private set; }

            public string Name { get; private set; }

            string ISecurityMember.Login
            {
                get { return Name; }
            }
        }
    }
}

namespace Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers
{
    /// <summary>
    /// A user of the site: its resource ID and login.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "UserDC")]
    internal class UserDC
    {
        [DataMember]
        public string ResourceID { get; set; }

        [DataMember]
        public string Login { get; set; }
    }

    /// <summary>
    /// A security group of the site: its resource ID and name.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "SecurityGroupDC")]
    internal class SecurityGroupDC
    {
        [DataMember]
        public string ResourceID { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// The site's user service: its users and their security groups.
    /// </summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IUserManagerService : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
        List<UserDC> GetAllUsers();

        /// <summary>The security groups the user <paramref name="_resourceID"/> is a member of.</summary>
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(WCF.DataContractImplementations.ClientSDKExceptionNutshell))]
        List<SecurityGroupDC> GetSecurityGroupsOfUser(string _resourceID);
    }
}

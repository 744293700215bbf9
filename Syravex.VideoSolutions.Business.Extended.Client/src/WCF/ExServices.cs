using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions.Business.Client.WCF.DataContractImplementations;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Extended.Client.WCF
{
    /// <summary>A user account as the site's user service sends it.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExUserDC
    {
        [DataMember] public string ResourceID { get; set; }
        [DataMember] public string Login { get; set; }
        /// <summary>A new password in clear text; null keeps the stored one.</summary>
        [DataMember] public string Password { get; set; }
        [DataMember] public string EncryptedPassword { get; set; }
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string PhoneNumber { get; set; }
        [DataMember] public DateTime? CreationTime { get; set; }
        [DataMember] public string Notes { get; set; }
        [DataMember] public bool IsAdministratorUser { get; set; }
    }

    /// <summary>A keyboard as the site's keyboard service sends it.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExKeyboardDC
    {
        [DataMember] public string ResourceID { get; set; }
        [DataMember] public string Name { get; set; }
    }

    /// <summary>A member of a security group: its resource ID and kind.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExMemberDC
    {
        [DataMember] public string ResourceID { get; set; }
        [DataMember] public SecurityObjectTypes Type { get; set; }
    }

    /// <summary>A group's rights on a privilege, for one component when ComponentResourceID is set.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExPermissionDC
    {
        [DataMember] public string PrivilegeID { get; set; }
        [DataMember] public int Rights { get; set; }
        [DataMember] public string ComponentResourceID { get; set; }
        [DataMember] public bool IsComponentPermission { get; set; }
    }

    /// <summary>A group's value of a privilege parameter.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExParameterValueDC
    {
        [DataMember] public string ParameterID { get; set; }
        [DataMember] public int Value { get; set; }
    }

    /// <summary>A directory group (DOMAIN\Name).</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExExternalGroupDC
    {
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string Name { get; set; }
    }

    /// <summary>A security group as the site's group service sends it.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExSecurityGroupDC
    {
        [DataMember] public string ResourceID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Notes { get; set; }
        [DataMember] public DateTime? CreationTime { get; set; }
        [DataMember] public bool IsAdministratorsGroup { get; set; }
        [DataMember] public List<ExMemberDC> Members { get; set; }
        [DataMember] public List<ExPermissionDC> Permissions { get; set; }
        [DataMember] public List<ExParameterValueDC> ParameterValues { get; set; }
        [DataMember] public List<ExExternalGroupDC> ExternalGroups { get; set; }
    }

    /// <summary>A privilege and the privileges below it.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExPrivilegeNodeDC
    {
        [DataMember] public string UniqueID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string NameLocalizationID { get; set; }
        [DataMember] public string DescriptionLocalizationID { get; set; }
        [DataMember] public bool IsComponentPrivilege { get; set; }
        [DataMember] public List<ExPrivilegeNodeDC> Children { get; set; }
    }

    /// <summary>A media gateway service of the site.</summary>
    [DataContract(Namespace = "CSDK_WCF")]
    internal class ExMediaGatewayDC
    {
        [DataMember] public string ResourceID { get; set; }
        [DataMember] public bool IsConfigured { get; set; }
    }

    /// <summary>The site's user accounts.</summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IExUserManagerService : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<ExUserDC> GetAllUsers();

        /// <summary>Creates (no resource ID) or updates the user; an empty or taken login faults.</summary>
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        ExUserDC SaveUser(ExUserDC _user);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        void DeleteUser(string _resourceID);
    }

    /// <summary>The site's security groups.</summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IExSecurityGroupManagerService : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<ExSecurityGroupDC> GetAllSecurityGroups();

        /// <summary>Creates or updates the groups, all or none; a name another group has faults.</summary>
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<ExSecurityGroupDC> SaveSecurityGroups(List<ExSecurityGroupDC> _groups);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        void DeleteSecurityGroup(string _resourceID);
    }

    /// <summary>The site's keyboards.</summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IExKeyboardManagerService : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<ExKeyboardDC> GetAllKeyboards();

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        ExKeyboardDC SaveKeyboard(ExKeyboardDC _keyboard);

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        void DeleteKeyboard(string _resourceID);
    }

    /// <summary>The privileges of the site's security.</summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IExPrivilegeManagerService : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<ExPrivilegeNodeDC> GetPossiblePrivileges(SecurityObjectTypes _securityObjectType);
    }

    /// <summary>The directory groups security groups are mapped to.</summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IExExternalGroupManagerService : ISessionService
    {
        /// <summary>The directory group a security group is already mapped to, or null.</summary>
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        ExExternalGroupDC GetExternalGroup(string _domainName, string _name);

        /// <summary>The directory's identifier of the group; faults when the name is not DOMAIN\Name.</summary>
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        string ValidateExternalGroupName(string _groupName);
    }

    /// <summary>The site's configurable server services.</summary>
    [ServiceContract(Namespace = "CSDK_WCF", SessionMode = SessionMode.Required)]
    internal interface IExNextivaServiceManagerService : ISessionService
    {
        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        List<ExMediaGatewayDC> GetMediaGateways();

        [OperationContract(IsInitiating = false)]
        [FaultContract(typeof(ClientSDKExceptionNutshell))]
        void DeleteConfiguration(string _resourceID);
    }
}

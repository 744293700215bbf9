using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Server.WCF.Constants
{
    /// <summary>
    /// The member types of the access control model: the same contract as the client SDK's
    /// SecurityMemberTypes.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "SecurityMemberTypes")]
    internal enum SecurityMemberTypes
    {
        /// <summary>A security group.</summary>
        [EnumMember(Value = "Group")]
        Group = 0,
        /// <summary>A user account.</summary>
        [EnumMember(Value = "User")]
        User = 1,
        /// <summary>A keyboard.</summary>
        [EnumMember(Value = "Keyboard")]
        Keyboard = 2,
    }

    /// <summary>
    /// What a member may do with a privilege; the values are those of the ACL's permission flags.
    /// </summary>
    [Flags]
    [DataContract(Namespace = "CSDK_WCF", Name = "Permissions")]
    internal enum Permissions
    {
        /// <summary>Nothing.</summary>
        [EnumMember] None = 0,
        /// <summary>Read.</summary>
        [EnumMember] Read = 1,
        /// <summary>Write.</summary>
        [EnumMember] Write = 2,
        /// <summary>Create.</summary>
        [EnumMember] Create = 4,
        /// <summary>Delete.</summary>
        [EnumMember] Delete = 8,
        /// <summary>All of them.</summary>
        [EnumMember] Full = Read | Write | Create | Delete,
    }

    /// <summary>
    /// The kinds of services the service manager lists.
    /// </summary>
    [Flags]
    [DataContract(Namespace = "CSDK_WCF", Name = "NextivaServiceTypes")]
    internal enum NextivaServiceTypes
    {
        /// <summary>The agents' core services.</summary>
        [EnumMember] AgentCore = 1,
        /// <summary>The media gateways.</summary>
        [EnumMember] MediaGateway = 2,
    }
}

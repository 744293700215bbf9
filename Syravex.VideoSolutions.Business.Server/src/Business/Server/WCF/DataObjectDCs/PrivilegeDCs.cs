using System;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Business.Server.WCF.Constants;

namespace Syravex.VideoSolutions.Business.Server.WCF.DataObjectDCs
{
    /// <summary>
    /// What a security member may do with a privilege.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PrivilegePermissionsDC")]
    [KnownType(typeof(ComponentPrivilegePermissionsDC))]
    internal class PrivilegePermissionsDC
    {
        /// <summary>The permissions <paramref name="_permissions"/> on the privilege <paramref name="_privilegeID"/>.</summary>
        public PrivilegePermissionsDC(Guid _privilegeID, Permissions _permissions)
        {
            PrivilegeID = _privilegeID;
            Permissions = _permissions;
        }

        /// <summary>The privilege.</summary>
        [DataMember]
        public Guid PrivilegeID { get; set; }

        /// <summary>What the member may do.</summary>
        [DataMember]
        public Permissions Permissions { get; set; }
    }

    /// <summary>
    /// What a security member may do with a privilege on one component (a camera, a server...).
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ComponentPrivilegePermissionsDC")]
    internal class ComponentPrivilegePermissionsDC : PrivilegePermissionsDC
    {
        /// <summary>The permissions on the privilege for the component <paramref name="_componentID"/>.</summary>
        public ComponentPrivilegePermissionsDC(Guid _privilegeID, Permissions _permissions, string _componentID)
            : base(_privilegeID, _permissions)
        {
            ComponentID = _componentID;
        }

        /// <summary>The component's resource ID.</summary>
        [DataMember]
        public string ComponentID { get; set; }
    }

    /// <summary>
    /// A security member's value of a privilege parameter.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "PrivilegeParameterValueDC")]
    [KnownType(typeof(int))]
    [KnownType(typeof(string))]
    [KnownType(typeof(bool))]
    internal class PrivilegeParameterValueDC
    {
        private PrivilegeParameterValueDC()
        {
        }

        /// <summary>The parameter.</summary>
        [DataMember]
        public Guid PrivilegeParameterID { get; set; }

        /// <summary>The value; null when the member has none.</summary>
        [DataMember]
        public object Value { get; set; }

        /// <summary>The value <paramref name="_value"/> of the parameter <paramref name="_parameterID"/>.</summary>
        public static PrivilegeParameterValueDC Create(Guid _parameterID, object _value)
        {
            return new PrivilegeParameterValueDC { PrivilegeParameterID = _parameterID, Value = _value };
        }
    }
}

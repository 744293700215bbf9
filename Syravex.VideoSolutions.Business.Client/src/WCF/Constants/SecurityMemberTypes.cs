using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Constants
{
    /// <summary>
    /// Enumeration of member types supported in the access control security model.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "SecurityMemberTypes")]
    internal enum SecurityMemberTypes
    {
		/// <summary>
        /// A security group (from the directory server).
		/// </summary>
        [EnumMember(Value = "Group")]
        Group = 0,
		/// <summary>
        /// A keyboard (such as a DK-1), which is also a special network process.
		/// </summary>
        [EnumMember(Value = "Keyboard")]
        Keyboard = 2,
		/// <summary>
        /// A user account (from the directory server).
		/// </summary>
        [EnumMember(Value = "User")]
        User = 1,
    }

}

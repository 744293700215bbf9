using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Constants
{
    /// <summary>
    /// Enumeration of standard group types that are defined for the system.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "GlobalSecurityGroupTypes")]
    internal enum GlobalSecurityGroupTypes
    {
		/// <summary>
        /// Standard user group.
		/// </summary>
        [EnumMember(Value = "Users")]
        Users = 0,
		/// <summary>
		/// User group with administrator access (full system rights).
		/// </summary>
        [EnumMember(Value = "Administrator")]
        Administrator = 1,
    }

}

using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Constants
{
    /// <summary>
    /// Result of a resume session operation.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "SessionResumeStatus")]
    internal enum SessionResumeStatus
    {
		/// <summary>
        /// Failed.  Check exception.
		/// </summary>
        [EnumMember(Value = "Failed")]
        Failed,
		/// <summary>
        /// Successfully resumed.
		/// </summary>
        [EnumMember(Value = "Resumed")]
        Resumed,
		/// <summary>
        /// Successfully resumed, but not on the same host, so subscriptions were not resumed.
        /// The caller must re-authenticate with creds and request fresh subscriptions with another call.
		/// </summary>
        [EnumMember(Value = "ResumedWithoutSubscriptions")]
        ResumedWithoutSubscriptions,
    }

}

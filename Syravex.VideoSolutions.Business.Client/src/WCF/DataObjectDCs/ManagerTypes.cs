using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;
using Syravex.VideoSolutions.Business.Client.WCF.BusinessServices;

namespace Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs
{
    /// <summary>
    /// Supported managers in .NET client SDK's
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "ManagerTypes")]
    internal enum ManagerTypes
    {
        /// <summary>
        /// Investigation manager.
        /// </summary>
        [EnumMember(Value = "InvestigationManager")]
        InvestigationManager = 0,

        /// <summary>
        /// Activity summary manager.
        /// </summary>
        [EnumMember(Value = "ActivitySummaryManager")]
        ActivitySummaryManager = 1,


        /// <summary>
        /// Activity detection manager.
        /// </summary>
        [EnumMember(Value = "ActivityDetectionManager")]
        ActivityDetectionManager = 2,

        /// <summary>
        /// Media Content manager.
        /// </summary>
        [EnumMember(Value = "MediaContentManager")]
        MediaContentManager = 3,

        /// <summary>
        /// Video Analytics manager.
        /// </summary>
        [EnumMember(Value = "VideoAnalyticsManager")]
        VideoAnalyticsManager = 4
    }

}

using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF.Constants
{
    /// <summary>
    /// Types of IPlaybackAlarm timestamps supported by the filter class.
    /// </summary>
    [DataContract(Namespace = "CSDK_WCF", Name = "TimestampTypes")]
    internal enum TimestampTypes
    {
		/// <summary>
        /// Unknown.
		/// </summary>
        [EnumMember(Value = "Unknown")]
        Unknown = 0,
		/// <summary>
        /// System timestamp of when the alarm was created.
		/// </summary>
        [EnumMember(Value = "Created")]
        Created = 1,
		/// <summary>
        /// Operator timestamp of when the alarm was acknowledged.
		/// </summary>
        [EnumMember(Value = "Acknowledged")]
        Acknowledged = 2,
		/// <summary>
        /// Operator timestamp of when the alarm was unacknowledged.
		/// </summary>
        [EnumMember(Value = "Unacknowledged")]
        Unacknowledged = 3,
		/// <summary>
        /// Operator timestamp of when the alarm was closed.
		/// </summary>
        [EnumMember(Value = "Closed")]
        Closed = 4,
		/// <summary>
        /// Operator timestamp of when the alarm was set to manual closed.
		/// </summary>
        [EnumMember(Value = "ManuallyClosed")]
        ManuallyClosed = 5,
    }

}

using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// State of tracking task
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum TrackingState { 
        /// <summary>
        /// Nothing currently tracked
        /// </summary>
        [EnumMember]
        Idle, 

        /// <summary>
        /// Tracking running
        /// </summary>
        [EnumMember]
        Working, 

        /// <summary>
        /// Tracking completed
        /// </summary>
        [EnumMember]
        Completed, 

        /// <summary>
        /// Tracking canceled
        /// </summary>
        [EnumMember]
        Canceled, 

        /// <summary>
        /// Tracking failed
        /// </summary>
        [EnumMember]
        Failed,

        /// <summary>
        /// Tracking failed because the tracked object was lost
        /// </summary>
        [EnumMember]
        ObjectLost
    };
}

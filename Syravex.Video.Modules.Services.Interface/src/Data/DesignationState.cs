using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// State of designation task
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum DesignationState { 
        /// <summary>
        /// Nothing currently designated
        /// </summary>
        [EnumMember]
        Idle, 

        /// <summary>
        /// Designation running
        /// </summary>
        [EnumMember]
        Working, 

        /// <summary>
        /// Designation completed
        /// </summary>
        [EnumMember]
        Completed, 

        /// <summary>
        /// Designation canceled
        /// </summary>
        [EnumMember]
        Canceled, 

        /// <summary>
        /// Designation failed
        /// </summary>
        [EnumMember]
        Failed 
    };
}

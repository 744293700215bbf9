using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    /// <summary>
    /// Status of task
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public enum TaskStatus 
    { 
        /// <summary>
        /// Task is idle (not running)
        /// </summary>
        [EnumMember]
        Idle, 

        /// <summary>
        /// Task is working (running)
        /// </summary>
        [EnumMember]
        Working, 

        /// <summary>
        /// Task finished successfully
        /// </summary>
        [EnumMember]
        Completed, 

        /// <summary>
        /// Task was canceled
        /// </summary>
        [EnumMember]
        Canceled, 

        /// <summary>
        /// Task failed during it's execution
        /// </summary>
        [EnumMember]
        Failed,

        /// <summary>
        /// Task is created and not started yet
        /// </summary>
        [EnumMember]
        NotStarted,

        /// <summary>
        /// Task reached its end
        /// </summary>
        [EnumMember]
        Finished,

        /// <summary>
        /// Task was overriden by another one before it finished
        /// </summary>
        [EnumMember]
        Overriden,

        /// <summary>
        /// The recorded module's names for Working and Overriden
        /// </summary>
        Started = Working,
        OverridenBeforeFinished = Overriden
    };
}

using Syravex.Video.Modules.Services.Interface;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// Base for tasks that put content in a tile; only adds the constructor used by the derived
    /// types.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]

    [KnownType(typeof(DisplayLiveTaskInfo))]
    [KnownType(typeof(DisplayRecordedTaskInfo))]
    [KnownType(typeof(DisplayTourTaskInfo))]
    [KnownType(typeof(DisplayBookmarkTaskInfo))]
    [KnownType(typeof(DisplayMapTaskInfo))]

    public class DisplayTaskInfo : TaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayTaskInfo"/> class. 
        /// </summary>
        public DisplayTaskInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayTaskInfo"/> class. 
        /// </summary>
        /// <param name="resourceID">
        /// Task resource ID.
        /// </param>
        /// <param name="status">
        /// Task Status
        /// </param>
        public DisplayTaskInfo(string resourceID, TaskStatus status)
            : base(resourceID, status)
        {
        }
    }
}

namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    /// <summary>
    ///     Object contains all the task info,
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(DisplayTaskInfo))]
    [KnownType(typeof(DisplayLiveTaskInfo))]
    [KnownType(typeof(DisplayRecordedTaskInfo))]
    [KnownType(typeof(DisplayTourTaskInfo))]
    [KnownType(typeof(DisplayBookmarkTaskInfo))]
    [KnownType(typeof(DisplayMapTaskInfo))]
    [KnownType(typeof(MultiSiteTaskInfo))]
    [KnownType(typeof(TaskInfo))]
    public class TaskID : BasicObjectID
    {
        /// <summary>
        /// Needed so derived task types have a parameterless base constructor.
        /// </summary>
        public TaskID()
        {
        }
    }

    /// <summary>
    /// Task state sent to clients; each task kind must be listed to be sent where TaskInfo is
    /// declared.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(DisplayTaskInfo))]
    [KnownType(typeof(DisplayLiveTaskInfo))]
    [KnownType(typeof(DisplayRecordedTaskInfo))]
    [KnownType(typeof(DisplayTourTaskInfo))]
    [KnownType(typeof(MultiSiteTaskInfo))]
    [KnownType(typeof(DisplayBookmarkTaskInfo))]
    [KnownType(typeof(DisplayMapTaskInfo))]
    [KnownType(typeof(TrackingTaskInfo))]
    [KnownType(typeof(DesignationTaskInfo))]
    public class TaskInfo : TaskID
    {
        public TaskInfo()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TaskInfo" /> class.
        /// </summary>
        /// <param name="resourceID"> the resource id of the task </param>
        /// <param name="status"> the status of the task </param>
        public TaskInfo(string resourceID, TaskStatus status)

        {
            // Links this task to the client's resource ID, so later change events can be matched
            // to it.
            this.ResourceID = resourceID;
            this.Status = status;
        }

        /// <summary>
        ///     Gets or sets Status.
        /// </summary>
        [DataMember]
        public TaskStatus Status { get; set; }
    }
}

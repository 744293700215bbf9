namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Threading.Tasks;

    /// <summary>
    /// Task that designates a set of live cameras.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DesignationTaskInfo : TaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignationTaskInfo"/> class. 
        /// </summary>
        /// <param name="resourceID">
        /// Task resource ID.
        /// </param>
        /// <param name="status">
        /// Task Status
        /// </param>
        /// <param name="info">
        /// The designation information.
        /// </param>
        /// <param name="state">
        /// The designation state.
        /// </param>
        public DesignationTaskInfo(string resourceID, TaskStatus status, DesignationInfo info, DesignationState state)
            : base(resourceID, status)
        {
            // Keeps both the request and the current state on the task.
            this.TaskInfo = info;
            this.DesignationState = state;
        }


        [DataMember]
        public DesignationInfo TaskInfo { get; set; }

        /// <summary>
        /// Kept apart from the generic Status inherited from TaskInfo.
        /// </summary>
        [DataMember]
        public DesignationState DesignationState { get; set; }
    }
}

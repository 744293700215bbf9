namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// Task that shows a live camera.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayLiveTaskInfo : DisplayTaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayLiveTaskInfo"/> class. 
        /// </summary>
        /// <param name="resourceID">
        /// Task resource ID.
        /// </param>
        /// <param name="status">
        /// Task Status
        /// </param>
        /// <param name="info">
        /// The live content to display.
        /// </param>
        public DisplayLiveTaskInfo(string resourceID, TaskStatus status, DisplayLiveInfo info)
            : base(resourceID, status)
        {
            // Stores the given info without copying it.
            this.TaskInfo = info;
        }


        /// <summary>
        /// The camera and tile this task shows.
        /// </summary>
        [DataMember]
        public DisplayLiveInfo TaskInfo { get; set; }
    }
}

namespace Syravex.Video.Modules.Services.Interface.Data
{

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using System.Runtime.Serialization;


    /// <summary>
    /// Task that shows a map.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayMapTaskInfo : DisplayTaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayMapTaskInfo"/> class. 
        /// </summary>
        /// <param name="resourceID">
        /// Task resource ID.
        /// </param>
        /// <param name="status">
        /// Task Status
        /// </param>
        /// <param name="info">
        /// The map to display.
        /// </param>
        public DisplayMapTaskInfo(string resourceID, TaskStatus status, DisplayMapInfo info)
            : base(resourceID, status)
        {
            // Stores the given info without copying it.
            this.TaskInfo = info;
        }

        [DataMember]
        public DisplayMapInfo TaskInfo { get; set; }
    }
}

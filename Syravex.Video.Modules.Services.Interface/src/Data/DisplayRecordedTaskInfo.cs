using Syravex.Video.Modules.Services.Interface;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Task that plays recorded video.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayRecordedTaskInfo : DisplayTaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayRecordedTaskInfo"/> class. 
        /// </summary>
        /// <param name="resourceID">
        /// Task resource ID.
        /// </param>
        /// <param name="status">
        /// Task Status
        /// </param>
        /// <param name="info">
        /// The recorded content to display.
        /// </param>
        public DisplayRecordedTaskInfo(string resourceID, TaskStatus status, DisplayRecordedInfo info)
            : base(resourceID, status)
        {
            // Stores the given info without copying it.
            this.TaskInfo = info;
        }


        /// <summary>
        /// The recorded content the task displays.
        /// </summary>
        [DataMember]
        public DisplayRecordedInfo TaskInfo { get; set; }
    }
}

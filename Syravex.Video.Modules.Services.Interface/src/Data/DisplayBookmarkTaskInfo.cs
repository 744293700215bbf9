namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Threading.Tasks;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    /// <summary>
    /// Task that displays a bookmark.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayBookmarkTaskInfo : DisplayTaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayBookmarkTaskInfo"/> class. 
        /// </summary>
        /// <param name="resourceID">
        /// Task resource ID.
        /// </param>
        /// <param name="status">
        /// Task Status
        /// </param>
        /// <param name="info">
        /// The bookmark to display.
        /// </param>
        public DisplayBookmarkTaskInfo(string resourceID, TaskStatus status, DisplayBookmarkInfo info)
            : base(resourceID, status)
        {
            // The caller keeps the same instance; nothing is copied.
            this.TaskInfo = info;
        }


        /// <summary>
        /// The bookmark and tile that this task shows.
        /// </summary>
        [DataMember]
        public DisplayBookmarkInfo TaskInfo { get; set; }
    }
}

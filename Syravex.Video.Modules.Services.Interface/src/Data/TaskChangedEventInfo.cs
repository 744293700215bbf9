/*
 * Base task event holding a resource ID, a status, a progress percentage and the task itself; the
 * result, failure and multi-site events derive from it.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.ServiceModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// These entries let any of the derived events travel where a TaskChangedEventInfo is declared.
    /// </summary>
    [KnownType(typeof(TaskResultEventInfo))]
    [KnownType(typeof(TaskFailedEventInfo))]
    [KnownType(typeof(MultiSiteTaskChangedEventInfo))]
    [KnownType(typeof(MultiSiteTaskCompletedEventInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TaskChangedEventInfo
    {
        
        public TaskChangedEventInfo()
        {
        }

        /// <summary>
        /// Sets all four members straight from the arguments; percentDone is stored as given, with
        /// no clamping to 0–100.
        /// </summary>
        public TaskChangedEventInfo(string resourceID, TaskStatus status, int percentDone, TaskInfo info)
        {
            this.ResourceID = resourceID;
            this.TaskStatus = status;
            this.PercentDone = percentDone;
            this.Task = info;
        }

        [DataMember]
        public int PercentDone { get; set; }

        [DataMember]
        public string ResourceID { get; set; }

        [DataMember]
        public TaskStatus TaskStatus { get; set; }

        [DataMember]
        public TaskInfo Task { get; set; }
    }
}

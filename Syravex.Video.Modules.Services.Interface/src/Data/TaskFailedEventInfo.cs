/*
 * Task event for a failure, adding a FaultException as Error on top of the inherited resource ID,
 * status, progress and task.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.ServiceModel;

    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]

    public class TaskFailedEventInfo : TaskChangedEventInfo
    {
        public TaskFailedEventInfo()
        {
        }

        [DataMember]
        public FaultException Error { get; set; }
    }
}

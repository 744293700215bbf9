/*
 * Task event that adds a TaskResultInfo, which may be any of that type's known subtypes, to the
 * inherited task fields.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.ServiceModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TaskResultEventInfo : TaskChangedEventInfo
    {

        public TaskResultEventInfo()
        {

        }

        [DataMember]
        public TaskResultInfo TaskResult { get; set; }
    }
}

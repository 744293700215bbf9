/*
 * Task-change event for a multi-site task, adding one MultiSiteTaskResultInfo to the inherited
 * resource ID, status, progress and task fields.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MultiSiteTaskChangedEventInfo : TaskChangedEventInfo
    {
        public MultiSiteTaskChangedEventInfo()
        {

        }

        [DataMember]
        public MultiSiteTaskResultInfo TaskResult { get; set; }
    }
}

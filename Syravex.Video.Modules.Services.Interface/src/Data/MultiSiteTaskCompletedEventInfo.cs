/*
 * Completion event for a multi-site task carrying a list of MultiSiteTaskResultInfo results; the
 * parameterless constructor leaves TaskResults null until assigned.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MultiSiteTaskCompletedEventInfo : TaskChangedEventInfo
    {
        public MultiSiteTaskCompletedEventInfo()
        {

        }

        [DataMember]
        public List<MultiSiteTaskResultInfo> TaskResults { get; set; }
    }

}

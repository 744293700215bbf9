/*
 * Adds a string site ID to a task result, whereas MultiSiteTaskResultInfo uses a SiteID object
 * instead.
 */
using System.Runtime.Serialization;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class SiteTaskResultInfo : TaskResultInfo
    {
        [DataMember]
        public string SiteID { get; set; }
    }
}

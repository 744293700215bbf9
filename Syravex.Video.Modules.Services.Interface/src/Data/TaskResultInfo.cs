/*
 * Empty base for task results, with display, add-site and multi-site subtypes allowed in its
 * place, plus AddSiteTaskResultInfo, which carries the ID of a site.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(DisplayTaskResultInfo))]
    [KnownType(typeof(AddSiteTaskResultInfo))]
    [KnownType(typeof(MultiSiteTaskResultInfo))]
    public class TaskResultInfo
    {
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class AddSiteTaskResultInfo : TaskResultInfo
    {
        [DataMember]
        public SiteID SiteID { get; set; }
    }
}

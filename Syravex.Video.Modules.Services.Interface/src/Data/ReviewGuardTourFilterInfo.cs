/*
 * Guard-tour query criteria: name criteria keyed by string plus a list of resource IDs; unlike the
 * other filters it does not derive from FilterInfo, so it has no result cap.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewGuardTourFilterInfo
    {
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> GuardTourNames { get; set; }

        [DataMember]
        public List<string> GuardTourResourceIDs { get; set; }
    }
}

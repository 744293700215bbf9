/*
 * Bookmark query filter that adds bookmark-name criteria and a list of bookmark resource IDs to
 * the inherited result cap; FilterInfo lists it as a known type.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class BookmarkFilterInfo : FilterInfo
    {
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> BookmarkNames { get; set; }

        [DataMember]
        public List<string> BookmarkResourceIDs { get; set; }
    }
}

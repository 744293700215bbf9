/*
 * Map query filter that adds map-name criteria and a list of map resource IDs to the inherited
 * result cap; FilterInfo lists it as a known type.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MapFilterInfo : FilterInfo
    {
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> MapNames { get; set; }

        [DataMember]
        public List<string> MapResourceIDs { get; set; }
    }
}

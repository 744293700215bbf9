/*
 * Camera query filter that adds camera-name criteria and a list of camera resource IDs to the
 * inherited MaximumNumberOfReturnedObjects limit.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class CameraFilterInfo : FilterInfo
    {
        [DataMember]
        public IDictionary<string, FilterStringSearchTypeInfo> CameraNames { get; set; }

        [DataMember]
        public List<string> CameraResourceIDs { get; set; }
    }
}

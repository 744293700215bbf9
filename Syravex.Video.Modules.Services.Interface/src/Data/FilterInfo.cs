/*
 * Base query filter carrying only a result cap; the camera, map and bookmark subtypes add name and
 * resource-ID criteria and can travel where FilterInfo is declared.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    [KnownType(typeof(MonitorFilterInfo))]
    [KnownType(typeof(TourFilterInfo))]
    [KnownType(typeof(CameraFilterInfo))]
    [KnownType(typeof(ReviewWorkspaceFilterInfo))]
    [KnownType(typeof(MapFilterInfo))]
    [KnownType(typeof(BookmarkFilterInfo))]
    public class FilterInfo
    {
        [DataMember]
        public int MaximumNumberOfReturnedObjects { get; set; }
    }
}

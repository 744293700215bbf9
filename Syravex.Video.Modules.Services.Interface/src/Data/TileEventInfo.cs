/*
 * Event payload naming the WorkspaceTileInfo that the event concerns; it has no other members.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TileEventInfo
    {
        [DataMember]
        public WorkspaceTileInfo Tile { get; set; }
    }
}

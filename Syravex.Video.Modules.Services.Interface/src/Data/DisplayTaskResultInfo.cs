/*
 * Task result subtype carrying the PlayerTileInfo of a display task; TaskResultInfo lists it as a
 * known type.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayTaskResultInfo : TaskResultInfo
    {
        [DataMember]
        public PlayerTileInfo Tile { get; set; }
    }
}

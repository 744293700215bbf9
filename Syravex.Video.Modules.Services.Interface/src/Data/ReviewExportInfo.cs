/*
 * Export request for one player tile: the tile, a destination and a file name, plus export
 * options; all four members are serialized and none is checked here.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using schemas.syravex.com._2010._04._12.NextivaWS;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewExportInfo
    {
        [DataMember]
        public PlayerTileInfo Tile { get; set; }

        [DataMember]
        public string Destination { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public ReviewExportOptionsInfo ExportOptions { get; set; }

    }
}

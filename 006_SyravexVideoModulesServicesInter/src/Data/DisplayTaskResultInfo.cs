namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    using NextivaWS;

    using Syravex.Video.Modules.Services.Interface;

    /// <summary>
    /// Result of a display task: the tile that received the content.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class DisplayTaskResultInfo : TaskResultInfo
    {
        [DataMember]
        public PlayerTileInfo Tile { get; set; }
    }
}

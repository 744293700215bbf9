/*
 * Attachment taken from a workspace tile, made of the tile, a timestamp and optional image bytes.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class TileAttachmanetInfo
    {

        public TileAttachmanetInfo(
        WorkspaceTileInfo tile,
        DateTime timestamp)
        {
            this.Tile = tile;
            this.AttchmentTimestamp = timestamp;

        }

        /// <summary>
        /// Chains to the two-argument constructor first and then sets Image, so the shorter form
        /// leaves Image null; the array reference is stored, not copied.
        /// </summary>
        public TileAttachmanetInfo(
            WorkspaceTileInfo tile,
            DateTime timestamp, byte[] image)
            : this(tile, timestamp)
        {
            this.Image = image;
        }

        [DataMember]
        public WorkspaceTileInfo Tile { get; set; }

        [DataMember]
        public DateTime AttchmentTimestamp { get; set; }

        [DataMember]
        public byte[] Image { get; set; }
    }
}

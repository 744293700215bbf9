/*
 * Declares the map and workspace tile contracts, along with merged-cell and point types. Tiles
 * form a chain from WorkspaceTileID through WorkspaceTileInfo to MapTileInfo and PlayerTileInfo.
 * The KnownType attributes let the derived forms travel where a base type is declared, as in
 * AddBookmark's tile parameter.
 */
using System.Runtime.Serialization;
using schemas.syravex.com._2010._04._12.NextivaWS;

namespace Syravex.Video.Modules.Services.Interface.Data
{
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MapContentInfo : ContentInfo
    {
    }

    /// <summary>
    /// Lists the tile subtypes the serializer must accept in place of a WorkspaceTileID.
    /// </summary>
    [KnownType(typeof(MapTileInfo))]
    [KnownType(typeof(WorkspaceTileInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class WorkspaceTileID : BasicObjectID
    {

    }
    [KnownType(typeof(PlayerTileInfo))]
    [KnownType(typeof(MapTileInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class WorkspaceTileInfo : WorkspaceTileID
    {
        [DataMember]
        public ContentInfo Content { get; set; }
        [DataMember]
        public CellInfo Cell { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MapTileInfo : WorkspaceTileInfo
    {
    }

    /// <summary>
    /// Describes one merged area of a layout grid by its starting column and row and by how many
    /// columns and rows it spans.
    /// </summary>
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MergedCellInfo
    {
        [DataMember]
        public int ColumnsCount { get; set; }
        [DataMember]
        public int RowsCount { get; set; }
        [DataMember]
        public int ColumnStart { get; set; }
        [DataMember]
        public int RowStart { get; set; }
    }

    /// <summary>
    /// Lets full and basic workspace info objects be passed to the ByWorkspace operations, which
    /// declare a ReviewWorkspaceID.
    /// </summary>
    [KnownType(typeof(ReviewWorkspaceInfo))]
    [KnownType(typeof(ReviewWorkspaceBasicInfo))]
    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class ReviewWorkspaceID : BasicObjectID
    {
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class PlayerTileInfo : WorkspaceTileInfo
    {
    }



    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class PointFInfo
    {
        /// <summary>
        /// There is no parameterless constructor here, and the deserializer does not need one; it
        /// sets X and Y through their setters.
        /// </summary>
        public PointFInfo(float x, float y)
        {
            X = x;
            Y = y;
        }
        [DataMember]
        public float X { get; set; }
        [DataMember]
        public float Y { get; set; }
    }

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class PointInfo
    {
        public PointInfo(int x, int y)
        {
            X = x;
            Y = y;
        }
        [DataMember]
        public int X { get; set; }
        [DataMember]
        public int Y { get; set; }
    }
}

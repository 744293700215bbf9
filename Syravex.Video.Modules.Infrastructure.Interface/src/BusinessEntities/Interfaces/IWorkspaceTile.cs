using Syravex.Video.Modules.Services.Interface.Data;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface providing all common tile capabilities
    /// </summary>
    public interface IWorkspaceTile : ITile
    {
        /// <summary>
        /// Tells tile to close itself
        /// </summary>
        void Close();

        /// <summary>
        /// Tells tile to close itself
        /// </summary>
        /// <param name="closeWithValidation">Close tile with validation of the owner</param>
        void Close(bool closeWithValidation);

        /// <summary>
        /// Whether the tile can be closed
        /// </summary>
        bool CanClose();

        /// <summary>
        /// If attached to workspace then returns Pin status of the item
        /// </summary>
        bool Pinned { get; set; }

        /// <summary>
        /// Tells a tile to update its pin status
        /// </summary>
        /// <param name="show"></param>
        void UpdatePinStatus(bool show);
        /// <summary>
        /// Tears off the item from a workspace and assigns to a new one, first creating it
        /// </summary>
        void TearOff();
        /// <summary>
        /// If attached to workspace then sets Tears off the item from a workspace
        /// </summary>
        bool IsTearOff { get; set; }
        /// <summary>
        /// Layout parent
        /// </summary>
        ILayoutPanel LayoutParent { get; }
        /// <summary>
        /// Workspace parent
        /// </summary>
        IReviewWorkSpace WorkSpaceHost { get; set; }
        
        /// <summary>
        /// IsMaximazed to the whole screen
        /// </summary>
        bool IsMaximazed { get; set; }

        /// <summary>
        /// IsFullScreen. Tile occupies the whole screen or a workspace object
        /// </summary>
        bool IsFullScreen { get; set; }

        /// <summary>
        /// Provides serialized representation of the contents of the tile
        /// </summary>
        SerializedContent SerializedTilecontent { get; }

        /// <summary>
        /// Provides tile infomation
        /// </summary>
        Syravex.Video.Modules.Services.Interface.Data.WorkspaceTileInfo WorkspaceTileInformation { get; }

        /// <summary>
        /// Selects item
        /// </summary>
        void Select();
        /// <summary>
        /// Export is a per-tile query, so each tile type decides whether its own content can be
        /// exported.
        /// </summary>
        bool CanBeExported();
    }
}

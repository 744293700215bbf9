/*
 * Declares the WCF contract for driving review workspaces: choosing layouts, finding free cells,
 * selecting and closing tiles, and saving, deleting, displaying and activating named workspaces.
 * Seven calls without a workspace ID have a twin ending in ByWorkspace that takes a
 * ReviewWorkspaceID as well. Every operation is non-initiating, so none may be the first call of a
 * session.
 */
namespace Syravex.Video.Modules.Services.Interface.Services
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Data;

    /// <summary>
    /// Uses the same XML namespace as the tracking contract, so both contracts' messages share one
    /// schema namespace.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/ReviewApplication/")]
    public interface IWorkspaceServiceContract
	{
        [OperationContract(IsInitiating = false)]
        IList<LayoutInfo> GetLayouts(); 

        [OperationContract(IsInitiating = false)]
        LayoutInfo GetCurrentLayout();

        [OperationContract(IsInitiating = false)]
        void SetLayout(LayoutID layout);

        /// <summary>
        /// Returns cells rather than tiles; a cell from this list can be passed to GetTileByCell to
        /// look up the tile at that position.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        IList<CellInfo> GetAllFreeTiles();

        [OperationContract(IsInitiating = false)]
        WorkspaceTileInfo GetTileByCell(CellInfo cell);

        [OperationContract(IsInitiating = false)]
        void CloseAllTiles();

        [OperationContract(IsInitiating = false)]
        void CloseTile(WorkspaceTileID tile);

        [OperationContract(IsInitiating = false)]
        WorkspaceTileInfo GetSelectedTile();

        [OperationContract(IsInitiating = false)]
        void SetSelectedTile(WorkspaceTileID tile);

        [OperationContract(IsInitiating = false)]
        IList<WorkspaceTileInfo> GetOpenedTiles();

        [OperationContract(IsInitiating = false)]
        IList<ReviewWorkspaceInfo> GetWorkspaces(ReviewWorkspaceFilterInfo filter);

        /// <summary>
        /// Takes only a name; the ID in the returned info is what DeleteWorkspace, DisplayWorkspace
        /// and SetActiveWorkspace expect.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        ReviewWorkspaceInfo SaveWorkspace(string name);

        [OperationContract(IsInitiating = false)]
        void DeleteWorkspace(ReviewWorkspaceID workspace);

        [OperationContract(IsInitiating = false)]
        void DisplayWorkspace(ReviewWorkspaceID workspace);

        [OperationContract(IsInitiating = false)]
        IList<ReviewWorkspaceInfo> GetWorkspaceViews();

        /// <summary>
        /// Paired with GetActiveWorkspace, which returns the same ReviewWorkspaceID type this
        /// accepts.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        void SetActiveWorkspace(ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        ReviewWorkspaceID GetActiveWorkspace();

        [OperationContract(IsInitiating = false)]
        LayoutInfo GetCurrentLayoutByWorkspace(ReviewWorkspaceID workspaceID);

        /// <summary>
        /// The layout ID comes first and the workspace ID second; the other ByWorkspace operations
        /// with two arguments also put the workspace last.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        void SetLayoutByWorkspace(LayoutID layout, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        IList<CellInfo> GetAllFreeTilesByWorkspace(ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        void CloseAllTilesByWorkspace(ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        IList<WorkspaceTileInfo> GetOpenedTilesByWorkspace(ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        WorkspaceTileInfo GetSelectedTileByWorkspace(ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        void SetSelectedTileByWorkspace(WorkspaceTileID tile, ReviewWorkspaceID workspaceID);

        [OperationContract(IsInitiating = false)]
        void CloseTabWorkspace(ReviewWorkspaceID workspace);

        /// <summary>
        /// Unlike CloseTabWorkspace, which takes a ReviewWorkspaceID, this takes a name and a title
        /// as plain strings.
        /// </summary>
        [OperationContract(IsInitiating = false)]
        void ShowTabWorkspace(string name, string title);
    }
}

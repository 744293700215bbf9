using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// This service purpose is to control the workspace tab in the GUI.
    /// By injecting it into modules you can:
    /// set visibility;
    /// create and remove controls on workspace;
    /// check if a control exists;
    /// work with workspace tiles;
    /// work with workspaces;
    /// </summary>
    public interface IWorkSpaceService
    {   
        /// <summary>
        /// The typeName argument picks the kind of workspace to create.
        /// </summary>
        void CreateAndShowNewWorkSpace( String typeName, String workSpaceName );
        void CreateAndShowNewWorkSpace( String typeName, Workspace<Control, WindowSmartPartInfo> workspace, WindowSmartPartInfo sm);
        IReviewWorkSpace GetWorkSpaceByName( String workSpaceName );  
        /// <summary>
        /// count is the number of tile workspaces to minimize.
        /// </summary>
        void MinimizeTileWorkspace( int count );
        void CloseAllTiles();
        void CloseAllTiles(String workSpaceModeName);
        void Show(IWorkspaceTile tile, Cell location, String workspaceModeName);       
        void Show( IWorkspaceTile tile, Cell location );
        void Show( IWorkspaceTile tile );
        void Show(Control control, Cell location, String workspaceModeName);
        /// <summary>
        /// A null value for show is passed as a Nullable; TilesIdVisible reports the current state.
        /// </summary>
        void ShowTilesId(Nullable<Boolean> show);
        bool TilesIdVisible { get; }
        IReviewWorkSpace CreateNewWorkspace();
        IReviewWorkSpace CreateNewWorkspace(String name);
        void SetActiveWorkspace(IReviewWorkSpace workspace);
        void SetActiveWorkspace(String workspace);
        /// <summary>
        /// When allowDragAndDrop is false, tiles cannot be dragged on the workspace that becomes
        /// active.
        /// </summary>
        void SetActiveWorkspace(String workspace, Boolean allowDragAndDrop);
        void Remove(IWorkspaceTile tile, String WorkSpaceModeName);
        /// <summary>
        /// When fireSelectedChangedEvent is true, removing the tile also raises the
        /// selection-changed event.
        /// </summary>
        void Remove(IWorkspaceTile tile, String WorkSpaceModeName, Boolean fireSelectedChangedEvent);
        void CloseWorkspace(String workSpaceName);
        Size GetRightBorderWidth(IReviewWorkSpace workspace);
        IWorkspaceTile GetTileByCell(Cell cell);
        IWorkspaceTile GetTileByCell(Cell cell, String workSpaceName);
        IWorkspaceTile GetTileByCell(Cell cell, IReviewWorkSpace workSpace);
        List<String> WorkSpacesNames { get; }
	    ILayoutPanel GetLayoutPanelByCell(Cell cell);
	    void ApplyWorkSpace(string workSpaceName);
		void ApplyWorkSpace(string workSpaceName, string workSpaceModeName);
		/// <summary>
		/// When updateRecentWorkSpacesList is true, the workspace is also added to the list of
		/// recent workspaces.
		/// </summary>
		void ApplyWorkSpace(string workSpaceName, bool updateRecentWorkSpacesList);
		void ApplyWorkSpace(string workSpaceName, bool updateRecentWorkSpacesList, string workSpaceModeName);
		/// <summary>
		/// Swaps the tiles held in two cells; the overloads below can move a tile into a workspace
		/// named by targetWorkspaceName.
		/// </summary>
		void SwapTiles(Cell sourceCell, Cell targetCell);
	    void SwapTiles(IWorkspaceTile sourceCell, IWorkspaceTile IWorkspaceTile, string targetWorkspaceName);
        void SwapTiles(IWorkspaceTile sourceCell, Cell targetCell, string targetWorkspaceName);
        void Activate(string workSpaceName);
	    void UpdateMonitorLocation(IPCMonitor monitor, IReviewWorkSpace workspace);

	    /// <summary>
		/// Get all instances of <see cref="T"/> tiles held on all workspaces.
		/// Returned collection can be null if no opened tiles or they dont implement IWorkspaceTile or here just no instance of <see cref="T"/> type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
        IEnumerable<T> GetOpenedTiles<T>() where T : class;

		/// <summary>
		/// Get all instances of <see cref="T"/> tiles held on distinct workspace, specified by <paramref name="workspaceName"/> param.
		/// Returned collection can be null if no opened tiles or they dont implement IWorkspaceTile or here just no instance of <see cref="T"/> type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="workspaceName"></param>
		/// <returns></returns>
		IEnumerable<T> GetOpenedTiles<T>(String workspaceName) where T : class;

		/// <summary>
		/// Get all instances of tiles content held on all workspaces.
		/// Returned List can be null if no opened tiles or they dont implement IWorkspaceTile or here just no instance of <see cref="T"/> type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		IList<T> GetOpenedTileItems<T>() where T : class;

		/// <summary>
		/// Get all instances of tiles content held on distinct workspace, specified by <paramref name="workSpaceName"/> param.
		/// Returned List can be null if no opened tiles or they dont implement IWorkspaceTile or here just no instance of <see cref="T"/> type.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="workSpaceName"></param>
		/// <returns></returns>
		IList<T> GetOpenedTileItems<T>(String workSpaceName) where T : class;

        /// <summary>
        /// Marked tiles are worked through with GetNextMarkedTilePanel and cleared together with
        /// UnMarkAllTiles.
        /// </summary>
        ILayoutPanel GetNextMarkedTilePanel();
        void UnMarkAllTiles();
        /// <summary>
        /// Returns an untyped ArrayList, so callers must cast each item they take out.
        /// </summary>
        System.Collections.ArrayList GetMarkedTiles();
		System.Collections.ArrayList GetOpenedWorkspaceTileItems(string workSpaceName);	

		IList<ILayoutPanel> GetLayoutPanels();
		IList<ILayoutPanel> GetLayoutPanels(string workSpaceName);
		IList<ILayoutPanel> GetLayoutPanels( IReviewWorkSpace workSpace );
		Cell GetTileLocation(IWorkspaceTile tile);
		Cell GetTileLocation(IWorkspaceTile tile, String workSpaceName);
		/// <summary>
		/// Looks for count panels starting at location; the list returned may hold fewer than
		/// count.
		/// </summary>
		List<ILayoutPanel> GetAvailablePanels(int count, Cell location);
        List<ILayoutPanel> GetAvailablePanels(String workspaceName, int count, Cell location);
        /// <summary>
        /// Gathers free tiles from every workspace except the one named.
        /// </summary>
        System.Collections.ArrayList GetAllFreeTiles(string workspaceToExclude);
		System.Collections.ArrayList GetAllTiles();
	    bool IsMaximazedWorkspaceExist { get; }
		int GetNonFreeTilesNumber(string workSpaceName);
		int GetFreeTilesNumber(string workSpaceName);
		int GetFreeTilesNumber();
		void MaximizeTile();
		void UnMaximizeTile();
		/// <summary>
		/// Restores the view to previousView after a tile was maximized.
		/// </summary>
		void UnMaximizeTile(IReviewWorkSpace previousView);
        void UnMaximizeTile(IWorkspaceTile tile);
		/// <summary>
		/// Passing false for fullScreen takes the tile back out of full screen.
		/// </summary>
		void ShowFullScreenTile(IWorkspaceTile tile, bool fullScreen);
	    void SetLayout(string layout);
	    void SetLayout(IReviewWorkSpace workspace, string layout);

	    /// <summary>
	    /// Creates a workspace bound to the given monitor, using the layout named by layoutName
	    /// where one is given.
	    /// </summary>
	    IReviewWorkSpace AddNewWorkspace(IPCMonitor pcMonitor);
	    IReviewWorkSpace AddNewWorkspace( IPCMonitor pcMonitor, string layoutName);

	    /// <summary>
	    /// SelectedTile may also point to a tear-off tile, while SelectedTileOnWorkspaceOnly only
	    /// looks at workspace tiles.
	    /// </summary>
	    IWorkspaceTile SelectedTile { get; set; }
        IWorkspaceTile SelectedTileOnWorkspaceOnly { get; } 
        IWorkspaceTile SelectedWorkSpaceTile { get; }
	    void SetPreviewMode( IReviewWorkSpace workspace );
		void UpdateBackgroundImage(IReviewWorkSpace workspace, Image image);
        /// <summary>
        /// Returns the sites used by the workspace that the current user has not logged in to.
        /// </summary>
        List<string> GetUnLoggedSitesForWorkspace(string workSpaceName);

		/// <summary>
		/// Moves the tile out into its own window, set up from the display info.
		/// </summary>
		void TearOffTile(IWorkspaceTile tile, TileTearOffDisplayInfo info);
		IEnumerable<T> GetOpenedTearOffTiles<T>() where T : class;
		IEnumerable<IWorkspaceTile> GetOpenedTearOffs();
		IWorkspaceTile GetTearOffByTile(IWorkspaceTile tile);
		void ApplyTearOffDisplayInfo(IWorkspaceTile tile, TileTearOffDisplayInfo info);
        void SaveLayoutChanges();
        void LoadLastWorkspaces();
        IWorkspaceTile GetTileByID(string tileID);
        IWorkspaceTile SelectedTearOffTile { get; }
        IWorkspaceTile SelectedTearOff { get; }
	    IList<IReviewWorkSpace> WorkSpaces { get; }
	    IReviewWorkSpace ActiveWorkSpace { get; set; }

	    void SetCursor(Cursor cur);
	    /// <summary>
	    /// Picks a default layout that has room for cellsCount cells, and no smaller than minLayout
	    /// where one is given.
	    /// </summary>
	    String GetDefaultLayoutByCellsCount(int cellsCount);
	    String GetDefaultLayoutByCellsCount(int cellsCount, string minLayout);
	    String GetWorkspaceTabName(String workspaceName);
	    /// <summary>
	    /// When defaultTabOnTop is true, the default tab is kept on top.
	    /// </summary>
	    void CreateTabWorkspce(String tabName, Boolean defaultTabOnTop);
	    void CreateTabWorkspce(String tabName,String title, Boolean defaultTabOnTop);
	    void CreateTabWorkspce(String tabName,String title, Boolean defaultTabOnTop, Boolean isActive);
        /// <summary>
        /// When limitedDragDrop is true, drag and drop is restricted on the workspace that is
        /// shown.
        /// </summary>
        void ShowDesignatedWorkspace(string workspaceName, bool limitedDragDrop);
        /// <summary>
        /// Puts the tile back into the given cell, using the given layout.
        /// </summary>
        void ReturnTile(IWorkspaceTile tile, Cell cell, string layout);

	    void CloseTabWorkspace(String workspaceName);
	    void UpdateWorkspaceTabTitle(String workspaceName, String title);
	}
}

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface describing tile display mechanism. Tiles should implement this interface in order to
    /// provide tile display formatting capabilities.
    /// </summary>
    public interface ITileDisplayFormatter
    {
        /// <summary>
        /// DisplayTopBar
        /// </summary>
        bool DisplayTopBar { get; set; }
        /// <summary>
        /// DisplayBottomBar
        /// </summary>
        bool DisplayBottomBar { get; set; }
        /// <summary>
        /// Sets the available items to be shown on the context menu
        /// </summary>
        /// <param name="menuItems">Array of the items to be shown on the context menu</param>
        void SetAvailableContextMenuItems(string[] menuItems);
        /// <summary>
        /// Method used to show the Context Menu on the bottom right of the Tile
        /// </summary>
        void ShowContextMenu();
        /// <summary>
        /// Method used to Hide the Context Menu from display
        /// </summary>
        void HideContextMenu();
    }
}

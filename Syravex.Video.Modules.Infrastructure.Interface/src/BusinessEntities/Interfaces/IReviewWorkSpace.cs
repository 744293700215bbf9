namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing a workspace object
    /// </summary>
    public interface IReviewWorkSpace
    {
        /// <summary>
        /// workspace name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Minimize method 
        /// </summary>
        void Minimize();
        /// <summary>
        /// Maximize method
        /// </summary>
        void Maximize();
        /// <summary>
        /// Current layout view settings
        /// </summary>
        string LayoutView { get; set; }
        /// <summary>
        ///Returns current layouts name
        /// </summary>
        string CurrentWorkSpaceLayout { get; }
        /// <summary>
        /// Allow/Disallow accepting of dropped tiles
        /// </summary>
        bool AllowDragDrop { get; set; }
        /// <summary>
        /// Is Master Workspace
        /// </summary>
        bool IsMasterWorkspace { get; set; }
        /// <summary>
        /// Tab Name
        /// </summary>
        string TabName { get; set; }
    }
}

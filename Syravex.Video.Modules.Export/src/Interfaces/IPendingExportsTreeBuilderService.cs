namespace Syravex.Video.Modules.Export.Interfaces
{
    #region using directives

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

    #endregion using directives

    /// <summary>
    /// Export Queue Service Treeview Builder Iterface
    /// </summary>
    internal interface IPendingExportsTreeBuilderService
    {        
        /// <summary>
        /// Gets the export column nodes.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="view">The view.</param>
        NGTreeNodeSubItem[] GetExportColumnNodes(IExportPOSEntityInfo info, IReviewExport view);
        /// <summary>
        /// Gets the export column nodes.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="view">The view.</param>
        NGTreeNodeSubItem[] GetExportColumnNodes(IExportVideoInfo info, IReviewExport view);
        /// <summary>
        /// Gets the export column nodes.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="view">The view.</param>
        NGTreeNodeSubItem[] GetExportColumnNodes(ExportInvestigationInfo info, IReviewExport view);
    }
}

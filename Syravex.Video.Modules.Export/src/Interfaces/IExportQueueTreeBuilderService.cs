namespace Syravex.Video.Modules.Export.Interfaces
{
    #region using directives

    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

    #endregion using directives

    /// <summary>
    /// Export Treeview Builder Iterface
    /// </summary>
    internal interface IExportQueueTreeBuilderService
    {
        /// <summary>
        /// Gets the export column nodes.
        /// </summary>
        /// <param name="export">The export.</param>
        /// <param name="view">The view.</param>
        /// <returns>NGTreeNode</returns>
        NGTreeNode GetExportColumnNodes(IExportVideoInfo export,IReviewExport view);

        /// <summary>
        /// Gets the export column nodes.
        /// </summary>
        /// <param name="export">The info.</param>
        /// <param name="view">The view.</param>
        /// <returns>NGTreeNode</returns>
        NGTreeNode GetExportColumnNodes(ExportInvestigationInfo export, IReviewExport view);

        /// <summary>
        /// Gets the export column nodes.
        /// </summary>
        /// <param name="info">The export view info.</param>
        /// <param name="view">The view.</param>
        /// <returns>NGTreeNode</returns>
        NGTreeNode GetExportColumnNodes(IExportPOSEntityInfo info, IReviewExport view);
    }
}

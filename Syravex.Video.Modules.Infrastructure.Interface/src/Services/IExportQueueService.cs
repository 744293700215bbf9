using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
    /// <summary>
    /// Also serves as the export tree view, with node painting and key lookup of export nodes.
    /// </summary>
    public interface IExportQueueService : ITreeViewService, ITreeNodePaintManagerService, IIndexingService<NGTreeNode>
    {
        void UpdateText(IReviewExport view, string text);

        bool FileNameExists(IReviewExport View);

        void UpdateExportInvestigationInfo(IReviewExport View, ExportInvestigationInfo info);

        void CancelExport(IReviewExport iReviewExport);

        void ExportFinished(IReviewExport iExportInvestigationView, bool showView);

        /// <summary>
        /// Used when only some parts of an export succeeded, as distinct from ExportFinished.
        /// </summary>
        void ExportPartiallyFinished(IReviewExport iExportInvestigationView, bool showView);

        /// <summary>
        /// Reports a failure with its message and leaves the export able to be retried.
        /// </summary>
        void ExportFailedRetry(IReviewExport iExportInvestigationView, string errorMessage);

        void StartCDDVDProcess(IReviewExport view);
        bool IsInBurnPhase();

        void FormatExportNodeAppearance(IReviewExport view);

        bool IsExportInProgress();

        bool IsExportInProgressForSite(string siteID);

        void CleanViewNode(IReviewExport view);

        /// <summary>
        /// Get the list of Export tasks, to know the status of the exports 
        /// </summary>
        List<IReviewVideoExportTask> GetExportTasks();
        
        /// <summary>
        /// Get the list of Export tasks, to know the status of the exports in medium trust mode
        /// </summary>
        List<IExportInfo> GetExportTasksInfo();
    }
}

/*
 * Controls one export job and its dialog. It exposes the chosen options (site name, autorun,
 * codecs, standard AVI, review file), the destination and temporary folders, the task that does
 * the work and its export info. ValidateExport and StartExport run the export, and
 * CheckEnoughSpace, PrepareDiscWriteTask and WriteToDisc handle disc writing. Settable flags such
 * as IsInBurnPhase, IsFailed and IsCancelling let other code mark the job's phase.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewExport
    {
        void SetViewVisibility(bool visible);
        bool IsAutoCloseExport { get; }
        void SetHideButtonOff();
        void WriteToDisc();
        int NumberOfFilesToBurn { get; }
        string CheckEnoughSpace();
        bool PrepareDiscWriteTask();
        string FileName { get; }
        bool ExportIncludeSiteNameSelected { get; }
        bool ExportAutoRunSelected { get; }
        bool ExportCodecsSelected { get; }
        string DestinationFolder { get; }
        bool ExportStandardAvi { get; }
        bool ExportReview { get; set; }
        bool CloseDialogWithNoQuestions { get; set; }
        void EnableControls(bool bEnable, bool bSetHideBtn);
        bool IsInBurnPhase { get; set; }
        bool IsFailed { get; set; }
        bool IsCancelling { get; set;}
        string TempDestinationFolder { get; }
        IReviewVideoExportTask Task { get; }
        void ValidateExport();
        void StartExport();
        IExportInfo ExportInfo { get; }
    }
}

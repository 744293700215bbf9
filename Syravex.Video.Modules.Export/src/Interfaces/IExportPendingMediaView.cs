/*
 * The view driven by ExportPendingMediaViewPresenter, holding the queue summary, the destination
 * folder and the controls that its events lock or unlock.
 */
namespace Syravex.Video.Modules.Export.Interfaces
{
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

    public interface IExportPendingMediaView
    {
       IExportPendingQueueSummaryInfo ExportPendingQueueSummaryInfo
       {
          get;
       }

       void RegisterWorkspace();
       void UnRegisterWorkspace();

       bool IsCDDefaultExpPath
       {
          get;
          set;
       }

       string DestinationFolder
       {
          get;
          set;
       }

       void SetViewVisibility(bool value);

       void SetProgressStatus(bool isVisible, string status);

       void SetButtonState(bool isEnable);

       /// <summary>
       /// Write-only, because the presenter only pushes the saved review checkbox state into the
       /// view.
       /// </summary>
       bool IsExportReview
       {
          set;
       }

       void EnableDestinationFolder(bool enable);

       void EnableBrowseButton(bool enable);

       void EnableReviewOfflineCheckBox(bool enable);
    }
}

/*
 * Drives the dialog that sends the queued pending exports off for validation and export. When the
 * view is ready it fills in a destination folder: an empty recordable drive if the CD default is
 * on and one is found, otherwise the last saved directory or a default folder. StartPendingExport
 * builds export option flags on the view's queue summary, saves the folder, locks the buttons and
 * passes the summary to the module controller. Validation then ends through broker events: success
 * closes the view, failure unlocks it. The "Automatic export enabled" property decides whether the
 * review checkbox state is persisted.
 */
namespace Syravex.Video.Modules.Export
{
   #region using directives

   using System;
   using System.Diagnostics;
   using System.IO;
   using System.Windows.Forms;

   using Syravex.Video.Modules.Infrastructure.Interface;
   using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
   using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
   using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
   using Syravex.Video.Modules.Infrastructure.Interface.Services;
   using Microsoft.Practices.CompositeUI.EventBroker;

   using Timer = System.Threading.Timer;
   using Syravex.Video.Modules.Export.Interfaces;
   using Syravex.Video.Modules.Infrastructure.UI;
   using Syravex.Video.Modules.Infrastructure.UI.Controls;

   #endregion using directives

   public class ExportPendingMediaViewPresenter : Presenter<IExportPendingMediaView>
   {
      /// <summary>
      /// Filled on first use of the property below and reused after that, so the service is looked
      /// up only once per presenter.
      /// </summary>
      private IDiscWriterManagerService _discWriterManagerService;
      public IDiscWriterManagerService DiscWriterManagerService
      {
         get
         {
            if (_discWriterManagerService == null)
            {
               _discWriterManagerService = WorkItem.Services.Get<IDiscWriterManagerService>();
            }
            return _discWriterManagerService;
         }
      }

      #region Overrides

      public override void OnViewReady()
      {
         base.OnViewReady();

         // The progress indicator is hidden and the buttons enabled before the folder is read, so
         // the dialog opens ready for input.
         View.SetProgressStatus(false, string.Empty);
         View.SetButtonState(true);
         GetExportDirectory();
         GetReviewExportLastSetting();
      }

      private void GetReviewExportLastSetting()
      {
         IPropertyService propertyService = WorkItem.Services.Get<IPropertyService>();
         // This setting is restored only while automatic export is "Off". UpdateRevieExportSetting
         // saves it under the same condition, so the two stay paired.
         if (propertyService["Automatic export enabled"] == "Off")
         {
            View.IsExportReview = ReviewHelper.Instance.Settings.GetBoolean("IsReviewExportLastChecked");
         }
      }

      /// <summary>
      /// Gets the last export directory used by the user.
      /// </summary>
      private void GetExportDirectory()
      {
         IExportQueueService exportqueueService = WorkItem.RootWorkItem.Services.Get<IExportQueueService>();

         //We need to list CD drive only if it is not in the burning phase
         bool isOnlyEmptyCDDrive = !exportqueueService.IsInBurnPhase();

         // The flag is true when the export queue is not burning and false while it is.
         string emtpyRecordableDrive = DiscWriterManagerService.GetRecordableDriveName(isOnlyEmptyCDDrive);
         View.IsCDDefaultExpPath = ReviewHelper.Instance.Settings.GetBoolean("DefaultCDExportPath");
         // A recordable drive is used only if the CD default is set and a drive name came back.
         // For example, drive "E" gives "E:\", which already ends in a backslash.
         if (View.IsCDDefaultExpPath && emtpyRecordableDrive != string.Empty)
         {
            View.DestinationFolder = emtpyRecordableDrive + ":\\";
         }
         else
         {
            View.DestinationFolder = ReviewHelper.Instance.Settings.GetString("LastExportDirectory");
            // An empty saved directory falls back to an ExportedMedia folder under the review
            // files folder, with environment variables expanded.
            if (View.DestinationFolder.Length == 0)
            {
               View.DestinationFolder = Environment.ExpandEnvironmentVariables(Path.Combine(ReviewHelper.Instance.ReviewFilesFolder, "ExportedMedia").ToString());
            }
         }

         // Every path is left ending in a backslash; for example, "C:\Exports" becomes
         // "C:\Exports\".
         if (!View.DestinationFolder.EndsWith("\\"))
         {
            View.DestinationFolder = View.DestinationFolder + @"\";
         }
      }

      #endregion Overrides

      #region EventHandling

      [EventSubscription("ExportPendingCanceled", ThreadOption.UserInterface)]
      public void OnCancelExportPending(object sender, EventArgs eArgs)
      {
         //Save the last visited directory
         ReviewHelper.Instance.Settings.SetString("LastExportDirectory", View.DestinationFolder);
         // The folder is saved before closing, so the next OnViewReady can offer it again.
         CloseView();
      }

      #endregion EventHandling

      internal void StartPendingExport()
      {
         IExportPendingQueueSummaryInfo exportPendingQueueSummaryInfo = View.ExportPendingQueueSummaryInfo;
         // Flags are only ORed in and never cleared here, so any option already present in
         // ExportOptions stays set.
         if(exportPendingQueueSummaryInfo.ShouldExportAutorunFuncForCodec)
         {
            exportPendingQueueSummaryInfo.ExportOptions |= ReviewExportOptions.ExportAutorunForUnsupportedCodecs;
         }
         if(exportPendingQueueSummaryInfo.ShouldExportCodecInstallation)
         {
            exportPendingQueueSummaryInfo.ExportOptions |= ReviewExportOptions.ExportCodecInstallation;
         }
         if(exportPendingQueueSummaryInfo.ShouldExportSiteName)
         {
            exportPendingQueueSummaryInfo.ExportOptions |= ReviewExportOptions.ExportSiteName;
         }
         if(exportPendingQueueSummaryInfo.ShouldExportStandardAVI)
         {
            exportPendingQueueSummaryInfo.ExportOptions |= ReviewExportOptions.ExportStandardAVI;
         }
         if(exportPendingQueueSummaryInfo.ShouldExportReview)
         {
            exportPendingQueueSummaryInfo.ExportOptions |= ReviewExportOptions.ExportReview;
         }

         // The destination is copied from the view at start time, so later edits to the text box
         // do not reach the queued summary.
         exportPendingQueueSummaryInfo.ServerSideExport = IsServerSideExport();
         
         exportPendingQueueSummaryInfo.DestinationFolder = View.DestinationFolder;
         
         //Save the last visited directory
         ReviewHelper.Instance.Settings.SetString("LastExportDirectory", View.DestinationFolder);
         // The buttons stay disabled until PendingExportValidationFailed turns them back on, or
         // until AllValidationTasksCompleted closes the view.
         View.SetProgressStatus(true, ReviewLocalizationManager.Instance.LocalizeString("validating exports, this process might take a few seconds to complete."));
         View.SetButtonState(false);

         ControlledWorkItem<ExportModuleController> controlledWorkItem = WorkItem as ControlledWorkItem<ExportModuleController>;
         // Expects the work item to be a ControlledWorkItem of ExportModuleController; the
         // controller queues the summary's pending tasks.
         controlledWorkItem.Controller.AddPendingTasksToExportQueue(exportPendingQueueSummaryInfo);
      }            

      private bool IsInvestiationExported()
      {
         foreach (IExportInfo exportInfo in PendingExportQService.GetPendingExports())
         {
            if (exportInfo is IExportInvestigationInfo)
            {
               return true;
            }
         }
         return false;
      }

      /// <summary>
      /// Get the PendingExportQService Service
      /// </summary>
      private IPendingExportsTreeViewService PendingExportQService
      {
         get
         {
            // Unlike DiscWriterManagerService, this service is fetched again on every access.
            return WorkItem.Services.Get<IPendingExportsTreeViewService>();
         }
      }

      /// <summary>
      /// Is server side export
      /// </summary>
      private bool IsServerSideExport()
      {
         // A missing state entry counts as false; an entry that is present must hold a bool for
         // the cast.
         return WorkItem.RootWorkItem.State["ServerSideExport"] != null && (bool)WorkItem.RootWorkItem.State["ServerSideExport"];
      }

      internal void HelpRequested()
      {
         // Publishes the help key globally so that any subscriber in the application can open the
         // matching help topic.
         WorkItem.EventTopics["HelpRequestedEvent "].Fire(this,
            new EventArgs<string>("Ch2ExportingVideo"),
            WorkItem,
            PublicationScope.Global
            );
      }

      #region Evnet Handling

      /// <summary>
      /// Finalize on auto export
      /// </summary>
      [EventSubscription("AllValidationTasksCompleted", ThreadOption.UserInterface)]
      public void FinzlizeExportPendingItems(object sender, EventArgs eArgs)
      {
         try
         {
            // Even though the subscription asks for the UI thread, the handler checks again and
            // calls itself back through the shared UI control when needed.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
               GenericEventHandler<object, EventArgs> receivedEvent = FinzlizeExportPendingItems;
               ReviewHelper.Instance.UISyncContextControl.Invoke(receivedEvent, new object[] { sender, eArgs });
            }
            else
            {
               CloseView();
            }
         }
         catch (Exception ex)
         {
            // Errors are logged and swallowed, so the event publisher never sees an exception.
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
         }
      }

      [EventSubscription("PendingExportValidationFailed", ThreadOption.UserInterface)]
      public void PendingExportValidationFailed(object sender, EventArgs eArgs)
      {
         try
         {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
               GenericEventHandler<object, EventArgs> receivedEvent = PendingExportValidationFailed;
               ReviewHelper.Instance.UISyncContextControl.Invoke(receivedEvent, new object[] { sender, eArgs });
            }
            else
            {
               //Enable the Start Button
               View.SetProgressStatus(false, string.Empty);
               // On failure the dialog stays open and becomes editable again, so the user can
               // change the folder and retry.
               View.SetButtonState(true);
            }
         }
         catch (Exception ex)
         {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
         }
      }
      #endregion Event Handling

      internal void UpdateRevieExportSetting(bool isChecked)
      {
         IPropertyService propertyService = WorkItem.Services.Get<IPropertyService>();
         if (propertyService["Automatic export enabled"] == "Off")
         {
            ReviewHelper.Instance.Settings.SetBoolean("IsReviewExportLastChecked", isChecked);
         }
         // The event is raised whether or not the setting was saved.
         RaiseReviewExportCheckedChanged(isChecked);
      }

      private void RaiseReviewExportCheckedChanged(bool isChecked)
      {
         WorkItem.EventTopics["ReviewExportCheckedChanged"].Fire(this,
                  new EventArgs<bool>(isChecked),
                  WorkItem,
                  PublicationScope.Global
              );
      }

      [EventSubscription("ServerSideExportCheckedChanged", ThreadOption.UserInterface)]
      public void OnServerSideExportCheckedChanged(object sender, EventArgs<bool> e)
      {
         // Acts only when the sender is non-null and its string form is empty. A checked
         // server-side export disables the folder box, the browse button and the offline review
         // checkbox.
         if(sender!=null && string.IsNullOrEmpty(sender.ToString()))
         {
            View.EnableDestinationFolder(!e.Data);
            View.EnableBrowseButton(!e.Data);
            View.EnableReviewOfflineCheckBox(!e.Data);
         }
      }
   }
}

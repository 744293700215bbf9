/*
 * Drives the export-media dialog. It validates the chosen destination, file name, clip
 * availability and privileges, creates an export task through the export manager service, and then
 * follows that task's progress through event-broker subscriptions. Validation and the main export
 * run on thread-pool threads via delegate BeginInvoke, and they report back by firing event topics
 * such as ExportViewValidationCompleted and ExportViewStartMainExportCompleted. m_Task and
 * m_DiscWriteTask hold the current export and burn tasks; status events are acted on only when
 * their task matches these fields, and ClearExportedData resets both. For CD/DVD targets the
 * export goes to a temporary folder first, and PrepareDiscWriteTask, CheckEnoughSpace and
 * WriteToDisc then build and start the burn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Export.Services;
using System.Windows.Forms;
using EventArgs = System.EventArgs;

namespace Syravex.Video.Modules.Export
{
    public class ExportMediaViewPresenter : Presenter<IExportMediaView>
    {
        #region Members
        string fileTransferStatusDisplayText = ReviewLocalizationManager.Instance.LocalizeString("File Transfer Status");
        string ofDisplayText = ReviewLocalizationManager.Instance.LocalizeString("of");
        private IExportManagerService m_ExportManagerService;
        private IContentManagerService m_ContentManagerService;
        /// <summary>
        /// The export task currently followed by this presenter, or null when none is running.
        /// StartMainExportAsync assigns it and ClearExportedData clears it. Whether it is set
        /// decides if CancelExport asks the user for confirmation.
        /// </summary>
        private IReviewVideoExportTask m_Task = null;
        /// <summary>
        /// The burn task that CreateDiscWriteTask stores. CancelExport uses it to tell whether a
        /// burn is in progress, and OnDiscWriteStatusChanged ignores updates for any other task.
        /// </summary>
        private IDiscWriterTask m_DiscWriteTask = null;
        /// <summary>
        /// When true, CancelExport returns Yes at once, with no prompt and no cancel call.
        /// StartMainExport sets it back to false on each export start.
        /// </summary>
        private bool m_CloseDialogWithNoQuestions = false;
        private IPendingExportsTreeViewService m_PendingExportsService;
        private ISitesManagerService m_SitesService;
        private IDiscWriterManagerService m_DiscWriterManagerService;
        private IAuthorizationManagerService m_AuthorizationManagerService;
        private IExportQueueService m_ExportQueueManagerService;
        /// <summary>
        /// Nullable so the setting is read from storage once, on the first access of
        /// ExportPandingQueueEnabled, and cached after that.
        /// </summary>
        private bool? m_ExportPandingQueueEnabled;
        /// <summary>
        /// Set on the first Working status update for the tracked export task.
        /// </summary>
        private bool m_IsExportStarted;
        private static int i;

        #endregion

        #region Interface

        /// <summary>
        /// Exposes the tracked export task. Assigning it replaces the value that
        /// OnExportStatusChanged matches incoming updates against.
        /// </summary>
        public IReviewVideoExportTask Task
        {
            get
            {
                return m_Task;
            }
            set
            {
                m_Task = value;
            }
        }
        /// <summary>
        /// Gets or sets the Close With No Questions
        /// </summary>
        public bool CloseDialogWithNoQuestions
        {
            get { return m_CloseDialogWithNoQuestions; }
            set { m_CloseDialogWithNoQuestions = value; }
        }

        /// <summary>
        /// Reads the "ExportPandingQueueEnabled" setting with a default of true on first access,
        /// then serves the cached value. Later changes to the setting are therefore not seen by
        /// this presenter instance.
        /// </summary>
        public bool ExportPandingQueueEnabled
        {
            get
            {
                if (!m_ExportPandingQueueEnabled.HasValue)
                {
                    m_ExportPandingQueueEnabled = ReviewHelper.Instance.Settings.GetBoolean("ExportPandingQueueEnabled", true);
                }

                return m_ExportPandingQueueEnabled.HasValue && m_ExportPandingQueueEnabled.Value;
            }
        }

        /// <summary>
        /// Prepares the dialog once the view exists: it labels the button Close, fills in the
        /// destination folder and restores the auto-close choice saved by CloseExportMediaView.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            GetExportDirectory();
            View.IsAutoCloseExport = ReviewHelper.Instance.Settings.GetBoolean("AutoCloseExport");
            // The minutes label and spinner are shown only for live content, because only live
            // exports derive their time range from the spinner value.
            View.LabelExportMinutes.Visible = View.NumericUpDownExportMinutes.Visible = View.ExportVideoInfoParam.CameraMode == ContentType.Live;
            // Resolves the content service now if property injection has not supplied it; the
            // ContentService getter does the same lazy lookup.
            if (m_ContentManagerService == null)
            {
                m_ContentManagerService = WorkItem.Services.Get<IContentManagerService>();
            }
        }

        public void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Runs on the UI thread because of ThreadOption.UserInterface, and leaves the closing to
        /// the view.
        /// </summary>
        [EventSubscription("CloseExportEvent", ThreadOption.UserInterface)]
        public void OnCloseExportEvent(object sender, EventArgs args)
        {
            View.CloseExportMediaView();
        }

        /// <summary>
        /// Returns whether closing may go on. With no tracked task it returns Yes without asking.
        /// With a task the user confirms, and during a burn a second warning follows; declining
        /// that warning returns No before any cancel is issued. Server-side exports are cancelled
        /// through the extended service. Local ones are cancelled through the export manager, then
        /// any burn task is cancelled, announced and its drive unlocked. Exceptions are logged and
        /// the last dialog result is still returned.
        /// </summary>
        public DialogResult CancelExport()
        {
            DialogResult dlgResult = DialogResult.Yes;

            try
            {
                if (m_CloseDialogWithNoQuestions)
                {
                    return DialogResult.Yes;
                }
                if (m_Task != null)
                {
                    dlgResult = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("export is in progress.  are you sure you want to cancel it?"),
                                                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dlgResult == DialogResult.Yes)
                    {
                        // A non-null burn task means data may already be on the media, hence the
                        // extra warning.
                        if (m_DiscWriteTask != null)
                        {
                            DialogResult dlgResultWriteDisc = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cancelling export during burning to disc can corrupt the media. Are you sure?"),
                                                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                            if (dlgResultWriteDisc != DialogResult.Yes)
                            {
                                return DialogResult.No;
                            }
                        }
                        View.IsCancelling = true;
                        if (m_Task.ServerSideExport)
                        {
                            IExtendedExportManagerService ext = ExportManagerService as IExtendedExportManagerService;
                            ext.CancelExport(View);
                        }
                        else
                        {
                            ExportManagerService.CancelExport(View);
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - CancelExport");

                            //if this is a cancel during burn burn phase, need to finilize the write disc process
                            if (m_DiscWriteTask != null)
                            {
                                m_DiscWriterManagerService.CancelWriteDisc(m_DiscWriteTask);
                                // Published globally with the cancelled burn task as payload, so
                                // other work items can react to the aborted burn.
                                WorkItem.EventTopics["DiscWriteTaskCanceled"].Fire(this, new EventArgs<IDiscWriterTask>(m_DiscWriteTask), WorkItem, PublicationScope.Global);
                            }

                            // Only local CD/DVD burns lock the drive (see WriteToDisc), so only
                            // they unlock it here.
                            if (m_Task.IsCDorDVD && !m_Task.ServerSideExport && m_DiscWriteTask != null)
                            {
                                m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                            }
                        }
                    }
                }               
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
            }
                        
            return dlgResult;
        }

        /// <summary>
        /// Closes only when CancelExport did not return No or Cancel. Before closing it fires
        /// ExportViewFinished and saves the destination folder and the auto-close choice, which
        /// GetExportDirectory and OnViewReady read back the next time the dialog opens.
        /// </summary>
        public void CloseExportMediaView()
        {
            DialogResult dlgResult = CancelExport();
            if (dlgResult == DialogResult.No || dlgResult == DialogResult.Cancel)
            {
                return;
            }
            WorkItem.EventTopics["ExportViewFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
            // Read by GetExportDirectory as the default destination when the view opens without a
            // folder already set.
            ReviewHelper.Instance.Settings.SetString("LastExportDirectory", View.LastExportDirectory);
            ReviewHelper.Instance.Settings.SetBoolean("AutoCloseExport", View.IsAutoCloseExport);
            CloseView();
        }

        /// <summary>
        /// Runs on the UI thread for each export status update, and ignores updates for any task
        /// other than m_Task. Working updates drive the progress bar by phase. Cancelled and Failed
        /// clear the tracked tasks and restore the controls or show the error. Completed either
        /// hands over to the disc step or finishes the export. A ClientSDKException is shown with
        /// its localized code; any other exception also fires ExportFailed with "Video is
        /// unavailable".
        /// </summary>
        [EventSubscription("ExportTaskStatusChanged", ThreadOption.UserInterface)]
        public void OnExportStatusChanged(object sender, EventArgs<IReviewExportTaskChangedEventArgs> eArgs)
        {
            try
            {
                IReviewExportTaskChangedEventArgs args = eArgs.Data;

                if (args.Task == m_Task)
                {
                    switch (args.TaskStatus)
                    {
                        case ReviewTaskStatus.Working:
                            {
                                if (!m_IsExportStarted)
                                {
                                    m_IsExportStarted = true;
                                }

                                // Search updates change nothing on screen. Transfer shows zero
                                // percent with its label, while Merge and Burn show the percentage
                                // reported by the task.
                                switch (args.ExportStatus)
                                {
                                    case ReviewExportTaskState.Search:
                                        break;
                                    case ReviewExportTaskState.Merge:
                                        View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Merging video files"));
                                        break;
                                    case ReviewExportTaskState.Transfer:
                                        View.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Transfering video files"));
                                        break;
                                    case ReviewExportTaskState.Burn:
                                        View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Transfering video files"));
                                        break;
                                    default:
                                        break;
                                }

                            }
                            break;
                        case ReviewTaskStatus.Cancelled:
                            {
                                // Clearing the tasks first means later updates for the cancelled
                                // task no longer match, and CancelExport stops asking.
                                ClearExportedData();
                                View.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Export cancelled"));
                                View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                                View.SetEnabledCloseCancelButton(true);
                                View.EnableControls(true);
                                // ExportFailed is fired with a null message here, the same way the
                                // cancelled-burn case in OnDiscWriteStatusChanged fires it.
                                WorkItem.EventTopics["ExportFailed"].Fire(View, new EventArgs<string>(null), WorkItem, PublicationScope.Global);
                            }
                            break;
                        case ReviewTaskStatus.Failed:

                            IReviewExportTaskFailedEventArgs failed = args as IReviewExportTaskFailedEventArgs;
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, failed.Error.ToString());

                            ClearExportedData();
                            // For a ClientSDKException, the HResult and message are passed to
                            // LocalizeCode. For other errors the message is used, followed by the
                            // inner exception's message on a new line when there is one; for
                            // example "Write failed" with the inner message "Disk full" shows
                            // "Write failed\r\nDisk full".
                            string GenericMessageBoxText = failed.Error is ClientSDKException ? ReviewLocalizationManager.Instance.LocalizeCode(((ClientSDKException)failed.Error).HResult, ((ClientSDKException)failed.Error).Message)
                                 : failed.Error.InnerException == null ? failed.Error.Message : failed.Error.Message + "\r\n" + failed.Error.InnerException.Message;
                            View.UpdateUIOnExportFailed(GenericMessageBoxText);
                            break;
                        case ReviewTaskStatus.Completed:
                            // A CD/DVD export is not finished at this point, because the exported
                            // data still has to be burned. ExportCDReady is fired and m_Task is
                            // kept, since the disc-write helpers read its destination and temp
                            // folder.
                            if (m_Task.IsCDorDVD)
                            {
                                WorkItem.EventTopics["ExportCDReady"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                            }
                            else
                            {
                                View.SetProgressStatus(100, ReviewLocalizationManager.Instance.LocalizeString("Export complete"));
                                WorkItem.EventTopics["ExportViewFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                                FinalizeExportProcess();
                            }
                            break;
                    }
                }
            }
            catch (ClientSDKException exc)
            {
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                View.UpdateUIOnExportFailed(ReviewLocalizationManager.Instance.LocalizeCode(exc.HResult, exc.Message));
            }
            catch (Exception exc)
            {
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                View.UpdateUIOnExportFailed(exc.Message);
                WorkItem.EventTopics["ExportFailed"].Fire(View, new EventArgs<string>("Video is unavailable"), WorkItem, PublicationScope.Global);
                return;
            }
        }

        /// <summary>
        /// When called off the UI thread, it posts itself to that thread with BeginInvoke and
        /// returns before the work is done. On the UI thread it clears both tasks, turns the button
        /// back into Close, and closes the view when auto-close is set.
        /// </summary>
        private void FinalizeExportProcess()
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler d = new GenericEventHandler(FinalizeExportProcess);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d);
                return;
            }
            // With m_Task cleared, a later close goes through CancelExport without a prompt.
            ClearExportedData();
            View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            View.SetEnabledCloseCancelButton(true);
            if (View.IsAutoCloseExport)
            {
                CloseView();
            }
        }

        /// <summary>
        /// Starts burning m_DiscWriteTask, which PrepareDiscWriteTask must have created; m_Task
        /// must still be set. For local exports the destination drive is locked first unless it is
        /// already locked. On failure it logs, unlocks a local CD/DVD drive and rethrows to the
        /// caller.
        /// </summary>
        internal void WriteToDisc()
        {
            try
            {
                if (!m_Task.ServerSideExport)
                {
                    if (!DiscWriterManagerService.IsDeviceLocked(m_Task.Destination))
                    {
                        DiscWriterManagerService.LockDevice(m_Task.Destination);
                    }
                }

                DiscWriterManagerService.WriteDisc(m_DiscWriteTask);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                {
                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                }
                throw exc;
            }
        }

        /// <summary>
        /// Follows the burn task as OnExportStatusChanged follows the export, ignoring updates for
        /// other tasks. Every status other than Working, and any exception, unlocks the drive for
        /// local CD/DVD exports, matching the lock taken in WriteToDisc. Completed finishes the
        /// export and Failed clears both tasks. PartiallyCompleted, FailedRetry and Cancelled only
        /// notify listeners and update the progress text, leaving the tasks in place.
        /// </summary>
        [EventSubscription("DiscWriteStatusChanged", ThreadOption.UserInterface)]
        public void OnDiscWriteStatusChanged(object sender, EventArgs<IReviewDiscWriteTaskChangedEventArgs> eArgs)
        {
            try
            {
                IReviewDiscWriteTaskChangedEventArgs args = eArgs.Data;

                if (m_DiscWriteTask == args.Task)
                {
                    switch (args.TaskStatus)
                    {
                        case ReviewTaskStatus.Working:
                            {
                                // During lead-out the percentage and a finalizing label are set
                                // together. Otherwise an update carries either a file position,
                                // shown as text such as "Writing to Disc (3/12)", or only a
                                // percentage.
                                if (args.DiscWriteStatus == DiscWriteStatus.WritingLeadOut)
                                {
                                    View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Finalizing Disc"));
                                }
                                else
                                {
                                    string statusText = string.Empty;

                                    if (args is IReviewDiscWriteFilesProgressEventArgs)
                                    {
                                        IReviewDiscWriteFilesProgressEventArgs writeFilesArgs = args as IReviewDiscWriteFilesProgressEventArgs;
                                        statusText = string.Format("{0} ({1}/{2})", ReviewLocalizationManager.Instance.LocalizeString("Writing to Disc"), writeFilesArgs.CurrentFileIndex, writeFilesArgs.FilesCount);
                                        View.SetProgressStatusOnly(statusText);
                                    }
                                    else
                                    {
                                        View.SetProgressPercenteageOnly(args.PercentDone);
                                    }
                                }
                            }
                            break;
                        case ReviewTaskStatus.Completed:
                            {
                                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                                {
                                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                                }
                                WorkItem.EventTopics["ExportViewFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                                View.SetProgressStatus(args.PercentDone, "Disc write completed successfully.");
                                // Cleared before FinalizeExportProcess, which may run later
                                // through BeginInvoke, so late updates for this burn no longer
                                // match.
                                m_DiscWriteTask = null;
                                FinalizeExportProcess();
                            }
                            break;
                        case ReviewTaskStatus.PartiallyCompleted:
                            {
                                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                                {
                                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                                }
                                WorkItem.EventTopics["ExportViewPartiallyFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                                View.SetProgressStatus(args.PercentDone, "Disc write completed successfully.");
                            }
                            break;
                        case ReviewTaskStatus.FailedRetry:
                            {
                                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                                {
                                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                                }
                                IReviewDiscWriteTaskFailedEventArgs failed = args as IReviewDiscWriteTaskFailedEventArgs;
                                // The retry event carries the error message when the args supply
                                // one, and null otherwise.
                                EventArgs<string> retryArgs = new EventArgs<string>(null);
                                if (failed != null && failed.Error != null)
                                {
                                    retryArgs = new EventArgs<string>(failed.Error.Message);
                                }
                                View.SetProgressStatus(args.PercentDone, "Disc write failed.");
                                WorkItem.EventTopics["ExportViewFailedRetry"].Fire(View, retryArgs, WorkItem, PublicationScope.Global);
                            }
                            break;
                        case ReviewTaskStatus.Failed:
                            {
                                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                                {
                                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                                }
                                IReviewDiscWriteTaskFailedEventArgs failed = args as IReviewDiscWriteTaskFailedEventArgs;
                                ClearExportedData();
                                View.UpdateUIOnExportFailed(failed.Error.Message);
                                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, failed.Error.Message);
                            }
                            break;
                        case ReviewTaskStatus.Cancelled:
                            {
                                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                                {
                                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                                }
                                WorkItem.EventTopics["ExportFailed"].Fire(View, new EventArgs<string>(null), WorkItem, PublicationScope.Global);
                                View.SetProgressStatus(0, "Writing to Disc was cancelled");
                            }
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                if (m_Task.IsCDorDVD && !m_Task.ServerSideExport)
                {
                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                }
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                View.UpdateUIOnExportFailed(exc.Message);
            }
        }

        /// <summary>
        /// Entry point for starting an export. StartMainExport does the checks that run on the UI
        /// thread and queues the rest; anything thrown through here clears the tracked tasks and is
        /// reported on the view.
        /// </summary>
        public void ExportMedia(ExportVideoInfo info, bool shouldOverrideExportVideInfo)
        {
            try
            {
                StartMainExport(info, shouldOverrideExportVideInfo);
            }
            catch (Exception exc)
            {
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                View.UpdateUIOnExportFailed(exc.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread (see ValidateExport) and checks, in order: the local drive
        /// type, the file name and directory, clip availability, and export privileges. It never
        /// creates a task. The first failing check fires ExportViewValidationCompleted with its
        /// error text; if all pass, the event carries an empty string.
        /// </summary>
        public void ValidateExportAsync(IExportVideoInfo info, bool shouldOverrideExportVideInfo)
        {
            try
            {
                string errorMessage = string.Empty;
                info.Destination = View.DestinationFolder;
                info.FileName = View.FileName;

                info.ServerSideExport = IsServerSide(info);
                if (!info.ServerSideExport)
                {
                    //1. First we check locally if custom export drive is valid
                    bool bRet = false;
                    // Without a camera bRet stays false, and validation stops only if an error
                    // message was produced; an empty message lets it go on.
                    if (info.Camera!=null)
                        bRet = ExportManagerService.AnalyzeDriveType(info.Camera.SiteID, View.TextBoxExportFolder.Text, out errorMessage);
                    if (!bRet)
                    {
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, string.Format("ValidateExport Invalid export cause: {0}", errorMessage));
                            // Write to disk not allowed
                            WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(errorMessage), WorkItem, PublicationScope.Global);
                            return;
                        }
                    }
                }

                // Since we don't make a difference between export info and url we always refresh the state here
                ClearExportedData();

                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "ValidateExport IsCDDVD.");
                // The trailing backslash is added through UpdateFileText, which posts to the UI
                // thread when called from this worker thread.
                if (!View.DestinationFolder.EndsWith("\\"))
                {
                    UpdateFileText("\\");
                }
                // Server-side exports are always treated as disc exports.
                info.IsCDorDVD = info.ServerSideExport ? true : IsCDorDVDDrive();
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("ValidateExport IsCDDVD: {0}", info.IsCDorDVD.ToString()));

                // While the export manager reports a burn phase, the file-name and directory
                // checks are skipped.
                if (!ExportManagerService.IsInBurnPhase())
                {
                    // The || short-circuits, so the directory check, which may create the folder,
                    // runs only when the file name passes.
                    if (!CheckValidFileName(out errorMessage) || !CheckDirectoryExist(info, out errorMessage))
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("ValidateExport IsCDDVD: {0} validation failed: {1}", info.IsCDorDVD.ToString(), errorMessage));
                        ClearExportedData();
                        WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(errorMessage), WorkItem, PublicationScope.Global);
                        return;
                    }
                }

                // For live video the range is recomputed as the last N minutes before the site's
                // current time. For example, a site time of 10:30 and a spinner value of 15 give
                // 10:15 to 10:30.
                if (shouldOverrideExportVideInfo)
                {
                    if (info.CameraMode == ContentType.Live)
                    {
                        info.EndDate = SitesService.GetSiteSystemTime(info.Camera.SiteID);
                        info.StartDate = info.EndDate.AddMinutes(Convert.ToDouble(-1 * (int)View.NumericUpDownExportMinutes.Value));
                    }
                }

                bool found = false;
                if (this.ContentService != null)
                {
                    found = ContentService.IsClipAvailable(info.Camera, info.StartDate, info.EndDate);

                    //change video availability check
                    if ((!found) && info.Camera.HasAudioAssociated)
                    {
                        found = ContentService.IsAudioClipAvailable(info.Camera, info.StartDate, info.EndDate);
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "ContentService Is null! Invalidstate");
                }
                
                if (!found)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "ValidateExport Video is unavailable");
                    WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable")), WorkItem, PublicationScope.Global);
                    return;
                }
                
                if (!HasExportPrivilege(info.Camera.SiteID))
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "ValidateExport HasExportPrivilege, access denied");
                    // The denial text comes from LocalizeCode, with "Access denied" passed as the
                    // text argument.
                    WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(ReviewLocalizationManager.Instance.LocalizeCode(unchecked((int)0x83E80364), "Access denied")), WorkItem, PublicationScope.Global);
                    return;                    
                }

            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                ClearExportedData();
                string GenericMessageBoxText = ReviewLocalizationManager.Instance.LocalizeString(exc.Message);

                // For local disc exports the destination drive is unlocked. The reported text is
                // "Video is unavailable" whatever the exception was.
                if (info.IsCDorDVD && !info.ServerSideExport)
                {
                    m_DiscWriterManagerService.UnLockDevice(info.Destination);
                }
                WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable")), WorkItem, PublicationScope.Global);
                return;
            }
            WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Requires both the ExportVideo and the RecordedVideo view permission on the site; the
        /// non-short-circuit &amp; evaluates both calls. If either call throws, the exception is
        /// logged and false is returned, so an error denies the export.
        /// </summary>
        private bool HasExportPrivilege(string siteID)
        {
            bool hasPrivilege = false;
            try
            {                
                bool exportPrivilege = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.ExportVideo, ReviewPermissions.View);
                bool recordedPrivilege = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.RecordedVideo, ReviewPermissions.View);                
                hasPrivilege = exportPrivilege & recordedPrivilege;
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());                
            }
            return hasPrivilege;
        }

        /// <summary>
        /// Completion callback for the BeginInvoke in ValidateExport. The delegate travels as the
        /// async state so that EndInvoke can be called on it; an exception from the worker
        /// resurfaces there and is logged.
        /// </summary>
        private void ValidateExportAsyncCompleted(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IExportVideoInfo, bool> d = res.AsyncState as GenericEventHandler<IExportVideoInfo, bool>;
                d.EndInvoke(res);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
            }
        }

        /// <summary>
        /// Queues ValidateExportAsync on a thread-pool thread and returns at once, so callers learn
        /// the result only from ExportViewValidationCompleted. This method handles only a failure
        /// to queue the call, which it reports through the same event as "Video is unavailable".
        /// </summary>
        public void ValidateExport(IExportVideoInfo info, bool shouldOverrideExportVideInfo)
        {
            try
            {
                GenericEventHandler<IExportVideoInfo, bool> del = ValidateExportAsync;
                del.BeginInvoke(info, shouldOverrideExportVideInfo, new AsyncCallback(ValidateExportAsyncCompleted), del);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
                ClearExportedData();
                
                WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable")), WorkItem, PublicationScope.Global);
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// Runs on the UI thread. It switches the button to Cancel, disables the controls, copies
        /// the destination, file name and server-side flag into info, and checks the local drive
        /// type. The rest runs in StartMainExportAsync on a thread-pool thread, and
        /// StartMainExportCompletedAsync fires ExportViewStartMainExportCompleted when it ends.
        /// </summary>
        private void StartMainExport(IExportVideoInfo info, bool shouldOverrideExportVideInfo)
        {
            try
            {
                string errorMessage = string.Empty;
                // First closing the View with no questions
                CloseDialogWithNoQuestions = false;
                View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
                // The Cancel button is disabled while the pending-export queue is enabled, which
                // is the default setting.
                View.SetEnabledCloseCancelButton(!ExportPandingQueueEnabled);
                View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Checking data validation"));
                info.Destination = View.DestinationFolder;
                info.FileName = View.FileName;

                info.ServerSideExport = IsServerSide(info);
                View.EnableControls(false);
                if (!info.ServerSideExport)
                {
                    //1. First we check locally if custom export drive is valid
                    bool bRet = false;
                    if (info.Camera!=null)
                        bRet = ExportManagerService.AnalyzeDriveType(info.Camera.SiteID, View.TextBoxExportFolder.Text, out errorMessage);
                    // When the drive check fails, ExportFailed is fired and the controls are
                    // enabled again. The completion event is fired only when there is a message to
                    // show, so an empty message returns without it.
                    if (!bRet)
                    {
                        WorkItem.EventTopics["ExportFailed"].Fire(View, new EventArgs<string>(errorMessage), WorkItem, PublicationScope.Global);
                        View.EnableControls(true);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            ExtendedMessageBox.ShowMessage(errorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            WorkItem.EventTopics["ExportViewStartMainExportCompleted"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                        }
                        return;
                    }
                }

                GenericEventHandler<IExportVideoInfo, string, bool> del = StartMainExportAsync;
                // The destination is read here on the UI thread and handed to the worker. The
                // worker may replace its own copy with the drive root.
                del.BeginInvoke(info, View.DestinationFolder, shouldOverrideExportVideInfo, new AsyncCallback(StartMainExportCompletedAsync), del);

            }
            catch (ClientSDKException exc)
            {
                View.UpdateUIOnExportFailed(ReviewLocalizationManager.Instance.LocalizeCode(exc.HResult, exc.Message));
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
            }
            catch (Exception exc)
            {
                View.UpdateUIOnExportFailed(exc.Message);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
            }
        }

        /// <summary>
        /// Shows sender.ToString() as the warning text; the event args are not read.
        /// </summary>
        [EventSubscription("ConvertExceptionOccured", ThreadOption.UserInterface)]
        public void OnConvertExceptionOccured(object sender, EventArgs args)
        {
            try
            {
                ExtendedMessageBox.ShowMessage(sender.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.Message);                
            }
        }

        /// <summary>
        /// Appends val to the view's destination folder. Called from another thread, it posts
        /// itself with BeginInvoke and returns before the text has changed.
        /// </summary>
        private void UpdateFileText(string val)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> d = UpdateFileText;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(d, new object[] { val });
                return;
            }
            View.DestinationFolder = View.DestinationFolder + val;
        }

        /// <summary>
        /// The worker-thread part of starting an export. It decides whether the target is a disc
        /// and picks a temporary folder for disc exports: a server share when server-side, a local
        /// temp folder otherwise. It then validates through CheckIfValid, optionally recomputes the
        /// live time range and the export options, checks that video or audio exists, creates
        /// m_Task and passes it to ExportManagerService.Export. Progress then arrives through
        /// OnExportStatusChanged.
        /// </summary>
        private void StartMainExportAsync(IExportVideoInfo info, string destinationFolder, bool shouldOverrideExportVideInfo)
        {
            try
            {
                string errorMessage = string.Empty;

                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - StartMainExport");
                // Start the export depending on the export parameters
                View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Checking data validation"));
                ClearExportedData();

                if (!destinationFolder.EndsWith("\\"))
                {
                    UpdateFileText("\\");
                }

                // Server-side exports always count as disc exports; local ones are disc exports
                // when the typed folder is on a CD-ROM drive.
                info.IsCDorDVD = info.ServerSideExport ? true : IsCDorDVDDrive();
                if (info.IsCDorDVD)
                {
                    if (info.ServerSideExport)
                    {
                        IExtendedExportManagerService extendedManagerSrv = WorkItem.RootWorkItem.Services.Get<IExportManagerService>() as IExtendedExportManagerService;
                        info.TempDestination = extendedManagerSrv.GetServerSharedDirectory();
                    }
                    else
                    {
                        info.TempDestination = ExportHelper.GetTempFolderForExport();
                        i++;
                    }

                    // For disc exports the local copy becomes the drive root; for example
                    // "E:\Exports\" gives "E:\".
                    destinationFolder = System.IO.Path.GetPathRoot(View.DestinationFolder);
                }

                // A failed check shows the view again and reports the error. By this point
                // CheckIfValid may already have shown a Retry/Cancel prompt.
                if (!CheckIfValid(info, out errorMessage))
                {
                    View.SetViewVisibility(true);
                    View.UpdateUIOnExportFailed(errorMessage);
                    ClearExportedData();
                    return;
                }
                else
                {
                    // In case checks pass OK we are already starting...
                    View.SetViewVisibility(false);

                    // Override the start and stop times coming from the UI, 
                    // this scenario happens when we got a callback from event queue manager
                    if (shouldOverrideExportVideInfo)
                    {
                        // The same last-N-minutes calculation as in ValidateExportAsync.
                        if (info.CameraMode == ContentType.Live)
                        {
                            info.EndDate = SitesService.GetSiteSystemTime(info.Camera.SiteID);
                            info.StartDate = info.EndDate.AddMinutes(Convert.ToDouble(-1 * (int)View.NumericUpDownExportMinutes.Value));
                        }
                    }

                    // The options are rebuilt from the view's checkboxes only in this override
                    // case; otherwise info keeps the options it arrived with.
                    if (shouldOverrideExportVideInfo)
                    {
                        // Run on the UI thread and waited for, so the options are set before the
                        // task is created below.
                        SetReviewExportOptions(info);
                    }
                    View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Checking video availability"));

                    bool found = false;

                    if (this.ContentService != null)
                    {
                        found = ContentService.IsClipAvailable(info.Camera, info.StartDate, info.EndDate);

                        //change video availability check
                        if ((!found) && info.Camera.HasAudioAssociated)
                        {
                            found = ContentService.IsAudioClipAvailable(info.Camera, info.StartDate, info.EndDate);
                        }
                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "ContentService Is null! Invalidstate");
                    }

                    if (!found)
                    {
                        View.UpdateUIOnExportFailed(ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable"));
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Video is unavailable");
                        return;
                    }
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("StartMainExportAsync Pre Start Date: {0}, End Date: {1} ", info.StartDate, info.EndDate));
                    // The preset name is passed when a digital preset is set, and an empty string
                    // otherwise; all other arguments are the same.
                    if (info.DigitalPreset != null)
                    {
                        m_Task = ExportManagerService.CreateExportTask(info.Camera, info.StartDate, info.EndDate, info.FileName, info.Destination, info.IsCDorDVD,
                                                                  info.TempDestination, info.ReviewExportOptions, info.ServerSideExport, info.DigitalPosition, info.DigitalPreset.Name);
                    }
                    else
                    {
                        m_Task = ExportManagerService.CreateExportTask(info.Camera, info.StartDate, info.EndDate, info.FileName, info.Destination, info.IsCDorDVD,
                                                                                  info.TempDestination, info.ReviewExportOptions, info.ServerSideExport, info.DigitalPosition, string.Empty);
                    }

                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, string.Format("StartMainExportAsync Post Start Date: {0}, End Date: {1} ", info.StartDate, info.EndDate));
                    // m_Task is assigned before Export is called, so status updates match from the
                    // first one.
                    ExportManagerService.Export(m_Task);
                }
            }
            catch (ClientSDKException exc)
            {
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                string GenericMessageBoxText = ReviewLocalizationManager.Instance.LocalizeCode(exc.HResult, exc.Message);
                View.UpdateUIOnExportFailed(GenericMessageBoxText);
                // Local disc exports unlock the destination drive on failure.
                if (info.IsCDorDVD && !info.ServerSideExport)
                {
                    m_DiscWriterManagerService.UnLockDevice(info.Destination);
                }
            }
            catch (Exception exc)
            {
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());

                string GenericMessageBoxText = ReviewLocalizationManager.Instance.LocalizeString(exc.Message);
                View.UpdateUIOnExportFailed("Video is unavailable");
                if (info.IsCDorDVD && !info.ServerSideExport)
                {
                    m_DiscWriterManagerService.UnLockDevice(info.Destination);
                }
            }
        }

        /// <summary>
        /// Asks the extended export service whether the export for this view GUID runs on the
        /// server. If the registered service is not the extended one, the export is local.
        /// </summary>
        private bool IsServerSide(IExportVideoInfo info)
        {
            IExtendedExportManagerService extendedManagerSrv = WorkItem.RootWorkItem.Services.Get<IExportManagerService>() as IExtendedExportManagerService;
            if (extendedManagerSrv == null)
            {
                return false;
            }

            return extendedManagerSrv.IsServerSide(info.ViewGuid);
        }

        /// <summary>
        /// Ends the asynchronous call and logs any exception thrown in the worker. The finally
        /// block fires ExportViewStartMainExportCompleted on every completion, whether it succeeded
        /// or failed.
        /// </summary>
        private void StartMainExportCompletedAsync(IAsyncResult res)
        {
            try
            {
                GenericEventHandler<IExportVideoInfo, string, bool> d = res.AsyncState as GenericEventHandler<IExportVideoInfo, string, bool>;
                d.EndInvoke(res);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
            }
            finally
            {
                WorkItem.EventTopics["ExportViewStartMainExportCompleted"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
        }

        /// <summary>
        /// Forgets both tracked tasks without cancelling them. Afterwards, status events for those
        /// tasks are ignored and CancelExport no longer prompts.
        /// </summary>
        private void ClearExportedData()
        {
            m_Task = null;
            m_DiscWriteTask = null;
        }

        /// <summary>
        /// since different views use the set of options, a function is supplied as a way to set them, 
        /// with all the options on or off based on what is set within the view
        /// </summary>
        private void SetReviewExportOptions(IExportVideoInfo info)
        {
            // Uses the synchronous Invoke, unlike the other UI helpers, so the caller waits until
            // info.ReviewExportOptions is set.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IExportVideoInfo> d = SetReviewExportOptions;
                ReviewHelper.Instance.UISyncContextControl.Invoke(d, new object[] { info });
                return;
            }

            ReviewExportOptions options = ReviewExportOptions.None;

            // Choosing standard AVI leaves out codecs and autorun, which are considered only when
            // AVI is not chosen; the site-name flag is independent. For example, AVI plus site
            // name gives ExportAvi | ExportIncludeSiteName.
            if (View.ExportStandardAvi)
            {
                options |= ReviewExportOptions.ExportAvi;
            }
            else
            {
                if (View.ExportCodecsSelected)
                {
                    options |= ReviewExportOptions.ExportCodecs;
                }

                if (View.ExportAutoRunSelected)
                {
                    options |= ReviewExportOptions.ExportAutoRun;
                }
            }

            if (View.ExportIncludeSiteNameSelected)
            {
                options |= ReviewExportOptions.ExportIncludeSiteName;
            }
            info.ReviewExportOptions = options;
        }

        /// <summary>
        /// This function is used to open the browse window, when the user want to pick the export directory
        /// </summary>
        public void BrowseClicked()
        {
            // The dialog is modal; if the user cancels it, the destination stays unchanged.
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = true;
            folderBrowser.Description = ReviewLocalizationManager.Instance.LocalizeString("Export Directory");
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                // The selected path is stored as returned; UpdateFileText appends a trailing
                // backslash later if it is missing.
                View.DestinationFolder = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Publishes a help request with the topic key "Ch2ExportingVideo" for whichever subscriber
        /// handles it.
        /// </summary>
        public void HelpRequested()
        {
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, new EventArgs<string>("Ch2ExportingVideo"), WorkItem, PublicationScope.Global);
        }

        private void GetExportDirectory()
        {
            // This function is used to populate the Export path with a default path, the last chosen by the user
            // only if it is not passed into this view (i.e. this view was called from ReviewPlaybackPresenter)
            IExportQueueService queueService = WorkItem.RootWorkItem.Services.Get<IExportQueueService>();
            // The inverted burn-phase state of the export queue is passed to
            // GetRecordableDriveName as its flag.
            bool isInrStandSingleRes = !queueService.IsInBurnPhase();
            
            // An empty result means no recordable drive, which turns off the CD default below.
            string driveLetter = DiscWriterManagerService.GetRecordableDriveName(isInrStandSingleRes);

            View.IsCDDefaultExpPath = ReviewHelper.Instance.Settings.GetBoolean("DefaultCDExportPath");

            // When the DefaultCDExportPath setting is on and a drive name is returned, the
            // recordable drive's root wins over any folder already on the view.
            if (View.IsCDDefaultExpPath && driveLetter != string.Empty)
            {
                // The drive name is a bare letter here, so ":\" completes the root; for example
                // "E" gives "E:\".
                View.DestinationFolder = driveLetter + ":\\";
            }
            else
            {
                if (string.IsNullOrEmpty(View.DestinationFolder))
                {
                    // If the destination directory is not already initialized in creating the view,
                    // we pick the last directory used as default
                    View.DestinationFolder = ReviewHelper.Instance.Settings.GetString("LastExportDirectory");
                }

                // Covers an empty LastExportDirectory setting, such as on first use, by falling
                // back to an ExportedMedia folder under the application's files folder with
                // environment variables expanded.
                if (View.DestinationFolder.Length == 0)
                {
                    View.DestinationFolder = System.Environment.ExpandEnvironmentVariables(System.IO.Path.Combine(ReviewHelper.Instance.ReviewFilesFolder, "ExportedMedia")).ToString();
                }
            }

            // Every path chosen above ends with a trailing backslash after this step.
            if (!View.DestinationFolder.EndsWith("\\"))
            {
                View.DestinationFolder += "\\";
            }
        }

        /// <summary>
        /// Checks that the target is ready. For server-side disc exports it asks whether the server
        /// can start an export. For local disc exports the drive must support burning and hold
        /// writable media. For folder exports the destination must be accessible. Messages name the
        /// drive by the first two characters of the destination, such as "E:" from "E:\".
        /// </summary>
        private bool CheckPreparedForExportByInfo(IExportVideoInfo info, out string errorMessage)
        {
            errorMessage = string.Empty;

            //this code path is used also to check if export is going to be cancelled
            if (info.IsCDorDVD)
            {
                // Check the server export availability
                if (info.ServerSideExport)
                {
                    bool bIsDeviceAvailable = ExportManagerService.CanStartServerExport();
                    if (!bIsDeviceAvailable)
                    {
                        errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Device not ready");
                    }

                    return ExportManagerService.CanStartServerExport();

                }

                if (!DiscWriterManagerService.CheckValidityOfDevice(info.Destination))
                {
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Device") + " " + info.Destination.Substring(0, 2) + " " + ReviewLocalizationManager.Instance.LocalizeString("doesn't support burning");
                    return false;
                }

                if (!DiscWriterManagerService.CheckReadinessOfDevice(info.Destination))
                {
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Please insert a new writable media into device") + " " + info.Destination.Substring(0, 2);
                    return false;
                }
            }
            else
            {
                if (!ExportHelper.HasAccessToDirectory(info.Destination))
                {
                    // Remote export to an un-existing directory or access violation
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to export to") + " " + info.Destination;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rejects, in this order: names longer than ExportConstant.NUMBER_OF_CHARACTERS, names
        /// starting with a space, names whose .avi file already exists in the destination folder,
        /// and names already used by a queued export. The first failing rule sets the message.
        /// </summary>
        private bool CheckValidFileName(out string errorMessage)
        {
            errorMessage = string.Empty;

            if (View.FileName.Length > ExportConstant.NUMBER_OF_CHARACTERS)
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Maximum number of charcters allowed for file name is") + " " + ExportConstant.NUMBER_OF_CHARACTERS;
                return false;
            }

            if (View.FileName.StartsWith(" "))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("File name cannot start with space character");
                return false;
            }

            if (File.Exists(string.Format("{0}\\{1}.avi", View.DestinationFolder, View.FileName)))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Specified file already exists. Please enter a different name");
                return false;
            }

            if (ExportQueueManagerService.FileNameExists(View))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Specified file already exists. Please enter a different name");
                return false;
            }

            return true;
        }

        /// <summary>
        /// For non-disc exports, creates the destination folder when it is missing; if creation
        /// throws, the error is logged and a localized message returned. Disc exports always pass.
        /// </summary>
        private bool CheckDirectoryExist(IExportVideoInfo info, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!info.IsCDorDVD)
            {
                // Check if directory exist.
                try
                {
                    if (!Directory.Exists(info.Destination))
                    {
                        Directory.CreateDirectory(info.Destination);
                    }
                }
                catch (Exception expn)
                {
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Failed to create export directory");
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Failed to create export directory: " + expn.Message);
                    return false;
                }
            }

            return true;
        }

        private bool HasAccessToDirectory(IExportVideoInfo info)
        {
            return true;
        }

        // Used to get the site's system time (from Config machine)
        private DateTime GetSiteTime()
        {
            IReviewSite reviewSite = WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            return reviewSite.SystemTime;
        }

        /// <summary>
        /// Reads the root of the folder typed into the text box, such as "D:\" from "D:\Exports",
        /// and asks Win32 GetDriveType, where 5 is DRIVE_CDROM. A path with no root, such as
        /// "Exports", gives an empty root and returns false.
        /// </summary>
        private bool IsCDorDVDDrive()
        {
            string rootPath = Path.GetPathRoot(View.TextBoxExportFolder.Text);

            if (!string.IsNullOrEmpty(rootPath))
            {
                try
                {
                    int lDriveType = (int)ExportMediaViewPresenter.GetDriveType(rootPath);
                    const int CD_ROM_DRIVE = 5;
                    return lDriveType == CD_ROM_DRIVE;
                }
                catch (TypeLoadException)
                {
                    // Under Mono there is no kernel32: the drive's type is read from the system
                    // (a drive it does not have is no CD drive).
                    try
                    {
                        return new DriveInfo(rootPath).DriveType == DriveType.CDRom;
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Service injections

        /// <summary>
        /// Read from the root work item's shared state on each access; null when the "Site" entry
        /// is missing or holds another type.
        /// </summary>
        public IReviewSite ReviewSite
        {
            get
            {
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }

        /// <summary>
        /// Looked up from the work item's services on first use and then cached; it has no setter
        /// and no ServiceDependency injection.
        /// </summary>
        public IExportManagerService ExportManagerService
        {
            get
            {
                if (m_ExportManagerService == null)
                {
                    m_ExportManagerService = WorkItem.Services.Get<IExportManagerService>();
                }
                return m_ExportManagerService;
            }
        }

        internal IPendingExportsTreeViewService PendingExportsService
        {
            get
            {
                if (m_PendingExportsService == null)
                {
                    m_PendingExportsService = WorkItem.Services.Get<IPendingExportsTreeViewService>();
                }
                return m_PendingExportsService;
            }
        }

        /// <summary>
        /// Looked up lazily like the export manager. It is used to detect file-name clashes with
        /// queued exports and to clean up this view's queue node.
        /// </summary>
        public IExportQueueService ExportQueueManagerService
        {
            get
            {
                if (m_ExportQueueManagerService == null)
                {
                    m_ExportQueueManagerService = WorkItem.Services.Get<IExportQueueService>();
                }
                return m_ExportQueueManagerService;
            }
        }

        /// <summary>
        /// Injected by the framework through the setter, with a lazy lookup when unset. The
        /// availability checks treat a null service as video not found.
        /// </summary>
        [ServiceDependency]
        public IContentManagerService ContentService
        {
            get
            {
                if (m_ContentManagerService == null)
                {
                    m_ContentManagerService = WorkItem.Services.Get<IContentManagerService>();
                }
                return m_ContentManagerService;
            }
            set
            {
                m_ContentManagerService = value;
            }
        }

        /// <summary>
        /// Injected through the setter, with a lazy lookup when still unset.
        /// </summary>
        [ServiceDependency()]
        public IDiscWriterManagerService DiscWriterManagerService
        {
            get
            {
                if (m_DiscWriterManagerService == null)
                {
                    m_DiscWriterManagerService = WorkItem.Services.Get<IDiscWriterManagerService>();
                }
                return m_DiscWriterManagerService;
            }
            set { m_DiscWriterManagerService = value; }
        }

        /// <summary>
        /// Set only by injection; there is no lazy lookup.
        /// </summary>
        [ServiceDependency()]
        public IAuthorizationManagerService AuthorizationManagerService
        {
            get { return m_AuthorizationManagerService; }
            set { m_AuthorizationManagerService = value; }
        }


        /// <summary>
        /// Set only by injection. It supplies the site's current time for the live-range
        /// calculation.
        /// </summary>
        [ServiceDependency()]
        public ISitesManagerService SitesService
        {
            get
            {
                return m_SitesService;
            }
            set
            {
                m_SitesService = value;
            }
        }

        #endregion

        #region Burning to Disc #

        /// <summary>
        /// Builds the list of files to burn: the exported data from the temp folder at the disc
        /// root, the application files when the task's options include ExportReviewApplication and
        /// the destination has no "Review" folder, the codec files chosen in the view, and the
        /// files from the POS service when that service is registered.
        /// </summary>
        private List<DiscWriterFile> GetFileLocations()
        {
            // add review exported files
            List<DiscWriterFile> fileLocations = new List<DiscWriterFile>();
            fileLocations.Add(new DiscWriterFile(m_Task.TempDestination, "\\", ExportFileType.DataFile));

            if (((m_Task.Options & ReviewExportOptions.ExportReviewApplication) == ReviewExportOptions.ExportReviewApplication))
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Adding Review files to burn to disc");
                if (!Directory.Exists(m_Task.Destination + "Review"))
                {
                    IReviewExportService ReviewExportService = WorkItem.Services.Get<IReviewExportService>();
                    List<DiscWriterFile> reviewFiles = ReviewExportService.GetReviewExportDiscImage();
                    foreach (DiscWriterFile file in reviewFiles)
                    {
                        file.FileType = ExportFileType.ReviewFile;
                        fileLocations.Add(file);
                    }
                }

            }

            // Add codec files
            List<string> codecFileNames = ExportHelper.GetCodecLocalFilePath(View.ExportCodecsSelected, View.ExportAutoRunSelected);
            foreach (string file in codecFileNames)
            {

                // Keeps the file name with its leading backslash as the path on the disc; for
                // example "C:\Codecs\x.dll" gives "\x.dll".
                string destination = file.Substring(file.LastIndexOf("\\"));
                fileLocations.Add(new DiscWriterFile(file, destination, ExportFileType.CodecFile));
            }

            IPOSManagerService posService2 = WorkItem.Services.Get<IPOSManagerService>();
            if (posService2 != null)
            {
                List<DiscWriterFile> posFiles = posService2.GetHTMLValidateToolDiscImage();
                fileLocations.AddRange(posFiles);
            }

            return fileLocations;
        }

        /// <summary>
        /// Locks the drive around the space check and unlocks it afterwards; the locked flag makes
        /// the catch unlock only when the lock was taken and not yet released. Returns the
        /// service's message, or the localized "Video is unavailable" when anything throws. Both
        /// m_Task and m_DiscWriteTask must be set.
        /// </summary>
        internal string CheckEnoughSpace()
        {
            bool locked = false;
            try
            {
                m_DiscWriterManagerService.LockDevice(m_Task.Destination);
                locked = true;
                string enoughSpaceMsg = DiscWriterManagerService.CheckEnoughSpace(m_DiscWriteTask);
                locked = false;
                m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                return enoughSpaceMsg;
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, exc.ToString());
                if (locked)
                {
                    m_DiscWriterManagerService.UnLockDevice(m_Task.Destination);
                }
                return ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable");
            }
        }
        /// <summary>
        /// Builds the file list only for local exports; server-side burns pass a null file list.
        /// Returns whether a burn task was created.
        /// </summary>
        internal bool PrepareDiscWriteTask()
        {
            List<DiscWriterFile> fileLocations = null;
            if (!m_Task.ServerSideExport)
            {
                fileLocations = GetFileLocations();
            }
            return CreateDiscWriteTask(fileLocations);
        }

        /// <summary>
        /// Counts every file, recursively, under the first source path, which for local burns is
        /// the exported data folder that GetFileLocations adds first. Returns 0 when there are no
        /// locations or that folder is missing. m_DiscWriteTask must be set.
        /// </summary>
        public int NumberOfFilesToBurn
        {
            get
            {
                if (m_DiscWriteTask.FileLocations.Length > 0)
                {
                    if (!Directory.Exists(m_DiscWriteTask.FileLocations[0].SourcePath))
                    {
                        return 0;
                    }
                    return Directory.GetFiles(m_DiscWriteTask.FileLocations[0].SourcePath, "*.*", SearchOption.AllDirectories).Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// Stores the new task in m_DiscWriteTask and returns whether the service produced one; a
        /// null list is passed as a null array.
        /// </summary>
        private bool CreateDiscWriteTask(List<DiscWriterFile> fileLocations)
        {
            // Server burns use ServerSide and local burns use no options.
            DiscWriteOptions options = m_Task.ServerSideExport ? DiscWriteOptions.ServerSide : DiscWriteOptions.None;
            m_DiscWriteTask = DiscWriterManagerService.CreateDiscWriterTask(fileLocations == null ? (null) : fileLocations.ToArray(),
                                                                   m_Task.Destination, options);
            return m_DiscWriteTask != null;
        }

        #endregion

        #region Dialog Stuff to Be Move later

        /// <summary>
        /// Chekc if it is possible to start the export
        /// </summary>
        /// <param name="info">Export info</param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        private bool CheckIfValid(IExportVideoInfo info, out string errorMessage)
        {
            errorMessage = string.Empty;

            // In a burn phase the device readiness check is skipped, and only the file name and
            // directory are checked.
            if (!ExportManagerService.IsInBurnPhase())
            {
                // On failure the user is offered Retry or Cancel. Retry calls this method again
                // and repeats every check, so the prompt returns for as long as the target stays
                // unready and the user keeps retrying. Cancel re-enables the Close/Cancel button
                // and returns false.
                if (!CheckPreparedForExportByInfo(info, out errorMessage))
                {
                    View.SetViewVisibility(true);
                    DialogResult dlgRes = DialogResult.Yes;
                    dlgRes = ExtendedMessageBox.ShowMessage(string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString(errorMessage), ReviewLocalizationManager.Instance.LocalizeString("Click Retry when ready or cancel the export")),
                                                                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk);
                    if (dlgRes == DialogResult.Retry)
                    {
                        return CheckIfValid(info, out errorMessage);
                    }
                    View.SetEnabledCloseCancelButton(true);
                    return false;
                }


                // The file name and directory are checked only after the device is ready; the
                // directory check may create the folder.
                if (!CheckValidFileName(out errorMessage))
                {
                    return false;
                }

                return CheckDirectoryExist(info, out errorMessage);
            }

            if (!CheckValidFileName(out errorMessage))
            {
                return false;
            }

            return CheckDirectoryExist(info, out errorMessage);
        }

        private long GetExportSize()
        {
            long exportSize = 0;
            // Get the export size
            DirectoryInfo dirInfo = new DirectoryInfo(m_Task.TempDestination);
            FileInfo fileInfo;
            // handle exported files
            foreach (string fileName in Directory.GetFiles(m_Task.TempDestination))
            {
                fileInfo = new FileInfo(fileName);
                exportSize += fileInfo.Length;
            }
            return exportSize;
        }

        /// <summary>
        /// Asks the export queue service to clean up the queue node for this view.
        /// </summary>
        internal void CleanViewTreeNode()
        {
            ExportQueueManagerService.CleanViewNode(View);
        }
        #endregion

        #region Import of external functions
        /// <summary>
        /// Win32 import used by IsCDorDVDDrive. When kernel32 cannot be loaded, the call throws
        /// DllNotFoundException, which derives from TypeLoadException and is caught there.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern long GetDriveType(string driveLetter);
        #endregion
    }
}

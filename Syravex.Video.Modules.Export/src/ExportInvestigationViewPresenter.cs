/*
 * Exports an investigation and its child investigations to a local folder, a CD/DVD staging folder
 * or a server-side export. FillQueueWithInvestigations queues the investigation tree. Each queued
 * item then passes through ExportMedia, a background step that validates it and collects its
 * attachments, Inner, which queues one export task per available clip, and the status events that
 * start each next task. When the investigation queue runs dry, metadata is generated for every
 * exported item, and the run ends or hands over to disc writing. CurrentExportInvestigation, the
 * task and investigation queues and the missing-clip list are shared by all these steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Syravex.Video.Modules.Export.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Export
{
    /// <summary>
    /// Event-broker handlers below are subscribed with ThreadOption.UserInterface. The main export
    /// step and the validation step run on thread-pool threads through delegate BeginInvoke. Code
    /// on those threads reaches the view's buttons through UISyncContextControl.Invoke, which
    /// blocks until the UI thread has run the delegate.
    /// </summary>
    public class ExportInvestigationViewPresenter : Presenter<IExportInvestigationView>
    {

        /// <summary>
        /// Names of clips whose recorded video is not available. ExportVideoAttachments,
        /// ExportAlarmAttachments, ExtractReceiptData and ExtractFaceFinderData add to it, and
        /// CheckForMissingClips turns it into a Yes/No prompt. The background export step clears it
        /// for each investigation, so one item's gaps are not reported again for the next. For
        /// alarm video, the alarm attachment's name is recorded rather than the camera's.
        /// </summary>
        List<string> m_CamerasWithNoClips = new List<string>();

        /// <summary>
        /// Win32 drive-type query that IsCDorDVDDrive runs on the root of the export folder. Where
        /// kernel32 cannot be loaded, the call raises DllNotFoundException, a subclass of
        /// TypeLoadException, which IsCDorDVDDrive catches in order to fall back to DriveInfo.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        public static extern long GetDriveType(string driveLetter);

        private IExportManagerService m_ExportManagerService;
        private IContentManagerService m_ContentManagerService;
        private IInvestigationManagerService m_InvestigationsManagerService;
        /// <summary>
        /// Backing field of CurrentExportInvestigation. The property creates an empty
        /// ExportInvestigationInfo here on first read.
        /// </summary>
        private ExportInvestigationInfo m_CurrentExportInvestigation = null;
        private ISitesManagerService m_SitesService;


        private IDiscWriterManagerService m_DiscWriterManagerService;
        /// <summary>
        /// Disc-burning task built by PrepareDiscWriteTask. OnDiscWriteStatusChanged ignores events
        /// whose task is not this instance and sets the field back to null on completion.
        /// CancelExport treats a non-null value as burning in progress, so it asks for a second
        /// confirmation and cancels the write.
        /// </summary>
        private IDiscWriterTask m_DiscWriteTask;
        private IAuthorizationManagerService m_AuthorizationManagerService;
        private IExportQueueService m_ExportQueueManagerService;
        String invName;
        private string m_SiteID;
        private DateTime m_LocalSiteTime;
        private string m_LocalSiteTimeString;
        private string m_LocalSiteDate;
        /// <summary>
        /// Records that ExportManagerService.CanStartServerExport succeeded once. After that,
        /// CheckServerSideExport returns true without asking the service again, for the lifetime of
        /// this presenter.
        /// </summary>
        private bool m_ServerValidityValidated = false;
        /// <summary>
        /// Root folder whose contents are burned to the disc root. FillQueueWithInvestigations
        /// chooses it: the server's shared directory for a server-side export, a temporary export
        /// folder otherwise. GetFileLocations puts it first in the burn list, and
        /// PostExportAsyncCompleted copies the HTML validation tool into it for disc exports.
        /// </summary>
        private string m_TopFolderToBurn;
        /// <summary>
        /// Set by CheckPreparedForExportByInfo when the target drive or folder fails its check.
        /// While it is true, CancelExport returns Yes at once, so CloseInvestigationView closes
        /// without asking about an export in progress.
        /// </summary>
        public bool CloseDialogWithNoQuestions
        {
            get { return m_CloseDialogWithNoQuestions; }
            set { m_CloseDialogWithNoQuestions = value; }
        }

        /// <summary>
        /// This property for QA only - task and event clean up
        /// </summary>
        public IReviewVideoExportTask Task
        {
            get
            {
                return m_CurrentExportTask;
            }
        }
        // initialising queue of export tasks
        SynchronizedQueue<IReviewVideoExportTask> m_ExportJobs = null;
        /// <summary>
        /// Investigations still to export, in the pre-order that FillQueueWithInvestigations
        /// enqueues them (a parent before its children). FillQueueWithInvestigations dequeues only
        /// the first item. PostExportAsync dequeues each later one after the previous item's clips
        /// are done, and records every dequeued item in m_InvJobsCopy for the metadata step.
        /// </summary>
        SynchronizedQueue<ExportInvestigationInfo> m_InvJobs = new SynchronizedQueue<ExportInvestigationInfo>();
        /// <summary>
        /// This synchornized list will keep track on all exported investigataions (target and child investigations)
        /// </summary>
        SynchronizedList<ExportInvestigationInfo> m_InvJobsCopy = new SynchronizedList<ExportInvestigationInfo>();

        private bool m_CloseDialogWithNoQuestions = false;
        private IReviewVideoExportTask m_CurrentExportTask = null;
        /// <summary>
        /// Guards InitInfo so that the site time and the default file name are computed once per
        /// presenter. OnViewReady, FillQueueWithInvestigations, StartMainExportInvestigation and
        /// ValidateMainExportInvestigation all call InitInfo.
        /// </summary>
        private bool m_Initialized = false;
        /// <summary>
        /// Cached setting; null means it has not been read yet.
        /// </summary>
        private bool? m_ExportPandingQueueEnabled = null;
        /// <summary>
        /// ExportMedia sets this false just before saving a changed investigation, and it becomes
        /// true once that item's export starts. OnInvestigationSaveCompletedEvent returns early
        /// while it is true, so a repeated save-completed event does not start the same item twice.
        /// CloseView and a failure in PostExportAsyncCompleted reset it.
        /// </summary>
        private bool m_IsExportInvStarted = false;
        /// <summary>
        /// True while the main item's file, image, receipt and face downloads are still running.
        /// OnExportFileCompleted clears it and calls Inner(true) once; every other
        /// ExportFileCompleted event leads to Inner(false).
        /// </summary>
        private bool m_isOnMainInvExport = false;
        /// <summary>
        /// Carries ExportMedia's isMainExport value across the asynchronous save, because
        /// OnInvestigationSaveCompletedEvent receives only the saved investigation.
        /// </summary>
        private bool m_SaveIsMainExport = true;

        /// <summary>
        /// The export folder is resolved first, so the drive checks later read a filled folder box.
        /// A ".html" suffix is cut from the incoming file name, matched case-insensitively and
        /// together with anything after it, because InitInfo appends ".html" itself. "Case.html"
        /// becomes "Case" and then "&lt;date&gt; &lt;time&gt; Case.html"; "Case.HTML.old" also
        /// becomes "Case".
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();
            GetExportDirectory();
            this.View.IsAutoCloseExport = ReviewHelper.Instance.Settings.GetBoolean("AutoCloseExport");
            View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            if (this.View.ExportInvestigationInfoParam.FileName.ToLower().Contains(".html"))
            {
                int index = this.View.ExportInvestigationInfoParam.FileName.ToLower().LastIndexOf(".html");
                if (index != -1)
                {
                    this.View.ExportInvestigationInfoParam.FileName = View.ExportInvestigationInfoParam.FileName.Substring(0, index);
                }
            }
            InitInfo();
        }

        private void InitInfo()
        {
            // The body runs once. The time part comes from the site's system time converted by
            // ToLocalTime; the date part is formatted from the site time as it is returned. Commas
            // are removed from the date and colons in the time become dots, so 10:15:30 gives
            // "10.15.30". The default name is written only when the file-name box is empty, so a
            // name the user typed is kept.
            if (!m_Initialized)
            {
                m_SiteID = View.ExportInvestigationInfoParam.Investigation.SiteID;
                m_LocalSiteTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(GetSiteTime(m_SiteID), m_SiteID);//ToLocalTime
                m_LocalSiteTimeString = m_LocalSiteTime.ToLongTimeString();
                m_LocalSiteDate = ReviewHelper.Instance.DateTimeManager.ToLongDateString(GetSiteTime(m_SiteID));
                if (string.IsNullOrEmpty(View.TextBoxFileName.Text))
                {
                    invName = View.TextBoxFileName.Text = string.Format("{0} {1} {2}.html", m_LocalSiteDate.Replace(",", ""), m_LocalSiteTimeString.Replace(":", "."), View.ExportInvestigationInfoParam.FileName);
                }
                m_Initialized = true;
            }
        }
		/// <summary>
		/// Each call asks SitesService for the site's current system time. Callers that call it
		/// twice, such as InitInfo and the attachment name builders, therefore get two separate
		/// readings.
		/// </summary>
		private System.DateTime GetSiteTime(string siteID)
        {
            return SitesService.GetSiteSystemTime(siteID);
        }
        /// <summary>
        /// Picks the export target. When the "DefaultCDExportPath" setting is on and a recordable
        /// drive exists, DestinationFolder becomes that drive's root, so drive name "E" gives
        /// "E:\". Otherwise DestinationFolder falls back to the last used directory, but only when
        /// it is empty. The folder box falls back to the "ExportedMedia" folder under the review
        /// files folder, with environment variables expanded, again only when empty. Either way the
        /// folder box ends with a backslash.
        /// </summary>
        private void GetExportDirectory()
        {
            IExportQueueService expQueueServ = WorkItem.RootWorkItem.Services.Get<IExportQueueService>();
            // The drives are read again only when the queue service is not in the burn phase.
            bool reload = !expQueueServ.IsInBurnPhase();
            // An empty string means no recordable drive was found, and the check below then treats
            // the CD default as unavailable.
            string driveName = DiscWriterManagerService.GetRecordableDriveName(reload);
            View.IsCDDefaultExpPath = ReviewHelper.Instance.Settings.GetBoolean("DefaultCDExportPath");
            if (View.IsCDDefaultExpPath && driveName != string.Empty)
            {
                View.DestinationFolder = driveName + ":\\";
            }
            else
            {
                //if from settings as been set, use it
                if (string.IsNullOrEmpty(View.DestinationFolder))
                {
                    View.DestinationFolder = ReviewHelper.Instance.Settings.GetString("LastExportDirectory");
                }
                //if still empty, use the default exported media folder
                if (View.TextBoxExportFolder.Text.Length == 0)
                {
                    View.TextBoxExportFolder.Text = Environment.ExpandEnvironmentVariables(Path.Combine(ReviewHelper.Instance.ReviewFilesFolder, "ExportedMedia").ToString());
                }
            }
            // Later code joins names straight onto this text, so the trailing separator has to be
            // present.
            if (!View.TextBoxExportFolder.Text.EndsWith(@"\"))
                View.TextBoxExportFolder.Text += @"\";
        }

        [ServiceDependency]
		public ISitesManagerService SitesService
        {
            get { return m_SitesService; }
            set { m_SitesService = value; }
        }
        /// <summary>
        /// Fetched lazily from this work item's services and cached on first use.
        /// </summary>
        public IExportManagerService ExportManagerService
        {
            get
            {
                if (m_ExportManagerService == null)
                {
                    m_ExportManagerService = this.WorkItem.Services.Get<IExportManagerService>();
                }
                return m_ExportManagerService;
            }
        }

        /// <summary>
        /// Injected by the container; the getter still falls back to a lazy lookup if nothing was
        /// injected.
        /// </summary>
        [ServiceDependency]
        public IContentManagerService ContentService
        {
            get
            {
                if (m_ContentManagerService == null)
                {
                    m_ContentManagerService = this.WorkItem.Services.Get<IContentManagerService>();
                }
                return m_ContentManagerService;
            }
            set
            {
                m_ContentManagerService = value;
            }
        }
        /// <summary>
        /// Fetched lazily and cached, like ExportManagerService.
        /// </summary>
        public IInvestigationManagerService InvestigationsManagerService
        {
            get
            {
                if (m_InvestigationsManagerService == null)
                {
                    m_InvestigationsManagerService = WorkItem.Services.Get<IInvestigationManagerService>();
                }
                return m_InvestigationsManagerService;
            }
        }

        /// <summary>
        /// Disc-burn progress for the task this presenter created. Working shows "Finalizing Disc"
        /// during lead-out, a "Writing to Disc (i/n)" text for per-file progress events, and only
        /// the percentage otherwise. Completed fires ExportViewFinished, clears the task and
        /// finalizes the dialog; Failed and Cancelled report to the view. Each end state, and any
        /// exception here, unlocks the drive when the export is a local disc burn.
        /// </summary>
        [EventSubscription("DiscWriteStatusChanged", ThreadOption.UserInterface)]
        public void OnDiscWriteStatusChanged(object sender, EventArgs<IReviewDiscWriteTaskChangedEventArgs> eArgs)
        {
            try
            {
                IReviewDiscWriteTaskChangedEventArgs args = eArgs.Data;

                // The broker delivers every disc-write event globally, so events for other tasks
                // are dropped by comparing references.
                if (m_DiscWriteTask == args.Task)
                {

                    switch (args.TaskStatus)
                    {
                        case ReviewTaskStatus.Working:
                            if (args.DiscWriteStatus == DiscWriteStatus.WritingLeadOut)
                            {
                                View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Finalizing Disc"));
                            }
                            else
                            {
                                string fileProgressStatus = string.Empty;
                                if (args is IReviewDiscWriteFilesProgressEventArgs)
                                {
                                    IReviewDiscWriteFilesProgressEventArgs filesProgeressArgs = args as IReviewDiscWriteFilesProgressEventArgs;
                                    // For example, file 3 of 10 gives the localized "Writing to
                                    // Disc" text followed by "(3/10)".
                                    fileProgressStatus = string.Format("{0} ({1}/{2})",
                                        ReviewLocalizationManager.Instance.LocalizeString("Writing to Disc"),
                                        filesProgeressArgs.CurrentFileIndex,
                                        filesProgeressArgs.FilesCount);
                                    View.SetProgressStatusOnly(fileProgressStatus);
                                }
                                else
                                {
                                    View.SetProgressPercenteageOnly(args.PercentDone);
                                }
                            }
                            break;
                        case ReviewTaskStatus.Completed:
                            View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Disc write completed successfully."));
                            //Call event handlers
                            WorkItem.EventTopics["ExportViewFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                            // Cleared before finalizing, so CancelExport no longer treats the
                            // dialog as burning.
                            m_DiscWriteTask = null;
                            FinalizeExportProcess();
                            // Only a local disc burn locks the drive here; server-side exports and
                            // folder exports have nothing to unlock.
                            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                            {
                                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                            }
                            break;
                        case ReviewTaskStatus.Failed:
                            IReviewDiscWriteTaskFailedEventArgs dwArgs = args as IReviewDiscWriteTaskFailedEventArgs;
                            ClearExportedData();
                            m_InvJobsCopy.Clear();
                            View.UpdateUIOnExportFailed(dwArgs.Error.Message);
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, dwArgs.Error.Message);
                            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                            {
                                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                            }
                            break;
                        case ReviewTaskStatus.Cancelled:
                            View.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Writing to Disc was cancelled"));
                            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                            {
                                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                ClearExportedData();
                View.UpdateUIOnExportFailed(e.Message);
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }
            }
        }

        /// <summary>
        /// change the state of the buttons and if auto close it closes the form
        /// </summary>
        private void FinalizeExportProcess()
        {
            // May be reached from a non-UI thread. In that case the call is re-posted with
            // BeginInvoke, which returns without waiting, and this invocation stops, so the view
            // is touched only on the UI thread. The second run clears the current clip task,
            // resets the button to Close, enables it, and closes the view when auto-close is on.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler delegateToBind = new GenericEventHandler(FinalizeExportProcess);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(delegateToBind);
                return;
            }
            m_CurrentExportTask = null;
            View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            View.SetEnabledCloseCancelButton(true);
            if (View.IsAutoCloseExport)
            {
                CloseView();
            }
        }

        #region Methods

        public void HelpRequested()
        {
            // Help topic key published on the help event; the presenter does not open help itself.
            EventArgs<string> args = new EventArgs<string>("Ch6ExportingInvestigation");
            WorkItem.EventTopics["HelpRequestedEvent "].Fire(this, args, WorkItem, PublicationScope.Global);
        }

        public void FillQueueWithInvestigations(ExportInvestigationInfo exportInvestigationInfo)
        {
            // Entry point of an export run. InitInfo must have run so that child names can use the
            // site date and time. Both investigation lists are emptied so that nothing from an
            // earlier run is exported again. Without the investigation-management privilege for
            // the site, the method returns silently. The server-side and disc flags are stored on
            // the incoming info before any queuing. Only the root of the queued tree is started
            // here; the rest follow from PostExportAsync.
            InitInfo();

            m_InvJobsCopy.Clear();
            m_InvJobs.Clear();

            IActionCatalogService actionCatalog = WorkItem.Services.Get<IActionCatalogService>();

            if (!actionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, exportInvestigationInfo.Investigation.SiteID, null)) return;

            exportInvestigationInfo.ServerSideExport = IsServerSide();
            exportInvestigationInfo.IsCDorDVD = IsCDorDVDDrive();

            if (!exportInvestigationInfo.ServerSideExport)
            {
                string error = string.Empty;
                bool exportFolderIsValid = ExportManagerService.AnalyzeDriveType(m_SiteID, View.TextBoxExportFolder.Text, out error);
                if (!exportFolderIsValid)
                {
                    View.IsAutoCloseExport = false;
                    WorkItem.EventTopics["ExportFailed"].Fire(View, new EventArgs<string>(error), WorkItem, PublicationScope.Global);
                    // Only a non-empty error shows the message, closes the view and stops. If the
                    // folder check fails with an empty message, auto-close stays off, ExportFailed
                    // has already been fired, and the export continues below.
                    if (!string.IsNullOrEmpty(error))
                    {
                        ExtendedMessageBox.ShowMessage(error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CloseView();
                        return;
                    }
                }

                ExportHelper.Folder = View.TextBoxExportFolder.Text;
            }

            // A disc export is staged in a folder first and burned later. The staging folder is
            // the server's shared directory for a server-side export and a temporary folder
            // otherwise. ExportHelper.Folder is pointed at that staging root, and the tree is
            // queued under it instead of under the destination folder.
            if (exportInvestigationInfo.IsCDorDVD)
            {
                if (View.ExportInvestigationInfoParam.ServerSideExport)
                {
                    m_TopFolderToBurn = ((IExtendedExportManagerService)ExportManagerService).GetServerSharedDirectory();
                }
                else
                {
                    m_TopFolderToBurn = ExportHelper.GetTempFolderForExport();
                }
                ExportHelper.Folder = m_TopFolderToBurn;

                FillQueueWithInvestigations(exportInvestigationInfo.Investigation, IsCDorDVDDrive(), m_TopFolderToBurn);
            }
            else
            {
                FillQueueWithInvestigations(exportInvestigationInfo.Investigation, IsCDorDVDDrive(), View.DestinationFolder);
            }

            // Only the root item is started here. Its options come from the caller, so that
            // StartMainExportInvestigationAsync can read the ExportReviewMSI flag from them before
            // rebuilding the options from the view.
            if (m_InvJobs != null && m_InvJobs.Count > 0)
            {
                ExportInvestigationInfo item = m_InvJobs.Dequeue();
                item.ReviewExportOptions = exportInvestigationInfo.ReviewExportOptions;
                m_InvJobsCopy.Add(item);
                ExportMedia(item, true);
            }
        }

        private bool IsServerSide()
        {
            // Returns false when the registered export service does not implement
            // IExtendedExportManagerService, so the export is then treated as local.
            IExtendedExportManagerService expmanger = WorkItem.RootWorkItem.Services.Get<IExportManagerService>() as IExtendedExportManagerService;
            if (expmanger == null)
            {
                return false;

            }

            return expmanger.IsServerSide("InvestigationServerSideExportCheckBoxView");
        }

        private void FillQueueWithInvestigations(IReviewInvestigation investigation, bool isCDorDVD, string destination)
        {
            // Recursive pre-order walk: an investigation is enqueued before its children. A root R
            // with children A (which has child B) and C gives the queue R, A, B, C. Trailing
            // spaces are trimmed from the destination. The root keeps the name typed in the
            // file-name box; every other investigation gets "<date> <time> <name>.html", built
            // from the same site date and time as InitInfo.
            if (!string.IsNullOrEmpty(destination))
            {
                destination = destination.TrimEnd(' ');
            }
            string investigationName;
            if (investigation == View.ExportInvestigationInfoParam.Investigation)
            {
                investigationName = View.TextBoxFileName.Text;
            }
            else
            {
                investigationName = String.Format("{0} {1} {2}.html", m_LocalSiteDate.Replace(",", ""), m_LocalSiteTimeString.Replace(":", "."), investigation.Name);
            }
            ExportInvestigationInfo currentInvJob;
            if (isCDorDVD)
            {
                // For a disc, server-side items are flagged as such, while local items also
                // receive the view's destination folder as an extra constructor argument.
                if (View.ExportInvestigationInfoParam.ServerSideExport)
                {
                    currentInvJob = new ExportInvestigationInfo(investigation, investigationName, isCDorDVD, destination);
                    currentInvJob.ServerSideExport = true;
                }
                else
                {
                    currentInvJob = new ExportInvestigationInfo(investigation, investigationName, isCDorDVD, destination, View.DestinationFolder);
                }
            }
            else
            {
                currentInvJob = new ExportInvestigationInfo(investigation, investigationName, isCDorDVD, destination);
            }

            m_InvJobs.Enqueue(currentInvJob);
            IList<IReviewInvestigation> investigations = currentInvJob.Investigation.ChildrenInvestigations;
            foreach (IReviewInvestigation inv in investigations)
            {
                // A child's folder lies under its parent's. On a disc, the child name is appended
                // directly to the parent's TempDestination. Otherwise the parent destination gets
                // a backslash and the name, so "X" with child "Cam" gives "X\Cam".
                if (isCDorDVD)
                {
                    FillQueueWithInvestigations(inv, isCDorDVD, currentInvJob.TempDestination + inv.Name);
                }
                else
                {
                    FillQueueWithInvestigations(inv, isCDorDVD, destination + @"\" + inv.Name);
                }

            }
        }
        /// <summary>
        /// <para>Taking care of all attachments</para>
        /// </summary>
        /// <param name="exportInvestigationInfo"></param>
        public void ExportMedia(ExportInvestigationInfo exportInvestigationInfo, bool isMainExport)
        {
            // Handles one queued investigation. The export button is first disabled through a
            // blocking Invoke. An investigation with unsaved changes is saved first.
            // CurrentExportInvestigation, m_SaveIsMainExport and m_IsExportInvStarted are set
            // before the save, so that OnInvestigationSaveCompletedEvent can continue the same
            // item. An unchanged investigation starts right away. On failure, the drive of a local
            // disc burn is unlocked; only the general exception path also clears the clip queue
            // and reports to the view.
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportMedia");
                GenericEventHandler del = () =>
                {
                    View.XPButtonExport.Enabled = false;
                };
                ReviewHelper.Instance.UISyncContextControl.Invoke(del);

                if (exportInvestigationInfo.Investigation != null && exportInvestigationInfo.Investigation.HasChanges)
                {
                    CurrentExportInvestigation = exportInvestigationInfo;
                    m_SaveIsMainExport = isMainExport;
                    m_IsExportInvStarted = false;
                    SaveInvestigationBeforeExport(exportInvestigationInfo);
                    // it will fire OnInvestigationSaveCompletedEvent
                }
                else
                {
                    StartMainExportInvestigation(exportInvestigationInfo, isMainExport);
                }
            }
            catch (ReviewException ex)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(ex.InnerExceptionSDK.HResult, ex.InnerExceptionSDK.Message);
                ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (exportInvestigationInfo.IsCDorDVD && !exportInvestigationInfo.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(exportInvestigationInfo.Destination);
                }
                return;
            }
            catch (Exception e)
            {
                View.UpdateUIOnExportFailed(e.Message);
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                if (exportInvestigationInfo.IsCDorDVD && !exportInvestigationInfo.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(exportInvestigationInfo.Destination);
                }
            }
        }

        /// <summary>
        /// Save Investigation Completed Event handler
        /// Used in save investigation before export
        /// </summary>
        /// <param name="sender">The class that fired the event</param>
        /// <param name="args">Contains the saved investigation</param>

        [EventSubscription("ExportInvestigationSaveCompletedEvent", ThreadOption.UserInterface)]
        public void OnInvestigationSaveCompletedEvent(object sender, EventArgs<IReviewInvestigation> args)
        {
            // Continues an export that waited for its investigation to be saved. The guard lets
            // only the first save-completed event after ExportMedia count. The saved investigation
            // from the event, when present, replaces the one on CurrentExportInvestigation, so the
            // export reads the stored state. The item then starts with the isMainExport value kept
            // in m_SaveIsMainExport.
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export OnInvestigationSaveCompletedEvent");
                if (m_IsExportInvStarted)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export OnInvestigationSaveCompletedEvent");
                    return;
                }

                if (args != null && args.Data != null && args.Data != null)
                {
                    CurrentExportInvestigation.Investigation = args.Data;
                }

                m_IsExportInvStarted = true;
                StartMainExportInvestigation(CurrentExportInvestigation, m_SaveIsMainExport);
            }
            catch (ReviewException ex)
            {
                string message = ReviewLocalizationManager.Instance.LocalizeCode(ex.InnerExceptionSDK.HResult, ex.InnerExceptionSDK.Message);
                ExtendedMessageBox.ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception e)
            {
                View.UpdateUIOnExportFailed(e.Message);
                ClearExportedData();
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Saving the Investigation before the export
        /// </summary>
        /// <param name="exportInvestigationInfo"></param>
        private void SaveInvestigationBeforeExport(ExportInvestigationInfo exportInvestigationInfo)
        {
            // The save finishes asynchronously. Its completion comes back as
            // ExportInvestigationSaveCompletedEvent, which OnInvestigationSaveCompletedEvent
            // handles.
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - SaveInvestigationBeforeExport");
            View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Saving investigation. Please wait..."));
            CurrentExportInvestigation.Investigation = exportInvestigationInfo.Investigation;
            ExportManagerService.SaveInvestigation(CurrentExportInvestigation.Investigation, "saving investigation for export");
        }

        /// <summary>
        /// Read from settings on first access and then cached for the presenter's lifetime. When
        /// true, the Cancel button stays disabled during the main export step, each Working status
        /// calls StartExportingInvestigation, and clip tasks after the main one go through
        /// ExportInvestigationVideoAttachment.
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
        /// if the investigation is saved, it continues with the export handler
        /// </summary>
        private void StartMainExportInvestigation(ExportInvestigationInfo info, bool isMainExport)
        {
            // Runs on the caller's thread. A blocking UI update first sets the button to Cancel,
            // enabled only when the pending queue is off, and shows "Checking data validation".
            // The real work then runs on a thread-pool thread through delegate BeginInvoke. The
            // delegate itself is passed as state, so StartMainExportInvestigationCompletedAsync
            // can call EndInvoke on it. Exceptions caught here come only from this scheduling
            // part; the background part reports its own.
            GenericEventHandler del;
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - StartMainExportInvestigation");
                InitInfo();

                del = () =>
                {
                    View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
                    View.SetEnabledCloseCancelButton(!ExportPandingQueueEnabled);
                    View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Checking data validation"));
                };
                ReviewHelper.Instance.UISyncContextControl.Invoke(del);
                GenericEventHandler<ExportInvestigationInfo, bool> asyncDel = StartMainExportInvestigationAsync;
                asyncDel.BeginInvoke(info, isMainExport, StartMainExportInvestigationCompletedAsync, asyncDel);
            }
            catch (Exception e)
            {
                View.UpdateUIOnExportFailed(e.Message);
                if (info.IsCDorDVD && !info.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(info.Destination);
                }
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Start the export process and fill files data
        /// </summary>
        /// <param name="info"></param>
        private void StartMainExportInvestigationAsync(ExportInvestigationInfo info, bool isMainExport)
        {
            // Background step for one investigation. It makes the item current, registers it with
            // the export queue service, and resets the clip queue and the missing-clip list. It
            // ensures the destination ends with a backslash and that its folder exists; for a disc
            // that is the temporary folder. It then validates, rebuilds the export options and
            // collects all attachments. Failures end the service's investigation export, report to
            // the view and unlock a local disc drive.
            string str1, str2;
            GenericEventHandler del;

            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - StartMainExportInvestigationAsync");
                str1 = string.Format("info = null ? {0} ", info == null);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - StartMainExportInvestigationAsync " + str1);
                CurrentExportInvestigation = info;
                ExportQueueManagerService.UpdateExportInvestigationInfo(View, info);
                ClearExportedData();
                m_CamerasWithNoClips.Clear();
                if (!info.Destination.EndsWith(@"\"))
                {
                    info.Destination += @"\";
                }
                if (info.IsCDorDVD && !Directory.Exists(info.TempDestination))
                {
                    Directory.CreateDirectory(info.TempDestination);
                }
                else if (!info.IsCDorDVD && !Directory.Exists(info.Destination))
                {
                    Directory.CreateDirectory(info.Destination);
                }
                View.EnableControls(false);

                // SetReviewExportOptions below rebuilds info.ReviewExportOptions from the view
                // alone. An ExportReviewMSI flag in the incoming options therefore survives only
                // because it is copied to View.ExportReview here first.
                if ((info.ReviewExportOptions & ReviewExportOptions.ExportReviewMSI) == ReviewExportOptions.ExportReviewMSI)
                {
                    View.ExportReview = true;
                }

                str2 = string.Empty;
                // A failed check stops the whole run. The view is shown again, and both
                // investigation lists are emptied so that PostExportAsync finds nothing further. A
                // local disc drive is unlocked. On success, the view is hidden for the rest of the
                // export.
                if (!CheckIfValid(info, out str2))
                {
                    View.SetViewVisibility(true);
                    View.UpdateUIOnExportFailed(str2);
                    ClearExportedData();
                    m_InvJobsCopy.Clear();
                    m_InvJobs.Clear();
                    if (info.IsCDorDVD && !info.ServerSideExport)
                    {
                        DiscWriterManagerService.UnLockDevice(info.Destination);
                    }
                    return;
                }
                else
                {
                    View.SetViewVisibility(false);
                }

                SetReviewExportOptions(info);

                del = () =>
                {
                    View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Checking video availability"));
                };
                ReviewHelper.Instance.UISyncContextControl.Invoke(del);
                FillExportInvestigationInfo(info);

                // Only the root item records its temporary folder, so child items leave it
                // unchanged.
                if (isMainExport)
                {
                    RootTempFolder = info.TempDestination;
                }

                // All four lists exist and are empty, so FillExportInvestigationInfo started no
                // download, and the item moves straight to Inner. If downloads are pending, the
                // main item sets m_isOnMainInvExport and waits for ExportFileCompleted to call
                // Inner(true). A child item simply returns here, and OnExportFileCompleted later
                // continues it with Inner(false).
                if (info.FileInfo != null && info.FileInfo.Count == 0 &&
                     info.ImageInfo != null && info.ImageInfo.Count == 0 &&
                     info.ReceiptInfo != null && info.ReceiptInfo.Count == 0 &&
                     info.FaceFinderInfo != null && info.FaceFinderInfo.Count == 0)
                {
                    m_IsExportInvStarted = true;
                    Inner(isMainExport);
                }
                else if (isMainExport)
                {
                    m_IsExportInvStarted = true;
                    m_isOnMainInvExport = true;
                    return;
                }
            }
            catch (ClientSDKException ex)
            {
                // The SDK error code and message are passed to the localizer to build the text the
                // view shows.
                ExportManagerService.EndExportingInvestigation();
                ClearExportedData();
                View.UpdateUIOnExportFailed(ReviewLocalizationManager.Instance.LocalizeCode(ex.HResult, ex.Message));
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                if (info.IsCDorDVD && !info.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(info.Destination);
                }
            }
            catch (Exception e)
            {
                ExportManagerService.EndExportingInvestigation();
                ClearExportedData();
                View.UpdateUIOnExportFailed(e.Message);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                if (info.IsCDorDVD && !info.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(info.Destination);
                }
            }
        }
        /// <summary>
        /// Check validity of device or folder and file name
        /// </summary>
        /// <param name="info"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        private bool CheckIfValid(ExportInvestigationInfo info, out string errorMessage)
        {
            // Outside the burn phase, the drive or folder is checked first, and a failure shows
            // the user a Retry/Cancel box. Retry runs the drive or folder check once more and
            // returns its result. Cancel re-enables the close button and fails. When the drive
            // check passes, or during the burn phase, CheckValidity decides. errorMessage carries
            // the reason of the last failed check.
            errorMessage = string.Empty;

            if (!ExportManagerService.IsInBurnPhase())
            {
                bool bRes = CheckPreparedForExportByInfo(out errorMessage, info);
                if (!bRes)
                {
                    View.SetViewVisibility(true);
                    DialogResult result = DialogResult.Yes;
                    result = ExtendedMessageBox.ShowMessage(string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString(errorMessage), ReviewLocalizationManager.Instance.LocalizeString("Click Retry when ready or cancel the export")), MessageBoxButtons.RetryCancel, MessageBoxIcon.Information);
                    if (result == DialogResult.Retry)
                    {
                        return CheckPreparedForExportByInfo(out errorMessage, info);
                    }
                    else
                    {
                        View.SetEnabledCloseCancelButton(true);
                        return false;
                    }
                }
                else
                {
                    return CheckValidity(out errorMessage, info);
                }                
            }
            else
            {
                return CheckValidity(out errorMessage, info);
            }
        }

        private bool CheckServerSideExport(out string errorMessage)
        {
            // A server-side disc export needs the server to accept a new export. Once it has, the
            // result is cached in m_ServerValidityValidated, and later calls succeed without
            // asking.
            errorMessage = string.Empty;
            if (m_ServerValidityValidated)
            {
                return true;
            }

            if (!ExportManagerService.CanStartServerExport())
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Device not ready");
                return false;
            }
            m_ServerValidityValidated = true;
            return true;
        }
        

        private bool CheckPreparedForExportByInfo(out string errorMessage, ExportInvestigationInfo info)
        {
            // For a local disc, both the burn capability and the inserted media are checked; when
            // both fail, the media message overwrites the capability message. The drive shown is
            // the first two characters of the destination, so "E:\" gives "E:".
            // CloseDialogWithNoQuestions is set to the disc result. For a folder export it is set
            // only when access is denied, and otherwise keeps its earlier value.
            errorMessage = string.Empty;
            bool isValid = true;

            if (info.IsCDorDVD)
            {
                if (info.ServerSideExport)
                {
                    return CheckServerSideExport(out errorMessage);
                }

                if (!DiscWriterManagerService.CheckValidityOfDevice(info.Destination))
                {
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Device") + " " + info.Destination.Substring(0, 2) + " " + ReviewLocalizationManager.Instance.LocalizeString("doesn't support burning");
                    isValid = false;
                }
                if (!DiscWriterManagerService.CheckReadinessOfDevice(info.Destination))
                {
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Please insert a new writable media into device") + " " + CurrentExportInvestigation.Destination.Substring(0, 2);
                    isValid = false;
                }
                CloseDialogWithNoQuestions = !isValid; // will be set only if local export
            }
            else if (!ExportHelper.HasAccessToDirectory(info.Destination))
            {
                CloseDialogWithNoQuestions = true; // will be set only if local export

                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("You don't have permission to export to") + " " + CurrentExportInvestigation.Destination;
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// Do export validation before we start create export investigation info
        /// </summary>
        public void ValidateMainExportInvestigation(ExportInvestigationInfo info)
        {
            // Pre-export validation whose answer arrives as an ExportViewValidationCompleted
            // event. An empty string means the export may go ahead; any other text is the reason
            // it may not. The check itself runs on a thread-pool thread, and only scheduling
            // errors are logged here.
            try
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ValidateMainExportInvestigation");
                InitInfo();

                GenericEventHandler<ExportInvestigationInfo> asyncDel = ValidateMainExportInvestigationAsync;
                asyncDel.BeginInvoke(info, ValidateMainExportInvestigationCompletedAsync, asyncDel);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
        }
        private void ValidateMainExportInvestigationCompletedAsync(IAsyncResult res)
        {
            // Pairs with the BeginInvoke in ValidateMainExportInvestigation. EndInvoke completes
            // the call and rethrows, on this callback thread, any exception that escaped the
            // worker.
            GenericEventHandler<ExportInvestigationInfo> del = res.AsyncState as GenericEventHandler<ExportInvestigationInfo>;
            del.EndInvoke(res);
        }

        private void ValidateMainExportInvestigationAsync(ExportInvestigationInfo info)
        {
            try
            {
                // Recomputes the disc and server-side flags from the current view, registers the
                // info with the export queue service and normalizes the destination. Outside the
                // burn phase, it runs the name, file and folder checks. For a disc it then either
                // asks the server whether it can start, or checks the local drive's burn
                // capability and media. Export privileges are checked in every case. Every
                // outcome, including an exception, ends in an ExportViewValidationCompleted event.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ValidateMainExportInvestigationAsync");
                string str1 = string.Format("info = null ? {0} ", info == null);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ValidateMainExportInvestigationAsync " + str1);
                CurrentExportInvestigation = info;
                info.IsCDorDVD = IsCDorDVDDrive();
                info.ServerSideExport = IsServerSide();
                ExportQueueManagerService.UpdateExportInvestigationInfo(View, info);
                ClearExportedData();
                m_CamerasWithNoClips.Clear();
                if (!info.Destination.EndsWith(@"\"))
                {
                    info.Destination += @"\";
                }

                IExportQueueService expQueueServ = WorkItem.RootWorkItem.Services.Get<IExportQueueService>();
                string errorMessage = string.Empty;
                if (!expQueueServ.IsInBurnPhase())
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "ValidateMainExportInvestigationAsync serv.IsInBurnPhase() = false ");
                    bool isValid = CheckValidity(out errorMessage, info);
                    if (isValid && info.IsCDorDVD)
                    {
                        if (info.ServerSideExport)
                        {
                            IExtendedExportManagerService expmngr = WorkItem.RootWorkItem.Services.Get<IExportManagerService>() as IExtendedExportManagerService;
                            if (expmngr != null)
                            {
                                isValid = expmngr.CanStartServerExport();
                            }
                        }
                        else
                        {
                            if (info == null)
                            {
                                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Warning, "ValidateMainExportInvestigationAsync info = null");
                            }
                            else if (string.IsNullOrEmpty(info.Destination))
                            {
                                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Warning, "ValidateMainExportInvestigationAsync info.Destination = null");
                            }
                            bool validity = DiscWriterManagerService.CheckValidityOfDevice(info.Destination);
                            if (!validity)
                            {
                                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Device") + " " + info.Destination.Substring(0, 2) + " " + ReviewLocalizationManager.Instance.LocalizeString("doesn't support burning");
                                isValid = false;
                            }
                            bool readiness = DiscWriterManagerService.CheckReadinessOfDevice(info.Destination);
                            if (!readiness)
                            {
                                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Please insert a new writable media into device") + " " + info.Destination.Substring(0, 2);
                                isValid = false;
                            }
                        }
                    }
                    // On failure both investigation lists are emptied, so no item queued by an
                    // earlier fill is exported after a failed validation.
                    if (!isValid)
                    {
                        ClearExportedData();
                        m_InvJobsCopy.Clear();
                        m_InvJobs.Clear();
                        WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(errorMessage), WorkItem, PublicationScope.Global);
                        return;
                    }


                }
                // Runs during the burn phase as well, when the checks above are skipped.
                if (!HasExportPrivilege(info.Investigation.SiteID))
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "ValidateExport HasExportPrivilege, access denied");
                    WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(ReviewLocalizationManager.Instance.LocalizeCode(-2081946780, "Access denied")), WorkItem, PublicationScope.Global);
                    return;
                }
                WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(string.Empty), WorkItem, PublicationScope.Global);

            }
            catch (Exception e)
            {
                ClearExportedData();
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                WorkItem.EventTopics["ExportViewValidationCompleted"].Fire(View, new EventArgs<string>(ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable")), WorkItem, PublicationScope.Global);
            }
        }

        private bool HasExportPrivilege(string siteID)
        {
            // Export requires view permission on both video export and recorded video for the
            // site. Any exception from the authorization service counts as no privilege, and the
            // caller then reports access denied.
            bool hasPrivilege = false;

            try
            {
                bool privilegeExport = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.ExportVideo, ReviewPermissions.View);
                bool privilegeVideo = AuthorizationManagerService.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.RecordedVideo, ReviewPermissions.View);

                hasPrivilege = privilegeExport && privilegeVideo;
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }

            return hasPrivilege;
        }

        /// <summary>
        /// Cancellation of the attachment downloads. It clears the clip queue, resets the dialog so
        /// the user can change settings or close, and unlocks a local disc drive. The investigation
        /// queues are left as they are.
        /// </summary>
        [EventSubscription("ExportFileCanceled", ThreadOption.UserInterface)]
        public void OnExportFileCanceled(object sender, EventArgs eArgs)
        {
            ClearExportedData();
            View.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Export cancelled"));
            View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            View.SetEnabledCloseCancelButton(true);
            View.EnableControls(true);
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Export files was cancelled");
            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
            {
                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
            }
        }
        /// <summary>
        /// Failure of the attachment downloads, reported with a fixed localized message instead of
        /// the service's details.
        /// </summary>
        [EventSubscription("ExportFileFailed", ThreadOption.UserInterface)]
        public void OnExportFileFailed(object sender, EventArgs eArgs)
        {
            ClearExportedData();
            string message = ReviewLocalizationManager.Instance.LocalizeString("Failed to export files");
            View.UpdateUIOnExportFailed(message);
            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
            {
                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
            }
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, message);
        }

        /// <summary>
        /// End of the attachment downloads for the current item. The flag marks the main item,
        /// which must reach Inner(true) so that its first clip goes through
        /// ExportManagerService.Export. The flag is cleared first, so any later completion is
        /// handled as a child item.
        /// </summary>
        [EventSubscription("ExportFileCompleted", ThreadOption.UserInterface)]
        public void OnExportFileCompleted(object sender, EventArgs eArgs)
        {
            if (m_isOnMainInvExport)
            {
                m_isOnMainInvExport = false;
                Inner(true);
            }else
            Inner(false);
        }


        private void Inner(bool mainExport)
        {
            try
            {

                // Turns the collected data of the current item into clip export tasks. Receipt and
                // face-crop attachments are read only here, after their downloads have finished,
                // and they can add clips to CameraInfo and names to the missing-clip list. If the
                // user declines to continue without the missing clips, the service's investigation
                // export ends and ExportFailed is fired with a null message.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - OnExportFileCompleted");

                ExtractReceiptData();
                ExtractFaceFinderData();

                if (CheckForMissingClips() == DialogResult.No)
                {
                    View.EnableControls(true);
                    View.SetEnabledCloseCancelButton(true);
                    ExportManagerService.EndExportingInvestigation();
                    WorkItem.EventTopics["ExportFailed"].Fire(View, new EventArgs<string>((string)null), WorkItem, PublicationScope.Global);
                    return;
                }

                // With no clips, a new ReviewVideoExportTask carrying only the item's paths and
                // options is used to copy the autorun and codec files. The item is then completed
                // straight away.
                if (CurrentExportInvestigation.CameraInfo.Count == 0)
                {
                    IReviewVideoExportTask exportJob = new ReviewVideoExportTask();
                    exportJob.Destination = CurrentExportInvestigation.Destination;
                    exportJob.IsCDorDVD = CurrentExportInvestigation.IsCDorDVD;
                    exportJob.TempDestination = CurrentExportInvestigation.TempDestination;
                    exportJob.Options = CurrentExportInvestigation.ReviewExportOptions;
                    ExportHelper.CopyAutoRunFiles(exportJob);
                    ExportHelper.CopyCodecFiles(exportJob);
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - OnExportFileCompleted, CameraInfo.Count = 0");
                    ExportComplete(false);
                    return;
                }
                else if (CurrentExportInvestigation.CameraInfo.Count > 0)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - OnExportFileCompleted, CameraInfo.Count = " + CurrentExportInvestigation.CameraInfo.Count.ToString());
                    m_ExportJobs = new SynchronizedQueue<IReviewVideoExportTask>();
                    IReviewVideoExportTask job;
                    // One task per available clip. Each title is made a valid .avi file name, and
                    // each task is flagged as part of an investigation. The queue is rebuilt for
                    // each item, so Export and the status handler see only this item's clips.
                    foreach (CameraInfo cam in CurrentExportInvestigation.CameraInfo)
                    {
                        cam.VideoTitle = VerifyValidName(cam.VideoTitle);
                        job = ExportManagerService.CreateExportTask(cam.Camera, cam.StartTime, cam.EndTime, cam.VideoTitle,
                        CurrentExportInvestigation.Destination, CurrentExportInvestigation.IsCDorDVD, CurrentExportInvestigation.TempDestination,
                        CurrentExportInvestigation.ReviewExportOptions, CurrentExportInvestigation.ServerSideExport,
                        cam.DigitalPtzPosition, cam.DigitalPresetName);
                        job.IsInvestigation = true;
                        m_ExportJobs.Enqueue(job);
                    }
                    Export(mainExport);
                }
            }
            catch (Exception e)
            {
                ClearExportedData();
                View.UpdateUIOnExportFailed(e.Message);
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }

        }

        private void SetExportTaskExportOption(IReviewVideoExportTask job)
        {
            // Called right after a task is dequeued, so m_ExportJobs.Count == 0 below means this
            // task is the item's last clip. Codec and autorun files are therefore requested only
            // with that task, once per investigation item.
            if ((CurrentExportInvestigation.ReviewExportOptions & ReviewExportOptions.ExportMetaData) == ReviewExportOptions.ExportMetaData)
            {
                job.Options |= ReviewExportOptions.ExportMetaData;
            }
            if ((CurrentExportInvestigation.ReviewExportOptions & ReviewExportOptions.ExportMetaDataSeparateFile) == ReviewExportOptions.ExportMetaDataSeparateFile)
            {
                job.Options = ReviewExportOptions.ExportMetaDataSeparateFile;
            }
            if (m_ExportJobs.Count == 0)
            {
                if ((CurrentExportInvestigation.ReviewExportOptions & ReviewExportOptions.ExportCodec) == ReviewExportOptions.ExportCodec)
                {
                    job.Options |= ReviewExportOptions.ExportCodec;
                }
                if ((CurrentExportInvestigation.ReviewExportOptions & ReviewExportOptions.ExportAutoRun) == ReviewExportOptions.ExportAutoRun)
                {
                    job.Options |= ReviewExportOptions.ExportAutoRun;
                }
            }
        }

        private string VerifyValidName(string value)
        {
            // Makes a clip title usable as a file name. Invalid characters become spaces, the text
            // is cut to 120 characters, and trailing dots are removed. ".avi" is then added unless
            // the title already ends in ".avi" or ".AVI". For example, "Door: 1." gives "Door
            // 1.avi" where ':' is invalid. The result can be 124 characters long.
            char[] invalids = Path.GetInvalidFileNameChars();
            foreach (char ch in invalids)
            {
                value = value.Replace(ch, ' ');
            }

            if (value.Length > 120)
            {
                value = value.Substring(0, 120);
            }

            while (value.EndsWith("."))
            {
                value = value.Substring(0, value.Length - 1);
            }

            if (!value.EndsWith(".avi") && !value.EndsWith(".AVI"))
            {
                value = value + @".avi";
            }
            return value;
        }

        private void ExtractReceiptData()
        {
            // Receipt attachments have been downloaded before this runs. The POS service is
            // optional; without it, receipts add no clips. For each receipt file, a receipt object
            // is built from the file's metadata and stored on its attachment.
            IPOSManagerService posManager = WorkItem.RootWorkItem.Services.Get<IPOSManagerService>();

            if (posManager == null)
                return;

            foreach (ReceiptInformation receipt in CurrentExportInvestigation.ReceiptInfo)
            {
                string siteId = CurrentExportInvestigation.Investigation.SiteID;
                string rcptPath = receipt.Path + receipt.Name;
                IReviewReceipt rcpt = posManager.CreateReceoptFromFileMetadata(siteId, rcptPath);
                receipt.FileAttachment.receipt = rcpt;
                if (rcpt != null)
                {
                    // The downloaded file is overwritten with the receipt's display text, one line
                    // per entry. Each video linked to the receipt then becomes a clip whose title
                    // puts the receipt name in front of the media file name, or a missing-clip
                    // entry when no video is recorded.
                    File.WriteAllLines(rcptPath, rcpt.DisplayText.ToArray());
                    foreach (IReviewReceiptVideoAttachment video in rcpt.Cameras)
                    {
                        int index = Convert.ToInt32(video.Camera.ResourceID);
                        string title = ExportHelper.GetMediaFileName(video.Camera, video.Start, video.End, null);
                        string normaliziedTitle = VerifyValidName(receipt.Name + title);
                        CameraInfo cameraInfo = new CameraInfo(video.Camera, normaliziedTitle, video.Start, video.End, video.Camera.ResourceID);
                        bool clipAvailable = ContentService.IsClipAvailable(video.Camera, video.Start, video.End);
                        if (clipAvailable)
                        {
                            CurrentExportInvestigation.CameraInfo.Add(cameraInfo);
                        }
                        else if (video != null && video.Name != null)
                        {
                            m_CamerasWithNoClips.Add(video.Name);
                        }
                    }
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "IReviewReceipt object is null. class: 'ExportInvestigationViewPresenter.cs', function: 'ExtractReceiptData'");
                }
            }
        }

        private void ExtractFaceFinderData()
        {
            // Face-crop attachments carry their own video links. Each link becomes a clip named
            // from the camera and time range, added only when the video is recorded; otherwise its
            // name goes to the missing-clip list.
            string siteId = CurrentExportInvestigation.Investigation.SiteID;

            foreach (FaceFinderInformation face in CurrentExportInvestigation.FaceFinderInfo)
            {
                foreach (IReviewFaceCropVideoAttachment video in face.FileAttachment.VideoAttachments)
                {
                    int index = Convert.ToInt32(video.Camera.ResourceID);
                    string title = ExportHelper.GetMediaFileName(video.Camera, video.Start, video.End, null);
                    title = VerifyValidName(title);
                    CameraInfo cameraInfo = new CameraInfo(video.Camera, title, video.Start, video.End, video.Camera.ResourceID);
                    bool clipAvailable = ContentService.IsClipAvailable(video.Camera, video.Start, video.End);
                    if (clipAvailable)
                    {
                        CurrentExportInvestigation.CameraInfo.Add(cameraInfo);
                    }
                    else if (video.Name != null)
                    {
                        m_CamerasWithNoClips.Add(video.Name);
                    }

                }
            }
        }

        private void StartMainExportInvestigationCompletedAsync(IAsyncResult res)
        {
            // Runs on the thread-pool callback thread. ExportViewStartMainExportCompleted is fired
            // in the finally block, so listeners hear that the background step ended whether it
            // succeeded, reported a failure, or threw on EndInvoke.
            try
            {
                GenericEventHandler<ExportInvestigationInfo, bool> del = res.AsyncState as GenericEventHandler<ExportInvestigationInfo, bool>;
                del.EndInvoke(res);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
            finally
            {
                WorkItem.EventTopics["ExportViewStartMainExportCompleted"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
        }

        private void SetReviewExportOptions(ExportInvestigationInfo info)
        {
            // Rebuilds the options from the view only, replacing whatever was stored before.
            // Standard AVI excludes codec and autorun files. With standard AVI, codecs and site
            // name all selected, the result is ExportStandardAvi | ExportSiteNameEvidence.
            ReviewExportOptions options = ReviewExportOptions.None;

            if (View.ExportStandardAvi)
            {
                options |= ReviewExportOptions.ExportStandardAvi;
            }
            else
            {
                if (View.ExportCodecsSelected)
                {
                    options |= ReviewExportOptions.ExportCodec;
                }
                if (View.ExportAutoRunSelected)
                {
                    options |= ReviewExportOptions.ExportAutoRun;
                }
            }

            if (View.ExportIncludeSiteNameSelected)
            {
                options |= ReviewExportOptions.ExportSiteNameEvidence;
            }

            if (View.ExportReview)
            {
                options |= ReviewExportOptions.ExportReviewMSI;
            }

            info.ReviewExportOptions = options;
        }

        private DialogResult CheckForMissingClips()
        {
            // Joins the names with ", " and drops the final separator, so ["A", "B"] gives "A, B".
            // The list goes to the log, while the user sees only a general question. The view is
            // made visible first, since it is hidden during the export. With no names, the answer
            // is Yes without a prompt.
            if (m_CamerasWithNoClips != null && m_CamerasWithNoClips.Count > 0)
            {
                string cameraNames = string.Empty;
                foreach (string cameraName in m_CamerasWithNoClips)
                {
                    cameraNames = cameraNames + cameraName + ", ";
                }
                if (cameraNames != null)
                    cameraNames = cameraNames.Substring(0, cameraNames.Length - 2);
                string msg = string.Format("{0}\n{1}", ReviewLocalizationManager.Instance.LocalizeString("The following clips are missing and will not be exported:"), cameraNames);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Warning, msg);
                View.SetViewVisibility(true);
                return ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Some of the video clips are missing. Do you want to continue?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            return DialogResult.Yes;
        }

        // Starts the next queued export task; the next one is started when the current task completes
        private void Export(bool isMainExport)
        {
            // An empty queue does nothing. With the pending queue enabled, only the main item's
            // first clip goes through ExportManagerService.Export, and every other clip goes
            // through ExportInvestigationVideoAttachment. This is because OnExportStatusChanged
            // starts later clips with Export(false), and child items reach Inner with false. With
            // the queue disabled, every clip uses Export.
            try
            {
                if (m_ExportJobs.Count > 0)
                {

                    m_CurrentExportTask = m_ExportJobs.Dequeue();
                    SetExportTaskExportOption(m_CurrentExportTask);
                    if (ExportPandingQueueEnabled)
                    {
                        if (isMainExport)
                        {
                            ExportManagerService.Export(m_CurrentExportTask);
                        }
                        else
                        {
                            ExportManagerService.ExportInvestigationVideoAttachment(m_CurrentExportTask);
                        }
                    }
                    else
                    {
                        ExportManagerService.Export(m_CurrentExportTask);
                    }
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                ClearExportedData();
                View.UpdateUIOnExportFailed(e.Message);
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }
            }
        }
        /// <summary>
        /// Export status changed event handler.
        /// </summary>
        /// <param name="sender">The class that fired the event</param>
        /// <param name="eArgs">The event arguments object</param>
        [EventSubscription("ExportTaskStatusChanged", ThreadOption.UserInterface)]
        public void OnExportStatusChanged(object sender, EventArgs<IReviewExportTaskChangedEventArgs> eArgs)
        {
            // Status of the current clip task; events for other tasks are ignored. Working updates
            // the progress text with the clip's position. Cancelled resets the dialog, and Failed
            // shows the error with its inner message. Completed starts the next clip or, after the
            // last one, moves through ExportComplete to the next investigation or the final
            // metadata step. Any exception reports to the view and unlocks a local disc drive.
            try
            {
                IReviewExportTaskChangedEventArgs args = eArgs.Data;
                IReviewExportTaskFailedEventArgs faildeArgs = null;
                if (args.Task == m_CurrentExportTask)
                {
                    switch (args.TaskStatus)
                    {
                        case ReviewTaskStatus.Working:
                            // The current task has already been dequeued. With 5 clips and 4 still
                            // queued the text is " (1/5)"; with 3 queued it is " (2/5)".
                            string number = string.Format(" ({0}/{1})", (CurrentExportInvestigation.CameraInfo.Count - m_ExportJobs.Count), CurrentExportInvestigation.CameraInfo.Count);
                            if (ExportPandingQueueEnabled)
                            {
                                // With the pending queue on, every Working event tells the service
                                // that an investigation export is under way.
                                ExportManagerService.StartExportingInvestigation();
                            }
                            switch (args.ExportStatus)
                            {
                                case ReviewExportTaskState.Merging:
                                    View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Merging video files") + ": " + number);
                                    break;
                                case ReviewExportTaskState.Processing_Export_Files:
                                    View.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Transfering video files") + ": " + number);
                                    break;
                                case ReviewExportTaskState.Processing_Export_Package:
                                    View.SetProgressStatus(args.PercentDone, ReviewLocalizationManager.Instance.LocalizeString("Transfering video files") + ": " + number);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case ReviewTaskStatus.Cancelled:
                            ClearExportedData();
                            View.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Export cancelled"));
                            View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                            View.EnableControls(true);
                            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                            {
                                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                            }

                            break;
                        case ReviewTaskStatus.Failed:
                            faildeArgs = args as IReviewExportTaskFailedEventArgs;
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, faildeArgs.Error.ToString());
                            ClearExportedData();

                            // When the error has an inner exception, both messages are shown,
                            // separated by a line break.
                            String errMessage = (faildeArgs.Error.InnerException == null) ? faildeArgs.Error.Message : faildeArgs.Error.Message + "\r\n" + faildeArgs.Error.InnerException.Message;
                            View.UpdateUIOnExportFailed(errMessage);
                            if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                            {
                                DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                            }
                            ExportManagerService.EndExportingInvestigation();
                            break;
                        case ReviewTaskStatus.Completed:
                            // m_ExportJobs holds the clips not yet started, so zero here means the
                            // completed task was the item's last.
                            if (m_ExportJobs.Count > 0)
                            {
                                Export(false);
                            }
                            else
                            {
                                ExportComplete(false);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (ClientSDKException clientEx)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, clientEx.ToString());
                ClearExportedData();
                View.UpdateUIOnExportFailed(ReviewLocalizationManager.Instance.LocalizeCode(clientEx.HResult, clientEx.Message));
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                ClearExportedData();
                View.UpdateUIOnExportFailed(e.Message);
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }
            }
        }

        /// <summary>
        /// Shows the conversion error message carried by the sender
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("ConvertExceptionOccured", ThreadOption.UserInterface)]
        public void OnConvertExceptionOccured(object sender, EventArgs args)
        {
            try
            {
                // The message shown is the sender's text; nothing is read from args.
                ExtendedMessageBox.ShowMessage(sender.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.Message);
            }
        }
        private void FireExportStatusChanged(ReviewExportTaskChangedEventArgs args)
        {
            // Publishes on the same topic that OnExportStatusChanged listens to. That handler acts
            // only if args.Task is the current clip task.
            WorkItem.EventTopics["ExportTaskStatusChanged"].Fire(this, args, WorkItem, PublicationScope.Global);
        }
        private void ExportComplete(bool isMainExport)
        {
            try
            {
                // Forwards to PostExportAsync, which passes the flag on to the next queued
                // investigation.
                PostExportAsync(isMainExport);
            }
            catch (Exception e)
            {
                View.UpdateUIOnExportFailed(e.Message);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
        }
        public void WriteToDisc()
        {
            // Needs PrepareDiscWriteTask to have created the task. If it has not, the view is told
            // the export failed, and the thrown IOException is caught below. The handler below
            // logs again, reports the exception's message and unlocks a local disc drive. Progress
            // and the end of the write arrive through OnDiscWriteStatusChanged.
            try
            {
                if (m_DiscWriteTask == null)
                {
                    View.UpdateUIOnExportFailed(ReviewLocalizationManager.Instance.LocalizeString("Export failed"));
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "failed to create export task");
                    throw new IOException("failed to create export task");
                }
                DiscWriterManagerService.WriteDisc(m_DiscWriteTask);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
                View.UpdateUIOnExportFailed(e.Message);
                if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                {
                    DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                }

            }
        }

        public void PostExportAsyncCompleted()
        {
            // Last step of a run, after the metadata exists. The HTML validation tool is copied to
            // the disc staging root or to the destination folder. A folder export finishes here:
            // progress shows complete, ExportViewFinished fires, and the view closes when
            // auto-close is on. A disc export instead ends the service's investigation export and
            // fires ExportCDReady; the burn is left to the handlers of that event.
            try
            {
                IPOSManagerService posManager = WorkItem.Services.Get<IPOSManagerService>();
                if (posManager != null)
                {
                    posManager.CopyHTMLValidateTool(CurrentExportInvestigation.IsCDorDVD ? m_TopFolderToBurn : View.DestinationFolder);
                }

                if (!CurrentExportInvestigation.IsCDorDVD)
                {
                    //Success message
                    View.SetProgressStatus(100, ReviewLocalizationManager.Instance.LocalizeString("Export complete"));
                    //Call event handlers
                    WorkItem.EventTopics["ExportViewFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);

                    GenericEventHandler del = () =>
                    {
                        View.XPButtonText = ReviewLocalizationManager.Instance.LocalizeString("Close");
                    };
                    ReviewHelper.Instance.UISyncContextControl.Invoke(del);

                    if (View.IsAutoCloseExport)
                    {
                        CloseView();
                    }
                }
                else
                {
                    ExportManagerService.EndExportingInvestigation();
                    WorkItem.EventTopics["ExportCDReady"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
                }
            }
            catch (Exception e)
            {
                m_IsExportInvStarted = false;

                ExportManagerService.EndExportingInvestigation();
                View.UpdateUIOnExportFailed(e.Message);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
        }

        private void PostExportAsync(bool isMainExport)
        {
            // Reached after each investigation's clips. While investigations remain, the next one
            // is dequeued, recorded in m_InvJobsCopy and exported with the same flag. Every caller
            // passes false, so each child is a non-main item. Once the queue is empty, metadata is
            // generated for all recorded items in one call.
            if (m_InvJobs != null && m_InvJobs.Count > 0)
            {
                ExportInvestigationInfo info = m_InvJobs.Dequeue();
                m_InvJobsCopy.Add(info);
                ExportMedia(info, isMainExport);
            }
            // if with already no elemets from the beginning
            else
            {
                #region Export Object Models
                View.SetProgressStatus(100, ReviewLocalizationManager.Instance.LocalizeString("Generating meta data"));
                // after all investigation exported from this point we can generate investigation files in all child investigations and first XML
                ExportManagerService.ExportMetaData(m_InvJobsCopy);
                GenericEventHandler delegateToBind = () =>
                {
                    try
                    {
                        // Checked again on the UI thread, so the final step runs only if no
                        // investigation was queued in the meantime. Invoke blocks this thread
                        // until that step has finished.
                        if (m_InvJobs.Count == 0)
                        {
                            PostExportAsyncCompleted();
                        }
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                    }

                };
                ReviewHelper.Instance.UISyncContextControl.Invoke(delegateToBind);
                #endregion
            }
        }

        private void ClearExportedData()
        {
            // Drops only the clip task state. Callers that need the investigation queues cleared
            // do that separately.
            m_CurrentExportTask = null;
            m_ExportJobs = null;
        }

        public void BrowseClicked()
        {
            // The chosen folder is kept only when the dialog ends with OK.
            FolderBrowserDialog browser = new FolderBrowserDialog();
            browser.ShowNewFolderButton = true;
            browser.Description = ReviewLocalizationManager.Instance.LocalizeString("Export Directory");
            if (browser.ShowDialog() == DialogResult.OK)
            {
                View.DestinationFolder = browser.SelectedPath;
            }
        }

        public DialogResult CancelExport()
        {
            // Decides whether the dialog may close. It returns Yes without asking when
            // CloseDialogWithNoQuestions is set, when no clip task is current, or when the button
            // does not read the localized "Cancel". Otherwise the user confirms, with a second
            // warning while a disc write task exists, and No from either prompt is returned with
            // nothing cancelled. On Yes, a server-side export is cancelled through the extended
            // service only. A local export unlocks a disc drive, cancels the clip export, and
            // cancels the disc write, announcing it on DiscWriteTaskCanceled.
            DialogResult result = DialogResult.Yes;
            if (CloseDialogWithNoQuestions)
            {
                return DialogResult.Yes;
            }
            if (m_CurrentExportTask != null && View.XPButtonCloseCancel.Text == ReviewLocalizationManager.Instance.LocalizeString("Cancel"))
            {
                result = ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Export is in progress.  Are you sure you want to cancel it?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (m_DiscWriteTask != null)
                    {
                        if (ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cancelling export during burning to disc can corrupt the media. Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            return DialogResult.No;
                        }
                    }
                    View.IsCancelling = true;
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - CancelExport");
                    // The route is chosen from the view's original request, not from the current
                    // item's flags.
                    if (View.ExportInvestigationInfoParam.ServerSideExport)
                    {
                        if (m_CurrentExportTask != null)
                        {
                            ((IExtendedExportManagerService)ExportManagerService).CancelExport(View);
                        }
                    }
                    else
                    {
                        if (CurrentExportInvestigation.IsCDorDVD && !CurrentExportInvestigation.ServerSideExport)
                        {
                            DiscWriterManagerService.UnLockDevice(CurrentExportInvestigation.Destination);
                        }
                        if (m_CurrentExportTask != null)
                        {
                            ExportManagerService.CancelExport(View);
                        }

                        if (m_DiscWriteTask != null)
                        {
                            DiscWriterManagerService.CancelWriteDisc(m_DiscWriteTask);
                            WorkItem.EventTopics["DiscWriteTaskCanceled"].Fire(this, new EventArgs<IDiscWriterTask>(m_DiscWriteTask), WorkItem, PublicationScope.Global);
                        }
                    }
                }
            }
            return result;
        }

        public void CloseInvestigationView()
        {
            // Closing stops when CancelExport returns No. Otherwise ExportViewFinished fires, the
            // last export directory and the auto-close choice are saved to settings, and the view
            // closes.
            DialogResult result = CancelExport();
            if (result == DialogResult.No)
            {
                return;
            }
            //Call event handlers
            WorkItem.EventTopics["ExportViewFinished"].Fire(View, EventArgs.Empty, WorkItem, PublicationScope.Global);
            //Save the disk path
            ReviewHelper.Instance.Settings.SetString("LastExportDirectory", View.LastExportDirectory);
            ReviewHelper.Instance.Settings.SetBoolean("AutoCloseExport", View.IsAutoCloseExport);
            CloseView();
        }

        public void CloseView()
        {
            // Every close ends the service's investigation export. It also resets the save guard,
            // so the next export can start after a save.
            m_IsExportInvStarted = false;
            ExportManagerService.EndExportingInvestigation();
            base.CloseView();
        }
        #endregion

        // sets the lists with files to export to the investigation
        private void FillExportInvestigationInfo(ExportInvestigationInfo info)
        {
            // Collects everything one investigation exports, clearing earlier results first.
            // CameraInfo matters most here, because the video and alarm steps create it only when
            // it is null and otherwise append to it. Video and alarm attachments are handled
            // locally, and alarm files and images are written to disk at once. Children are
            // listed, and file, image, receipt and face-crop data is requested from the service.
            // StartExportingImagesAndFiles is then called, and the end of those downloads is
            // signalled by ExportFileCompleted.
            if (info.Files != null) info.Files.Clear();
            if (info.Images != null) info.Images.Clear();
            if (info.AlarmImages != null) info.AlarmImages.Clear();
            if (info.Receipts != null) info.Receipts.Clear();
            if (info.CameraInfo != null) info.CameraInfo.Clear();

            IEnumerable<IReviewInvestigationVideoAttachment> videoAttachemnts = info.Investigation.VideoAttachments;
            ExportVideoAttachments(videoAttachemnts);

            IEnumerable<IReviewInvestigationAlarmAttachment> alarmAttachemnts = info.Investigation.AlarmAttachments;
            ExportAlarmAttachments(alarmAttachemnts);

            IEnumerable<IReviewInvestigation> childrenInvestigations = info.Investigation.ChildrenInvestigations;
            ExportChildrenInvestigations(childrenInvestigations);

            IEnumerable<IReviewInvestigationFileAttachment> fileAttachemnts = info.Investigation.FileAttachments;
            ExportFileAttachments(fileAttachemnts);

            IEnumerable<IReviewInvestigationImageAttachment> imageAttachemnts = info.Investigation.ImageAttachments;
            ExportImageAttachments(imageAttachemnts);

            IEnumerable<IReviewInvestigationReceiptAttachment> receiptAttachemnts = info.Investigation.ReceiptAttachments;
            ExportReceiptAttachments(receiptAttachemnts);

            IEnumerable<IReviewInvestigationFaceCropAttachment> faceAttachemnts = info.Investigation.FaceCropAttachments;
            ExportFaceAttachments(faceAttachemnts);

            ExportManagerService.StartExportingImagesAndFiles();
        }

        private void ExportChildrenInvestigations(IEnumerable<IReviewInvestigation> childrenInvestigations)
        {

            // The list is created only when null. Each child is named "<date> <time> <name>.html"
            // and placed under the item's TempDestination.
            if (CurrentExportInvestigation.ChildrenInvestigations == null)
            {
                CurrentExportInvestigation.ChildrenInvestigations = new SynchronizedList<ExportInvestigationInfo>();
            }
            foreach (IReviewInvestigation child in childrenInvestigations)
            {
                string investigationName = String.Format("{0} {1} {2}.html", m_LocalSiteDate.Replace(",", ""), m_LocalSiteTimeString.Replace(":", "."), child.Name);
                CurrentExportInvestigation.ChildrenInvestigations.Add(new ExportInvestigationInfo(child, investigationName, true, CurrentExportInvestigation.TempDestination + child.Name));
                string ss = string.Format("ExportChildrenInvestigations - Adding childrenInvestigations {0}", investigationName);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, ss);
            }
        }

        private void ExportAlarmAttachments(IEnumerable<IReviewInvestigationAlarmAttachment> alarmAttachemnts)
        {
            // Alarm images get fresh collections for each item. CameraInfo is kept if it exists,
            // so alarm clips join the item's video clips. Every attachment of every alarm is
            // tested against the three kinds separately. A video becomes a clip, or a missing-clip
            // entry under the alarm's name; a file is written as raw bytes to the item's folder;
            // an image is saved to that folder.
            CurrentExportInvestigation.AlarmImagesInfo = new SynchronizedList<ImageInformation>();
            CurrentExportInvestigation.AlarmImages = new SynchronizedDictionary<string, string>();

            if (CurrentExportInvestigation.CameraInfo == null)
            {
                CurrentExportInvestigation.CameraInfo = new SynchronizedList<CameraInfo>();
            }

            string str;
            foreach (IReviewInvestigationAlarmAttachment alarmAtt in alarmAttachemnts)
            {
                foreach (IReviewAttachment attachemnt in alarmAtt.Alarm.Attachments)
                {
                    if (attachemnt is IReviewVideoAttachment)
                    {
                        IReviewVideoAttachment videoAtt = attachemnt as IReviewVideoAttachment;
                        int index = Convert.ToInt32(videoAtt.Camera.ResourceID);

                        string title = ExportHelper.GetMediaFileName(videoAtt.Camera, videoAtt.Start, videoAtt.End, null);
                        CameraInfo camInfo = new CameraInfo(videoAtt.Camera, title, videoAtt.Start, videoAtt.End, videoAtt.Camera.ResourceID);

                        bool clipAvailable = ContentService.IsClipAvailable(videoAtt.Camera, videoAtt.Start, videoAtt.End);
                        if (clipAvailable)
                        {
                            CurrentExportInvestigation.CameraInfo.Add(camInfo);
                            str = string.Format("ExportAlarmAttachments - Adding camera to CurrentExportInvestigation CameraInfo {0}", camInfo.VideoTitle);
                            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, str);
                        }
                        else if (alarmAtt != null && alarmAtt.Name != null)
                        {
                            m_CamerasWithNoClips.Add(alarmAtt.Name);
                        }
                    }
                    if (attachemnt is IReviewAlarmFileAttachment)
                    {
                        IReviewAlarmFileAttachment fileAtt = attachemnt as IReviewAlarmFileAttachment;
                        string fileName = ReplaceInvalidFileNameChars(fileAtt.FileName);
                        string sourceLocation = string.Empty;
                        if (CurrentExportInvestigation.IsCDorDVD)
                        {
                            sourceLocation = CurrentExportInvestigation.TempDestination;
                        }
                        else
                        {
                            sourceLocation = CurrentExportInvestigation.Destination;
                        }
                        // The file goes to the temporary folder for a disc and to the destination
                        // otherwise. It is written under the attachment's file name with invalid
                        // characters replaced.
                        string sourceFile = sourceLocation + @"\" + fileName;

                        byte[] imagestring = fileAtt.File.Content;
                        FileStream fs = new FileStream(sourceFile, FileMode.Create, FileAccess.Write);
                        fs.Write(imagestring, 0, imagestring.Length);
                        fs.Close();
                    }
                    if (attachemnt is IReviewAlarmImageAttachment)
                    {
                        IReviewAlarmImageAttachment imageAtt = attachemnt as IReviewAlarmImageAttachment;
                        string fileName = ReplaceInvalidFileNameChars(imageAtt.Description);
                        string DestinationFile = string.Empty;
                        if (CurrentExportInvestigation.IsCDorDVD)
                        {
                            DestinationFile = CurrentExportInvestigation.TempDestination;
                        }
                        else
                        {
                            DestinationFile = CurrentExportInvestigation.Destination;
                        }
                        string destenationfile = DestinationFile + fileName;
                        var imageFormats = GetImageFormats();
                        bool withExtension = false;

                        // The suffix test is case-insensitive against the list from
                        // GetImageFormats, without a leading dot. "door.png" ends with "PNG" and
                        // is kept, while "door" becomes "door.jpg".
                        foreach (var imageFormat in imageFormats)
                        {
                            if (destenationfile.ToUpper().EndsWith(imageFormat.ToUpper()))
                            {
                                withExtension = true;
                                break;
                            }
                        }

                        if (!withExtension)
                        {
                            destenationfile += ".jpg";
                        }

                        imageAtt.Image.Save(destenationfile);
                        // Keyed by the image's own resource ID, so each image of an alarm keeps its file.
                        CurrentExportInvestigation.AlarmImages.Add(imageAtt.ResourceID, destenationfile);
                        // The image info is built with the alarm attachment's resource ID, not the
                        // image's.
                        CurrentExportInvestigation.AlarmImagesInfo.Add(new ImageInformation(imageAtt, this.DestinationContext, fileName, alarmAtt.ResourceID));
                    }
                }
            }
        }

        private static string ReplaceInvalidFileNameChars(string value)
        {
            // A null or empty value is returned unchanged. Otherwise every character from
            // Path.GetInvalidFileNameChars becomes a space. Unlike VerifyValidName, this limits no
            // length and adds no extension.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            foreach (char ch in Path.GetInvalidFileNameChars())
            {
                value = value.Replace(ch, ' ');
            }
            return value;
        }

        private List<string> GetImageFormats()
        {
            // For the built-in formats, ImageFormat.ToString gives the format name, such as "Jpeg"
            // or "Png". The extra entries cover common extensions that differ from those names.
            return new List<string>
            {
               ImageFormat.Bmp.ToString(),
               ImageFormat.Emf.ToString(),
               ImageFormat.Exif.ToString(),
               ImageFormat.Gif.ToString(),
               ImageFormat.Icon.ToString(),
               ImageFormat.Jpeg.ToString(),
               ImageFormat.MemoryBmp.ToString(),
               ImageFormat.Png.ToString(),
               ImageFormat.Tiff.ToString(),
               ImageFormat.Wmf.ToString(),
               "dib", 
               "jpg", 
               "jpe", 
               "jfif", 
               "tif"   
            };
        }

        private void ExportVideoAttachments(IEnumerable<IReviewInvestigationVideoAttachment> videoAttachemnts)
        {
            // Each clip's file name is built from the start and end converted to local time in the
            // configured time-zone mode, plus the digital preset name. CameraInfo keeps the
            // original start and end for the export itself. A clip is queued only when the content
            // service reports it recorded. Without a content service, every clip counts as
            // unavailable and is listed as missing.
            ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - Starting ExportVideoAttachments");
            if (CurrentExportInvestigation.CameraInfo == null)
            {
                CurrentExportInvestigation.CameraInfo = new SynchronizedList<CameraInfo>();
            }
            foreach (IReviewInvestigationVideoAttachment videoAtt in videoAttachemnts)
            {
                int index = Convert.ToInt32(videoAtt.Camera.ResourceID);

                var startTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(videoAtt.Start, videoAtt.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode);
                var endTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(videoAtt.End, videoAtt.SiteID, ReviewHelper.Instance.DateTimeManager.TimeZoneMode);

                string title = ExportHelper.GetMediaFileName(videoAtt.Camera, startTime, endTime, videoAtt.DigitalPresetName);//ToLocalTime
                CameraInfo camInfo = new CameraInfo(videoAtt.Camera, title, videoAtt.Start, videoAtt.End, videoAtt.Camera.ResourceID, videoAtt.Position);
                bool clipAvailable = false;
                if (ContentService != null)
                {
                    clipAvailable = ContentService.IsClipAvailable(videoAtt.Camera, videoAtt.Start, videoAtt.End);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportInvestigation, ContentService is null. invalid state");
                }
                if (clipAvailable)
                {
                    CurrentExportInvestigation.CameraInfo.Add(camInfo);
                    string str = string.Format("ExportVideoAttachments - Adding camera to CurrentExportInvestigation CameraInfo {0}", camInfo.VideoTitle);
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, str);
                }
                else if (videoAtt != null && videoAtt.Name != null)
                {
                    m_CamerasWithNoClips.Add(videoAtt.Name);
                }
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportVideoAttachments; camera name: " + camInfo.Camera.Name + " clip available: " + clipAvailable.ToString());

            }

        }
        private void ExportImageAttachments(IEnumerable<IReviewInvestigationImageAttachment> imageAttachemnts)
        {
            CurrentExportInvestigation.Images = new SynchronizedDictionary<string, string>();
            CurrentExportInvestigation.ImageInfo = new SynchronizedList<ImageInformation>();
            foreach (IReviewInvestigationImageAttachment imageAtt in imageAttachemnts)
            {
                // Each image gets a unique name built from several parts: the site long date
                // without commas, the long time without colons, the first seven characters of a
                // new GUID, a space and the attachment name. The stored file's extension is added
                // unless the name already ends with it. For example, 10:15:30 with a GUID starting
                // "3f2a9c1" gives "<date>101530" + "3f2a9c1 Photo.png" for the name "Photo" and
                // the file "p.png".
                string imageName = ReviewHelper.Instance.DateTimeManager.ToLongDateString(GetSiteTime(imageAtt.SiteID)).Replace(",", "")
                    + ReviewHelper.Instance.DateTimeManager.ToLongTimeString(GetSiteTime(imageAtt.SiteID)).Replace(":", "")
                    + Guid.NewGuid().ToString().Substring(0, 7)
                    + " " + imageAtt.Name;
                if (!imageName.EndsWith(getFileExt(imageAtt.FileName)))
                    imageName += getFileExt(imageAtt.FileName);
                CurrentExportInvestigation.Images.Add(imageAtt.ResourceID, imageName);
                CurrentExportInvestigation.ImageInfo.Add(new ImageInformation(imageAtt, this.DestinationContext, imageName, imageAtt.ResourceID));
                string str = string.Format("ExportImageAttachments - Adding Image to CurrentExportInvestigation {0}", imageName);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, str);
            }


            // Downloads are requested only when there is at least one image.
            if (CurrentExportInvestigation.ImageInfo.Count > 0)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportImageAttachments");
                View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Exporting images"));
                ExportManagerService.GetInvestigationImageAttachmentData(CurrentExportInvestigation.ImageInfo);
            }

        }

        private String getFileExt(String name)
        {
            // Returns the text after the last dot, with the dot in front: "a.b.jpg" gives ".jpg".
            // A name without a dot gives the whole name, so "readme" gives ".readme". A null name
            // throws inside the try, and the method returns an empty string after logging.
            String fileExt = String.Empty;
            try
            {
                string[] file = name.Split('.');
                fileExt = "." + file[file.Length - 1];
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, e.ToString());
            }
            return fileExt;
        }
        public byte[] ImageToByteArray(System.Drawing.Image imageIn)
        {
            // Encodes the image as JPEG whatever its original format, and returns the bytes.
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }

        private void ExportFileAttachments(IEnumerable<IReviewInvestigationFileAttachment> fileAttachemnts)
        {
            // All names are checked before the file collections are replaced. A long name throws
            // to the catch in StartMainExportInvestigationAsync, which ends the export and shows
            // the message. The limit applies to the attachment file name plus the destination
            // path: a 200-character destination and a 45-character name give 245, which is over
            // 240.
            foreach (IReviewInvestigationFileAttachment fileAtt in fileAttachemnts)
            {
                if ((fileAtt.FileName.Length + DestinationContext.Length) > 240)
                {
                    var str = ReviewLocalizationManager.Instance.LocalizeString("File name is too long");
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, str);
                    throw new Exception(str);
                }
            }

            CurrentExportInvestigation.Files = new SynchronizedDictionary<string, string>();
            CurrentExportInvestigation.FileInfo = new SynchronizedList<FileInformation>();

            // Names are built the same way as in ExportImageAttachments, and each resource ID maps
            // to its export name. Downloads are requested only when there is at least one file.
            foreach (IReviewInvestigationFileAttachment fileAtt in fileAttachemnts)
            {
                string fileName = ReviewHelper.Instance.DateTimeManager.ToLongDateString(GetSiteTime(fileAtt.SiteID)).Replace(",", "")
                    + ReviewHelper.Instance.DateTimeManager.ToLongTimeString(GetSiteTime(fileAtt.SiteID)).Replace(":", "")
                    + Guid.NewGuid().ToString().Substring(0, 7)
                    + " " + fileAtt.Name;
                if (!fileName.EndsWith(getFileExt(fileAtt.FileName)))
                    fileName += getFileExt(fileAtt.FileName);
                CurrentExportInvestigation.Files.Add(fileAtt.ResourceID, fileName);
                CurrentExportInvestigation.FileInfo.Add(new FileInformation(fileAtt, this.DestinationContext, fileName, fileAtt.ResourceID));
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportFileAttachments; file name: " + fileName);
            }
            if (CurrentExportInvestigation.FileInfo.Count > 0)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportFileAttachments");
                View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Exporting Files"));
                ExportManagerService.GetInvestigationFileAttachmentData(CurrentExportInvestigation.FileInfo);
            }

        }

        private void ExportFaceAttachments(IEnumerable<IReviewInvestigationFaceCropAttachment> faceAttachemnts)
        {
            CurrentExportInvestigation.Faces = new SynchronizedDictionary<string, string>();
            CurrentExportInvestigation.FaceFinderInfo = new SynchronizedList<FaceFinderInformation>();

            foreach (IReviewInvestigationFaceCropAttachment faceAtt in faceAttachemnts)
            {
                // Unlike the file and receipt steps, the length check runs inside the loop. Face
                // crops before a long name have therefore already been added when the exception is
                // thrown. Slashes in the name become dots before it is used in a file name.
                if ((faceAtt.FileName.Length + DestinationContext.Length) > 240)
                {
                    var str = ReviewLocalizationManager.Instance.LocalizeString("File name is too long");
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, str);
                    throw new Exception(str);
                }
                var imageName = ReviewHelper.Instance.DateTimeManager.ToLongDateString(GetSiteTime(faceAtt.SiteID)).Replace(",", "") +
                    ReviewHelper.Instance.DateTimeManager.ToLongTimeString(GetSiteTime(faceAtt.SiteID)).Replace(":", "") +
                    Guid.NewGuid().ToString().Substring(0, 7) +
                    " " + faceAtt.Name.Replace("/", ".");

                if (!imageName.EndsWith(getFileExt(faceAtt.FileName)))
                {
                    imageName += getFileExt(faceAtt.FileName);
                }

                CurrentExportInvestigation.Faces.Add(faceAtt.ResourceID, imageName);
                CurrentExportInvestigation.FaceFinderInfo.Add(new FaceFinderInformation(faceAtt, this.DestinationContext, imageName, faceAtt.ResourceID));
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, String.Format("ExportFaceFinderAttachments - {0}", imageName));
            }

            if (CurrentExportInvestigation.FaceFinderInfo.Count > 0)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportFaceFinderAttachments");
                View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Exporting Files"));
                ExportManagerService.GetInvestigationFaceFinderAttachmentData(CurrentExportInvestigation.FaceFinderInfo);
            }
        }

        private void ExportReceiptAttachments(IEnumerable<IReviewInvestigationReceiptAttachment> receiptAttachemnts)
        {
            // Same length check as for file attachments, run over all receipts before anything is
            // built.
            foreach (IReviewInvestigationReceiptAttachment fileAtt in receiptAttachemnts)
            {
                if ((fileAtt.FileName.Length + DestinationContext.Length) > 240)
                {
                    var str = ReviewLocalizationManager.Instance.LocalizeString("File name is too long");
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, str);
                    throw new Exception(str);
                }
            }

            CurrentExportInvestigation.Receipts = new SynchronizedDictionary<string, string>();
            CurrentExportInvestigation.ReceiptInfo = new SynchronizedList<ReceiptInformation>();

            foreach (IReviewInvestigationReceiptAttachment fileAtt in receiptAttachemnts)
            {
                string filename = ReviewHelper.Instance.DateTimeManager.ToLongDateString(GetSiteTime(fileAtt.SiteID)).Replace(",", "")
                    + ReviewHelper.Instance.DateTimeManager.ToLongTimeString(GetSiteTime(fileAtt.SiteID)).Replace(":", "")
                    + Guid.NewGuid().ToString().Substring(0, 7)
                + " " + fileAtt.Name;
                if (!filename.EndsWith(getFileExt(fileAtt.FileName)))
                    filename += getFileExt(fileAtt.FileName);
                // The name map gets the name with colons turned into "=" and ".txt" appended.
                // ReceiptInformation gets the plain name, which ExtractReceiptData later joins to
                // the receipt path to read and rewrite the file.
                CurrentExportInvestigation.Receipts.Add(fileAtt.ResourceID, filename.Replace(":", "=") + ".txt");
                CurrentExportInvestigation.ReceiptInfo.Add(new ReceiptInformation(fileAtt, this.DestinationContext, filename, fileAtt.ResourceID));
                string str = string.Format("ExportReceiptAttachments - reciepts file to CurrentExportInvestigation {0}", filename);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, str);

            }
            if (CurrentExportInvestigation.ReceiptInfo.Count > 0)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, "Export - ExportReceiptAttachments");
                View.SetProgressStatusOnly(ReviewLocalizationManager.Instance.LocalizeString("Exporting Files"));
                ExportManagerService.GetInvestigationReceiptAttachmentData(CurrentExportInvestigation.ReceiptInfo);
            }

        }

        public string DestinationContext
        {
            get
            {
                // Folder where this item's files are written: the temporary staging folder for a
                // disc, the destination otherwise. It reads CurrentExportInvestigation, so it
                // describes the current item only after that item has been set.
                if (!CurrentExportInvestigation.IsCDorDVD)
                {
                    return CurrentExportInvestigation.Destination;
                }
                return CurrentExportInvestigation.TempDestination;
            }
        }

        /// <summary>
        /// Temporary folder of the root investigation. The background step sets it only for the
        /// main item.
        /// </summary>
        public string RootTempFolder
        {
            get;
            private set;
        }

        public ExportInvestigationInfo CurrentExportInvestigation
        {
            get
            {
                // Never returns null. An empty info is created on first read, so handlers that run
                // before any export has started read default flags.
                if (m_CurrentExportInvestigation == null)
                {
                    m_CurrentExportInvestigation = new ExportInvestigationInfo();
                }
                return m_CurrentExportInvestigation;
            }
            set
            {
                m_CurrentExportInvestigation = value;
            }
        }

        #region DVDs

        /// <summary>
        /// Injected by the container; the getter falls back to a lazy lookup when nothing was set.
        /// </summary>
        [ServiceDependency]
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
        #endregion

        public IReviewSite ReviewSite
        {
            get
            {
                // Site kept in the root work item's state under "Site"; null when it is absent or
                // of another type.
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }

        private bool IsCDorDVDDrive()
        {
            // A server-side export is always treated as a disc export. Otherwise the drive type of
            // the export folder's root is read; 5 is the Win32 DRIVE_CDROM value. A folder text
            // with no root, such as a relative path, counts as not a disc.
            if (View.ExportInvestigationInfoParam.ServerSideExport)
            {
                return true;
            }
            string root = Path.GetPathRoot(View.TextBoxExportFolder.Text);
            if (root != null && root.Length > 0)
            {
                try
                {
                    int driveType = (int)GetDriveType(root);
                    return (driveType == 5);
                }
                catch (TypeLoadException)
                {
                    // Under Mono there is no kernel32: the drive's type is read from the system
                    // (a drive it does not have is no CD drive).
                    try
                    {
                        return new DriveInfo(root).DriveType == DriveType.CDRom;
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        #region Save XML
        private void SaveXML(string location, string fileName)
        {
            try
            {
                // Copies the Investigation.xml template from the application folder to the export
                // location, named after the HTML file: location "X\" and "Case.html" give
                // "X\Case.xml". It runs only when "IncludeInvestigationAttachmentFile" is on. The
                // search for ".html" is case-sensitive. Any failure here is shown in a message box
                // and logged.
                if (ReviewHelper.Instance.Settings.GetBoolean("IncludeInvestigationAttachmentFile"))
                {
                    string startupPath = Application.StartupPath + "\\Investigation.xml";
                    XmlDocument doc = new XmlDocument();
                    doc.Load(startupPath);
                    int i = fileName.LastIndexOf(".html");
                    fileName = fileName.Remove(i, fileName.Length - i);
                    string extension = "xml";
                    string path = string.Format("{0}{1}.{2}", location, fileName, extension);
                    doc.Save(path);
                }
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.Message);
            }

        }
        #endregion

        private bool CheckExportNameValid(out string errorMessage)
        {
            errorMessage = string.Empty;
            bool isValid = true;
            // Rejects names longer than ExportConstant.NUMBER_OF_CHARACTERS and names that start
            // with a space; the first rule that fails sets the message.
            if (View.TextBoxFileName.Text.Length > ExportConstant.NUMBER_OF_CHARACTERS)
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Maximum number of charcters allowed for file name is") + " " + ExportConstant.NUMBER_OF_CHARACTERS;
                isValid = false;
            }
            else if (View.TextBoxFileName.Text.StartsWith(" "))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("File name cannot start with space character");
                isValid = false;
            }
            return isValid;
        }

        private bool CheckValidity(out string errorMessage, ExportInvestigationInfo info)
        {
            // Checks run in order and stop at the first failure. They are: the name rules, an
            // existing .avi with the typed name in the export folder, a name already used in the
            // export queue, creation of the destination folder for non-disc exports, and the
            // investigation stylesheet for the current language and locale. On success, the button
            // is switched to a disabled Cancel on the UI thread, because the export is about to
            // start.
            errorMessage = string.Empty;

            if (!CheckExportNameValid(out errorMessage))
            {
                return false;
            }

            if (File.Exists(string.Format("{0}\\{1}.avi", View.TextBoxExportFolder.Text, View.TextBoxFileName.Text)))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Specified file already exists. Please enter a different name");
                return false;
            }

            if (ExportQueueManagerService.FileNameExists(View))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Specified file already exists. Please enter a different name");
                return false;
            }

            if (!info.IsCDorDVD)
            {
                try
                {
                    if (!Directory.Exists(info.Destination))
                    {
                        Directory.CreateDirectory(info.Destination);
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Failed to create export directory");
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Failed to create export directory: " + ex.Message);
                    return false;
                }
            }

            string language = ReviewHelper.Instance.Settings.GetString("ResourceName");
            // The calling thread's culture name is mapped to a locale for the configured language.
            // The stylesheet path is then "<startup>\Xsl\<language>.<locale>.Investigation.xsl".
            string locale = Thread.CurrentThread.CurrentCulture.Name;
            locale = ReviewHelper.Instance.GetLocalByLanguage(locale, language);
            string investigatioXSL = Application.StartupPath + "\\Xsl\\" + language + "." + locale + ".Investigation.xsl";
            if (!File.Exists(investigatioXSL))
            {
                errorMessage = ReviewLocalizationManager.Instance.LocalizeString("Missing file needed for export: Investigation.xsl.") + " " + investigatioXSL;
                return false;
            }
            GenericEventHandler eventHandlerToBind = () =>
            {
                View.XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
                View.SetEnabledCloseCancelButton(false);
            };

            ReviewHelper.Instance.UISyncContextControl.Invoke(eventHandlerToBind);
            return true;
        }

        public IExportQueueService ExportQueueManagerService
        {
            get
            {
                // Fetched lazily from this work item's services and cached.
                if (m_ExportQueueManagerService == null)
                {
                    m_ExportQueueManagerService = this.WorkItem.Services.Get<IExportQueueService>();
                }
                return m_ExportQueueManagerService;
            }
        }

        [ServiceDependency]
        public IAuthorizationManagerService AuthorizationManagerService
        {
            // Set by the container; HasExportPrivilege reads it.
            get { return m_AuthorizationManagerService; }
            set { m_AuthorizationManagerService = value; }
        }

        internal bool PrepareDiscWriteTask()
        {
            // Builds the burn task for the investigation's destination from GetFileLocations, with
            // the server-side option when the export ran on the server. The return value says
            // whether the service produced a task; WriteToDisc and CheckEnoughSpace need one.
            DiscWriteOptions discWriteOptions = CurrentExportInvestigation.ServerSideExport ? DiscWriteOptions.ServerSide : DiscWriteOptions.None;

            List<DiscWriterFile> locations = GetFileLocations();
            m_DiscWriteTask = DiscWriterManagerService.CreateDiscWriterTask(locations.ToArray(),
                                                                            CurrentExportInvestigation.Destination, discWriteOptions);
            return (m_DiscWriteTask != null);
        }

        public int NumberOfFilesToBurn
        {
            get
            {
                // Counts only the files directly inside the first burn location, which is the
                // staging root; files in subfolders are not counted. A disc write task must exist.
                if (m_DiscWriteTask.FileLocations.Length > 0)
                    return Directory.GetFiles(m_DiscWriteTask.FileLocations[0].SourcePath).Length;
                return 0;
            }
        }

        private List<DiscWriterFile> GetFileLocations()
        {
            // The burn list starts with the staging root, mapped to the disc root. The temporary
            // folder of the task chosen below follows. Then come the review installer image (only
            // with ExportReviewMSI), each selected codec file, and the HTML validation tool's
            // files.
            List<DiscWriterFile> locations = new List<DiscWriterFile>();
            locations.Add(new DiscWriterFile(m_TopFolderToBurn, "\\"));

            // This reads the options of the last clip task. When no clip task exists, the current
            // investigation's settings are used instead.
            IReviewVideoExportTask lastTask = m_CurrentExportTask;
            if (lastTask == null)
            {
                lastTask = new ReviewVideoExportTask();
                lastTask.Destination = CurrentExportInvestigation.Destination;
                lastTask.IsCDorDVD = CurrentExportInvestigation.IsCDorDVD;
                lastTask.TempDestination = CurrentExportInvestigation.TempDestination;
                lastTask.Options = CurrentExportInvestigation.ReviewExportOptions;
            }
            if ((lastTask.Options & ReviewExportOptions.ExportReviewMSI) == ReviewExportOptions.ExportReviewMSI)
            {
                locations.Add(new DiscWriterFile(lastTask.TempDestination, "\\"));
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Info, "Adding Review files to burn to disc");
                // The installer image is added only when the destination has no Review folder.
                if (!Directory.Exists(lastTask.Destination + "Review"))
                {
                    IReviewExportService expService = WorkItem.Services.Get<IReviewExportService>();
                    List<DiscWriterFile> reviewFiles = expService.GetReviewExportDiscImage();
                    foreach (DiscWriterFile dscWrtFile in reviewFiles)
                    {
                        locations.Add(dscWrtFile);
                    }
                }
            }
            else
            {
                locations.Add(new DiscWriterFile(lastTask.TempDestination, "\\"));
            }
            var codecs = ExportHelper.GetCodecLocalFilePath(View.ExportCodecsSelected, View.ExportAutoRunSelected);
            foreach (var codec in codecs)
            {
                // The second argument is the file name with its leading backslash, so
                // "X\codecs\a.dll" gives "\a.dll" and the file lands in the disc root.
                string source = codec.Substring(codec.LastIndexOf("\\"));
                locations.Add(new DiscWriterFile(codec, source));
            }

            // HTML validate tool
            IPOSManagerService posManager = WorkItem.Services.Get<IPOSManagerService>();
            if (posManager != null)
            {
                List<DiscWriterFile> discImages = posManager.GetHTMLValidateToolDiscImage();
                locations.AddRange(discImages);
            }

            return locations;
        }

        internal string CheckEnoughSpace()
        {
            // Locks the drive for the space check and unlocks it afterwards. The locked flag is
            // cleared before the normal unlock, so the catch unlocks only when the exception came
            // while this method held the drive. The result is the service's answer string, and any
            // failure returns the localized "Video is unavailable". The method uses the backing
            // field, so the service must already be set.
            bool locked = false;
            try
            {
                m_DiscWriterManagerService.LockDevice(m_DiscWriteTask.Destination);
                locked = true;
                string result = DiscWriterManagerService.CheckEnoughSpace(m_DiscWriteTask);
                locked = false;
                m_DiscWriterManagerService.UnLockDevice(m_DiscWriteTask.Destination);

                return result;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                if (locked)
                {
                    m_DiscWriterManagerService.UnLockDevice(m_DiscWriteTask.Destination);
                }
                return ReviewLocalizationManager.Instance.LocalizeString("Video is unavailable");
            }
        }

        internal void CleanViewTreeNode()
        {
            // Asks the export queue service to clean the node that belongs to this view.
            ExportQueueManagerService.CleanViewNode(View);
        }       
    }
}

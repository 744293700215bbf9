/*
 * Runs investigation exports. Video clips become export jobs on each site's export manager, and
 * file, image, receipt and face attachments are fetched as a chain of download tasks. With the
 * pending-queue setting on, regular video tasks wait in m_PendingExports and start one at a time,
 * only when m_ExportTasks is empty. Between StartExportingInvestigation and
 * EndExportingInvestigation, tasks are taken from the investigation queue instead. Job status
 * events save, post-process and untrack each job, start the next one, and republish the status.
 * The report is written to Investigation.xml, transformed to HTML and then signed.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Text;
using System.Windows.Forms;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Management;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.Video.Modules.Export.Entities;
using Syravex.Video.Modules.Export.Translators;

using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;
using Syravex.VideoSolutions.Business.Client.MultiSite;

#endregion Using Directives


namespace Syravex.Video.Modules.Export.Services
{
    /// <summary>
    /// The attachment event handlers are subscribed with ThreadOption.UserInterface, so the
    /// download queue and the four attachment maps are used on the UI thread. The video-export
    /// collections use synchronized types and explicit locks, because ExportManager_ExportJobStatus
    /// is an export-manager event and its thread is not set here.
    /// </summary>
    public class ExportManagerService : IExportManagerService
    {
        #region Protected & Private Members

        /// <summary>
        /// Set by the constructor and by the injected WorkItem property. It supplies the service
        /// collection, the translator and the event topics used for every published event.
        /// </summary>
        private WorkItem m_WorkItem;
        /// <summary>
        /// Read from the root work item's state in CreateManager. It is null if that entry is
        /// missing or has another type, and GetExportManager needs it to resolve every site.
        /// </summary>
        MultiSiteHelper m_MultiSiteManager;
        /// <summary>
        /// Tracks started video export tasks by the job's resource ID. InnerExport adds entries; a
        /// final job status, CancelExport or a failed save removes them. The regular pending queue
        /// starts a task only while this dictionary is empty.
        /// </summary>
        SynchronizedDictionary<string, IReviewVideoExportTask> m_ExportTasks;
        /// <summary>
        /// Receives every get-file task the four attachment builders create. It is cleared when a
        /// download fails or is canceled, and after the last one succeeds.
        /// </summary>
        ArrayList arrTask = new ArrayList();
        /// <summary>
        /// FIFO of get-file tasks. Only one runs at a time: StartExportingImagesAndFiles starts the
        /// head, and each Succeeded completion starts the next. GetInvestigationFileAttachmentData
        /// clears it first, so tasks queued earlier by the image, receipt or face builders are
        /// dropped from the chain.
        /// </summary>
        Queue<IInvestigationTask> m_ExportImagesAndFilesJobs;
        /// <summary>
        /// Each of these four maps takes a task's resource ID to the target folder and name of its
        /// download. OnExportFileLoad picks the file path from them, and OnExportFileLoadCompleted
        /// ignores completion events for IDs found in none of them. Entries are added with Add, so
        /// a repeated resource ID throws.
        /// </summary>
        Dictionary<string, FileInformation> m_dictionaryFileExportTask = new Dictionary<string, FileInformation>();
        Dictionary<string, ImageInformation> m_dictionaryImageExportTask = new Dictionary<string, ImageInformation>();
        Dictionary<string, ReceiptInformation> m_dictionaryReceiptExportTask = new Dictionary<string, ReceiptInformation>();
        Dictionary<string, FaceFinderInformation> m_dictionaryFaceFinderExportTask = new Dictionary<string, FaceFinderInformation>();
        /// <summary>
        /// Gives the investigation manager that created each get-file task, so the task is started
        /// on that same manager. The indexer is used, so a repeated ID overwrites the earlier
        /// entry.
        /// </summary>
        Dictionary<string, IInvestigationManager> m_dictionaryTaskManager = new Dictionary<string, IInvestigationManager>();
        /// <summary>
        /// Scratch field reused by the builders. It holds the manager for the current attachment's
        /// site and is overwritten on each iteration.
        /// </summary>
        IInvestigationManager investigationManager;

        /// <summary>
        /// Set by SaveInvestigation and cleared by the first ExportInvestigationSaveTaskCreated
        /// event that follows, so only that one event is recorded.
        /// </summary>
        private bool m_ExportIsInitiater;//for save investigation before export
        
        /// <summary>
        /// Filled lazily by the ExportQueueManagerService property on first use.
        /// </summary>
        private IExportQueueService m_ExportQueueManagerService;

        /// <summary>
        /// Regular export queue, filled by QueueExport. DequeueExportTask and DequeueNextExportTask
        /// drain it only while investigation mode is off. RemoveJobFromPendingJobs also locks it.
        /// </summary>
        protected SynchronizedListEx<IReviewExportTask> m_PendingExports;

        /// <summary>
        /// Investigation video queue, filled by ExportInvestigationVideoAttachment. It is drained
        /// only while m_ExportingInvestigationStarted is true.
        /// </summary>
        protected SynchronizedListEx<IReviewVideoExportTask> m_InvestigationPendingExports;

        /// <summary> chach operational system configuration </summary>
        private Nullable<bool> m_ExportPandingQueueEnabled = null;

        /// <summary>
        /// Per-site flag for whether ExportManager_ExportJobStatus is attached to that site's
        /// export manager. RegisterToExportEvents sets it to true and UnRegisterToExportEvents sets
        /// it to false.
        /// </summary>
        SynchronizedDictionary<string, bool> m_dictIsSiteRegedToExportEvents = new SynchronizedDictionary<string, bool>();
        /// <summary>
        /// Collects the IDs reported by the save-task event after SaveInvestigation. It is cleared
        /// when the save completes.
        /// </summary>
        private List<string> m_InvestigationSaveTask = new List<string>();
        /// <summary>
        /// Selects the queue the dequeue methods use: true means the investigation queue, false
        /// means m_PendingExports.
        /// </summary>
        private bool m_ExportingInvestigationStarted = false;
        #endregion Protected & Private Members



        #region Public Properties
        /// <summary>
        /// Reads the setting once and caches it, passing true as the second argument of GetBoolean.
        /// Later changes to the setting are not seen by this instance.
        /// </summary>
        public bool ExportPandingQueueEnabled
        {
            get
            {
                if (m_ExportPandingQueueEnabled == null)
                {
                    m_ExportPandingQueueEnabled = ReviewHelper.Instance.Settings.GetBoolean("ExportPandingQueueEnabled", true);
                }
                // Comparing the nullable with true gives false for both false and null, so only a
                // cached true enables the queue.
                return (m_ExportPandingQueueEnabled == true)  == true;
            }
        }
        #endregion Public Properties
        /// <summary> lock </summary>
        public object locker = new object();//to lock the method InnerExport



        #region constructors
        /// <summary>
        /// m_WorkItem must be assigned first, because CreateManager and RegisterTranslators both
        /// reach services and state through it.
        /// </summary>
        [InjectionConstructor]
        public ExportManagerService([ServiceDependency] WorkItem workItem)
        {
            m_WorkItem = workItem;
            m_ExportTasks = new SynchronizedDictionary<string, IReviewVideoExportTask>();
      
            // Caches the multi-site helper that GetExportManager needs. Exports started before
            // this point would have no way to resolve a site.
            CreateManager();
            // Registers the translators that the Translator.Translate calls below rely on to
            // convert tasks, failure and change arguments, and job states.
            RegisterTranslators();
            m_dictionaryFileExportTask.Clear();
            m_dictionaryImageExportTask.Clear();

            m_ExportImagesAndFilesJobs = new Queue<IInvestigationTask>();
            
            m_PendingExports = new SynchronizedListEx<IReviewExportTask>();
            m_InvestigationPendingExports = new SynchronizedListEx<IReviewVideoExportTask>();
        }

        /// <summary>
        /// Gets the translator service from the work item and adds four entity translators.
        /// Translations these cover would not be available before the constructor runs this.
        /// </summary>
        private void RegisterTranslators()
        {
            IEntityTranslatorService translatorService = m_WorkItem.Services.Get<IEntityTranslatorService>();

            translatorService.RegisterEntityTranslator(new ExportTaskEntityTranslator());
            translatorService.RegisterEntityTranslator(new ExportTaskFailedEventArgsEntityTranslator());
            translatorService.RegisterEntityTranslator(new ExportTaskChangedEventArgsEntityTranslator());
            translatorService.RegisterEntityTranslator(new ExportJobStateEntityTranslator());
        }
		#endregion constructors

        #region Sdk Helpers
        /// <summary>
        /// Resolves the site and returns its export manager only when the site is Connected. An
        /// unknown site, a site in another state, or an object that is not an IExportManager all
        /// give null.
        /// </summary>
        private IExportManager GetExportManager(string siteID)
        {
            INextivaSite site = m_MultiSiteManager.GetNextivaSite(siteID);
            IExportManager manager = null;
            if ((site != null) && (site.NextivaSiteStatus == Syravex.VideoSolutions.Business.Common.NextivaStatus.Connected))
            {
                // The fixed identifier selects which object the site returns. The as cast yields
                // null when that object does not implement IExportManager.
                manager = site.GetObject("09855D50-247A-43fd-919E-F1B70D97E3B8") as IExportManager;
            }
            return manager;
        }
        #endregion Sdk Helpers

        #region Public methods
        /*image*/
        public  void GetInvestigationImageAttachmentData(SynchronizedList<ImageInformation> imageAttachemnts)
        {
            // Builds one get-file task per image attachment on the manager of that attachment's
            // site, then queues and records it. Nothing starts here; the downloads wait for
            // StartExportingImagesAndFiles.
            try
            {
                IInvestigationFileAttachment ifa = null;
                IReviewInvestigationImageAttachment reviewImageAttachment;
                IInvestigationTask currentTask;

                foreach(ImageInformation imageInfo in imageAttachemnts)
                {
                    reviewImageAttachment = imageInfo.ImageAttachment;
                    // Converts the review-side attachment to the SDK attachment type through the
                    // registered translator, so the identifier's SiteID is available for choosing
                    // the manager.
                    ifa = Translator.Translate<IInvestigationFileAttachment>(reviewImageAttachment);

                    // Each task keeps the manager of its own attachment's site, so
                    // StartExportingImagesAndFiles and the completion handler start it on that
                    // site.
                    investigationManager = InvestigationManagerService.GetManager(ifa.Identifier.SiteID);
                    currentTask = investigationManager.CreateGetFileTask(ifa);
                    this.arrTask.Add(currentTask);
                    this.m_ExportImagesAndFilesJobs.Enqueue(currentTask);
                    this.m_dictionaryTaskManager[currentTask.ResourceID] = investigationManager;
                    // Add throws on a repeated resource ID. Tasks from earlier iterations stay
                    // queued, and the exception is logged and rethrown.
                    this.m_dictionaryImageExportTask.Add(currentTask.ResourceID, imageInfo);
                }
            }
            catch (Exception Error)
            {
                // Logs the full exception and rethrows, so the caller knows the image list was
                // only partly queued.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }
        /*file*/
        public  void GetInvestigationFileAttachmentData(SynchronizedList<FileInformation> fileAttachemnts)
        {
            // Same pattern as the image builder, with one difference: the job queue is cleared
            // first. For a full export, call this before the image, receipt and face builders, or
            // their queued tasks are discarded while their map entries remain.
            try
            {
                // Only the queue is cleared here. arrTask and the four maps keep whatever earlier
                // calls added.
                m_ExportImagesAndFilesJobs.Clear();

                IInvestigationFileAttachment ifa = null;
                IReviewInvestigationFileAttachment reviewFileAttachment;
                IInvestigationTask currentTask;

                foreach(FileInformation fileInfo in fileAttachemnts)
                {
                    reviewFileAttachment = fileInfo.FileAttachment;
                    ifa = Translator.Translate<IInvestigationFileAttachment>(reviewFileAttachment);
                    investigationManager = InvestigationManagerService.GetManager(ifa.Identifier.SiteID);

                    currentTask = investigationManager.CreateGetFileTask(ifa);
                    arrTask.Add(currentTask);
                    this.m_ExportImagesAndFilesJobs.Enqueue(currentTask);
                    this.m_dictionaryTaskManager[currentTask.ResourceID] = investigationManager;
                    // A repeated resource ID throws here and ends the loop; the log-and-rethrow
                    // below runs.
                    this.m_dictionaryFileExportTask.Add(currentTask.ResourceID, fileInfo);
                }
            }
            catch(Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }

        /*receipt*/
        public  void GetInvestigationReceiptAttachmentData(SynchronizedList<ReceiptInformation> receiptAttachemnts)
        {
            // Queues one get-file task per receipt attachment, with the same rules as the image
            // builder. The task is recorded in the receipt map, which OnExportFileLoad checks
            // third.
            try
            {
                IInvestigationFileAttachment ifa = null;
                IReviewInvestigationReceiptAttachment reviewFileAttachment;
                IInvestigationTask currentTask;

                foreach (ReceiptInformation receiptInfo in receiptAttachemnts)
                {
                    reviewFileAttachment = receiptInfo.FileAttachment;
                    ifa = Translator.Translate<IInvestigationFileAttachment>(reviewFileAttachment);

                    investigationManager = InvestigationManagerService.GetManager(ifa.Identifier.SiteID);
                    currentTask = investigationManager.CreateGetFileTask(ifa);
                    this.arrTask.Add(currentTask);
                    this.m_ExportImagesAndFilesJobs.Enqueue(currentTask);
                    this.m_dictionaryTaskManager[currentTask.ResourceID] = investigationManager;
                    this.m_dictionaryReceiptExportTask.Add(currentTask.ResourceID, receiptInfo);
                }
            }
            catch (Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }
        /*facefinder*/
        public  void GetInvestigationFaceFinderAttachmentData(SynchronizedList<FaceFinderInformation> FaceFinderInfoList)
        {
            // Queues one get-file task per face-crop attachment. OnExportFileLoad later cleans up
            // the names of the files these tasks write.
            try
            {
                IInvestigationFileAttachment ifa = null;
                IReviewInvestigationFaceCropAttachment reviewFileAttachment;
                IInvestigationTask currentTask;

                foreach (FaceFinderInformation FaceFinderInfo in FaceFinderInfoList)
                {
                    reviewFileAttachment = FaceFinderInfo.FileAttachment;
                    ifa = Translator.Translate<IInvestigationFileAttachment>(reviewFileAttachment);
                    

                    investigationManager = InvestigationManagerService.GetManager(ifa.Identifier.SiteID);
                    currentTask = investigationManager.CreateGetFileTask(ifa);

                    this.arrTask.Add(currentTask);
                    this.m_ExportImagesAndFilesJobs.Enqueue(currentTask);
                    this.m_dictionaryTaskManager[currentTask.ResourceID] = investigationManager;
                    this.m_dictionaryFaceFinderExportTask.Add(currentTask.ResourceID, FaceFinderInfo);
                }
            }
            catch (Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }


        /// <summary>
        /// Starts only the head of the queue. Every later job is started from
        /// OnExportFileLoadCompleted when the previous one succeeds, so this is called once per
        /// batch. Calling it while a job runs starts a second job in parallel.
        /// </summary>
        public  void StartExportingImagesAndFiles()
        {
            //start next job
            if (this.m_ExportImagesAndFilesJobs != null && this.m_ExportImagesAndFilesJobs.Count > 0)
            {
                IInvestigationTask nextJob = m_ExportImagesAndFilesJobs.Dequeue();
                // A null entry is skipped by calling again. Each call removes one entry, so the
                // recursion ends when the queue is empty or a real task is found.
                if (nextJob == null)
                {
                    StartExportingImagesAndFiles();
                    return;
                }
                // Uses the manager recorded when the task was created. An ID absent from
                // m_dictionaryTaskManager throws KeyNotFoundException here.
                m_dictionaryTaskManager[nextJob.ResourceID].StartTask(nextJob);
            }
        }


        /// <summary>
        /// The flag is raised before the save runs so that the ExportInvestigationSaveTaskCreated
        /// event raised for this save is recorded. Saves made through other paths leave the flag
        /// down and are ignored.
        /// </summary>
        public void SaveInvestigation(IReviewInvestigation investigation, string revision)
        {
            m_ExportIsInitiater = true;
            InvestigationManagerService.SaveInvestigation(investigation, revision);
        }
        #endregion Public methods

        #region Investigation Events

        /// <summary>Export</summary>
        /// <param name="sender">the event sender</param>
        /// <param name="args">The args.</param>
        [EventSubscription("ExportInvestigationSaveTaskCreated", ThreadOption = ThreadOption.UserInterface)]
        public void OnExportInvestigationSaveTaskCreated(object sender, EventArgs<string> args)
        {
            // Records the task ID only for a save started by SaveInvestigation, then lowers the
            // flag so later save tasks are not collected.
            if (m_ExportIsInitiater)
            {
                string searchID = args.Data;
                this.m_InvestigationSaveTask.Add(searchID);
                m_ExportIsInitiater = false;
            }
        }

        /// <summary>Export</summary>
        /// <param name="sender">the event sender</param>
        /// <param name="args">The args.</param>
        [EventSubscription("ExportInvestigationSaveCompleted", ThreadOption = ThreadOption.UserInterface)]
        public void OnInvestigationSaveCompletedEvent(object sender, EventArgs<IReviewInvestigation> args)
        {
            // Any completed save with a non-null investigation clears the recorded IDs and
            // re-fires the same args globally under ExportInvestigationSaveCompletedEvent. The
            // investigation is not matched against the recorded IDs.
            if (args != null)
            {
                IReviewInvestigation investigation = args.Data;
                if (investigation != null)
                {
                    this.m_InvestigationSaveTask.Clear();

                    ReviewHelper.Instance.WorkItem.EventTopics["ExportInvestigationSaveCompletedEvent"]
                        .Fire(this, args, WorkItem, PublicationScope.Global);
                }
            }
        }


        /// <summary>Invokes on export investigation file load progress</summary>
        /// <param name="sender">the event sender</param>
        /// <param name="args">The args.</param>
        [EventSubscription("ExportFileLoadCompleted", ThreadOption = ThreadOption.UserInterface)]
        public void OnExportFileLoadCompleted(object sender, EventArgs args)
        {
            // Acts only on task-change arguments whose resource ID is in one of the four
            // attachment maps, so completion events of unrelated downloads pass through.
            if (args != null)
            {

                ITaskChangedEventArgs taskArgs = args as ITaskChangedEventArgs;
                if(taskArgs != null)
                {
                    if(this.m_dictionaryFileExportTask.ContainsKey(taskArgs.ResourceID) ||
                        this.m_dictionaryImageExportTask.ContainsKey(taskArgs.ResourceID) ||
                        this.m_dictionaryReceiptExportTask.ContainsKey(taskArgs.ResourceID) ||
                        this.m_dictionaryFaceFinderExportTask.ContainsKey(taskArgs.ResourceID))
                    {
                        // Statuses other than Failed, Canceled and Succeeded fall through the
                        // switch without effect.
                        switch (taskArgs.TaskStatus)
                        {
                            case NextivaTaskStatus.Failed:
                                // Failed and Canceled clear the task list, the queued jobs and the
                                // file and image maps, and report the result once. Queued jobs are
                                // not started, by this export or the next.
                                this.arrTask.Clear();
                                this.m_ExportImagesAndFilesJobs.Clear();
                                this.m_dictionaryImageExportTask.Clear();
                                this.m_dictionaryFileExportTask.Clear();

                                // The log entry and the ExportFileFailed event need failure-typed
                                // args. A Failed status without them clears the state without
                                // reporting.
                                ITaskFailedEventArgs taskErrorArgs = taskArgs as ITaskFailedEventArgs;
                                if(taskErrorArgs != null)
                                {
                                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Export - failed to export files " + taskErrorArgs.FailureExplanation.Message);
                                    ReviewHelper.Instance.WorkItem.EventTopics["ExportFileFailed"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
                                }
                                break;
                            case NextivaTaskStatus.Canceled:
                                this.arrTask.Clear();
                                this.m_ExportImagesAndFilesJobs.Clear();
                                this.m_dictionaryImageExportTask.Clear();
                                this.m_dictionaryFileExportTask.Clear();
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Canceled export");
                                ReviewHelper.Instance.WorkItem.EventTopics["ExportFileCanceled"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
                                break;
                            // Example with three queued tasks A, B and C:
                            // StartExportingImagesAndFiles starts A, and A's success starts B. B's
                            // success starts C. C's success finds the queue empty, so the branch
                            // below clears every map and fires ExportFileCompleted once.
                            case NextivaTaskStatus.Succeeded:
                                if (this.m_ExportImagesAndFilesJobs != null && this.m_ExportImagesAndFilesJobs.Count > 0)
                                {
                                    IInvestigationTask nextJob = this.m_ExportImagesAndFilesJobs.Dequeue();
                                    // The next job starts on the manager recorded for its ID when
                                    // it was created, as in StartExportingImagesAndFiles.
                                    this.m_dictionaryTaskManager[nextJob.ResourceID].StartTask(nextJob);
                                }
                                else
                                {
                                    // With nothing left queued, all four maps are emptied before
                                    // ExportFileCompleted is fired. A later event for the same IDs
                                    // then fails the map check above and is ignored.
                                    if (this.m_ExportImagesAndFilesJobs != null && this.m_ExportImagesAndFilesJobs.Count == 0)
                                    {
                                        this.arrTask.Clear();
                                        this.m_dictionaryImageExportTask.Clear();
                                        this.m_dictionaryFileExportTask.Clear();
                                        this.m_dictionaryReceiptExportTask.Clear();
                                        this.m_dictionaryFaceFinderExportTask.Clear();
                                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - ExportFileCompleted fire event");
                                        // The original task args are passed on, so subscribers see
                                        // the last task's change arguments rather than a summary.
                                        ReviewHelper.Instance.WorkItem.EventTopics["ExportFileCompleted"].Fire(this, args, WorkItem, PublicationScope.Global);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>Invokes on export investigation file load progress</summary>
        /// <param name="sender">the event sender</param>
        /// <param name="args">The args.</param>
        [EventSubscription("ExportFileLoad", ThreadOption = ThreadOption.UserInterface)]
        public void OnExportFileLoad(object sender, EventArgs args)
        {
            // Each event carries one block of a download. The block is appended to the target
            // file, so the file grows across events; an existing file with the same path is
            // appended to as well. The maps are checked in the order file, image, receipt, face,
            // and the first match wins.
            try
            {
                if (args != null)
                {
                    InvestigationFileDownloadEventArgs fileArgs = args as InvestigationFileDownloadEventArgs;
                    if(fileArgs != null)
                    {
                        string filePath;

                        if (this.m_dictionaryFileExportTask.ContainsKey(fileArgs.Task.ResourceID))
                        {
                            FileInformation fileInfo = this.m_dictionaryFileExportTask[fileArgs.Task.ResourceID];
                            // The folder and name are joined with a backslash, so Path "D:\Out"
                            // and Name "a.pdf" give "D:\Out\a.pdf".
                            filePath = fileInfo.Path + "\\" + fileInfo.Name;

                            // FileMode.Append opens the file or creates it and positions at the
                            // end. Closing the writer also closes the underlying stream.
                            BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Append));
                            writer.Write(fileArgs.FileData);
                            writer.Close();
                        }
                        else
                        {
                            if (this.m_dictionaryImageExportTask.ContainsKey(fileArgs.Task.ResourceID))
                            {
                                ImageInformation imageInfo = this.m_dictionaryImageExportTask[fileArgs.Task.ResourceID];
                                filePath = imageInfo.Path + "\\" + imageInfo.Name;

                                BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Append));
                                writer.Write(fileArgs.FileData);
                                writer.Close();
                            }
                            else
                            {
                                if (this.m_dictionaryReceiptExportTask.ContainsKey(fileArgs.Task.ResourceID))
                                {
                                    ReceiptInformation receiptInfo = this.m_dictionaryReceiptExportTask[fileArgs.Task.ResourceID];
                                    filePath = receiptInfo.Path + "\\" + receiptInfo.Name;

                                    BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Append));
                                    writer.Write(fileArgs.FileData);
                                    writer.Close();
                                }
                                else
                                {
                                    if (this.m_dictionaryFaceFinderExportTask.ContainsKey(fileArgs.Task.ResourceID))
                                    {
                                        FaceFinderInformation FaceFinderInfo = this.m_dictionaryFaceFinderExportTask[fileArgs.Task.ResourceID];
                                        
                                        // Colons become dots and commas are removed. For example,
                                        // "Cam1 10:15:30, 2.jpg" becomes "Cam1 10.15.30 2.jpg".
                                        // WriteInvestigationImage applies the same replacements to
                                        // its title, so the report names the file that was
                                        // written.
                                        string fileName = FaceFinderInfo.Name.Replace(":", ".").Replace(",", "");

                                        // Path.Combine adds a separator only when the folder lacks
                                        // one, unlike the backslash concatenation above.
                                        filePath = System.IO.Path.Combine(FaceFinderInfo.Path, fileName);

                                        BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Append));
                                        writer.Write(fileArgs.FileData);
                                        writer.Close();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException Error)
            {
                // A missing target folder is only logged; no event is fired and the maps are
                // unchanged.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
            }
            catch (IOException Error)
            {
                // On other I/O errors the task is removed from the file, image and receipt maps.
                // Later blocks for it then match no map and are ignored, and ExportFileFailed is
                // published.
                InvestigationFileDownloadEventArgs fileArgs = args as InvestigationFileDownloadEventArgs;
                if(this.m_dictionaryFileExportTask.ContainsKey(fileArgs.Task.ResourceID))
                {
                    this.m_dictionaryFileExportTask.Remove(fileArgs.Task.ResourceID);
                }
                if (this.m_dictionaryImageExportTask.ContainsKey(fileArgs.Task.ResourceID))
                {
                    this.m_dictionaryImageExportTask.Remove(fileArgs.Task.ResourceID);
                }
                if (this.m_dictionaryReceiptExportTask.ContainsKey(fileArgs.Task.ResourceID))
                {
                    this.m_dictionaryReceiptExportTask.Remove(fileArgs.Task.ResourceID);
                }
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                ReviewHelper.Instance.WorkItem.EventTopics["ExportFileFailed"]
                    .Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            }
			catch (Exception Error)
            {
                // Any other error shows a localized message box, because the handler runs on the
                // UI thread, and then logs the exception.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to export files"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
            }
        }
        #endregion Investigation Events
       
        
        #region Private methods

        /// <summary>
        /// Looks up the shared multi-site helper in the root work item's state. The result may be
        /// null; no check is made here.
        /// </summary>
        private void CreateManager()
        {
            m_MultiSiteManager = WorkItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;
        }

        /// <summary>
        /// Fetches the queue service from the root work item on first use and reuses it afterwards.
        /// </summary>
        private IExportQueueService ExportQueueManagerService
        {
            get
            {
                if (m_ExportQueueManagerService == null)
                {
                    m_ExportQueueManagerService = WorkItem.RootWorkItem.Services.Get<IExportQueueService>();
                }
                return m_ExportQueueManagerService;
            }
        }

        /// <summary>
        /// Double-checked registration. The first check skips the lock once the site is registered.
        /// The second check, made under the lock, stops two threads from both attaching the
        /// handler, which would deliver each job status twice.
        /// </summary>
        private void RegisterToExportEvents(string siteID)
        {
            if ( (m_dictIsSiteRegedToExportEvents.TryGetValue(siteID,out bool isReg) == false) || (isReg == false))
            {
                var gotLock = false;
                try
                {
                    // Monitor.Enter with a ref flag lets the finally block release the lock only
                    // when it was actually taken.
                    Monitor.Enter(m_dictIsSiteRegedToExportEvents, ref gotLock);

                    if ((m_dictIsSiteRegedToExportEvents.TryGetValue(siteID, out  isReg) == false) || (isReg == false))
                    {
                        // If the site has no connected export manager, the next line throws before
                        // the flag is set, so the next export to that site tries to register
                        // again.
                        IExportManager manager = GetExportManager(siteID);
                        manager.ExportJobStatus += ExportManager_ExportJobStatus;
                        m_dictIsSiteRegedToExportEvents[siteID] = true;
                    }
                }
                finally
                {
                    if (gotLock) 
                        Monitor.Exit(m_dictIsSiteRegedToExportEvents);
                }
            }
        }

        /// <summary>
        /// Detaches the handler and marks the site unregistered, so the next InnerExport for the
        /// site attaches it again. No check is made that the handler was attached.
        /// </summary>
        public void UnRegisterToExportEvents(string siteID)
        {
            IExportManager manager = GetExportManager(siteID);
            manager.ExportJobStatus -= ExportManager_ExportJobStatus;
            m_dictIsSiteRegedToExportEvents[siteID] = false;
        }

        #endregion Private methods

        #region Export


        /// <summary>
        /// Only fills in a task object; nothing is queued or started. TempDestination is copied
        /// only for disc exports, and ResourceID stays unset until InnerExport creates the job.
        /// </summary>
        public IReviewVideoExportTask CreateExportTask(IReviewCamera camera, System.DateTime startDate, System.DateTime endDate, 
            string fileName, string destination, bool isCDorDVD, string tempDestination, ReviewExportOptions options, bool serverSideExport,
            IReviewDigitalPtzPosition position, string digitalPresetName)
        {

            //Create a task
            var reviewVideoExportTask = new ReviewVideoExportTask();

            reviewVideoExportTask.SiteID = camera.SiteID;
            reviewVideoExportTask.Camera = camera;
            reviewVideoExportTask.Start = startDate;
            reviewVideoExportTask.End = endDate;
            reviewVideoExportTask.FileName = fileName;
            reviewVideoExportTask.Options = options;
            reviewVideoExportTask.Destination = destination;
            reviewVideoExportTask.IsCDorDVD = isCDorDVD;
            reviewVideoExportTask.ServerSideExport = serverSideExport;
            reviewVideoExportTask.DigitalPtzPosition = position;
            reviewVideoExportTask.DigitalPresetName = digitalPresetName;
            if (reviewVideoExportTask.IsCDorDVD)
            {
                reviewVideoExportTask.TempDestination = tempDestination;
            }

            return reviewVideoExportTask;

        }
        
        /// <summary>
        /// Enqueues and then tries to start one task. The new task runs at once only if
        /// investigation mode is off, no video export is tracked, and it is at the head of the
        /// queue. Otherwise it waits until a status event or a cancel dequeues again.
        /// </summary>
        public void QueueExport(IReviewExportTask task)
        {
            // Push the task to the queue
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QueueExport start");

                m_PendingExports.Enqueue(task);

                DequeueExportTask();

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QueueExport end");
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;
            }
        }
        /// <summary>
        /// Switches back to the regular queue and tries to start its next task. The flag is cleared
        /// even when that attempt throws, and the exception is logged rather than rethrown.
        /// </summary>
        public void EndExportingInvestigation()
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "EndExportingInvestigation - Start");

                m_ExportingInvestigationStarted = false;
                DequeueExportTask();

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QueueExport end");
            }
            catch (Exception exception)
            {
                m_ExportingInvestigationStarted = false;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
            }
        }
        /// <summary>
        /// Queues an investigation video task and tries to dequeue. In investigation mode the
        /// dequeue starts the head task without checking m_ExportTasks, so each call starts a task
        /// at once. With the mode off, the task waits in the investigation queue.
        /// </summary>
        public void ExportInvestigationVideoAttachment(IReviewVideoExportTask task)
        {
            // Push the task to the queue
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QueueExport start");

                this.m_InvestigationPendingExports.Enqueue(task);

                DequeueExportTask();

                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "QueueExport end");
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                throw;
            }
        }
        /// <summary>
        /// Only raises the mode flag. Tasks already waiting in the investigation queue start on the
        /// next dequeue call, not here.
        /// </summary>
        public void StartExportingInvestigation()
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "StartExportingInvestigation - Start");

                m_ExportingInvestigationStarted = true;
            }
            catch (Exception exception)
            {
                m_ExportingInvestigationStarted = true;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
            }
        }
        /// <summary>
        /// Does nothing when the pending-queue setting is off. Otherwise it repeats dequeue
        /// attempts until one finishes without an exception. Example: pending [A, B] where
        /// InnerExport(A) throws; A is reported as failed and the loop then starts B.
        /// </summary>
        public void DequeueNextExportTask()
        {
            try
            {
                if (!ExportPandingQueueEnabled)
                {
                    return;
                }

                bool success = false;
                while (!success)
                {

                    ClientSDKException sdkException;

                    // A return of null with success true means nothing was started: either the
                    // queue was empty or an export is still tracked.
                    IReviewExportTask currentTask = DequeueNextExportTask(out success, out sdkException);

                    //Failure to pull a task, should fire a task changed with task failed
                    if (currentTask != null && !success)
                    {
                        FireMenualFail(currentTask, sdkException);
                    }
                }
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Export is going to be stuck in the queue! forever!");
            }
        }

        /// <summary>
        /// Reports a failed status for a task that never got a job. Only video tasks are reported;
        /// others return silently. Error is null when the caught exception was not a
        /// ClientSDKException.
        /// </summary>
        private void FireMenualFail(IReviewExportTask currentTask, ClientSDKException error)
        {
            if (!(currentTask is IReviewVideoExportTask))
            {
                return;
            }
            IReviewExportTaskFailedEventArgs taskFailedEventArgs = null;
            taskFailedEventArgs = new ReviewExportTaskFailedEventArgs
            {
                TaskStatus = ReviewTaskStatus.Failed,
                Error = error, 
                Task = currentTask
            };

            FireExportStatusChanged(taskFailedEventArgs);
        }

        /// <summary>
        /// Makes the same queue choice as DequeueExportTask but catches exceptions and reports them
        /// through the out parameters. The dequeued task is returned even on failure, so the caller
        /// can report which task failed.
        /// </summary>
        private IReviewExportTask DequeueNextExportTask(out bool success, out ClientSDKException cSDKException)
        {
            IReviewExportTask export = null;
            success = true;
            cSDKException = null;
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "DequeueExportTask - Start.");
                
                if (m_ExportingInvestigationStarted)
                {
                    if (this.m_InvestigationPendingExports.Count > 0)
                    {
                        // The count is tested before locking to avoid locking an empty queue, and
                        // again inside the lock because another thread may have emptied it in
                        // between.
                        lock (m_InvestigationPendingExports)
                        {
                            if (this.m_InvestigationPendingExports.Count > 0)
                            {
                                export = this.m_InvestigationPendingExports.Dequeue();
                                // Investigation tasks start regardless of m_ExportTasks, so
                                // several can run at once.
                                this.InnerExport(export as IReviewVideoExportTask);
                            }
                        }
                    }
                    else
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "DequeueExportTask, nothing to Deuque.");
                }
                else
                {
                    if (this.m_PendingExports.Count > 0)
                    {
                        lock (this.m_PendingExports)
                        {
                            if (this.m_PendingExports.Count > 0 )
                            {
                                // This gate keeps the regular queue to one tracked video export at
                                // a time. The task stays queued while any export is tracked.
                                if (m_ExportTasks.Count == 0)
                                {
                                    export = this.m_PendingExports.Dequeue();
                                    IReviewVideoExportTask videoTask = export as IReviewVideoExportTask;
                                    if (null != videoTask)
                                    {
                                        this.InnerExport(videoTask);
                                    }
                                    else
                                    {
                                        // Tasks that are not video tasks export themselves and add
                                        // nothing to m_ExportTasks, so they do not block the next
                                        // regular task.
                                        export.Export();
                                    }
                                }
                                else
                                {
                                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, $"DequeueExportTask, m_ExportTasks.Count: {m_ExportTasks.Count}");
                                }
                            }
                        }
                    }
                    else
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "DequeueExportTask, nothing to Deuque.");

                }
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.ToString());
                success = false;
                // Only SDK exceptions are passed out; any other type becomes null, and the failure
                // event then carries no error.
                cSDKException = exception as ClientSDKException;
            }
            return export;
        }


        /// <summary>
        /// Starts at most one task from the current queue, under the same rules as the private
        /// DequeueNextExportTask. Exceptions are logged and rethrown to the caller.
        /// </summary>
        private void DequeueExportTask()
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "DequeueExportTask - Start.");
         
                
                if (m_ExportingInvestigationStarted)
                {
                    if (this.m_InvestigationPendingExports.Count > 0)
                    {
                        lock (m_InvestigationPendingExports)
                        {
                            if (this.m_InvestigationPendingExports.Count > 0)
                            {
                                IReviewVideoExportTask export = this.m_InvestigationPendingExports.Dequeue();
                                this.InnerExport(export);
                            }
                        }
                    }
                    else
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "DequeueExportTask, nothing to Deuque.");
                }
                else
                {
                    if (this.m_PendingExports.Count > 0)
                    {
                        lock (this.m_PendingExports)
                        {
                            if (this.m_PendingExports.Count > 0 )
                            {
                                if (m_ExportTasks.Count == 0 )
                                {
                                    IReviewExportTask export = this.m_PendingExports.Dequeue();
                                    IReviewVideoExportTask videoTask = export as IReviewVideoExportTask;
                                    if (null != videoTask)
                                    {
                                        this.InnerExport(videoTask);
                                    }
                                    else
                                    {
                                        export.Export();
                                    }
                                }
                                else
                                {
                                    ReviewHelper.Instance.WriteToLog(TraceLevel.Info, $"DequeueExportTask, m_ExportTasks.Count: {m_ExportTasks.Count}");
                                }
                            }
                        }
                    }
                    else
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "DequeueExportTask, nothing to Deuque.");

                }
            }
            catch (Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }

        /// <summary>
        /// Serialised on locker. It attaches the site's status handler, converts the camera and
        /// options, creates the job on the site's export manager, and tracks the task under the
        /// job's resource ID. The handler is attached before the job is created, so the job's
        /// status events have somewhere to go.
        /// </summary>
        private void InnerExport(IReviewVideoExportTask task)
        {
            try
            {
                bool lockWasTaken = false;
                try
                {
                    Monitor.Enter(locker, ref lockWasTaken);

                    RegisterToExportEvents(task.SiteID);
                    ICamera camera = Translator.Translate<ICamera>(task.Camera);
                    // Starts with no flags; each selected option below adds one.
                    ExportOptions prefs = 0;

                    // BurnBackupPlayer option
                    if ((task.Options & ReviewExportOptions.BurnBackupPlayer) == ReviewExportOptions.BurnBackupPlayer)
                    {
                        if (!task.IsCDorDVD) // If the export is to CD_DVD then the codec shouldn't be there, please see SRS article of Video6.4.12
                        {
                            // A plain assignment works here because prefs is still empty. Example:
                            // BurnBackupPlayer with BurnReviewPlayer to a hard drive gives
                            // ExportCodec plus ExportReviewFiles. The same options to a disc give
                            // only ExportReviewFiles.
                            prefs = ExportOptions.ExportCodec;
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "ReviewExportOptions.ExportCodec, codec export = true");
                        }
                        else
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning,
                                "ReviewExportOptions.ExportCodec to a CD_DVD codec export = false");
                        }
                    }
                    // BurnAssociatedImages option
                    if ((task.Options & ReviewExportOptions.BurnAssociatedImages) ==
                        ReviewExportOptions.BurnAssociatedImages)
                    {
                        prefs |= ExportOptions.ExportSnapshots;
                    }
                    // BurnStandardPlayer option
                    if ((task.Options & ReviewExportOptions.BurnReviewPlayer) ==
                        ReviewExportOptions.BurnReviewPlayer)
                    {
                        prefs |= ExportOptions.ExportReviewFiles;
                    }

                    var exportManager = GetExportManager(task.SiteID);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning,$"PRE CreateExport (CSDK obj) Start:{task.Start}, End:{task.End}");
                    // The job is created on the site's manager with the task's time range and file
                    // name. The returned job's resource ID becomes the task's identity from this
                    // point on.
                    var exportJob = exportManager.CreateExport(camera, task.Start, task.End, task.FileName, prefs);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning,$"POST CreateExport (CSDK obj) Start:{task.Start}, End:{task.End}");
                    task.ResourceID = exportJob.ResourceID;
                    // The job object is stored with the task under a fixed key, so the task
                    // carries its job from here on.
                    task.ExtensionData.Add("NextivaExportJob", exportJob);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - TaskID to export " + task.ResourceID);
                    // Tracking the task lets status events find it and blocks the regular queue
                    // until a final state or a cancel removes it.
                    m_ExportTasks.Add(task.ResourceID, task);
                }
                finally
                {
                    // The lock is released only if Monitor.Enter actually acquired it.
                    if (lockWasTaken)
                        Monitor.Exit(locker);
                }
            }
            catch (Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }

        /// <summary>
        /// With the queue setting on, every export goes through QueueExport. With it off, video
        /// tasks start at once however many are running, and other tasks export themselves.
        /// </summary>
        public void Export(IReviewExportTask task)
        {
            if (this.ExportPandingQueueEnabled)
            {
                this.QueueExport(task);
                return;
            }
            IReviewVideoExportTask videoTask = task as IReviewVideoExportTask;
            if (null != videoTask)
            {
                this.InnerExport(videoTask);
            }
            else
            {
                task.Export();
            }
        }


        /// <summary>
        /// Invoked on export job status change
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">The e.</param>
        private  void ExportManager_ExportJobStatus(object sender, ExportJobStatusEventArgs e)
        {
            // Receives status for every job on each registered site. Jobs not in m_ExportTasks,
            // such as ones removed by CancelExport, are ignored. Tracked jobs are saved while in
            // progress; after a final state they are untracked and the next export is dequeued.
            // The status is then republished for the task.
            try
            {
                string txt = string.Format("Export Job Status {0} TaskID {1}", e.ExportJobStatus.State.ToString(), e.ExportJobStatus.ExportJob.ResourceID);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, txt);

                IExportJobStatus exportJobStatus = e.ExportJobStatus;

                if (!this.m_ExportTasks.Keys.Contains(exportJobStatus.ExportJob.ResourceID))
                    return;
                
                IReviewVideoExportTask reviewVideoExportTask = m_ExportTasks[exportJobStatus.ExportJob.ResourceID];
                Exception exportFailed = null;
                switch (exportJobStatus.State)
                {
                    case ExportJobState.Succeeded:
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Inside ExportManager_ExportJobStatus. setting folder to: " + reviewVideoExportTask.Destination);
                        // ExportHelper.Folder is shared static state, so it is set to this task's
                        // destination right before the helper calls that follow.
                        ExportHelper.Folder = reviewVideoExportTask.Destination;
                        try
                        {
                        ExportHelper.CreateStandardAvi(reviewVideoExportTask);
                        ExportHelper.AddPanamorphInfoToFile(reviewVideoExportTask);
                        // Non-disc exports get the autorun, codec and HTML validation tool copied
                        // next to the video. A failure of the review-file export is kept as the
                        // error while the other steps finish.
                        if (!reviewVideoExportTask.IsCDorDVD)
                        {
                            ExportHelper.CopyAutoRunFiles(reviewVideoExportTask);
                            ExportHelper.CopyCodecFiles(reviewVideoExportTask);
                            IPOSManagerService svc = this.WorkItem.Services.Get<IPOSManagerService>();
                            if (svc != null)
                            {
                                svc.CopyHTMLValidateTool(reviewVideoExportTask.Destination);
                            }
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "This is NOT CD export, copying Codec + Autorun");
                            if ((reviewVideoExportTask.Options & ReviewExportOptions.BurnReviewPlayer) ==
                                ReviewExportOptions.BurnReviewPlayer)
                            {
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Exporting Review files");
                                IReviewExportService reviewExport = this.WorkItem.Services.Get<IReviewExportService>();
                                try
                                {
                                    reviewExport.ExportReviewFiles(reviewVideoExportTask.Destination);
                                }
                                catch (Exception reviewException)
                                {
                                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, reviewException.ToString());
                                    exportFailed = reviewException;
                                }
                            }
                        }
                        else
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Warning,
                                "This is CD export, NOT copying Codec + Autorun");
                        }

                        // A disc export done on the server side also gets the autorun and codec
                        // files, and the HTML tool goes to the staging folder.
                        if (reviewVideoExportTask.IsCDorDVD && reviewVideoExportTask.ServerSideExport)
                        {
                            ExportHelper.CopyAutoRunFiles(reviewVideoExportTask);
                            ExportHelper.CopyCodecFiles(reviewVideoExportTask);
                            IPOSManagerService svc = this.WorkItem.Services.Get<IPOSManagerService>();
                            if (svc != null)
                            {
                                svc.CopyHTMLValidateTool(reviewVideoExportTask.TempDestination);
                            }
                        }
                        }
                        catch (Exception postException)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, postException.ToString());
                            exportFailed = postException;
                        }
                        // The entry is removed before dequeuing because the regular queue starts a
                        // task only while m_ExportTasks is empty. In the reverse order the next
                        // task would keep waiting.
                        this.m_ExportTasks.Remove(exportJobStatus.ExportJob.ResourceID);
                        this.DequeueNextExportTask();
                        break;
                    case ExportJobState.InProgress:
                        // Each InProgress event asks the site to save the job's output to its
                        // destination.
                        this.SaveExport(reviewVideoExportTask);
                        break;
                    case ExportJobState.Canceled:
                    // Canceled and Failed share one path: untrack the job and start the next one.
                    // The failure details are added to the published args below.
                    case ExportJobState.Failed:
                        this.m_ExportTasks.Remove(exportJobStatus.ExportJob.ResourceID);
                        this.DequeueNextExportTask();
                        break;
                }
                IReviewExportTaskChangedEventArgs args = null;

                // A job failure is logged with its explanation and translated into failure args.
                // Every other state is translated into plain change args.
                if (exportJobStatus.State == ExportJobState.Failed)
                {
                    IExportJobFailedStatus jobFailed = e.ExportJobStatus as IExportJobFailedStatus;
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, jobFailed.FailureExplanation.ToString());

                    args = Translator.Translate<IReviewExportTaskFailedEventArgs>(jobFailed);
                }
                else
                {
                    args = Translator.Translate<IReviewExportTaskChangedEventArgs>(exportJobStatus);
                }
                // A post-processing error replaces the translated args, so subscribers see Failed
                // even though the job itself succeeded.
                if (exportFailed != null)
                {
                    args = new ReviewExportTaskFailedEventArgs()
                    {
                        TaskStatus = ReviewTaskStatus.Failed,
                        Error = exportFailed
                    };
                }

                // The task is attached only after translation, so every published args object
                // refers to the tracked task.
                args.Task = reviewVideoExportTask;
                FireExportStatusChanged(args);
            }
            catch (Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.ToString());
                throw;
            }
        }

        /// <summary>
        /// Wraps the args and fires ExportTaskStatusChanged with global scope through this
        /// service's own work item.
        /// </summary>
        private void FireExportStatusChanged(IReviewExportTaskChangedEventArgs args)
        {
            EventArgs<IReviewExportTaskChangedEventArgs> eventArgs = new EventArgs<IReviewExportTaskChangedEventArgs>(args);

            m_WorkItem.EventTopics["ExportTaskStatusChanged"].Fire(this, eventArgs, m_WorkItem,
                PublicationScope.Global);
        }

        /// <summary>
        /// Asks the site to save the job. Disc exports save to TempDestination. Review-player
        /// exports outside investigations append "ExportedMedia" with no separator, so "D:\Exp\"
        /// gives "D:\Exp\ExportedMedia".
        /// </summary>
        private void SaveExport(IReviewVideoExportTask job)
        {
            try
            {
                var exportJob = Translator.Translate<IExportJob>(job);
                var exportManager = GetExportManager(job.SiteID);

                string tempdestination = job.Destination;
                if (job.IsCDorDVD)
                {
                    tempdestination = job.TempDestination;
                }
                if ((job.Options & ReviewExportOptions.BurnReviewPlayer) ==
                    ReviewExportOptions.BurnReviewPlayer && !job.IsInvestigation)
                {
                    tempdestination = tempdestination + "ExportedMedia";
                }
                exportManager.SaveExport(exportJob, tempdestination);
            }
            catch (ClientSDKException cSDKException)
            {
                // An SDK failure is logged, then the task is failed and the queue moves on. Other
                // exceptions propagate to the status handler, which logs and rethrows.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, cSDKException.Message);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error,
                    "Critical error, save failed trying to continue rest of the exports");
                HandleSaveExportFailed(job, cSDKException);
            }
            catch (Exception exception)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exception.Message);
                throw;
            }
        }


        /// <summary>
        /// Acts only when the pending-queue setting is on. It untracks the task, reports it failed
        /// and starts the next export. With the setting off, only the caller's log entry records
        /// the failure.
        /// </summary>
        private void HandleSaveExportFailed(IReviewVideoExportTask job, ClientSDKException csdkE)
        {
            try
            {
                if (this.ExportPandingQueueEnabled)
                {
                    if (this.m_ExportTasks.ContainsKey(job.ResourceID))
                    {
                        this.m_ExportTasks.Remove(job.ResourceID);
                    }

                    this.FireMenualFail(job, csdkE);
                    this.DequeueNextExportTask();
                }
            }
            catch (Exception Error)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.Message);
                return;
            }

        }
        /// <summary>
        /// Processes each investigation in turn. SaveXML copies the Investigation.xml just written
        /// by ExportMetaData, so the two calls must stay in this order within each iteration.
        /// </summary>
        public void ExportMetaData(SynchronizedList<ExportInvestigationInfo> invJobsCopy)
        {
            foreach (ExportInvestigationInfo exportInvestigationInfo in invJobsCopy)
            {
                this.ExportMetaData(exportInvestigationInfo);

                /*save task for XML file*/
                SaveXML(exportInvestigationInfo);
            }
        }

        /// <summary>
        /// When the IncludeInvestigationAttachmentFile setting is on, copies the startup-folder
        /// Investigation.xml to the export target. The copy is named after the report: "Case 1.2
        /// 10:30.html" becomes "Case 1_2 10_30.xml".
        /// </summary>
        private void SaveXML(ExportInvestigationInfo info)
        {
            try
            {
                if (ReviewHelper.Instance.Settings.GetBoolean("IncludeInvestigationAttachmentFile"))
                {
                    string documentPath = Application.StartupPath + "\\Investigation.xml";
                    XmlDocument doc = new XmlDocument();
                    // With a null resolver, no external DTDs or entities are fetched while the
                    // document loads.
                    doc.XmlResolver = null;
                    doc.Load(documentPath);
                    // If the name contains no ".html", the index is -1 and Remove throws. The
                    // catch below then shows the message box.
                    int i = info.FileName.LastIndexOf(".html");
                    string fileName = info.FileName.Remove(i, info.FileName.Length - i);
                    fileName = fileName.Replace(".", "_").Replace(":", "_");
                    string extension = "xml";

                    // Disc exports write to the staging folder. The folder and name are
                    // concatenated directly, so the folder needs its trailing separator.
                    string filePathandName = info.IsCDorDVD == true ? String.Format("{0}{1}.{2}", info.TempDestination, fileName, extension) : String.Format("{0}{1}.{2}", info.Destination, fileName, extension);

                    doc.Save(filePathandName);
                }
            }
            catch (Exception Error)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(Error.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.Message);
            }
        }
        /// <summary>
        /// Builds the report document in a fixed order: the investigation, then files, images,
        /// videos, alarms, receipts, faces and child investigations. It saves the document to the
        /// startup folder and renders it to HTML. Any exception, including a missing key in the
        /// Files, Images, Receipts or Faces maps, shows one message box and ends the report.
        /// </summary>
        public void ExportMetaData(ExportInvestigationInfo exportInvestigationInfo)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - ExportMetaData");
                
                XmlDocument doc = new XmlDocument();

                // The root is the document's only child, so doc.FirstChild below refers to this
                // same node.
                XmlNode node = doc.AppendChild(doc.CreateNode(XmlNodeType.Element, "InvestigationDS", doc.NamespaceURI));

                this.WriteInvestigation(doc, doc.FirstChild, exportInvestigationInfo.Investigation);

                IEnumerable<IReviewInvestigationFileAttachment> fileAttach = exportInvestigationInfo.Investigation.FileAttachments;
                foreach (IReviewInvestigationFileAttachment attach in fileAttach)
                {
                    this.WriteInvestigationFile(exportInvestigationInfo, doc, doc.FirstChild, attach);
                }

                IEnumerable<IReviewInvestigationImageAttachment> imageAttach = exportInvestigationInfo.Investigation.ImageAttachments;
                foreach (IReviewInvestigationImageAttachment attach in imageAttach)
                {
                    // The exported image path is found by the attachment's resource ID. A missing
                    // key throws and ends the report.
                    this.WriteInvestigationImage("InvestigationImageAttachment", doc, doc.FirstChild, attach.Description, attach.CreatedBy.Name, exportInvestigationInfo.Images[attach.ResourceID].ToString());
                }

                IEnumerable<IReviewInvestigationVideoAttachment> videoAttach = exportInvestigationInfo.Investigation.VideoAttachments;
                foreach (IReviewInvestigationVideoAttachment attach in videoAttach)
                {
                    // The video name is built from times converted with the current time-zone
                    // mode. It has to match a CameraInfo title, or WriteInvestigationVideo leaves
                    // the clip out.
                    string exportedName = ExportHelper.GetMediaFileName(attach.Camera, GetLocalTime(attach.Start, attach.SiteID), GetLocalTime(attach.End,attach.SiteID), attach.DigitalPresetName);

                    this.WriteInvestigationVideo(exportInvestigationInfo, doc, doc.FirstChild,
                    attach.Start, attach.End, attach.SiteID, attach.Description, exportedName, attach.CreatedBy.Name);

                }

                IEnumerable<IReviewInvestigationAlarmAttachment> alarmAttach = exportInvestigationInfo.Investigation.AlarmAttachments;
                foreach (IReviewInvestigationAlarmAttachment attach in alarmAttach)
                {
                    this.WriteInvestigationAlarmVideo(exportInvestigationInfo, doc, doc.FirstChild, attach);
                }

                foreach (ReceiptInformation receiptInfo in exportInvestigationInfo.ReceiptInfo)
                {
                    IReviewInvestigationReceiptAttachment attach = receiptInfo.FileAttachment;

                    if (attach.receipt != null)
                    {
                        this.WriteInvestigationReceipt(exportInvestigationInfo, doc, doc.FirstChild, attach);

                        // Each camera clip of a receipt is named with the receipt name as a
                        // prefix, then checked by VerifyValidName, before being matched against
                        // the exported titles.
                        foreach (IReviewReceiptVideoAttachment cameraVideo in attach.receipt.Cameras)
                        {
                            string exportedName = ExportHelper.GetMediaFileName(cameraVideo.Camera, cameraVideo.Start, cameraVideo.End, null);
                            exportedName = ExportHelper.VerifyValidName(receiptInfo.Name + exportedName);

                            this.WriteInvestigationVideo(exportInvestigationInfo, doc, doc.FirstChild,
                            cameraVideo.Start, cameraVideo.End, cameraVideo.SiteID, cameraVideo.Name, exportedName, "");
                        }
                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error,
                            "IReviewReceipt object is null. class: 'ExportManagerService.cs', function: 'ExportMetaData'");
                    }
                }

                foreach (FaceFinderInformation FaceFinderInfo in exportInvestigationInfo.FaceFinderInfo)
                {
                    IReviewInvestigationFaceCropAttachment attach = FaceFinderInfo.FileAttachment;

                    // A face attachment without a file name is logged and skipped along with its
                    // videos.
                    if (attach.FileName != null)
                    {
                        this.WriteInvestigationImage("InvestigationFaceAttachment", doc, doc.FirstChild, attach.Description, attach.CreatedBy.Name, exportInvestigationInfo.Faces[attach.ResourceID].ToString());

                        foreach (IReviewFaceCropVideoAttachment cameraVideo in attach.VideoAttachments)
                        {
                            string exportedName = ExportHelper.GetMediaFileName(cameraVideo.Camera, cameraVideo.Start, cameraVideo.End, null);
                            exportedName = ExportHelper.VerifyValidName(exportedName);
                            this.WriteInvestigationVideo(exportInvestigationInfo, doc, doc.FirstChild,
                                cameraVideo.Start, cameraVideo.End, cameraVideo.SiteID, cameraVideo.Name, exportedName, attach.CreatedBy.Name);
                        }
                    }
                    else
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error,
                            "FaceFinder object is null. class: 'ExportManagerService.cs', function: 'ExportMetaData'");
                    }
                }

                IEnumerable<IReviewInvestigation> investigationCollection = exportInvestigationInfo.Investigation.ChildrenInvestigations;

                foreach (IReviewInvestigation inv in investigationCollection)
                {
                    this.WriteChildInvestigation(exportInvestigationInfo, doc, doc.FirstChild, inv);
                }

                // The namespace attribute is added to the root only after all content has been
                // built.
                XmlAttribute att = doc.CreateAttribute("xmlns");
                att.Value = "http://www.tempuri.org/InvestigationDS.xsd";
                node.Attributes.Append(att);

                // Each call overwrites this single shared file. GenerateHTML and SaveXML read it
                // from the same path, so it must be saved before either one runs.
                doc.Save(Application.StartupPath + "\\Investigation.xml");

                this.GenerateHTML(exportInvestigationInfo);
            }
            catch (Exception Error)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("failed to create html"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.Message.ToString());
            }
        }

        /// <summary>
        /// Loads Investigation.xml and the template chosen by the ResourceName setting and the
        /// adjusted culture. For example, "Review" with "fr-FR" gives
        /// Xsl\Review.fr-FR.Investigation.xsl. The output goes to the destination, or the staging
        /// folder for discs, and is then signed.
        /// </summary>
        private void GenerateHTML(ExportInvestigationInfo exportInvestigationInfo)
        {
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "Export - GenerateHTML to {0}", exportInvestigationInfo.Destination);
            string docName = string.Empty;
            try
            {
                XPathDocument docXPath = new XPathDocument(Application.StartupPath + "\\Investigation.xml");
                XslCompiledTransform xsl = new XslCompiledTransform();
                string templateName = ReviewHelper.Instance.Settings.GetString("ResourceName");
                string culture = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
                culture = ReviewHelper.Instance.GetLocalByLanguage(culture, templateName);
                
                xsl.Load(Application.StartupPath + "\\Xsl\\" + templateName + "." + culture + ".Investigation.xsl");
                string fileName = exportInvestigationInfo.FileName;

                // ".html" is added when the name lacks it, in any letter case. The replacements
                // below then strip path and wildcard characters: "Case:1/2" becomes
                // "Case:1/2.html", then "Case12.html".
                if (!fileName.ToLower().EndsWith(".html"))
                    fileName += ".html";
                fileName = fileName.Replace("\\", "").Replace("/", "").Replace(":", "").Replace("*", "").Replace("?", "").Replace("<", "").Replace(">", "").Replace("|", "");

                // These cultures need characters outside ISO-8859-1, so the file is written as
                // UTF-16. Disc exports write to the staging folder, as in the other branch.
                if ((culture == "ja-JP") || (culture == "ko-KR") || (culture == "zh-CN") || (culture == "ru-RU"))
                {
                    docName = (exportInvestigationInfo.IsCDorDVD ? exportInvestigationInfo.TempDestination : exportInvestigationInfo.Destination) + fileName;
                    XmlTextWriter writer = new XmlTextWriter(docName, new UnicodeEncoding());
                    xsl.Transform(docXPath, writer);
                    writer.Close();
                }
                else
                {
                    XmlTextWriter writer;
                    if (!exportInvestigationInfo.IsCDorDVD)
                    {
                        // All other cultures are written as ISO-8859-1.
                        writer = new XmlTextWriter(exportInvestigationInfo.Destination + fileName, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                        docName = exportInvestigationInfo.Destination + fileName;
                    }
                    else
                    {
                        writer = new XmlTextWriter(exportInvestigationInfo.TempDestination + fileName, System.Text.Encoding.GetEncoding("ISO-8859-1"));
                        docName = exportInvestigationInfo.TempDestination + fileName;
                    }
                    xsl.Transform(docXPath, writer);
                    writer.Close();
                }
            }
            catch (Exception Error)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error creating html file ") + ReviewLocalizationManager.Instance.LocalizeString(Error.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, Error.Message.ToString());
            }            
            finally
            {
                // The finally block runs after an error too. docName is set before the transform,
                // so a partly written file is also signed and gets the validation tool beside it.
                if (!string.IsNullOrEmpty(docName))
                {
                    if (File.Exists(docName))
                    {
                        IPOSManagerService svc = this.WorkItem.Services.Get<IPOSManagerService>();
                        if (svc != null)
                        {
                            if (svc.AuthenticateHTML(docName, true))
                            {
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "HTML Signature was added successfully to " + docName.ToString());
                            }
                            else
                            {
                                ExtendedMessageBox.ShowMessage("Couldn't add signature to the HTML:" + docName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Adding HTML Signature to " + docName.ToString() + " has failed");
                            }
                            svc.CopyHTMLValidateTool(Path.GetDirectoryName(docName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one child row. The link is the child's name, a backslash and the file name of the
        /// child export whose investigation name matches. If several match, the last one is used;
        /// if none match, the link is empty.
        /// </summary>
        private void WriteChildInvestigation(ExportInvestigationInfo exportInvestigationInfo, XmlDocument doc, XmlNode node, IReviewInvestigation inv)
        {
            XmlElement ele = doc.CreateElement("proc_InvestigationChild");
            XmlElement attach = doc.CreateElement("InvestigationName");
            attach.InnerText = inv.Name;

            XmlElement attach1 = doc.CreateElement("InvestigationLink");
            
            
            foreach (ExportInvestigationInfo exportInv in exportInvestigationInfo.ChildrenInvestigations)
            {
                if (exportInv.Investigation.Name == inv.Name)
                {
                    attach1.InnerText = inv.Name + "\\" + exportInv.FileName;
                }
            }

            XmlElement attach2 = doc.CreateElement("InvestigationCreatedBy");
            attach2.InnerText = inv.CreatedBy.Name;
            XmlElement attach3 = doc.CreateElement("InvestigationCreationTime");
            attach3.InnerText = inv.CreationTime.ToString();
            XmlElement attach4 = doc.CreateElement("InvestigationDescription");
            attach4.InnerText = inv.Description;
            ele.AppendChild(attach);
            ele.AppendChild(attach1);
            ele.AppendChild(attach2);
            ele.AppendChild(attach3);
            ele.AppendChild(attach4);

            node.AppendChild(ele);
        }

        /// <summary>
        /// Adds an alarm row with its details and annotation, then one instruction element per
        /// attachment. Video entries appear only for clips that were exported. Image entries need
        /// an AlarmImages entry for their resource ID.
        /// </summary>
        private void WriteInvestigationAlarmVideo(ExportInvestigationInfo exportInvestigationInfo, XmlDocument doc, XmlNode node, IReviewInvestigationAlarmAttachment attach)
        {
            XmlElement ele = doc.CreateElement("InvestigationAlarmAttachments");
            XmlElement attach1 = doc.CreateElement("Title");
            attach1.InnerText = attach.Name;

            XmlElement attach2 = doc.CreateElement("srcDescr");
            attach2.InnerText = attach.Alarm.Description;

            XmlElement attach3 = doc.CreateElement("responseDesc");
            attach3.InnerText = attach.Alarm.Response;

            XmlElement attach4 = doc.CreateElement("userName");
            attach4.InnerText = attach.CreatedBy.Name;

            XmlElement attach5 = doc.CreateElement("priority");
            attach5.InnerText = attach.Alarm.Priority.ToString();

            XmlElement attach6 = doc.CreateElement("Reviewed");
            // "1" only for AlarmState.WasReview; every other state gives "0".
            attach6.InnerText = attach.Alarm.State == AlarmState.WasReview ? "1" : "0";

            XmlElement attach8 = doc.CreateElement("annotation");
            attach8.InnerText = attach.Description;

            ele.AppendChild(attach1);
            ele.AppendChild(attach2);
            ele.AppendChild(attach3);
            ele.AppendChild(attach4);
            ele.AppendChild(attach5);
            ele.AppendChild(attach6);
            ele.AppendChild(attach8);
            
            foreach (IReviewAttachment ra in attach.Alarm.Attachments)
            {
                if (ra is IReviewVideoAttachment)
                {
                    IReviewVideoAttachment av = ra as IReviewVideoAttachment;
                    string exportedName = ExportHelper.GetMediaFileName(av.Camera, av.Start, av.End, null);

                    if (!this.FileWasExported(exportInvestigationInfo, exportedName))
                    {
                        continue;
                    }
                    XmlElement attach11 = doc.CreateElement("recordingInstructions");
                    XmlElement attach12 = doc.CreateElement("InvestigationAlarmAttachmentKey");
                    attach12.InnerText = attach.ResourceID;

                    XmlElement attach13 = doc.CreateElement("StartTime");
                    // These times use the machine's local zone in round-trip format, unlike
                    // WriteInvestigationVideo, which converts with the site's camera zone.
                    attach13.InnerText = av.Start.ToLocalTime().ToString("o");

                    XmlElement attach14 = doc.CreateElement("EndTime");
                    attach14.InnerText = av.End.ToLocalTime().ToString("o");

                    XmlElement attach15 = doc.CreateElement("Title");
                    attach15.InnerText = ExportHelper.GetMediaFileName(av.Camera, av.Start, av.End, null);

                    attach11.AppendChild(attach12);
                    attach11.AppendChild(attach13);
                    attach11.AppendChild(attach14);
                    attach11.AppendChild(attach15);
                    ele.AppendChild(attach11);
                }
                // The tests are separate ifs, not else-ifs, so an attachment matching more than
                // one interface adds more than one element. A file attachment that is not an alarm
                // file attachment fails the cast and is skipped.
                if (ra is IReviewFileAttachment)
                {
                    IReviewAlarmFileAttachment afa = ra as IReviewAlarmFileAttachment;
                    if (afa != null)
                    {
                        XmlElement attach11 = doc.CreateElement("fileInstructions");
                        XmlElement attach12 = doc.CreateElement("InvestigationFileAttachmentID");
                        attach12.InnerText = afa.ResourceID;

                        XmlElement attach13 = doc.CreateElement("FileName");
                        attach13.InnerText = afa.FileName;

                        attach11.AppendChild(attach12);
                        attach11.AppendChild(attach13);
                        ele.AppendChild(attach11);
                    }
                }
                if (ra is IReviewAlarmImageAttachment)
                {
                    IReviewAlarmImageAttachment aia = ra as IReviewAlarmImageAttachment;
                    XmlElement attach11 = doc.CreateElement("imageInstructions");
                    XmlElement attach12 = doc.CreateElement("InvestigationFileAttachmentID");
                    attach12.InnerText = aia.ResourceID;

                    XmlElement attach13 = doc.CreateElement("FileName");
                    // A missing key throws and aborts the whole report.
                    attach13.InnerText = exportInvestigationInfo.AlarmImages[aia.ResourceID].ToString();

                    XmlElement attach14 = doc.CreateElement("Annotation");
                    attach14.InnerText = aia.Description;

                    attach11.AppendChild(attach12);
                    attach11.AppendChild(attach13);
                    attach11.AppendChild(attach14);
                    ele.AppendChild(attach11);
                }
            }

            node.AppendChild(ele);
        }

        /// <summary>
        /// Converts with the time-zone mode currently set on the date-time manager. The result is
        /// used only for building media file names.
        /// </summary>
        private DateTime GetLocalTime(DateTime time, string siteId)
        {
            return ReviewHelper.Instance.DateTimeManager.ToLocalTime(time, siteId, ReviewHelper.Instance.DateTimeManager.TimeZoneMode);
        }

        /// <summary>
        /// Adds a video row only when a file with this exact title was exported. The displayed
        /// times use the given siteId and camera time-zone mode.
        /// </summary>
        private void WriteInvestigationVideo(ExportInvestigationInfo exportInvestigationInfo, XmlDocument doc, XmlNode node, DateTime start, DateTime end, string siteId, string description, string videoTitle, string createdBy)
        {
            if (!this.FileWasExported(exportInvestigationInfo, videoTitle))
            {
                return;
            }
            XmlElement ele = doc.CreateElement("InvestigationVideoAttachment");
            XmlElement attach1 = doc.CreateElement("StartTime");
            // The displayed time always uses the camera zone, while names come from GetLocalTime's
            // current mode, so the two can differ.
            attach1.InnerText = ReviewHelper.Instance.DateTimeManager.ToLocalTime(start,siteId,ReviewTimeZoneMode.Camera).ToString("o");

            XmlElement attach2 = doc.CreateElement("EndTime");
            attach2.InnerText = ReviewHelper.Instance.DateTimeManager.ToLocalTime(end, siteId, ReviewTimeZoneMode.Camera).ToString("o");

            XmlElement attach3 = doc.CreateElement("Annotation");
            attach3.InnerText = description;

            XmlElement attach4 = doc.CreateElement("name");
            attach4.InnerText = createdBy;

            XmlElement attach5 = doc.CreateElement("Title");
            attach5.InnerText = videoTitle;

            ele.AppendChild(attach1);
            ele.AppendChild(attach2);
            ele.AppendChild(attach3);
            ele.AppendChild(attach4);
            ele.AppendChild(attach5);
            node.AppendChild(ele);
        }

        /// <summary>
        /// Linear, case-sensitive search for an exact title among the exported cameras. An empty
        /// CameraInfo list gives false.
        /// </summary>
        private bool FileWasExported(ExportInvestigationInfo exportInvestigationInfo, string videoTitle)
        {
            for (int i = 0; i < exportInvestigationInfo.CameraInfo.Count; i++)
            {
                if (exportInvestigationInfo.CameraInfo[i].VideoTitle == videoTitle)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// The exported file name comes from the Files map by resource ID; a missing key throws.
        /// Child order is ID, FileName, name, Annotation, Title.
        /// </summary>
        private void WriteInvestigationFile(ExportInvestigationInfo exportInvestigationInfo, XmlDocument doc, XmlNode node, IReviewInvestigationFileAttachment attach)
        {
            XmlElement ele = doc.CreateElement("proc_GetFileAttachments");
            XmlElement attach1 = doc.CreateElement("InvestigationFileAttachmentID");
            attach1.InnerText = attach.ResourceID;
            
            XmlElement attach2 = doc.CreateElement("FileName");
            attach2.InnerText = exportInvestigationInfo.Files[attach.ResourceID].ToString();
            
            XmlElement attach4 = doc.CreateElement("Annotation");
            attach4.InnerText = attach.Description;
            XmlElement attach5 = doc.CreateElement("Title");
            attach5.InnerText = attach.Name;
            XmlElement attach6 = doc.CreateElement("name");
            attach6.InnerText = attach.CreatedBy.Name;
            ele.AppendChild(attach1);
            ele.AppendChild(attach2);
            ele.AppendChild(attach6);
            ele.AppendChild(attach4);
            ele.AppendChild(attach5);
            node.AppendChild(ele);
        }

        /// <summary>
        /// The row is appended only when the receipt is present, with one displaytext element per
        /// line of receipt text. A null receipt drops the whole row and logs instead.
        /// </summary>
        private void WriteInvestigationReceipt(ExportInvestigationInfo exportInvestigationInfo, XmlDocument doc, XmlNode node, IReviewInvestigationReceiptAttachment attach)
        {
            XmlElement ele = doc.CreateElement("proc_GetFileAttachments");
            XmlElement attach1 = doc.CreateElement("InvestigationFileAttachmentID");
            attach1.InnerText = attach.ResourceID;

            XmlElement attach2 = doc.CreateElement("FileName");
            attach2.InnerText = exportInvestigationInfo.Receipts[attach.ResourceID].ToString();

            XmlElement attach6 = doc.CreateElement("name");
            attach6.InnerText = attach.CreatedBy.Name;
            ele.AppendChild(attach1);
            ele.AppendChild(attach2);
            ele.AppendChild(attach6);

            if (attach.receipt != null)
            {
                XmlElement receiptElement = doc.CreateElement("ReceiptText");

                foreach (string displayText in attach.receipt.DisplayText)
                {
                    XmlElement displayElement = doc.CreateElement("displaytext");
                    displayElement.InnerText = displayText;
                    receiptElement.AppendChild(displayElement);
                }

                ele.AppendChild(receiptElement);

                node.AppendChild(ele);
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error,
                    "IReviewReceipt object is null. class: 'ExportManagerService.cs', function: 'WriteInvestigationReceipt'");
            }
        }

        /// <summary>
        /// Title gets the same colon-to-dot and comma removal used when face files are written.
        /// FileName is that title without its extension: "Cam 10:15:30, 1.jpg" gives Title "Cam
        /// 10.15.30 1.jpg" and FileName "Cam 10.15.30 1".
        /// </summary>
        private void WriteInvestigationImage(string elementName, XmlDocument doc, XmlNode node, string description, string createdBy, string imagePath)
        {
            XmlElement ele = doc.CreateElement(elementName);

            XmlElement attach2 = doc.CreateElement("Annotation");
            attach2.InnerText = description;

            XmlElement attach3 = doc.CreateElement("Title");
            imagePath = imagePath.Replace(":", ".").Replace(",", "");
            attach3.InnerText = imagePath;

            XmlElement attach4 = doc.CreateElement("FileName");
            attach4.InnerText = Path.GetFileNameWithoutExtension(imagePath);

            XmlElement attach5 = doc.CreateElement("UserID");
            attach5.InnerText = createdBy;
            XmlElement attach6 = doc.CreateElement("name");
            attach6.InnerText = createdBy;
            
            ele.AppendChild(attach2);
            ele.AppendChild(attach3);
            ele.AppendChild(attach4);
            ele.AppendChild(attach5);
            ele.AppendChild(attach6);
            node.AppendChild(ele);
        }

        /// <summary>
        /// Adds the top investigation row. CreationTime is written with ToString, so its format
        /// follows the current culture.
        /// </summary>
        private void WriteInvestigation(XmlDocument doc, XmlNode node, IReviewInvestigation inv)
        {
            XmlElement ele = doc.CreateElement("Investigation");
            XmlElement attach = doc.CreateElement("Title");
            attach.InnerText = inv.Name;
            XmlElement attach1 = doc.CreateElement("Description");
            attach1.InnerText = inv.Description;
            XmlElement attach2 = doc.CreateElement("StartDate");
            attach2.InnerText = inv.CreationTime.ToString();
            XmlElement attach3 = doc.CreateElement("name");
            attach3.InnerText = inv.CreatedBy.Name;
            ele.AppendChild(attach);
            ele.AppendChild(attach1);
            ele.AppendChild(attach2);
            ele.AppendChild(attach3);
            node.AppendChild(ele);
        }

        /// <summary>
        /// Runs a WMI query for every logical disk and returns the live result collection, which is
        /// IDisposable.
        /// </summary>
        private ManagementObjectCollection GetDrives()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
            return searcher.Get();
        }

        /// <summary>
        /// A task with no job yet is removed from the pending queue. A started job is untracked
        /// first, so its later status events are ignored, and then canceled on its site. The
        /// finally block always tells the queue service and tries to start the next export, even
        /// after an error.
        /// </summary>
        public void CancelExport(IReviewExport export)
        {
            try
            {
                if (export != null)
                {
                    IReviewVideoExportTask task = export.Task;
                    var exportJob = Translator.Translate<IExportJob>(task);

                    var exportManager = GetExportManager(task.SiteID);

                    //can not cancel the export job since it isnt started yet!
                    if (exportJob == null)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Trying to cancel an export job before it is started");
                        //remove the job from the queue
                        RemoveJobFromPendingJobs(task);
                        return;
                    }

                    //remove the task from the list of exports
                    m_ExportTasks.Remove(exportJob.ResourceID);

                    exportManager.CancelExport(exportJob);
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed to cancel export : " + e.Message);
            }
            finally
            {
                if (export != null)
                {
                    this.ExportQueueManagerService.CancelExport(export);
                    DequeueExportTask();
                }
            }
        }

        /// <summary>
        /// Removes the unstarted task from the pending queue if present and logs the result, then
        /// tries to start the next export.
        /// </summary>
        private void RemoveJobFromPendingJobs(IReviewVideoExportTask task)
        {
            // The Contains and Remove calls run under the queue lock, so another dequeue cannot
            // take the task between the check and the removal.
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "RemoveJobFromPendingJobs started, removing a job that was not started!");
                if (this.m_PendingExports.Count > 0)
                {
                    lock (this.m_PendingExports)
                    {
                        if (this.m_PendingExports.Count > 0)
                        {
                            if (this.m_PendingExports.Contains(task))
                            {
                                bool success = this.m_PendingExports.Remove(task);
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, $"RemoveJobFromPendingJobs m_PendingExports.Removing Task success:{success}");
                            }
                            else
                            {
                                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "RemoveJobFromPendingJobs m_PendingExports not Contains");
                            }
                        }
                    }
                }
                // Runs even when the task was not found, so a queued task can start after the
                // cancel.
                this.DequeueExportTask();
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "RemoveJobFromPendingJobs completed");
            }
            catch(Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Lists the site's current export jobs, each translated into a review task. The site
        /// manager is used without a null check.
        /// </summary>
        public IList<IReviewVideoExportTask> GetExportJobs(string siteID)
        {
            List<IReviewVideoExportTask> exportJobs = new List<IReviewVideoExportTask>();
            var exportManager = GetExportManager(siteID);
            var res = exportManager.GetExportJobs();
            foreach (IExportJob exportJob in res)
            {
                IReviewVideoExportTask reviewVideoExportTask = Translator.Translate<IReviewVideoExportTask>(exportJob);
                exportJobs.Add(reviewVideoExportTask);
            }
            return exportJobs;
        }

        /// <summary>
        /// The conversion is done entirely by the registered translator.
        /// </summary>
        public IExportJobStatus GetExportJobStatus(IExportJob _exportJob)
        {
            return Translator.Translate<IExportJobStatus>(_exportJob);    
        }

        /// <summary>
        /// Resolved from the root work item on every access; it is not cached.
        /// </summary>
        public IInvestigationManagerService InvestigationManagerService
        {
            get { return WorkItem.RootWorkItem.Services.Get<IInvestigationManagerService>(); }
        }

        /// <summary>
        /// Read from the root work item state on every access. It is null if the entry is missing
        /// or has another type.
        /// </summary>
        public IReviewSite ReviewSite
        {
            get
            {
                return WorkItem.RootWorkItem.State["Site"] as IReviewSite;
            }
        }

        /// <summary>
        /// Resolved from m_WorkItem on each use, so replacing WorkItem changes which translator
        /// service is used.
        /// </summary>
        private IEntityTranslatorService Translator
        {
            get { return m_WorkItem.Services.Get<IEntityTranslatorService>(); }
        }

        /// <summary>
        /// Injected by the container. The setter replaces the work item used for services and event
        /// topics from then on.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set { m_WorkItem = value; }
        }

        /// <summary>
        /// A fixed drive requires the hard-drive privilege, and a removable drive or CD requires
        /// the removable-device privilege; each refusal returns a localized message. A CD also has
        /// to pass ValidateAdminPermission, which returns false with an empty message when it shows
        /// the admin dialog.
        /// </summary>
        public bool AnalyzeDriveType(string siteID, string path, out string message)
        {
            message = string.Empty;
            IAuthorizationManagerService authorizationManager = ReviewHelper.Instance.WorkItem.RootWorkItem.Services.Get(typeof(IAuthorizationManagerService)) as IAuthorizationManagerService;

            DriveTypes driveTypes = ExportHelper.GetDriveTypes(path);

            bool isUserAuthorizedToHD = authorizationManager.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.ExportToHardDrive, ReviewPermissions.Run);
            if (!isUserAuthorizedToHD && driveTypes == DriveTypes.FixedDrive)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, ("DriveType =  " + driveTypes.ToString()));
                message = ReviewLocalizationManager.Instance.LocalizeString("No permission to export to hard drive");
                return false;
            }
            //Windows 8.1 - For the moment, the returned drive type used to be removableOrCD instead of removable via SDK. Hence we need to distinguish these removable types.
            bool isUserAuthorizedToCD = authorizationManager.HasPrivilegePermissions(siteID, ReviewPrivilegeTypes.Operations.ExportToRemovableDevice, ReviewPermissions.Run);
            if (!isUserAuthorizedToCD)
            {
                if (driveTypes == DriveTypes.Removable || driveTypes == DriveTypes.CD)
                {
                    message = ReviewLocalizationManager.Instance.LocalizeString("No permission to export to removable device");
                    return false;
                }
            }
            return (driveTypes != DriveTypes.CD) || ValidateAdminPermission() ;
        }

        //To validate whether the current non admin user is able to do burn operations
        private bool ValidateAdminPermission()
        {
            // For a non-administrator on an XPOS system without the non-admin burn registry
            // update, it replaces any earlier copy of the admin-details view and shows a modal
            // copy. It returns false whatever the dialog result, so the burn has to be started
            // again afterwards.
            if (ExportHelper.IsXPOS() &&  ( !SecurityHelper.IsAnAdministrator()) && (!ExportHelper.RegistryAlreadyUpdatedForNonAdminBurn()))
            {
                if (WorkItem.SmartParts.Contains("GetAdminDetailsView"))
                {
                    WorkItem.SmartParts.Remove(WorkItem.SmartParts["GetAdminDetailsView"]);
                }
                GetAdminDetailsView ba = WorkItem.SmartParts.AddNew<GetAdminDetailsView>("GetAdminDetailsView");
                ExtendedWindowSmartPartInfo info = new ExtendedWindowSmartPartInfo();
                info.Title = ReviewLocalizationManager.Instance.LocalizeString("Non Admin Burning");
                info.Icon = SkinManager.Instance.GetIcon("ApplicationIcon.ico");
                info.Modal = true;
                info.MaximizeBox = false;
                info.MinimizeBox = false;
                info.FormBorderStyle = FormBorderStyle.FixedSingle;
                info.FormStartPosition = FormStartPosition.CenterParent;
                info.DockStyle = DockStyle.Fill;
                info.TopMost = true;

                WorkItem.Workspaces["ExtendedModalWindowAutoDispose"].Show(ba, info);
                return false;
            }
            return true;
        }
       
        /// <summary>
        /// Delegates entirely to the export queue service.
        /// </summary>
        public bool IsInBurnPhase()
        {
            return this.ExportQueueManagerService.IsInBurnPhase();
        }

        /// <summary>
        /// Returns true unconditionally; no state is checked.
        /// </summary>
        public bool CanStartServerExport()
        {
            return true;
        }

        #endregion Export
    }
}

/*
 * Drives a window for attaching recorded video from the current investigation's site to that
 * investigation. When the view is ready, the presenter reads the site ID and sets the time
 * controls. It also hooks the modal workspace's closing event so the window cannot be closed
 * during a search. GetAllCameraGroups fills the resource tree in stages from asynchronous
 * multi-site requests: camera groups, then a digital preset count, and only if that count is
 * positive, the presets themselves. On finish, AddVideosToInvestigation checks permission,
 * resolves ambiguous daylight-saving times and collects the checked nodes. It then runs
 * CheckForMissingVideos on a thread-pool thread. That method splits the selection into available
 * and missing clips and hands both lists to OnCheckForMissingVideosDone. That method moves back to
 * the UI thread, reports missing media, creates the attachments and fires events. The flag
 * m_canClose is shared between the two threads and blocks closing while the search runs.
 */
namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.WinForms;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Extensions;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree;
    using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
    using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
    using Syravex.Video.Modules.InvestigationManagement.Entities;

    /// <summary>
    /// Presenter class for <see cref="IVideoAttachmentView"/> window.
    /// </summary>
    public class VideoAttachmentViewPresenter : Presenter<IVideoAttachmentView>
    {
        /// <summary>
        /// Asynchronous method signature.
        /// </summary>
        /// <param name="obj">The state object from a <see cref="AsyncResult"/> callback source.</param>
        private delegate void GetAddVideosHandler(VideoAttachmentsData obj);

        # region Attributes

        /// <summary>
        /// Cancelled through AbortableThreadPool by OnAddVideoCancel, but only when it is not null.
        /// </summary>
        private Syravex.Video.Modules.Infrastructure.Interface.Extensions.WorkTask m_AddVideosTask;
        /// <summary>
        /// Fetched from the work item's services each time ready clips are turned into
        /// investigation attachments.
        /// </summary>
        private IInvestigationManagerService m_InvService;
        /// <summary>
        /// Site of the current investigation, set in OnViewReady. It is used for the permission
        /// check, time conversion and every tree request.
        /// </summary>
        private string m_CurrentSiteID;
        private bool m_CloseOnComplete;
        /// <summary>
        /// Guards GetAllCameraGroups against loading the tree twice. It is reset in OnViewReady and
        /// set by the camera-group or preset callback.
        /// </summary>
        private bool m_TreeLoaded;
        /// <summary>
        /// Starts true. It is cleared on the UI thread just before the background search starts and
        /// set again by CheckForMissingVideos on both its success and error paths. SmartPartClosing
        /// reads it to decide whether to block closing.
        /// </summary>
        private bool m_canClose = true;

        #endregion

        # region Properties

        /// <summary>
        /// When true, a finished search sets the parent form's DialogResult to OK, which closes the
        /// modal window. When false, the selection is cleared so another batch can be added.
        /// </summary>
        public bool CloseOnComplete
        {
            get { return m_CloseOnComplete; }
            set { m_CloseOnComplete = value; }
        }

        #endregion

        /// <summary>
        /// Called when the view is ready for the presenter to populate itself.
        /// </summary>
        public override void OnViewReady()
        {
            base.OnViewReady();

            // The work item is cast to the module's controlled work item to reach the controller
            // that holds the current investigation; a different work item type would throw here.
            InvestigationModuleController controller = ((ControlledWorkItem<InvestigationModuleController>)WorkItem).Controller;
            m_CurrentSiteID = controller.CurrentInvestigation.SiteID;

            // Needs m_CurrentSiteID, so it must run after the site ID is read.
            UpdateTimeDisplay();

            m_TreeLoaded = false;

            //Get the extended window workspace.
            ExtendedWindowWorkSpaceAutoDispose modalWorkspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;
            // The matching unsubscribe is in OnCloseView; without it the workspace would keep
            // calling this presenter after the view is gone.
            modalWorkspace.SmartPartClosing += SmartPartClosing;
        }

        /// <summary>
        /// Vetoes a close request for a smart part whose type name is exactly "AddAttachmentView"
        /// while a search is running, and tells the user to wait. Other smart parts, or this one
        /// once m_canClose is true, close normally.
        /// </summary>
        private void SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart.GetType().Name == "AddAttachmentView" && m_canClose == false)
            {
                e.Cancel = true;
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("View can't be closed while loading attachments. Please wait..."),
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        # region Private Methods

        /// <summary>
        /// Update time zone display.
        /// </summary>
        private void UpdateTimeDisplay()
        {
            DateTime deviceTime, localTime;

            // Workstation mode starts from the current UTC time; client-site mode replaces it
            // below with the site's own clock.
            deviceTime = DateTime.UtcNow;
            if (ReviewHelper.Instance.DateTimeManager.TimeZoneMode == ReviewTimeZoneMode.ClientSite)
            {
                // In client-site mode the site's system time is asked for and converted with the
                // site ID, so the controls show the site's wall-clock time rather than the
                // workstation's.
                deviceTime = SitesService.GetSiteSystemTime(m_CurrentSiteID);
                localTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(deviceTime, m_CurrentSiteID);
                View.initControlTimes(localTime);
            }
            else
            {
                localTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(deviceTime);
                View.initControlTimes(localTime);
            }
        }

        /// <summary>
        /// Fills the resource tree once per view. It first adds a placeholder camera-group root so
        /// the tree shows something at once, then starts two independent asynchronous requests: the
        /// digital preset count and the root camera groups. Each reply is handled in its own
        /// completion callback, and failures are only logged.
        /// </summary>
        public void GetAllCameraGroups()
        {
            try
            {
                if (m_TreeLoaded == true) return;

                IDigitalPresetManagerService digitalPresetManagerService = WorkItem.Services.Get<IDigitalPresetManagerService>();
                ICamerasManagerService camerasManagerService = WorkItem.Services.Get<ICamerasManagerService>();
                ICameraTreeBuilderService cameraTree = WorkItem.Services.Get<ICameraTreeBuilderService>();

                NGTreeNode rootNode = cameraTree.GetRootCameraGroupNode(m_CurrentSiteID, CameraImageIndex.Empty);
                View.AddVideoNode(rootNode, true);

                IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(m_CurrentSiteID);
                // The placeholder root travels in the context's Params so the callback knows which
                // node to replace.
                context.Params = new List<object>() { rootNode };
                context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(context_OnOperationCompleted);

                IReviewDigitalPresetFilter digitalPresetFilter = digitalPresetManagerService.NewDigitalPresetFilter();
                IMultiSiteOperationContext DigitalPreset_Context = ReviewMultiSiteHelper.CreateOperationContext(m_CurrentSiteID);
                DigitalPreset_Context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(DigitalPresetContextCount_OnOperationCompleted);
                // The preset count is asked for first; the preset branch is only built when
                // DigitalPresetContextCount_OnOperationCompleted sees a positive count.
                digitalPresetManagerService.GetDigitalPresetCount(DigitalPreset_Context, digitalPresetFilter);

                camerasManagerService.GetRootCameraGroups(context);
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        #region Asynchronous Operations

        /// <summary>
        /// Takes the first result of the camera-group request, builds the group tree from it and
        /// swaps the placeholder root for the first built node. If no nodes are built, the
        /// placeholder stays in place. Either way the tree is marked as loaded so
        /// GetAllCameraGroups will not ask again.
        /// </summary>
        private void context_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteExecutionResult executionResult = e.Context.GetResult(0);

                IList<IReviewCameraGroup> cameraGroups = executionResult.Result as IList<IReviewCameraGroup>;

                ICameraTreeBuilderService cameraTree = WorkItem.Services.Get<ICameraTreeBuilderService>();

                // This is the placeholder node that GetAllCameraGroups stored in Params[0].
                NGTreeNode rootNode = e.Context.Params[0] as NGTreeNode;

                NGTreeNode[] nodes = cameraTree.GetCameraGroupsTree(cameraGroups, CameraImageIndex.Empty, true);
                if (nodes.Length > 0) View.ReplaceVideoTreeNode(rootNode, nodes[0]);

                m_TreeLoaded = true;
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        /// <summary>
        /// Reads the preset count from the first result. Only when the count is above zero does it
        /// add a preset root node and start fetching all presets for the current site. A count of
        /// zero adds nothing, and the tree gets no preset branch. This handler has no try block, so
        /// a failing cast of the result is not caught here.
        /// </summary>
        private void DigitalPresetContextCount_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            IMultiSiteExecutionResult executionResult = e.Context.GetResult(0);

            int DigitalPresetsCount = (int)executionResult.Result;

            IDigitalPresetTreeBuilderService digitalPresetTree;
            if (DigitalPresetsCount > 0)
            {
                digitalPresetTree = WorkItem.Services.Get<IDigitalPresetTreeBuilderService>();

                IDigitalPresetManagerService digitalPresetManagerService = WorkItem.Services.Get<IDigitalPresetManagerService>();
                NGTreeNode rootNode = digitalPresetTree.GetDigitalPresetGroupRootNode(m_CurrentSiteID, ContentType.Video);
                View.AddVideoNode(rootNode, true);

                IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(m_CurrentSiteID);
                // As with the camera groups, the root node is passed through Params so
                // DigitalPreset_Context_OnOperationCompleted can fill it.
                context.Params = new List<object>() { rootNode };
                context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(DigitalPreset_Context_OnOperationCompleted);
                digitalPresetManagerService.GetAllDigitalPresets(context);
            }
        }

        /// <summary>
        /// This function is called when the Get operation completed.
        /// </summary>
        /// <param name="sender">This parameter is not in use.</param>
        /// <param name="e">The operation completed event arguments.</param>
        private void DigitalPreset_Context_OnOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteExecutionResult executionResult = e.Context.GetResult(0);

                IList<IReviewDigitalPreset> digitalPresetGroups = null;

                IDigitalPresetTreeBuilderService digitalPresetTree = WorkItem.Services.Get<IDigitalPresetTreeBuilderService>();

                NGTreeNode rootNode = e.Context.Params[0] as NGTreeNode;

                // A missing result or a null payload leaves the preset root empty, but the tree is
                // still marked as loaded below.
                if ((executionResult != null) && (executionResult.Result != null))
                {
                    digitalPresetGroups = executionResult.Result as IList<IReviewDigitalPreset>;

                    NGTreeNode[] nodes = digitalPresetTree.GetDigitalPresetNodes(digitalPresetGroups, DigitalPresetImagesIndex.Empty, ContentType.Video);

                    View.FillVideosTree(rootNode, nodes);
                }
                m_TreeLoaded = true;
            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, exc.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Create camera group node tree from the cameraGroup list
        /// </summary>
        /// <param name="cameraGroups">The camera group list</param>
        /// <returns>array of NGTreeNode</returns>
        public NGTreeNode[] GenerateCameraGroupsNodes(IList<IReviewCameraGroup> cameraGroups)
        {
            ICameraTreeBuilderService cameraTree = WorkItem.Services.Get<ICameraTreeBuilderService>();
            IDigitalPresetTreeBuilderService digitalPresetTree = WorkItem.Services.Get<IDigitalPresetTreeBuilderService>();

            return cameraTree.GetCameraGroupsTree(cameraGroups, CameraImageIndex.Empty, true);
        }

        /// <summary>
        /// Closes the view first and then removes the closing handler that OnViewReady attached, so
        /// later closings in the shared workspace no longer reach this presenter.
        /// </summary>
        public void OnCloseView()
        {
            CloseView();

            //Get the extended window workspace.
            ExtendedWindowWorkSpaceAutoDispose modalWorkspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;
            modalWorkspace.SmartPartClosing -= SmartPartClosing;
        }

        /// <summary>
        /// Walks every checked node of the given tree. A node adds its camera if it carries camera
        /// data and its digital preset if it carries preset data, so one node can add both.
        /// Unchecked nodes and nodes that carry neither add nothing.
        /// </summary>
        private void collectCams(NGDropDownTree tree, ref List<IReviewObject> camList)
        {
            //get all checked camera
            foreach (NGTreeNode treeNode in tree.Tree.CheckedNodes)
            {
                IReviewCamera camera = GetCameraData<IReviewCamera>(treeNode);
                if (camera != null)
                {
                    camList.Add(camera);
                }

                IReviewDigitalPreset DigitalPreset = GetCameraData<IReviewDigitalPreset>(treeNode);
                if (DigitalPreset != null)
                {
                    camList.Add(DigitalPreset);
                }

            }
        }
        /// <summary>
        /// Returns the node's Data when the node implements IReviewItem of T. Otherwise it returns
        /// T's default, which is null for the interface types used here.
        /// </summary>
        private T GetCameraData<T>(NGTreeNode node)
        {
            IReviewItem<T> cameraItem = node as IReviewItem<T>;

            if (cameraItem != null)
            {
                return cameraItem.Data;
            }

            return default(T);
        }

        /// <summary>
        /// Called when the end user presses the finish-button.
        /// </summary>
        /// <param name="startTime">The investigation start time.</param>
        /// <param name="endTime">The investigation end time.</param>
        public void AddVideosToInvestigation(DateTime startTime, DateTime endTime)
        {
            // Any exception in the synchronous part is logged and rethrown to the caller. Errors
            // in the background search are handled inside CheckForMissingVideos instead.
            try
            {
                //Check permissions.
                IAuthorizationManagerService authService = ReviewHelper.Instance.WorkItem.RootWorkItem.Services.Get<IAuthorizationManagerService>();
                // The add permission for recorded video is checked against the investigation's
                // site; without it the user is warned and nothing else runs.
                bool canAdd = authService.HasPrivilegePermissions(m_CurrentSiteID, ReviewPrivilegeTypes.Operations.RecordedVideo, ReviewPermissions.Add);
                if (canAdd == false)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("User does not have enough privileges to attach recorded video."),
                       MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                ISitesManagerService siteManagerService = WorkItem.Services.Get<ISitesManagerService>();
                IReviewSiteInformation siteInformation = siteManagerService.GetSiteInformationByResourceID(m_CurrentSiteID);

                //Check if a request across a DST interval has been made.
                IReviewTimeZoneInformation timeZoneInformation = ReviewHelper.Instance.DateTimeManager.GetWorkstationTimeZone();

                // If investigation times are given in ambiguous daylight saving time, ask what time to use
                if (ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(startTime.ToUniversalTime(), timeZoneInformation)
                 || ReviewHelper.Instance.DateTimeManager.IsAmbiguousDaylightSavingTime(endTime.ToUniversalTime(), timeZoneInformation))
                {
                    ExtendedWindowWorkSpaceAutoDispose workspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;
                    // A modal dialog asks whether the ambiguous wall-clock times are meant in
                    // daylight or standard time. Cancelling it aborts the whole add.
                    DayLightSavingDialogView DayLightSavingDialogView = WorkItem.SmartParts.AddNew<DayLightSavingDialogView>("DayLightSavingDialogView");
                    DayLightSavingDialogView.Presenter.TimeZone = timeZoneInformation;

                    ExtendedWindowSmartPartInfo part = new ExtendedWindowSmartPartInfo();
                    part.Title = ReviewLocalizationManager.Instance.LocalizeString("Ambiguous Time Specified");
                    part.Modal = true;
                    part.ControlBox = false;
                    part.FormBorderStyle = FormBorderStyle.FixedDialog;
                    part.Width = 484;
                    part.Height = 246;
                    part.DockStyle = DockStyle.Fill;

                    if (workspace.ShowDialog(DayLightSavingDialogView, part) == DialogResult.Cancel)
                    {
                        return;
                    }

                    // When user requests time in Daylight mode, the time needs to be converted to non-daylight saving mode which is what SQL server expects.
                    if (DayLightSavingDialogView.Presenter.IsDayLightSavingTime == true)
                    {
                        // Example: with a DayLightDelta of 60 minutes, a chosen start of 01:30
                        // daylight time becomes 00:30. Both bounds are shifted by the same amount,
                        // so the interval length is unchanged.
                        startTime = startTime.AddMinutes(-Convert.ToDouble(timeZoneInformation.DayLightDelta));
                        endTime = endTime.AddMinutes(-Convert.ToDouble(timeZoneInformation.DayLightDelta));
                    }
                }


                List<IReviewObject> camList = new List<IReviewObject>();

                collectCams(View.ResourceTree, ref camList);

                // Start and end are still local times here; they are converted to UTC later, on
                // the background thread.
                VideoAttachmentsData state = new VideoAttachmentsData(camList, startTime, endTime);
                View.ShowLoadingLabel(true);
                //Inform outside world that files are currently being searched for.
                WorkItem.EventTopics["InvestigationVideoFilesSearched"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<bool>(false), WorkItem, PublicationScope.WorkItem);
                // Set before the background call starts, so the user cannot close the window once
                // the work has begun.
                m_canClose = false;
                GetAddVideosHandler getAddVideosHandler = new GetAddVideosHandler(this.CheckForMissingVideos);
                // Runs CheckForMissingVideos on a thread-pool thread with no completion callback.
                // The delegate itself is passed as the async state. Everything that follows must
                // go back to the UI thread through the view.
                getAddVideosHandler.BeginInvoke(state, null, getAddVideosHandler);

            }
            catch (Exception exc)
            {
                ReviewHelper.Instance.WriteToClientLog(TraceLevel.Error, exc.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs off the UI thread. It converts the requested interval to UTC for the current site
        /// and asks the content service, one object at a time, whether a clip exists for that
        /// object's camera. Digital presets are checked through their underlying camera. Objects
        /// are sorted into ready and missing lists in their original order, then handed to the
        /// completion step with the original local times.
        /// </summary>
        private void CheckForMissingVideos(VideoAttachmentsData state)
        {
            try
            {
                object currentInvestigation = WorkItem.RootWorkItem.State["CurrentInvestigation"];

                IContentManagerService ContentService = WorkItem.Services.Get<IContentManagerService>();

                VideoAttachmentsData data = state;
                DateTime startTimeUTC = ReviewHelper.Instance.DateTimeManager.ToUTC(data.StartTime, m_CurrentSiteID);
                DateTime endTimeUTC = ReviewHelper.Instance.DateTimeManager.ToUTC(data.EndTime, m_CurrentSiteID);

                List<IReviewObject> missingVideos = new List<IReviewObject>();
                List<IReviewObject> readyVideos = new List<IReviewObject>();
                foreach (IReviewObject obj in data.CameraList)
                {
                    IReviewCamera camera = GetCameraFromReviewObject(obj);
                    bool isAvailable = ContentService.IsClipAvailable(camera, startTimeUTC, endTimeUTC);

                    if (isAvailable == false)
                    {
                        missingVideos.Add(obj);
                    }
                    else
                    {
                        readyVideos.Add(obj);
                    }
                }
                // Cleared before the completion step is posted, so the window can close even while
                // the missing-media dialog is showing.
                m_canClose = true;
                OnCheckForMissingVideosDone(readyVideos, missingVideos, data.StartTime, data.EndTime);
            }
            catch (Exception)
            {
                // On failure the UI reset is posted to the view's thread: hide the loading label,
                // re-enable Finish, announce the end of the search and show a generic error.
                m_canClose = true;
                (View as VideoAttachmentView).BeginInvoke((MethodInvoker)delegate
                {
                    View.ShowLoadingLabel(false);
                    View.FinishButton.Enabled = true;
                    WorkItem.EventTopics["InvestigationVideoFilesSearched"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<bool>(true), WorkItem, PublicationScope.WorkItem);
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while adding video attachment."),
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                });
            }
        }

        /// <summary>
        /// A camera maps to itself and a digital preset maps to its Camera. Any other object yields
        /// null.
        /// </summary>
        private IReviewCamera GetCameraFromReviewObject(IReviewObject obj)
        {
            if (obj is IReviewCamera)
            {
                return obj as IReviewCamera;
            }
            else
                if (obj is IReviewDigitalPreset)
                {
                    return ((IReviewDigitalPreset)obj).Camera;
                }
                else
                    return null;
        }
        /// <summary>
        /// Only digital presets carry a PTZ position; a plain camera yields null, so its attachment
        /// has no position.
        /// </summary>
        private IReviewDigitalPtzPosition GetDigitalPtzPositionFromReviewObject(IReviewObject obj)
        {
            if (obj is IReviewDigitalPreset)
            {
                return ((IReviewDigitalPreset)obj).PtzPosition;
            }
            else
                return null;
        }

        /// <summary>
        /// When called from the background thread it re-posts itself to the view's thread with the
        /// same arguments and returns. On the UI thread it first shows the missing-media list in a
        /// modal dialog, if there is one. It then turns every ready object into a video attachment
        /// on the current investigation and fires one added-event for the whole batch. Finally it
        /// resets the UI and either closes the window or clears the selection.
        /// </summary>
        private void OnCheckForMissingVideosDone(List<IReviewObject> camList, List<IReviewObject> missingVideos, DateTime startTime, DateTime endTime)
        {
            try
            {
                if ((View as VideoAttachmentView).InvokeRequired)
                {
                    OnCheckVideosDoneHandler del = OnCheckForMissingVideosDone;
                    (View as VideoAttachmentView).BeginInvoke(del, camList, missingVideos, startTime, endTime);
                }
                else
                {
                    if (missingVideos.Count > 0)
                    {
                        ExtendedWindowWorkSpaceAutoDispose workspace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;

                        // Any previous instance under the same smart part ID is removed first so
                        // AddNew can register a fresh one.
                        WorkItem.SmartParts.Remove(WorkItem.SmartParts["InvestigationMediaUnavailableView"]);
                        InvestigationMediaUnavailableView InvestigationMediaUnavailableView = this.WorkItem.SmartParts.AddNew<InvestigationMediaUnavailableView>("InvestigationMediaUnavailableView");

                        ExtendedWindowSmartPartInfo part = new ExtendedWindowSmartPartInfo();
                        part.Title = ReviewLocalizationManager.Instance.LocalizeString("Media Unavailable");
                        part.Modal = true;
                        part.MaximizeBox = false;
                        part.MinimizeBox = false;
                        part.FormBorderStyle = FormBorderStyle.FixedDialog;
                        part.Width = 755;
                        part.Height = 365;
                        part.DockStyle = DockStyle.Fill;

                        InvestigationMediaUnavailableView.Dock = DockStyle.Fill;
                        InvestigationMediaUnavailableView.Presenter.FillMissingMediaList(missingVideos, startTime, endTime);

                        // ShowDialog blocks until the user closes the dialog. Ready clips are
                        // attached only after that, whatever the dialog's result.
                        workspace.ShowDialog(InvestigationMediaUnavailableView, part);
                    }
                    if (camList.Count > 0)
                    {
                        IDateTimeManagerService dtService = this.WorkItem.Services.Get<IDateTimeManagerService>();
                        m_InvService = this.WorkItem.Services.Get<IInvestigationManagerService>();
                        IReviewInvestigation inv = this.WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;

                        IList<IReviewInvestigationAttachmentTreeNode> traycameraTreeNodes = new List<IReviewInvestigationAttachmentTreeNode>();
                        foreach (IReviewObject camera in camList)
                        {
                            // Times are converted to UTC per object, using that object's own site
                            // and the service's time zone mode, rather than the investigation's
                            // site. The investigation's site ID is passed in separately.
                            IReviewInvestigationVideoAttachment invVideoAttach = m_InvService.NewInvestigationVideoAttachment(camera, GetCameraFromReviewObject(camera),
                                                              GetDigitalPtzPositionFromReviewObject(camera),
                                                              ReviewHelper.Instance.DateTimeManager.ToUTC(startTime, camera.SiteID, dtService.TimeZoneMode),
                                                              ReviewHelper.Instance.DateTimeManager.ToUTC(endTime, camera.SiteID, dtService.TimeZoneMode), inv.SiteID);

                            inv.InvestigationAttachments.Add(invVideoAttach);

                            InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                            ReviewInvestigationVideoAttachmentTreeNode traycam = new ReviewInvestigationVideoAttachmentTreeNode(invVideoAttach,
                                                                                                                                controller.InvestigationImageIndex);

                            traycameraTreeNodes.Add(traycam);
                        }

                        InvestigationAttachmentsAddedEventArgs args = new InvestigationAttachmentsAddedEventArgs(traycameraTreeNodes, inv);
                        // One event carries all new tree nodes and the investigation. Nothing is
                        // fired when every clip was missing.
                        WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, args, WorkItem, PublicationScope.WorkItem);
                    }

                    View.ShowLoadingLabel(false);

                    View.FinishButton.Enabled = true;

                    //Inform outside world that the file search is completed.
                    WorkItem.EventTopics["InvestigationVideoFilesSearched"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<bool>(true), WorkItem, PublicationScope.WorkItem);

                    // Setting DialogResult on the modal parent form closes it.
                    if (CloseOnComplete)
                    {
                        (View as VideoAttachmentView).ParentForm.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        View.ClearSelectedCameras();
                    }
                }
            }
            catch (Exception)
            {
                // This handler shows only the error message; it does not hide the loading label or
                // re-enable the Finish button.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while adding video attachment."),
                       MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called when the view cancels.
        /// </summary>
        public void OnAddVideoCancel()
        {
            // Cancels the tracked add task when one is set. Either way the parent form's
            // DialogResult is set to OK, which closes the window.
            if (m_AddVideosTask != null)
            {
                AbortableThreadPool.Cancel(m_AddVideosTask, true);
            }

            (View as VideoAttachmentView).ParentForm.DialogResult = DialogResult.OK;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the site management service.
        /// </summary>
        public ISitesManagerService SitesService
        {
            get
            {
                // The service is looked up from the work item on every access rather than cached.
                return WorkItem.Services.Get<ISitesManagerService>();
            }
        }

        #endregion
    }
}

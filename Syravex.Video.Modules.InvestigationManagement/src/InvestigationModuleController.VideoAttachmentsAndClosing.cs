/*
 * Turns what the open players show into video attachments on the current investigation, and
 * handles the closing, logout and site-authentication events that touch investigation state and
 * the site and receipt trees. AddVideoAttachmentsFromPlayers works out a time range for each
 * player, asks the content manager whether that clip exists, and builds attachments and tree
 * nodes. It then fires one attachments-added event and, if any camera failed, shows a modal list
 * of the missing media. OnApplicationClosing, OnApplicationPromptCanceled and
 * OnApplicationLoggingOut share the m_CloseApplicationOnSaveComplete and m_LoginOnsaveCompleted
 * flags. Only a close that is not cancelled frees player file content and empties the temp file
 * queue.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using System.Security;
using System.Security.AccessControl;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI.Services;
using Syravex.Video.Modules.InvestigationManagement.Services;
using System.Collections;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ContentObjects;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using System.Reflection;
using System.Threading;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {
        #region Methods
        /// <summary>
        /// Each player in camList can give at most one attachment; players that fail are gathered
        /// and reported together after the loop rather than one by one.
        /// </summary>
        public void AddVideoAttachmentsFromPlayers(List<IPlayer> camList, IReviewInvestigation inv)
        {
            // The read-only check comes before any service lookup, so a read-only investigation
            // gets nothing added and no event is fired.
            if (!CanEditInvestigation)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot add attachment. Current investigation is read only."),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation);
                return;
            }

            IInvestigationManagerService investigationService = WorkItem.Services.Get<IInvestigationManagerService>();

            // Failed cameras keep local start and end times because they are only used for display
            // in the media-unavailable dialog.
            List<CameraData> failedCameras = new List<CameraData>();
            // Tree nodes are collected here so the attachments-added event fires once for the
            // whole batch instead of once per player.
            IList<IReviewInvestigationAttachmentTreeNode> attachments = new List<IReviewInvestigationAttachmentTreeNode>();
            IContentManagerService cmService = WorkItem.Services.Get<IContentManagerService>();
            if (cmService == null)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("access to recorded video was denied."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // New attachments go into the investigation held in root state under
            // "CurrentInvestigation"; the inv parameter is only passed on in the event arguments.
            IReviewInvestigation investigation = WorkItem.RootWorkItem.State["CurrentInvestigation"] as IReviewInvestigation;

            bool clipAvailable = false;
            DateTime startTime = new DateTime();
            DateTime endTime = new DateTime();
            DateTime startLocalTime = new DateTime();
            DateTime endLocalTime = new DateTime();
            IReviewCamera selectedCam;
            ReviewRecordedMediaContent recordedMedia;
            ReviewLiveMediaContent liveMedia;
            IReviewVideoAttachment videoAttachment;
            IReviewPlayableMediaContent playable;
            IReviewDigitalPtzPosition selectedPosition;
            IReviewObject digitalPresetOrCamera;
            IReviewInvestigationVideoAttachment investigationVideoAttachment;
            InvestigationModuleController inmc;
            ReviewInvestigationVideoAttachmentTreeNode attTreeNode;

            foreach (var cam in camList)
            {
                // selectedCam is reset on each pass because the working variables are declared
                // outside the loop and would otherwise keep the last player's values.
                selectedCam = null;
                if (cam.PlayingItem is ReviewRecordedMediaContent)
                {
                    recordedMedia = cam.PlayingItem as ReviewRecordedMediaContent;
                    
                    // Recorded content uses its own start and end; both are also converted to the
                    // camera's local time using the content item's site.
                    startTime = recordedMedia.StartTime;
                    endTime = recordedMedia.EndTime;
                    startLocalTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(recordedMedia.StartTime, recordedMedia.ContentItem.SiteID, ReviewTimeZoneMode.LocalTimeOfCamera);
                    endLocalTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(recordedMedia.EndTime, recordedMedia.ContentItem.SiteID, ReviewTimeZoneMode.LocalTimeOfCamera);
                    selectedCam = recordedMedia.ContentItem as IReviewCamera;
                }
                else if (cam.PlayingItem is ReviewLiveMediaContent)
                {
                    liveMedia = cam.PlayingItem as ReviewLiveMediaContent;
                    // A live player whose video is not yet loaded shows its own error box and is
                    // skipped, so several unloaded players give several boxes.
                    if (!cam.VideoLoaded)
                    {
                        ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Live video must be opened before it can be added to investigation."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                    // Live video takes the five minutes ending at the current frame, e.g. a frame
                    // at 10:12:30 gives 10:07:30 to 10:12:30.
                    endTime = cam.CurrentFrameTime;
                    startTime = endTime.AddMinutes(-5);
                    endLocalTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(endTime, liveMedia.ContentItem.SiteID, ReviewTimeZoneMode.LocalTimeOfCamera);
                    // The local start is taken as five minutes before the converted local end
                    // rather than being converted separately.
                    startLocalTime = endLocalTime.AddMinutes(-5);
                    selectedCam = liveMedia.ContentItem as IReviewCamera;
                }
                else if (cam.PlayingItem is IReviewVideoAttachment)
                {
                    // A replayed attachment takes its camera from the attachment but its range
                    // from the player's StartTime and EndTime.
                    videoAttachment = cam.PlayingItem as IReviewVideoAttachment;
                    selectedCam = videoAttachment.Camera;
                    startTime = cam.StartTime;
                    endTime = cam.EndTime;
                    startLocalTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(startTime, selectedCam.SiteID, ReviewTimeZoneMode.LocalTimeOfCamera);
                    endLocalTime = ReviewHelper.Instance.DateTimeManager.ToLocalTime(endTime, selectedCam.SiteID, ReviewTimeZoneMode.LocalTimeOfCamera);
                }
                else
                {
                    continue;
                }
                // If the playing item is none of the three handled kinds, the player is skipped,
                // so each new kind of content needs its own branch above.
                clipAvailable = cmService.IsClipAvailable(selectedCam, startTime, endTime);
                // A camera with no available clip for the range is recorded for the dialog, and no
                // attachment is made for it.
                if (!clipAvailable)
                {
                    failedCameras.Add(new CameraData(selectedCam, startLocalTime, endLocalTime));
                    continue;
                }

                // When the playing item implements IReviewPlayableMediaContent and has a digital
                // preset, the attachment targets the preset and its PTZ position; otherwise it
                // targets the camera with no position.
                playable = cam.PlayingItem as IReviewPlayableMediaContent;
                selectedPosition = null;
                digitalPresetOrCamera = selectedCam;
                if (playable != null && playable.DigitalPreset != null)
                {
                    selectedPosition = playable.DigitalPreset.PtzPosition;
                    digitalPresetOrCamera = playable.DigitalPreset;
                }
                // The attachment gets the raw start and end times, not the local ones, and the
                // investigation's own site ID.
                investigationVideoAttachment = investigationService.NewInvestigationVideoAttachment(digitalPresetOrCamera, selectedCam, selectedPosition, startTime, endTime, investigation.SiteID);
                investigation.InvestigationAttachments.Add(investigationVideoAttachment);

                // The image index used for the tree node comes from the controller of this work
                // item, which must be a ControlledWorkItem of this controller type.
                inmc = (this.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                attTreeNode = new ReviewInvestigationVideoAttachmentTreeNode(investigationVideoAttachment, inmc.InvestigationImageIndex);
                attachments.Add(attTreeNode);
            }

            // The event is scoped to this work item and fires only if at least one attachment was
            // created.
            if (attachments.Count > 0)
            {
                InvestigationAttachmentsAddedEventArgs arg = new InvestigationAttachmentsAddedEventArgs(attachments, inv);
                this.WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, arg, this.WorkItem, PublicationScope.WorkItem);
            }

            // The dialog comes after the event, so attachments that succeeded are already
            // published before the user sees the failures.
            if (failedCameras.Count > 0)
            {
                ExtendedWindowWorkSpaceAutoDispose modalWorkspaceAutoDispose = (this.WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose);
                // Any earlier view with this name is removed first so that the new view can be
                // registered under the same name.
                this.WorkItem.SmartParts.Remove(this.WorkItem.SmartParts["InvestigationMediaUnavailableView"]);
                InvestigationMediaUnavailableView mediaUnavailableView = this.WorkItem.SmartParts.AddNew<InvestigationMediaUnavailableView>("InvestigationMediaUnavailableView");
                ExtendedWindowSmartPartInfo smartPartInfo = new ExtendedWindowSmartPartInfo();
                smartPartInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("Media Unavailable");
                smartPartInfo.Modal = true;
                smartPartInfo.MaximizeBox = false;
                smartPartInfo.MinimizeBox = false;
                smartPartInfo.FormBorderStyle = FormBorderStyle.FixedDialog;
                // The dialog has a fixed 755 by 365 size with a fixed border and no minimise or
                // maximise box.
                smartPartInfo.Width = 755;
                smartPartInfo.Height = 365;
                smartPartInfo.DockStyle = DockStyle.Fill;
                mediaUnavailableView.Dock = DockStyle.Fill;
                // The list is filled before the modal ShowDialog call, so the view opens with the
                // failed cameras already shown.
                mediaUnavailableView.Presenter.FillMissingMediaList(failedCameras);
                modalWorkspaceAutoDispose.ShowDialog(mediaUnavailableView, smartPartInfo);
            }
        }

        /// <summary>
        /// Only the revision's annotation reaches the service, so the revision must not be null.
        /// </summary>
        public void SaveInvestigation(IReviewInvestigation investigation, IReviewInvestigationRevision revision)
        {
            m_InvService.SaveInvestigation(investigation, revision.Annotation);
        }

        /// <summary>
        /// Async callback for a save started through an OnSaveInvestigationHanler delegate whose
        /// instance is passed as AsyncState; EndInvoke rethrows any exception from the save, which
        /// is then shown and logged here.
        /// </summary>
        public void OnSaveInvestigationCompleted(IAsyncResult res)
        {
            try
            {
                OnSaveInvestigationHanler saveHandler = res.AsyncState as OnSaveInvestigationHanler;
                saveHandler.EndInvoke(res);
            }
            catch (Exception orgEx)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("An error occurred while saving investigation"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
            }
        }

        /// <summary>
        /// Looks up the site node by raw site ID; a null site or a node that is not a SiteTreeNode
        /// is ignored.
        /// </summary>
        [EventSubscription("SiteAuthenticationFailed", Thread = ThreadOption.UserInterface)]
        public void OnSiteAuthenticationFailed(object sender, SiteAuthenticationFailedEventArgs args)
        {
            if (args.Site != null)
            {
                SiteTreeNode siteNode = m_InvestigationSitesTreeViewService.GetNodeByKey(args.Site.SiteID) as SiteTreeNode;
                if (siteNode != null)
                {
                    siteNode.ConnectionStatus = SiteConnectionStatus.AuthenticationFailed;
                    siteNode.LoadingStatus = NodeLoadingStatus.Completed;
                    // The appearance is reformatted after both statuses are set so the node shows
                    // the failed state, and its children are then removed.
                    m_sitesBuilderService.FormatSiteNodeAppearance(siteNode, siteNode.Data, m_TreeSiteImages);
                    m_InvestigationSitesTreeViewService.ClearChildren(siteNode);
                }
            }
        }

        /// <summary>
        /// Clears the close-after-save flag that OnApplicationClosing sets when the user chooses
        /// Yes.
        /// </summary>
        [EventSubscription("OnApplicationPromptCanceled", Thread = ThreadOption.UserInterface)]
        public void OnApplicationPromptCanceled(object sender, EventArgs e)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Investigation Module controller OnApplicationPromptCanceled");
                m_CloseApplicationOnSaveComplete = false;
            }
            catch (Exception orgEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
            }
        }

        /// <summary>
        /// Only logs; unlike the handlers around it, it has no event subscription attribute here.
        /// </summary>
        public void OnApplicationPromptBeforeClosing(object sender, EventArgs e)
        {
            try
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Investigation Module controller OnApplicationPromptBeforeClosing");
            }
            catch (Exception orgEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
            }
        }

        /// <summary>
        /// No prompt is shown unless there is a current investigation with changes. Yes cancels the
        /// close, sets the close-after-save flag and opens the comments view; No lets the close go
        /// on; Cancel stops the close and clears both flags.
        /// </summary>
        [EventSubscription("ApplicationClosing", Thread = ThreadOption.UserInterface)]
        public void OnApplicationClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (CurrentInvestigation != null)
                    if (CurrentInvestigation.HasChanges == true)
                    {
                        DialogResult result = System.Windows.Forms.MessageBox.Show(ReviewLocalizationManager.Instance.LocalizeString("Do You want to save changes to Investigation before closing Review?"),
                                                                                     ReviewLocalizationManager.Instance.LocalizeString("Review"),
                                                                                     MessageBoxButtons.YesNoCancel,
                                                                                     MessageBoxIcon.Question);
                        if (DialogResult.Yes == result)
                        {
                            // The close is stopped on Yes because saving goes through the comments
                            // view, which is still open at this point.
                            e.Cancel = true;
                            m_CloseApplicationOnSaveComplete = true;
                            ShowAddCommentsView();
                        }
                        else if (DialogResult.Cancel == result)
                        {
                            e.Cancel = true;
                            m_LoginOnsaveCompleted = false;
                            m_CloseApplicationOnSaveComplete = false;
                        }
                    }
           }
            catch (Exception orgEx)
            {
                // An error during the prompt is only logged; the close then goes on unless
                // e.Cancel was already set.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
            }
            // Cleanup depends on e.Cancel as it stands after this handler, so any earlier cancel
            // also skips it.
            if (!e.Cancel)
            {
                // File content opened in players is released only when the application really
                // closes.
                FreeOpenedInvestigationContent();
                // The count is taken once at the start, so the loop dequeues exactly the paths
                // queued when it began; each path leaves the queue before its delete is tried.
                for (int i = 0, iLength = tempFileQueue.Count; i < iLength; i++)
                {
                    string path = tempFileQueue.Dequeue();
                    DeleteInvestigationFileAttachmentfromtemp(path);
                }
            }

        }

        /// <summary>
        /// For every open player tile playing file media, deletes that file through
        /// DeleteInvestigationImageAttachment using the file's path.
        /// </summary>
        private void FreeOpenedInvestigationContent()
        {
            try
            {
                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                // The open tiles are copied into a list first, and the loop runs over that copy.
                List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer> activePlayers = new List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer>(workSpaceService.GetOpenedTiles<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer>());
                foreach (var player in activePlayers)
                {
                    if (player.PlayingItem is ReviewFileMediaContent)
                    {
                        ReviewFileMediaContent recordedMedia = (ReviewFileMediaContent)player.PlayingItem;
                        DeleteInvestigationImageAttachment(recordedMedia.File.Path);
                    }
                }
            }
            catch (Exception orgEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
            }
        }

        /// <summary>
        /// Sets the flag that the Cancel choice in OnApplicationClosing clears again.
        /// </summary>
        [EventSubscription("ApplicationLoggingOut", Thread = ThreadOption.UserInterface)]
        public void OnApplicationLoggingOut(object sender, EventArgs e)
        {
            m_LoginOnsaveCompleted = true;
        }

        /// <summary>
        /// Resets a site's node to the not-loaded state: status None, children replaced by a
        /// loading placeholder, collapsed, and deselected if it was selected.
        /// </summary>
        [EventSubscription("BeforeSiteLogout", Thread = ThreadOption.UserInterface)]
        public void OnBeforeSiteLogout(object sender, EventArgs<IReviewSiteInformation> e)
        {
            try
            {
                // If called off the UI thread, it posts itself to the UI control with BeginInvoke
                // and returns at once, so the reset happens later and not before this call
                // returns.
                if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                {
                    GenericEventHandler<object, EventArgs<IReviewSiteInformation>> handler = new GenericEventHandler<object, EventArgs<IReviewSiteInformation>>(OnBeforeSiteLogout);
                    ReviewHelper.Instance.UISyncContextControl.BeginInvoke(handler, new object[] { sender, e });
                    return;
                }
                IReviewSiteInformation siteInformation = e.Data;
                ISitesTreeBuilderService sitesBuilderService = WorkItem.RootWorkItem.Services.Get<ISitesTreeBuilderService>();
                // Unlike the authentication handler, the node key here comes from the sites
                // builder service rather than the raw site ID.
                string siteNodeID = sitesBuilderService.GetSiteNodeID(siteInformation);
                NGTreeNode siteNode = m_InvestigationSitesTreeViewService.GetNodeByKey(siteNodeID);
                if (siteNode != null)
                {
                    siteNode.LoadingStatus = NodeLoadingStatus.None;
                    m_InvestigationSitesTreeViewService.ClearChildren(siteNode);
                    m_InvestigationSitesTreeViewService.AddLoadingNode(siteNode);
                    siteNode.CollapseAll();
                    if (siteNode.IsSelected)
                        m_InvestigationSitesTreeViewService.Select(null);
                }
            }
            catch (Exception orgEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
            }
        }

        /// <summary>
        /// The service is fetched from the work item on every access and is not cached.
        /// </summary>
        private IAuthorizationManagerService AuthorizationService
        {
            get { return WorkItem.Services.Get<IAuthorizationManagerService>(); }
        }
        #endregion

        #region Events
        #region SetDescriptionContext

        /// <summary>
        /// The third FillData argument is true when there is no context and otherwise the negation
        /// of CanEditInvestigation; any object that is not an investigation must be an attachment.
        /// </summary>
        public void SetDescriptionContext(object obj)
        {
            m_CurrentDescriptionContext = obj;
            if (obj == null)
            {
                m_InvestigationDetailsView.FillData("", "", true);
                return;
            }
            IReviewInvestigation invObj = obj as IReviewInvestigation;
            if (invObj != null)
            {
                m_InvestigationDetailsView.FillData(invObj.Name, invObj.Description, !CanEditInvestigation);
                return;
            }
            IReviewInvestigationAttachment attachment = obj as IReviewInvestigationAttachment;
            m_InvestigationDetailsView.FillData(attachment.Name, attachment.Description, !CanEditInvestigation);
        }
        #endregion

        #region EventhubEvents

        /// <summary>
        /// Fills a receipt's camera nodes in both the list view and the search-result bottom tree,
        /// each one independently; errors are logged and their full text is shown to the user.
        /// </summary>
        [EventSubscription("InvestigationReceiptLoadCompleted", Thread = ThreadOption.UserInterface)]
        public void AddReceiptAttachmentsNodes(object sender, EventArgs<IReviewInvestigationReceiptAttachment> eArgs)
        {
            try
            {
                IReviewInvestigationReceiptAttachment rvret = eArgs.Data;
                string receiptNodeID = rvret.UniquID.ToString();
                NGTreeNode listViewNode = m_InvestigationListViewService.GetNodeByKey(receiptNodeID);
                NGTreeNode searchResultNode = m_InvestigationSearchResultBottomTreeService.GetNodeByKey(receiptNodeID);
                ReviewTreeNode<IReviewReceiptVideoAttachment> receiptNode;

                // A tree is filled only when the receipt node exists and its first child is a
                // loading placeholder, so nodes that are missing or already filled are left
                // untouched.
                if (listViewNode != null && listViewNode.Nodes.Count > 0 && listViewNode.Nodes[0] is NGLoadingTreeNode)
                {
                    // A receipt with a null or empty camera list gets one "No Data Found" node,
                    // keyed by a new GUID so that it never clashes with another key.
                    if (rvret.receipt.Cameras == null || rvret.receipt.Cameras.Count == 0)
                    {
                        m_InvestigationListViewService.Add(listViewNode, new NGTreeNode(Guid.NewGuid().ToString(), ReviewLocalizationManager.Instance.LocalizeString("No Data Found")), false);
                    }
                    else
                    {
                        foreach (IReviewReceiptVideoAttachment cam in rvret.receipt.Cameras)
                        {
                            receiptNode = new ReviewTreeNode<IReviewReceiptVideoAttachment>(cam, cam.Name);
                            // Each camera node's icon comes from the camera image index for that
                            // receipt camera.
                            receiptNode.LeftImageIndices = new int[] { m_InvestigationImageIndex.CameraIndex.GetImageIndexByCamera(cam.Camera) };
                            m_InvestigationListViewService.Add(listViewNode, receiptNode, false);
                        }
                    }
                }

                if (searchResultNode != null && searchResultNode.Nodes.Count > 0 && searchResultNode.Nodes[0] is NGLoadingTreeNode)
                {
                    if (rvret.receipt.Cameras == null || rvret.receipt.Cameras.Count == 0)
                    {
                        m_InvestigationSearchResultBottomTreeService.Add(searchResultNode, new NGTreeNode(Guid.NewGuid().ToString(), ReviewLocalizationManager.Instance.LocalizeString("No Data Found")), false);
                    }
                    else
                    {
                        foreach (IReviewReceiptVideoAttachment cam in rvret.receipt.Cameras)
                        {
                            receiptNode = new ReviewTreeNode<IReviewReceiptVideoAttachment>(cam, cam.Name);
                            receiptNode.LeftImageIndices = new int[] { m_InvestigationImageIndex.CameraIndex.GetImageIndexByCamera(cam.Camera) };
                            m_InvestigationSearchResultBottomTreeService.Add(searchResultNode, receiptNode, false);
                        }
                    }
                }
            }
            catch (Exception orgEx)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, orgEx.ToString());
                ExtendedMessageBox.ShowMessage(orgEx.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion
        #endregion
    }
}

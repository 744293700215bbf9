/*
 * Opens investigation receipt and face-crop attachments in workspace tiles, adds receipt and
 * face-crop attachments to an investigation, filters candidate investigations for linking, and
 * removes sites from the investigation views. The display handlers either pass items on to the
 * "DisplayReceipt" topic or load them into a POS or player tile taken from cache, asking
 * m_InvService to fetch attachment data when it is not at hand. The add methods create attachments
 * through m_InvService, append them to the investigation and announce the new tree nodes on
 * "InvestigationAttachmentsAddedEvent". Site removal asks IActionCatalogService before firing
 * "RemoveSiteRequested", and the "SiteRemoved" handler then clears selection, tree nodes, search
 * results and the service cache for that site on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.InvestigationManagement.UIEntities;
using EventArgs = System.EventArgs;

namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {
        /// <summary>
        /// OnDisplayReceiptAttachment.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event Data.</param>
        [EventSubscription("DisplayInvestigationReceiptAttachment", ThreadOption.UserInterface)]
        public void OnDisplayReceiptAttachment(object sender, EventArgs e)
        {
            IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
            IPOSManagerService posService = WorkItem.RootWorkItem.Services.Get<IPOSManagerService>();
            // The cast result is used without a check, so the handler expects a DisplayEventArgs
            // whose List maps each displayable to its optional extended data.
            DisplayEventArgs displayEventArgs = e as DisplayEventArgs;

            // A rebuilt map replaces displayEventArgs.List. Attachments that carry a receipt are
            // swapped for the receipt itself, and anything else passes through unchanged, so the
            // "DisplayReceipt" subscribers get plain receipts.
            Dictionary<IDisplayable, DisplaybleExtendedData> displayReceiptsDic = new Dictionary<IDisplayable, DisplaybleExtendedData>();

            foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> item in displayEventArgs.List)
            {
                IReviewInvestigationReceiptAttachment investigationReceipt = item.Key as IReviewInvestigationReceiptAttachment;

                if (investigationReceipt != null)
                {
                    if (investigationReceipt.receipt != null)
                    {
                        // Dictionary.Add throws on a duplicate key, so two attachments that yield
                        // the same receipt key stop the handler here.
                        displayReceiptsDic.Add(investigationReceipt.receipt, item.Value);
                    }
                    else
                    {
                        // An attachment with no receipt in memory is not forwarded. It is shown in
                        // a cached POS tile and its data is requested from the service instead.
                        IWorkspaceTile tileExtention = null;
                        Cell cellExtenstion = Cell.Empty;
                        string modeNameExtenstion = null;

                        // When the extended data carries an existing workspace tile, the new POS
                        // tile takes over that tile's cell. The location is read before Close so
                        // the old tile's cell is still known when the new one is shown there.
                        if (item.Value != null && item.Value["TileExtenstion"] is IWorkspaceTile)
                        {
                            IWorkspaceTile extenstionTile = item.Value["TileExtenstion"] as IWorkspaceTile;
                            tileExtention = posService.GetPOSEntityTileViewFromCache();
                            cellExtenstion = workSpaceService.GetTileLocation(extenstionTile);
                            extenstionTile.Close();
                            workSpaceService.Show(tileExtention, cellExtenstion);
                        }
                        else
                        {
                            // Without a tile to replace, the cell and workspace mode come from the
                            // extended data when present. Otherwise Show receives Cell.Empty and a
                            // null mode name.
                            tileExtention = posService.GetPOSEntityTileViewFromCache();
                            if (item.Value != null && item.Value["CellExtension"] != null)
                            {
                                cellExtenstion = (Cell)item.Value["CellExtension"];
                            }
                            if (item.Value != null && item.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                modeNameExtenstion = item.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            workSpaceService.Show(tileExtention, cellExtenstion, modeNameExtenstion);
                        }

                        // The context pairs the target tile with the attachment so the loaded data
                        // can be routed back to the tile that asked for it.
                        IInvestigationFileLoadingOperationContext context = new InvestigationFileLoadingOperationContext(tileExtention, investigationReceipt);
                        m_InvService.GetInvestigationFileAttachmentData(context);
                    }
                }
                else
                {
                    displayReceiptsDic.Add(item.Key, item.Value);
                }
            }

            // The same event args object is reused, now holding only receipts and pass-through
            // items, and is published globally.
            displayEventArgs.List = displayReceiptsDic;

            WorkItem.EventTopics["DisplayReceipt"].Fire(this, e, WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// OnDisplayInvestigationFaceAttachment.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event Data.</param>
        [EventSubscription("DisplayInvestigationFaceAttachment", ThreadOption.UserInterface)]
        public void OnDisplayInvestigationFaceAttachment(object sender, EventArgs e)
        {
            try
            {
                // Each entry is handled in its own try so one failing face crop shows its own
                // message and the loop moves on to the next.
                DisplayEventArgs displayEventArgs = e as DisplayEventArgs;
                IWorkSpaceService workSpaceService = WorkItem.RootWorkItem.Services.Get<IWorkSpaceService>();
                IPlayerService playerService = WorkItem.RootWorkItem.Services.Get<IPlayerService>();

                foreach (KeyValuePair<IDisplayable, DisplaybleExtendedData> item in displayEventArgs.List)
                {
                    ReviewInvestigationFaceCropAttachment investigationReceiptFaceCrop = null;
                    try
                    {
                        investigationReceiptFaceCrop = item.Key as ReviewInvestigationFaceCropAttachment;

                        IPlayerTile tileExtention = null;
                        Cell cellExtenstion = Cell.Empty;
                        string modeNameExtenstion = null;


                        // Three tile cases: reuse an existing player tile, replace a non-player
                        // tile in its cell with a cached player tile, or show a cached player tile
                        // at the cell and mode taken from the extended data.
                        if (item.Value != null && item.Value["TileExtenstion"] is IWorkspaceTile)
                        {
                            if (item.Value["TileExtenstion"] is IPlayerTile)
                            {
                                tileExtention = item.Value["TileExtenstion"] as IPlayerTile;
                                // A reused player tile is restored from maximized state before new
                                // content is loaded into it. cellExtenstion stays Cell.Empty in
                                // this branch because Show is not called.
                                if (tileExtention.IsMaximazed)
                                {
                                    workSpaceService.UnMaximizeTile(tileExtention);
                                }
                            }
                            else
                            {
                                IWorkspaceTile extenstionTile = item.Value["TileExtenstion"] as IWorkspaceTile;
                                tileExtention = playerService.GetPlayerTileFromCache();
                                cellExtenstion = workSpaceService.GetTileLocation(extenstionTile);
                                extenstionTile.Close();
                                workSpaceService.Show(tileExtention, cellExtenstion);
                            }
                        }
                        else
                        {
                            tileExtention = playerService.GetPlayerTileFromCache();
                            if (item.Value != null && item.Value["CellExtension"] != null)
                            {
                                cellExtenstion = (Cell)item.Value["CellExtension"];
                            }
                            if (item.Value != null && item.Value["WorkSpaceModeNameExtenstion"] != null)
                            {
                                modeNameExtenstion = item.Value["WorkSpaceModeNameExtenstion"] as string;
                            }
                            workSpaceService.Show(tileExtention, cellExtenstion, modeNameExtenstion);
                        }


                        IInvestigationFileLoadingOperationContext context = new InvestigationFileLoadingOperationContext(tileExtention, investigationReceiptFaceCrop);
                        
                        // If the key was not a ReviewInvestigationFaceCropAttachment the crop is
                        // null and this line throws. The catch below rethrows that case to the
                        // outer handler, which shows the generic message and ends the whole loop.
                        FileInfo fi = new FileInfo(investigationReceiptFaceCrop.FileName);

                        // A file that already exists locally with non-zero length is played at
                        // once through the completion handler. A missing or zero-byte file is
                        // fetched through the service while the tile shows a localized wait
                        // message.
                        if (fi.Exists && fi.Length > 0)
                        {
                            InvestigationFaceCropLoadCompleted(this, new InvestigationFileDataDownloadedEventArgs(context, investigationReceiptFaceCrop.FileName));
                        }
                        else
                        {
                            tileExtention.PlayerWaitMessage = ReviewLocalizationManager.Instance.LocalizeString("Loading...");
                            m_InvService.GetInvestigationFileAttachmentData(context);
                        }
                    }
                    catch (Exception ee)
                    {
                        if (investigationReceiptFaceCrop != null)
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm image attachment") + ": " + investigationReceiptFaceCrop.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Only failures with no known crop escape to the outer catch. For a
                            // known crop the message names the attachment and the error is logged
                            // after it.
                            throw;
                        }
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ee.ToString());
                    }
                }
            }
            catch (Exception ee)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Failed to open alarm image attachment"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ee.ToString());
            }
        }

        /// <summary>
        /// InvestigationFaceCropLoadCompleted.
        /// </summary>
        [EventSubscription("InvestigationFaceCropLoadCompleted", ThreadOption.UserInterface)]
        public void InvestigationFaceCropLoadCompleted(object sender, InvestigationFileDataDownloadedEventArgs args)
        {
            // Reached directly from OnDisplayInvestigationFaceCropAttachment for files already on
            // disk, and through the "InvestigationFaceCropLoadCompleted" subscription. The context
            // content must be a face-crop attachment and the context player an IPlayer.
            ReviewInvestigationFaceCropAttachment investigationReceiptFaceCrop = args.Context.Content as ReviewInvestigationFaceCropAttachment;
            ReviewFile reviewFile = new ReviewFile(investigationReceiptFaceCrop.Name, args.FilePath);

            // The media content wraps the downloaded file with fixed investigation tile and
            // overlay image names and the attachment's site ID, then plays on the player stored in
            // the context.
            IReviewFileMediaContent reviewFileMediaContent = new ReviewFileMediaContent(reviewFile, new[] { "InvestigationTile.png" }, new[] { "InvestigationTileOverlay.png" }, investigationReceiptFaceCrop.SiteID);
            IPlayer player = args.Context.Player as IPlayer;
            player.PlayFile(reviewFileMediaContent);
        }

        /// <summary>
        /// AddReceiptAttachments.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="inv">The inv.</param>
        public void AddReceiptAttachments(IList<IReviewReceipt> list, IReviewInvestigation inv)
        {
            // Editing rights are checked once for the whole batch, so a read-only investigation
            // adds none of the receipts.
            if (!CanEditInvestigation)
            {
                // can't add attachment to unowned investigations
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot add attachment. Current investigation is read only."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            IList<IReviewInvestigationAttachmentTreeNode> attachmentTreeNodeList = new List<IReviewInvestigationAttachmentTreeNode>();

            foreach (var item in list)
            {
                // save receipt to tempfile
                string tmpPath = Path.GetTempPath();
                if (!tmpPath.EndsWith(@"\"))
                {
                    tmpPath = tmpPath + @"\";
                }
                string tmpFilePath = tmpPath + Guid.NewGuid().ToString() + ".txt";

                // The writer is closed before the service call, so the file content is flushed
                // when the attachment is created from tmpFilePath.
                StreamWriter sw = File.CreateText(tmpFilePath);
                sw.Write(item.Metadata);
                sw.Close();

                // The attachment is tied to the investigation's site, not the receipt's, through
                // inv.SiteID.
                IReviewInvestigationReceiptAttachment receiptAttachment = m_InvService.NewInvestigationReceiptAttachment(item, tmpFilePath, inv.SiteID);

                inv.InvestigationAttachments.Add(receiptAttachment);
                // The controller is resolved through the work item to get the image index for the
                // new tree node.
                InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                ReviewInvestigationReceiptAttachmentTreeNode attachmentTreeNode = new ReviewInvestigationReceiptAttachmentTreeNode(receiptAttachment, controller.InvestigationImageIndex);

                attachmentTreeNodeList.Add(attachmentTreeNode);
            }

            {
                // The added event fires once after the loop with every new node. An empty input
                // list still fires it with an empty node list.
                InvestigationAttachmentsAddedEventArgs iaaea = new InvestigationAttachmentsAddedEventArgs(attachmentTreeNodeList, inv);
                WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, iaaea, WorkItem, PublicationScope.WorkItem);
            }
        }

        /// <summary>
        /// AddFaceCropAttachments.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="inv">The inv.</param>
        public void AddFaceCropAttachments(IList<IReviewFaceCrop> list, IReviewInvestigation inv)
        {
            // Same read-only check as AddReceiptAttachments; nothing is added when the
            // investigation cannot be edited.
            if (!CanEditInvestigation)
            {
                // can't add attachment to unowned investigations
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Cannot add attachment. Current investigation is read only."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            IList<IReviewInvestigationAttachmentTreeNode> attachmentTreeNodeList = new List<IReviewInvestigationAttachmentTreeNode>();

            // The wait cursor covers the service calls, which may be slow per item. The finally
            // resets it even when a call throws, and in that case the added event below is not
            // fired, although attachments already appended stay on inv.
            Application.UseWaitCursor = true;
            try
            {
                foreach (var item in list)
                {
                    IReviewInvestigationFaceCropAttachment faceCropAttachment = m_InvService.NewInvestigationFaceCropAttachment(item, inv.SiteID);

                    inv.InvestigationAttachments.Add(faceCropAttachment);
                    InvestigationModuleController controller = (WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                    ReviewInvestigationFaceCropAttachmentTreeNode attachmentTreeNode = new ReviewInvestigationFaceCropAttachmentTreeNode(faceCropAttachment, controller.InvestigationImageIndex);

                    attachmentTreeNodeList.Add(attachmentTreeNode);
                }
            }
            finally
            {
                Application.UseWaitCursor = false;
            }

            {
                InvestigationAttachmentsAddedEventArgs iaaea = new InvestigationAttachmentsAddedEventArgs(attachmentTreeNodeList, inv);
                WorkItem.EventTopics["InvestigationAttachmentsAddedEvent"].Fire(this, iaaea, WorkItem, PublicationScope.WorkItem);
            }
        }

        /// <summary>
        /// Applies the circular-reference filter against the current investigation.
        /// </summary>
        internal IList<IReviewInvestigation> FilterCircularReferenceInvestigations(IList<IReviewInvestigation> investigations)
        {
            return FilterCircularReferenceInvestigations(CurrentInvestigation, investigations);
        }

        /// <summary>
        /// Drops candidates that are already direct children of the current investigation, matched
        /// by ResourceID. When the current investigation has no children list, every candidate is
        /// kept.
        /// </summary>
        internal IList<IReviewInvestigation> FilterAttachmentsFromInvestigations(IList<IReviewInvestigation> investigations)
        {
            List<IReviewInvestigation> filterResults = new List<IReviewInvestigation>();

            foreach (var item in investigations)
            {
                if (CurrentInvestigation.ChildrenInvestigations == null || !IsInvestigationContainsInList(CurrentInvestigation.ChildrenInvestigations, item))
                {
                    filterResults.Add(item);
                }
            }
            return filterResults;
        }

        /// <summary>
        /// Keeps each candidate whose own descendant tree does not contain the given investigation,
        /// so linking it as a child would not close a loop.
        /// </summary>
        internal IList<IReviewInvestigation> FilterCircularReferenceInvestigations(IReviewInvestigation iReviewInvestigation, IList<IReviewInvestigation> investigations)
        {
            List<IReviewInvestigation> filterResults = new List<IReviewInvestigation>();

            foreach (var item in investigations)
            {
                if (!IsInvestigationCircular(item, iReviewInvestigation))
                {
                    filterResults.Add(item);
                }
            }
            return filterResults;
        }

        /// <summary>
        /// Searches the child's descendant tree depth-first for the parent by ResourceID. Example:
        /// parent A, candidate B with child C, and C has child A. B's children lack A, the
        /// recursion into C finds A, so true returns and B is filtered out.
        /// </summary>
        private bool IsInvestigationCircular(IReviewInvestigation childInvestigation, IReviewInvestigation parentInvestigation)
        {
            // A child with no children, null or empty, cannot lead back to the parent.
            if (childInvestigation.ChildrenInvestigations == null || childInvestigation.ChildrenInvestigations.Count == 0)
            {
                return false;
            }

            if (!IsInvestigationContainsInList(childInvestigation.ChildrenInvestigations, parentInvestigation))
            {
                //not in children try in children
                foreach (var item in childInvestigation.ChildrenInvestigations)
                {
                    if (IsInvestigationCircular(item, parentInvestigation))
                    {
                        return true;
                    }
                }
                // not in children
                return false;
            }
            else
            {
                // circular found
                return true;
            }
        }

        /// <summary>
        /// Membership compares ResourceID only, so different object instances for the same resource
        /// count as a match.
        /// </summary>
        private bool IsInvestigationContainsInList(IList<IReviewInvestigation> investigations, IReviewInvestigation investigation)
        {         
            foreach (var item in investigations)
            {
                if (item.ResourceID == investigation.ResourceID)
                {
                    return true;
                }
            }
            return false;
        }        
	#region RemoveSiteCommand

        /// <summary>
        /// OnRemoveSiteCommand.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="args">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        [EventSubscription("InvestigationSiteRemove")]
        [CommandHandler("RemoveSiteCommand")]
        public void OnRemoveSiteCommand(object sender, EventArgs args)
        {
            // The command only acts when the selected node in the sites tree is a SiteTreeNode;
            // any other selection does nothing.
            SiteTreeNode siteTreeNode = m_InvestigationSitesTreeViewService.SelectedNode as SiteTreeNode;

            if (siteTreeNode != null)
            {
                string siteID = siteTreeNode.BaseData.SiteID;

                IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                // The action catalog decides whether removal is allowed for this site. When it is
                // not, the user gets the localized message and no request is published.
                if (actionCatalogService.CanExecute("RemoveSiteRequested", WorkItem.RootWorkItem, this, siteID))
                {
                    WorkItem.RootWorkItem.EventTopics["RemoveSiteRequested"].Fire(this, new EventArgs<string>(siteID), WorkItem, PublicationScope.Global);
                }
                else
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("unable to remove site while guard tour, export, unsaved investigaion, pattern recording or activity detection in progress. complete these operations and try again."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        [CommandHandler("RemoveAllSites")]
        public void OnRemoveAllSitesCommand(object sender, EventArgs args)
        {
            // Removal starts at index 1, so the first entry returned by GetConnectedSites stays
            // connected. With one or no sites nothing happens.
            ISitesManagerService sitesManagerService = WorkItem.Services.Get<ISitesManagerService>();
            
            IList<IReviewSiteInformation> list = sitesManagerService.GetConnectedSites();
            if(list.Count > 1)
            {
                for (int i = 1; i < list.Count; i++ )
                {
                    IReviewSiteInformation siteInformation = list[i];                    
                        string siteID = siteInformation.SiteID;

                        IActionCatalogService actionCatalogService = WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
                        // Each site is checked separately, so some sites can be removed while
                        // others are refused, and each refusal shows its own message.
                        if (actionCatalogService.CanExecute("RemoveSiteRequested", WorkItem.RootWorkItem, this, siteID))
                        {
                            WorkItem.RootWorkItem.EventTopics["RemoveSiteRequested"].Fire(this, new EventArgs<string>(siteID), WorkItem, PublicationScope.Global);
                        }
                        else
                        {
                            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("unable to remove site while guard tour, export, unsaved investigaion, pattern recording or activity detection in progress. complete these operations and try again."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                }
            }   
        }

        [EventSubscription("SiteRemoved", ThreadOption.UserInterface)]
        public void OnSiteRemovedEvent(object sender, EventArgs<string> args)
        {
            // The handler only reads the site ID; the work happens in SiteRemoved.
            string siteID = args.Data;

            SiteRemoved(siteID);
        }

        private void SiteRemoved(string siteID)
        {
            // When called off the UI thread, the method re-invokes itself on the UI sync control.
            // Invoke waits for that call to finish before returning here.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> evr = new GenericEventHandler<string>(SiteRemoved);
                ReviewHelper.Instance.UISyncContextControl.Invoke(evr, new object[] { siteID }); // executing code at UI thread
                return;
            }
            try
            {
                // Before the site's node is removed, the current investigation is cleared and the
                // login site node is selected, and the investigation list is emptied. This is
                // skipped when the login site node is not in the tree.
                SiteTreeNode rootNode = m_InvestigationSitesTreeViewService.GetNodeByKey(LoginSite.SiteID) as SiteTreeNode;
                if (rootNode != null)
                {
                    // found login site tree node.
                    // set selection to login site.os This would set the InvestigationsOpenedToBeLoaded according to rootnode.
                    SetCurrentInvestigation(null);
                    SetSelectedNode(rootNode, m_InvestigationSitesTreeViewService);

                    m_InvestigationListViewService.Clear();
                }
                // The site node is removed only if present, so a repeated notification for the
                // same site does not fail here.
                NGTreeNode theNode = m_InvestigationSitesTreeViewService.GetNodeByKey(siteID);
                if(theNode != null)
                {
                    m_InvestigationSitesTreeViewService.Remove(theNode);
                }
                // With one site or fewer remaining, the remove-all-sites toolbar action is
                // disabled.
                if (SitesService.SiteCount <= 1)
                {
                    SetToolbarRemoveAllSites(false);
                }
                // Search results are removed before the service cache is cleared. Any exception in
                // these steps is only logged, so later steps may be skipped without telling the
                // user.
                RemoveInvestigationResultsForSite(siteID);

                // After remove site from UI remove all local cache of this site worker objects.
                ((InvestigationManagerService)m_InvService).ClearCache(siteID);
            }
            catch (Exception ee)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ee.ToString());
            }  
        }


        private void RemoveInvestigationResultsForSite(string siteID)
        {
            try
            {
                // Delete From results
                List<NGTreeNode> toRemove = new List<NGTreeNode>();
                // Matching nodes are collected first and removed afterwards. Removing inside this
                // index loop would shift later nodes down and skip some of them.
                for (int i = 0; i < m_InvestigationSearchResultTopTreeService.Nodes.Count; i++)
                {
                    // Every top-level result node is cast to InvestigationTreeNode. A node of
                    // another type throws, the catch logs it, and no node is removed, since
                    // removal comes after the scan.
                    if (((InvestigationTreeNode)m_InvestigationSearchResultTopTreeService.Nodes[i]).BaseData.SiteID == siteID)
                    {
                        toRemove.Add(m_InvestigationSearchResultTopTreeService.Nodes[i]);
                    }
                }

                foreach (NGTreeNode node in toRemove)
                {
                    m_InvestigationSearchResultTopTreeService.Remove(node);
                }
            }
            catch
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error while Removing Search result for site:" + siteID);
            }
        }

        internal bool UnSavedInvestigationForSite(string siteID)
        {
            // True only when an investigation is open, has unsaved changes, and belongs to the
            // given site. With no current investigation the result is false.
            return CurrentInvestigation != null && CurrentInvestigation.HasChanges && CurrentInvestigation.SiteID == siteID;
        }

        #endregion
    }
}

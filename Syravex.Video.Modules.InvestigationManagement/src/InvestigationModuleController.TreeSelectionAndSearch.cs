/*
 * Keeps the investigation screens in step with what the user selects and searches for, on the UI
 * thread. The site-tree, search-tree and go-to-search handlers set the shared description context,
 * current investigation and current attachment, and fill list or tree services with nodes. The
 * site-tree and top-search-tree handlers both fill through FillInvestigationAttachmentsInTree. A
 * search starts one multi-site operation context per filter entry and keeps them in
 * m_InvestigationSearchOpeartionContexts. Each result is added to the top result tree and sets
 * m_SearchHasData. When the last context completes, a not-found item is shown if nothing arrived,
 * and the search view is told the search has finished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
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
    public partial class InvestigationModuleController : WorkItemController //Controller
    {
        #region Control Handlers

        #region Site Tree Events Handler

        /// <summary>
        /// Handles a selection in the investigation site tree. An investigation node lists its
        /// attachments and child investigations. A site node lists its investigations, loading them
        /// first if needed. A site group node lists its child groups and sites. Any exception is
        /// written to the log instead of being shown to the user.
        /// </summary>
        [EventSubscription("InvestigationSiteTreeNodeSelectedEvent", ThreadOption.UserInterface)]
        public void OnInvestigationSiteTreeNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                // The list is emptied before any branch runs, so entries from the earlier
                // selection never mix with the new ones.
                m_InvestigationListViewService.Clear();
                InvestigationTreeNode invNode = args.Data as InvestigationTreeNode;
                // The remove-site action starts disabled; only the site-node branch can enable it
                // again.
                SetToolbarRemoveSite(false);
                // investigation node clicked
                if (invNode != null)
                {
                    SetDescriptionContext(invNode.Data);
                    SetCurrentInvestigation(invNode.Data);
                    // A newly chosen investigation starts with no attachment selected.
                    SetCurrentAttachment(null);
                    // This reads CurrentInvestigation, which the call just above has set, so these
                    // two calls must stay in this order.
                    FillInvestigationAttachmentsInTree(CurrentInvestigation, m_InvestigationListViewService);
                }
                // site node, Alarm/Investigation Site tab clicked
                else
                {
                    // Everything that is not an investigation node comes here, including null
                    // data. Null data fails both casts below and leaves the list empty with all
                    // selections cleared.
                    SetDescriptionContext(null);
                    SetCurrentInvestigation(null);
                    SetCurrentAttachment(null);
                    m_InvestigationListViewService.Clear();
                    ReviewTreeNode<IReviewSiteInformation> siteNode = args.Data as ReviewTreeNode<IReviewSiteInformation>;
                    // site node
                    if (siteNode != null)
                    {
                        // Removing a site is offered only when the selected site is not the one
                        // logged in to. For example, a remote site whose SiteID differs from
                        // LoginSite.SiteID enables the action.
                        SetToolbarRemoveSite(siteNode.BaseData.SiteID != LoginSite.SiteID);
                        // need to load investigations
                        if (siteNode.HasNodes && siteNode.Nodes[0] is NGLoadingTreeNode)
                        {
                            // A first child of type NGLoadingTreeNode marks a site whose
                            // investigations have not been fetched yet, so they are requested by
                            // site ID.
                            LoadInvestigationsToList(siteNode.Data.SiteID);
                        }
                        // show already loaded investigations
                        else
                        {
                            // Only children that are investigation nodes are copied; any other
                            // child node is skipped.
                            foreach (NGTreeNode childNode in siteNode.Nodes)
                            {
                                InvestigationTreeNode investigationNode = childNode as InvestigationTreeNode;
                                if (investigationNode != null)
                                {
                                    // A new node is built from the same investigation data rather
                                    // than adding the tree's own child, so the site tree keeps its
                                    // nodes. It is collapsed before it is added to the list.
                                    InvestigationTreeNode node = new InvestigationTreeNode(investigationNode.Data, m_InvestigationImageIndex, false, true);
                                    node.CollapseAll();
                                    m_InvestigationListViewService.Add(null, node, false);
                                }
                            }
                        }
                        // The remove-site state is set again after the list has been filled, using
                        // the same login-site comparison.
                        SetToolbarRemoveSite(siteNode.BaseData.SiteID != LoginSite.SiteID);

                    }
                    // site group node
                    else
                    {
                        // Anything that is neither an investigation nor a site node is tried as a
                        // site group. If that cast also fails, the list stays empty.
                        IReviewItem<IReviewSiteGroup> siteGroupNode = args.Data as IReviewItem<IReviewSiteGroup>;
                        if (siteGroupNode != null)
                        {
                            ISitesTreeBuilderService svc = WorkItem.Services.Get<ISitesTreeBuilderService>();

                            // Child groups are added before sites, so the list shows all groups
                            // first and then all sites.
                            m_InvestigationListViewService.Clear();
                            // add child groups
                            foreach (IReviewSiteGroup group in siteGroupNode.Data.Groups)
                            {
                                // Group and site nodes come from the sites tree builder with the
                                // same image list as the site tree, so they look the same in the
                                // list.
                                NGTreeNode groupNode = svc.GetSiteGroupNode(group, m_TreeSiteImages);
                                m_InvestigationListViewService.Add(null, groupNode, false);
                            }
                            // add sites
                            foreach (IReviewSiteInformation site in siteGroupNode.Data.Sites)
                            {
                                NGTreeNode siteNode1 = svc.GetSiteNode(site, m_TreeSiteImages);
                                m_InvestigationListViewService.Add(null, siteNode1, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        #endregion Site Tree Events Handler

        #region Investigation Tree Events Handler

        /// <summary>
        /// Routes new attachment nodes to whichever view is active. With the investigation pane
        /// view active, they go to the investigation list, but only while an investigation node is
        /// selected in the site tree; otherwise they are dropped. With any other view active, they
        /// go to the search-result bottom tree. Each node is added in its own try, so one failure
        /// shows an error and the remaining nodes are still added.
        /// </summary>
        [EventSubscription("InvestigationAttachmentsAddedEvent", ThreadOption.UserInterface)]
        public void AddNewAttachmentTreeNodes(object sender, InvestigationAttachmentsAddedEventArgs args)
        {
            IList<IReviewInvestigationAttachmentTreeNode> attachments = args.Attachments;

            if (WorkItem.Workspaces["InvestigationPaneMainWorkspace"].ActiveSmartPart ==
                m_InvestigationViewPaneView)
            {
                // only add when the selected item is an investigation tree node
                InvestigationTreeNode parentInvestigationNode = m_InvestigationSitesTreeViewService.SelectedNode as InvestigationTreeNode;

                if (parentInvestigationNode != null)
                {
                    foreach (IReviewInvestigationAttachmentTreeNode att in attachments)
                    {
                        // An attachment that is not a ReviewTreeNode becomes null here and is
                        // still handed to Add.
                        ReviewTreeNode node = att as ReviewTreeNode;

                        try
                        {
                            m_InvestigationListViewService.Add(null, node, false);
                        }
                        catch (Exception ex)
                        {
                            // A failed add is reported with a localized duplicate-attachment
                            // message, followed by the exception text.
                            ExtendedMessageBox.ShowMessage(
                                ReviewLocalizationManager.Instance.LocalizeString(
                                    "you cannot attach the same alarm to investigation more than once" +
                                    ex.ToString())
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                // With the investigation pane not active, the site-tree selection is not checked
                // and every attachment goes to the bottom search tree.
                foreach (IReviewInvestigationAttachmentTreeNode att in attachments)
                {
                    ReviewTreeNode node = att as ReviewTreeNode;

                    try
                    {
                        m_InvestigationSearchResultBottomTreeService.Add(null, node, false);
                    }
                    catch (Exception ex)
                    {
                        ExtendedMessageBox.ShowMessage(
                            ReviewLocalizationManager.Instance.LocalizeString(
                                "you cannot attach the same alarm to investigation more than once" +
                                ex.ToString())
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same routing as attachment additions, but for child investigation nodes. A
        /// failed add shows only the exception text.
        /// </summary>
        [EventSubscription("InvestigationChildrenAddedEvent", ThreadOption.UserInterface)]
        public void AddNewInvestigationChildrenTreeNodes(object sender, EventArgs<IList<InvestigationTreeNode>> args)
        {

            if (WorkItem.Workspaces["InvestigationPaneMainWorkspace"].ActiveSmartPart ==
                m_InvestigationViewPaneView)
            {
                // only add when the selected item is an investigation tree node
                InvestigationTreeNode parentInvestigationNode = m_InvestigationSitesTreeViewService.SelectedNode as InvestigationTreeNode;
                if (parentInvestigationNode != null)
                {
                    foreach (InvestigationTreeNode node in args.Data)
                    {
                        // An investigation node is used as a ReviewTreeNode directly, so no cast
                        // can produce null here.
                        ReviewTreeNode att = node;

                        try
                        {
                            m_InvestigationListViewService.Add(null, att, false);
                        }
                        catch (Exception ex)
                        {
                            ExtendedMessageBox.ShowMessage(ex.ToString()
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                foreach (InvestigationTreeNode node in args.Data)
                {
                    ReviewTreeNode att = node;

                    try
                    {
                        m_InvestigationSearchResultBottomTreeService.Add(null, att, false);
                    }
                    catch (Exception ex)
                    {
                        ExtendedMessageBox.ShowMessage(ex.ToString()
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Error);
                    }
                }
            }
        }

        #endregion Investigation Tree Events Handler

        #region Investigation Search Left Tree Events Handler

        /// <summary>
        /// Handles a selection in the bottom search tree. A null selection clears only the current
        /// attachment and leaves the description and current investigation as they were. Any other
        /// node type that is neither an attachment nor an investigation clears both the description
        /// and the attachment.
        /// </summary>
        [EventSubscription("SearchBottomInvestigationTreeNodeSelectedEvent", ThreadOption.UserInterface)]
        public void OnSearchBottomTreeNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
            if (args.Data == null)
            {
                SetCurrentAttachment(null);
                return;
            }

            // Attachment nodes are tested before investigation nodes, so a node that is both is
            // treated as an attachment.
            IReviewInvestigationAttachmentTreeNode attachmentNode = args.Data as IReviewInvestigationAttachmentTreeNode;
            if (attachmentNode != null)
            {
                IReviewInvestigationAttachment att = attachmentNode.Data;
                SetDescriptionContext(att);
                SetCurrentAttachment(att);
            }
            else
            {
                InvestigationTreeNode invNode = args.Data as InvestigationTreeNode;
                if (invNode == null)
                {
                    SetDescriptionContext(null);
                    SetCurrentAttachment(null);
                }
                else
                {
                    // A child investigation listed in the bottom tree becomes the current
                    // attachment. The current investigation stays the one chosen in the top tree.
                    IReviewInvestigation inv = invNode.Data;
                    SetDescriptionContext(inv);
                    SetCurrentAttachment(inv);
                }
            }
        }

        #endregion Investigation Search Left Tree Events Handler

        #region Investigation Search Right Tree Events Handler

        /// <summary>
        /// Handles a selection in the top search tree. The bottom tree and the current attachment
        /// are always reset first, so a null selection leaves them empty too.
        /// </summary>
        [EventSubscription("SearchTopInvestigationTreeNodeSelectedEvent", ThreadOption.UserInterface)]
        public void OnSearchTopInvestigationTreeNodeSelected(object sender, EventArgs<InvestigationTreeNode> args)
        {
            m_InvestigationSearchResultBottomTreeService.Clear();
            SetCurrentAttachment(null);

            // investigation node selected
            if (args.Data != null)
            {
                SetDescriptionContext(args.Data.Data);
                SetCurrentInvestigation(args.Data.Data);
                // Fills the bottom tree with the attachments and child investigations of the
                // investigation just set as current.
                FillInvestigationAttachmentsInTree(CurrentInvestigation, m_InvestigationSearchResultBottomTreeService);
            }
            // empty node selected
            else
            {
                // With no investigation selected, the description and current investigation are
                // cleared; the bottom tree was already emptied above.
                ClearInvestigation();
            }
        }

        #endregion Investigation Search Right Tree Events Handler

        #region Investigation GoTo Next Clicked

        /// <summary>
        /// Brings the search view back into the top search workspace, activating it only when it is
        /// not already active. It then hides the search panel and clears all three selections.
        /// </summary>
        [EventSubscription("InvestigationGoToSearchClicked", ThreadOption.UserInterface)]
        public void OnInvestigationGoToSearchClicked(object sender, EventArgs args)
        {
            if (WorkItem.Workspaces["InvestigationSearchResultsTopWorkspace"].ActiveSmartPart !=
                m_InvestigationSearchView)
            {
                WorkItem.Workspaces["InvestigationSearchResultsTopWorkspace"].Activate(m_InvestigationSearchView);
            }
            m_InvestigationSearchResultsView.ShowSearchPanel.Visible = false;
            SetDescriptionContext(null);
            SetCurrentInvestigation(null);
            SetCurrentAttachment(null);
        }

        #endregion Investigation GoTo Next Clicked

        #region Investigation Search

        /// <summary>
        /// Starts a new investigation search. Without the investigation management privilege it
        /// returns before anything changes, so earlier results stay visible.
        /// </summary>
        [EventSubscription("InvestigationSearchRequestEvent", ThreadOption.UserInterface)]
        public void InvestigationSearch(object sender, InvestigationSearchEventArgs e)
        {
            if ((AuthorizationService.SitesHasPrivilege(ReviewPrivilegeTypes.Operations.InvestigationManagement) == false))
            {
                return;
            }

            // Contexts from an earlier search are detached and released so their results and
            // completions no longer reach this controller.
            foreach (IMultiSiteOperationContext oldContext in m_InvestigationSearchOpeartionContexts)
            {
                oldContext.OnResultAvailable -= new MultiSiteResultAvailableEventHandler(SearchInvestigationResultAvailable);
                oldContext.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(SearchInvestigationOperationCompleted);
                oldContext.Dispose();
            }
            m_InvestigationSearchOpeartionContexts.Clear();

            // The flag is reset before any context starts, so only results from this search can
            // set it again.
            m_SearchHasData = false;
            m_InvestigationSearchResultTopTreeService.Clear();
            m_InvestigationSearchResultBottomTreeService.Clear();
            // The loading item stays in the top tree until results are added. On the not-found
            // path it is cleared away.
            m_InvestigationSearchResultTopTreeService.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Searching..."));
            // The top workspace shows the result tree smart part, which is looked up by name in
            // the root work item.
            WorkItem.Workspaces["InvestigationSearchResultsTopWorkspace"].Activate(WorkItem.RootWorkItem.SmartParts["InvestigationSearchResultTopTreeView"]);
            m_InvestigationSearchResultsView.ShowSearchPanel.Visible = true;

            // Each entry pairs an array of site IDs with one filter and becomes its own context.
            // For example, two entries start two contexts, and the search ends only after both
            // have completed.
            foreach (KeyValuePair<string[], IReviewInvestigationFilter> pair in e.Filters)
            {
                string[] siteIds = pair.Key;
                IReviewInvestigationFilter filter = pair.Value;

                IMultiSiteOperationContext context;
                context = ReviewMultiSiteHelper.CreateOperationContext(siteIds);
                context.OnResultAvailable += new MultiSiteResultAvailableEventHandler(SearchInvestigationResultAvailable);
                context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(SearchInvestigationOperationCompleted);

                // The context joins the list before its request starts, so the completion
                // handler's count covers every request this loop has started.
                m_InvestigationSearchOpeartionContexts.Add(context);
                m_InvService.GetInvestigations(context, filter, true);
            }
        }

        /// <summary>
        /// Handles one result from a search context; it may be called off the UI thread. An error
        /// is logged and shown in a message box. A non-empty list of investigations marks the
        /// search as having data and is added to the top tree on the UI thread. An empty list or
        /// any other result type changes nothing.
        /// </summary>
        private void SearchInvestigationResultAvailable(object sender, MultiSiteResultAvailableEventArgs e)
        {
            IMultiSiteExecutionResult multiSiteExecutionResult = e.Result;
            if (multiSiteExecutionResult != null)
            {
                if (multiSiteExecutionResult.Exception != null)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, multiSiteExecutionResult.Exception.ToString());
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading investigations."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    IList<IReviewInvestigation> remoteInvestigationList = multiSiteExecutionResult.Result as IList<IReviewInvestigation>;
                    // Empty lists leave m_SearchHasData false. If every site returns zero
                    // investigations, the search ends with the not-found item.
                    if (remoteInvestigationList != null && remoteInvestigationList.Count > 0)
                    {
                        m_SearchHasData = true;

                        // BeginInvoke queues the add on the UI thread and returns without waiting
                        // for it to run.
                        if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                        {
                            GenericEventHandler<IList<IReviewInvestigation>> addInvestigationListToSearchResultTree =
                                AddInvestigationListToSearchResultTree;
                            ReviewHelper.Instance.UISyncContextControl.BeginInvoke(addInvestigationListToSearchResultTree,
                                new object[] { remoteInvestigationList });
                        }
                        else
                        {
                            AddInvestigationListToSearchResultTree(remoteInvestigationList);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a search context reports completion. It removes that context from the list,
        /// detaches both handlers and disposes it. Only the completion that empties the list
        /// finishes the search.
        /// </summary>
        private void SearchInvestigationOperationCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            IMultiSiteOperationContext context = sender as IMultiSiteOperationContext;
            if (context != null)
            {
                m_InvestigationSearchOpeartionContexts.Remove(context);
                context.OnResultAvailable -= new MultiSiteResultAvailableEventHandler(SearchInvestigationResultAvailable);
                context.OnOperationCompleted -= new MultiSiteOperationCompletedEventHandler(SearchInvestigationOperationCompleted);

                // With three contexts, the first two completions leave counts of 2 and then 1. The
                // third brings the count to 0 and finishes the search.
                if (m_InvestigationSearchOpeartionContexts.Count == 0)
                {
                    // This flag is set only by the result handler, so no not-found item appears
                    // once any context has returned investigations.
                    if (m_SearchHasData == false)
                    {
                        AddDataNotFound(m_InvestigationSearchResultTopTreeService);
                    }
                    // SearchCompleted is marshalled to the UI thread the same way results are.
                    if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
                    {
                        GenericEventHandler searchComplete = m_InvestigationSearchView.SearchCompleted;
                        ReviewHelper.Instance.UISyncContextControl.BeginInvoke(searchComplete, new object[] { });
                    }
                    else
                    {
                        m_InvestigationSearchView.SearchCompleted();
                    }
                }

                // The context is disposed after its handlers are detached, whether or not it was
                // the last one.
                context.Dispose();

            }
        }

        /// <summary>
        /// When called off the UI thread, the method queues itself on the UI thread with the same
        /// service, so the clear and add always run there. Clearing first makes the not-found node
        /// replace the loading item and any other content.
        /// </summary>
        private void AddDataNotFound(ITreeViewService service)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<ITreeViewService> addDataNotFound = AddDataNotFound;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(addDataNotFound, new object[] { service });
            }
            else
            {
                service.Clear();
                NGDataNATreeNode notFontfoundItem =
                    new NGDataNATreeNode("No matching data found");
                service.Add(null, notFontfoundItem, false);
            }
        }

        /// <summary>
        /// Builds one collapsed node per investigation and appends it. Results from several
        /// contexts pile up in the top tree in the order they arrive.
        /// </summary>
        private void AddInvestigationListToSearchResultTree(IList<IReviewInvestigation> list)
        {
            foreach (IReviewInvestigation inv in list)
            {
                InvestigationTreeNode node = new InvestigationTreeNode(inv, m_InvestigationImageIndex, true, false);
                node.Data = inv;
                node.CollapseAll();
                m_InvestigationSearchResultTopTreeService.Add(null, node, false);
            }
        }

        #endregion Investigation Search

        #endregion Control Handlers

        #region Class Methods

        #region Investigation Methods

        /// <summary>
        /// Clears the description and the current investigation. The current attachment is left as
        /// it is.
        /// </summary>
        private void ClearInvestigation()
        {
            SetDescriptionContext(null);
            SetCurrentInvestigation(null);
        }

        /// <summary>
        /// Empties the given tree and refills it from one investigation. A null investigation
        /// leaves the tree empty. Nodes are added by kind: images, videos, files, receipts, face
        /// crops, alarms, then child investigations. The two services are used only to check that
        /// they are registered.
        /// </summary>
        private void FillInvestigationAttachmentsInTree(IReviewInvestigation inv, BaseTreeViewService treeService)
        {
            IPOSManagerService service = WorkItem.RootWorkItem.Services.Get<IPOSManagerService>();
            IAlarmManagerService serviceAlarm = WorkItem.RootWorkItem.Services.Get<IAlarmManagerService>();
            treeService.Clear();

            if (inv == null)
            {
                return;
            }


            foreach (IReviewInvestigationImageAttachment img in inv.ImageAttachments)
            {
                ReviewInvestigationImageAttachmentTreeNode node =
                    new ReviewInvestigationImageAttachmentTreeNode(img, m_InvestigationImageIndex);
                treeService.Add(null, node, false);
            }

            foreach (IReviewInvestigationVideoAttachment vid in inv.VideoAttachments)
            {
                // Video attachments without a camera get no node.
                if (vid.Camera != null)
                {
                    ReviewInvestigationVideoAttachmentTreeNode node =
                        new ReviewInvestigationVideoAttachmentTreeNode(vid, m_InvestigationImageIndex);
                    treeService.Add(null, node, false);
                }
            }

            foreach (IReviewInvestigationFileAttachment fil in inv.FileAttachments)
            {
                ReviewInvestigationFileAttachmentTreeNode node =
                    new ReviewInvestigationFileAttachmentTreeNode(fil, m_InvestigationImageIndex);
                treeService.Add(null, node, false);
            }

            // Receipt nodes are added only when a POS manager service is registered in the root
            // work item.
            if (service != null)
            {
                foreach (IReviewInvestigationReceiptAttachment rec in inv.ReceiptAttachments)
                {
                    ReviewInvestigationReceiptAttachmentTreeNode node =
                        new ReviewInvestigationReceiptAttachmentTreeNode(rec, m_InvestigationImageIndex);
                    treeService.Add(null, node, false);
                }
            }

            foreach (IReviewInvestigationFaceCropAttachment faceCrop in inv.FaceCropAttachments)
            {
                ReviewInvestigationFaceCropAttachmentTreeNode node
                    = new ReviewInvestigationFaceCropAttachmentTreeNode(faceCrop, m_InvestigationImageIndex);
                treeService.Add(null, node, false);
            }

            // Alarm nodes likewise depend on an alarm manager service being registered.
            if (serviceAlarm != null)
            {
                foreach (IReviewInvestigationAlarmAttachment alarm in inv.AlarmAttachments)
                {
                    ReviewInvestigationAlarmAttachmentTreeNode node =
                        new ReviewInvestigationAlarmAttachmentTreeNode(alarm, m_InvestigationImageIndex);
                    treeService.Add(null, node, false);
                }
            }

            foreach (IReviewInvestigation child in inv.ChildrenInvestigations)
            {
                // Child investigations are added as investigation nodes, with the same constructor
                // flags as the copies made for a site's list.
                InvestigationTreeNode node = new InvestigationTreeNode(child, m_InvestigationImageIndex, false, true);
                treeService.Add(null, node, false);
            }
        }

        /// <summary>
        /// Requests the recent investigations of one site through a single-site context. Only a
        /// completion handler is attached, so results reach this controller through
        /// OnGetInvestgationsForTreeCompleted alone.
        /// </summary>
        private void LoadInvestigationsToTree(string siteId)
        {
            IReviewInvestigationFilter filter = GetRecentInvestigationsFilter(siteId);
            IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { siteId });
            context.OnOperationCompleted += new MultiSiteOperationCompletedEventHandler(OnGetInvestgationsForTreeCompleted);
            m_InvService.GetInvestigations(context, filter, true);
        }

        /// <summary>
        /// A site counts as connected when SitesService holds its ID.
        /// </summary>
        private bool IsSiteConnected(string siteId)
        {
            return SitesService.ContainsSiteID(siteId);
        }

        #endregion Investigation Methods

        #endregion Class Methods
    }
}

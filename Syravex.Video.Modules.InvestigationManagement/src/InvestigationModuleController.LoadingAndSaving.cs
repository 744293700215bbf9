/*
 * Loads each site's recent investigations through multi-site operation contexts, shows them in the
 * sites tree and a flat list view, and handles investigation save requests and save completion. A
 * list load starts in LoadInvestigationsToList, which builds a capped filter and subscribes
 * OnGetInvestgationsForListCompleted. That handler reads the first result and passes it to
 * AddInvestigationListToListView, which also fills the sites tree when that site's node is not yet
 * loaded. Both completion handlers unsubscribe themselves and dispose the context. When
 * m_CloseApplicationOnSaveComplete is set, tree and list loading stop and a finished save exits or
 * fires a logout topic. m_SelectedNodeHierarchyList is captured after a save and used once by
 * SetSelectedNode to restore the selected path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.MultiSite;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Common.Exceptions;

namespace Syravex.Video.Modules.InvestigationManagement
{
    /// <summary>
    /// Work item controller for the investigation module
    /// </summary>
    public partial class InvestigationModuleController : WorkItemController
    {
        #region Event Handlers
        /// <summary>
        /// Called when get investgation for tree completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Syravex.Video.Modules.Infrastructure.Interface.MultiSiteOperationCompletedEventArgs"/> instance containing the event data.</param>
        private void OnGetInvestgationsForTreeCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            // Any exception in the callback is caught here and only logged, so it never reaches
            // the code that raised the completion event.
            try
            {
                IMultiSiteOperationContext context = sender as IMultiSiteOperationContext;
                // Only result 0 is read, so the context is used as a single-site operation.
                if (context.ResultsCount > 0)
                {
                    IMultiSiteExecutionResult result = context.GetResult(0);
                    if (IsSiteConnected(result.SiteID) == true && result != null)
                    {
                        if (result.Exception != null)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                            // On failure the site node is collapsed so it does not stay open with
                            // no children; the error message box is shown only when that site node
                            // is found.
                            ReviewTreeNode node = m_InvestigationSitesTreeViewService.GetNodeByKey(result.SiteID) as ReviewTreeNode;
                            if (node != null)
                            {
                                node.CollapseAll();
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(result.Exception.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            // The "as" cast means a result of any other type is ignored without a
                            // message.
                            IList<IReviewInvestigation> investigations = result.Result as IList<IReviewInvestigation>;
                            if (investigations != null)
                            {
                                AddInvestigationListToSitesTree(investigations, result.SiteID);
                            }
                        }
                    }
                }

                // Unsubscribing before Dispose leaves the context with no reference back to this
                // controller.
                context.OnOperationCompleted -= OnGetInvestgationsForTreeCompleted;
                context.Dispose();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }

        }

        /// <summary>
        /// Gets the recent investigations filter.
        /// </summary>
        /// <param name="siteID">The site ID.</param>
        /// <returns>A recent investigation filter upon which the latest X valued investigations will be returned.</returns>
        private IReviewInvestigationFilter GetRecentInvestigationsFilter(string siteID)
        {
            // StartDate MinValue and EndDate MaxValue leave the date range open, so only the
            // m_RecentEntities cap limits how many investigations are returned.
            IReviewInvestigationFilter filter = m_InvService.NewInvestigationFilter();
            filter.StartDate = DateTime.MinValue;
            filter.EndDate = DateTime.MaxValue;
            filter.AddRootToFiltering();
            filter.MaximumNumberOfReturnedObjects = m_RecentEntities;
            return filter;
        }

        /// <summary>
        /// Adds the investigation list to sites tree.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="siteId">The site id.</param>
        private void AddInvestigationListToSitesTree(IList<IReviewInvestigation> list, string siteId)
        {
            // While the application is closing after a save, tree updates are skipped because the
            // UI is about to go away.
            if (m_CloseApplicationOnSaveComplete == true)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "Save Investigation when Review is beeing closed, no need to modify the tree list");
                return;
            }

            // Completion handlers may run off the UI thread, so the call is re-posted to the UI
            // sync control; Invoke blocks the caller until the UI thread has run this same method
            // with the same arguments.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<IList<IReviewInvestigation>, string> deg = AddInvestigationListToSitesTree;
                ReviewHelper.Instance.UISyncContextControl.Invoke(deg, new object[] { list, siteId });
            }
            else
            {
                try
                {
                    ReviewTreeNode siteNode = m_InvestigationSitesTreeViewService.GetNodeByKey(siteId) as ReviewTreeNode;
                    if (siteNode != null)
                    {
                        if (list != null)
                        {
                            if (list.Count > 0)
                            {
                                foreach (IReviewInvestigation investigation in list)
                                {
                                    // Investigations already indexed under their UniquID string
                                    // are skipped, so repeated loads of a site do not add
                                    // duplicate nodes; InvestigationSaveCompletedEvent looks nodes
                                    // up by the same key.
                                    if (!m_InvestigationSitesTreeViewService.ContainsIndex(investigation.UniquID.ToString()))
                                    {
                                        InvestigationTreeNode nodeToAdd = new InvestigationTreeNode(investigation, m_InvestigationImageIndex, false, false);
                                        nodeToAdd.CollapseAll();
                                        m_InvestigationSitesTreeViewService.Add(siteNode, nodeToAdd, false);
                                    }
                                }
                            }
                            else
                            {
                                // An empty list gets a placeholder child so the expanded site
                                // shows a "No data available" row; a null list adds nothing but
                                // the site is still marked loaded below.
                                m_InvestigationSitesTreeViewService.Add(siteNode, new NGDataNATreeNode("No data available"), false);
                            }
                        }

                        // Other code checks this status: AddInvestigationListToListView refills
                        // the tree only while the site is not Loaded, and a saved new
                        // investigation is added to a site only once it is Loaded.
                        siteNode.LoadingStatus = NodeLoadingStatus.Loaded;
                        // SetSelectedNode re-selects the path stored after the last save, if any,
                        // and always clears that stored path.
                        SetSelectedNode(m_InvestigationSitesTreeViewService.GetNodeByKey(siteId) as SiteTreeNode, m_InvestigationSitesTreeViewService);
                    }
                }
                catch (Exception ex)
                {
                    // Errors while building nodes are both shown to the user and logged.
                    ExtendedMessageBox.ShowMessage(ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Loads the investigations to list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        private void LoadInvestigationsToList(string siteId)
        {
            // Same closing guard as the tree path: no new fetch is started while the application
            // is shutting down after a save.
            if (m_CloseApplicationOnSaveComplete == true)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Info, "LoadInvestigationsToList when Review is beeing closed, no need to modify the tree list");
                return;
            }

            IReviewInvestigationFilter filter = GetRecentInvestigationsFilter(siteId);
            // The context is created for this one site ID, which is why the completion handler
            // only reads result 0.
            IMultiSiteOperationContext context = ReviewMultiSiteHelper.CreateOperationContext(new string[] { siteId });
            // The handler unsubscribes itself and disposes the context when it finishes.
            context.OnOperationCompleted += OnGetInvestgationsForListCompleted;

            m_InvService.GetInvestigations(context, filter, true);
        }

        /// <summary>
        /// Called when get investgation for list completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Syravex.Video.Modules.Infrastructure.Interface.MultiSiteOperationCompletedEventArgs" /> instance containing the event data.</param>
        private void OnGetInvestgationsForListCompleted(object sender, MultiSiteOperationCompletedEventArgs e)
        {
            try
            {
                IMultiSiteOperationContext context = sender as IMultiSiteOperationContext;
                if (context.ResultsCount > 0)
                {
                    IMultiSiteExecutionResult result = context.GetResult(0);
                    if (result != null)
                    {
                        if (result.Exception != null)
                        {
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, result.Exception.ToString());
                            // Only client SDK exceptions are shown to the user, except the
                            // must-be-logged subtype; every other failure is only logged.
                            if (result.Exception is ClientSDKException && !(result.Exception is NextivaSiteMustBeLoggedException))
                            {
                                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(result.Exception.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        else
                        {
                            IList<IReviewInvestigation> investigations = result.Result as IList<IReviewInvestigation>;
                            if (investigations != null)
                            {
                                AddInvestigationListToListView(investigations, result.SiteID);
                            }
                        }
                    }
                }

                context.OnOperationCompleted -= OnGetInvestgationsForListCompleted;
                context.Dispose();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Adds the investigation list to list view.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="siteId">The site id</param>
        private void AddInvestigationListToListView(IList<IReviewInvestigation> list, string siteId)
        {
            // Results for a site that is no longer connected are dropped without touching either
            // view.
            if (IsSiteConnected(siteId) == true)
            {                
                if (list != null)
                {
                    foreach (IReviewInvestigation investigation in list)
                    {
                        InvestigationTreeNode nodeToAdd = new InvestigationTreeNode(investigation, m_InvestigationImageIndex, false, true);
                        // Data is set explicitly on each node after construction.
                        nodeToAdd.Data = investigation;
                        nodeToAdd.CollapseAll();
                        // A null parent adds the node at the top level of the list view, not under
                        // a site.
                        m_InvestigationListViewService.Add(null, nodeToAdd, false);
                    }
                }

                // If site tree not loaded yet call to populate tree 
                ReviewTreeNode node = m_InvestigationSitesTreeViewService.GetNodeByKey(siteId) as ReviewTreeNode;
                // When the tree has not loaded this site yet, the same fetched list fills it, so
                // one request serves both views; the tree then holds only the capped recent set.
                if (node.LoadingStatus != NodeLoadingStatus.Loaded)
                {
                    AddInvestigationListToSitesTree(list, siteId);
                }
            }
        }

        /// <summary>
        /// Saves the investigation request.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="Syravex.Video.Modules.Infrastructure.Interface.EventArgs&lt;Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewInvestigation&gt;" /> instance containing the event data.</param>
        [EventSubscription("InvestigationSaveRequestEvent", ThreadOption = ThreadOption.UserInterface)]
        public void SaveInvestigationRequest(object sender, EventArgs<IReviewInvestigation> args)
        {
            // Without the management privilege for the current investigation's site, the request
            // is ignored without a message.
            if (!ActionCatalog.CanExecute("PriviligeInvestigationManagement", WorkItem, CurrentInvestigation.SiteID, null))
            {
                return;
            }

            // Save stays disabled until OnInvestigationDetailsChanged re-enables it for a change
            // to the current investigation.
            m_SaveButton.Enabled = false;
            // The request only opens the comment dialog; this method does not perform the save
            // itself.
            ShowAddCommentsView();

        }

        /// <summary>
        /// Shows the add comments view.
        /// </summary>
        public void ShowAddCommentsView()
        {
            // With no current investigation there is nothing to comment on, so a plain message is
            // shown and no dialog opens.
            if (CurrentInvestigation == null)
            {
                MessageBox.Show("CurrentInvestigation Is null");
                return;

            }
            ExtendedWindowWorkSpaceAutoDispose workSpace = WorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;

            // Any earlier comment view registered under this ID is removed first, so AddNew can
            // register a new instance under the same key.
            if (WorkItem.SmartParts.Contains("InvestigationAddCommentView"))
            {
                WorkItem.SmartParts.Remove(WorkItem.SmartParts["InvestigationAddCommentView"]);
            }

            InvestigationAddCommentView InvestigationAddCommentView = WorkItem.SmartParts.AddNew<InvestigationAddCommentView>("InvestigationAddCommentView");
            // Modal fixed-size dialog, 575 by 130, with no control box, centred on its parent.
            ExtendedWindowSmartPartInfo workSpaceInfo = new ExtendedWindowSmartPartInfo();
            workSpaceInfo.Title = ReviewLocalizationManager.Instance.LocalizeString("Add Comment");
            workSpaceInfo.Modal = true;
            workSpaceInfo.ControlBox = false;
            workSpaceInfo.FormBorderStyle = FormBorderStyle.FixedDialog;
            workSpaceInfo.Width = 575;
            workSpaceInfo.Height = 130;
            workSpaceInfo.DockStyle = DockStyle.Fill;
            workSpaceInfo.FormStartPosition = FormStartPosition.CenterParent;
            workSpaceInfo.AccessibiltyName = "CommentWindow";
            // ShowDialog is modal, so this call returns only after the comment window closes.
            workSpace.ShowDialog(InvestigationAddCommentView, workSpaceInfo);

        }

        /// <summary>
        /// Investigations the save completed handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="Syravex.Video.Modules.Infrastructure.Interface.EventArgs&lt;Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewInvestigation&gt;" /> instance containing the event data.</param>
        [EventSubscription("InvestigationSaveCompletedEvent", ThreadOption = ThreadOption.UserInterface)]
        public void InvestigationSaveCompletedEvent(object sender, EventArgs<IReviewInvestigation> args)
        {
            // During shutdown a completed save either fires the before-logout topic, when a
            // re-login was requested, or exits the application; the method then still goes on to
            // update the trees.
            if (m_CloseApplicationOnSaveComplete == true)
            {
                if (m_LoginOnsaveCompleted)
                {
                    WorkItem.EventTopics["InvestigationSaveCompletedBeforeLogout"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
                }
                else
                {
                    Application.Exit();

                }
            }

            IReviewInvestigation current = args.Data;
            // The UniquID string is the same node key used when the tree is filled, so a null
            // result means this investigation is new to the tree.
            NGTreeNode currentNode = m_InvestigationSitesTreeViewService.GetNodeByKey(current.UniquID.ToString());
            if (currentNode == null)
            {
                ReviewTreeNode<IReviewSiteInformation> siteNode = m_InvestigationSitesTreeViewService.GetNodeByKey(current.SiteID) as ReviewTreeNode<IReviewSiteInformation>;
                // A new investigation is inserted only under a site that has already loaded; for
                // an unloaded site the next load brings it in, and the ContainsIndex check there
                // prevents a duplicate.
                if (siteNode != null && siteNode.LoadingStatus == NodeLoadingStatus.Loaded)
                {
                    InvestigationTreeNode currentInvestigationNode = new InvestigationTreeNode(current, m_InvestigationImageIndex, false, false);

                    m_InvestigationSitesTreeViewService.Add(siteNode, currentInvestigationNode, false);
                    currentInvestigationNode.ExpandAllParents();
                    m_InvestigationSitesTreeViewService.Select(currentInvestigationNode);
                }

            }
            else
            {
                (currentNode as InvestigationTreeNode).Data = current;
                // When the saved investigation is the current one, current state and its
                // attachments are refreshed, and the selected path is stored so SetSelectedNode
                // can restore it after the tree reloads.
                if ((CurrentInvestigation != null) && (CurrentInvestigation.ResourceID == current.ResourceID))
                {
                    SetCurrentInvestigation(current);

                    FillInvestigationAttachmentsInTree(CurrentInvestigation, m_InvestigationListViewService);
                    m_SelectedNodeHierarchyList = BuildHierarchyListFromTree(m_InvestigationSitesTreeViewService, m_InvestigationSitesTreeViewService.SelectedNode as InvestigationTreeNode);
                }
                // A site refresh is fired with the site node, only for investigations that were
                // already in the tree.
                WorkItem.EventTopics["InvestigationSiteRefresh"].Fire(this, new EventArgs<NGTreeNode>(m_InvestigationSitesTreeViewService.GetNodeByKey(current.SiteID)), WorkItem, PublicationScope.Global);
            }

            // The search result tree is kept in step separately; its attachments go to the bottom
            // search tree, not the list view.
            NGTreeNode nodeFromSearchBar = m_InvestigationSearchResultTopTreeService.GetNodeByKey(current.UniquID.ToString());
            if (nodeFromSearchBar != null)
            {
                (nodeFromSearchBar as InvestigationTreeNode).Data = current;
                if ((CurrentInvestigation != null) && (CurrentInvestigation.ResourceID == current.ResourceID))
                {
                    SetCurrentInvestigation(current);
                    FillInvestigationAttachmentsInTree(CurrentInvestigation, m_InvestigationSearchResultBottomTreeService);
                }
            }
        }

        /// <summary>
        /// Builds the hierarchy list from tree.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private List<InvestigationTreeNode> BuildHierarchyListFromTree(BaseTreeViewService tree, InvestigationTreeNode node)
        {
            // Recursion builds the path from the top-most investigation down to the node; it stops
            // at a node without a parent or whose parent is not an InvestigationTreeNode. Example:
            // site S, child A, grandchild B; Build(B) calls Build(A), which calls Build(null) and
            // gets an empty list, then adds A; back in Build(B), B is added, giving [A, B].
            List<InvestigationTreeNode> ret = new List<InvestigationTreeNode>();
            if ((node != null) && (node.Parent != null))
            {
                ret.AddRange(BuildHierarchyListFromTree(tree, node.Parent as InvestigationTreeNode));
                ret.Add(node);
            }
            return ret;
        }

        /// <summary>
        /// Sets the selected node.
        /// </summary>
        /// <param name="siteNode">The site node.</param>
        /// <param name="tree">The tree.</param>
        private void SetSelectedNode(SiteTreeNode siteNode, BaseTreeViewService tree)
        {
            // The site is selected first, then each stored level is matched by ResourceID among
            // the children of the currently selected node, expanding and selecting it; when a
            // level has no match the selection stays put and the next level is searched under the
            // same node.
            if (m_SelectedNodeHierarchyList != null && m_SelectedNodeHierarchyList.Count > 0)
            {
                tree.Select(siteNode);
                foreach (InvestigationTreeNode currentNode in m_SelectedNodeHierarchyList)
                {
                    foreach (InvestigationTreeNode child in tree.SelectedNode.Nodes)
                    {
                        if (child.Data.ResourceID == currentNode.Data.ResourceID)
                        {
                            child.Expand();
                            tree.Select(child);
                            break;
                        }
                    }
                }
            }
            // The stored path is cleared in every case, so it is applied at most once.
            m_SelectedNodeHierarchyList = null;
        }

        /// <summary>
        /// Gets the nodes by investigation.
        /// </summary>
        /// <param name="inv">The inv.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="isMultiLevel"></param>
        /// <returns></returns>
        private List<InvestigationTreeNode> GetNodesByInvestigation(IReviewInvestigation inv, ReviewTreeNode rootNode, bool isMultiLevel)
        {
            // Collects nodes whose investigation ResourceID matches, testing the root itself and
            // its direct children, and descending further only when isMultiLevel is true.
            List<InvestigationTreeNode> list = new List<InvestigationTreeNode>();

            if (rootNode == null)
                return list;

            // The root may be a site node rather than an investigation, so it is tested only when
            // it is an InvestigationTreeNode.
            if ((rootNode is InvestigationTreeNode) && (rootNode as InvestigationTreeNode).Data.ResourceID == inv.ResourceID)
            {
                list.Add(rootNode  as InvestigationTreeNode);
            }

            foreach (InvestigationTreeNode node in rootNode.Nodes)
            {
                if (node.Data.ResourceID == inv.ResourceID)
                {
                    list.Add(node );
                }
                if (node.Nodes.Count > 0)
                {
                    if (isMultiLevel)
                    {
                        list.AddRange(GetNodesByInvestigation(inv, node, isMultiLevel));
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Event fire when investigation details is changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [EventSubscription("CurrentInvestigationDataChangedEvent", ThreadOption = ThreadOption.UserInterface)]
        public void OnInvestigationDetailsChanged(object sender, System.EventArgs args)
        {
            // The sender is cast to IReviewInvestigation, and Save is enabled only when the
            // changed investigation is the current one.
            if (CurrentInvestigation != null && ((IReviewInvestigation)sender).ResourceID == CurrentInvestigation.ResourceID)
            {
                m_SaveButton.Enabled = true;
            }
        }

        /// <summary>
        /// Called when [tile item close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="content">The arguments.</param>
        [EventSubscription("TileItemClose", ThreadOption = ThreadOption.UserInterface)]
        public void OnTileItemClose(object sender, EventArgs<IReviewContent> content)
        {
            // Only file-based media content carries a path; any other content, or a null argument,
            // only logs a warning.
            if (content != null && content.Data is ReviewFileMediaContent)
            {
                ReviewFileMediaContent redactionVideoContent = (ReviewFileMediaContent)content.Data;
                if (redactionVideoContent.File != null)
                {                 
                    // The attachment is deleted by the file path of the closed tile's content.
                    DeleteInvestigationImageAttachment(redactionVideoContent.File.Path);
                }
                else
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Could not remove the given investigation content - 'IReviewFile' is null!");
                }
            }
            else
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, "Could not remove the given investigation content - not a 'ReviewFileMediaContent'!");
            }
        }

        /// <summary>
        /// Called when [player close].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eArgs">The e args.</param>
        [EventSubscription("TileClosed", ThreadOption = ThreadOption.Background)]
        public void OnPlayerClose(object sender, EventArgs<ITile> eArgs)
        {
            // This runs on a background thread, and only a closed player tile whose playing item
            // is file media with a file leads to an attachment deletion.
            IPlayerTile player = eArgs.Data as IPlayerTile;
            if (player != null)
            {
                ReviewFileMediaContent playingItem = player.PlayingItem as ReviewFileMediaContent;

                if (playingItem != null && playingItem.File != null)
                {
                    DeleteInvestigationImageAttachment(playingItem.File.Path);
                }

            }

        }
        #endregion
    }
}

/*
 * Handles event-broker topics for the investigation module's site tree, list view and
 * search-result views, and toggles two toolbar buttons. Each subscription runs on the UI thread.
 * When an attachment finishes downloading, an image is handed to a player and any other file is
 * opened with its associated application, then queued in tempFileQueue. The context-menu handlers
 * add items whose EventName names the topic raised on click, so "InvestigationSiteRefresh" reaches
 * OnRefreshSiteCommand here. Double-click handlers find the matching tree node and select it, and
 * the list-selection handler updates the current investigation, attachment and description
 * context.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Syravex.VideoSolutions.Business.Common;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.InvestigationManagement.Entities;
using Syravex.Video.Modules.InvestigationManagement.BusinessEntities;
using Syravex.Video.Modules.InvestigationManagement.Services;
using Syravex.VideoSolutions.Business.Client;


namespace Syravex.Video.Modules.InvestigationManagement
{
    public partial class InvestigationModuleController : WorkItemController
    {
        #region Events & Delegates

        /// <summary>
        /// Invoked when the Image data is downloaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("InvestigationImageLoadCompleted", ThreadOption.UserInterface)]
        public void OnInvestigationImageDataLoadFinished(object sender, InvestigationFileDataDownloadedEventArgs args)
        {
            // The download context carries both the player that will show the image and the
            // attachment content that was requested.
            Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer player = args.Context.Player as Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IPlayer;

            IReviewInvestigationImageAttachment investigationImageAttachment = args.Context.Content as IReviewInvestigationImageAttachment;
            string name = investigationImageAttachment.Name;
            // The attachment's display name is paired with the local path the download was written
            // to.
            ReviewFile reviewFile = new ReviewFile(name, args.FilePath);
            // The media content wraps the file with fixed tile and overlay image names and the
            // attachment's site ID, so the player can tell which site the image came from.
            ReviewFileMediaContent mediaAsset = new ReviewFileMediaContent(reviewFile, new string[] { "InvestigationTile.png" }, new string[] { "InvestigationTileOverlay.png" }, investigationImageAttachment.SiteID);
            player.PlayFile(mediaAsset);
        }

        /// <summary>
        /// Invoked when the File data is downloaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("InvestigationFileLoadCompleted", ThreadOption.UserInterface)]
        public void OnInvestigationFileDataLoadFinished(object sender, InvestigationFileDataDownloadedEventArgs args)
        {
            // The Win32 ShellExecute "open" verb launches whatever application is registered for
            // the file type, and show command 1 displays its window normally. The return value is
            // greater than 32 on success, and 32 or less is an error code.
            int id = (int)ShellExecute(IntPtr.Zero, "open", args.FilePath, "", "", 1);
            if(id <= 32)
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Unable to open file."), MessageBoxButtons.OK, MessageBoxIcon.Error);
             
            // The path is queued even when opening failed, so every downloaded file ends up in
            // tempFileQueue.
            tempFileQueue.Enqueue(args.FilePath);
        }

      
        /// <summary>
        /// Invoked when the site tree context menu opens; adds the site menu items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("InvestigationTreeContextMenuOpening", ThreadOption.UserInterface)]
        public void OnInvestigationTreeContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            // Only SiteTreeNode instances get menu items, so right-clicking any other node adds
            // nothing to the menu.
            SiteTreeNode selectedNode = args.Data as SiteTreeNode;
            if (selectedNode != null)
            {
                // An enabled site gets Refresh, plus Remove when allowed. A disabled site instead
                // gets a single item for launching review at that site's version.
                if (selectedNode.Enabled)
                {
                    ExtendedToolStripMenuItem refreshSite = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    refreshSite.CheckOnClick = true;
                    // This topic name matches the subscription on OnRefreshSiteCommand, so
                    // choosing the item refreshes the site.
                    refreshSite.EventName = "InvestigationSiteRefresh";
                    refreshSite.Image = SkinManager.Instance.GetImage("Refresh.png");

                    m_InvestigationSitesTreeViewService.ContextMenu.Items.Add(refreshSite);

                    // Remove is offered only in multi-store mode and never for the site the user
                    // logged in through, so the login site cannot be removed from the tree.
                    if (SitesService.IsMultiStoreSupported && selectedNode.Data.SiteID != LoginSite.SiteID)
                    {
                        ExtendedToolStripMenuItem removeSite = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Remove"));
                        removeSite.CheckOnClick = true;
                        removeSite.EventName = "InvestigationSiteRemove";
                        removeSite.Image = SkinManager.Instance.GetImage("RemoveSite.png");
                        m_InvestigationSitesTreeViewService.ContextMenu.Items.Add(removeSite);
                    }
                }
                else
                {
                    // The version is appended to the localized label. For example, a site at
                    // version 5.2 produces "launch review 5.2", in whatever language the
                    // localization returns for the first part.
                    string versionNumber = selectedNode.Data.Version.ToString();
                    ExtendedToolStripMenuItem launchReviewLink = new ExtendedToolStripMenuItem(string.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("launch review"), versionNumber));
                    // The Tag carries the site's data, so the LaunchReviewLowerVersionEvent
                    // handler knows which site and version to launch.
                    launchReviewLink.Tag = selectedNode.Data;
                    launchReviewLink.CheckOnClick = true;
                    launchReviewLink.EventName = "LaunchReviewLowerVersionEvent";
                    m_InvestigationSitesTreeViewService.ContextMenu.Items.Add(launchReviewLink);

                }
            }
        }


        /// <summary>
        /// Invoked when the investigation list context menu opens; adds the site menu items
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("InvestigationListContextMenuOpening", ThreadOption.UserInterface)]
        public void OnInvestigationListContextMenuOpening(object sender, EventArgs<NGTreeNode> args)
        {
            // This mirrors the tree handler, with two differences: the items go to the list view's
            // context menu, and no Remove item is ever offered.
            SiteTreeNode selectedNode = args.Data as SiteTreeNode;
            if (selectedNode != null)
            {
                if (selectedNode.Enabled)
                {
                    ExtendedToolStripMenuItem refreshSite = new ExtendedToolStripMenuItem(ReviewLocalizationManager.Instance.LocalizeString("Refresh"));
                    refreshSite.CheckOnClick = true;
                    refreshSite.EventName = "InvestigationSiteRefresh";
                    refreshSite.Image = SkinManager.Instance.GetImage("Refresh.png");

                    m_InvestigationListViewService.ContextMenu.Items.Add(refreshSite);
                }
                else
                {
                    string versionNumber = selectedNode.Data.Version.ToString();
                    ExtendedToolStripMenuItem launchReviewLink = new ExtendedToolStripMenuItem(string.Format("{0} {1}", ReviewLocalizationManager.Instance.LocalizeString("launch review"), versionNumber));
                    launchReviewLink.Tag = selectedNode.Data;
                    launchReviewLink.CheckOnClick = true;
                    launchReviewLink.EventName = "LaunchReviewLowerVersionEvent";
                    m_InvestigationListViewService.ContextMenu.Items.Add(launchReviewLink);

                }
            }
        }

        /// <summary>
        /// Invoked when a site is logged out
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("SiteLoggedOut", ThreadOption.UserInterface)]
        public void OnSiteLoggedOut(object sender, EventArgs<string> args)
        {
            // The event data is the site ID, which is also the key of that site's node in the
            // tree.
            string siteID = args.Data;
            RemoveDisconnectedSiteFromTree(siteID);
        }

        /// <summary>
        /// Marks the site node as disconnected and clears its content from the tree view and list view
        /// </summary>
        private void RemoveDisconnectedSiteFromTree(string siteID)
        {
            // An ID with no matching site node is ignored.
            SiteTreeNode node = m_InvestigationSitesTreeViewService.GetNodeByKey(siteID) as SiteTreeNode;
            if (node != null)
            {
                // The status values are set before FormatSiteNodeAppearance, so the reformatted
                // node shows the disconnected/error look.
                node.ConnectionStatus = SiteConnectionStatus.Disconnected;
                node.LoadingStatus = NodeLoadingStatus.Error;
                m_sitesBuilderService.FormatSiteNodeAppearance(node, node.Data, m_TreeSiteImages);
                m_InvestigationSitesTreeViewService.ClearChildren(node);
                // The whole list view is cleared, not just the items belonging to this site.
                m_InvestigationListViewService.Clear();
            }
        }

        /// <summary>
        /// Invoked when the user selects the Refresh command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("InvestigationSiteRefresh", ThreadOption.UserInterface)]
        public void OnRefreshSiteCommand(object sender, EventArgs<NGTreeNode> args)
        {
            SiteTreeNode node = args.Data as SiteTreeNode;
            // Without the investigation-management privilege for this site, the site's node is
            // collapsed and emptied and the list view cleared, instead of loading anything.
            if (!ActionCatalogService.CanExecute("PriviligeInvestigationManagement", WorkItem, node.Data.SiteID, null))
            {  
                ReviewTreeNode treenode =  m_InvestigationSitesTreeViewService.GetNodeByKey(node.Data.SiteID) as ReviewTreeNode;
                treenode.CollapseAll();
                treenode.Nodes.Clear();
                m_InvestigationListViewService.Clear();
            } 
            else if (node != null)
            {
                // Other subscribers are told globally that this site is being refreshed before the
                // node itself is reset.
                WorkItem.EventTopics["OnInitSiteRefresh"].Fire(this, new EventArgs<string>(node.Data.SiteID), WorkItem, PublicationScope.Global);
                // The node is reset to blank/connecting and its children are replaced by a loading
                // placeholder. The appearance is then refreshed to match the new status.
                node.LoadingStatus = NodeLoadingStatus.Blank;
                node.ConnectionStatus = SiteConnectionStatus.Connecting;
                m_InvestigationSitesTreeViewService.ClearChildren(node);
                m_InvestigationSitesTreeViewService.AddLoadingNode(node);
                m_sitesBuilderService.FormatSiteNodeAppearance(node, node.Data, m_TreeSiteImages);
                // The node is sent through the same handler used for tree selection, which starts
                // loading the site again.
                OnInvestigationSiteTreeNodeSelected(this, new EventArgs<NGTreeNode>(node));

            }
        }

        /// <summary>
        /// Deletes Attachment From Temp Folder 
        /// </summary>
        /// <param name="file"></param>
        private void DeleteInvestigationFileAttachmentfromtemp(string file)
        {
            // A failure such as a locked file or a bad path is logged and swallowed, so cleanup
            // never throws to the caller.
            try
            {
              File.Delete(file);
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Delete Attachment files from Camera downloaded folders.
        /// </summary>
        /// <param name="file"></param>
        private void DeleteInvestigationImageAttachment(string file)
        {
            try
            {
                // The file is deleted only when it exists and sits directly in the application's
                // startup folder; files anywhere else are left in place. The folder check is an
                // exact comparison of the two path strings.
                if (File.Exists(file))
                {
                    FileInfo curFile = new FileInfo(file);
                    if (curFile.Directory.FullName == Application.StartupPath)
                        File.Delete(file);
                }
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
            }
        }

        /// <summary>
        /// Load nodes in tree view 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eArgs"></param>
        [EventSubscription("LoadTreeNodeExpandingEvent", ThreadOption.UserInterface)]
        public void LoadTreeNodeexpanded(object sender, EventArgs<NGTreeNode> eArgs)
        {
            // Expanding a site node loads its investigations unless a load is already in progress,
            // so repeated expand events do not start duplicate loads.
            ReviewTreeNode<IReviewSiteInformation> node = eArgs.Data as ReviewTreeNode<IReviewSiteInformation>;
            if (node != null)
            {
                if (node.LoadingStatus != NodeLoadingStatus.Loading)
                    LoadInvestigationsToTree(node.Data.SiteID);
            }
            else
            {
                // When a site-group node is expanded, any child nodes it already has are removed.
                IReviewItem<IReviewSiteGroup> grpPath = eArgs.Data as IReviewItem<IReviewSiteGroup>;
                if (grpPath != null)
                {
                    if (eArgs.Data.Nodes.Count > 0)
                        m_InvestigationSitesTreeViewService.ClearChildren(eArgs.Data);
                }
            }
        }


        /// <summary>
        /// Registering the event to execute from receiving double click
        /// event from ListView.
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="args">Double clicked node investigation</param>
        [EventSubscription("ListViewInvestigationNodeDoubleClicked", ThreadOption.UserInterface)]
        public void OnlistViewInvestigationDoubleClicked(object sender, EventArgs<ReviewTreeNode> args)
        {

            // A double-clicked list item is mapped back to its tree node in one of three ways. An
            // investigation is matched by UniquID among the children of the currently selected
            // tree node. A site is matched by its site ID. A group is matched by the node ID the
            // tree builder computes for it.
            NGTreeNode foundNode = null;

            if (args.Data is InvestigationTreeNode)
            {
                foundNode = GetChildNodeByKey(m_InvestigationSitesTreeViewService.SelectedNode, ((InvestigationTreeNode)(args.Data)).Data.UniquID.ToString());

            }
            else if (args.Data is ReviewTreeNode<IReviewSiteInformation>)
            {
                foundNode = m_InvestigationSitesTreeViewService.GetNodeByKey(((ReviewTreeNode<IReviewSiteInformation>)(args.Data)).Data.SiteID);
            }
            else if (args.Data is IReviewItem<IReviewSiteGroup>)
            {
                // Group node keys are not stored on the item, so the key is rebuilt through the
                // root work item's tree builder service.
                ISitesTreeBuilderService sitesBuilderService = WorkItem.RootWorkItem.Services.Get<ISitesTreeBuilderService>();
                string grpPath = sitesBuilderService.GetSiteGroupNodeID(((IReviewItem<IReviewSiteGroup>)(args.Data)).Data);

                foundNode = m_InvestigationSitesTreeViewService.GetNodeByKey(grpPath);
            }

            if (foundNode != null)
            {
                // The parents are expanded first so the node is visible when it is selected.
                // Nothing happens when no node matched.
                foundNode.ExpandAllParents();
                m_InvestigationSitesTreeViewService.Select(foundNode);
            }

        }

        /// <summary>
        /// Returns Child node by key
        /// </summary>
        /// <param name="parentNode">Parent Node</param>
        /// <param name="key">node key to find </param>
        /// <returns>Investigation Tree Node</returns>
        private NGTreeNode GetChildNodeByKey(NGTreeNode parentNode, string key)
        {
            NGTreeNode foundNode = null;

            // Each child is cast to InvestigationTreeNode, so a child of any other type raises an
            // InvalidCastException. The first child whose UniquID text equals the key is returned,
            // or null if none matches.
            foreach (InvestigationTreeNode node in parentNode.Nodes)
            {
                if (node.Data.UniquID.ToString() == key)
                {
                    foundNode = node;
                    break;
                }
            }

            return foundNode;
        }

        /// <summary>
        /// Registering the event for double click on search on results bottom view 
        /// Event triggered from InvestigationSearchResultsBottomView
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="args">Clicked node</param>
        [EventSubscription("InvestigationSearchBottomTreeNodeDoubleClickedEvent", ThreadOption.UserInterface)]
        public void OnSearchBottomViewInvestigationDoubleClicked(object sender, EventArgs<ReviewTreeNode> args)
        {
            NGTreeNode foundNode = null;

            if (args.Data is InvestigationTreeNode)
            {
                 // Only investigation nodes are handled here. They are looked up among the
                 // children of the node selected in the search results top tree.
                 foundNode = GetChildNodeByKey(m_InvestigationSearchResultTopTreeService.SelectedNode, ((InvestigationTreeNode)(args.Data)).Data.UniquID.ToString());
            }

            if (foundNode != null)
            {
                foundNode.ExpandAllParents();
                m_InvestigationSearchResultTopTreeService.Select(foundNode);
            }
        }

        /// <summary>
        /// Registering the event to execute from receiving click
        /// event from ListView.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("ListViewInvestigationNodeSelected", ThreadOption.UserInterface)]
        public void OnlistViewNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
            // The privilege check runs only when there is already a current investigation. If it
            // is denied, the method returns and leaves the current investigation, attachment and
            // description unchanged.
            if (CurrentInvestigation != null)
            {
                if (!ActionCatalogService.CanExecute("PriviligeInvestigationManagement", WorkItem, CurrentInvestigation.SiteID, null))
                {
                    return;
                }
            }


            InvestigationTreeNode investigationNode = args.Data as InvestigationTreeNode;
            if (investigationNode != null)
            {
                // A child investigation becomes the current attachment and the current
                // investigation is kept. A top-level investigation becomes the current
                // investigation and the attachment is cleared.
                if (investigationNode.ISChildInvestigation)
                {
                    SetDescriptionContext(investigationNode.Data);
                    SetCurrentAttachment(investigationNode.Data);
                }else
                {
                    SetDescriptionContext(investigationNode.Data);
                    SetCurrentInvestigation(investigationNode.Data);
                    SetCurrentAttachment(null);
                }

            }
            else
            {
                IReviewInvestigationAttachmentTreeNode reviewAttachmentNode = args.Data as IReviewInvestigationAttachmentTreeNode;
                if (reviewAttachmentNode != null)
                {
                    SetDescriptionContext(reviewAttachmentNode.Data);
                    SetCurrentAttachment(reviewAttachmentNode.Data);
                }
                else
                {
                    // For any other node, such as a site or group, the description and attachment
                    // are cleared but the current investigation is kept.
                    SetDescriptionContext(null);
                    SetCurrentAttachment(null);
                }
            }  
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Method to Remove Site
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetToolbarRemoveAllSites(bool isEnable)
        {
            // When called off the UI thread, the method posts itself to the UI control with
            // BeginInvoke and returns at once. The posted call then takes the else branch on the
            // UI thread.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> del = new GenericEventHandler<bool>(SetToolbarRemoveAllSites);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(del, new object[] { isEnable });
            }
            else
            {
                // A null toolbar item is skipped.
                if (m_ToolbarItemRemoveAllSites != null)
                    m_ToolbarItemRemoveAllSites.Enabled = isEnable;
            }
        }
        /// <summary>
        /// Method to Remove Site
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetToolbarRemoveSite(bool isEnable)
        {
            // This uses the same thread-marshalling pattern as SetToolbarRemoveAllSites, but for
            // the single-site Remove button.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> del = new GenericEventHandler<bool>(SetToolbarRemoveSite);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(del, new object[] { isEnable });
            }
            else
            {
                if (m_ToolbarItemRemoveSite != null)
                    m_ToolbarItemRemoveSite.Enabled = isEnable;
            }
        }

        #endregion

    }
}

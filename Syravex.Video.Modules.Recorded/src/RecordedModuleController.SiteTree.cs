/*
 * Builds and maintains the site tree of the recorded-video view and mirrors tree selections into
 * the list view. LoadSites picks one of three ways to fill the tree: connected sites, the single
 * login site, or authorized site groups. Each way queues itself onto the UI thread through the
 * shared sync control, adds root nodes, then selects and expands the login site. Event handlers
 * keep each site node's connection and loading state in step with login, logout, authentication
 * failure and newly added sites. The init flag links ExpandLoginSite and the expanding handler:
 * while it is false, one expanding event is dropped and the flag is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using Syncfusion.Windows.Forms.Tools;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Recorded.BusinessEntities;
using Syravex.Video.Modules.Recorded.Interfaces;

namespace Syravex.Video.Modules.Recorded
{
    public partial class RecordedModuleController : WorkItemController
    {
        /// <summary>
        /// Multi-store support is checked before the site count. With exactly one site only the
        /// login site is added; otherwise root groups are filtered by the sites authorized for
        /// recorded video. Exceptions raised on this thread are logged and shown in a localized
        /// message box. Work queued with BeginInvoke runs later, so its exceptions are not caught
        /// here.
        /// </summary>
        private void LoadSites()
        {
            try
            {
                if (SitesService.IsMultiStoreSupported)
                {
                    AddExplicitlyAddedSites();                                      
                } 
                else if (SitesService.SiteCount == 1)
                {
                    AddLoginSite();
                }
                else
                {
                    // Both lists are fetched on the calling thread and passed as arguments, so
                    // AddSiteGroups can rerun on the UI thread with the same data.
                    IList<IReviewSiteGroup> siteGroups = SitesService.GetRootSiteGroups();
                    IList<string> authorizedSites = AuthorizationService.GetAllSitesForPrivilege(ReviewPrivilegeTypes.Operations.RecordedVideo);

                    AddSiteGroups(siteGroups, authorizedSites);     
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while loading sites."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Acts only when the selected tree node is a SiteTreeNode; a group node or no selection
        /// does nothing. The refresh topic is published in WorkItem scope, while the initialized
        /// and expanded topics are Global.
        /// </summary>
        [CommandHandler("RefreshSite")]
        public void OnRefershSite(object sender, EventArgs args)
        {
            SiteTreeNode siteTreeViewNode = RecordedTreeViewServiceProp.SelectedNode as SiteTreeNode;
            if (siteTreeViewNode != null)
            {
                WorkItem.EventTopics["RecordedSiteRefresh"].Fire(this, new EventArgs<NGTreeNode>(siteTreeViewNode), WorkItem, PublicationScope.WorkItem);
            }
        }

		/// <summary>
		/// Off the UI thread this queues itself with BeginInvoke and returns at once, so the caller
		/// continues before any node exists. A null or empty node array adds nothing and skips
		/// expanding the login site. Unlike the other two load paths, it never fires
		/// RecordedInitialized.
		/// </summary>
		private void AddExplicitlyAddedSites()
		{
			if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
			{
				GenericEventHandler genericEventHandler = new GenericEventHandler(AddExplicitlyAddedSites);
				ReviewHelper.Instance.UISyncContextControl.BeginInvoke(genericEventHandler);
				return;
			}

			var connectedSites = SitesService.GetConnectedSites();
            SiteTreeNode[] sitesNodes = SitesBuilder.GetSiteNodes(connectedSites, m_TreeSiteImages);
            if (sitesNodes != null && sitesNodes.Length > 0)
            {
                RecordedTreeViewServiceProp.Add(null, sitesNodes, true);
                ExpandLoginSite();
            }
		}

        /// <summary>
        /// Uses the same queue-and-return pattern. It builds one node from the service's site
        /// information and adds it at the root.
        /// </summary>
        private void AddLoginSite()
        {
			if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
			{
				GenericEventHandler genericEventHandler = new GenericEventHandler(AddLoginSite);
				ReviewHelper.Instance.UISyncContextControl.BeginInvoke(genericEventHandler);
				return;
			}

			var siteInfo = SitesService.GetSiteInformation();
            var siteNode = SitesBuilder.GetSiteNode(siteInfo, m_TreeSiteImages, false);           
            RecordedTreeViewServiceProp.Add(null, siteNode, true);
			// Fired after the node is in the tree but before ExpandLoginSite selects it.
			WorkItem.EventTopics["RecordedInitialized"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            ExpandLoginSite();
        }

		/// <summary>
		/// The two-argument handler lets both lists travel with the queued call. Each top-level
		/// node from the builder is added at the root, one at a time.
		/// </summary>
		private void AddSiteGroups(IList<IReviewSiteGroup> siteGroups, IList<string> authorizedSites)
		{
			if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
			{
				GenericEventHandler<IList<IReviewSiteGroup>, IList<string>> genericEventHandler = new GenericEventHandler<IList<IReviewSiteGroup>, IList<string>>(AddSiteGroups);
				ReviewHelper.Instance.UISyncContextControl.BeginInvoke(genericEventHandler, siteGroups, authorizedSites);
				return;
			}

			var treeNodes = SitesBuilder.GetSiteGroupNodes(siteGroups, authorizedSites, m_TreeSiteImages, false);
            foreach (NGTreeNode treeNode in treeNodes)
            {
                RecordedTreeViewServiceProp.Add(null, treeNode, true);
            }
            WorkItem.EventTopics["RecordedInitialized"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.Global);
            ExpandLoginSite();
        }

        /// <summary>
        /// Looks up the node keyed by the login site's ID, then selects it and expands it and every
        /// ancestor, so it is visible even inside nested groups. If no such node exists, init is
        /// set directly, so the next expanding event is handled rather than dropped.
        /// </summary>
        private void ExpandLoginSite()
        {
            NGTreeNode treeNode = RecordedTreeViewServiceProp.GetNodeByKey(LoginSite.SiteID);
            if (treeNode != null)
            {
                RecordedTreeViewServiceProp.Select(treeNode);
                treeNode.Expand();
                treeNode.ExpandAllParents();
            }
            else
            {
                init = true;
            }
        }

        /// <summary>
        /// Ignored when the event has no site or no matching SiteTreeNode exists. Otherwise the
        /// node is reset to disconnected and not loaded, redrawn and emptied. A later
        /// OnSiteLoggedIn can then give it a fresh loading placeholder.
        /// </summary>
        [EventSubscription("SiteAuthenticationFailed", ThreadOption.UserInterface)]
        public void OnSiteAuthenticationFailed(object sender, SiteAuthenticationFailedEventArgs args)
        {
            if (args.Site != null)
            {
                SiteTreeNode siteTreeNode = RecordedTreeViewServiceProp.GetNodeByKey(args.Site.SiteID) as SiteTreeNode;
                if (siteTreeNode != null)
                {
                    siteTreeNode.ConnectionStatus = SiteConnectionStatus.Disconnected;
					siteTreeNode.LoadingStatus = NodeLoadingStatus.NotLoaded;
                    SitesBuilder.FormatSiteNodeAppearance(siteTreeNode, siteTreeNode.Data, m_TreeSiteImages);
                    RecordedTreeViewServiceProp.ClearChildren(siteTreeNode);
                }
            }
        }

        /// <summary>
        /// A node in NotLoaded state becomes ExistChildNodes and gets a loading placeholder child.
        /// A node already past that state keeps its children. The appearance is refreshed last, so
        /// the icon reflects both statuses.
        /// </summary>
        [EventSubscription("SiteLoggedIn", ThreadOption.UserInterface)]
        public void OnSiteLoggedIn(object sender, EventArgs<string> args)
        {
            string siteID = args.Data;
            SiteTreeNode siteTreeNode = RecordedTreeViewServiceProp.GetNodeByKey(siteID) as SiteTreeNode;
            if (siteTreeNode != null)
            {
                siteTreeNode.ConnectionStatus = SiteConnectionStatus.Connected;
                if (siteTreeNode.LoadingStatus == NodeLoadingStatus.NotLoaded)
                {
                    siteTreeNode.LoadingStatus = NodeLoadingStatus.ExistChildNodes;
                    RecordedTreeViewServiceProp.AddLoadingNode(siteTreeNode);                    
                }
                SitesBuilder.FormatSiteNodeAppearance(siteTreeNode, siteTreeNode.Data, m_TreeSiteImages);
            }
        }

        /// <summary>
        /// Performs the same reset as an authentication failure, but the site is identified by its
        /// ID string.
        /// </summary>
        [EventSubscription("SiteLoggedOut", ThreadOption.UserInterface)]
        public void OnSiteLoggedOut(object sender, EventArgs<string> args)
        {
            string siteID = args.Data;
            SiteTreeNode siteTreeNode = RecordedTreeViewServiceProp.GetNodeByKey(siteID) as SiteTreeNode;
            if (siteTreeNode != null)
            {
                siteTreeNode.ConnectionStatus = SiteConnectionStatus.Disconnected;
				siteTreeNode.LoadingStatus = NodeLoadingStatus.NotLoaded;
                SitesBuilder.FormatSiteNodeAppearance(siteTreeNode, siteTreeNode.Data, m_TreeSiteImages);
                RecordedTreeViewServiceProp.ClearChildren(siteTreeNode);
            }
        }

        [EventSubscription("SiteAdded", ThreadOption.UserInterface)]
        public void OnSiteAdded(object sender, EventArgs<IReviewSiteInformation> args)
        {
            AddNewSite(args.Data);
        }

        /// <summary>
        /// Uses synchronous Invoke, unlike the other helpers, so a background caller waits until
        /// the site is added or rejected. The site is added only when the user has View permission
        /// for both recorded video and the review application on it. Otherwise nothing changes. On
        /// success the remove-all toolbar item is enabled and recent playback is reloaded.
        /// </summary>
        private void AddNewSite(IReviewSiteInformation siteInfo)
        {
			if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
			{
				GenericEventHandler<IReviewSiteInformation> genericEventHandler = new GenericEventHandler<IReviewSiteInformation>(AddNewSite);
				ReviewHelper.Instance.UISyncContextControl.Invoke(genericEventHandler, siteInfo);
				return;
			}
			bool authorized = AuthorizationService.HasPrivilegePermissions(siteInfo.SiteID, ReviewPrivilegeTypes.Operations.RecordedVideo, ReviewPermissions.View) && 
				AuthorizationService.HasPrivilegePermissions(siteInfo.SiteID, ReviewPrivilegeTypes.ReviewApplication, ReviewPermissions.View);
			if ( authorized )
            {
                var siteNode = SitesBuilder.GetSiteNode(siteInfo, m_TreeSiteImages, false);
                RecordedTreeViewServiceProp.Add(null, siteNode, true);
                SetToolbarRemoveAllSites(true);
                ReloadRecentPlayback();
            }
        }

        /// <summary>
        /// Both the service and the local m_RecentPlaybacks collection are emptied before
        /// LoadRecentPlaybackData runs.
        /// </summary>
        private void ReloadRecentPlayback()
        {
            RecentPlaybackService.Clear();
            m_RecentPlaybacks.Clear();
            LoadRecentPlaybackData();
        }

        /// <summary>
        /// While init is false, the first event only sets the flag and returns, whatever node it
        /// concerns. A site node publishes RecordedSiteExpaned globally with its site ID. A group
        /// node that has children gets them cleared. Any other node is ignored.
        /// </summary>
        [EventSubscription("RecordedTreeNodeExpandingEvent", ThreadOption.UserInterface)]
        public void OnRecordedTreeNodeExpandingEvent(object sender, EventArgs<NGTreeNode> args)
        {
            IReviewItem<IReviewSiteInformation> site = args.Data as IReviewItem<IReviewSiteInformation>;
            if ( !init )
            {
                init = true;
                return;
            }

            if (site != null)
            {
                // Get a list of the site's cameras 
                WorkItem.EventTopics["RecordedSiteExpaned"].Fire(sender, new EventArgs<string>(site.Data.SiteID), WorkItem, PublicationScope.Global);
            }
            else
            {
                var siteGroups = args.Data as IReviewItem<IReviewSiteGroup>;
                if (siteGroups != null && args.Data.Nodes.Count > 0)
                {
                    RecordedTreeViewServiceProp.ClearChildren(args.Data);
                }             
            }
        }

        /// <summary>
        /// Does nothing when the toolbar item was never created. Off the UI thread the change is
        /// queued, so it applies after this call returns.
        /// </summary>
        private void SetToolbarRemoveAllSites(bool isEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> genericEventHandler = new GenericEventHandler<bool>(SetToolbarRemoveAllSites);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(genericEventHandler, isEnable);
                return;
            }

            if (m_ToolbarItemRemoveAllSites != null)
            {
                m_ToolbarItemRemoveAllSites.Enabled = isEnable;
            }
        }

        /// <summary>
        /// Follows the same pattern as SetToolbarRemoveAllSites, for the single-site remove item.
        /// </summary>
        private void SetToolbarRemoveSite(bool isEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> genericEventHandler = new GenericEventHandler<bool>(SetToolbarRemoveSite);
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(genericEventHandler, isEnable);
                return;
            }

            if (m_ToolbarItemRemoveSite != null)
            {
                m_ToolbarItemRemoveSite.Enabled = isEnable;
            }
        }

        /// <summary>
        /// Remove-site is disabled first, so any node other than a site leaves it off. A site node
        /// clears the list and enables removal unless it is the login site. If its first child is
        /// the loading placeholder, the list shows a loading item and the expanding handler is
        /// called directly, so the site-expanded request fires without a manual expand. A group
        /// node lists child groups first, then child sites. Exceptions are only logged.
        /// </summary>
        [EventSubscription("RecordedTreeNodeSelected", ThreadOption.UserInterface)]
        public void OnRecordedTreeNodeSelected(object sender, EventArgs<NGTreeNode> args)
        {
            try
            {
                SetToolbarRemoveSite(false);

                IReviewItem<IReviewSiteInformation> siteInfo = args.Data as IReviewItem<IReviewSiteInformation>;
                if (siteInfo != null)
                {
                    RecordedListViewServiceProp.Clear();
                    SetToolbarRemoveSite(siteInfo.BaseData.SiteID != LoginSite.SiteID);

                    if (args.Data.HasNodes && args.Data.Nodes[0] is NGLoadingTreeNode)
                    {
                        StartLoadingList();
                        OnRecordedTreeNodeExpandingEvent(sender, new EventArgs<NGTreeNode>(args.Data));
                    }
                }
                else
                {

                    var siteGroup = args.Data as IReviewItem<IReviewSiteGroup>;
                    if (siteGroup != null)
                    {
                        var sitesTreeBuilderService = WorkItem.Services.Get<ISitesTreeBuilderService>();
                        RecordedListViewServiceProp.Clear();

                        foreach (IReviewSiteGroup childGroup in siteGroup.Data.Groups)
                        {
                            var nGTreeNode = sitesTreeBuilderService.GetSiteGroupNode(childGroup, m_TreeSiteImages);
                            RecordedListViewServiceProp.Add(null, nGTreeNode, false);
                        }
                        foreach (IReviewSiteInformation childSite in siteGroup.Data.Sites)
                        {
                            var nGTreeNode = sitesTreeBuilderService.GetSiteNode(childSite, m_TreeSiteImages);
                            RecordedListViewServiceProp.Add(null, nGTreeNode, false);
                        }
                    }
                }
                // Repeats the site check after both branches and sets the same remove-site state
                // again.
                IReviewItem<IReviewSiteInformation> siteInformation = args.Data as IReviewItem<IReviewSiteInformation>;
                if (siteInformation != null)
                {
                    SetToolbarRemoveSite(siteInformation.BaseData.SiteID != LoginSite.SiteID);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// A double-clicked list item that is a site selects the tree node with the same key. Items
        /// whose key is not in the tree are ignored.
        /// </summary>
        [EventSubscription("RecordedContentListItemDoubleClicked", ThreadOption.UserInterface)]
        public void OnDisplayRecordedListViewItem(object sender, EventArgs<NGTreeNode> args)
        {
            IReviewItem<IReviewSiteInformation> reviewItem = args.Data as IReviewItem<IReviewSiteInformation>;

            if (reviewItem != null)
            {
                var sitesTreeBuilderService = WorkItem.Services.Get<ISitesTreeBuilderService>();

                string key = args.Data.Key;

                NGTreeNode nGTreeNode = RecordedTreeViewServiceProp.GetNodeByKey(key);
                if (nGTreeNode != null)
                {
                    RecordedTreeViewServiceProp.Select(nGTreeNode);
                }
            }
        }

        /// <summary>
        /// Refills the list with the group's child groups, then its child sites, as a tree
        /// selection does. It then selects the group's own tree node, found by its ResourceID.
        /// </summary>
        [EventSubscription("RecordedContentListGroupItemDoubleClicked", ThreadOption.UserInterface)]
        public void OnDisplayRecordedListViewGroupItem(object sender, EventArgs<ReviewGroupTreeNode> args)
        {
            IReviewItem<IReviewSiteGroup> group = args.Data as IReviewItem<IReviewSiteGroup>;
            if (group != null)
            {
                var sitesTreeBuilderService = WorkItem.Services.Get<ISitesTreeBuilderService>();
                RecordedListViewServiceProp.Clear();
                foreach (IReviewSiteGroup childGroup in group.Data.Groups)
                {
                    var nGTreeNode = sitesTreeBuilderService.GetSiteGroupNode(childGroup, m_TreeSiteImages);
                    RecordedListViewServiceProp.Add(null, nGTreeNode, false);
                }
                foreach (IReviewSiteInformation childSite in group.Data.Sites)
                {
                    var nGTreeNode = sitesTreeBuilderService.GetSiteNode(childSite, m_TreeSiteImages);
                    RecordedListViewServiceProp.Add(null, nGTreeNode, false);
                }

                NGTreeNode nGTreeNode2 = RecordedTreeViewServiceProp.GetNodeByKey(group.Data.ResourceID);
                RecordedTreeViewServiceProp.Select(nGTreeNode2);
            }
        }

        /// <summary>
        /// Shows a localized placeholder item in the list while site content loads.
        /// </summary>
        private void StartLoadingList()
        {
            RecordedListViewServiceProp.ShowLoadingItem(ReviewLocalizationManager.Instance.LocalizeString("Loading..."));
        }

        /// <summary>
        /// Only player tiles get a quick query button when torn off; other tile types are ignored.
        /// Errors are logged and reported in a message box.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOff", ThreadOption.UserInterface)]
        public void OnTearOffDisplayed(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile tile = args.Data as IPlayerTile;
                if (tile != null)
                {
                    AddTearOffQuickQueryButton(tile);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// When a torn-off player tile returns, its quick query button is removed. The error
        /// message text is the same as for tear-off.
        /// </summary>
        [EventSubscription("WorkspaceTileTearOffReturned", ThreadOption.UserInterface)]
        public void OnTileTearOffReturned(object sender, EventArgs<IWorkspaceTile> args)
        {
            try
            {
                IPlayerTile tile = args.Data as IPlayerTile;
                if (tile != null)
                {
                    RemoveTearOffQuickQueryButtonReturned(tile);
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while tearing off tile."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

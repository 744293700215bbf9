/*
 * Hosts the recorded module's tree. Init creates a RecordedTreeView with its presenter and shows
 * it and a navigation bar in named workspaces of the WorkItem. It also registers site images and
 * hands their indices to the RecordedWorkItem's controller. Overrides of the base tree-view
 * service turn tree interaction into event-topic publications (node selected, node expanding,
 * context menu opening), all fired with global scope. Site and site-group nodes are kept out of
 * dragging and adding, and group nodes still loading refuse to be dragged. The double-click
 * overrides are empty and do not call the base, so double-clicking a node triggers nothing here.
 */
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Recorded.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Recorded.BusinessEntities;

namespace Syravex.Video.Modules.Recorded.Services.RecordedTreeViewService
{
    public class RecordedTreeViewService : BaseTreeViewService, IRecordedTreeViewService
    {
        #region Members
        /// <summary>
        /// Created once in Init and passed to the base through base.Init, so the base and this
        /// class work on the same tree.
        /// </summary>
        private RecordedTreeView m_TreeView;
        #endregion Members

        #region Constructors
        public RecordedTreeViewService() { }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Init  
        /// </summary>
        protected override void Init()
        {
            m_TreeView = new RecordedTreeView();

            // The presenter gets its WorkItem before the view is handed to base.Init, so it is
            // already wired when the base sets up the tree.
            m_TreeView.Presenter = new RecordedTreeViewPresenter();
            m_TreeView.Presenter.WorkItem = m_WorkItem;
            base.Init(m_TreeView);

            // The order is given as localized names, so it follows the localized texts of Cameras,
            // Bookmarks, Maps, Media Downloads and Monitors, in that sequence.
            m_TreeView.OrderItems(GetLayoutOrder());

            // Single selection means OnAfterSelect only needs to read the first selected node.
            m_TreeView.SelectionMode = TreeSelectionMode.Single;

            m_TreeView.ShowColumnsHeader = false;

            m_WorkItem.Workspaces["RecordedViewPaneTopWorkspace"].Show(m_TreeView);

            m_TreeView.ShowPlusMinus = true;
            m_TreeView.ShowLines = false;
            m_TreeView.ShowRootLines = true;

            // The navigation bar is created as a smart part of this WorkItem, shown in its
            // workspace, and then passed to the base Init overload.
            m_NavigationBar = m_WorkItem.SmartParts.AddNew<RecordedTreeNavigationView>();
            m_WorkItem.Workspaces["RecordedViewPaneNavigationWorkspace"].Show(m_NavigationBar);
            Init(m_NavigationBar);

            AddTreeImages();
        }

        /// <summary>
        /// AddTreeImages 
        /// </summary>
        private void AddTreeImages()
        {
            // Starts from Empty and fills three image slots; each AddResource call returns the
            // index under which its image was registered.
            SiteImageIndex index = SiteImageIndex.Empty;
            index.ConnectedIndex = AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
            index.DisconnectedIndex = AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
            index.SiteGroupIndex = AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");

            // Expects a child work item named "RecordedWorkItem" of type
            // ControlledWorkItem<RecordedModuleController> under the root; otherwise cwi is null.
            ControlledWorkItem<RecordedModuleController> cwi = WorkItem.RootWorkItem.WorkItems["RecordedWorkItem"] as ControlledWorkItem<RecordedModuleController>;
            cwi.Controller.TreeSiteImages = index;
        }

        /// <summary>
        /// OnAfterSelect 
        /// </summary>
        protected override void OnAfterSelect(object sender, EventArgs e)
        {
            base.OnAfterSelect(sender, e);

            // With nothing selected, the topic still fires, carrying a null node, so subscribers
            // learn the selection is empty.
            if (m_Tree.SelectedNodes.Count == 0)
            {
                m_WorkItem.EventTopics["RecordedTreeNodeSelected"].Fire(this, new EventArgs<NGTreeNode>(null), m_WorkItem, PublicationScope.Global);
                return;
            }

            // The cast gives null if the selected node is not an NGTreeNode, and that null is
            // published.
            NGTreeNode node = m_Tree.SelectedNodes[0] as NGTreeNode;

            m_WorkItem.EventTopics["RecordedTreeNodeSelected"].Fire(this, new EventArgs<NGTreeNode>(node), m_WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// GetLayoutOrder 
        /// </summary>
        private List<string> GetLayoutOrder()
        {
            List<string> order = new List<string>(new string[] {
                                                            ReviewLocalizationManager.Instance.LocalizeString("Cameras"),
                                                            ReviewLocalizationManager.Instance.LocalizeString("Bookmarks"),
                                                            ReviewLocalizationManager.Instance.LocalizeString("Maps"),
                                                            ReviewLocalizationManager.Instance.LocalizeString("Media Downloads"),
                                                            ReviewLocalizationManager.Instance.LocalizeString("Monitors")
                                                            });
            return order;
        }

        /// <summary>
        /// GetContentType 
        /// </summary>
        /// <returns>ContentType</returns>
        protected override ContentType GetContentType()
        {
            // Tells the base service this tree serves Playback content.
            return ContentType.Playback;
        }

        /// <summary>
        /// OnDisplayableAdded 
        /// </summary>
        protected override void OnDisplayableAdded(IDisplayable item, List<IDisplayable> list)
        {
            // Cameras and digital presets get recorded-specific display event names before the
            // base adds them; other items keep the names they already have.
            if (item != null && item is IReviewCamera)
                item.DisplayEventName = "DisplayRecordedCamera";

            if (item != null && item is IReviewDigitalPreset)
                item.DisplayEventName = "DisplayRecordedDigitalPreset";

            base.OnDisplayableAdded(item, list);
        }

        /// <summary>
        /// OnSingleItemDoubleClicked 
        /// </summary>
        protected override void OnSingleItemDoubleClicked(NGTreeNode node)
        {
        }

        /// <summary>
        /// OnGroupItemDoubleClicked 
        /// </summary>
        protected override void OnGroupItemDoubleClicked(NGTreeNode node)
        {
        }

        /// <summary>
        /// OnItemDrag 
        /// </summary>
        protected override void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            // Site and site-group nodes never start a drag.
            if (e.Item is ReviewTreeNode<IReviewSiteInformation> || e.Item is ReviewGroupTreeNode<IReviewSiteGroup>)
                return;

            ReviewGroupTreeNode node = e.Item as ReviewGroupTreeNode;
            if (node != null)
            {
                // A group node whose children are not loaded yet, or are still loading, shows a
                // message and cancels the drag instead of dragging incomplete contents.
                if (node.LoadingStatus == NodeLoadingStatus.NotLoaded || node.LoadingStatus == NodeLoadingStatus.Loading)
                {
                    ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Resources are being loaded. Please try again..."), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            base.OnItemDrag(sender, e);
        }

        /// <summary>
        /// Add 
        /// </summary>
        protected override void Add(NGTreeNode node, List<IDisplayable> list)
        {
            // Site and site-group nodes are left out of the displayable list.
            if (node is ReviewTreeNode<IReviewSiteInformation> || node is ReviewGroupTreeNode<IReviewSiteGroup>)
                return;

            base.Add(node, list);
        }


        protected override void OnBeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
        {
            // A node whose only child is the loading placeholder has not been populated yet, so
            // the expand is announced on the root WorkItem's topic for a handler to load it.
            // Already populated nodes fire nothing, and this override never calls the base.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0] is NGLoadingTreeNode)
            {
                m_WorkItem.RootWorkItem.EventTopics["RecordedTreeNodeExpandingEvent"].Fire(this, new EventArgs<NGTreeNode>(e.Node as NGTreeNode), m_WorkItem, PublicationScope.Global);
            }
        }

        /// <summary>
        /// OnContextMenuOpening 
        /// </summary>
        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            // Publishes the node under the cursor so that subscribers can build the context menu.
            m_WorkItem.EventTopics["RecordedTreeContextMenuOpening"].Fire(this, new EventArgs<NGTreeNode>(node), m_WorkItem, PublicationScope.Global);
        }
        #endregion Methods
    }
}

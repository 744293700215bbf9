/*
 * Builds and drives the live navigation tree and its navigation bar. Init creates both views and
 * their presenters directly, gives each presenter this service's work item and shows the tree in
 * the top workspace and the bar in the navigation workspace. It also registers the site images
 * with the live module controller and hooks drag over. Selection, drag over, expansion of nodes
 * with a loading child, and context menu opening are republished as global event topics. Site and
 * site group nodes are kept out of dragging and out of Add, and double clicks do nothing here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI;

namespace Syravex.Video.Modules.Live.Services
{ 
    public class LiveTreeViewService : Syravex.Video.Modules.Infrastructure.Library.Services.BaseTreeViewService, ILiveTreeViewService
    {
        #region Fields
            /// <summary>
            /// Created directly in Init rather than through the work item's smart parts, so its
            /// presenter's WorkItem is assigned explicitly.
            /// </summary>
            private LiveTreeView m_TreeView = null;
            private LiveNavigationBarView m_Bar = null;
        #endregion

        #region Custructors           
            public LiveTreeViewService()
            {                                              
            }
        #endregion

        #region Methods
            protected override void Init()
            {                
                m_TreeView = new LiveTreeView();
                m_TreeView.Presenter = new LiveTreeViewPresenter();
                m_TreeView.Presenter.WorkItem = this.WorkItem;
                base.Init(m_TreeView);                                     
                
                // Four top-level groups, ordered by localized name: Cameras, Maps, Tours,
                // Monitors. This is one more than the list service uses.
                m_TreeView.OrderItems(GetLayoutOrder());
                // Several nodes can be selected at once, but OnAfterSelect publishes only the
                // first of them.
                m_TreeView.SelectionMode = Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeSelectionMode.MultiSameLevel;
                m_TreeView.ShowColumnsHeader = false;

                this.WorkItem.Workspaces["LiveViewPaneTopWorkspace"].Show(m_TreeView);
                m_TreeView.ShowPlusMinus = true;
                m_TreeView.ShowLines = false;
                m_TreeView.ShowRootLines = true;
                
                // The bar gets the same treatment as the tree: a new presenter, this work item, a
                // workspace, then Init.
                m_Bar = new LiveNavigationBarView();
                m_Bar.Presenter = new LiveNavigationBarViewPresenter();
                m_Bar.Presenter.WorkItem = this.WorkItem;
                this.WorkItem.Workspaces["LiveViewPaneNavigationWorkspace"].Show(m_Bar);
                this.Init(m_Bar);

                this.AddTreeImages();

                //register drag and drop
                m_TreeView.AllowDrop = true;

                //handle drag / over not read only items
                m_TreeView.DragOver += new DragEventHandler(m_TreeView_DragOver);
            }

            private void m_TreeView_DragOver(object sender, DragEventArgs e)
            {                
                // The drop is refused by default. Subscribers of LiveTreeDragOver receive the same
                // DragEventArgs and can change Effect. The node under the cursor, possibly null,
                // is sent as the event sender.
                e.Effect = DragDropEffects.None;

                // Screen coordinates from the event are turned into client coordinates so
                // PointToNode can hit-test the tree.
                Point targetPoint = new Point(e.X, e.Y);
                NGTreeNode targetNode = m_TreeView.PointToNode(m_TreeView.PointToClient(targetPoint)) as NGTreeNode;
                
                // Fire an event that we are dragging...
                this.WorkItem.EventTopics["LiveTreeDragOver"].Fire(targetNode, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<DragEventArgs>(e), this.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }

            private void AddTreeImages()
            {
                SiteImageIndex treeImages = SiteImageIndex.Empty;
                
                // The same three images as in the list service are registered in this tree's
                // resources. The returned indices are handed to the controller as TreeSiteImages.
                treeImages.ConnectedIndex = AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
                treeImages.DisconnectedIndex = AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
                treeImages.SiteGroupIndex = AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");

                ControlledWorkItem<LiveModuleController> cwi = this.WorkItem.RootWorkItem.WorkItems["LiveWorkItem"] as ControlledWorkItem<LiveModuleController>;
                cwi.Controller.TreeSiteImages = treeImages;
            }

            private void m_Tree_HandleCreated(object sender, EventArgs e)
            {
            }

            protected override void OnAfterSelect(object sender, EventArgs e)
            {
                // When nothing is selected, a null node is still published, so subscribers also
                // learn that the selection was cleared.
                if(m_Tree.SelectedNodes.Count == 0)
                {
                    this.WorkItem.EventTopics[Syravex.Video.Modules.Infrastructure.Library.EventTopicNames.LiveTreeNodeSelected].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(null), this.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global); 
                    return;
                }
                // Only the first selected node is published, even when several are selected. A
                // selected node that is not an NGTreeNode is published as null.
                NGTreeNode node = m_Tree.SelectedNodes[0] as NGTreeNode;
                this.WorkItem.EventTopics[Syravex.Video.Modules.Infrastructure.Library.EventTopicNames.LiveTreeNodeSelected].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(node), this.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global); 
            }
            
            protected List<string> GetLayoutOrder()
            {
                List<string> order = new List<string>(new string[] { Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString("Cameras"),
                                                                     Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString("Maps"), 
                                                                     Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString("Tours"),
                                                                     Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString("Monitors") } );
                return order;
            }
            
            protected override ContentType GetContentType()
            {
                // Tells the base service that this tree carries live camera content.
                return ContentType.LiveCamera;
            }            


            protected override void OnDisplayableAdded(Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable item, List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable> list)
            {
                // An item that is both a camera and a digital preset ends up with
                // DisplayLiveDigitalPreset, because that check runs second.
                if (item != null && item is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewCamera)
                     item.DisplayEventName = "DisplayLiveCamera";

                if (item != null && item is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewDigitalPreset)
                     item.DisplayEventName = "DisplayLiveDigitalPreset";

                base.OnDisplayableAdded(item, list);
            }

            protected override void OnItemDrag(object sender, ItemDragEventArgs e)
            {
                // Site information nodes and site group nodes cannot be dragged, and the base drag
                // handling is skipped for them.
                if(e.Item is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewTreeNode<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSiteInformation> ||
                   e.Item is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewGroupTreeNode<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewSiteGroup>)
                    return;

                Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewGroupTreeNode groupNode = e.Item as Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewGroupTreeNode;
                if (groupNode != null)
                {
                    // A group node whose LoadingStatus is NA or InProgress shows a localized
                    // message and is not dragged. For example, a group in InProgress returns here,
                    // while a group in any other status falls through to the base drag.
                    if (groupNode.LoadingStatus == NodeLoadingStatus.NA || groupNode.LoadingStatus == NodeLoadingStatus.InProgress)
                    {
                        ExtendedMessageBox.ShowMessage(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewLocalizationManager.Instance.LocalizeString("Resources are being loaded. Please try again..."), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                base.OnItemDrag(sender, e);
            }

            protected override void Add(NGTreeNode node, List<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IDisplayable> list)
            {
                // Site and site group nodes return before base.Add, so this call leaves list as it
                // was for them.
                if(node is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewTreeNode<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces.IReviewSiteInformation> ||
                   node is Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.ReviewGroupTreeNode<Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.IReviewSiteGroup>)
                    return;

                base.Add(node, list);
            }

            /// <summary>
            /// The base handling is not called, so double-clicking a single item in this tree has
            /// no effect from this service.
            /// </summary>
            protected override void OnSingleItemDoubleClicked(NGTreeNode node)
            {
                //Do nothing (we need for Live)
            }

            /// <summary>
            /// Likewise, the base group double-click handling is not called for this tree.
            /// </summary>
            protected override void OnGroupItemDoubleClicked(NGTreeNode node)
            {
                //Do nothing (we need for Live)
            }

            protected override void OnBeforeExpand(object sender, Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeViewAdvCancelableNodeEventArgs e)
            {
                // When a node's only child is an NGLoadingTreeNode, LiveTreeNodeExpandingEvent is
                // published on the root work item's topics. For example, a node with that single
                // child fires the event, and a node with two ordinary children does not.
                if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0] is NGLoadingTreeNode)
                {
                    m_WorkItem.RootWorkItem.EventTopics["LiveTreeNodeExpandingEvent"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(e.Node as NGTreeNode), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global); 
                }

                // Expanding a node also selects it, whether or not the event was published.
                e.Node.TreeView.SelectedNode = e.Node;
            }

            protected override void OnContextMenuOpening(NGTreeNode node)
            {
                // Publishes the node the menu opens for under LiveTreeContextMenuOpening; nothing
                // else is done here.
                m_WorkItem.EventTopics["LiveTreeContextMenuOpening"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
        #endregion        
    }
}

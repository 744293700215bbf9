/*
 * Drives the tree list in the recorded view pane. It creates and configures the view, orders the
 * top-level sections, keeps nodes sorted by name and supplies site images to the module
 * controller. User actions on the list are not acted on here but republished as global event
 * topics: drag-over and drop with the node under the cursor, double clicks on items and groups,
 * and context-menu opening. Additions arriving from other threads are marshalled onto the
 * control's thread before the base class inserts them and the tree is re-sorted. The first
 * invalidation of the view re-selects the node currently selected in the recorded tree view
 * service.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.Collections;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;

using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded.Services
{
    public class RecordedListViewService : BaseTreeViewService, IRecordedListViewService
    {
        #region Members

        /// <summary>
        /// The list control created in Init.
        /// </summary>
        private RecordedViewListView    m_View;
        /// <summary>
        /// Set by the first Invalidated event, so the re-selection in m_View_Invalidated runs at
        /// most once per instance.
        /// </summary>
        private bool                    m_Invalidated;

        #endregion  // Members

        #region Constructor

        public RecordedListViewService()
        {
        }

        #endregion  // Constructor

        #region Methods

        protected override void Init()
        {
            m_View = m_WorkItem.SmartParts.AddNew<RecordedViewListView>();
            m_WorkItem.Workspaces["RecordedViewPaneCenterWorkspace"].Show(m_View);

            base.Init(m_View);

            // Top-level sections are ordered by the localized captions returned from
            // GetLayoutOrder.
            m_View.OrderItems(GetLayoutOrder());

            m_View.AllowMouseBasedSelection = true;
            m_View.SelectionMode = TreeSelectionMode.MultiSiblings;
            m_View.AllowMouseBasedSelection = true;
            m_View.SelectionMode = TreeSelectionMode.MultiSiblings;
            m_View.AllowSelectAllKeyboard = true;

            m_View.ShowRootLines = false;
            m_View.ShowColumnsHeader = false;
            base.SortOrder = SortOrder.Ascending;

            m_View.UseBuffer = true;

            // Nodes are compared by TreeNodeNameComparer, and because MaintainSortOrder is true,
            // Add re-sorts the tree after each insertion.
            m_Tree.CustomComparer = new TreeNodeNameComparer();
            m_Tree.MaintainSortOrder = true;

            // Registers the site images and passes their indexes to the module controller.
            AddListImages();

            m_View.Invalidated += m_View_Invalidated;

            m_View.AllowDrop = true;
            m_View.DragOver += new DragEventHandler(m_View_DragOver);
            m_View.DragDrop += new DragEventHandler(m_View_DragDrop);
        }

        private void m_View_DragOver(object sender, DragEventArgs e)
        {
            // Effect is reset to None before the event fires, so a drop is refused unless a
            // subscriber sets another effect.
            e.Effect = DragDropEffects.None;
            // e.X and e.Y are screen coordinates and must be converted to client coordinates
            // before hit-testing; the cast leaves node null when no NGTreeNode is under the
            // cursor.
            Point point = new Point(e.X, e.Y);
            NGTreeNode node = m_View.PointToNode(m_View.PointToClient(point)) as NGTreeNode;
            // The node, not this service, is the sender, and the original DragEventArgs is wrapped
            // so subscribers can change its Effect.
            WorkItem.EventTopics["RecordedListDragOver"].Fire(node, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<DragEventArgs>(e), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        public override void Add(NGTreeNode parentNode, NGTreeNode[] children, bool addLoadingNode)
        {
            // A call from a non-UI thread re-enters this method through BeginInvoke and returns
            // without waiting, so the nodes are not yet in the tree when the caller continues.
            if (m_Tree.InvokeRequired)
            {
                GenericEventHandler<NGTreeNode, NGTreeNode[], bool> handler = new GenericEventHandler<NGTreeNode, NGTreeNode[], bool>(Add);
                m_Tree.BeginInvoke(handler, new object[] { parentNode, children, addLoadingNode });
            }
            else
            {
                base.Add(parentNode, children, addLoadingNode);

                // The tree is re-sorted ascending after every batch, so new children move to their
                // name-ordered place.
                if (m_Tree.MaintainSortOrder)
                    m_Tree.Sort(SortOrder.Ascending);
            }
        }

        private void m_View_DragDrop(object sender, DragEventArgs e)
        {
            // Exceptions from the drop subscribers are caught and logged, so they do not propagate
            // out of the DragDrop event handler.
            try
            {
                Point point = new Point(e.X, e.Y);
                NGTreeNode node = m_View.PointToNode(m_View.PointToClient(point)) as NGTreeNode;
                WorkItem.EventTopics["RecordedListDragDrop"].Fire(node, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<DragEventArgs>(e), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns the four section captions, localized, in display order: Cameras, Bookmarks,
        /// Maps, then Media Downloads.
        /// </summary>
        private List<string> GetLayoutOrder()
        {
            // Set the expected order
            return new List<string>(new String[] 
            { 
                ReviewLocalizationManager.Instance.LocalizeString("Cameras"),
                ReviewLocalizationManager.Instance.LocalizeString("Bookmarks"),
                ReviewLocalizationManager.Instance.LocalizeString("Maps"),
                ReviewLocalizationManager.Instance.LocalizeString("Media Downloads")
            });
        }

        private void m_View_Invalidated(object sender, InvalidateEventArgs e)
        {
            // Only the first Invalidated event does anything; later repaints return at once
            // because the flag is not cleared here.
            if (!m_Invalidated)
            {
                m_Invalidated = true;

                IRecordedTreeViewService treeView = this.WorkItem.Services.Get<IRecordedTreeViewService>();
                NGTreeNode node = treeView.SelectedNode;

                if (node != null)
                {
                    // Selecting null and then the same node makes the selection change twice, so
                    // it is applied again rather than left as it was.
                    treeView.Select(null);
                    treeView.Select(node);
                }
            }
        }

        private void AddListImages()
        {
            // Starts from SiteImageIndex.Empty and fills in the connected, disconnected and
            // site-group indexes that AddResource returns.
            SiteImageIndex image = SiteImageIndex.Empty;
            image.ConnectedIndex = base.AddResource(SkinManager.Instance.GetImage("site.png"), "site.png");
            image.DisconnectedIndex = base.AddResource(SkinManager.Instance.GetImage("siteDisconnected.png"), "siteDisconnected.png");
            image.SiteGroupIndex = base.AddResource(SkinManager.Instance.GetImage("SiteGroup.png"), "SiteGroup.png");

            // The finished indexes are stored on the controller of the root work item's
            // RecordedWorkItem.
            ControlledWorkItem<RecordedModuleController> workItem = (WorkItem.RootWorkItem.WorkItems["RecordedWorkItem"] as ControlledWorkItem<RecordedModuleController>);
            workItem.Controller.ListSiteImages = image;
        }

        protected override void OnDisplayableAdded(IDisplayable item, List<IDisplayable> list)
        {
            // Tags cameras and digital presets with the same recorded-mode display event names as
            // the search list does.
            if (item != null && item is IReviewCamera)
                item.DisplayEventName = "DisplayRecordedCamera";
            if (item != null && item is IReviewDigitalPreset)
                item.DisplayEventName = "DisplayRecordedDigitalPreset";

            base.OnDisplayableAdded(item, list);
        }

        protected override void OnGroupItemDoubleClicked(NGTreeNode node)
        {
            // The cast yields null for a node that is not a ReviewGroupTreeNode, and that null is
            // still published.
            ReviewGroupTreeNode groupNode = node as ReviewGroupTreeNode;
            m_WorkItem.EventTopics["RecordedContentListGroupItemDoubleClicked"].Fire(this, new Infrastructure.Interface.EventArgs<ReviewGroupTreeNode>(groupNode), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        protected override void OnSingleItemDoubleClicked(NGTreeNode node)
        {
            // Base handling runs first, and then the double-click is published with the node.
            base.OnSingleItemDoubleClicked(node);
            m_WorkItem.EventTopics["RecordedContentListItemDoubleClicked"].Fire(this, new Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        protected override void OnContextMenuOpening(NGTreeNode node)
        {
            // This topic differs from the one used by the search result list, so subscribers can
            // tell which list opened the menu.
            m_WorkItem.EventTopics["RecordedListContextMenuOpening"].Fire(this, new Infrastructure.Interface.EventArgs<NGTreeNode>(node), m_WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        #endregion  // Methods
    }
}

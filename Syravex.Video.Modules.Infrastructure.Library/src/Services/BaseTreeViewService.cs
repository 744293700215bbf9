using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// Base of the modules' tree and list services (<see cref="ITreeViewService"/>). The WorkItem
    /// the service is built in is injected, which runs <see cref="Init()"/>: there the subclass
    /// creates its view and hands it to <see cref="Init(NGTree)"/> (and an optional navigation bar
    /// to <see cref="Init(NGTreeNavigationView)"/>). The service then keeps the tree, the bar and a
    /// key index of the nodes in step, and turns the tree's selection, double-click, drag, expand
    /// and context-menu activity into the virtual On... members.
    /// </summary>
    public abstract class BaseTreeViewService : IndexingService<NGTreeNode>, ITreeViewService
    {
        #region Fields

        protected WorkItem m_WorkItem;
        protected NGTree m_Tree;
        protected NGTreeNavigationView m_NavigationBar;
        private SortOrder m_SortOrder = SortOrder.None;
        private bool m_Initialized;
        private bool m_SyncingSelection;

        #endregion

        #region WorkItem

        /// <summary>
        /// The WorkItem the service is built in; setting it the first time runs
        /// <see cref="Init()"/>.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            get { return m_WorkItem; }
            set
            {
                m_WorkItem = value;
                if (value != null && !m_Initialized)
                {
                    m_Initialized = true;
                    Init();
                }
            }
        }

        /// <summary>
        /// Creates the view and shows it; runs once, when the WorkItem is injected.
        /// </summary>
        protected abstract void Init();

        /// <summary>
        /// Takes the tree the service works on and listens to its events.
        /// </summary>
        protected virtual void Init(NGTree tree)
        {
            if (tree == null)
                throw new ArgumentNullException("tree");

            m_Tree = tree;
            m_Tree.AfterSelect += new EventHandler(Tree_AfterSelect);
            m_Tree.ItemDoubleClicked += new GenericEventHandler<NGTreeNode>(OnItemDoubleClicked);
            m_Tree.ItemDrag += new ItemDragEventHandler(OnItemDrag);
            m_Tree.BeforeExpand += new TreeViewAdvCancelableNodeEventHandler(OnBeforeExpand);
            m_Tree.ItemContextMenuOpening += new GenericEventHandler<NGTreeNode>(OnContextMenuOpening);
        }

        /// <summary>
        /// Takes the navigation bar that mirrors the tree: picking a location in the bar selects
        /// its node in the tree, and selecting a node moves the bar to it.
        /// </summary>
        protected virtual void Init(NGTreeNavigationView navigationBar)
        {
            if (navigationBar == null)
                throw new ArgumentNullException("navigationBar");

            m_NavigationBar = navigationBar;
            m_NavigationBar.Bar.LocationSelectionChanging += new EventHandler<EventArgs<NGTreeNavigationBarLocation>>(Bar_LocationSelectionChanging);
        }

        #endregion

        #region Tree events

        private void Tree_AfterSelect(object sender, EventArgs e)
        {
            OnAfterSelect(sender, e);
        }

        /// <summary>
        /// The selection changed; the navigation bar follows the first selected node.
        /// </summary>
        protected virtual void OnAfterSelect(object sender, EventArgs e)
        {
            if (m_NavigationBar == null || m_SyncingSelection)
                return;

            NGTreeNode node = SelectedNode;
            if (node == null || string.IsNullOrEmpty(node.Key))
                return;

            try
            {
                m_SyncingSelection = true;
                NGTreeNavigationBar bar = m_NavigationBar.Bar;
                NGTreeNavigationBarLocation root = bar.GetLocationRoot(node.Key);
                if (root != null && bar.Root != root)
                {
                    bar.SetNavigationRoot(root);
                    m_NavigationBar.Header = root.Text;
                }
                bar.NavigateTo(node.Key);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            finally
            {
                m_SyncingSelection = false;
            }
        }

        private void Bar_LocationSelectionChanging(object sender, EventArgs<NGTreeNavigationBarLocation> e)
        {
            if (m_SyncingSelection || e.Data == null)
                return;

            NGTreeNode node = e.Data.Tag as NGTreeNode;
            if (node == null || node == SelectedNode)
                return;

            try
            {
                m_SyncingSelection = true;
                Select(node);
            }
            finally
            {
                m_SyncingSelection = false;
            }
        }

        /// <summary>
        /// A node was double-clicked (or Enter pressed on it): a group node goes to
        /// <see cref="OnGroupItemDoubleClicked"/>, any other to
        /// <see cref="OnSingleItemDoubleClicked"/>.
        /// </summary>
        protected virtual void OnItemDoubleClicked(NGTreeNode node)
        {
            if (node == null)
                return;

            if (node is ReviewGroupTreeNode)
                OnGroupItemDoubleClicked(node);
            else
                OnSingleItemDoubleClicked(node);
        }

        /// <summary>
        /// Displays the items behind a single node.
        /// </summary>
        protected virtual void OnSingleItemDoubleClicked(NGTreeNode node)
        {
            DisplayItems(node);
        }

        /// <summary>
        /// Displays the items of a group node.
        /// </summary>
        protected virtual void OnGroupItemDoubleClicked(NGTreeNode node)
        {
            DisplayItems(node);
        }

        private void DisplayItems(NGTreeNode node)
        {
            List<IDisplayable> list = new List<IDisplayable>();
            Add(node, list);
            foreach (IDisplayable item in list)
            {
                if (!string.IsNullOrEmpty(item.DisplayEventName))
                    item.Display();
            }
        }

        /// <summary>
        /// Starts dragging the items behind the selected nodes (or the dragged node when it is not
        /// selected) as a <see cref="List{IDisplayable}"/>, the format the workspaces accept. Nothing
        /// is dragged when no node gives an item.
        /// </summary>
        protected virtual void OnItemDrag(object sender, ItemDragEventArgs e)
        {
            List<NGTreeNode> nodes = new List<NGTreeNode>();
            NGTreeNode dragged = e.Item as NGTreeNode;
            if (dragged != null && !m_Tree.SelectedNodes.Contains(dragged))
            {
                nodes.Add(dragged);
            }
            else
            {
                foreach (TreeNodeAdv selected in m_Tree.SelectedNodes)
                {
                    NGTreeNode node = selected as NGTreeNode;
                    if (node != null)
                        nodes.Add(node);
                }
            }

            List<IDisplayable> list = new List<IDisplayable>();
            foreach (NGTreeNode node in nodes)
                Add(node, list);

            if (list.Count == 0)
                return;

            DataObject data = new DataObject();
            data.SetData(typeof(List<IDisplayable>), list);
            data.SetData(typeof(ContentType), GetContentType());
            m_Tree.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// Collects the displayable items behind a node into the list: the node's own data, or for
        /// a group node the group's items. Each goes through <see cref="OnDisplayableAdded"/>.
        /// </summary>
        protected virtual void Add(NGTreeNode node, List<IDisplayable> list)
        {
            if (node == null)
                return;

            ReviewGroupTreeNode group = node as ReviewGroupTreeNode;
            if (group != null)
            {
                IEnumerable<object> items = group.GroupData;
                if (items != null)
                {
                    foreach (object item in items)
                    {
                        IDisplayable displayable = item as IDisplayable;
                        if (displayable != null)
                            OnDisplayableAdded(displayable, list);
                    }
                }
                return;
            }

            IReviewBaseItem reviewItem = node as IReviewBaseItem;
            if (reviewItem != null)
            {
                IDisplayable displayable = reviewItem.BaseData as IDisplayable;
                if (displayable != null)
                    OnDisplayableAdded(displayable, list);
            }
        }

        /// <summary>
        /// Adds an item to the list once; subclasses set its display event first.
        /// </summary>
        protected virtual void OnDisplayableAdded(IDisplayable item, List<IDisplayable> list)
        {
            if (item != null && !list.Contains(item))
                list.Add(item);
        }

        /// <summary>
        /// The kind of content the tree's items open as; carried with dragged items.
        /// </summary>
        protected virtual ContentType GetContentType()
        {
            return ContentType.None;
        }

        /// <summary>
        /// A node is about to expand.
        /// </summary>
        protected virtual void OnBeforeExpand(object sender, TreeViewAdvCancelableNodeEventArgs e)
        {
        }

        /// <summary>
        /// The tree's context menu is about to open over the node (null over empty space).
        /// </summary>
        protected virtual void OnContextMenuOpening(NGTreeNode node)
        {
        }

        #endregion

        #region ITreeViewService

        /// <summary>
        /// Adds the image to the tree (and to the navigation bar, so both use the same index).
        /// </summary>
        public int AddResource(Image img, string imageName)
        {
            int index = m_Tree.AddImage(imageName, img);
            if (m_NavigationBar != null)
                m_NavigationBar.Bar.AddImage(imageName, img);
            return index;
        }

        /// <summary>
        /// Adds the children under the parent (top level when null), to the tree, the navigation
        /// bar and the key index. Calls from another thread are posted to the tree's thread.
        /// </summary>
        public virtual void Add(NGTreeNode parentNode, NGTreeNode[] childNodes, bool addLoadingNode)
        {
            if (m_Tree.InvokeRequired)
            {
                m_Tree.BeginInvoke(new GenericEventHandler<NGTreeNode, NGTreeNode[], bool>(Add), new object[] { parentNode, childNodes, addLoadingNode });
                return;
            }

            m_Tree.Add(parentNode, childNodes, addLoadingNode);
            foreach (NGTreeNode child in childNodes)
                IndexNode(child);

            if (m_NavigationBar != null)
            {
                try
                {
                    m_NavigationBar.Bar.AddRangeLocations(parentNode, childNodes);
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Adds one child; see <see cref="Add(NGTreeNode, NGTreeNode[], bool)"/>.
        /// </summary>
        public void Add(NGTreeNode parentNode, NGTreeNode childNode, bool addLoadingNode)
        {
            Add(parentNode, new NGTreeNode[] { childNode }, addLoadingNode);
        }

        /// <summary>
        /// Adds one child with no placeholder child.
        /// </summary>
        public void Add(NGTreeNode parentNode, NGTreeNode childNode)
        {
            Add(parentNode, childNode, false);
        }

        /// <summary>
        /// Adds the children with no placeholder children.
        /// </summary>
        public void Add(NGTreeNode parentNode, NGTreeNode[] childNodes)
        {
            Add(parentNode, childNodes, false);
        }

        /// <summary>
        /// Inserts the child at the index and sorts again.
        /// </summary>
        public virtual void Insert(NGTreeNode parent, NGTreeNode child, int index)
        {
            Insert(parent, child, index, true);
        }

        /// <summary>
        /// Inserts the child at the index under the parent (top level when null).
        /// </summary>
        public virtual void Insert(NGTreeNode parent, NGTreeNode child, int index, bool sortAfterInsert)
        {
            if (m_Tree.InvokeRequired)
            {
                m_Tree.BeginInvoke(new GenericEventHandler<NGTreeNode, NGTreeNode, int, bool>(Insert), new object[] { parent, child, index, sortAfterInsert });
                return;
            }

            m_Tree.Insert(parent, child, index, sortAfterInsert);
            IndexNode(child);

            if (m_NavigationBar != null)
            {
                try
                {
                    m_NavigationBar.Bar.InsertLocation(parent, child, index);
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Removes the node (and its children) from the tree, the bar and the index.
        /// </summary>
        public virtual void Remove(NGTreeNode node)
        {
            if (node == null)
                return;
            if (m_Tree.InvokeRequired)
            {
                m_Tree.BeginInvoke(new GenericEventHandler<NGTreeNode>(Remove), new object[] { node });
                return;
            }

            if (m_NavigationBar != null)
            {
                try
                {
                    m_NavigationBar.Bar.RemoveLocation(node);
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, ex.ToString());
                }
            }
            UnindexNode(node);
            m_Tree.Remove(node);
        }

        /// <summary>
        /// Empties the tree, the bar and the index.
        /// </summary>
        public virtual void Clear()
        {
            if (m_Tree.InvokeRequired)
            {
                m_Tree.BeginInvoke(new GenericEventHandler(Clear));
                return;
            }

            m_Tree.ClearAll();
            ClearIndex();
            if (m_NavigationBar != null)
                m_NavigationBar.Bar.ClearLocations();
        }

        /// <summary>
        /// Removes the node's children but keeps the node.
        /// </summary>
        public virtual void ClearChildren(NGTreeNode node)
        {
            if (m_Tree.InvokeRequired)
            {
                m_Tree.BeginInvoke(new GenericEventHandler<NGTreeNode>(ClearChildren), new object[] { node });
                return;
            }

            foreach (TreeNodeAdv child in node.Nodes)
            {
                NGTreeNode ngChild = child as NGTreeNode;
                if (ngChild == null)
                    continue;
                UnindexNode(ngChild);
                if (m_NavigationBar != null)
                {
                    try
                    {
                        m_NavigationBar.Bar.RemoveLocation(ngChild);
                    }
                    catch (Exception ex)
                    {
                        ReviewHelper.Instance.WriteToLog(TraceLevel.Warning, ex.ToString());
                    }
                }
            }
            m_Tree.ClearChildren(node);
        }

        /// <summary>
        /// Selects the node; null clears the selection.
        /// </summary>
        public void Select(NGTreeNode node)
        {
            m_Tree.SelectNode(node);
        }

        /// <summary>
        /// The first selected node, or null.
        /// </summary>
        public NGTreeNode SelectedNode
        {
            get
            {
                if (m_Tree == null || m_Tree.SelectedNodes.Count == 0)
                    return null;
                return m_Tree.SelectedNodes[0] as NGTreeNode;
            }
        }

        /// <summary>
        /// All the selected nodes.
        /// </summary>
        public IList<NGTreeNode> SelectedNodes
        {
            get
            {
                List<NGTreeNode> nodes = new List<NGTreeNode>();
                if (m_Tree != null)
                {
                    foreach (TreeNodeAdv node in m_Tree.SelectedNodes)
                    {
                        NGTreeNode ngNode = node as NGTreeNode;
                        if (ngNode != null)
                            nodes.Add(ngNode);
                    }
                }
                return nodes;
            }
        }

        /// <summary>
        /// The node with the key: from the index, else searched in the tree; null when none.
        /// </summary>
        public NGTreeNode GetNodeByKey(string key)
        {
            if (key == null)
                return null;
            NGTreeNode node = GetItemByKey(key);
            if (node == null && m_Tree != null)
                node = m_Tree.Find(key);
            return node;
        }

        /// <summary>
        /// Fits the columns to the tree's width.
        /// </summary>
        public void PerformAutoSize()
        {
            int count = m_Tree.Columns.Count;
            if (count == 0)
                return;
            int width = m_Tree.ClientSize.Width / count;
            foreach (TreeColumnAdv column in m_Tree.Columns)
                column.Width = width;
        }

        /// <summary>
        /// The top-level nodes.
        /// </summary>
        public IList<NGTreeNode> Nodes
        {
            get
            {
                List<NGTreeNode> nodes = new List<NGTreeNode>();
                foreach (TreeNodeAdv node in m_Tree.Nodes)
                {
                    NGTreeNode ngNode = node as NGTreeNode;
                    if (ngNode != null)
                        nodes.Add(ngNode);
                }
                return nodes;
            }
        }

        /// <summary>
        /// Shows only the top-level items whose name holds the filter text.
        /// </summary>
        public void Filter(string filter)
        {
            m_Tree.SetFilter(filter);
        }

        /// <summary>
        /// Gives the node a loading placeholder child.
        /// </summary>
        public void AddLoadingNode(NGTreeNode node)
        {
            m_Tree.AddLoadingNode(node);
        }

        /// <summary>
        /// Replaces the tree's content by one loading item with the text.
        /// </summary>
        public void ShowLoadingItem(string loadingText)
        {
            m_Tree.ShowLoadingItem(loadingText);
        }

        /// <summary>
        /// Removes the loading item.
        /// </summary>
        public void HideLoadingItem()
        {
            m_Tree.HideLoadingItem();
        }

        /// <summary>
        /// Redraws the node after its image changed, in the tree and the bar.
        /// </summary>
        public void UpdateNodeImage(NGTreeNode node)
        {
            if (m_NavigationBar != null)
                m_NavigationBar.Bar.UpdateLocationImage(node);
            m_Tree.Invalidate();
        }

        /// <summary>
        /// Redraws the node after its text changed, in the tree and the bar.
        /// </summary>
        public void UpdateNodeText(NGTreeNode node)
        {
            if (m_NavigationBar != null)
                m_NavigationBar.Bar.UpdateLocationText(node);
            m_Tree.Invalidate();
        }

        /// <summary>
        /// The tree's context menu.
        /// </summary>
        public ContextMenuStrip ContextMenu
        {
            get { return m_Tree.ContextMenuStrip; }
        }

        /// <summary>
        /// Marks the node with the key. The service holds one tree, so the tab name is not needed
        /// to find it.
        /// </summary>
        public void Mark(string tabName, string key)
        {
            SetMarked(key, true);
        }

        /// <summary>
        /// Clears the mark of the node with the key.
        /// </summary>
        public void UnMark(string tabName, string key)
        {
            SetMarked(key, false);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The order the tree's items are sorted in; setting it sorts the tree.
        /// </summary>
        public SortOrder SortOrder
        {
            get { return m_SortOrder; }
            set
            {
                m_SortOrder = value;
                if (m_Tree != null && value != SortOrder.None)
                    m_Tree.Sort(value);
            }
        }

        #endregion

        #region Private

        private void SetMarked(string key, bool marked)
        {
            NGTreeNode node = GetNodeByKey(key);
            if (node == null)
                return;
            node.Marked = marked;
            m_Tree.Invalidate();
        }

        private void IndexNode(NGTreeNode node)
        {
            if (node == null)
                return;
            if (!string.IsNullOrEmpty(node.Key))
                AddItemIndex(node.Key, node);
            foreach (TreeNodeAdv child in node.Nodes)
                IndexNode(child as NGTreeNode);
        }

        private void UnindexNode(NGTreeNode node)
        {
            if (node == null)
                return;
            foreach (TreeNodeAdv child in node.Nodes)
                UnindexNode(child as NGTreeNode);
            if (!string.IsNullOrEmpty(node.Key) && GetItemByKey(node.Key) == node)
                RemoveItemIndex(node.Key);
        }

        #endregion
    }
}

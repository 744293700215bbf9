using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Collections;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class NGTree : NGCustomTreeList
    {
        #region Class Events Declaration
        //Handles node double click event
        public event GenericEventHandler<NGTreeNode> ItemDoubleClicked;

        // Handles before the context menu opens
        public event GenericEventHandler<NGTreeNode> ItemContextMenuOpening;

        // Handles context menu item clicked
        public event GenericEventHandler<NGTreeNode, ToolStripItem> ContextMenuItemClicked;

        /// <summary>
        /// Raised when the checked list changes: after the user checks or unchecks a node (the
        /// node is the data), and after RemoveFromTree takes checked nodes out.
        /// </summary>
        public event EventHandler<EventArgs<NGTreeNode>> CheckedChanged;
        #endregion
        #region Class Members Declaration

        private Dictionary<int, string> m_Images;              //Collection of images used in NGTree        
        private List<string> m_OrderedList;                    //Items ordered list
        private DataTable m_Data;                              //Items data table
        private string m_Filter;                               //Filter information
        private NGLoadingTreeNode m_LoadingItem;               //Loading item object
        private List<NGLoadingTreeNode> m_LoadingNodes = new List<NGLoadingTreeNode>();  //All loading nodes
        private bool m_UseBuffer;                              //Indicates if the Tree uses buffer
        private int m_NodeMargin;                              //NODE Margins Count
        private bool m_AllowSelectAllKeyboard;                 //Allow Select All using CTRL+A
        private bool m_MaintainSortOrder;                      //Maintain Sort order, which is used when additional Nodes are added
        private bool m_ContextMenuStripIsShown;                //Indicates if a context menu is currently shown
        private List<NGTreeNode> m_CheckedChildrenNodes = new List<NGTreeNode>(); //Checked leaf nodes, in the order they were checked
        #endregion

        #region C'tor

        public NGTree()
        {
            InitializeTree();
            m_Images = new Dictionary<int, string>();
            m_Data = new DataTable();
            // Backing store for top-level items in buffer mode. The tree shows a filtered
            // projection of these rows, and Item holds the node itself, so the node is reused and
            // not rebuilt.
            m_Data.Columns.AddRange(new DataColumn[] { new DataColumn("Key", typeof(string)), new DataColumn("Name", typeof(string)), new DataColumn("Item", typeof(NGTreeNode)) });
            // Key is unique, so inserting two items with the same key throws.
            m_Data.PrimaryKey = new DataColumn[] { m_Data.Columns["Key"] };
        
            // Skinning is skipped in the designer, because SkinManager is only available at
            // runtime.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                InitSkin();
                SkinManager.Instance.SkinChanged += Instance_SkinChanged;
            }

            OwnerDrawNodes = true;
            OwnerDrawNodesBackground = true;
            ShowDragNodeCue = false;
            SuppressLabelEdit = false;
            BeforeNodePaint += NGTree_BeforeNodePaint;
            BeforeSelect += NGTree_BeforeSelect;
            BeforeEdit += NGTree_BeforeEdit;  
            //The ContextMenuStrip is created up front, so it is never null when the context menu is shown
            //and its item click handlers are attached.
            ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            // A menu that no handler filled does not open (as .NET does; Mono showed it empty).
            ContextMenuStrip.Opening += (sender, e) => e.Cancel |= ContextMenuStrip.Items.Count == 0;
        }

        #region Event Handlers
        //Edit is cancelled in case Edit id disabled for the current node
        private void NGTree_BeforeEdit(object sender, TreeNodeAdvBeforeEditEventArgs e)
        {
            e.Cancel = SuppressLabelEdit;
        }

        // In order to capture the "Enter" key press, with the default TreeView "Tab" key has to be pressed.
        // We have to override this method,with the window messages we cna capture the "Enter" key press
        //and perform the action needed.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Enter activates the single selected, enabled node the same way a double click does.
            // The key is still passed to the base class afterwards.
            if (keyData == Keys.Return && SelectedNodes.Count == 1)
            {
                NGTreeNode node = SelectedNode as NGTreeNode;
                if (node != null && node.Enabled)
                {
                    FireItemDoubleClick(node);
                }
            }           
           //Enable Ctrl + A only when selecting all by keyboard is allowed
            if (m_AllowSelectAllKeyboard && keyData == (Keys.Control | Keys.A))
            {
                SelectAllNodes();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        //Select all nodes in case multiple selection is allowed
        private void SelectAllNodes()
        {
            if (SelectionMode == TreeSelectionMode.MultiSelectAll || SelectionMode == TreeSelectionMode.MultiSelectSameLevel)
            {
                foreach (TreeNodeAdv node in Nodes)
                {
                    // Placeholder nodes (margins, loading, no-data) are never selected. Only
                    // top-level Nodes are walked, so children are not added.
                    if (!(node is NGSpaceTreeNode) && !(node is NGLoadingTreeNode) && !(node is NGDataNATreeNode))
                    {
                        if (!node.IsSelected)
                        {
                            SelectedNodes.Add(node);
                        }
                    }
                }
            }        
        }

        //Invoked in case the Top and Down Margin are not zero
        protected override void OnNodeBackgroundPaint(TreeNodeAdvPaintBackgroundEventArgs e)
        {
            if (m_NodeMargin != 0 && e.Node != null)
            {
                if(e.Node is NGSpaceTreeNode)
                {
                    //If the Node is a Top or a Down Margin, we need to set the Handled status to true,
                    // so the default paint will not be called
                    e.Handled = true;
                    e.HotTracked = false;
                    e.Active = false;
                }
                else
                {
                    base.OnNodeBackgroundPaint(e);
                }
               
            }
            else
            {
                base.OnNodeBackgroundPaint(e);
            }
        }

        //Handles the BeforeSelect event, cancels the selection in case the current node is disabled
        private void NGTree_BeforeSelect(object sender, TreeViewAdvCancelableSelectionEventArgs args)
        {
            // Only the first node in the selection is checked. A disabled node, or a margin node
            // when margins are on, cancels the whole selection.
            if (args.SelectedNodes != null && args.SelectedNodes.Count > 0)
            {       
                if (!args.SelectedNodes[0].Enabled)
                {
                    args.Cancel = true;
                }
                if(m_NodeMargin != 0 && args.SelectedNodes[0] is NGSpaceTreeNode)
                {
                    args.Cancel = true;
                }
            }
        }

        //Handles the painting of the node, in case the node is a loading node, a no available data node or spaces buffer nodes
        private void NGTree_BeforeNodePaint(object sender, TreeNodeAdvPaintEventArgs e)
        {
            NGLoadingTreeNode loadingNode = e.Node as NGLoadingTreeNode;
            if (loadingNode != null)
            {
                // With columns, loading nodes are suppressed and not drawn, and the same goes for
                // no-data nodes below.
                if (Columns.Count == 0)
                {
                    loadingNode.Draw(e);
                }
                e.Handled = true;
            }
            else if(Columns.Count > 0 && e.Node is NGDataNATreeNode)
            {
                e.Handled = true;
            }
            else if(m_NodeMargin != 0 && e.Node is NGSpaceTreeNode)
            {
                e.Handled = true;
            }
        }

        //Invoked when some of the design components are changed
        private void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SkinManager.Instance.SkinChanged -= Instance_SkinChanged;
            }
            base.Dispose(disposing);
        }

        public void InitSkins()
        {
            InitSkin();
        }

        //Initializes the colors according to the in our skin manager
        protected virtual void InitSkin()
        {
            ForeColor = SkinManager.Instance.GetColor("NGTree", "FontColor");
            BackColor = SkinManager.Instance.GetColor("NGTree", "BackgroundStartColor");
            HoverForeColor = SkinManager.Instance.GetColor("NGTree", "HoverForeColor");
            SelectedNodeForeColor = SkinManager.Instance.GetColor("NGTree", "SelectedForeColor");
            ItemHeight = SkinManager.Instance.GetInt("NGTree", "ItemHeight");

            if (Columns.Count > 0)
            {
                UpdateColumnsSubItems();
            }

            UpdateImages();

            if (SkinManager.Instance.GetBool("NGTree", "DrawBorder"))
            {
                BorderStyle = BorderStyle.Fixed3D;
            }
            else
            {
                BorderStyle = BorderStyle.None;
            }
        }

        //Refreshes all the images in the tree with the images from our skin manager
        private void UpdateImages()
        {
            // Indexes in m_Images match LeftImageList positions from AddImage. Images that are
            // missing from the current skin keep their previous bitmap.
            foreach (int i in m_Images.Keys)
            {
                Image img = SkinManager.Instance.GetImage(m_Images[i]);
                if (img != null && LeftImageList != null)
                {
                    LeftImageList.Images[i] = SkinManager.Instance.GetImage(m_Images[i]);
                }
            }

            Invalidate();
        }
        #endregion

        #region Init
        private void InitializeTree()
        {
            //Init Loading Nodes List
            m_LoadingNodes = new List<NGLoadingTreeNode>();
            AllowKeyboardSearch = true;
            HideSelection = false;
            FullRowSelect = true;
            Font = new Font(ReviewHelper.Instance.NGFontName, 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            HotTracking = true;
            SelectionMode = TreeSelectionMode.Single;
            MouseUp += new MouseEventHandler(NGTree_MouseUp);
            TreeNodeDoubleClicked += NGTree_TreeNodeDoubleClicked;
            Init();
        }
        #endregion

        # region Context Menu strip
        
        //Shows the context menu of the clicked node 
        private void NGTree_MouseUp(object sender, MouseEventArgs e)
        {
            // The flag blocks a second right click from opening another menu or attaching the
            // handlers twice. Every path below that shows no menu must clear it.
            if (e.Button == MouseButtons.Right && !m_ContextMenuStripIsShown)
            {
                m_ContextMenuStripIsShown = true;
                ShowNodeContextMenu(e);
            }
        }

        private void ShowNodeContextMenu(MouseEventArgs e)
        {            
            NGTreeNode clickedNode = GetNodeAtPoint(new Point(e.X, e.Y)) as NGTreeNode;
            // This is raised before the menu is shown, even for a click on empty space (node is
            // null), so handlers can fill ContextMenuStrip.Items.
            FireContextMenuOpening(clickedNode);
            if (clickedNode != null)
            {
                // Right-clicking outside the current selection replaces the selection with the
                // clicked node. Right-clicking inside it keeps a multi-selection.
                if (!SelectedNodes.Contains(clickedNode))
                {
                    SelectedNodes.Clear();
                    SelectedNodes.Add(clickedNode);
                    ActiveNode = clickedNode;
                }

                if (clickedNode.ContextMenuStrip != null)
                {
                    // Per-node menus get no ItemClicked or Closed handlers here, so
                    // m_ContextMenuStripIsShown is cleared right after showing such a menu.
                    clickedNode.ContextMenuStrip.Show(this, e.X, e.Y);
                    m_ContextMenuStripIsShown = false;
                }
                else if (ContextMenuStrip.Items.Count > 0)
                {
                    // The handlers are attached for each showing and removed in ContextMenuClosed,
                    // so each click is raised only once.
                    ContextMenuStrip.ItemClicked += OnContextMenuItemClicked;
                    ContextMenuStrip.Closed += ContextMenuClosed;
                    ContextMenuStrip.Show(this, e.X, e.Y);
                }
                else
                {
                    m_ContextMenuStripIsShown = false;
                }
            }
            else
            {
                m_ContextMenuStripIsShown = false;
            }
        }

        private void FireContextMenuOpening(NGTreeNode node)
        {
            if (ItemContextMenuOpening != null)
            {
                ItemContextMenuOpening(node);
            }
        }

        //Removes the context menu event handlers, in case they were handled
        private void ContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ContextMenuStrip.ItemClicked -= OnContextMenuItemClicked;
            ContextMenuStrip.Closed -= ContextMenuClosed;
            // The items are cleared on close, so opening handlers must rebuild them each time.
            ContextMenuStrip.Items.Clear();
            m_ContextMenuStripIsShown = false;
        }

        //Handles the context menu item clicked event; an item that names an event fires it with the
        //selected node, as a tile's menu does with its tile
        private void OnContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem != null)
            {
                FireContextMenuItemClicked(e.ClickedItem);
                IEventMenuItem eventMenu = e.ClickedItem as IEventMenuItem;
                if (eventMenu != null && !string.IsNullOrEmpty(eventMenu.EventName))
                {
                    ReviewHelper.Instance.WorkItem.EventTopics[eventMenu.EventName].Fire(e.ClickedItem, new EventArgs<NGTreeNode>(SelectedNode as NGTreeNode), ReviewHelper.Instance.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
            }
        }

        //Handles the context menu item clicked event
        private void FireContextMenuItemClicked(ToolStripItem item)
        {
            if (ContextMenuItemClicked != null)
            {
                // The item click is reported against SelectedNode, which the right click set when
                // the node was outside the selection.
                ContextMenuItemClicked(SelectedNode as NGTreeNode, item);
            }
        }

        #endregion

        //Handles the Node double clicked event
        private void NGTree_TreeNodeDoubleClicked(TreeNodeAdv advNode)
        {
            NGTreeNode node = advNode as NGTreeNode;
            if (node != null)
            {
                FireItemDoubleClick(node);
            }
        }

        //Handles the Node double clicked event
        private void FireItemDoubleClick(NGTreeNode node)
        {
            if (ItemDoubleClicked != null)
            {
                ItemDoubleClicked(node);
            }
        }
        #endregion
        #region Images

        /// <summary>
        /// Adds an image to the tree images
        /// </summary>
        /// <param name="img">Image to add</param>
        /// <returns>Integer representation of added image</returns>
        public virtual int AddImage(string imageName, Image img)
        {
            if (LeftImageList == null)
            {
                LeftImageList = new System.Windows.Forms.ImageList();
                LeftImageList.ColorDepth = ColorDepth.Depth32Bit;
                LeftImageList.ImageSize = new System.Drawing.Size(19, 18);
            }

            // The image list only grows to fit the largest image added. Smaller images are placed
            // into the larger cell size.
            if (img.Width > LeftImageList.ImageSize.Width || img.Height > LeftImageList.ImageSize.Height)
            {
                LeftImageList.ImageSize = new Size(img.Width > LeftImageList.ImageSize.Width ? img.Width : LeftImageList.ImageSize.Width,
                    img.Height > LeftImageList.ImageSize.Height ? img.Height : LeftImageList.ImageSize.Height);
            }
            int index = LeftImageList.Images.Add(img, Color.Transparent);

            // Only named images are re-fetched on a skin change. A null name keeps the given
            // bitmap for good.
            if (imageName != null)
            {
                if (m_Images.ContainsKey(index))
                {
                    m_Images[index] = imageName;
                }
                else
                {
                    m_Images.Add(index, imageName);
                }
            }
            return index;
        }
        #endregion
        #region Add/Remove nodes

        //Call overloading with no loading node
        public void Add(NGTreeNode parentNode, NGTreeNode childNode)
        {
            Add(parentNode, childNode, false);
        }

        //Call overloading with no loading node
        public void Add(NGTreeNode parentNode, NGTreeNode[] childNodes)
        {
            Add(parentNode, childNodes, false);
        }

        //Call overloading with no loading node
        public void Add(NGTreeNode parentNode, NGTreeNode childNode, bool addLoadingNode)
        {
            Add(parentNode, new NGTreeNode[] { childNode }, addLoadingNode);
        }

        /// <summary>
        /// Add one child node to node
        /// </summary>
        /// <param name="parentNode">Parent node</param>
        /// <param name="childNode">Child node</param>
        public void Add(NGTreeNode parentNode, NGTreeNode[] childNodes, bool addLoadingNode)
        {
            // Calls from other threads are marshalled to the UI thread asynchronously, so the
            // change is not yet applied when the call returns.
            if (InvokeRequired)
            {
                BeginInvoke(new GenericEventHandler<NGTreeNode, NGTreeNode[], bool>(Add), new object[] { parentNode, childNodes, addLoadingNode });
                return;
            }

            if (parentNode == null)
            {

                // A lone loading placeholder at top level is dropped before real items arrive.
                if (Nodes.Count == 1 && Nodes[0] is NGLoadingTreeNode)
                {
                    if (Nodes[0] == m_LoadingItem)
                    {
                        m_LoadingItem.ActiveLoadingAnimation = false;
                        m_LoadingItem = null;
                    }
                    RemoveLoadingNode(Nodes[0] as NGLoadingTreeNode);
                    Nodes.Remove(Nodes[0]);
                }

                foreach (NGTreeNode child in childNodes)
                {
                    if (Columns.Count > 0)
                    {
                        if (child.SubItems.Count > 0)
                        {
                            foreach (TreeNodeAdvSubItem item in child.SubItems)
                            {
                                item.TextColor = ForeColor;
                            }
                        }
                    }

                    if (m_UseBuffer)
                    {
                        int index = GetRowOrderIndex(child.Text);
                        // In buffer mode, only enabled children get a loading child, and only one
                        // level deep. This differs from AddChildLoadingNode.
                        if (addLoadingNode && child.Enabled)
                        {
                            NGLoadingTreeNode loadingNode = new NGLoadingTreeNode();
                            child.Nodes.Add(loadingNode);
                            AddLoadingNode(loadingNode);
                        }

                        InsertItemToTable(child, index);
                    }
                    else
                    {
                        int index = GetNodeOrderIndex(null, child.Text);
                        if (addLoadingNode)
                        {
                            AddChildLoadingNode(child);
                        }

                        Nodes.Insert(index, child);
                    }
                }
                if (m_UseBuffer)
                {
                    // Buffer-mode nodes only become visible through this rebuild from the table.
                    UpdateFilter();
                }
                else
                {
                    if (m_MaintainSortOrder)
                    {
                        Sort();
                    }
                }
            }
            else
            {
                // A lone placeholder is replaced, so a later empty result shows "No data
                // available" only once.
                if (parentNode.Nodes.Count == 1 && (parentNode.Nodes[0] is NGLoadingTreeNode || parentNode.Nodes[0] is NGDataNATreeNode))
                {
                    RemoveLoadingNode(parentNode.Nodes[0] as NGLoadingTreeNode);
                    parentNode.Nodes.Remove(parentNode.Nodes[0]);
                }
                //When the filter is applied and no items are available
                if (childNodes.Length == 0)
                {
                    parentNode.Nodes.Add(new NGDataNATreeNode("No data available"));
                }
                else
                {
                    foreach (NGTreeNode node in childNodes)
                    {
                        int index = GetNodeOrderIndex(parentNode, node.Text);
                        parentNode.Nodes.Insert(index, node);
                    }

                    if (addLoadingNode)
                    {
                        foreach (NGTreeNode node in childNodes)
                        {
                            AddChildLoadingNode(node);
                        }
                    }
                }

                if (m_MaintainSortOrder)
                {
                    Sort();
                }
            }
        }

        public void AddLoadingNode(NGTreeNode node)
        {

            if (InvokeRequired)
            {
                BeginInvoke(new GenericEventHandler<NGTreeNode>(AddLoadingNode), new object[] { node });
                return;
            }
            NGLoadingTreeNode loadingNode = new NGLoadingTreeNode();
            node.Nodes.Add(loadingNode);
            AddLoadingNode(loadingNode);
        }

        //Add a child loading node to a node
        private void AddChildLoadingNode(NGTreeNode node)
        {
            // Leaf nodes that are enabled get a placeholder. Nodes with children recurse, which
            // assumes every child is an NGTreeNode.
            if (!node.HasNodes && node.Enabled)
            {
                NGLoadingTreeNode loadingNode = new NGLoadingTreeNode();
                node.Nodes.Add(loadingNode);
                AddLoadingNode(loadingNode);
            }
            else
            {
                foreach (NGTreeNode child in node.Nodes)
                {
                    AddChildLoadingNode(child);
                }
            }
        }

        public void Remove(NGTreeNode node)
        {
            // Top-level nodes are detected through a parent whose text is "root". Any other parent
            // takes the plain child path.
            if (node.Parent != null && node.Parent.Text == "root")
            {
                if (m_UseBuffer)
                {
                    RemoveItemFromTable(node);
                    UpdateFilter();
                }
                else
                {
                    Nodes.Remove(node);
                    RemoveLoadingNodes(node);
                }
            }
            else if (node.Parent != null)
            {
                node.Parent.Nodes.Remove(node);
                RemoveLoadingNodes(node);
            }
        }

        private void RemoveLoadingNodes(NGTreeNode node)
        {
            if (node == null)
            {
                return;
            }

            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                foreach (TreeNodeAdv child in node.Nodes)
                {
                    RemoveLoadingNodes(child as NGTreeNode);
                }
            }

            for (int i = 0; i < m_LoadingNodes.Count; i++)
            {
                NGLoadingTreeNode currentNode = m_LoadingNodes[i];
                // Loading nodes whose parent has already been detached also have their animation
                // stopped. The index is not adjusted after removal, so the next entry is skipped.
                if (currentNode.Parent == node || currentNode.Parent == null)
                {
                    RemoveLoadingNode(currentNode);
                }
            }
        }

        public void ClearChildren(NGTreeNode node)
        {
            node.Nodes.Clear();
        }

        public void Insert(NGTreeNode parentNode, NGTreeNode childNode, int index  )
        {
            Insert(parentNode, childNode, index, true);
        }

        public void Insert(NGTreeNode parentNode, NGTreeNode childNode, int index, bool shouldSort)
        {
            try
            {
                
                if (InvokeRequired)
                {
                    // The marshalled call drops shouldSort, so inserts from other threads always
                    // sort.
                    BeginInvoke(new GenericEventHandler<NGTreeNode, NGTreeNode, int>(Insert), new object[] { parentNode, childNode, index });
                    return;
                }
                if (Columns.Count > 0)
                {
                    if (childNode.SubItems.Count > 0)
                    {
                        foreach (TreeNodeAdvSubItem item in childNode.SubItems)
                        {
                            item.Font = new Font(ReviewHelper.Instance.NGFontName, 13, GraphicsUnit.Pixel);
                            // Sub-items use a fixed 13px font, and the row height grows to fit it,
                            // never shrinks.
                            if (item.Font.Height + 1 > ItemHeight)
                            {
                                ItemHeight = item.Font.Height + 1;
                            }
                            item.TextColor = ForeColor;
                        }
                    }
                }

                if (parentNode == null)
                {
                    if (Nodes.Count == 1 && Nodes[0] is NGLoadingTreeNode)
                    {
                        if (Nodes[0] == m_LoadingItem)
                        {
                            m_LoadingItem.ActiveLoadingAnimation = false;
                            m_LoadingItem = null;
                        }
                        RemoveLoadingNode(Nodes[0] as NGLoadingTreeNode);
                        Nodes.Remove(Nodes[0]);
                    }
                    if (Nodes.Count == 1 && Nodes[0] is NGDataNATreeNode)
                    {
                        Nodes.Remove(Nodes[0]);
                    }
                   
                    if (m_UseBuffer)
                    {
                        InsertItemToTable(childNode, index);
                        UpdateFilter();
                    }
                    else
                    {
                        Nodes.Insert(index, childNode);
                        if (shouldSort)
                        {
                            Sort();
                        }
                    }
                }
                else
                {
                    // Unlike Add, this does not stop the animation of a removed loading node, so
                    // it stays in m_LoadingNodes.
                    if (parentNode.Nodes.Count == 1 && (parentNode.Nodes[0] is NGLoadingTreeNode || parentNode.Nodes[0] is NGDataNATreeNode))
                    {
                        parentNode.Nodes.Remove(parentNode.Nodes[0]);
                    }
                    parentNode.Nodes.Insert(index, childNode);
                    if (shouldSort)
                    {
                        Sort();
                    }
                }
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void RemoveLoadingNode(NGLoadingTreeNode node)
        {
            if (node != null)
            {
                // The animation is stopped before the node leaves tracking, so no timer keeps
                // drawing a detached node.
                node.ActiveLoadingAnimation = false;
                if (m_LoadingNodes.Contains(node))
                {
                    m_LoadingNodes.Remove(node);
                }
            }
        }

        private void AddLoadingNode(NGLoadingTreeNode node)
        {
            if (node != null)
            {
                node.ActiveLoadingAnimation = true;
                m_LoadingNodes.Add(node);
            }
        }

        public void ShowLoadingItem(string text)
        {
            // Only one full-tree loading item exists at a time. Showing it clears all top-level
            // nodes, and in buffer mode m_Data keeps them.
            if (m_LoadingItem == null)
            {
                Nodes.Clear();
                m_LoadingItem = new NGLoadingTreeNode(text);
                m_LoadingItem.ActiveLoadingAnimation = true;
                Nodes.Add(m_LoadingItem);
            }
        }

        public void HideLoadingItem()
        {
            if (m_LoadingItem != null)
            {
                Nodes.Clear();
                m_LoadingItem.ActiveLoadingAnimation = false;
                m_LoadingItem = null;
            }
        }
        
        public virtual void ClearAll()
        {
            m_Data.Clear();
            m_CheckedChildrenNodes.Clear();
            // The table is cleared too, so buffer-mode rebuilds cannot bring back old items.
            Nodes.Clear();

            if (m_LoadingNodes != null)
            {
                foreach (NGLoadingTreeNode node in m_LoadingNodes)
                {
                    node.ActiveLoadingAnimation = false;
                }
                m_LoadingNodes.Clear();
            }

            // Nodes was already cleared, so this only stops the animation and releases the
            // reference.
            HideLoadingItem();
        }
        private void AddNodesMargin()
        {
            // Margin nodes are disabled, so BeforeSelect also rejects them when margins are off.
            if(m_NodeMargin != 0)
            {
                for(int i = 0 ; i < m_NodeMargin; i++)
                {
                    NGSpaceTreeNode marginNode = new NGSpaceTreeNode();
                    marginNode.Enabled = false;

                    Nodes.Add(marginNode);
                }
            }
        }

        #endregion
        #region Search

        /// <summary>
        /// Searches for tree node with the specified key
        /// </summary>
        /// <param name="key">Specified node key</param>
        /// <returns>Found node or null</returns>
        public NGTreeNode Find(string key)
        {
            List<string> keys = new List<string>();
            keys.Add(key);
            NGTreeNode[] nodes = FindNodes(keys);
            if (nodes != null && nodes.Length > 0)
            {
                return nodes[0];
            }
            return null;
        }

        public NGTreeNode[] FindNodes(IList<string> keys)
        {
            List<NGTreeNode> found = new List<NGTreeNode>();
            // Depth-first from Root, in tree order. Only nodes attached to the tree are found, and
            // in buffer mode, filtered-out items are not.
            FindNodesByKeys(keys, Root, found);
            return found.ToArray();
        }

        private void FindNodesByKeys(IList<string> keys, TreeNodeAdv node, List<NGTreeNode> found)
        {
            if (node != null && node is NGTreeNode)
            {
                if (keys.Contains((node as NGTreeNode).Key))
                {
                    found.Add(node as NGTreeNode);
                }
            }

            // Children that are not NGTreeNode are walked but never added to the results.
            foreach(TreeNodeAdv child in node.Nodes)
            {
                FindNodesByKeys(keys, child, found);
            }

            
        }

        /// <summary>
        /// Selects the specified node
        /// </summary>
        /// <param name="node">Specified node</param>
        public void SelectNode(NGTreeNode node)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new GenericEventHandler<NGTreeNode>(SelectNode), new object[] { node });
                return;
            }

            if (node != null)
            {
                ActiveNode = node;
                // Clearing first forces a selection change even when the node is already selected.
                SelectedNode = null;
                SelectedNode = node;
                node.BringIntoView();
            }
            else
            {
                SelectedNode = null;
            }
        }

        #endregion
        #region Filter

        public void ApplyFilter(string filter)
        {
            // Unlike SetFilter, this rebuilds at once, even while the loading item is showing.
            m_Filter = filter;
            UpdateFilter();
        }

        private void InsertItemToTable(NGTreeNode item, int index)
        {
            DataRow row = m_Data.NewRow();
            row["Key"] = item.Key;
            row["Name"] = item.Text;
            row["Item"] = item;

            // InsertAt uses the index from GetRowOrderIndex, so unfiltered rows keep the
            // configured order. The primary key on Key throws when a key is added twice.
            m_Data.Rows.InsertAt(row, index);
        }

        private void AddItemToTable(NGTreeNode item)
        {
            DataRow row = m_Data.NewRow();
            row["Key"] = item.Key;
            row["Name"] = item.Text;
            row["Item"] = item;

            m_Data.Rows.Add(row);
        }

        private void UpdateFilter()
        {
            if (!string.IsNullOrEmpty(m_Filter))
            {
                // The LIKE pattern matches the filter as a substring anywhere in the name. Sorting
                // by Name ASC replaces the configured order for filtered results. Example: filter
                // "ab" gives "Name like '%ab%'".
                string filter = string.Format("Name like '%{0}%'", EscapeLikeValue(m_Filter));
                DataRow[] rows = new DataRow[0];

                try
                {
                    // A malformed expression leaves rows empty, so the tree is cleared and not
                    // left stale.
                    rows = m_Data.Select(filter, "Name ASC");
                }
                catch (EvaluateException)
                {
                }

                AddToTree(rows);
            }
            else
            {
                AddToTree(m_Data.Rows);
            }
            // Margin nodes are added after the rows on every rebuild because AddToTree clears
            // Nodes first. They then pass through the Sort call below.
            AddNodesMargin();
            Sort();
        }

        //Escapes quotes and wildcard characters so the value is matched literally in a LIKE expression
        private static string EscapeLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // In a DataTable LIKE, '*' and '%' are wildcards and '[' ']' are bracket escapes.
                // Wrapping each one in brackets makes it literal. Example: "50%" becomes "50[%]".
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    // A single quote ends the string literal in the filter expression, so it is
                    // doubled.
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        public void SetFilter(string filter)
        {
            m_Filter = filter;
            // While the full-tree loading item is shown, the rebuild is put off. Clearing Nodes
            // would remove the placeholder, and m_LoadingItem would keep pointing at a node that
            // is no longer in the tree.
            if(m_LoadingItem == null)
            {
                UpdateFilter();
            }
        }

        private void AddToTree(DataRowCollection collection)
        {
            NGTreeNode[] nodes = new NGTreeNode[collection.Count];
            for (int i = 0; i < collection.Count; i++)
            {
                nodes[i] = (NGTreeNode)collection[i]["Item"];
            }

            // Top-level nodes are replaced wholesale. Nodes removed here stay in m_Data, which is
            // the source of truth in buffer mode.
            Nodes.Clear();
            Nodes.AddRange(nodes);
        }

        private void AddToTree(DataRow[] rows)
        {
            try
            {

                NGTreeNode[] nodes = new NGTreeNode[rows.Length];
                for (int i = 0; i < nodes.Length; i++)
                {
                    nodes[i] = (NGTreeNode)rows[i]["Item"];
                }

                Nodes.Clear();
                Nodes.AddRange(nodes);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }

        private void RemoveItemFromTable(NGTreeNode item)
        {
            // Find works on the Key primary key set in the constructor. An unknown key leaves the
            // table unchanged.
            DataRow row = m_Data.Rows.Find(item.Key);
            if (row != null)
            {
                m_Data.Rows.Remove(row);
            }
        }
        #endregion
        #region Ordering
        public void OrderItems(List<string> orderedList)
        {
            this.m_OrderedList = orderedList;
        }

        private int GetRowOrderIndex(string nodeName)
        {
            // This tests the count of rows in m_Data, which the search runs over. When m_Data is
            // empty, the method falls through to append.
            if (this.m_OrderedList != null && m_Data.Rows.Count > 0 && this.m_OrderedList.Contains(nodeName))
            {
                int index = this.m_OrderedList.IndexOf(nodeName);
                int lastIndex = m_Data.Rows.Count - 1;
                DataRow lastRow = m_Data.Rows[lastIndex];
                // Walks back from the last row while that row's name is in the order list and is
                // not placed before the new name. A row whose name is missing from the list stops
                // the walk, so the new row goes after it.
                while (lastRow != null && (this.m_OrderedList.Contains((string)lastRow["Name"]) &&
                    index <= this.m_OrderedList.IndexOf((string)lastRow["Name"])))
                {
                    lastIndex--;
                    // When the walk passes the first row, lastRow becomes null, so IndexOf gives
                    // -1 and the new row goes first (index 0).
                    if (lastIndex < 0)
                    {
                        lastRow = null;
                        break;
                    }
                    lastRow = m_Data.Rows[lastIndex];
                }

                // Returns the slot just after the last row that sorts before the new name, or 0
                // when every row belongs after it. Example: with the order list [A, B, C] and rows
                // [A, C], adding B walks back past C, stops at A and returns 1.
                return m_Data.Rows.IndexOf(lastRow) + 1;
            }

            // Names missing from the order list, or an order list that was never set, are appended
            // at the end of the table.
            return m_Data.Rows.Count;
        }

        private int GetNodeOrderIndex(NGTreeNode parent, string nodeName)
        {
            // Uses the top-level Nodes count as the guard even when a parent is given. With an
            // empty tree, a name added under a parent is appended and never looked up in the order
            // list.
            if (this.m_OrderedList != null && Nodes.Count > 0 && this.m_OrderedList.Contains(nodeName))
            {
                int index = this.m_OrderedList.IndexOf(nodeName);
                // At top level, the last node may be a margin or loading node. The cast then gives
                // null, the walk is skipped, and IndexOf(null) + 1 becomes 0, so the node goes
                // first.
                NGTreeNode lastNode = Nodes[Nodes.Count - 1] as NGTreeNode;
                if (parent != null)
                {
                    if (parent.Nodes.Count == 0)
                    {
                        lastNode = null;
                    }
                    else
                    {
                        lastNode = parent.Nodes[parent.Nodes.Count - 1] as NGTreeNode;
                    }
                }

                // Same walk as GetRowOrderIndex, over nodes and not table rows. When it passes the
                // first node, lastNode becomes null, so a name that should lead is placed first
                // (index 0).
                while (lastNode != null && (this.m_OrderedList.Contains(lastNode.Text) &&
                    index <= this.m_OrderedList.IndexOf(lastNode.Text)))
                {
                    if (lastNode.PrevNode != null)
                    {
                        lastNode = lastNode.PrevNode as NGTreeNode;
                    }
                    else
                    {
                        lastNode = null;
                        break;
                    }
                }

                // lastNode was cleared to null when the parent has no children, so return the
                // empty count (0) rather than IndexOf(null) + 1.
                if (parent != null)
                {
                    if (parent.Nodes.Count == 0)
                    {
                        return parent.Nodes.Count;
                    }
                    return parent.Nodes.IndexOf(lastNode) + 1;
                }

                return Nodes.IndexOf(lastNode) + 1;
            }

            // Names that are not ordered are appended after the existing siblings.
            if (parent == null)
            {
                return Nodes.Count;
            }

            return parent.Nodes.Count;
        }

        #endregion
        #region Checked list

        /// <summary>
        /// The checked leaf nodes (a node with no child but placeholders), in the order they were
        /// checked. Group nodes are left out: checking a group checks its children, which are
        /// listed instead.
        /// </summary>
        public IList<NGTreeNode> CheckedChildrenNodes
        {
            get { return m_CheckedChildrenNodes; }
        }

        /// <summary>
        /// Every checked node in the tree, groups included (a partly checked group is not), in tree
        /// order.
        /// </summary>
        public IList<NGTreeNode> CheckedNodes
        {
            get
            {
                List<NGTreeNode> nodes = new List<NGTreeNode>();
                CollectCheckedNodes(Root, nodes);
                return nodes;
            }
        }

        /// <summary>
        /// Brings the checked list in line with the check state of the node and of the nodes under
        /// it: checked leaves join the list, unchecked ones leave it. The tree calls it when the
        /// user checks a node; callers call it for a node that was checked before it was added.
        /// Raises nothing.
        /// </summary>
        public void UpdateCheckedList(NGTreeNode node)
        {
            if (node == null || IsPlaceholder(node))
            {
                return;
            }

            bool leaf = true;
            foreach (TreeNodeAdv child in node.Nodes)
            {
                NGTreeNode childNode = child as NGTreeNode;
                if (childNode != null && !IsPlaceholder(childNode))
                {
                    leaf = false;
                    UpdateCheckedList(childNode);
                }
            }

            if (!leaf || node.CheckState != CheckState.Checked)
            {
                m_CheckedChildrenNodes.Remove(node);
            }
            else if (!m_CheckedChildrenNodes.Contains(node))
            {
                m_CheckedChildrenNodes.Add(node);
            }
        }

        /// <summary>
        /// Takes the node out of the tree and the node and the nodes under it out of the checked
        /// list; raises CheckedChanged when the list changed.
        /// </summary>
        public void RemoveFromTree(NGTreeNode node)
        {
            if (node == null)
            {
                return;
            }

            int count = m_CheckedChildrenNodes.Count;
            m_CheckedChildrenNodes.RemoveAll(n => n == node || IsUnder(n, node));
            Remove(node);

            if (m_CheckedChildrenNodes.Count != count)
            {
                FireCheckedChanged(node);
            }
        }

        /// <summary>
        /// Unchecks every node and empties the checked list. Raises nothing: callers reset what
        /// depends on it themselves.
        /// </summary>
        public void ClearCheckedNodes()
        {
            foreach (NGTreeNode node in CheckedNodes)
            {
                node.Checked = false;
            }
            m_CheckedChildrenNodes.Clear();
        }

        //A check made by the user (mouse or space key) updates the checked list, then is reported
        protected override void OnAfterCheckNode(TreeNodeAdv node)
        {
            base.OnAfterCheckNode(node);
            NGTreeNode ngNode = node as NGTreeNode;
            if (ngNode != null)
            {
                UpdateCheckedList(ngNode);
                FireCheckedChanged(ngNode);
            }
        }

        private void FireCheckedChanged(NGTreeNode node)
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, new EventArgs<NGTreeNode>(node));
            }
        }

        private static void CollectCheckedNodes(TreeNodeAdv parent, List<NGTreeNode> nodes)
        {
            foreach (TreeNodeAdv child in parent.Nodes)
            {
                NGTreeNode node = child as NGTreeNode;
                if (node != null && !IsPlaceholder(node) && node.CheckState == CheckState.Checked)
                {
                    nodes.Add(node);
                }
                CollectCheckedNodes(child, nodes);
            }
        }

        //Loading, no-data and margin nodes are never listed
        private static bool IsPlaceholder(NGTreeNode node)
        {
            return node is NGLoadingTreeNode || node is NGDataNATreeNode || node is NGSpaceTreeNode;
        }

        private static bool IsUnder(TreeNodeAdv node, TreeNodeAdv ancestor)
        {
            for (TreeNodeAdv parent = node.Parent; parent != null; parent = parent.Parent)
            {
                if (parent == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region Properties

        public bool UseBuffer
        {
            set { m_UseBuffer = value; }
        }

        public int NodeMargin
        {
            get
            {
                return m_NodeMargin;
            }
            set
            {
                m_NodeMargin = value;
            }
        }

        public bool SuppressLabelEdit
        {
            get;
            protected set;
        }

        public bool AllowSelectAllKeyboard
        {
            get
            {
                return m_AllowSelectAllKeyboard;
            }
            set
            {
                m_AllowSelectAllKeyboard = value;
            }
        }
        public bool MaintainSortOrder
        {
            get
            {
                return m_MaintainSortOrder;
            }
            set
            {
                m_MaintainSortOrder = value;
            }
        }
        #endregion
    }
}

// Stand-in for the Syncfusion MultiColumnTreeView node types, written from the callers: nodes, their
// collection, sub-items (one per column), columns and the style objects the designer code fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools.MultiColumnTreeView
{
    /// <summary>How nodes may be selected.</summary>
    public enum TreeSelectionMode
    {
        Single = 0,
        SingleSelect = 0,
        MultiSelectAll = 1,
        MultiSelectSameLevel = 2,
        MultiSameLevel = 2,
        MultiExtended = 3,
        MultiSimple = 4,
        MultiSiblings = 5,
        MultiSameLevelDescendants = 6
    }

    /// <summary>How a node sorts its children.</summary>
    public enum TreeNodeAdvSortType
    {
        Text = 0,
        Tag = 1,
        Custom = 2
    }

    /// <summary>A rectangle of a node (the plus/minus glyph, the check box, ...).</summary>
    public class TreeNodeAdvPart
    {
        internal Rectangle m_Bounds;

        /// <summary>Bounds in client coordinates.</summary>
        public Rectangle Bounds { get { return m_Bounds; } }
        /// <summary>Top-left corner.</summary>
        public Point Location { get { return m_Bounds.Location; } }
        /// <summary>Width.</summary>
        public int Width { get { return m_Bounds.Width; } }
        /// <summary>Height.</summary>
        public int Height { get { return m_Bounds.Height; } }
    }

    /// <summary>A node of the multi-column tree.</summary>
    public class TreeNodeAdv
    {
        // The accessibility object; the callers replace it by reflection under this name.
        private TreeNodeAdvAccessibleObject m_acsoNode;
        private readonly TreeNodeAdvCollection m_Nodes;
        private readonly TreeNodeAdvSubItemCollection m_SubItems;
        private TreeNodeAdv m_Parent;
        private MultiColumnTreeView m_TreeView;
        private string m_Text = string.Empty;
        private bool m_Expanded;
        private CheckState m_CheckState;
        private bool? m_ShowCheckBox;
        private bool? m_InteractiveCheckBox;
        private Font m_Font;
        private Color m_TextColor = Color.Empty;
        private BrushInfo m_Background;
        internal Rectangle m_Bounds;
        internal Rectangle m_TextBounds;
        internal Rectangle m_CheckBounds;
        internal readonly TreeNodeAdvPart m_PlusMinus = new TreeNodeAdvPart();

        /// <summary>An empty node.</summary>
        public TreeNodeAdv()
        {
            m_Nodes = CreateNodeCollection();
            m_SubItems = new TreeNodeAdvSubItemCollection(this);
            m_acsoNode = new TreeNodeAdvAccessibleObject(this);
            Enabled = true;
            Visible = true;
            ShowPlusMinus = true;
            ExpandImageIndex = -1;
            CollapseImageIndex = -1;
            LeftImageIndices = new int[0];
            LeftImagePadding = 2;
            SortOrder = SortOrder.Ascending;
        }

        /// <summary>A node with the given text.</summary>
        public TreeNodeAdv(string text) : this() { m_Text = text ?? string.Empty; }

        /// <summary>A node whose sub-items hold the given texts, one per column.</summary>
        public TreeNodeAdv(string[] subItems) : this()
        {
            if (subItems != null)
                foreach (string s in subItems) m_SubItems.Add(new TreeNodeAdvSubItem(s));
        }

        /// <summary>A node with the given sub-items, one per column; the first gives the text.</summary>
        public TreeNodeAdv(TreeNodeAdvSubItem[] items) : this()
        {
            if (items != null)
            {
                m_SubItems.AddRange(items);
                if (items.Length > 0 && items[0] != null) m_Text = items[0].Text;
            }
        }

        /// <summary>Creates the child collection; the Tools tree makes its own kind.</summary>
        protected virtual TreeNodeAdvCollection CreateNodeCollection() { return new TreeNodeAdvCollection(this); }

        // Read by the callers by reflection under this spelling.
        internal TreeNodeAdvAccessibleObject AccesibleObject { get { return m_acsoNode; } }

        /// <summary>Child nodes.</summary>
        public TreeNodeAdvCollection Nodes { get { return m_Nodes; } }
        /// <summary>Sub-items, one per column.</summary>
        public TreeNodeAdvSubItemCollection SubItems { get { return m_SubItems; } }
        /// <summary>Parent node (the tree's Root for top-level nodes).</summary>
        public TreeNodeAdv Parent { get { return m_Parent; } internal set { m_Parent = value; } }

        /// <summary>The tree that shows the node.</summary>
        public MultiColumnTreeView TreeView
        {
            get { return m_TreeView ?? (m_Parent != null ? m_Parent.TreeView : null); }
            set { m_TreeView = value; }
        }

        /// <summary>Node text (column 0).</summary>
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; Refresh(); }
        }

        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>More user data.</summary>
        public object TagObject { get; set; }
        /// <summary>Help text shown for the node.</summary>
        public string HelpText { get; set; }
        /// <summary>False greys the node out and refuses its selection.</summary>
        public bool Enabled { get; set; }
        /// <summary>False hides the node.</summary>
        public bool Visible { get; set; }
        /// <summary>Whether the expand glyph is drawn when the node has children.</summary>
        public bool ShowPlusMinus { get; set; }
        /// <summary>Image index for the expanded glyph; -1 uses the tree's default.</summary>
        public int ExpandImageIndex { get; set; }
        /// <summary>Image index for the collapsed glyph; -1 uses the tree's default.</summary>
        public int CollapseImageIndex { get; set; }
        /// <summary>Indices into the tree's LeftImageList drawn before the text.</summary>
        public int[] LeftImageIndices { get; set; }
        /// <summary>Padding after the left image.</summary>
        public int LeftImagePadding { get; set; }
        /// <summary>Sort direction of the children.</summary>
        public SortOrder SortOrder { get; set; }
        /// <summary>Sort key of the children.</summary>
        public TreeNodeAdvSortType SortType { get; set; }

        private Image m_LeftImage;

        /// <summary>The first left image, if any; an image set here is drawn instead.</summary>
        public Image LeftImage
        {
            set { m_LeftImage = value; Refresh(); }
            get
            {
                if (m_LeftImage != null) return m_LeftImage;
                MultiColumnTreeView tv = TreeView;
                if (tv == null || tv.LeftImageList == null || LeftImageIndices == null || LeftImageIndices.Length == 0) return null;
                int i = LeftImageIndices[0];
                return i >= 0 && i < tv.LeftImageList.Images.Count ? tv.LeftImageList.Images[i] : null;
            }
        }

        /// <summary>Font of the node; the tree's font when not set.</summary>
        public Font Font
        {
            get { return m_Font ?? (TreeView != null ? TreeView.Font : Control.DefaultFont); }
            set { m_Font = value; Refresh(); }
        }

        /// <summary>Text colour; the tree's fore colour when not set.</summary>
        public Color TextColor
        {
            get { return m_TextColor.IsEmpty ? (TreeView != null ? TreeView.ForeColor : SystemColors.WindowText) : m_TextColor; }
            set { m_TextColor = value; Refresh(); }
        }

        /// <summary>Background of the node row; empty paints nothing.</summary>
        public BrushInfo Background
        {
            get { return m_Background ?? new BrushInfo(); }
            set { m_Background = value; Refresh(); }
        }

        /// <summary>Drops the node's own background.</summary>
        public void ResetBackground() { m_Background = null; Refresh(); }

        /// <summary>Whether a check box is drawn; the tree's standard style when not set.</summary>
        public bool ShowCheckBox
        {
            get { return m_ShowCheckBox ?? (TreeView != null && TreeView.StandardShowCheckBox); }
            set { m_ShowCheckBox = value; Refresh(); }
        }

        /// <summary>A node whose check state follows its children (and sets them).</summary>
        public bool InteractiveCheckBox
        {
            get { return m_InteractiveCheckBox ?? (TreeView != null && TreeView.StandardInteractiveCheckBox); }
            set { m_InteractiveCheckBox = value; }
        }

        /// <summary>Check state.</summary>
        public CheckState CheckState
        {
            get { return m_CheckState; }
            set
            {
                if (m_CheckState == value) return;
                m_CheckState = value;
                if (InteractiveCheckBox && value != CheckState.Indeterminate)
                    foreach (TreeNodeAdv child in m_Nodes) child.CheckState = value;
                if (m_Parent != null && m_Parent.InteractiveCheckBox && m_Parent.m_Nodes.Count > 0)
                    m_Parent.UpdateStateFromChildren();
                Refresh();
            }
        }

        private void UpdateStateFromChildren()
        {
            CheckState state = m_Nodes[0].CheckState;
            foreach (TreeNodeAdv child in m_Nodes)
                if (child.CheckState != state) { state = CheckState.Indeterminate; break; }
            m_CheckState = state;
            if (m_Parent != null && m_Parent.InteractiveCheckBox && m_Parent.m_Nodes.Count > 0)
                m_Parent.UpdateStateFromChildren();
        }

        /// <summary>Checked when the state is not Unchecked.</summary>
        public bool Checked
        {
            get { return m_CheckState != CheckState.Unchecked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>Expanded state.</summary>
        public bool Expanded
        {
            get { return m_Expanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        /// <summary>Expands the node, raising the tree's BeforeExpand (which may cancel).</summary>
        public void Expand()
        {
            if (m_Expanded) return;
            MultiColumnTreeView tv = TreeView;
            if (tv != null && !tv.RaiseBeforeExpand(this)) return;
            m_Expanded = true;
            if (tv != null) { tv.RaiseAfterExpand(this); tv.LayoutChanged(); }
        }

        /// <summary>Collapses the node.</summary>
        public void Collapse()
        {
            if (!m_Expanded) return;
            m_Expanded = false;
            MultiColumnTreeView tv = TreeView;
            if (tv != null) tv.LayoutChanged();
        }

        /// <summary>Expands the node and all below it.</summary>
        public void ExpandAll()
        {
            Expand();
            foreach (TreeNodeAdv child in m_Nodes) child.ExpandAll();
        }

        /// <summary>Collapses the node and all below it.</summary>
        public void CollapseAll()
        {
            foreach (TreeNodeAdv child in m_Nodes) child.CollapseAll();
            Collapse();
        }

        /// <summary>Sorts the children by SortOrder.</summary>
        public void Sort() { m_Nodes.Sort(SortOrder); }

        /// <summary>Expands the parents and scrolls the node into view.</summary>
        public void BringIntoView()
        {
            for (TreeNodeAdv p = m_Parent; p != null; p = p.m_Parent) p.Expanded = true;
            MultiColumnTreeView tv = TreeView;
            if (tv != null) tv.EnsureVisible(this);
        }

        /// <summary>True when the node has children.</summary>
        public bool HasNodes { get { return m_Nodes.Count > 0; } }
        /// <summary>Depth below the root (top-level nodes are 1).</summary>
        public int Level { get { int l = 0; for (TreeNodeAdv p = m_Parent; p != null; p = p.m_Parent) l++; return l; } }
        /// <summary>Position among the siblings.</summary>
        public int Index { get { return m_Parent == null ? -1 : m_Parent.m_Nodes.IndexOf(this); } }
        /// <summary>Previous sibling.</summary>
        public TreeNodeAdv PrevNode { get { int i = Index; return i > 0 ? m_Parent.m_Nodes[i - 1] : null; } }
        /// <summary>Next sibling.</summary>
        public TreeNodeAdv NextNode { get { int i = Index; return i >= 0 && i + 1 < m_Parent.m_Nodes.Count ? m_Parent.m_Nodes[i + 1] : null; } }

        /// <summary>The next node on screen (shown rows order).</summary>
        public TreeNodeAdv NextVisibleNode
        {
            get
            {
                MultiColumnTreeView tv = TreeView;
                if (tv == null) return null;
                List<TreeNodeAdv> rows = tv.VisibleRows;
                int i = rows.IndexOf(this);
                return i >= 0 && i + 1 < rows.Count ? rows[i + 1] : null;
            }
        }

        /// <summary>Texts of the path from the top-level node, joined with the tree's separator.</summary>
        public string FullPath
        {
            get
            {
                string path = m_Text;
                for (TreeNodeAdv p = m_Parent; p != null && p.m_Parent != null; p = p.m_Parent) path = p.m_Text + "\\" + path;
                return path;
            }
        }

        /// <summary>True when the node is in the tree's selection.</summary>
        public bool IsSelected { get { MultiColumnTreeView tv = TreeView; return tv != null && tv.SelectedNodes.Contains(this); } }

        /// <summary>True when all parents are expanded and the node is shown.</summary>
        public bool IsVisible
        {
            get
            {
                if (!Visible || TreeView == null) return false;
                for (TreeNodeAdv p = m_Parent; p != null && p.m_Parent != null; p = p.m_Parent)
                    if (!p.m_Expanded || !p.Visible) return false;
                return true;
            }
        }

        /// <summary>Row bounds from the indent to the right edge, in client coordinates.</summary>
        public Rectangle Bounds { get { return m_Bounds; } }
        /// <summary>Bounds of the text.</summary>
        public Rectangle TextBounds { get { return m_TextBounds; } }
        /// <summary>Row height.</summary>
        public int Height { get { return TreeView != null ? TreeView.ItemHeight : 16; } }
        /// <summary>The plus/minus glyph.</summary>
        public TreeNodeAdvPart PlusMinus { get { return m_PlusMinus; } }

        private void Refresh()
        {
            MultiColumnTreeView tv = m_TreeView ?? (m_Parent != null ? m_Parent.TreeView : null);
            if (tv != null) tv.Invalidate();
        }

        /// <summary>The node text.</summary>
        public override string ToString() { return m_Text; }
    }

    /// <summary>The children of a node, kept in order.</summary>
    public class TreeNodeAdvCollection : IList
    {
        private readonly List<TreeNodeAdv> m_List = new List<TreeNodeAdv>();
        private readonly TreeNodeAdv m_Owner;
        // Sort comparer; the callers set it by reflection under this name.
        private IComparer Comparer;

        /// <summary>Children of the given node; without a node (null), a plain list of nodes that stay where they are.</summary>
        public TreeNodeAdvCollection(TreeNodeAdv owner) { m_Owner = owner; }

        /// <summary>The node that owns the collection.</summary>
        protected TreeNodeAdv Owner { get { return m_Owner; } }

        /// <summary>Number of children.</summary>
        public int Count { get { return m_List.Count; } }

        /// <summary>Child at the index.</summary>
        public TreeNodeAdv this[int index] { get { return m_List[index]; } }

        /// <summary>Adds a node at the end.</summary>
        public int Add(TreeNodeAdv node) { Insert(m_List.Count, node); return m_List.Count - 1; }

        /// <summary>Adds several nodes.</summary>
        public void AddRange(TreeNodeAdv[] nodes)
        {
            foreach (TreeNodeAdv n in nodes) Attach(m_List.Count, n, false);
            Changed();
        }

        /// <summary>Inserts a node at the index.</summary>
        public void Insert(int index, TreeNodeAdv node) { Attach(index, node, true); }

        private void Attach(int index, TreeNodeAdv node, bool notify)
        {
            if (node == null) throw new ArgumentNullException("node");
            if (m_Owner != null)
            {
                if (node.Parent != null) node.Parent.Nodes.Detach(node);
                node.Parent = m_Owner;
            }
            m_List.Insert(Math.Min(Math.Max(index, 0), m_List.Count), node);
            if (notify) Changed();
        }

        private void Detach(TreeNodeAdv node)
        {
            if (m_List.Remove(node) && m_Owner != null)
            {
                MultiColumnTreeView tv = m_Owner.TreeView;
                node.Parent = null;
                if (tv != null) tv.NodeRemoved(node);
            }
        }

        /// <summary>Removes a node.</summary>
        public void Remove(TreeNodeAdv node) { Detach(node); Changed(); }

        /// <summary>Removes the node at the index.</summary>
        public void RemoveAt(int index) { Remove(m_List[index]); }

        /// <summary>Moves count nodes starting at from so they start at to.</summary>
        public void Move(int from, int to, int count)
        {
            List<TreeNodeAdv> moved = m_List.GetRange(from, count);
            m_List.RemoveRange(from, count);
            m_List.InsertRange(Math.Min(Math.Max(0, to), m_List.Count), moved);
            Changed();
        }

        /// <summary>Removes all nodes.</summary>
        public void Clear()
        {
            foreach (TreeNodeAdv n in m_List.ToArray()) Detach(n);
            Changed();
        }

        /// <summary>Position of the node, or -1.</summary>
        public int IndexOf(TreeNodeAdv node) { return m_List.IndexOf(node); }
        /// <summary>True when the node is a child here.</summary>
        public bool Contains(TreeNodeAdv node) { return m_List.Contains(node); }

        /// <summary>Sorts by the comparer set on the collection, else by text, in the given order.</summary>
        public void Sort(SortOrder order)
        {
            if (order == SortOrder.None) return;
            IComparer cmp = Comparer;
            Comparison<TreeNodeAdv> c = cmp != null
                ? new Comparison<TreeNodeAdv>((a, b) => cmp.Compare(a, b))
                : (a, b) => string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase);
            StableSort(order == SortOrder.Descending ? (a, b) => c(b, a) : c);
        }

        /// <summary>Sorts ascending.</summary>
        public void Sort() { Sort(SortOrder.Ascending); }

        /// <summary>Sorts with the given comparer.</summary>
        public void Sort(IComparer comparer)
        {
            if (comparer == null) { Sort(); return; }
            StableSort((a, b) => comparer.Compare(a, b));
        }

        private void StableSort(Comparison<TreeNodeAdv> c)
        {
            List<KeyValuePair<int, TreeNodeAdv>> items = new List<KeyValuePair<int, TreeNodeAdv>>();
            for (int i = 0; i < m_List.Count; i++) items.Add(new KeyValuePair<int, TreeNodeAdv>(i, m_List[i]));
            items.Sort((x, y) => { int r = c(x.Value, y.Value); return r != 0 ? r : x.Key.CompareTo(y.Key); });
            m_List.Clear();
            foreach (KeyValuePair<int, TreeNodeAdv> kv in items) m_List.Add(kv.Value);
            Changed();
        }

        private void Changed()
        {
            MultiColumnTreeView tv = m_Owner != null ? m_Owner.TreeView : null;
            if (tv != null) tv.LayoutChanged();
        }

        /// <summary>Enumerates the children.</summary>
        public IEnumerator GetEnumerator() { return m_List.ToArray().GetEnumerator(); }

        int IList.Add(object value) { return Add((TreeNodeAdv)value); }
        bool IList.Contains(object value) { return Contains(value as TreeNodeAdv); }
        int IList.IndexOf(object value) { return IndexOf(value as TreeNodeAdv); }
        void IList.Insert(int index, object value) { Insert(index, (TreeNodeAdv)value); }
        void IList.Remove(object value) { Remove((TreeNodeAdv)value); }
        object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)m_List).CopyTo(array, index); }
        object ICollection.SyncRoot { get { return this; } }
        bool ICollection.IsSynchronized { get { return false; } }
    }

    /// <summary>The cell of a node in one column.</summary>
    public class TreeNodeAdvSubItem
    {
        private string m_Text = string.Empty;
        private Font m_Font;
        private Color m_TextColor = Color.Empty;
        internal TreeNodeAdv m_Owner;
        internal int m_Column;

        /// <summary>An empty cell.</summary>
        public TreeNodeAdvSubItem() { Visible = true; BorderStyle = BorderStyle.None; }

        /// <summary>A cell with text.</summary>
        public TreeNodeAdvSubItem(string text) : this() { m_Text = text ?? string.Empty; }

        /// <summary>Cell text.</summary>
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; Refresh(); } }
        /// <summary>Whether the cell is drawn.</summary>
        public bool Visible { get; set; }
        /// <summary>Border of the cell.</summary>
        public BorderStyle BorderStyle { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }

        /// <summary>Font of the cell; the node's when not set.</summary>
        public Font Font
        {
            get { return m_Font ?? (m_Owner != null ? m_Owner.Font : Control.DefaultFont); }
            set { m_Font = value; }
        }

        /// <summary>Text colour; the node's when not set.</summary>
        public Color TextColor
        {
            get { return m_TextColor.IsEmpty ? (m_Owner != null ? m_Owner.TextColor : SystemColors.WindowText) : m_TextColor; }
            set { m_TextColor = value; }
        }

        /// <summary>Draws the cell at x, y with the width of its column; the selection band is filled first.</summary>
        public virtual void Draw(Graphics g, int x, int y, TreeNodeAdv mouseDownNode, Rectangle selectionBounds)
        {
            MultiColumnTreeView tv = m_Owner != null ? m_Owner.TreeView : null;
            int width = 80;
            int height = m_Owner != null ? m_Owner.Height : 16;
            if (tv != null && m_Column >= 0 && m_Column < tv.Columns.Count) width = tv.Columns[m_Column].Width;
            Rectangle r = new Rectangle(x, y, width, height);
            if (tv != null && m_Owner.IsSelected && tv.FullRowSelect)
                tv.PaintSelection(g, Rectangle.Intersect(r, new Rectangle(r.X, selectionBounds.Y, r.Width, selectionBounds.Height)));
            if (BorderStyle != BorderStyle.None) ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            TextRenderer.DrawText(g, m_Text, Font, new Rectangle(r.X + 2, r.Y, r.Width - 4, r.Height), TextColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
        }

        private void Refresh()
        {
            if (m_Owner != null && m_Owner.TreeView != null) m_Owner.TreeView.Invalidate();
        }
    }

    /// <summary>The cells of a node.</summary>
    public class TreeNodeAdvSubItemCollection : IEnumerable
    {
        private readonly List<TreeNodeAdvSubItem> m_List = new List<TreeNodeAdvSubItem>();
        private readonly TreeNodeAdv m_Owner;

        internal TreeNodeAdvSubItemCollection(TreeNodeAdv owner) { m_Owner = owner; }

        /// <summary>Number of cells.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Cell of the column.</summary>
        public TreeNodeAdvSubItem this[int index] { get { return m_List[index]; } }

        /// <summary>Adds a cell for the next column.</summary>
        public void Add(TreeNodeAdvSubItem item) { item.m_Owner = m_Owner; item.m_Column = m_List.Count; m_List.Add(item); }
        /// <summary>Adds cells.</summary>
        public void AddRange(TreeNodeAdvSubItem[] items) { foreach (TreeNodeAdvSubItem i in items) Add(i); }
        /// <summary>Removes all cells.</summary>
        public void Clear() { m_List.Clear(); }
        /// <summary>Removes the cell at the index; the cells after it move one column left.</summary>
        public void RemoveAt(int index)
        {
            m_List.RemoveAt(index);
            for (int i = index; i < m_List.Count; i++) m_List[i].m_Column = i;
        }
        /// <summary>Enumerates the cells.</summary>
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    /// <summary>A column of the tree.</summary>
    public class TreeColumnAdv
    {
        private int m_Width = 100;
        private string m_Text = string.Empty;
        private Rectangle m_Bounds;
        internal MultiColumnTreeView m_Tree;

        /// <summary>An empty column.</summary>
        public TreeColumnAdv() { Visible = true; SortOrder = SortOrder.None; }

        /// <summary>A column with header text.</summary>
        public TreeColumnAdv(string text) : this() { m_Text = text ?? string.Empty; }

        /// <summary>Header text.</summary>
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; Refresh(); } }
        /// <summary>Header text (alias).</summary>
        public string HeaderText { get { return Text; } set { Text = value; } }
        /// <summary>Designer name.</summary>
        public string Name { get; set; }
        /// <summary>Width in pixels.</summary>
        public int Width { get { return m_Width; } set { m_Width = Math.Max(0, value); if (m_Tree != null) m_Tree.LayoutChanged(); } }
        /// <summary>Whether the column is shown.</summary>
        public bool Visible { get; set; }
        /// <summary>Sort direction shown for the column.</summary>
        public SortOrder SortOrder { get; set; }
        /// <summary>Comparer used when the column sorts the nodes.</summary>
        public IComparer Comparer { get; set; }
        /// <summary>True while the mouse is over the header cell.</summary>
        public bool Highlighted { get; internal set; }
        /// <summary>Data member name.</summary>
        public string DataPropertyName { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }

        /// <summary>Header font; the tree's when not set.</summary>
        public Font Font
        {
            get { return m_Font ?? (m_Tree != null ? m_Tree.Font : Control.DefaultFont); }
            set { m_Font = value; }
        }
        private Font m_Font;

        /// <summary>Size of the header cell.</summary>
        public Size Size { get { return new Size(m_Width, m_Tree != null ? m_Tree.HeaderHeight : 20); } }

        /// <summary>Header cell bounds in client coordinates.</summary>
        public Rectangle Bounds { get { return m_Bounds; } }

        /// <summary>Places the header cell at x, y.</summary>
        public void UpdateColumnLocation(int x, int y)
        {
            m_Bounds = new Rectangle(x, y, m_Width, m_Tree != null ? m_Tree.HeaderHeight : 20);
        }

        private void Refresh() { if (m_Tree != null) m_Tree.Invalidate(); }
    }

    /// <summary>The columns of the tree.</summary>
    public class TreeColumnAdvCollection : IEnumerable
    {
        private readonly List<TreeColumnAdv> m_List = new List<TreeColumnAdv>();
        private readonly MultiColumnTreeView m_Tree;

        internal TreeColumnAdvCollection(MultiColumnTreeView tree) { m_Tree = tree; }

        /// <summary>Number of columns.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Column at the index.</summary>
        public TreeColumnAdv this[int index] { get { return m_List[index]; } }
        /// <summary>Shown columns in order.</summary>
        public TreeColumnAdv[] VisibleColumns { get { return m_List.FindAll(c => c.Visible).ToArray(); } }

        /// <summary>Adds a column.</summary>
        public void Add(TreeColumnAdv column) { column.m_Tree = m_Tree; m_List.Add(column); m_Tree.LayoutChanged(); }
        /// <summary>Adds columns.</summary>
        public void AddRange(TreeColumnAdv[] columns) { foreach (TreeColumnAdv c in columns) Add(c); }
        /// <summary>Removes a column.</summary>
        public void Remove(TreeColumnAdv column) { m_List.Remove(column); m_Tree.LayoutChanged(); }
        /// <summary>Removes all columns.</summary>
        public void Clear() { m_List.Clear(); m_Tree.LayoutChanged(); }
        /// <summary>Position of the column, or -1.</summary>
        public int IndexOf(TreeColumnAdv column) { return m_List.IndexOf(column); }
        /// <summary>True when the column is here.</summary>
        public bool Contains(TreeColumnAdv column) { return m_List.Contains(column); }
        /// <summary>Enumerates the columns.</summary>
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    /// <summary>Node style the designer code fills; the "Standard" one sets the tree's defaults.</summary>
    public class TreeNodeAdvStyleInfo
    {
        /// <summary>Draw check boxes.</summary>
        public bool ShowCheckBox { get; set; }
        /// <summary>Check state follows the children.</summary>
        public bool InteractiveCheckBox { get; set; }
        /// <summary>Colour of the indeterminate check mark.</summary>
        public Color IntermediateCheckColor { get; set; }
        /// <summary>Keeps one child of an option group chosen.</summary>
        public bool EnsureDefaultOptionedChild { get; set; }
        /// <summary>Draw with the system theme.</summary>
        public bool ThemesEnabled { get; set; }
    }

    /// <summary>Sub-item style the designer code fills.</summary>
    public class TreeNodeAdvSubItemStyleInfo { }

    /// <summary>Column style the designer code fills.</summary>
    public class TreeColumnAdvStyleInfo { }

    /// <summary>A named style.</summary>
    public class StyleNamePair
    {
        /// <summary>Pairs a name with a style.</summary>
        public StyleNamePair(string name, object style) { Name = name; Style = style; }
        /// <summary>Style name.</summary>
        public string Name { get; private set; }
        /// <summary>The style object.</summary>
        public object Style { get; private set; }
    }

    /// <summary>The named base styles of a tree.</summary>
    public class StyleNamePairCollection : IEnumerable
    {
        private readonly List<StyleNamePair> m_List = new List<StyleNamePair>();
        private readonly Control m_Owner;

        internal StyleNamePairCollection(Control owner) { m_Owner = owner; }

        /// <summary>Adds styles; a style with the same name is replaced.</summary>
        public void AddRange(StyleNamePair[] pairs)
        {
            foreach (StyleNamePair p in pairs) { m_List.RemoveAll(x => x.Name == p.Name); m_List.Add(p); }
            m_Owner.Invalidate();
        }

        /// <summary>The style with the name, or null.</summary>
        public object this[string name] { get { StyleNamePair p = m_List.Find(x => x.Name == name); return p != null ? p.Style : null; } }
        /// <summary>Number of styles.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Enumerates the styles.</summary>
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }
}

// Stand-in for the Syncfusion MultiColumnTreeView control, written from the callers. A WinForms control
// that lays out and paints its rows itself (header of columns, indented nodes with plus/minus, check box,
// left image, text and one cell per column), with the overridable drawing steps the callers override,
// mouse and keyboard selection, expand/collapse, check boxes, label editing and two scroll bars.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools.MultiColumnTreeView
{
    /// <summary>A tree whose rows can carry one cell per column.</summary>
    public class MultiColumnTreeView : Control, ISupportInitialize
    {
        private const int Indent = 16;
        private const int GlyphSize = 16;
        private const int CheckSize = 13;

        private readonly TreeNodeAdv m_Root;
        private readonly TreeColumnAdvCollection m_Columns;
        private readonly SelectedNodesCollection m_Selected;
        private readonly StyleNamePairCollection m_StylePairs;
        private readonly VScrollBar m_VScrollBar = new VScrollBar();
        private readonly HScrollBar m_HScrollBar = new HScrollBar();
        private readonly TreeViewAdvToolTip m_HelpText = new TreeViewAdvToolTip();
        private readonly TreeViewAdvToolTip m_ToolTip = new TreeViewAdvToolTip();
        private List<TreeNodeAdv> m_Rows = new List<TreeNodeAdv>();
        private bool m_RowsDirty = true;
        private int m_UpdateCount;
        private int m_ItemHeight = 18;
        private int m_HeaderHeight = 22;
        private BorderStyle m_BorderStyle = BorderStyle.Fixed3D;
        private Rectangle m_RowsRect;
        private TreeNodeAdv m_Hot;
        private TreeNodeAdv m_MouseDownNode;
        private TreeNodeAdv m_RMouseDownNode;
        private TreeNodeAdv m_ActiveNode;
        private TreeNodeAdv m_ShiftAnchor;
        // The header cell pressed with the mouse; the callers read it by reflection under this name.
        private TreeColumnAdv m_pressedColumn;
        private Point m_MouseDownPoint;
        private bool m_DragStarted;
        private TextBox m_Editor;
        private TreeNodeAdv m_EditNode;
        private string m_SearchText = string.Empty;
        private DateTime m_LastSearchKey;

        /// <summary>An empty tree.</summary>
        public MultiColumnTreeView()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            m_Root = CreateRootNode();
            m_Root.TreeView = this;
            m_Root.Expanded = true;
            m_Columns = new TreeColumnAdvCollection(this);
            m_Selected = new SelectedNodesCollection(this);
            m_StylePairs = new StyleNamePairCollection(this);
            BackColor = SystemColors.Window;
            GutterSpace = 2;
            ShowPlusMinus = true;
            ShowRootLines = true;
            ShowLines = true;
            ShowColumnsHeader = true;
            HideSelection = true;
            EnsureVisibleSelectedNode = true;
            DefaultExpandImageIndex = -1;
            DefaultCollapseImageIndex = -1;
            SelectionMode = TreeSelectionMode.Single;
            SelectedNodeBackground = new BrushInfo(SystemColors.Highlight);
            InactiveSelectedNodeBackground = new BrushInfo(SystemColors.Control);
            SelectedNodeForeColor = SystemColors.HighlightText;
            m_VScrollBar.Visible = m_HScrollBar.Visible = false;
            m_VScrollBar.Cursor = m_HScrollBar.Cursor = Cursors.Default;
            m_VScrollBar.Scroll += (s, e) => OnVScroll(s, e);
            m_HScrollBar.Scroll += (s, e) => OnHScroll(s, e);
            m_VScrollBar.ValueChanged += (s, e) => Invalidate();
            m_HScrollBar.ValueChanged += (s, e) => OnHScrollBarValueChanged(s, e);
            Controls.Add(m_VScrollBar);
            Controls.Add(m_HScrollBar);
        }

        /// <summary>Creates the hidden root node (text "root"); the Tools tree makes its own kind.</summary>
        protected virtual TreeNodeAdv CreateRootNode() { return new TreeNodeAdv("root"); }

        #region Events

        /// <summary>Raised before each node is painted when OwnerDrawNodes is set.</summary>
        public event TreeNodeAdvPaintEventHandler BeforeNodePaint;
        /// <summary>Raised before each node background is painted when OwnerDrawNodesBackground is set.</summary>
        public event TreeNodeAdvPaintBackgroundEventHandler NodeBackgroundPaint;
        /// <summary>Raised before the selection changes.</summary>
        public event TreeViewAdvCancelableSelectionEventHandler BeforeSelect;
        /// <summary>Raised after the selection changed.</summary>
        public event EventHandler AfterSelect;
        /// <summary>Raised before a node expands.</summary>
        public event TreeViewAdvCancelableNodeEventHandler BeforeExpand;
        /// <summary>Raised after a node expanded.</summary>
        public event TreeViewAdvNodeEventHandler AfterExpand;
        /// <summary>Raised before a label edit starts.</summary>
        public event TreeViewAdvBeforeEditEventHandler BeforeEdit;
        /// <summary>Raised after a label edit was accepted.</summary>
        public event TreeNodeAdvEditEventHandler NodeEditorValidated;
        /// <summary>Raised before a node's check state changes.</summary>
        public event TreeViewAdvBeforeCheckEventHandler BeforeCheck;
        /// <summary>Raised when a column header is clicked.</summary>
        public event TreeColumnChangedEventHandler ColumnClick;
        /// <summary>Raised when a column header is double-clicked.</summary>
        public event TreeColumnChangedEventHandler ColumnDoubleClick;
        /// <summary>Raised when a node is dragged.</summary>
        public event ItemDragEventHandler ItemDrag;

        #endregion

        #region Properties

        /// <summary>The hidden root; its children are the top-level nodes.</summary>
        public TreeNodeAdv Root { get { return m_Root; } }
        /// <summary>Top-level nodes.</summary>
        public TreeNodeAdvCollection Nodes { get { return m_Root.Nodes; } }
        /// <summary>Columns; none gives a plain tree.</summary>
        public TreeColumnAdvCollection Columns { get { return m_Columns; } }
        /// <summary>True when columns are defined.</summary>
        public bool HasColumns { get { return m_Columns.Count > 0; } }
        /// <summary>Named base styles (the "Standard" node style gives check box defaults).</summary>
        public StyleNamePairCollection BaseStylePairs { get { return m_StylePairs; } }
        /// <summary>The selected nodes.</summary>
        public SelectedNodesCollection SelectedNodes { get { return m_Selected; } }
        /// <summary>The label under the tree showing help text.</summary>
        public TreeViewAdvToolTip HelpTextControl { get { return m_HelpText; } }
        /// <summary>The tooltip label of the tree.</summary>
        public TreeViewAdvToolTip ToolTipControl { get { return m_ToolTip; } }

        /// <summary>Images drawn before the node texts.</summary>
        public ImageList LeftImageList { get; set; }
        /// <summary>Selection mode.</summary>
        public TreeSelectionMode SelectionMode { get; set; }
        /// <summary>Space before the first indent.</summary>
        public int GutterSpace { get; set; }
        /// <summary>Hot-tracks the node under the mouse.</summary>
        public bool HotTracking { get; set; }
        /// <summary>Hides the selection while the tree has no focus.</summary>
        public bool HideSelection { get; set; }
        /// <summary>Selection spans the whole row.</summary>
        public bool FullRowSelect { get; set; }
        /// <summary>Draw lines between nodes (kept, not drawn).</summary>
        public bool ShowLines { get; set; }
        /// <summary>Top-level nodes get a plus/minus.</summary>
        public bool ShowRootLines { get; set; }
        /// <summary>Draw plus/minus glyphs.</summary>
        public bool ShowPlusMinus { get; set; }
        /// <summary>Show check boxes on all nodes.</summary>
        public bool ShowCheckBoxes { get; set; }
        /// <summary>Allow selecting by dragging the mouse (kept).</summary>
        public bool AllowMouseBasedSelection { get; set; }
        /// <summary>Parent nodes' check states follow their children on all nodes.</summary>
        public bool InteractiveCheckBoxes { get; set; }
        /// <summary>True while a label is being edited.</summary>
        public bool IsEditing { get { return m_Editor != null; } }
        /// <summary>Show the column header.</summary>
        public bool ShowColumnsHeader { get; set; }
        /// <summary>Raise BeforeNodePaint for each node.</summary>
        public bool OwnerDrawNodes { get; set; }
        /// <summary>Raise NodeBackgroundPaint for each node.</summary>
        public bool OwnerDrawNodesBackground { get; set; }
        /// <summary>Show a cue while dragging (kept).</summary>
        public bool ShowDragNodeCue { get; set; }
        /// <summary>Typing selects the next node starting with the typed text.</summary>
        public bool AllowKeyboardSearch { get; set; }
        /// <summary>Scroll the selected node into view.</summary>
        public bool EnsureVisibleSelectedNode { get; set; }
        /// <summary>Rows grow for multi-line text (kept).</summary>
        public bool AutoAdjustMultiLineHeight { get; set; }
        /// <summary>Office 2007 scroll bars (kept).</summary>
        public bool Office2007ScrollBars { get; set; }
        /// <summary>Glyphs are drawn over the background without clearing it.</summary>
        public bool TransparentControls { get; set; }
        /// <summary>Children are loaded when a node expands.</summary>
        public bool LoadOnDemand { get; set; }
        /// <summary>Nodes may be renamed with F2.</summary>
        public bool LabelEdit { get; set; }
        /// <summary>Default image index of the expanded glyph.</summary>
        public int DefaultExpandImageIndex { get; set; }
        /// <summary>Default image index of the collapsed glyph.</summary>
        public int DefaultCollapseImageIndex { get; set; }
        /// <summary>Selection background while focused.</summary>
        public BrushInfo SelectedNodeBackground { get; set; }
        /// <summary>Selection background without focus.</summary>
        public BrushInfo InactiveSelectedNodeBackground { get; set; }
        /// <summary>Text colour of selected nodes while focused (without focus: the node's own).</summary>
        public Color SelectedNodeForeColor { get; set; }
        /// <summary>Background of the column header.</summary>
        public BrushInfo ColumnsHeaderBackground { get; set; }
        /// <summary>Background of the tree; BackColor when not set.</summary>
        public BrushInfo BackgroundColor { get; set; }

        /// <summary>Height of one row.</summary>
        public int ItemHeight
        {
            get { return m_ItemHeight; }
            set { m_ItemHeight = Math.Max(1, value); LayoutChanged(); }
        }

        /// <summary>Height of the column header.</summary>
        public int HeaderHeight
        {
            get { return m_HeaderHeight; }
            set { m_HeaderHeight = Math.Max(0, value); LayoutChanged(); }
        }

        /// <summary>Border of the control.</summary>
        public BorderStyle BorderStyle
        {
            get { return m_BorderStyle; }
            set { m_BorderStyle = value; if (IsHandleCreated) RecreateHandle(); }
        }

        /// <summary>The (first) selected node.</summary>
        public TreeNodeAdv SelectedNode
        {
            get { return m_Selected.Count > 0 ? m_Selected[0] : null; }
            set
            {
                if (value == null) m_Selected.Clear();
                else TrySelect(new[] { value });
            }
        }

        /// <summary>The node with the keyboard focus.</summary>
        public TreeNodeAdv ActiveNode
        {
            get { return m_ActiveNode; }
            set { m_ActiveNode = value; Invalidate(); }
        }

        /// <summary>The node last pressed with the right button.</summary>
        protected TreeNodeAdv RMouseDownNode { get { return m_RMouseDownNode; } }

        /// <summary>Horizontal scroll offset in pixels.</summary>
        public int HScrollPos
        {
            get { return m_HScrollBar.Visible ? m_HScrollBar.Value : 0; }
            set { UpdateScrollBars(); m_HScrollBar.Value = Clamp(value, m_HScrollBar); }
        }

        /// <summary>Index of the first shown row.</summary>
        public int VScrollPos
        {
            get { return m_VScrollBar.Visible ? m_VScrollBar.Value : 0; }
            set { UpdateScrollBars(); m_VScrollBar.Value = Clamp(value, m_VScrollBar); }
        }

        /// <summary>True while the horizontal scroll bar is shown.</summary>
        protected bool HScroll { get { return m_HScrollBar.Visible; } }
        /// <summary>True while the vertical scroll bar is shown.</summary>
        protected bool VerticallScrollBar { get { return m_VScrollBar.Visible; } }
        /// <summary>Height of the rows area.</summary>
        protected int ClientHeight { get { EnsureLayout(); return m_RowsRect.Height; } }

        // Read by the callers by reflection: the part of the client area rows never paint (header, scroll bars).
        private Region ExcludedDrawingRegion
        {
            get
            {
                Region r = new Region(ClientRectangle);
                r.Exclude(m_RowsRect);
                return r;
            }
        }

        internal bool StandardShowCheckBox
        {
            get { TreeNodeAdvStyleInfo s = m_StylePairs["Standard"] as TreeNodeAdvStyleInfo; return ShowCheckBoxes || (s != null && s.ShowCheckBox); }
        }

        internal bool StandardInteractiveCheckBox
        {
            get { TreeNodeAdvStyleInfo s = m_StylePairs["Standard"] as TreeNodeAdvStyleInfo; return InteractiveCheckBoxes || (s != null && s.InteractiveCheckBox); }
        }

        internal List<TreeNodeAdv> VisibleRows { get { EnsureLayout(); return m_Rows; } }

        /// <summary>Adds the border styles.</summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (m_BorderStyle == BorderStyle.FixedSingle) cp.Style |= 0x00800000;
                else if (m_BorderStyle == BorderStyle.Fixed3D) cp.ExStyle |= 0x00000200;
                return cp;
            }
        }

        #endregion

        #region Public methods

        /// <summary>Stops repainting until EndUpdate.</summary>
        public void BeginUpdate() { m_UpdateCount++; }

        /// <summary>Repaints after BeginUpdate.</summary>
        public void EndUpdate() { if (m_UpdateCount > 0) m_UpdateCount--; LayoutChanged(); }

        void ISupportInitialize.BeginInit() { BeginUpdate(); }
        void ISupportInitialize.EndInit() { EndUpdate(); }

        /// <summary>The node at a client point, or null.</summary>
        public TreeNodeAdv GetNodeAtPoint(Point pt) { return PointToNode(pt); }
        /// <summary>The node at a client point, or null.</summary>
        public TreeNodeAdv GetNodeAtPoint(int x, int y) { return PointToNode(new Point(x, y)); }

        /// <summary>The node on the row at a client point, or null.</summary>
        public TreeNodeAdv PointToNode(Point pt)
        {
            EnsureLayout();
            if (!m_RowsRect.Contains(pt)) return null;
            int row = (pt.Y - m_RowsRect.Y) / m_ItemHeight + VScrollPos;
            return row >= 0 && row < m_Rows.Count ? m_Rows[row] : null;
        }

        /// <summary>The cell at a client point, or null.</summary>
        public TreeNodeAdvSubItem GetSubItemAtPoint(Point pt) { return GetSubItemAtPoint(pt.X, pt.Y); }

        /// <summary>The cell at a client point, or null.</summary>
        public TreeNodeAdvSubItem GetSubItemAtPoint(int x, int y)
        {
            TreeNodeAdv node = PointToNode(new Point(x, y));
            if (node == null) return null;
            int left = -HScrollPos;
            for (int i = 0; i < m_Columns.Count; i++)
            {
                if (!m_Columns[i].Visible) continue;
                if (x >= left && x < left + m_Columns[i].Width)
                    return i < node.SubItems.Count ? node.SubItems[i] : null;
                left += m_Columns[i].Width;
            }
            return null;
        }

        /// <summary>Scrolls so the node's row is shown.</summary>
        public void EnsureVisible(TreeNodeAdv node)
        {
            EnsureLayout();
            int row = m_Rows.IndexOf(node);
            if (row < 0) return;
            int shown = Math.Max(1, m_RowsRect.Height / m_ItemHeight);
            if (row < VScrollPos) VScrollPos = row;
            else if (row >= VScrollPos + shown) VScrollPos = row - shown + 1;
        }

        /// <summary>Repaints the control.</summary>
        public void InvalidateWindow() { Invalidate(); }

        /// <summary>Expands all nodes.</summary>
        public void ExpandAll() { foreach (TreeNodeAdv n in Nodes) n.ExpandAll(); }
        /// <summary>Collapses all nodes.</summary>
        public void CollapseAll() { foreach (TreeNodeAdv n in Nodes) n.CollapseAll(); }

        /// <summary>Starts editing the selected node's text when LabelEdit is on.</summary>
        public virtual void BeginEdit()
        {
            TreeNodeAdv node = SelectedNode;
            if (node == null || !LabelEdit || m_Editor != null) return;
            if (!RaiseBeforeEdit(node)) return;
            EnsureVisible(node);
            EnsureLayout();
            m_EditNode = node;
            m_Editor = new TextBox();
            m_Editor.BorderStyle = BorderStyle.FixedSingle;
            m_Editor.Font = node.Font;
            m_Editor.Text = node.Text;
            Rectangle tb = node.TextBounds;
            int right = HasColumns ? m_Columns[0].Bounds.Right : m_RowsRect.Right;
            m_Editor.Bounds = new Rectangle(tb.X, tb.Y, Math.Max(60, right - tb.X), tb.Height);
            m_Editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { e.Handled = e.SuppressKeyPress = true; EndEdit(false); }
                else if (e.KeyCode == Keys.Escape) { e.Handled = e.SuppressKeyPress = true; EndEdit(true); }
            };
            m_Editor.LostFocus += (s, e) => { if (m_Editor != null) EndEdit(false); };
            Controls.Add(m_Editor);
            m_Editor.Focus();
            m_Editor.SelectAll();
        }

        /// <summary>Ends editing; cancel drops the typed text.</summary>
        public virtual void EndEdit(bool cancel)
        {
            if (m_Editor == null) return;
            TextBox editor = m_Editor;
            TreeNodeAdv node = m_EditNode;
            string label = editor.Text;
            if (!cancel && !ValidateLabel(node, ref label))
            {
                editor.Focus();
                return;
            }
            m_Editor = null;
            m_EditNode = null;
            Controls.Remove(editor);
            editor.Dispose();
            if (!cancel)
            {
                node.Text = label;
                OnNodeEditorValidated(new TreeNodeAdvEditEventArgs(node, label));
            }
            Focus();
        }

        /// <summary>Ends editing and keeps the text.</summary>
        public void EndEdit() { EndEdit(false); }

        #endregion

        #region Hooks the callers and the Tools tree override

        /// <summary>Raises BeforeNodePaint.</summary>
        protected virtual void OnBeforeNodePaint(TreeNodeAdvPaintEventArgs e) { if (BeforeNodePaint != null) BeforeNodePaint(this, e); }
        /// <summary>Raises NodeBackgroundPaint.</summary>
        protected virtual void OnNodeBackgroundPaint(TreeNodeAdvPaintBackgroundEventArgs e) { if (NodeBackgroundPaint != null) NodeBackgroundPaint(this, e); }
        /// <summary>Raises AfterSelect.</summary>
        protected virtual void OnAfterSelect(EventArgs e) { if (AfterSelect != null) AfterSelect(this, e); }
        /// <summary>Raises NodeEditorValidated.</summary>
        protected virtual void OnNodeEditorValidated(TreeNodeAdvEditEventArgs e) { if (NodeEditorValidated != null) NodeEditorValidated(this, e); }
        /// <summary>Raises ItemDrag.</summary>
        protected virtual void OnItemDrag(ItemDragEventArgs e) { if (ItemDrag != null) ItemDrag(this, e); }
        /// <summary>Raises ColumnClick.</summary>
        protected virtual void OnColumnClick(TreeColumnAdv column) { if (ColumnClick != null) ColumnClick(this, new TreeViewColumnSelectedChangedEventArgs(column)); }
        /// <summary>Called when the horizontal offset changed.</summary>
        protected virtual void OnHScrollBarValueChanged(object sender, EventArgs e) { Invalidate(); }
        /// <summary>Called when the user scrolls horizontally.</summary>
        protected virtual void OnHScroll(object sender, ScrollEventArgs se) { Invalidate(); }
        /// <summary>Called when the user scrolls vertically.</summary>
        protected virtual void OnVScroll(object sender, ScrollEventArgs se) { Invalidate(); }

        /// <summary>Asks whether the selection may become the given nodes (raises BeforeSelect).</summary>
        protected virtual bool OnBeforeSelectNodes(TreeNodeAdv[] nodes, bool byMouse, bool byKeyboard)
        {
            if (BeforeSelect == null) return true;
            TreeViewAdvCancelableSelectionEventArgs e = new TreeViewAdvCancelableSelectionEventArgs(nodes);
            BeforeSelect(this, e);
            return !e.Cancel;
        }

        /// <summary>Asks whether the node may expand (raises BeforeExpand).</summary>
        protected virtual bool OnBeforeExpandNode(TreeNodeAdv node)
        {
            if (BeforeExpand == null) return true;
            TreeViewAdvCancelableNodeEventArgs e = new TreeViewAdvCancelableNodeEventArgs(node);
            BeforeExpand(this, e);
            return !e.Cancel;
        }

        /// <summary>Tells that the node expanded (raises AfterExpand).</summary>
        protected virtual void OnAfterExpandNode(TreeNodeAdv node) { if (AfterExpand != null) AfterExpand(this, new TreeViewAdvNodeEventArgs(node)); }

        /// <summary>Asks whether the node may take the new check state (raises BeforeCheck).</summary>
        protected virtual bool OnBeforeCheckNode(TreeNodeAdv node, CheckState newState)
        {
            if (BeforeCheck == null) return true;
            TreeNodeAdvBeforeCheckEventArgs e = new TreeNodeAdvBeforeCheckEventArgs(node, newState);
            BeforeCheck(this, e);
            return !e.Cancel;
        }

        /// <summary>Tells that the node's check state changed.</summary>
        protected virtual void OnAfterCheckNode(TreeNodeAdv node) { }

        /// <summary>Asks whether editing of the node may start (raises BeforeEdit).</summary>
        protected virtual bool RaiseBeforeEdit(TreeNodeAdv node)
        {
            if (BeforeEdit == null) return true;
            TreeNodeAdvBeforeEditEventArgs e = new TreeNodeAdvBeforeEditEventArgs(node);
            BeforeEdit(this, e);
            return !e.Cancel;
        }

        /// <summary>Checks an edited label; false keeps the editor open.</summary>
        protected virtual bool ValidateLabel(TreeNodeAdv node, ref string label) { return true; }

        internal bool RaiseBeforeExpand(TreeNodeAdv node) { return node == m_Root || OnBeforeExpandNode(node); }
        internal void RaiseAfterExpand(TreeNodeAdv node) { if (node != m_Root) OnAfterExpandNode(node); }

        #endregion

        #region Drawing

        /// <summary>Fills the background.</summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush b = new SolidBrush(BackColor)) e.Graphics.FillRectangle(b, ClientRectangle);
            if (BackgroundColor != null && !BackgroundColor.IsEmpty) BackgroundColor.Paint(e.Graphics, ClientRectangle);
        }

        /// <summary>Paints through Draw.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_UpdateCount > 0) return;
            EnsureLayout();
            Draw(e);
            base.OnPaint(e);
        }

        /// <summary>Draws the rows, then the header.</summary>
        protected virtual void Draw(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            EnsureLayout();
            Rectangle clip = Rectangle.Intersect(e.ClipRectangle, m_RowsRect);
            Region old = g.Clip;
            g.SetClip(m_RowsRect);
            Point mouse = PointToClient(Cursor.Position);
            bool mouseDown = (MouseButtons & MouseButtons.Left) != 0;
            int first = VScrollPos;
            int shown = m_RowsRect.Height / m_ItemHeight + 1;
            for (int i = first; i < m_Rows.Count && i <= first + shown; i++)
            {
                TreeNodeAdv node = m_Rows[i];
                if (!node.Bounds.IntersectsWith(new Rectangle(m_RowsRect.X, clip.Y, m_RowsRect.Width, clip.Height))) continue;
                DrawNodeInternal(g, node, m_MouseDownNode, clip, Focused, node.IsSelected, HotTracking && node == m_Hot,
                    mouseDown, mouse, node.Bounds.Left, node.Bounds.Right);
            }
            g.Clip = old;
            if (ShowColumnsHeader && HasColumns && m_RowsRect.Y > 0)
                DrawHeader(g, new Rectangle(0, 0, m_RowsRect.Width, m_RowsRect.Y), GetBordersOffset());
        }

        /// <summary>Draws the column header; returns the height used.</summary>
        protected virtual int DrawHeader(Graphics g, Rectangle bounds, int bordersOffset)
        {
            if (ColumnsHeaderBackground != null && !ColumnsHeaderBackground.IsEmpty) ColumnsHeaderBackground.Paint(g, bounds);
            else using (SolidBrush b = new SolidBrush(SystemColors.Control)) g.FillRectangle(b, bounds);
            int x = -HScrollPos;
            foreach (TreeColumnAdv col in m_Columns.VisibleColumns)
            {
                col.UpdateColumnLocation(x, 0);
                Rectangle r = col.Bounds;
                if (col.Highlighted) using (SolidBrush hb = new SolidBrush(SystemColors.ControlLightLight)) g.FillRectangle(hb, r);
                ControlPaint.DrawBorder3D(g, r, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                TextRenderer.DrawText(g, col.Text, col.Font, new Rectangle(r.X + 3, r.Y, r.Width - 6, r.Height), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                x += col.Width;
            }
            return bounds.Height;
        }

        /// <summary>Draws one node: background, plus/minus, check box, left image, text, then its cells.</summary>
        protected virtual void DrawNodeInternal(Graphics g, TreeNodeAdv node, TreeNodeAdv mouseDownNode, Rectangle clip, bool active,
            bool selected, bool hotTrack, bool mouseDown, Point mousePos, int nNodeLeft, int nNodeRight)
        {
            int offsetY = node.Bounds.Y;
            TreeNodeAdvPaintBackgroundEventArgs bg = new TreeNodeAdvPaintBackgroundEventArgs(g, node, GetBackgroundBounds(node), selected, hotTrack);
            if (OwnerDrawNodesBackground) OnNodeBackgroundPaint(bg);
            if (!bg.Handled) DrawNodeBackground(g, node, offsetY, mouseDownNode, clip, active, bg.Active, bg.HotTracked);

            TreeNodeAdvPaintEventArgs pe = new TreeNodeAdvPaintEventArgs(g, node, node.TextBounds.Location);
            if (OwnerDrawNodes) OnBeforeNodePaint(pe);
            if (!pe.Handled)
            {
                if (!pe.HandledPlusMinus && node.PlusMinus.Width > 0 && node.ShowPlusMinus && node.HasNodes)
                {
                    Rectangle pm = node.PlusMinus.Bounds;
                    Rectangle box = new Rectangle(pm.X + (pm.Width - 9) / 2, pm.Y + (pm.Height - 9) / 2, 8, 8);
                    if (!TransparentControls) using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, box);
                    g.DrawRectangle(SystemPens.ControlDark, box);
                    g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (!node.Expanded) g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                }
                if (node.ShowCheckBox && node.m_CheckBounds.Width > 0)
                {
                    CheckBoxState st = node.CheckState == CheckState.Checked ? CheckBoxState.CheckedNormal
                        : node.CheckState == CheckState.Indeterminate ? CheckBoxState.MixedNormal : CheckBoxState.UncheckedNormal;
                    if (!node.Enabled) st += 3;
                    CheckBoxRenderer.DrawCheckBox(g, node.m_CheckBounds.Location, st);
                }
                Image img = node.LeftImage;
                if (img != null)
                {
                    Size isz = LeftImageList.ImageSize;
                    g.DrawImage(img, node.TextBounds.X - isz.Width - node.LeftImagePadding, offsetY + (m_ItemHeight - isz.Height) / 2, isz.Width, isz.Height);
                }
                if (!pe.HandledText)
                {
                    Color c = !node.Enabled ? SystemColors.GrayText : selected && Focused ? SelectedNodeForeColor : node.TextColor;
                    Rectangle tr = node.TextBounds;
                    if (HasColumns) tr.Width = Math.Max(0, m_Columns[0].Bounds.Right - tr.X);
                    TextRenderer.DrawText(g, node.Text, node.Font, tr, c,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                }
            }
            if (HasColumns) DrawNodeSubItems(g, node, offsetY);
        }

        /// <summary>Draws the node's own background and its selection or hot band.</summary>
        protected virtual void DrawNodeBackground(Graphics g, TreeNodeAdv node, int offsetY, TreeNodeAdv mouseDownNode, Rectangle clip,
            bool active, bool selected, bool hotTrack)
        {
            Rectangle r = GetBackgroundBounds(node);
            node.Background.Paint(g, r);
            if (selected) PaintSelection(g, r);
            else if (hotTrack) using (SolidBrush b = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight))) g.FillRectangle(b, r);
        }

        /// <summary>Draws the cells of columns 1 and up.</summary>
        protected virtual void DrawNodeSubItems(Graphics g, TreeNodeAdv node, int offsetY)
        {
            Rectangle sel = GetBackgroundBounds(node);
            int x = -HScrollPos;
            for (int i = 0; i < m_Columns.Count; i++)
            {
                TreeColumnAdv col = m_Columns[i];
                if (!col.Visible) continue;
                if (i > 0)
                {
                    if (i < node.SubItems.Count && node.SubItems[i].Visible) node.SubItems[i].Draw(g, x, offsetY, m_MouseDownNode, sel);
                    else if (FullRowSelect) DrawBackgroundForEmptyColumnCell(g, sel, new Rectangle(x, offsetY, col.Width, node.Height), node, m_MouseDownNode);
                }
                x += col.Width;
            }
        }

        /// <summary>Background of a column cell the node has no sub-item for; the row band already covers it.</summary>
        protected virtual void DrawBackgroundForEmptyColumnCell(Graphics g, Rectangle selectionBounds, Rectangle bounds, TreeNodeAdv node, TreeNodeAdv mouseDownNode)
        {
        }

        /// <summary>Width of the border inside the client area (the border is drawn outside it).</summary>
        protected int GetBordersOffset() { return 0; }

        internal void PaintSelection(Graphics g, Rectangle r)
        {
            BrushInfo b = Focused ? SelectedNodeBackground : HideSelection ? null : InactiveSelectedNodeBackground;
            if (b != null) b.Paint(g, r);
        }

        private Rectangle GetBackgroundBounds(TreeNodeAdv node)
        {
            if (!FullRowSelect) return node.TextBounds;
            int right = HasColumns ? m_Columns[m_Columns.Count - 1].Bounds.Right : m_RowsRect.Right;
            return new Rectangle(m_RowsRect.X, node.Bounds.Y, Math.Max(0, right - m_RowsRect.X), m_ItemHeight);
        }

        #endregion

        #region Layout

        internal void LayoutChanged()
        {
            m_RowsDirty = true;
            if (m_UpdateCount == 0) Invalidate();
        }

        internal void NodeRemoved(TreeNodeAdv node)
        {
            RemoveFromSelection(node);
            m_RowsDirty = true;
        }

        private void RemoveFromSelection(TreeNodeAdv node)
        {
            m_Selected.RemoveSilently(node);
            if (m_Hot == node) m_Hot = null;
            if (m_ActiveNode == node) m_ActiveNode = null;
            foreach (TreeNodeAdv child in node.Nodes) RemoveFromSelection(child);
        }

        /// <summary>Lays out again after a resize.</summary>
        protected override void OnResize(EventArgs e) { m_RowsDirty = true; base.OnResize(e); Invalidate(); }

        private void EnsureLayout()
        {
            if (!m_RowsDirty) return;
            m_RowsDirty = false;
            m_Rows = new List<TreeNodeAdv>();
            AddRows(m_Root);
            UpdateScrollBars();
            int first = VScrollPos;
            int x0 = -HScrollPos;
            int colRight = HasColumns ? x0 + TotalColumnsWidth() : m_RowsRect.Right;
            int x = x0;
            foreach (TreeColumnAdv col in m_Columns.VisibleColumns) { col.UpdateColumnLocation(x, 0); x += col.Width; }
            {
                for (int i = 0; i < m_Rows.Count; i++)
                {
                    TreeNodeAdv n = m_Rows[i];
                    int y = m_RowsRect.Y + (i - first) * m_ItemHeight;
                    int level = n.Level;
                    int left = x0 + GutterSpace + (level - 1) * Indent;
                    bool pm = ShowPlusMinus && (ShowRootLines || level > 1);
                    n.m_PlusMinus.m_Bounds = pm ? new Rectangle(left, y + (m_ItemHeight - GlyphSize) / 2, GlyphSize, GlyphSize) : Rectangle.Empty;
                    int cx = left + (pm ? GlyphSize : 0);
                    n.m_CheckBounds = n.ShowCheckBox ? new Rectangle(cx + 1, y + (m_ItemHeight - CheckSize) / 2, CheckSize, CheckSize) : Rectangle.Empty;
                    if (n.ShowCheckBox) cx += CheckSize + 3;
                    if (n.LeftImage != null) cx += LeftImageList.ImageSize.Width + n.LeftImagePadding;
                    int tw = TextRenderer.MeasureText(n.Text, n.Font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width + 2;
                    n.m_TextBounds = new Rectangle(cx, y, tw, m_ItemHeight);
                    int right = Math.Max(colRight, cx + tw);
                    n.m_Bounds = new Rectangle(left, y, Math.Max(0, right - left), m_ItemHeight);
                }
            }
        }

        private void AddRows(TreeNodeAdv parent)
        {
            foreach (TreeNodeAdv n in parent.Nodes)
            {
                if (!n.Visible) continue;
                m_Rows.Add(n);
                if (n.Expanded) AddRows(n);
            }
        }

        private int TotalColumnsWidth()
        {
            int w = 0;
            foreach (TreeColumnAdv c in m_Columns.VisibleColumns) w += c.Width;
            return w;
        }

        private void UpdateScrollBars()
        {
            Rectangle client = ClientRectangle;
            int header = ShowColumnsHeader && HasColumns ? m_HeaderHeight : 0;
            int contentW = HasColumns ? TotalColumnsWidth() : 0;
            bool v = false, h = false;
            for (int pass = 0; pass < 2; pass++)
            {
                int availH = client.Height - header - (h ? m_HScrollBar.Height : 0);
                int availW = client.Width - (v ? m_VScrollBar.Width : 0);
                v = m_Rows.Count * m_ItemHeight > availH;
                h = contentW > availW;
            }
            int vw = v ? SystemInformation.VerticalScrollBarWidth : 0;
            int hh = h ? SystemInformation.HorizontalScrollBarHeight : 0;
            m_RowsRect = new Rectangle(0, header, Math.Max(0, client.Width - vw), Math.Max(0, client.Height - header - hh));
            int shown = Math.Max(1, m_RowsRect.Height / m_ItemHeight);
            m_VScrollBar.Visible = v;
            if (v)
            {
                m_VScrollBar.Bounds = new Rectangle(client.Width - vw, 0, vw, client.Height - hh);
                m_VScrollBar.Maximum = Math.Max(0, m_Rows.Count - 1);
                m_VScrollBar.LargeChange = shown;
                m_VScrollBar.SmallChange = 1;
                if (m_VScrollBar.Value > Math.Max(0, m_Rows.Count - shown)) m_VScrollBar.Value = Math.Max(0, m_Rows.Count - shown);
            }
            else if (m_VScrollBar.Value != 0) m_VScrollBar.Value = 0;
            m_HScrollBar.Visible = h;
            if (h)
            {
                m_HScrollBar.Bounds = new Rectangle(0, client.Height - hh, client.Width - vw, hh);
                m_HScrollBar.Maximum = Math.Max(0, contentW - 1);
                m_HScrollBar.LargeChange = Math.Max(1, m_RowsRect.Width);
                m_HScrollBar.SmallChange = 10;
                if (m_HScrollBar.Value > Math.Max(0, contentW - m_RowsRect.Width)) m_HScrollBar.Value = Math.Max(0, contentW - m_RowsRect.Width);
            }
            else if (m_HScrollBar.Value != 0) m_HScrollBar.Value = 0;
        }

        private static int Clamp(int value, ScrollBar sb)
        {
            return Math.Max(sb.Minimum, Math.Min(value, Math.Max(sb.Minimum, sb.Maximum - sb.LargeChange + 1)));
        }

        /// <summary>Scroll values changed: lay out again before painting.</summary>
        protected override void OnInvalidated(InvalidateEventArgs e) { m_RowsDirty = true; base.OnInvalidated(e); }

        #endregion

        #region Selection and checking

        internal void SelectionChanged()
        {
            Invalidate();
            OnAfterSelect(EventArgs.Empty);
        }

        private bool TrySelect(TreeNodeAdv[] nodes)
        {
            if (!OnBeforeSelectNodes(nodes, m_SelectByMouse, m_SelectByKeyboard)) return false;
            m_Selected.Set(nodes);
            if (nodes.Length > 0)
            {
                m_ActiveNode = nodes[nodes.Length - 1];
                if (EnsureVisibleSelectedNode) EnsureVisible(m_ActiveNode);
            }
            SelectionChanged();
            return true;
        }

        private bool m_SelectByMouse, m_SelectByKeyboard;

        private void UserSelect(TreeNodeAdv node, Keys modifiers, bool byMouse)
        {
            m_SelectByMouse = byMouse;
            m_SelectByKeyboard = !byMouse;
            try { ClickSelect(node, modifiers); }
            finally { m_SelectByMouse = m_SelectByKeyboard = false; }
        }

        private bool IsMulti { get { return SelectionMode != TreeSelectionMode.Single; } }

        private bool SameLevelOnly
        {
            get { return SelectionMode == TreeSelectionMode.MultiSelectSameLevel || SelectionMode == TreeSelectionMode.MultiSiblings || SelectionMode == TreeSelectionMode.MultiSameLevelDescendants; }
        }

        private void ClickSelect(TreeNodeAdv node, Keys modifiers)
        {
            if (SelectionMode == TreeSelectionMode.MultiSimple && (modifiers & Keys.Shift) == 0) modifiers |= Keys.Control;
            if (IsMulti && (modifiers & Keys.Control) != 0)
            {
                List<TreeNodeAdv> list = new List<TreeNodeAdv>(m_Selected.ToArray());
                if (list.Contains(node)) list.Remove(node);
                else if (!SameLevelOnly || list.Count == 0 || list[0].Parent == node.Parent) list.Add(node);
                TrySelect(list.ToArray());
                m_ShiftAnchor = node;
            }
            else if (IsMulti && (modifiers & Keys.Shift) != 0 && m_ShiftAnchor != null && m_Rows.Contains(m_ShiftAnchor))
            {
                int a = m_Rows.IndexOf(m_ShiftAnchor), b = m_Rows.IndexOf(node);
                List<TreeNodeAdv> list = new List<TreeNodeAdv>();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++)
                    if (!SameLevelOnly || m_Rows[i].Parent == node.Parent) list.Add(m_Rows[i]);
                TrySelect(list.ToArray());
            }
            else
            {
                TrySelect(new[] { node });
                m_ShiftAnchor = node;
            }
        }

        private void ToggleCheck(TreeNodeAdv node)
        {
            CheckState next = node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            if (!OnBeforeCheckNode(node, next)) return;
            node.CheckState = next;
            OnAfterCheckNode(node);
        }

        #endregion

        #region Input

        /// <summary>Arrow keys move the selection.</summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End:
                case Keys.PageUp: case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>Selects, expands, checks or scrolls with the mouse.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_Editor != null) EndEdit(false);
            if (CanFocus && !Focused) Focus();
            EnsureLayout();
            m_MouseDownPoint = e.Location;
            m_DragStarted = false;
            if (e.Y < m_RowsRect.Y)
            {
                m_pressedColumn = ColumnAt(e.X);
                Invalidate();
            }
            else
            {
                TreeNodeAdv node = PointToNode(e.Location);
                m_MouseDownNode = node;
                if (e.Button == MouseButtons.Right) m_RMouseDownNode = node;
                if (node != null && e.Button == MouseButtons.Left)
                {
                    if (node.ShowPlusMinus && node.HasNodes && node.PlusMinus.Bounds.Contains(e.Location))
                        node.Expanded = !node.Expanded;
                    else if (node.ShowCheckBox && node.m_CheckBounds.Contains(e.Location))
                    {
                        if (node.Enabled) ToggleCheck(node);
                    }
                    else UserSelect(node, ModifierKeys, true);
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>Clicks a pressed header cell.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            TreeColumnAdv pressed = m_pressedColumn;
            m_pressedColumn = null;
            m_MouseDownNode = null;
            base.OnMouseUp(e);
            if (pressed != null && e.Y < m_RowsRect.Y && ColumnAt(e.X) == pressed)
            {
                Invalidate();
                OnColumnClick(pressed);
            }
        }

        /// <summary>Double-clicking a node toggles it; on the header it raises ColumnDoubleClick.</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Y < m_RowsRect.Y)
            {
                TreeColumnAdv col = ColumnAt(e.X);
                if (col != null && ColumnDoubleClick != null) ColumnDoubleClick(this, new TreeViewColumnSelectedChangedEventArgs(col));
                return;
            }
            TreeNodeAdv node = PointToNode(e.Location);
            if (node != null && node.HasNodes && e.Button == MouseButtons.Left && !node.PlusMinus.Bounds.Contains(e.Location))
                node.Expanded = !node.Expanded;
        }

        /// <summary>Hot-tracks nodes and header cells, and starts a drag.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            EnsureLayout();
            TreeColumnAdv hotCol = e.Y < m_RowsRect.Y ? ColumnAt(e.X) : null;
            bool changed = false;
            foreach (TreeColumnAdv c in m_Columns) { bool hl = c == hotCol; if (c.Highlighted != hl) { c.Highlighted = hl; changed = true; } }
            TreeNodeAdv node = PointToNode(e.Location);
            if (node != m_Hot) { m_Hot = node; changed |= HotTracking; }
            if (changed) Invalidate();
            if (e.Button == MouseButtons.Left && m_MouseDownNode != null && !m_DragStarted)
            {
                Size d = SystemInformation.DragSize;
                if (Math.Abs(e.X - m_MouseDownPoint.X) > d.Width || Math.Abs(e.Y - m_MouseDownPoint.Y) > d.Height)
                {
                    m_DragStarted = true;
                    OnItemDrag(new ItemDragEventArgs(MouseButtons.Left, m_MouseDownNode));
                }
            }
            if (!string.IsNullOrEmpty(node != null ? node.HelpText : null) && m_ToolTip.Text != node.HelpText) m_ToolTip.Text = node.HelpText;
            base.OnMouseMove(e);
        }

        /// <summary>Clears the hot node.</summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_Hot = null;
            foreach (TreeColumnAdv c in m_Columns) c.Highlighted = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>Scrolls three rows a notch.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (m_VScrollBar.Visible)
            {
                int old = VScrollPos;
                VScrollPos = old - Math.Sign(e.Delta) * 3;
                if (VScrollPos != old) OnVScroll(m_VScrollBar, new ScrollEventArgs(ScrollEventType.ThumbPosition, old, VScrollPos, ScrollOrientation.VerticalScroll));
            }
            base.OnMouseWheel(e);
        }

        /// <summary>Moves the selection, expands, collapses, checks and starts editing with the keyboard.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            EnsureLayout();
            TreeNodeAdv cur = m_ActiveNode ?? SelectedNode;
            int row = cur != null ? m_Rows.IndexOf(cur) : -1;
            int page = Math.Max(1, m_RowsRect.Height / m_ItemHeight);
            int target = -2;
            switch (e.KeyCode)
            {
                case Keys.Up: target = Math.Max(0, row - 1); break;
                case Keys.Down: target = Math.Min(m_Rows.Count - 1, row + 1); break;
                case Keys.PageUp: target = Math.Max(0, row - page); break;
                case Keys.PageDown: target = Math.Min(m_Rows.Count - 1, row + page); break;
                case Keys.Home: target = 0; break;
                case Keys.End: target = m_Rows.Count - 1; break;
                case Keys.Left:
                    if (cur != null && cur.Expanded && cur.HasNodes) cur.Expanded = false;
                    else if (cur != null && cur.Parent != null && cur.Parent != m_Root) target = m_Rows.IndexOf(cur.Parent);
                    break;
                case Keys.Right:
                    if (cur != null && cur.HasNodes) { if (!cur.Expanded) cur.Expanded = true; else target = row + 1; }
                    break;
                case Keys.Add: if (cur != null) cur.Expanded = true; break;
                case Keys.Subtract: if (cur != null) cur.Expanded = false; break;
                case Keys.Space: if (cur != null && cur.ShowCheckBox && cur.Enabled) ToggleCheck(cur); break;
                case Keys.F2: BeginEdit(); break;
            }
            if (target >= 0 && target < m_Rows.Count)
            {
                UserSelect(m_Rows[target], e.Modifiers, false);
                e.Handled = true;
            }
        }

        /// <summary>Keyboard search: selects the next node starting with the typed text.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || !AllowKeyboardSearch || char.IsControl(e.KeyChar)) return;
            EnsureLayout();
            DateTime now = DateTime.Now;
            m_SearchText = (now - m_LastSearchKey).TotalMilliseconds > 1000 ? e.KeyChar.ToString() : m_SearchText + e.KeyChar;
            m_LastSearchKey = now;
            int start = SelectedNode != null ? m_Rows.IndexOf(SelectedNode) : -1;
            if (m_SearchText.Length == 1) start++;
            for (int k = 0; k < m_Rows.Count; k++)
            {
                TreeNodeAdv n = m_Rows[(Math.Max(0, start) + k) % m_Rows.Count];
                if (n.Enabled && n.Text.StartsWith(m_SearchText, StringComparison.CurrentCultureIgnoreCase))
                {
                    UserSelect(n, Keys.None, false);
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>Repaints the selection colours.</summary>
        protected override void OnGotFocus(EventArgs e) { Invalidate(); base.OnGotFocus(e); }
        /// <summary>Repaints the selection colours.</summary>
        protected override void OnLostFocus(EventArgs e) { Invalidate(); base.OnLostFocus(e); }

        private TreeColumnAdv ColumnAt(int x)
        {
            foreach (TreeColumnAdv c in m_Columns.VisibleColumns)
                if (x >= c.Bounds.Left && x < c.Bounds.Right) return c;
            return null;
        }

        #endregion

        /// <summary>Accessibility object of the tree.</summary>
        protected override AccessibleObject CreateAccessibilityInstance() { return new TreeViewAdvAcessibleObject(this); }

        /// <summary>Releases the labels.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) { m_HelpText.Dispose(); m_ToolTip.Dispose(); }
            base.Dispose(disposing);
        }
    }
}

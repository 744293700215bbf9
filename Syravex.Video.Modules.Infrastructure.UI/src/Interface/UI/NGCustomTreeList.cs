/*
 * A Syncfusion MultiColumnTreeView subclass that paints its own node text, hover band, selection
 * frames, expand/collapse glyphs and column header, and runs header sorting and column resizing
 * itself by intercepting non-client mouse messages in WndProc. WndProc and the MouseMove handler
 * write the shared state: m_ResizingColumn for a drag in progress, m_Selected for the pressed
 * header column, m_HeaderMouseDown and hover for the row under the pointer. The painting overrides
 * (Draw, DrawHeader, DrawNodeSubItems, the BeforeNodePaint handler) only read that state. Skin
 * colors and the glyph image list come from SkinManager and are read again on every SkinChanged
 * event. In-place editing blanks the node text in BeginEdit and puts it back in EndEdit, and
 * sorting writes m_Comparer into the node collections' non-public Comparer field by reflection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using Syncfusion.Drawing;
using System.Collections.Generic;

using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI {
    /// <summary>
    /// Custom tree list implemented in one table
    /// </summary>
    public class NGCustomTreeList : Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.MultiColumnTreeView {
        #region Constant

        // WinAPI constant
        private const int WM_NCMOUSELEAVE = 0x2A2;  //674 In order to handle mouse leave event on nonclient area
        /// <summary>
        /// Appended after the longest prefix that fits when AutoEllipse shortens column-0 text. If
        /// not even one character fits, it is returned on its own.
        /// </summary>
        public static readonly string EllipsisChars = "...";

        #endregion

        #region Data Members
        /// <summary>
        /// Raised by FireOnBeforeColumnSort before the clicked column's own comparer runs, so a
        /// subclass can adjust the comparer first.
        /// </summary>
        protected event TreeColumnChangedEventHandler BeforeColumnSort;
        /// <summary>
        /// Raised from WndProc on a client-area left double click, and only for an enabled node
        /// under the pointer.
        /// </summary>
        public event GenericEventHandler<TreeNodeAdv> TreeNodeDoubleClicked;
        /// <summary>
        /// Direction for the next sort. CustomTree_ColumnClick sorts with it and then inverts it. A
        /// header button-up in WndProc sets it from the column's SortOrder, and Sort(SortOrder)
        /// sets it to match its argument.
        /// </summary>
        protected bool m_AscendingSort = true;
        /// <summary>
        /// Bold header font, used only by DrawHeader. Node text uses the control Font set in Init.
        /// </summary>
        private System.Drawing.Font m_headerFont = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25f, FontStyle.Bold);

        /// <summary>
        /// Enforced by both ResizeColumn overloads' callers and ResizeOthers. It is also the
        /// starting width in AutoSizeColumn, and it can be changed through MinimumColumnWidth.
        /// </summary>
        private int m_MinColumnSize = 40;                // Minimum width allowed for resizing
        /// <summary>
        /// Backing field for FitToWidth. When true, widening a column takes the width from the
        /// columns to its right instead of pushing the last column past the client edge.
        /// </summary>
        private bool m_DisableHorizontalScroll;
        /// <summary>
        /// Column that DrawHeader marks with a sort arrow. It is set on header button-up and
        /// through AutoSortFirstTimeColumn.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeColumnAdv m_LastColumnSort;
        private Color m_HoverForeColor = Color.Black;
        /// <summary>
        /// Glyph list chosen by InitSkin. Indices 0 and 2 are the collapsed and expanded defaults,
        /// and 1 and 3 are used when the cursor is over the glyph.
        /// </summary>
        private ImageList m_SelectedImage;
        /// <summary>
        /// Start and end colors of the vertical gradient that Draw paints behind the hovered row.
        /// </summary>
        private Color m_HoverColorUp;
        private Color m_HoverColorDown;
        /// <summary>
        /// Text saved by BeginEdit before it blanks the node, so EndEdit can restore it.
        /// </summary>
        private string _SelectedNodeLastTextValue;
        private bool _IsOnEdit;
        /// <summary>
        /// True only while OnHScrollBarValueChanged restarts the editor. It stops BeginEdit,
        /// EndEdit and OnNodeEditorValidated from treating the restart as a real edit.
        /// </summary>
        private bool _ScrollingWhileEditing;
        /// <summary>
        /// Node whose text was blanked. EndEdit writes the saved text back to it on cancel, even if
        /// the selection has moved.
        /// </summary>
        private TreeNodeAdv _LastSelectedNode;
        private Color m_HeaderTextForeColor;
        private Color m_HeaderHighlightBackgroundColor;
        /// <summary>
        /// Time of the last accepted hover change. CustomTree_MouseMove uses it to throttle
        /// repaints.
        /// </summary>
        private DateTime m_lastInvalidate;
        /// <summary>
        /// Node under the pointer, or null. It is read by every painting method to choose hover
        /// colors and the hover band.
        /// </summary>
        private TreeNodeAdv hover;
        /// <summary>
        /// Header column pressed but not yet released. DrawHeader highlights it, and any
        /// client-area mouse move clears it.
        /// </summary>
        private TreeColumnAdv m_Selected;
        /// <summary>
        /// Column being resized by a header drag. It is non-null from the edge press until any
        /// button-up or a non-client mouse leave.
        /// </summary>
        private TreeColumnAdv m_ResizingColumn;
        /// <summary>
        /// Comparer written into node collections by SetComparer. Its ColumnNumber follows the last
        /// header column pressed.
        /// </summary>
        NGCustomTreeLostComparer m_Comparer = new NGCustomTreeLostComparer();
        private Rectangle m_MouseHoverOverNodeRect = Rectangle.Empty;
        /// <summary>
        /// Header bounds from the last DrawHeader call.
        /// </summary>
        Rectangle m_Rect = Rectangle.Empty;

        /// <summary>
        /// Owns the three image lists so they are disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the two sort-arrow images DrawHeader draws: index 0 for ascending and index 1
        /// otherwise.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Glyph list for every skin except "Dark Gray"; imageList3 is the one for that skin.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ImageList imageList3;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public NGCustomTreeList()
            : base() {
            // Must run first, because Init and InitSkin read imageList2 and imageList3, which are
            // created here.
            InitializeComponent();
            this.MouseMove += new MouseEventHandler(CustomTree_MouseMove);
            this.MouseLeave += new EventHandler(CustomTree_MouseLeave);
            this.ColumnClick += new TreeColumnChangedEventHandler(CustomTree_ColumnClick);
            // Installs m_Comparer into the root Nodes collection so the plain
            // Nodes.Sort(SortOrder) calls use it.
            SetComparer();
            this.Leave += new EventHandler(CustomTree_Leave);
            this.LostFocus += new EventHandler(CustomTree_LostFocus);

            this.ColumnDoubleClick += new TreeColumnChangedEventHandler(NGCustomTreeList_ColumnDoubleClick);
            this.MouseUp += new MouseEventHandler(NGCustomTreeList_MouseUp);

            // Turns on owner drawing for nodes. Node text and glyphs are drawn in the
            // BeforeNodePaint handler registered next.
            this.OwnerDrawNodes = true;
            this.BeforeNodePaint += new TreeNodeAdvPaintEventHandler(NGCustomTreeList_BeforeNodePaint);
            this.SortEnabled = true;

            // Subscribes to the SkinManager singleton. Dispose removes this handler so the
            // singleton stops referencing a disposed control.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
            // Init sets fixed defaults and ends by calling InitSkin. The explicit InitSkin call
            // after it reapplies the skin values.
            Init();
            InitSkin();
            EnsureVisibleSelectedNode = true;
        }
        #endregion

        #region Editing
        /// <summary>
        /// Restart the editing when scrolling horizontally while editing
        /// </summary>
        protected override void OnHScrollBarValueChanged(object sender, EventArgs e) {
            base.OnHScrollBarValueChanged(sender, e);
            // If the user scrolls while an editor is open, the edit is committed and reopened so
            // the editor moves with the scrolled column. The flag keeps the restart from saving
            // the now-blank text over the real one, and from restoring it.
            if(_IsOnEdit) {
                _ScrollingWhileEditing = true;
                EndEdit(false);
                BeginEdit();
                _ScrollingWhileEditing = false;
            }
        }

        /// <summary>
        /// Keep the node text and clear it before editing
        /// </summary>
        public override void BeginEdit() {
            // Only a fresh edit saves the text. On a scroll restart the saved value still holds
            // the original text, and the node is already blank.
            if(!_ScrollingWhileEditing && SelectedNode != null) {
                _SelectedNodeLastTextValue = SelectedNode.Text;
                _LastSelectedNode = SelectedNode;
                // Blanking the text makes the editor open on an empty value. EndEdit restores the
                // old text if the edit is cancelled or committed empty.
                SelectedNode.Text = string.Empty;
            }
            // Set before calling the base method, so the control counts as editing even if the
            // base call throws; the exception is only logged.
            _IsOnEdit = true;
            try {
                base.BeginEdit();
            }
            catch(Exception ex) {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Failed to begin edit on base" + ex.ToString());
            }
        }

        protected override void OnNodeEditorValidated(TreeNodeAdvEditEventArgs e) {
            // During a scroll restart the editor value is not validated or applied, because the
            // edit is only being reopened.
            if(!_ScrollingWhileEditing)
                base.OnNodeEditorValidated(e);
        }

        protected override void OnAfterSelect(EventArgs e) {
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// A click anywhere while an editor is open cancels the edit, which restores the saved node
        /// text.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            if(_IsOnEdit)
                EndEdit(true);
        }

        /// <summary>
        /// Restore the node text when the editing is cancelled or left empty
        /// </summary>
        public override void EndEdit(bool cancel) {
            // Makes repeated EndEdit calls harmless. Only the first call after BeginEdit does any
            // work.
            if(!_IsOnEdit)
                return;

            base.EndEdit(cancel);

            // On cancel, the saved text is written back to the node that was being edited. If the
            // edit was cancelled, _LastSelectedNode is assumed to be non-null here.
            if(cancel && !string.IsNullOrEmpty(_SelectedNodeLastTextValue) && !_ScrollingWhileEditing) {
                // Restores the original text to the edited node and clears the saved state, so the
                // empty-text check below finds nothing left to restore.
                _LastSelectedNode.Text = _SelectedNodeLastTextValue;
                _SelectedNodeLastTextValue = string.Empty;
                _LastSelectedNode = null;
            }

            // Handles a committed edit that left the selected node blank. For example, if "Camera
            // 1" is edited to nothing and committed, it becomes "Camera 1" again; a non-empty new
            // text is kept.
            if(SelectedNode != null && string.IsNullOrEmpty(SelectedNode.Text) && !_ScrollingWhileEditing && !string.IsNullOrEmpty(_SelectedNodeLastTextValue)) {
                SelectedNode.Text = _SelectedNodeLastTextValue;
                _SelectedNodeLastTextValue = string.Empty;
                _LastSelectedNode = null;
            }
            _IsOnEdit = false;
        }
        #endregion

        #region UI control
        /// <summary>
        /// Skin changed
        /// </summary>
        private void Instance_SkinChanged(object sender, EventArgs e) {
            InitSkin();
        }

        /// <summary>
        /// Init skin according to current setting
        /// </summary>
        private void InitSkin() {
            // Compares the skin name case-insensitively. Every skin other than "Dark Gray" gets
            // imageList2.
            if (SkinManager.Instance.SelectedSkin.ToUpper() == "Dark Gray".ToUpper())
                m_SelectedImage = imageList3;
            else            // Original
                m_SelectedImage = imageList2;

            m_HeaderTextForeColor = SkinManager.Instance.GetColor("NGTree", "HeaderTextForeColor");
            m_HeaderHighlightBackgroundColor = SkinManager.Instance.GetColor("NGTree", "HeaderHighlightBackgroundColor");

            // Overrides the fixed item height of 20 that Init sets.
            this.ItemHeight = SkinManager.Instance.GetInt("NGTree", "ItemHeight");
            // Both hover gradient colors are read from the NGTree section of the skin.
            m_HoverColorDown = SkinManager.Instance.GetColor("NGTree", "HoverColorUp");
            m_HoverColorUp = SkinManager.Instance.GetColor("NGTree", "HoverColorDown");

            // Only the blend's Colors array is used; its positions are ignored, and the colors
            // form a backward-diagonal gradient.
            ColorBlend cb = SkinManager.Instance.GetColorBlend("NGTree", "InactiveSelectedBackgroundColor");
            this.InactiveSelectedNodeBackground = new BrushInfo(GradientStyle.BackwardDiagonal, cb.Colors);
            cb = SkinManager.Instance.GetColorBlend("NGTree", "ActiveSelectedBackgroundColor");
            this.SelectedNodeBackground = new BrushInfo(GradientStyle.BackwardDiagonal, cb.Colors);

            // Resets child text colors for the new skin, then repaints.
            UpdateColumnsSubItems();
            Invalidate();
        }

        /// <summary>
        /// Text color for hovered, selected and marked rows in the painting methods.
        /// </summary>
        protected Color HoverForeColor {
            get { return m_HoverForeColor; }
            set { m_HoverForeColor = value; }
        }

        /// <summary>
        /// Fit the given text for ellipsis
        /// </summary>
        /// <param name="text"></param>
        /// <param name="width"></param>
        private string AutoEllipse(string text, Font font, int width, Graphics dc) {
            // Text that already fits is returned unchanged. Otherwise a binary search finds the
            // longest prefix that still fits with "..." appended.
            Size size = TextRenderer.MeasureText(dc, text, font);
            if(size.Width <= width)
                return text;

            int s1 = 0, s2 = text.Length;
            string result = "";
            while(s2 > 1) {
                // The step halves, rounded up. For 10 characters the steps are 5, 3, 2 and 1, and
                // s1 grows by each step whose prefix fits.
                s2 -= (s2 / 2);

                int index = s1 + s2;
                int length = text.Length;
                // Skips a step that would go past the end of the text. Substring(length) is empty,
                // so newText is just the prefix plus "...".
                if(index <= length) {
                    string newText = text.Substring(0, index) + EllipsisChars + text.Substring(length);
                    size = TextRenderer.MeasureText(dc, newText, font);
                    if(size.Width <= width) {
                        // For example, with 10 characters where only 6 fit: 5 fits (s1=5), 8 and 7
                        // do not, and 6 fits, so the result is the first 6 characters plus "...".
                        s1 += s2;
                        result = newText;
                    }
                }
            }

            // No prefix fits, which includes a zero or negative width, so only the ellipsis is
            // shown.
            if(s1 == 0)
                return EllipsisChars;

            return result;
        }

        private void NGCustomTreeList_BeforeNodePaint(object sender, TreeNodeAdvPaintEventArgs e) {           
            // Single-column mode: draws the text of ordinary nodes here. Spacer and loading nodes
            // keep the base drawing.
            if(!(e.Node is NGSpaceTreeNode) && !(e.Node is NGLoadingTreeNode) && Columns.Count == 0) {
                NGTreeNode _node = e.Node as NGTreeNode;

                // Centers the text vertically in the row. For example, ItemHeight 20 and a text
                // height of 13 give floor(10 − 6.5) = 3 pixels below TextLocation.
                float yPosition = (float)(Math.Floor(this.ItemHeight / 2.0 - e.Graphics.MeasureString(e.Node.Text, e.Node.Font).Height / 2f));
                if (!e.Node.Enabled) {
                    // Disabled nodes are grey even when hovered or selected, because this branch
                    // is checked first.
                    e.Graphics.DrawString(e.Node.Text, e.Node.Font, new SolidBrush(SystemColors.GrayText), new PointF(e.TextLocation.X, e.TextLocation.Y + yPosition));
                }
                else if (e.Node == hover || e.Node.IsSelected || (_node != null && _node.Marked))
                    e.Graphics.DrawString(e.Node.Text, e.Node.Font, new SolidBrush(HoverForeColor), new PointF(e.TextLocation.X, e.TextLocation.Y + yPosition));
                else
                    e.Graphics.DrawString(e.Node.Text, e.Node.Font, new SolidBrush(e.Node.TextColor), new PointF(e.TextLocation.X, e.TextLocation.Y + yPosition));

                // Stops the base class from drawing the text again on top.
                e.HandledText = true;
            }

            //----------------------------------------For multicolumn Tree
            if(this.Columns.Count > 0)
            {
                // Multi-column mode: column 0 text for every node except loading and not-available
                // nodes. DrawNodeSubItems draws those two kinds across the row.
                if (!(e.Node is NGLoadingTreeNode) && !(e.Node is NGDataNATreeNode))
                {
                    NGTreeNode _node = e.Node as NGTreeNode;

                    bool isMarked = false;
                    if (_node != null)
                    {
                        // Despite its name, isMarked is true only for the selected node here; the
                        // Marked flag is not consulted in this branch.
                        isMarked = _node == SelectedNode;
                    }

                    float yPosition = (float)(Math.Floor(this.ItemHeight / 2.0 - e.Graphics.MeasureString(e.Node.Text, e.Node.Font).Height / 2f));
                    int _tWidth = (int)(e.Graphics.MeasureString(e.Node.Text, e.Node.Font)).Width;


                    int _final = _tWidth + e.TextLocation.X;
                    // Text running past column 0's right edge is shortened to the width left after
                    // the text offset. The ellipsized string is drawn in the same color rule as
                    // the unshortened one.
                    if (_final > Columns[0].Bounds.Right)
                    {
                        string node_less_text_width = AutoEllipse(e.Node.Text, e.Node.Font, Columns[0].Width - e.TextLocation.X, e.Graphics);
                        e.Graphics.DrawString(node_less_text_width, e.Node.Font, new SolidBrush(e.Node == hover || isMarked ? HoverForeColor : ForeColor), new PointF(e.TextLocation.X, e.TextLocation.Y + yPosition));
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Node.Text, e.Node.Font, new SolidBrush(e.Node == hover || isMarked ? HoverForeColor : ForeColor), new PointF(e.TextLocation.X, e.TextLocation.Y + yPosition));
                    }
                    e.HandledText = true;
                }
                // Set for every node in multi-column mode, so the base never draws text for
                // loading or not-available nodes either.
                e.HandledText = true;
            }
            
            // Draws the expand/collapse glyph only for nodes with children. The indices into
            // m_SelectedImage follow the same rules as DrawPlusMinus.
            if (this.ShowRootLines && this.ShowPlusMinus)
            {
                    if (e.Node.Nodes.Count > 0)
                    {
                        // Cursor position in client coordinates, used to pick the hover variant of
                        // the glyph.
                        Point pt = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                        if (e.Node.Expanded)
                        {
                            // A per-node index of −1 means "use the default"; CustomTree_MouseMove
                            // sets and clears these overrides.
                            int index = e.Node.ExpandImageIndex == -1 ? DefaultExpandImageIndex : e.Node.ExpandImageIndex;
                            if (e.Node.PlusMinus.Bounds.Contains(pt))
                            {
                                index = 3;
                            }
                            e.Graphics.DrawImage(m_SelectedImage.Images[index], e.Node.PlusMinus.Bounds.Location);
                        }
                        else
                        {
                            int index = e.Node.CollapseImageIndex == -1 ? DefaultCollapseImageIndex : e.Node.CollapseImageIndex;
                            if (e.Node.PlusMinus.Bounds.Contains(pt))
                            {
                                index = 1;
                            }
                            e.Graphics.DrawImage(m_SelectedImage.Images[index], e.Node.PlusMinus.Bounds.Location);
                        }
                    }
                // Set even for childless nodes, so the base never draws its own plus/minus glyph
                // while root lines and plus/minus are on.
                e.HandledPlusMinus = true;
            }
        }

        /// <summary>
        /// Hide inactive control back ground
        /// </summary>
        protected override void DrawNodeBackground(Graphics g, TreeNodeAdv node, int offsetY, TreeNodeAdv mouseDownNode, Rectangle clip, bool active, bool selected, bool hotTrack) {
            // Disabled nodes get no background at all, so they show no selection or hot-track
            // fill.
            if (node.Enabled)
                base.DrawNodeBackground(g, node, offsetY, mouseDownNode, clip, active, selected, hotTrack);
        }

        /// <summary>
        /// Drag is not working when header is pressed.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e) {
            // Suppresses item drag while a header button is held, so a header drag does not start
            // dragging a node.
            if (!m_HeaderMouseDown)
                base.OnItemDrag(e);
        }

        /// <summary>
        /// Set by WndProc on any header press. It is cleared by mouse up, a non-client mouse leave
        /// and a non-client button up.
        /// </summary>
        private bool m_HeaderMouseDown = false;
        private void NGCustomTreeList_MouseUp(object sender, MouseEventArgs e) {
            m_HeaderMouseDown = false;
        }

        private void NGCustomTreeList_ColumnDoubleClick(object sender, TreeViewColumnSelectedChangedEventArgs e) {
        }


        /// <summary>
        /// disable horizontal scroll
        /// </summary> 
        public bool FitToWidth {
            get {
                return m_DisableHorizontalScroll;
            }
            set {
                m_DisableHorizontalScroll = value;
            }
        }

        /// <summary>
        /// Initalize according to current setting
        /// </summary>
        protected void Init() {
            // Fixed defaults. The two selection brushes set here are replaced by InitSkin's skin
            // brushes at the end of this method.
            this.ItemHeight = 20;
            this.HeaderHeight = 25;
            this.AutoAdjustMultiLineHeight = true;

            this.Font = new Font(ReviewHelper.Instance.NGFontName, 8.75f);

            this.FullRowSelect = true;
            
            this.GutterSpace = 3;
            this.HotTracking = false;
            this.InactiveSelectedNodeBackground = new BrushInfo(GradientStyle.BackwardDiagonal,
                new Color[] { System.Drawing.Color.FromArgb(0, 255, 0), System.Drawing.Color.FromArgb(0, 255, 0) });
            this.Office2007ScrollBars = false;
            this.SelectedNodeBackground = new BrushInfo(GradientStyle.BackwardDiagonal,
                new Color[] { System.Drawing.Color.FromArgb(255, 0, 0), System.Drawing.Color.FromArgb(255, 0, 0) });
            this.SelectedNodeForeColor = System.Drawing.Color.Black;
            this.ShowLines = false;
            this.TransparentControls = true;
            this.ControlAdded += new ControlEventHandler(NGCustomTreeList_ControlAdded);
            // Default glyph indices into m_SelectedImage for expanded and collapsed nodes; 3 and 1
            // are their hover variants.
            this.DefaultExpandImageIndex = 2;
            this.DefaultCollapseImageIndex = 0;
            InitSkin();
        }

        private void NGCustomTreeList_ControlAdded(object sender, ControlEventArgs e) {
        }

        private void CustomTree_LostFocus(object sender, EventArgs e) {
            // Repaints so the selection frame switches between its focused and unfocused styles;
            // DrawNodeSubItems checks Focused.
            Invalidate();
        }

        private void CustomTree_Leave(object sender, EventArgs e) {
            Invalidate();
        }


        #endregion

        #region Custom Comparer
        /// <summary>
        /// Set Comparer for tree list false.It can be used to sort the data manually and also if the data is bound.
        /// </summary>
        public NGCustomTreeLostComparer CustomComparer {
            // Setter only. The new comparer goes into the root Nodes collection at once. Child
            // collections receive it only when a column click sorts SiteTreeNode children.
            set {
                m_Comparer = value;
                SetComparer();
            }
        }

        /// <summary>
        /// Set comparer
        /// </summary>
        private void SetComparer() {
            // Writes m_Comparer into TreeNodeAdvCollection's non-public instance field named
            // Comparer by reflection. This relies on that field existing in the library.
            Type type = typeof(TreeNodeAdvCollection);
            FieldInfo fi1 = type.GetField("Comparer", BindingFlags.Instance | BindingFlags.NonPublic);
            fi1.SetValue(Nodes, m_Comparer);
        }

        /// <summary>
        /// Same as the parameterless overload, but for any node collection, for example a root
        /// node's children.
        /// </summary>
        private void SetComparer(object items) {
            Type type = typeof(TreeNodeAdvCollection);
            FieldInfo fi1 = type.GetField("Comparer", BindingFlags.Instance | BindingFlags.NonPublic);
            fi1.SetValue(items, m_Comparer);
        }
        #endregion

        #region Sorting Column

        /// <summary>
        /// Dispatch column click
        /// </summary>
        /// <param name="none"></param>
        /// <param name="args"></param>
        private void FireOnBeforeColumnSort(object none, TreeViewColumnSelectedChangedEventArgs args) {
            // Copies nothing and adds no arguments; subscribers receive the column-click sender
            // and arguments unchanged.
            if(BeforeColumnSort != null)
                BeforeColumnSort(none, args);
        }

        /// <summary>
        /// When user clicks column header, sort the nodes
        /// </summary>
        private void CustomTree_ColumnClick(object sender, TreeViewColumnSelectedChangedEventArgs e) {
            // Runs for every ColumnClick, whether from a header button-up in WndProc or from
            // SetColumnSort. A null column, as after a press outside every column, sorts nothing.
            if (this.SortEnabled)
            {
                if (e.Column != null)
                {
                    FireOnBeforeColumnSort(sender, e);
                    // A column with its own comparer sorts the root nodes with it first, in the
                    // current direction when it implements ICustomTreeComparer.
                    if (e.Column.Comparer != null)
                    {
                        ICustomTreeComparer comparer = e.Column.Comparer as ICustomTreeComparer;
                        if (comparer != null)
                            comparer.Ascending = m_AscendingSort;
                        Nodes.Sort(e.Column.Comparer);
                    }

                    if (m_AscendingSort)
                    {
                        // When the roots are SiteTreeNodes, the roots keep their order and each
                        // one's children are sorted with m_Comparer installed. Otherwise the roots
                        // themselves are sorted with m_Comparer.
                        if (Nodes.Count > 0 && Nodes[0] is SiteTreeNode)
                        {
                            foreach (TreeNodeAdv node in Nodes)
                            {
                                SetComparer(node.Nodes);
                                node.Nodes.Sort(SortOrder.Ascending);
                            }
                        }
                        else
                        {
                            Nodes.Sort(SortOrder.Ascending);
                        }
                        // Records the direction on the column whose arrow DrawHeader draws.
                        AutoSortFirstTimeColumn.SortOrder = SortOrder.Ascending;
                    }
                    else
                    {
                        if (Nodes.Count > 0 && Nodes[0] is SiteTreeNode)
                        {
                            foreach (TreeNodeAdv node in Nodes)
                            {
                                SetComparer(node.Nodes);
                                node.Nodes.Sort(SortOrder.Descending);
                            }
                        }
                        else
                        {
                            Nodes.Sort(SortOrder.Descending);
                        }
                        AutoSortFirstTimeColumn.SortOrder = SortOrder.Descending;
                    }
                    // Inverts the direction, so repeated SetColumnSort calls alternate between
                    // ascending and descending. Header clicks set it from the column's SortOrder
                    // before each click anyway.
                    m_AscendingSort = !m_AscendingSort;
                }
            }
        }
        /// <summary>
        /// Sorts with the opposite of m_AscendingSort. Because a column click inverts the flag
        /// after sorting, this reapplies the direction that click used. Errors are logged, and
        /// layout is always resumed.
        /// </summary>
        protected void Sort() {
            try {
                SuspendLayout();
                BeginEdit();
                if(Columns.Count != 0) {
                    if(m_AscendingSort)
                        Nodes.Sort(SortOrder.Descending);
                    else
                        Nodes.Sort(SortOrder.Ascending);
                }
            }
            catch(Exception ex) {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            finally {
                ResumeLayout();
                EndEdit();
            }
        }

        /// <summary>
        /// Without columns this is a plain sort. With columns it sorts by column 0 and sets
        /// m_AscendingSort to the order applied, unlike a column click, which leaves the opposite
        /// value.
        /// </summary>
        public void Sort(SortOrder order) {
            if(Columns.Count == 0) {
                Nodes.Sort(order);
                return;
            }
            m_Comparer.ColumnNumber = 0;
            m_AscendingSort = false;
            if(order == SortOrder.Ascending)
                m_AscendingSort = true;
            Nodes.Sort(order);
        }
        #endregion

        #region Mouse moving manipulation
        /// <summary>
        /// When leaving the tree control, reset the color that on hover status
        /// </summary>
        private void CustomTree_MouseLeave(object sender, EventArgs e) {
            // Clears hover when the pointer leaves, so no row keeps the hover band or hover text
            // color.
            hover = null;
            Invalidate();
        }

        /// <summary>
        /// Takes up to diff pixels of width from the columns starting at columnNumber, moving right
        /// and never going below the minimum. It returns how much it took, or 0 if it ran past the
        /// last column.
        /// </summary>
        private int ResizeOthers(int columnNumber, int diff) {
            if(Columns.Count <= columnNumber)
                return 0;

            // A column already at the minimum has nothing to give, so the request passes unchanged
            // to the next one.
            if(Columns[columnNumber].Width == m_MinColumnSize)
                return ResizeOthers(columnNumber + 1, diff);

            // For example, with a minimum of 40, widths 60 and 100, and diff 50: the first column
            // gives 20 and drops to 40, and the second gives the remaining 30 and drops to 70. The
            // total returned is 50.
            if(Columns[columnNumber].Width - diff < m_MinColumnSize) {
                int diffhere = Columns[columnNumber].Width - m_MinColumnSize;
                int subdiff = ResizeOthers(columnNumber + 1, diff - diffhere);
                int totaldiff = diffhere + subdiff;
                Columns[columnNumber].Width -= diffhere;
                return totaldiff;
            }
            else {
                Columns[columnNumber].Width -= diff;
                return diff;
            }
        }

        /// <summary>
        /// Called to size a column
        /// </summary>
        /// <param name="column"></param>
        /// <param name="width"></param>
        private void ResizeColumn(TreeColumnAdv column, int width) {
            // Widths below the minimum are raised to it; diff is the requested change, which is
            // negative when shrinking.
            width = width > m_MinColumnSize ? width : m_MinColumnSize;
            int diff = width - column.Width;
            // FitToWidth growing: if the last column's right edge would pass the client width, the
            // column grows only by what its right neighbours give up.
            if(m_DisableHorizontalScroll && width > column.Width) {
                int totalwidth = Columns[Columns.Count - 1].Bounds.Right + diff;
                if(totalwidth > ClientSize.Width) {
                    int ok = ResizeOthers(Columns.IndexOf(column) + 1, diff);
                    if(ok != 0)
                        column.Width += ok;
                    else if(Columns.IndexOf(column) + 1 == Columns.Count) {
                        int columnFinalRight = column.Bounds.Right + diff;
                        int maxVisibleColumnRight = ClientSize.Width;
                        int finalRight = Math.Min(columnFinalRight, maxVisibleColumnRight);
                        int finalWidth = finalRight - column.Bounds.Left - column.Width;
                        column.Width += finalWidth;
                    }
                }
                else
                    column.Width = width;
            }
            else {
                column.Width = width;
                // Shrinking the second-to-last column, when there is no horizontal scrollbar and
                // FitToWidth is off, widens the last column by the same amount, capped so it ends
                // at the client edge.
                if(diff < 0) {
                    int headerNumber = Columns.IndexOf(column);
                    if(headerNumber + 2 == Columns.Count && !HScroll && !m_DisableHorizontalScroll) {
                        int diff2 = Columns[headerNumber + 1].Width + (-1 * diff);
                        if(diff2 + Columns[headerNumber + 1].Bounds.Left > ClientSize.Width)

                            Columns[headerNumber + 1].Width = ClientSize.Width - Columns[headerNumber + 1].Bounds.Left;
                        else
                            Columns[headerNumber + 1].Width += (-1 * diff);
                    }
                }
            }
        }

        /// <summary>
        /// Change hover status when mouse moving over a node
        /// </summary>
        private void CustomTree_MouseMove(object sender, MouseEventArgs e) {
            // Client-area moves during a header resize drag still resize: the new width is the
            // pointer X minus the column's left edge.
            if(m_ResizingColumn != null) {
                Cursor = Cursors.VSplit;
                ResizeColumn(m_ResizingColumn, e.X - m_ResizingColumn.Bounds.X);
            }
            else {
                Cursor = Cursors.Default;
            }

            // Any client-area move clears the pressed-header highlight and repaints.
            if(m_Selected != null) {
                m_Selected = null;
                InvalidateWindow();
            }

            TreeNodeAdv node = null;
            // Hover is tracked only while no button is pressed. Moves during a drag return here
            // without changing hover.
            if(e.Button == MouseButtons.None) {
                // With columns, only points left of the last column's right edge and below the top
                // count as over a row.
                if(this.Columns.Count == 0 || (e.X <= this.Columns[this.Columns.Count - 1].Bounds.Right && e.Y > 0))                {
                    TreeNodeAdv node2 = PointToNode(new Point(e.X, e.Y));
                    node = node2;
                    if(node2 != null) {
                        // Sets a per-node glyph override so the hover variant (3 expanded, 1
                        // collapsed) is drawn. Leaving the glyph resets both overrides to −1, the
                        // defaults.
                        if(node2.PlusMinus.Bounds.Contains(new Point(e.X, e.Y))) {
                            if(node2.Expanded)
                                node2.ExpandImageIndex = 3;
                            else
                                node2.CollapseImageIndex = 1;
                        }
                        else if(node2.ExpandImageIndex != -1) {
                            node2.ExpandImageIndex = -1;
                            node2.CollapseImageIndex = -1;
                        }

                    }
                }
                else
                    node = null;
            }
            else
                return;

            // The same row as before means no repaint.
            if(node == hover)
                return;

            DateTime now = DateTime.Now;
            // Accepts at most one hover change every 25 ms. Moves inside that window are dropped,
            // so hover catches up only on a later move.
            if(m_lastInvalidate == default(DateTime) || (now - m_lastInvalidate).TotalMilliseconds > 25)
                m_lastInvalidate = now;
            else
                return;

            // The old row is inflated by one pixel vertically so the hover frame drawn on its edge
            // is erased too.
            Rectangle rect = Rectangle.Empty;
            if(hover != null) {
                PaintNonHover(hover);
                rect = hover.Bounds;
                rect.Inflate(0, 1);
            }

            hover = node;
            if(hover == null)
                return;

            PaintHover(node);

            Rectangle r2 = hover.Bounds;
            r2.Inflate(0, 1);
            // Old and new rows are repainted together through one region.
            if(rect != System.Drawing.Rectangle.Empty) {
                Region region = new Region(r2);
                region.Union(rect);
                Invalidate(region);
                return;
            }
            Invalidate(r2);
        }

        /// <summary>
        /// Covers root nodes only. PaintHover and PaintNonHover both set every child's text color
        /// to ForeColor, so each branch has the same effect.
        /// </summary>
        protected void UpdateColumnsSubItems() {
            foreach(TreeNodeAdv node in Nodes) {
                if(node == hover) {
                    PaintHover(node);
                    continue;
                }

                PaintNonHover(node);
            }
        }

        protected void PaintHover(TreeNodeAdv node) {
            if(node != null) {
                foreach(TreeNodeAdv item in node.Nodes) {
                    if(item.TextColor != ForeColor) {
                        item.TextColor = ForeColor;
                    }
                }
            }
        }

        protected void PaintNonHover(TreeNodeAdv node) {
            if(node != null) {
                foreach(TreeNodeAdv item in node.Nodes) {
                    if(item.TextColor != ForeColor) {
                        item.TextColor = ForeColor;
                    }
                }
            }
        }

        /// <summary>
        /// Update a node for hover status
        /// </summary>
        protected void UpdateSubItemsColor(TreeNodeAdv node) {
            // Gives every sub-item of the node the hover color if it is the hovered node, and
            // ForeColor otherwise.
            foreach(TreeNodeAdvSubItem item in node.SubItems) {
                if(node == hover)
                    item.TextColor = m_HoverForeColor;
                else
                    item.TextColor = ForeColor;
            }
        }
        #endregion

        #region use this to get rid of the hierarcy issue
        protected override void DrawNodeInternal(Graphics g, TreeNodeAdv node, TreeNodeAdv mouseDownNode, Rectangle clip, bool active, bool selected, bool hotTrack, bool mouseDown, Point mousePos, int nNodeLeft, int nNodeRight) {
            // Attaches a node that has no tree yet before the base draws it, since drawing goes
            // through node.TreeView, as in DrawNormalNodeInMultiColumnTree and DrawPlusMinus.
            if (node.TreeView == null)
                node.TreeView = this;

            // In multi-column mode the base drawing is skipped for SiteTreeNode rows;
            // DrawNodeSubItems has its own branch that draws such nodes.
            if (Columns.Count > 0 && node is SiteTreeNode)
                return;

            base.DrawNodeInternal(g, node, mouseDownNode, clip, active, selected, hotTrack, mouseDown, mousePos, nNodeLeft, nNodeRight);

        }
        #endregion

        #region Fix Selected node border
        /// <summary>
        /// The hover band is painted before the base drawing so rows draw over it. Selection frames
        /// are painted after it so they stay on top. Any exception is logged so painting does not
        /// throw.
        /// </summary>
        protected override void Draw(PaintEventArgs e) {
            try {
                Rectangle outerRectInColumn = Rectangle.Empty;
                Rectangle innerRectInColumn = Rectangle.Empty;
                // Draw hover around node
                if(hover != null && hover.Enabled && !(hover is NGSpaceTreeNode)) {
                    // With columns the band ends two pixels before the last column's right edge.
                    // Without columns it is inset two pixels from each side of the client area.
                    if(this.Columns.Count > 0) {
                        outerRectInColumn = new Rectangle(0, hover.Bounds.Y, this.Columns[this.Columns.Count - 1].Bounds.Right - 2, this.ItemHeight);
                    }
                    else {
                        outerRectInColumn = new Rectangle(2, hover.Bounds.Y, this.ClientRectangle.Width - 4, ItemHeight);
                    }
                    innerRectInColumn = new Rectangle(outerRectInColumn.X + 1, outerRectInColumn.Y + 1, outerRectInColumn.Width - 2, outerRectInColumn.Height - 2);
                    // The gradient is sized to the inner rectangle but fills the outer one, and
                    // the outline is drawn on the outer edge.
                    var hoverBrush = new LinearGradientBrush(innerRectInColumn, m_HoverColorUp, m_HoverColorDown, LinearGradientMode.Vertical);
                    e.Graphics.FillRectangle(hoverBrush, outerRectInColumn);
                    e.Graphics.DrawRectangle(new Pen(Color.FromArgb(118, 214, 251)), outerRectInColumn);
                }

                base.Draw(e);

                // Fix node highlight issue when selected
                foreach(TreeNodeAdv node in this.SelectedNodes) {
                    // Frames every visible, enabled selected node across the same width as the
                    // hover band.
                    if(node.IsVisible && node.Enabled) {
                        if(this.Columns.Count > 0) {
                            outerRectInColumn = new Rectangle(0, node.Bounds.Y, this.Columns[this.Columns.Count - 1].Bounds.Right - 2, node.Bounds.Height);
                        }
                        else {
                            outerRectInColumn = new Rectangle(0, node.Bounds.Y, this.ClientRectangle.Width - 2, node.Bounds.Height);
                        }
                        innerRectInColumn = new Rectangle(outerRectInColumn.X + 1, outerRectInColumn.Y + 1, outerRectInColumn.Width - 2, outerRectInColumn.Height - 2);
                        e.Graphics.DrawRectangle(new Pen(Color.FromArgb(118, 158, 206)), outerRectInColumn);
                    }
                }
            }
            catch(Exception ex) {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
        }
        #endregion

        #region Multicolumn draw functions for hover, resizing, sorting asynchronously

        public Region ExcludedDrawingRegion1 {
            get {
                // Reads the base class's non-public ExcludedDrawingRegion property by reflection.
                // The result is null if the value is not a Region.
                return typeof(MultiColumnTreeView).GetProperty("ExcludedDrawingRegion", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this, null) as Region;

            }
        }

        /// <summary>
        /// Set true in the constructor. When false, column clicks sort nothing.
        /// </summary>
        public bool SortEnabled { get; set; }

        private TreeColumnAdv GetSelectedColumn() {
            m_Selected = typeof(MultiColumnTreeView).GetField("m_pressedColumn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this) as TreeColumnAdv;
            return m_Selected;

        }

        /// <summary>
        /// Header points lie above the client area and have a negative client Y. The absolute value
        /// turns them positive so they can fall inside the column bounds.
        /// </summary>
        private TreeColumnAdv GetColumnByScreenPoint(Point pt) {
            Point clientPt = PointToClient(pt);
            pt = new System.Drawing.Point(clientPt.X, Math.Abs(PointToClient(pt).Y));

            foreach(TreeColumnAdv column in Columns) {
                if(column.Bounds.Contains(pt))
                    return column;
            }

            return null;
        }

        /// <summary>
        /// The cast to short keeps the sign, so a coordinate stored as 0xFFFF comes out as −1
        /// rather than 65535.
        /// </summary>
        private short LOWORD(int n) {
            return (short)(n & 0xffff);
        }

        private short HIWORD(int n) {
            return (short)(n >> 16 & 0xffff);
        }

        /// <summary>
        /// Any client mouse up ends a header press or resize and restores the cursor.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            m_HeaderMouseDown = false;
            m_ResizingColumn = null;
            Cursor = Cursors.Default;
            base.OnMouseUp(e);
        }

        protected override void WndProc(ref Message m) {
            // A move beyond the control's width or height, which arrives while capture is held, is
            // turned into a mouse-leave and capture is released, so hover and drag state end.
            if(m.Msg == Win32Messages.WM_MOUSEMOVE) {
                if(LOWORD((int)m.LParam) > this.Width || HIWORD((int)m.LParam) > this.Height) {
                    m.Msg = Win32Messages.WM_MOUSELEAVE;
                    m.LParam = m.WParam = IntPtr.Zero;
                    Capture = false;
                }
            }

            // Cleared by branches that handle a message fully; the base sees the message only
            // while it stays true.
            bool passToBase = true;
            if(m.Msg == WM_NCMOUSELEAVE)// Verify clearance of event id 674 on MouseLeave event which is undefined in Managed Spy.
            {
                // Also ends any header press or resize when the pointer leaves the non-client
                // area.
                m_HeaderMouseDown = false;
                Cursor = Cursors.Default;
                m_ResizingColumn = null;
            }

            // Capture changes are not passed on, so the base does not react to the capture taken
            // and released here for resizing.
            if(m.Msg == Win32Messages.WM_CAPTURECHANGED)
                passToBase = false;

            if(m.Msg == Win32Messages.WM_NCLBUTTONDOWN) {
                Point pt = new System.Drawing.Point((int)LOWORD((int)m.LParam), (int)HIWORD((int)m.LParam));
                // A client Y of 0 or less means the press is in the header above the client area.
                if(PointToClient(pt).Y <= 0)
                {
                    TreeColumnAdv column = ResizeColumn(PointToClient(pt));
                    NGCustomTreeColumn treeColumn = column as NGCustomTreeColumn;
                    // A press within 4 px left of a resizable column's right edge starts a resize.
                    // Columns marked IsFixed cannot be resized.
                    if(column != null && (treeColumn == null || !treeColumn.IsFixed))
                    {
                        Cursor = Cursors.VSplit;
                        m_ResizingColumn = column;
                        passToBase = false;
                        Capture = true;
                        m_HeaderMouseDown = true;
                        // Returns at once, so the press is not treated as a sort click by the
                        // branch below or by the base.
                        return;
                    }
                }
            }

            if(m.Msg == Win32Messages.WM_NCMBUTTONDOWN || m.Msg == Win32Messages.WM_NCLBUTTONDOWN || m.Msg == Win32Messages.WM_NCRBUTTONDOWN) {
                Point pt = new System.Drawing.Point((int)LOWORD((int)m.LParam), (int)HIWORD((int)m.LParam));

                // A header press that is not a resize records the pressed column for highlighting
                // and sorting. m_Comparer's ColumnNumber becomes that column's index, or stays
                // unchanged if no column is under the point.
                if(PointToClient(pt).Y <= 0) {
                    m_HeaderMouseDown = true;
                    passToBase = false;
                    m_Selected = GetColumnByScreenPoint(pt);
                    int i = 0;
                    foreach(TreeColumnAdv column in Columns) {
                        if(column == m_Selected) {
                            m_Comparer.ColumnNumber = i;
                            break;
                        }
                        i++;
                    }

                    InvalidateWindow();
                }
            }
            else if(m.Msg == Win32Messages.WM_NCMBUTTONUP
                 || m.Msg == Win32Messages.WM_NCLBUTTONUP
                 || m.Msg == Win32Messages.WM_NCRBUTTONUP) {
                // Any header button-up ends press and resize state, even when the press started a
                // resize.
                m_HeaderMouseDown = false;
                m_ResizingColumn = null;
                Capture = false;

                if(m_Selected != null) {
                    // Cycles the column's order: None or Descending becomes Ascending, and
                    // Ascending becomes Descending. m_AscendingSort is set to match before the
                    // click is raised.
                    if(m_Selected.SortOrder == SortOrder.None || m_Selected.SortOrder == SortOrder.Descending) {
                        m_AscendingSort = true;
                        m_Selected.SortOrder = SortOrder.Ascending;
                    }
                    else {
                        m_AscendingSort = false;
                        m_Selected.SortOrder = SortOrder.Descending;
                    }
                    m_LastColumnSort = m_Selected;
                }
                // Raises ColumnClick, which runs CustomTree_ColumnClick. That sorts in the chosen
                // direction, then inverts m_AscendingSort. A null column is passed through when
                // the press was on no column.
                OnColumnClick(m_Selected);
                m_Selected = null;
                InvalidateWindow();
                Cursor = Cursors.Default;
            }
            else if(m.Msg == Win32Messages.WM_NCMBUTTONDBLCLK
                 || m.Msg == Win32Messages.WM_NCLBUTTONDBLCLK
                 || m.Msg == Win32Messages.WM_NCRBUTTONDBLCLK) {
                // A header double click auto-sizes the column whose right edge is under the
                // pointer.
                Point pt = new System.Drawing.Point((int)LOWORD((int)m.LParam), (int)HIWORD((int)m.LParam));
                pt = PointToClient(pt);
                HandleHeaderDoubleClick(pt);
                m_ResizingColumn = null;
            }else if (m.Msg == Win32Messages.WM_NCMOUSEMOVE) {
                Point pt = new System.Drawing.Point((int)LOWORD((int)m.LParam), (int)HIWORD((int)m.LParam));
                pt = PointToClient(pt);
                // A resize drag that moves over the non-client area keeps resizing to the pointer
                // X.
                if(m_ResizingColumn != null) {
                    Cursor = Cursors.VSplit;
                    ResizeColumn(m_ResizingColumn, pt.X - m_ResizingColumn.Bounds.X);
                } else if(Columns.Count > 0) {
                    TreeColumnAdv column = ResizeColumn(pt);
                    NGCustomTreeColumn treeColumn = column as NGCustomTreeColumn;
                    // Shows the split cursor over a resizable edge. A fixed column's edge and the
                    // rest of the header get the default cursor and a repaint.
                    if(column != null && !m_HeaderMouseDown) {
                        if(treeColumn != null && treeColumn.IsFixed)
                        {
                            Cursor = Cursors.Default;
                            InvalidateWindow();
                        }
                        else
                        {
                            Cursor = Cursors.VSplit;
                        }
                    } else {
                        Cursor = Cursors.Default;
                        InvalidateWindow();
                    }
                } else {
                    passToBase = true;
                }
            }
            else if(m.Msg == Win32Messages.WM_LBUTTONDBLCLK)
            {
                // Client-area coordinates come straight from LParam. The message still goes to the
                // base afterwards.
                Point pt = new System.Drawing.Point((int)LOWORD((int)m.LParam), (int)HIWORD((int)m.LParam));
                TreeNodeAdv node = GetNodeAtPoint(pt.X, pt.Y);

                if (node != null && node.Enabled)
                {
                    if (TreeNodeDoubleClicked != null)
                    {
                        TreeNodeDoubleClicked(node);
                    }
                }

            }

            // LParam is narrowed with an unchecked cast from its 64-bit value, so a wide pointer
            // cannot overflow the conversion before the words are split.
            Point pt1 = new System.Drawing.Point((int)LOWORD(unchecked((int)m.LParam.ToInt64())), (int)HIWORD(unchecked((int)m.LParam.ToInt64())));
            pt1 = PointToClient(pt1);
            if(passToBase) {
                // Non-client moves left of the client width's edge stop here; only moves further
                // right reach the base.
                if(m.Msg == Win32Messages.WM_NCMOUSEMOVE) {
                    if(pt1.X <= this.ClientRectangle.Width) {
                        return;
                    }
                }
                // An ArgumentException from the base handler is logged instead of leaving WndProc.
                try {
                    base.WndProc(ref m);
                } catch(ArgumentException ex) {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Sorts by the given column through the ColumnClick path. The direction is the current
        /// m_AscendingSort, not the column's SortOrder, so repeated calls alternate.
        /// </summary>
        public void SetColumnSort(TreeColumnAdv column) {
            OnColumnClick(column);
        }

        /// <summary>
        /// The index counts every column, fixed ones included, so it matches Columns positions. A
        /// column is auto-sized only if a node is found at the point 5 px to the left.
        /// </summary>
        private void HandleHeaderDoubleClick(Point pt) {
            int column = 0;
            foreach(TreeColumnAdv col in Columns) {
                NGCustomTreeColumn treeColumn = col as NGCustomTreeColumn;
                if((treeColumn == null || !treeColumn.IsFixed) && pt.X < col.Bounds.Right)
                    if(pt.X > col.Bounds.Right - 4) {
                        TreeNodeAdv node = PointToNode(new Point(pt.X - 5, pt.Y));
                        if(node != null)
                            AutoSizeColumn(column, node);
                    }
                column++;
            }
        }

        /// <summary>
        /// Returns the first column whose right edge is 1 to 3 px right of pt.X. For example, with
        /// Right 200, X values 197 to 199 match and 196 or 200 do not.
        /// </summary>
        private TreeColumnAdv ResizeColumn(Point pt) {
            foreach(TreeColumnAdv col in Columns) {
                if(pt.X < col.Bounds.Right && pt.X > col.Bounds.Right - 4)
                    return col;
            }

            return null;
        }

        public int MinimumColumnWidth {
            get {
                return m_MinColumnSize;
            }
            set {
                m_MinColumnSize = value;
            }
        }

        /// <summary>
        /// Starts from the node at the client origin, so an empty tree resizes nothing. Columns
        /// marked IsFixed keep their width.
        /// </summary>
        public void PerformAutoSize() {
            int column = 0;
            TreeNodeAdv node = PointToNode(new Point(0, 0));
            foreach(TreeColumnAdv col in Columns) {
                NGCustomTreeColumn treeColumn = col as NGCustomTreeColumn;
                if((treeColumn == null || !treeColumn.IsFixed) && node != null)
                    AutoSizeColumn(column, node);
                column++;
            }
        }

        /// <summary>
        /// Measures at most ClientHeight / ItemHeight + 1 visible rows from the given node. For
        /// example, 200 / 20 gives up to 11 rows, and the scan stops early at the last visible
        /// node.
        /// </summary>
        private void AutoSizeColumn(int column, TreeNodeAdv node) {
            int width = m_MinColumnSize;
            int maxRows = ClientHeight / ItemHeight;
            if(column == 0) {
                for(int i = 0; i <= maxRows; i++) {
                    // Column 0 width is the farthest text right edge, with the scroll position
                    // added back, so it is independent of horizontal scroll.
                    width = Math.Abs(HScrollPos + node.TextBounds.Right) <= width ? width : Math.Abs(HScrollPos + node.TextBounds.Right);
                    node = node.NextVisibleNode;
                    if(node == null)
                        break;
                }
                SizeF strWidth = CreateGraphics().MeasureString(Columns[0].Text, Columns[0].Font);
                // The header text also needs room for the gutter, plus 10 px when root lines are
                // shown, matching DrawHeader's text offset.
                int mydelta = (int)strWidth.Width + GutterSpace;
                if(ShowRootLines) {
                    mydelta += 10;
                }
                width = mydelta > width ? mydelta : width;
            }
            else {
                int mydelta = 3;
                Graphics g = CreateGraphics();
                for(int i = 0; i <= maxRows; i++) {
                    // Rows with no sub-item for this column are skipped but still count toward the
                    // row limit.
                    if(node.SubItems.Count > column) {
                        mydelta += node.LeftImage != null ? node.LeftImagePadding + node.LeftImage.Width : 0;
                        SizeF strWidth = g.MeasureString(node.SubItems[column].Text, node.Font);
                        int w = (int)strWidth.Width;
                        width = w > width ? w : width;
                    }
                    node = node.NextVisibleNode;
                    if(node == null)
                        break;
                }
                int delt = (int)CreateGraphics().MeasureString(Columns[column].Text, Columns[column].Font).Width + GutterSpace;
                width = delt > width ? delt : width;
            }
            // Adds 10 px of padding and goes through ResizeColumn, so the minimum width and the
            // FitToWidth rules still apply.
            ResizeColumn(Columns[column], width + 10);
        }

        protected override int DrawHeader(Graphics g, Rectangle bounds, int bordersOffset) {
            // Returns 0 in every case; the header area is painted here instead of by the base.
            if(!ShowColumnsHeader)
                return 0;

            m_Rect = bounds;
            int mode = 0;
            int hScrollPos = HScrollPos;
            // The running left edge starts at minus the scroll position and grows by each visible
            // column's width, so the header scrolls with the rows.
            mode -= hScrollPos;
            g.FillRectangle(new SolidBrush(BackColor), new Rectangle(bounds.X, bounds.Y, bounds.Width, Convert.ToInt32(HeaderHeight + 2)));
            int offsetY = GutterSpace;

            if(ShowRootLines) {
                offsetY += 10;
            }
            int column = 0;

            foreach(TreeColumnAdv col in Columns.VisibleColumns) {
                col.UpdateColumnLocation(mode, 0);

                // The pressed column gets a filled highlight with four stripes near its top. The
                // first column's highlight starts 3 px in.
                if(col == m_Selected) {
                    Rectangle highlightRect = Rectangle.Empty;
                    if(column == 0)
                        highlightRect = new Rectangle(col.Bounds.X + 3, col.Bounds.Y - 1, col.Bounds.Width - 3, col.Bounds.Height + 1);
                    else
                        highlightRect = new Rectangle(col.Bounds.X, col.Bounds.Y - 1, col.Bounds.Width, col.Bounds.Height + 1);
                    SolidBrush hBrush = new SolidBrush(Color.FromArgb(246, 247, 248));
                    g.FillRectangle(hBrush, highlightRect);
                    g.DrawRectangle(new Pen(Color.FromArgb(192, 203, 217)), highlightRect);
                    g.DrawLine(new Pen(Color.FromArgb(160, 175, 195)), highlightRect.X + 1, highlightRect.Y + 3, highlightRect.X + highlightRect.Width - 1, highlightRect.Y + 3);
                    g.DrawLine(new Pen(Color.FromArgb(193, 204, 218)), highlightRect.X + 1, highlightRect.Y + 4, highlightRect.X + highlightRect.Width - 1, highlightRect.Y + 4);
                    g.DrawLine(new Pen(Color.FromArgb(215, 222, 231)), highlightRect.X + 1, highlightRect.Y + 5, highlightRect.X + highlightRect.Width - 1, highlightRect.Y + 5);
                    g.DrawLine(new Pen(Color.FromArgb(235, 238, 242)), highlightRect.X + 1, highlightRect.Y + 6, highlightRect.X + highlightRect.Width - 1, highlightRect.Y + 6);
                }
                else if(col.Highlighted && Cursor != Cursors.VSplit) {
                    Rectangle outerRectInColumn = Rectangle.Empty;
                    if(column == 0) {
                        outerRectInColumn = new Rectangle(col.Bounds.X + 3, col.Bounds.Y - 1, col.Bounds.Width - 3, col.Bounds.Height);
                    }
                    else {
                        outerRectInColumn = new Rectangle(col.Bounds.X - 1, col.Bounds.Y - 1, col.Bounds.Width + 1, col.Bounds.Height);
                    }
                    SolidBrush OuterBrush = new SolidBrush(m_HeaderHighlightBackgroundColor);
                    g.FillRectangle(OuterBrush, outerRectInColumn);
                    g.DrawRectangle(new Pen(Color.FromArgb(227, 232, 238)), outerRectInColumn);
                }
                else {
                    // Other columns get only a one-pixel separator at their right edge, spanning
                    // the header height plus 2.
                    Rectangle innerRectInColumn = new Rectangle(col.Bounds.Right - 1, 0, 1, Convert.ToInt32(HeaderHeight + 2));

                    SolidBrush InnerBrush = new SolidBrush(Color.FromArgb(252, 252, 252));

                    g.FillRectangle(InnerBrush, innerRectInColumn);
                }

                // The clip keeps long header text inside its own column.
                g.SetClip(col.Bounds);

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawString(col.Text, m_headerFont, new SolidBrush(m_HeaderTextForeColor), col.Bounds.X + 2 + offsetY, 8);
                g.ResetClip();
                mode += col.Width;
                // Only the first column's text gets the gutter and root-line indent; the offset is
                // zeroed after it.
                offsetY = 0;
                column = column + 1;

                // Only the last sorted column shows an arrow, centered horizontally. Any order
                // other than Ascending, including None, shows image 1.
                if(col == m_LastColumnSort) {
                    if(col.SortOrder == SortOrder.Ascending)
                        g.DrawImage(imageList1.Images[0], (col.Bounds.Width / 2 - imageList1.Images[0].Width / 2) + col.Bounds.Left, 3);
                    else
                        g.DrawImage(imageList1.Images[1], (col.Bounds.Width / 2 - imageList1.Images[1].Width / 2) + col.Bounds.Left, 3);
                }
            }
            return 0;
        }

        /// <summary>
        /// Lets callers choose which column shows the arrow before any click.
        /// CustomTree_ColumnClick writes the sort order on this column.
        /// </summary>
        public TreeColumnAdv AutoSortFirstTimeColumn {
            get {
                return m_LastColumnSort;
            }
            set {
                m_LastColumnSort = value;
            }
        }

        /// <summary>
        /// Get the node pressed with the right mouse button.
        /// </summary>
        private TreeNodeAdv GetMouseDownNode1() {
            // Returns the node pressed with the right button, or null.
            TreeNodeAdv node = null;
            if(RMouseDownNode != null) {
                return RMouseDownNode;
            }

            return node;
        }

        /// <summary>
        /// Draw the header background color , foreground picture, text color and make the node draw normally
        /// </summary>
        protected override void DrawNodeSubItems(Graphics g, TreeNodeAdv node, int offsetY) {
            // mirror is always false, so the mirrored branches never run and offsetMirror is
            // always 0.
            bool mirror = false;
            int borderOffset = GetBordersOffset();
            int offsetMirror = VerticallScrollBar && mirror != false ? SystemInformation.VerticalScrollBarWidth : 0;
            Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeNodeAdv mouseDownNode = GetMouseDownNode1();
            System.Drawing.Rectangle columnsRect = ClientRectangle;
            if(Columns.Count > 0) {
                columnsRect = Columns[0].Bounds;
            }
            // The x where column 1's cell starts: column 0's right edge minus the border offset.
            // With columns absent it starts from the client rectangle's right edge.
            int columnsWidth = (mirror ? columnsRect.X : columnsRect.Right) - borderOffset - offsetMirror;
            Rectangle selBounds = GetSelectionBounds1(offsetY, mirror, node);

            if(Columns.Count > 0 && !Columns[0].Visible) {
                columnsWidth = mirror ? this.ClientRectangle.Width : 0;
            }
            // Starts at 1 because column 0's text is drawn in the BeforeNodePaint handler.
            int subItemX = 1;
            int count = Columns.Count;

            Rectangle backgroundBounds = Rectangle.Empty;
            if(Columns.Count > 0)
                backgroundBounds = new Rectangle(0, node.Bounds.Y, Columns[Columns.Count - 1].Bounds.Right - 2, node.Bounds.Height);
            else
                backgroundBounds = new Rectangle(0, node.Bounds.Y, this.ClientRectangle.Width - 2, node.Bounds.Height);

            //If there are columns then draw it  things Subitems Columns are not null,so continue drawing the nodes until we reach the count

            while(subItemX < count) {
                // Get the column for this node
                TreeColumnAdv column = Columns[subItemX];

                if(column.Visible) {
                    if(mirror)
                        columnsWidth -= column.Width;


                    // A cell is drawn only if the node has a visible sub-item for this column and
                    // the clip region touches it. Its text color is forced to the hover or normal
                    // color first.
                    if(subItemX < node.SubItems.Count && node.SubItems[subItemX].Visible) {
                        // Get subitems of each node


                        TreeNodeAdvSubItem subItem = node.SubItems[subItemX];
                        if(g.Clip.IsVisible(columnsWidth, offsetY, column.Width, node.Height))
                        {

                            // Check whether the item is under hover
                            if (node != hover)
                            {
                                if (subItem.TextColor != ForeColor)
                                {
                                    subItem.TextColor = ForeColor;
                                }
                            }
                            else
                            {
                                if (subItem.TextColor != HoverForeColor)
                                {
                                    subItem.TextColor = HoverForeColor;
                                }
                            }


                            
                            subItem.Draw(g, columnsWidth, offsetY, mouseDownNode, selBounds);
                        }
                    }
                    else if(FullRowSelect) {
                        // Draw selected rectangle if its in selected state.
                        Rectangle rect = new Rectangle(columnsWidth, offsetY,
                            selBounds.Width, node.Height);
                        DrawBackgroundForEmptyColumnCell(g, selBounds, rect, node, mouseDownNode);
                    }

                    // Hidden columns do not advance x, so the next visible column's cell starts
                    // where the hidden one would have.
                    if(!mirror)
                        columnsWidth += column.Width;
                }

                subItemX++;
            }



            Rectangle _bound = Rectangle.Empty;
            NGTreeNode _nnode = node as NGTreeNode;
            // Reads as (selected, enabled and focused) or Marked, so a marked node is framed even
            // when not selected, focused or enabled. The Marked frame uses a different pen color.
            if (node.IsSelected && node.Enabled && Focused || (_nnode != null && _nnode.Marked))
            {
                if (Columns.Count > 0)
                    _bound = new Rectangle(0, node.Bounds.Y, Columns[Columns.Count - 1].Bounds.Right - 2, node.Bounds.Height);
                else
                    _bound = new Rectangle(2, node.Bounds.Y, this.ClientRectangle.Width - 4, node.Bounds.Height);

                if (_nnode != null && _nnode.Marked)
                {
                    g.DrawRectangle(new Pen(Color.FromArgb(58, 106, 165)), _bound);
                }
                else
                    g.DrawRectangle(new Pen(Color.FromArgb(118, 158, 206)), _bound);
            }
            else if (node.IsSelected && node.Enabled && !Focused && !HideSelection)
            {
                if (Columns.Count > 0)
                    _bound = new Rectangle(0, node.Bounds.Y, Columns[Columns.Count - 1].Bounds.Right - 2, node.Bounds.Height);
                else
                    _bound = new Rectangle(2, node.Bounds.Y, this.ClientRectangle.Width - 4, node.Bounds.Height);

                g.DrawRectangle(new Pen(Color.FromArgb(217, 217, 217)), _bound);
            }

            NGLoadingTreeNode _Lnode = node as NGLoadingTreeNode;
            if (Columns.Count > 0 && _Lnode != null)
            {
                // Loading and not-available nodes draw their own content across the row, since the
                // BeforeNodePaint handler skips their text.
                _Lnode.DrawInColumn(g, _Lnode, new Rectangle(node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height), 10);
            }


            NGDataNATreeNode _node = node as NGDataNATreeNode;
            if (Columns.Count > 0 && _node != null)
            {
                // The not-available node uses the hover color when it is hovered or selected.
                if (_node == hover || SelectedNode == _node)
                {
                    _node.DrawInColumn(g, HoverForeColor, _node, new Rectangle(node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height), 10);
                }
                else
                {
                    _node.DrawInColumn(g, _node, new Rectangle(node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height), 10);
                }
            }


            // A SiteTreeNode with only its column-0 sub-item is drawn by its own routine.
            if (Columns.Count > 0 && node.SubItems.Count == 1 && node is NGTreeNode && !(node is NGLoadingTreeNode) && !(node is NGDataNATreeNode))
            {
                if(node is SiteTreeNode)
                {
                    DrawNormalNodeInMultiColumnTree(g, node);
                }
            }
        }


        /// <summary>
        /// Draw normal node in multicolumn tree with hover and mark properties.
        /// </summary>
        private void DrawNormalNodeInMultiColumnTree(Graphics g, TreeNodeAdv node) {
            // Draws the text 35 px in and the first image of the tree's LeftImageList 15 px in,
            // both 2 px below the row top. The tree must have at least one left image.
            Rectangle backgroundBounds = new Rectangle(node.Bounds.X, node.Bounds.Y, node.Bounds.Width, node.Bounds.Height);
            float measuredNodeTextWidth = g.MeasureString(node.Text, node.Font).Width;

            RectangleF trangle1 = new RectangleF(backgroundBounds.Left + 10 + 25, backgroundBounds.Y + 2, measuredNodeTextWidth, backgroundBounds.Height);
            System.Drawing.SolidBrush brush = new SolidBrush(node.Background.BackColor);
            // Hover wins over selection, because the hover branch is checked before the selected
            // one.
            if (!node.IsSelected && node != hover)
            {
                g.DrawString(node.Text, node.Font, new SolidBrush(ForeColor), trangle1);
            }
            else if (node == hover) // Hover status
            {
                g.DrawString(node.Text, node.Font, new SolidBrush(HoverForeColor), trangle1);
            }
            else if (node.IsSelected) // selected status
            {
                g.DrawString(node.Text, node.Font, new SolidBrush(SelectedNodeForeColor), trangle1);
            }
            g.DrawImage(node.TreeView.LeftImageList.Images[0], new System.Drawing.Point(backgroundBounds.Left + 15, backgroundBounds.Y + 2).X, new System.Drawing.Point(backgroundBounds.Left + 15, backgroundBounds.Y + 2).Y, node.TreeView.LeftImageList.Images[0].Width, node.TreeView.LeftImageList.Images[0].Height);
            DrawPlusMinus(g, node);
        }

        /// <summary>
        /// Draw plus minus image in node
        /// </summary>
        private void DrawPlusMinus(Graphics g, TreeNodeAdv node) {
            // Chooses the glyph index like the BeforeNodePaint handler: the node's override or the
            // default, replaced by 3 (expanded) or 1 (collapsed) when the cursor is over the
            // glyph.
            int index = 0;

            Point pt = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            TreeNodeAdvPart _part = node.PlusMinus;
            bool _TransparentControls = node.TreeView.TransparentControls;
            Brush brush = new SolidBrush(node.TreeView.BackColor);
            if (node.ShowPlusMinus)
            {
                Graphics _graphics = g;
                int _width = _part.Width;
                int _height = _part.Height;
                int _x = _part.Location.X;
                int _y = _part.Location.Y;
                Rectangle _displayRectangle = new Rectangle(_part.Location.X, _part.Location.Y, _width - 1, _height - 1);
                // Clears the glyph area to the tree's back color only when controls are not
                // transparent.
                if(!_TransparentControls) {
                    _graphics.FillRectangle(brush, _part.Bounds);
                }
                if (node.Expanded)
                {
                    index = node.ExpandImageIndex == -1 ? DefaultExpandImageIndex : node.ExpandImageIndex;
                    if (node.PlusMinus.Bounds.Contains(pt))
                    {
                        index = 3;
                    }

                }
                if (node.Expanded)
                {
                    _graphics.DrawImage(m_SelectedImage.Images[index], node.PlusMinus.Bounds.Location);
                }

                if (!node.Expanded)
                {
                    index = node.CollapseImageIndex == -1 ? DefaultCollapseImageIndex : node.CollapseImageIndex;
                    if (node.PlusMinus.Bounds.Contains(pt))
                    {
                        index = 1;
                    }
                }

                // Collapsed nodes draw the collapsed index here. With LoadOnDemand on, an expanded
                // node also reaches this draw with its expanded index.
                if (!node.Expanded || (node.TreeView.LoadOnDemand))
                {
                    _graphics.DrawImage(m_SelectedImage.Images[index], node.PlusMinus.Bounds.Location);

                }
            }
            brush.Dispose();
        }

        private Rectangle GetBackgroundBounds(TreeNodeAdvSubItem item) {
            int offset = item.BorderStyle == BorderStyle.Fixed3D ? -2 : this.BorderStyle == BorderStyle.FixedSingle ? -1 : 0;
            return Rectangle.Inflate(this.Bounds, offset, offset);
        }

        /// <summary>
        /// Draw background for the highlighting Y bounds
        /// </summary>
        protected override void DrawBackgroundForEmptyColumnCell(Graphics g, Rectangle selectionBounds, Rectangle bounds, TreeNodeAdv node, TreeNodeAdv mouseDownNode) {
            // Adds a frame around the full selection bounds over the base background when the node
            // is selected and the control has focus.
            base.DrawBackgroundForEmptyColumnCell(g, selectionBounds, bounds, node, mouseDownNode);
            if (node.IsSelected && Focused)
            {
                g.DrawRectangle(new Pen(Color.FromArgb(118, 158, 206)), selectionBounds);
            }
        }

        /// <summary>
        /// Get the selection bounds for drawning purpose
        /// </summary>
        private Rectangle GetSelectionBounds1(int offsetY, bool bMirror, TreeNodeAdv node) {
            // Computes the selection strip for a row, with its Y at offsetY and the row's height.
            Rectangle selBounds = new Rectangle();
            int width = 0;
            int x = 0;

            int borderOffset = GetBordersOffset();
            int offsetMirror = VerticallScrollBar && bMirror != false ? SystemInformation.VerticalScrollBarWidth : 0;

            // With columns, the strip starts at column 0's left edge minus the border offset and
            // spans all visible columns. For example, widths 100, hidden 80 and 60 with a border
            // offset of 2 at X 0 give x −2 and width 160.
            if(HasColumns && Columns.Count > 0) {
                if(bMirror)
                    x = Columns[0].Bounds.Right;
                else
                    x = Columns[0].Bounds.X;

                x = x - borderOffset - offsetMirror;

                int i = 0;
                for(int count = Columns.Count; i < count; i++) {
                    if(Columns[i].Visible)
                        width += bMirror ? -Columns[i].Width : Columns[i].Width;
                }
            }
            else {
                // If the control doesn't have columns then we need to set width here
                if(bMirror)
                    x = node.Bounds.Right;
                else
                    x = node.Bounds.X;

                // Without columns, the strip is the node's own bounds.
                width = bMirror ? -node.Bounds.Width : node.Bounds.Width;
            }

            // A mirrored strip was built with a negative width; this moves x to its left end and
            // makes the width positive.
            if(bMirror) {
                x += width;
                width = -width;
            }

            selBounds.Width = width;
            selBounds.X = x;
            selBounds.Y = offsetY;
            selBounds.Height = node.Height;

            return selBounds;
        }
        #endregion

        #region Accessibility Object
        protected override AccessibleObject CreateAccessibilityInstance() {
            // Supplies the control's own accessibility object.
            return new NGCustomTreeListAcessibleObject(this);
        }
        #endregion

        #region NGCustomTreeList components
        protected override void Dispose(bool disposing) {
            if(disposing) {
                // Drops the handler from the SkinManager singleton so it stops holding this
                // control.
                SkinManager.Instance.SkinChanged -= new EventHandler(Instance_SkinChanged);
            }
            if(disposing && (components != null)) {
                components.Dispose();
            }
            // base.Dispose is called with disposing, so the base class also releases its own
            // managed resources here.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: loads the three image lists from the embedded resources and sets
        /// up the base class's help-text and tooltip controls.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NGCustomTreeList));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "SortUp.png");
            this.imageList1.Images.SetKeyName(1, "SortDown.png");
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "trigle1.png");
            this.imageList2.Images.SetKeyName(1, "trigle2.png");
            this.imageList2.Images.SetKeyName(2, "trigle3.png");
            this.imageList2.Images.SetKeyName(3, "trigle4.png");
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "trigle_black.png");
            this.imageList3.Images.SetKeyName(1, "trigle2.png");
            this.imageList3.Images.SetKeyName(2, "trigle3.png");
            this.imageList3.Images.SetKeyName(3, "trigle4.png");
            // 
            // m_helpText
            // 
            this.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HelpTextControl.Location = new System.Drawing.Point(0, 0);
            this.HelpTextControl.Name = "m_helpText";
            this.HelpTextControl.Size = new System.Drawing.Size(49, 15);
            this.HelpTextControl.TabIndex = 0;
            this.HelpTextControl.Text = "help text";
            // 
            // m_toolTip
            // 
            this.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ToolTipControl.Location = new System.Drawing.Point(0, 0);
            this.ToolTipControl.Name = "m_toolTip";
            this.ToolTipControl.Size = new System.Drawing.Size(41, 15);
            this.ToolTipControl.TabIndex = 1;
            this.ToolTipControl.Text = "toolTip";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Win32 Native comman for SetCapture API to get mouse events not only in client area
        // API Definition
        internal struct RECT {    // We have our own rect structure in order to avoid the cost of converting a rect structure to GDI rect.
            /// <summary>
            /// Field order left, top, right, bottom matches the Win32 RECT layout passed to
            /// RedrawWindow.
            /// </summary>
            internal RECT(Rectangle rect) {
                this.bottom = rect.Bottom;
                this.left = rect.Left;
                this.right = rect.Right;
                this.top = rect.Top;
            }

            internal RECT(int left, int top, int right, int bottom) {
                this.bottom = bottom;
                this.left = left;
                this.right = right;
                this.top = top;
            }
            /// <summary>
            /// Converts position and size to edges, for example (10, 20, 30, 40) to left 10, top
            /// 20, right 40 and bottom 60.
            /// </summary>
            internal static NGCustomTreeList.RECT FromXYWH(int x, int y, int width, int height) {
                return new NGCustomTreeList.RECT(x, y, x + width, y + height);
            }
            internal int left;
            internal int top;
            internal int right;
            internal int bottom;

            /// <summary>
            /// Setting the width moves the right edge and keeps the left edge.
            /// </summary>
            internal int Width {
                get { return right - left; }
                set { right = left + value; }
            }

            internal int Height {
                get { return bottom - top; }
                set { bottom = top + value; }
            }

            public override string ToString() {
                return "Left = " + left + " Top " + top + " Right = " + right + " Bottom = " + bottom;
            }
        }

        /// <summary>
        /// Overload taking an update rectangle. The IntPtr overload below lets a caller pass
        /// IntPtr.Zero when no rectangle is wanted.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        internal static extern bool RedrawWindow(IntPtr hWnd, ref RECT lprcUpdate, IntPtr hrgnUpdate, uint flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        internal static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);

        /// <summary>
        /// Win32 mouse-capture calls: SetCapture takes a window handle, and ReleaseCapture releases
        /// the current capture.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetCapture(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseCapture();
        #endregion
    }
}

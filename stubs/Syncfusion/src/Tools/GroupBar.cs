// Stand-in for the Syncfusion GroupBar, XPTaskBar and XPTaskBarBox, written from the callers: a GroupBar is a
// panel of item header bars (like buttons) that shows the selected item's client control; an XPTaskBar
// stacks XPTaskBarBoxes, each a panel with a header that collapses it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>One item of a GroupBar: a header bar and the control shown when it is selected.</summary>
    public class GroupBarItem : Component
    {
        private string m_Text = string.Empty;
        private bool m_Visible = true;
        private Control m_Client;
        internal GroupBar m_Owner;

        /// <summary>Header text.</summary>
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; Changed(); } }
        /// <summary>Header colour.</summary>
        public Color BackColor { get; set; }
        /// <summary>User data.</summary>
        public object Tag { get; set; }
        /// <summary>Whether the item is shown.</summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; Changed(); } }
        /// <summary>The control shown while the item is selected.</summary>
        public Control Client { get { return m_Client; } set { m_Client = value; Changed(); } }

        private void Changed() { if (m_Owner != null) m_Owner.ItemsChanged(); }
    }

    /// <summary>The items of a GroupBar.</summary>
    public class GroupBarItemCollection : IEnumerable
    {
        private readonly List<GroupBarItem> m_List = new List<GroupBarItem>();
        private readonly GroupBar m_Owner;

        internal GroupBarItemCollection(GroupBar owner) { m_Owner = owner; }

        /// <summary>Number of items.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Item at the index.</summary>
        public GroupBarItem this[int index] { get { return m_List[index]; } }
        /// <summary>Adds an item.</summary>
        public void Add(GroupBarItem item) { item.m_Owner = m_Owner; m_List.Add(item); m_Owner.ItemsChanged(); }
        /// <summary>Adds items.</summary>
        public void AddRange(GroupBarItem[] items) { foreach (GroupBarItem i in items) Add(i); }
        /// <summary>Position of the item.</summary>
        public int IndexOf(GroupBarItem item) { return m_List.IndexOf(item); }
        /// <summary>Enumerates the items.</summary>
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    /// <summary>Outlook-style bar: item headers stacked, the selected item's client fills the rest.</summary>
    public class GroupBar : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { SuspendLayout(); }
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        private readonly GroupBarItemCollection m_Items;
        private int m_SelectedItem = -1;
        private int m_Shown = -1;
        private int m_HotIndex = -1;
        private const int BarHeight = 26;

        /// <summary>An empty bar.</summary>
        public GroupBar()
        {
            m_Items = new GroupBarItemCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            GroupBarItemCursor = Cursors.Hand;
        }

        /// <summary>Raised when the user selects an item.</summary>
        public event EventHandler GroupBarItemSelected;

        /// <summary>The items.</summary>
        public GroupBarItemCollection GroupBarItems { get { return m_Items; } }
        /// <summary>Colour scheme.</summary>
        public VisualStyle VisualStyle { get; set; }
        /// <summary>Animate the change of item (kept).</summary>
        public bool AnimatedSelection { get; set; }
        /// <summary>Headers stacked at the bottom (kept; headers are stacked around the client).</summary>
        public bool StackedMode { get; set; }
        /// <summary>Cursor over item headers.</summary>
        public Cursor GroupBarItemCursor { get; set; }

        /// <summary>
        /// The requested item, counted among the visible items; setting it raises GroupBarItemSelected
        /// (the new item is then the selected one), and the item's client is shown after.
        /// </summary>
        public int SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                m_SelectedItem = value;
                m_Shown = ShownItem();
                if (GroupBarItemSelected != null) GroupBarItemSelected(this, EventArgs.Empty);
                ItemsChanged();
            }
        }

        /// <summary>
        /// The index (among all items) of the item actually shown: the requested visible one, or the
        /// first visible one; while no item is visible, the requested item (the bar keeps its
        /// selection, it only shows nothing).
        /// </summary>
        public int SelectedItemIndex
        {
            get { return m_Shown >= 0 || m_Items.Count == 0 ? m_Shown : Math.Max(0, Math.Min(m_SelectedItem, m_Items.Count - 1)); }
        }

        /// <summary>The index of the item to show: the requested visible one, or the first visible one; -1 for none.</summary>
        private int ShownItem()
        {
            List<int> visible = new List<int>();
            for (int i = 0; i < m_Items.Count; i++) if (m_Items[i].Visible) visible.Add(i);
            return visible.Count == 0 ? -1 : m_SelectedItem >= 0 && m_SelectedItem < visible.Count ? visible[m_SelectedItem] : visible[0];
        }

        internal void ItemsChanged()
        {
            m_Shown = ShownItem();
            foreach (GroupBarItem item in m_Items)
                if (item.Client != null)
                {
                    if (item.Client.Parent != this) Controls.Add(item.Client);
                    item.Client.Visible = m_Shown >= 0 && item == m_Items[m_Shown];
                }
            PerformLayout();
            Invalidate();
        }

        private List<KeyValuePair<int, Rectangle>> HeaderBounds()
        {
            List<KeyValuePair<int, Rectangle>> list = new List<KeyValuePair<int, Rectangle>>();
            List<int> visible = new List<int>();
            for (int i = 0; i < m_Items.Count; i++) if (m_Items[i].Visible) visible.Add(i);
            Rectangle r = ClientRectangle;
            int pos = visible.IndexOf(m_Shown);
            for (int k = 0; k < visible.Count; k++)
            {
                int y = k <= pos ? r.Top + k * BarHeight : r.Bottom - (visible.Count - k) * BarHeight;
                list.Add(new KeyValuePair<int, Rectangle>(visible[k], new Rectangle(r.X, y, r.Width, BarHeight)));
            }
            return list;
        }

        /// <summary>Places the shown client between the headers.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (m_Shown < 0 || m_Items[m_Shown].Client == null) return;
            List<KeyValuePair<int, Rectangle>> bars = HeaderBounds();
            int pos = bars.FindIndex(b => b.Key == m_Shown);
            int top = bars[pos].Value.Bottom;
            int bottom = pos + 1 < bars.Count ? bars[pos + 1].Value.Top : ClientRectangle.Bottom;
            m_Items[m_Shown].Client.Bounds = new Rectangle(0, top, ClientRectangle.Width, Math.Max(0, bottom - top));
        }

        /// <summary>Paints the item headers.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (KeyValuePair<int, Rectangle> bar in HeaderBounds())
            {
                GroupBarItem item = m_Items[bar.Key];
                Color c = bar.Key == m_Shown ? SystemColors.GradientActiveCaption : bar.Key == m_HotIndex ? SystemColors.GradientInactiveCaption : SystemColors.Control;
                using (SolidBrush b = new SolidBrush(c)) e.Graphics.FillRectangle(b, bar.Value);
                ControlPaint.DrawBorder3D(e.Graphics, bar.Value, Border3DStyle.RaisedInner);
                TextRenderer.DrawText(e.Graphics, item.Text, new Font(Font, FontStyle.Bold), Rectangle.Inflate(bar.Value, -6, 0), ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }

        private int HeaderAt(Point p)
        {
            foreach (KeyValuePair<int, Rectangle> bar in HeaderBounds()) if (bar.Value.Contains(p)) return bar.Key;
            return -1;
        }

        /// <summary>Hot-tracks headers.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            int hot = HeaderAt(e.Location);
            Cursor = hot >= 0 ? GroupBarItemCursor : Cursors.Default;
            if (hot != m_HotIndex) { m_HotIndex = hot; Invalidate(); }
            base.OnMouseMove(e);
        }

        /// <summary>Selects the clicked item.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int index = HeaderAt(e.Location);
            if (index < 0 || index == m_Shown) return;
            int visibleIndex = 0;
            for (int i = 0; i < index; i++) if (m_Items[i].Visible) visibleIndex++;
            SelectedItem = visibleIndex;
        }
    }

    /// <summary>A vertical stack of XPTaskBarBoxes.</summary>
    public class XPTaskBar : Panel, ISupportInitialize
    {
        /// <summary>An empty task bar.</summary>
        public XPTaskBar() { BackColor = SystemColors.Window; }

        /// <summary>Holds the layout while the designer code fills the bar.</summary>
        void ISupportInitialize.BeginInit() { SuspendLayout(); }

        /// <summary>Lays the boxes out once the bar is filled.</summary>
        void ISupportInitialize.EndInit() { ResumeLayout(true); }

        /// <summary>Stacks the boxes from the top, full width.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            int y = AutoScrollPosition.Y;
            foreach (Control c in Controls)
            {
                if (!c.Visible) continue;
                c.SetBounds(0, y, ClientSize.Width, c.Height);
                y += c.Height + 4;
            }
            base.OnLayout(levent);
        }
    }

    /// <summary>A box with a header that collapses its content.</summary>
    public class XPTaskBarBox : Panel
    {
        private bool m_Collapsed;
        private int m_ExpandedHeight;
        private const int HeaderHeight = 24;

        /// <summary>An expanded, empty box.</summary>
        public XPTaskBarBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Padding = new Padding(0, HeaderHeight, 0, 0);
            HeaderBackColor = SystemColors.GradientActiveCaption;
            ItemBackColor = SystemColors.Window;
            ShowCollapseButton = true;
            HitTaskBoxArea = true;
            HeaderImageIndex = -1;
        }

        /// <summary>Delay between animation steps (kept).</summary>
        public int AnimationDelay { get; set; }
        /// <summary>Draw a focus rectangle on the header (kept).</summary>
        public bool DrawFocusRect { get; set; }
        /// <summary>Take the focus when the header is clicked.</summary>
        public bool FocusOnClick { get; set; }
        /// <summary>Header colour.</summary>
        public Color HeaderBackColor { get; set; }
        /// <summary>Header image index (kept).</summary>
        public int HeaderImageIndex { get; set; }
        /// <summary>Whole header toggles the box; else only the collapse button.</summary>
        public bool HitTaskBoxArea { get; set; }
        /// <summary>Content colour.</summary>
        public Color ItemBackColor { get { return BackColor; } set { BackColor = value; } }
        /// <summary>Show the collapse button (and allow collapsing).</summary>
        public bool ShowCollapseButton { get; set; }
        /// <summary>Height of the content area when expanded.</summary>
        public int PreferredChildPanelHeight
        {
            get { return Height - HeaderHeight; }
            set { if (m_Collapsed) m_ExpandedHeight = value + HeaderHeight; else Height = value + HeaderHeight; }
        }

        /// <summary>Raised when Collapsed changes.</summary>
        public event EventHandler CollapsedStateChanged;

        /// <summary>Collapsed to its header; a box without the collapse button stays expanded.</summary>
        public bool Collapsed
        {
            get { return m_Collapsed; }
            set
            {
                if (m_Collapsed == value || (value && !ShowCollapseButton)) return;
                if (value) m_ExpandedHeight = Height;
                m_Collapsed = value;
                Height = value ? HeaderHeight : Math.Max(m_ExpandedHeight, HeaderHeight);
                foreach (Control c in Controls) c.Visible = !value;
                if (Parent != null) Parent.PerformLayout();
                if (CollapsedStateChanged != null) CollapsedStateChanged(this, EventArgs.Empty);
            }
        }

        private Rectangle ButtonBounds { get { return new Rectangle(Width - HeaderHeight, 0, HeaderHeight, HeaderHeight); } }

        /// <summary>Paints the header.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle header = new Rectangle(0, 0, Width, HeaderHeight);
            Color hc = HeaderBackColor == Color.Transparent ? SystemColors.GradientActiveCaption : HeaderBackColor;
            using (SolidBrush b = new SolidBrush(hc)) e.Graphics.FillRectangle(b, header);
            TextRenderer.DrawText(e.Graphics, Text, new Font(Font, FontStyle.Bold), new Rectangle(6, 0, Width - HeaderHeight - 6, HeaderHeight), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (ShowCollapseButton)
            {
                Rectangle r = ButtonBounds;
                int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2;
                Point[] arrow = m_Collapsed ? new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) }
                    : new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) };
                e.Graphics.FillPolygon(SystemBrushes.ControlText, arrow);
            }
        }

        /// <summary>Toggles the box from its header.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (FocusOnClick) Focus();
            if (!ShowCollapseButton || e.Y >= HeaderHeight) return;
            if (HitTaskBoxArea || ButtonBounds.Contains(e.Location)) Collapsed = !Collapsed;
        }

        /// <summary>Repaints the header text.</summary>
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
    }

    /// <summary>Flat style of a combo box.</summary>
    public enum ComboFlatStyle
    {
        Standard = 0,
        Flat = 1,
        Popup = 2,
        System = 3
    }
}

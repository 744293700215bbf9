// Stand-in for the Syncfusion XPMenus bar items and XPToolBar, written from the callers: a BarItem is a
// command (text, image, enabled, checked, Click) shown as a ToolStrip button; a ParentBarItem is a drop-down
// of BarItems; an XPToolBar shows its items on a WinForms ToolStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
    /// <summary>What a bar item shows.</summary>
    public enum PaintStyle
    {
        Default = 0,
        ImageOnly = 1,
        TextOnly = 2,
        ImageAndText = 3
    }

    /// <summary>How a parent item opens.</summary>
    public enum ParentBarItemStyle
    {
        Default = 0,
        DropDown = 1,
        SplitButton = 2
    }

    /// <summary>Options of a bar (flags).</summary>
    [Flags]
    public enum BarStyle
    {
        None = 0,
        AllowQuickCustomizing = 1,
        DrawDragBorder = 16,
        IsMainMenu = 32,
        RotateWhenVertical = 64,
        Visible = 128
    }

    /// <summary>An image of a bar item.</summary>
    [Serializable]
    public class ImageExt
    {
        /// <summary>Wraps an image.</summary>
        public ImageExt(Image image) { Image = image; }
        /// <summary>The image.</summary>
        public Image Image { get; private set; }
    }

    /// <summary>A bar definition (name and style).</summary>
    public class Bar
    {
        /// <summary>A bar of the given manager (may be null), name and style.</summary>
        public Bar(object barManager, string barName, BarStyle style, object[] items, object owner)
        {
            BarName = barName;
            BarStyle = style;
        }
        /// <summary>Bar name.</summary>
        public string BarName { get; set; }
        /// <summary>Bar options.</summary>
        public BarStyle BarStyle { get; set; }
    }

    /// <summary>A command shown on a toolbar or menu.</summary>
    public class BarItem : Component
    {
        private string m_Text = string.Empty;
        private bool m_Enabled = true;
        private bool m_Visible = true;
        private bool m_Checked;
        private string m_Tooltip;
        private int m_ImageIndex = -1;
        private ImageExt m_Image;
        private ImageList m_ImageList;
        internal readonly List<ToolStripItem> m_Views = new List<ToolStripItem>();

        /// <summary>Raised when the item is clicked.</summary>
        public event EventHandler Click;

        /// <summary>Item text.</summary>
        public string Text { get { return m_Text; } set { m_Text = value ?? string.Empty; Sync(); } }
        /// <summary>Item enabled.</summary>
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; Sync(); } }
        /// <summary>Item shown.</summary>
        public bool Visible { get { return m_Visible; } set { m_Visible = value; Sync(); } }
        /// <summary>Item checked.</summary>
        public bool Checked { get { return m_Checked; } set { m_Checked = value; Sync(); } }
        /// <summary>Tooltip text.</summary>
        public string Tooltip { get { return m_Tooltip; } set { m_Tooltip = value; Sync(); } }
        /// <summary>Image of the item.</summary>
        public ImageExt Image { get { return m_Image; } set { m_Image = value; Sync(); } }
        /// <summary>Image index in ImageList.</summary>
        public int ImageIndex { get { return m_ImageIndex; } set { m_ImageIndex = value; Sync(); } }
        /// <summary>Images of the item.</summary>
        public ImageList ImageList { get { return m_ImageList; } set { m_ImageList = value; Sync(); } }
        /// <summary>Large images (kept).</summary>
        public ImageList LargeImageList { get; set; }
        /// <summary>Image size (kept).</summary>
        public Size ImageSize { get; set; }
        /// <summary>What the item shows.</summary>
        public PaintStyle PaintStyle { get; set; }
        /// <summary>Category (kept).</summary>
        public int CategoryIndex { get; set; }
        /// <summary>Item identifier.</summary>
        public string ID { get; set; }
        /// <summary>Recently used (kept).</summary>
        public bool IsRecentlyUsedItem { get; set; }
        /// <summary>Shortcut key.</summary>
        public Shortcut Shortcut { get; set; }
        /// <summary>Shortcut text.</summary>
        public string ShortcutText { get; set; }

        /// <summary>Raises Click.</summary>
        public void PerformClick() { OnClick(EventArgs.Empty); }

        /// <summary>Raises Click.</summary>
        protected virtual void OnClick(EventArgs e) { if (Click != null) Click(this, e); }

        internal Image ResolvedImage
        {
            get
            {
                if (m_Image != null && m_Image.Image != null) return m_Image.Image;
                return m_ImageList != null && m_ImageIndex >= 0 && m_ImageIndex < m_ImageList.Images.Count ? m_ImageList.Images[m_ImageIndex] : null;
            }
        }

        internal virtual ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            view.Click += (s, e) => PerformClick();
            m_Views.Add(view);
            Apply(view);
            return view;
        }

        internal void Sync() { foreach (ToolStripItem v in m_Views) Apply(v); }

        private void Apply(ToolStripItem v)
        {
            v.Text = m_Text;
            v.Enabled = m_Enabled;
            v.Visible = m_Visible;
            v.ToolTipText = m_Tooltip;
            v.Image = ResolvedImage;
            v.DisplayStyle = PaintStyle == PaintStyle.ImageOnly && v.Image != null ? ToolStripItemDisplayStyle.Image
                : PaintStyle == PaintStyle.TextOnly || v.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            if (v is ToolStripButton) ((ToolStripButton)v).Checked = m_Checked;
            else if (v is ToolStripMenuItem) ((ToolStripMenuItem)v).Checked = m_Checked;
        }
    }

    /// <summary>The items of a toolbar or parent item.</summary>
    public class BarItems : IEnumerable
    {
        private readonly List<BarItem> m_List = new List<BarItem>();
        private readonly Action m_Changed;

        internal BarItems(Action changed) { m_Changed = changed; }

        /// <summary>Number of items.</summary>
        public int Count { get { return m_List.Count; } }
        /// <summary>Item at the index.</summary>
        public BarItem this[int index] { get { return m_List[index]; } }
        /// <summary>Adds an item.</summary>
        public void Add(BarItem item) { m_List.Add(item); m_Changed(); }
        /// <summary>Adds items.</summary>
        public void AddRange(BarItem[] items) { m_List.AddRange(items); m_Changed(); }
        /// <summary>Removes an item.</summary>
        public void Remove(BarItem item) { m_List.Remove(item); m_Changed(); }
        /// <summary>Enumerates the items.</summary>
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    /// <summary>An item that opens a drop-down of items.</summary>
    public class ParentBarItem : BarItem
    {
        private readonly BarItems m_Items;

        /// <summary>An empty parent item.</summary>
        public ParentBarItem() { m_Items = new BarItems(Rebuild); }

        /// <summary>The child items.</summary>
        public BarItems Items { get { return m_Items; } }
        /// <summary>Close the drop-down on click (kept).</summary>
        public bool CloseOnClick { get; set; }
        /// <summary>How the item opens (kept).</summary>
        public ParentBarItemStyle ParentStyle { get; set; }
        /// <summary>Partial menus (kept).</summary>
        public bool UsePartialMenus { get; set; }

        internal override ToolStripItem CreateView(bool inMenu)
        {
            ToolStripDropDownItem view = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            m_Views.Add(view);
            Sync();
            Fill(view);
            return view;
        }

        private void Fill(ToolStripDropDownItem view)
        {
            view.DropDownItems.Clear();
            foreach (BarItem child in m_Items) view.DropDownItems.Add(child.CreateView(true));
        }

        private void Rebuild() { foreach (ToolStripItem v in m_Views) Fill((ToolStripDropDownItem)v); }
    }

    /// <summary>A toolbar showing BarItems on a ToolStrip.</summary>
    public class XPToolBar : Control
    {
        private readonly ToolStrip m_Strip = new ToolStrip();
        private readonly BarItems m_Items;
        private BrushInfo m_Background;

        /// <summary>An empty toolbar.</summary>
        public XPToolBar()
        {
            m_Items = new BarItems(Rebuild);
            m_Strip.Dock = DockStyle.Fill;
            m_Strip.GripStyle = ToolStripGripStyle.Hidden;
            m_Strip.Renderer = new BrushRenderer(this);
            // The items' texts are drawn in the style's text colour, whatever the bar's ForeColor.
            m_Strip.ForeColor = SystemColors.ControlText;
            Controls.Add(m_Strip);
            Height = 25;
        }

        /// <summary>The items.</summary>
        public BarItems Items { get { return m_Items; } }
        /// <summary>The bar definition.</summary>
        public Bar Bar { get; set; }
        /// <summary>Colour scheme.</summary>
        public VisualStyle Style { get; set; }

        /// <summary>Background brush.</summary>
        public BrushInfo BackgroundColor
        {
            get { return m_Background; }
            set { m_Background = value; m_Strip.Invalidate(); }
        }

        /// <summary>Keeps the strip's font in step.</summary>
        protected override void OnFontChanged(EventArgs e) { m_Strip.Font = Font; base.OnFontChanged(e); }

        private sealed class BrushRenderer : ToolStripSystemRenderer
        {
            private readonly XPToolBar m_Bar;
            public BrushRenderer(XPToolBar bar) { m_Bar = bar; }
            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                if (m_Bar.m_Background != null && !m_Bar.m_Background.IsEmpty) m_Bar.m_Background.Paint(e.Graphics, e.AffectedBounds);
                else base.OnRenderToolStripBackground(e);
            }
        }

        private void Rebuild()
        {
            m_Strip.Items.Clear();
            foreach (BarItem item in m_Items) m_Strip.Items.Add(item.CreateView(false));
        }
    }
}

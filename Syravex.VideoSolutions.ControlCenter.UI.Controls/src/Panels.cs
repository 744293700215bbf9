using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>A title bar drawn in a blue gradient: an icon, a title and (unless <see cref="OnlyTitle"/>) a subtitle.</summary>
    public class ControlCenterGradientTitlePanel : Panel
    {
        private string m_title = string.Empty;
        private string m_subTitle = string.Empty;
        private Image m_icon;
        private bool m_onlyTitle;

        /// <summary>An empty title bar.</summary>
        public ControlCenterGradientTitlePanel()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Height = 40;
            ForeColor = Color.White;
            Font = new Font(SystemFonts.DefaultFont.FontFamily, 10f, FontStyle.Bold);
        }

        /// <summary>The title.</summary>
        public string PanelTitle
        {
            get { return m_title; }
            set { m_title = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>The subtitle.</summary>
        public string PanelSubTitle
        {
            get { return m_subTitle; }
            set { m_subTitle = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>The icon before the title.</summary>
        public Image PanelIcon
        {
            get { return m_icon; }
            set { m_icon = value; Invalidate(); }
        }

        /// <summary>Whether only the title is shown.</summary>
        public bool OnlyTitle
        {
            get { return m_onlyTitle; }
            set { m_onlyTitle = value; Invalidate(); }
        }

        /// <summary>Draws the gradient, the icon and the texts.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.FromArgb(89, 135, 214), Color.FromArgb(4, 57, 148), LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, r);
            }
            int x = 6;
            if (m_icon != null)
            {
                e.Graphics.DrawImage(m_icon, x, (r.Height - m_icon.Height) / 2);
                x += m_icon.Width + 6;
            }
            Rectangle text = new Rectangle(x, 0, r.Width - x - 4, m_onlyTitle || m_subTitle.Length == 0 ? r.Height : r.Height / 2 + 2);
            TextRenderer.DrawText(e.Graphics, m_title, Font, text, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (!m_onlyTitle && m_subTitle.Length > 0)
            {
                Rectangle sub = new Rectangle(x, r.Height / 2, r.Width - x - 4, r.Height / 2);
                TextRenderer.DrawText(e.Graphics, m_subTitle, SystemFonts.DefaultFont, sub, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
    }

    /// <summary>A panel with a single border.</summary>
    public class ControlCenterBorderedPanels : Panel
    {
        /// <summary>A panel with a single border.</summary>
        public ControlCenterBorderedPanels()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }
    }

    /// <summary>The control center's group bar (the explorers of a workspace).</summary>
    public class ControlCenterGroupBar : GroupBar
    {
    }

    /// <summary>The control center's tool bar.</summary>
    public class ControlCenterXPToolbar : XPToolBar
    {
    }

    /// <summary>A tab control of the editors, whose tabs are drawn on a gradient.</summary>
    public class GradientTabControl : TabControlAdv
    {
    }

    /// <summary>The control center's tab control (the tabs of its editor panels).</summary>
    public class ControlCenterTabControl : GradientTabControl
    {
    }

    /// <summary>The tab control of an editor.</summary>
    public class ControlCenterEditorTabControlAdv : TabControlAdv
    {
        /// <summary>The font of the selected tab (kept).</summary>
        public Font ActiveTabFont { get; set; }
        /// <summary>Show scroll buttons when the tabs do not fit (kept).</summary>
        public bool ShowScroll { get; set; }
        /// <summary>The gap between tabs (kept).</summary>
        public int TabGap { get; set; }
        /// <summary>Horizontal alignment of the tab texts (kept).</summary>
        public StringAlignment TextAlignment { get; set; }
        /// <summary>Vertical alignment of the tab texts (kept).</summary>
        public StringAlignment TextLineAlignment { get; set; }
        /// <summary>Visual Studio like scroll buttons (kept).</summary>
        public bool VSLikeScrollButton { get; set; }
    }

    /// <summary>A tab page of an editor: its page controls can be disabled all at once.</summary>
    public class ControlCenterEditorTabPage : TabPageAdv
    {
        private bool m_controlsDisabled;

        /// <summary>An empty page.</summary>
        public ControlCenterEditorTabPage()
        {
        }

        /// <summary>A page with <paramref name="text"/> on its tab.</summary>
        public ControlCenterEditorTabPage(string text) : base(text)
        {
        }

        /// <summary>The help topic of the page.</summary>
        public string HelpID { get; set; }
        /// <summary>The font of the tab (kept).</summary>
        public Font TabFont { get; set; }

        /// <summary>Whether the controls of the page are disabled.</summary>
        public bool PageControlsDisabled
        {
            get { return m_controlsDisabled; }
            set
            {
                m_controlsDisabled = value;
                foreach (Control child in Controls)
                {
                    child.Enabled = !value;
                }
            }
        }
    }

    /// <summary>
    /// Shows the settings of a <see cref="PropertyBag"/> (its values, with the display name,
    /// description and read-only state of their definitions) in a property grid.
    /// </summary>
    public class AdaptorPropertyGrid : PropertyGrid
    {
        static AdaptorPropertyGrid()
        {
            TypeDescriptor.AddProvider(new PropertyBagDescriptionProvider(), typeof(PropertyBag));
        }

        /// <summary>The settings are listed alphabetically, without tool bar.</summary>
        public AdaptorPropertyGrid()
        {
            ToolbarVisible = false;
            PropertySort = PropertySort.Alphabetical;
        }

        private sealed class PropertyBagDescriptionProvider : TypeDescriptionProvider
        {
            public PropertyBagDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(Hashtable)))
            {
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
                PropertyBag bag = instance as PropertyBag;
                return bag == null ? parent : new BagDescriptor(parent, bag);
            }
        }

        private sealed class BagDescriptor : CustomTypeDescriptor
        {
            private readonly PropertyBag m_bag;

            public BagDescriptor(ICustomTypeDescriptor parent, PropertyBag bag) : base(parent)
            {
                m_bag = bag;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
                foreach (object key in m_bag.Keys)
                {
                    properties.Add(new BagProperty(m_bag, (string)key));
                }
                return properties;
            }

            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return m_bag;
            }
        }

        private sealed class BagProperty : PropertyDescriptor
        {
            private readonly PropertyBag m_bag;
            private readonly Syravex.VideoSolutions.Property.PropertyDef m_def;

            public BagProperty(PropertyBag bag, string name) : base(name, null)
            {
                m_bag = bag;
                m_def = bag.GetPropertyDef(name);
            }

            public override string DisplayName
            {
                get { return m_def != null && !string.IsNullOrEmpty(m_def.DisplayName) ? m_def.DisplayName : Name; }
            }

            public override string Description
            {
                get { return m_def != null ? m_def.Description : null; }
            }

            public override Type ComponentType
            {
                get { return typeof(PropertyBag); }
            }

            public override bool IsReadOnly
            {
                get { return m_def != null && m_def.ReadOnly; }
            }

            public override Type PropertyType
            {
                get { object value = m_bag[Name]; return value == null ? typeof(string) : value.GetType(); }
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override object GetValue(object component)
            {
                return m_bag[Name];
            }

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
                m_bag[Name] = value;
                OnValueChanged(component, EventArgs.Empty);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}

// Part of the SharpLibrary stand-in (see TabControlEx.cs): a page of a TabControlEx. Its tab
// shows Title (or Text) and the ImageIndex image over a GradientStartColor-to-GradientEndColor
// fill. Select makes it the control's selected page; Show and Hide show and hide its tab.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SharpLibrary.WinControls
{
    /// <summary>
    /// A page of a <see cref="TabControlEx"/>.
    /// </summary>
    [ToolboxItem(false)]
    public class TabPageEx : Panel
    {
        private string m_Title;
        private int m_ImageIndex = -1;
        private Color m_GradientStartColor = SystemColors.ControlLightLight;
        private Color m_GradientEndColor = SystemColors.Control;
        private bool m_TabVisible = true;

        /// <summary>
        /// Gets or sets the title shown on the tab; when empty the page's Text is shown.
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                Repaint();
            }
        }

        /// <summary>
        /// Gets or sets the index of the tab's image in the control's ImageList; -1 for none.
        /// </summary>
        [DefaultValue(-1)]
        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set
            {
                m_ImageIndex = value;
                Repaint();
            }
        }

        /// <summary>
        /// Gets or sets the colour at the top of the tab's fill.
        /// </summary>
        public Color GradientStartColor
        {
            get { return m_GradientStartColor; }
            set
            {
                m_GradientStartColor = value;
                Repaint();
            }
        }

        /// <summary>
        /// Gets or sets the colour at the bottom of the tab's fill.
        /// </summary>
        public Color GradientEndColor
        {
            get { return m_GradientEndColor; }
            set
            {
                m_GradientEndColor = value;
                Repaint();
            }
        }

        /// <summary>
        /// Makes this page the selected page of its tab control.
        /// </summary>
        public new void Select()
        {
            if (Owner != null)
            {
                int index = Owner.TabPages.IndexOf(this);
                if (index != Owner.SelectedTabIndex)
                {
                    Owner.ChangeSelection(index);
                }
            }
        }

        /// <summary>
        /// Shows this page's tab (and the page, when it is the selected one).
        /// </summary>
        public new void Show()
        {
            m_TabVisible = true;
            ApplyTabVisibility(true);
        }

        /// <summary>
        /// Hides this page's tab and, when it is the selected one, the page; the selection itself
        /// is left to the caller.
        /// </summary>
        public new void Hide()
        {
            m_TabVisible = false;
            ApplyTabVisibility(false);
        }

        internal TabControlEx Owner { get; set; }

        internal bool TabVisible
        {
            get { return m_TabVisible; }
        }

        internal string Caption
        {
            get { return string.IsNullOrEmpty(m_Title) ? Text : m_Title; }
        }

        /// <inheritdoc />
        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Repaint();
        }

        private void ApplyTabVisibility(bool visible)
        {
            if (Owner != null)
            {
                Owner.UpdatePages();
            }
            else
            {
                Visible = visible;
            }
        }

        private void Repaint()
        {
            if (Owner != null)
            {
                Owner.Invalidate();
            }
        }
    }
}

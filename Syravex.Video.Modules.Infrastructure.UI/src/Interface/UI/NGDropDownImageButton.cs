using System;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// A skin image button that opens a drop-down menu under itself when clicked. The menu's
    /// items (MenuItems) are filled by the button's owner; "-" adds a separator.
    /// </summary>
    public class NGDropDownImageButton : NGImageButton
    {
        private ContextMenuStrip m_Menu = new ContextMenuStrip();

        /// <summary>
        /// A drop-down button with no pressed image of its own; the hover image stands for it.
        /// </summary>
        public NGDropDownImageButton(string defaultImageName, string hoverImageName, string disabledImageName)
            : base(defaultImageName, hoverImageName, disabledImageName)
        {
        }

        /// <summary>
        /// The items of the drop-down menu.
        /// </summary>
        public ToolStripItemCollection MenuItems
        {
            get { return m_Menu.Items; }
        }

        /// <summary>
        /// After the click is passed on, the menu opens below the button when it has items.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_Menu.Items.Count > 0)
            {
                m_Menu.Show(this, 0, Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

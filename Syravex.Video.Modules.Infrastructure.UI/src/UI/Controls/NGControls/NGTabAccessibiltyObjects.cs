using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls
{
    /// <summary>
    /// Describes an NGTabControl to accessibility clients as a page tab list whose children are
    /// its tab pages.
    /// </summary>
    public class NGTabControlAccessibiltyObject : Control.ControlAccessibleObject
    {
        private NGTabControl m_TabControl;

        public NGTabControlAccessibiltyObject(NGTabControl tabControl)
            : base(tabControl)
        {
            m_TabControl = tabControl;
        }

        public override AccessibleRole Role
        {
            get { return AccessibleRole.PageTabList; }
        }

        public override int GetChildCount()
        {
            return m_TabControl.TabPages.Count;
        }

        public override AccessibleObject GetChild(int index)
        {
            if (index < 0 || index >= m_TabControl.TabPages.Count)
                return null;
            return m_TabControl.TabPages[index].AccessibilityObject;
        }
    }

    /// <summary>
    /// Describes an NGTabPage to accessibility clients as a page tab named by its text.
    /// </summary>
    public class NGTabPageAccessibiltyObject : Control.ControlAccessibleObject
    {
        private NGTabPage m_TabPage;

        public NGTabPageAccessibiltyObject(NGTabPage tabPage)
            : base(tabPage)
        {
            m_TabPage = tabPage;
        }

        public override AccessibleRole Role
        {
            get { return AccessibleRole.PageTab; }
        }

        public override string Name
        {
            get { return string.IsNullOrEmpty(m_TabPage.AccessibleName) ? m_TabPage.Text : m_TabPage.AccessibleName; }
            set { m_TabPage.AccessibleName = value; }
        }
    }
}

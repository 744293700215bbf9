using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls.NGControls;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IShellLayoutViewService"/> the shell registers in the root WorkItem: the
    /// shell's bottom main workspace, the tabs the modules add to it and its label.
    /// </summary>
    public class ShellLayoutViewService : IShellLayoutViewService
    {
        private readonly Control m_BottomWorkSpace;
        private readonly NGTabControl m_Tabs;
        private readonly Label m_HotLabel;
        private bool m_ShowTabOnSelect = true;
        private bool m_Shown;

        /// <summary>
        /// The layout of <paramref name="bottomWorkSpace"/>, the shell's bottom main workspace,
        /// which shows <paramref name="tabs"/> and the label <paramref name="hotLabel"/>.
        /// </summary>
        public ShellLayoutViewService(Control bottomWorkSpace, NGTabControl tabs, Label hotLabel)
        {
            m_BottomWorkSpace = bottomWorkSpace;
            m_Tabs = tabs;
            m_HotLabel = hotLabel;
            m_Tabs.SelectedIndexChanged += OnSelectedTabChanged;
        }

        /// <summary>Raised with true when the bottom main workspace is shown, false when hidden.</summary>
        public event GenericEventHandler<bool> WorkSpaceVisibilityChanged;

        /// <summary>Raised with the tab's name when another tab is selected.</summary>
        public event GenericEventHandler<string> TabSelectedChanged;

        /// <summary>Selects the tab <paramref name="name"/> and shows the workspace <paramref name="height"/> pixels high.</summary>
        public void ShowBottomMainWorkSpace(string name, int height)
        {
            m_BottomWorkSpace.Height = height;
            ShowBottomMainWorkSpace(name);
        }

        /// <summary>Selects the tab <paramref name="name"/> and shows the workspace.</summary>
        public void ShowBottomMainWorkSpace(string name)
        {
            TabPage page = FindTab(name);
            if (page != null)
            {
                m_Tabs.SelectedTab = page;
            }
            ShowBottomMainWorkSpace();
        }

        /// <summary>Shows the workspace.</summary>
        public void ShowBottomMainWorkSpace()
        {
            SetVisible(true);
        }

        /// <summary>Shows the workspace <paramref name="height"/> pixels high.</summary>
        public void ShowBottomMainWorkSpace(int height)
        {
            m_BottomWorkSpace.Height = height;
            SetVisible(true);
        }

        /// <summary>Hides the workspace.</summary>
        public void HideBottomMainWorkSpace()
        {
            SetVisible(false);
        }

        /// <summary>Removes the tab <paramref name="name"/>.</summary>
        public void RemoveTab(string name)
        {
            TabPage page = FindTab(name);
            if (page != null)
            {
                m_Tabs.TabPages.Remove((Syncfusion.Windows.Forms.Tools.TabPageAdv)page);
            }
        }

        /// <summary>Adds a tab named <paramref name="name"/> showing <paramref name="control"/>.</summary>
        public void AddNewTab(Control control, string name, string accessibleName)
        {
            Syncfusion.Windows.Forms.Tools.TabPageAdv page = new Syncfusion.Windows.Forms.Tools.TabPageAdv(name);
            page.Name = name;
            page.AccessibleName = accessibleName;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            m_Tabs.TabPages.Add(page);
        }

        /// <summary>Flashes the tab <paramref name="name"/>.</summary>
        public void AddFlashToTab(string name)
        {
            AddFlashToTab(name, Color.Red);
        }

        /// <summary>Flashes the tab <paramref name="name"/> in <paramref name="flashColor"/>.</summary>
        public void AddFlashToTab(string name, Color flashColor)
        {
            m_Tabs.AddFlashToTab(name, flashColor);
        }

        /// <summary>Stops flashing the tab <paramref name="name"/>.</summary>
        public void RemoveFlashFromTab(string name)
        {
            m_Tabs.RemoveFlashFromTab(name);
        }

        /// <summary>Sets the label's text.</summary>
        public void ChangeHotLabelText(string text)
        {
            m_HotLabel.Text = text;
        }

        /// <summary>
        /// The selected tab's name; setting it selects that tab, and shows the workspace when
        /// <see cref="ShowTabOnSelect"/> is true.
        /// </summary>
        public string SelectedTabName
        {
            get { return m_Tabs.SelectedTab == null ? null : m_Tabs.SelectedTab.Name; }
            set
            {
                TabPage page = FindTab(value);
                if (page != null)
                {
                    m_Tabs.SelectedTab = page;
                    if (m_ShowTabOnSelect)
                    {
                        SetVisible(true);
                    }
                }
            }
        }

        /// <summary>Whether selecting a tab shows the workspace.</summary>
        public bool ShowTabOnSelect
        {
            get { return m_ShowTabOnSelect; }
            set { m_ShowTabOnSelect = value; }
        }

        private TabPage FindTab(string name)
        {
            foreach (TabPage page in m_Tabs.TabPages)
            {
                if (page.Name == name || page.Text == name)
                {
                    return page;
                }
            }
            return null;
        }

        private void SetVisible(bool visible)
        {
            // Kept apart from Visible, which reads false while the shell itself is hidden.
            if (m_Shown == visible)
            {
                return;
            }
            m_Shown = visible;
            m_BottomWorkSpace.Visible = visible;
            if (WorkSpaceVisibilityChanged != null)
            {
                WorkSpaceVisibilityChanged(visible);
            }
        }

        private void OnSelectedTabChanged(object sender, System.EventArgs e)
        {
            if (TabSelectedChanged != null)
            {
                TabSelectedChanged(SelectedTabName);
            }
        }
    }
}

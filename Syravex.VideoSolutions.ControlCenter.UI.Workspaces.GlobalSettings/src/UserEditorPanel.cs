using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// User editor with three tabs: general (names, password, contact), privileges (those the
    /// user's groups give) and assignment (the groups the user is in).
    /// </summary>
    public class UserEditorPanel : UMEditorPanel, IUserEditor, IObserver
    {
        private readonly ControlCenterTabControl m_tabControl = new ControlCenterTabControl();
        private readonly string m_titleTemplate = AssemblyStrings.UserInterface.UserEditorTitle;
        private readonly string m_titleNewTemplate = AssemblyStrings.UserInterface.NewUser;

        /// <summary>The editor with its three pages.</summary>
        public UserEditorPanel()
        {
            SuspendLayout();
            m_tabControl.Name = "m_tabControl";
            m_tabControl.Dock = DockStyle.Fill;
            m_tabControl.ActiveTabColor = Color.FromArgb(245, 183, 50);
            m_tabControl.BackColor = m_tabControl.TabPanelBackColor = Color.FromArgb(147, 182, 232);
            m_tabControl.BorderStyle = BorderStyle.FixedSingle;
            m_tabControl.FixedSingleBorderColor = Color.Navy;
            m_tabControl.InactiveTabColor = SystemColors.InactiveCaptionText;
            m_tabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            AddPage(AssemblyStrings.UserInterface.General, new UserEditorGeneralPage { Name = "userEditorGeneralPage1" });
            AddPage(AssemblyStrings.UserInterface.Privileges, new UserEditorPrivilegesPage { Name = "userEditorPrivilegesPage1" });
            AddPage(AssemblyStrings.UserInterface.Assignment, new UserEditorAssignmentPage { Name = "userEditorAssignmentPage1" });
            m_tabControl.SelectedIndexChanged += delegate { RefreshActivePage(); };
            Controls.Add(m_tabControl);
            Name = "UserEditorPanel";
            ResumeLayout(false);
        }

        private void AddPage(string text, ControlCenterEditorPage page)
        {
            ControlCenterEditorTabPage tabPage = new ControlCenterEditorTabPage(text) { Name = page.Name + "Tab", BackColor = Color.FromArgb(147, 182, 232) };
            page.Dock = DockStyle.Fill;
            tabPage.Controls.Add(page);
            m_tabControl.TabPages.Add(tabPage);
        }

        /// <summary>The tab control whose selected page is refreshed.</summary>
        protected override ControlCenterTabControl GetTabControl()
        {
            return m_tabControl;
        }

        /// <summary>Titles the editor after <paramref name="item"/> (new users get the new-user title).</summary>
        public void Edit(HierarchicalEntity item)
        {
            Text = string.Format(item.Persisted ? m_titleTemplate : m_titleNewTemplate, item.Name);
        }

        /// <summary>The editor itself.</summary>
        public Control Panel
        {
            get { return this; }
        }

        /// <summary>The tabs of the pages.</summary>
        public ControlCenterTabControl TabControl
        {
            get { return m_tabControl; }
        }

        /// <summary>Shows the tab <paramref name="tabIndex"/>.</summary>
        public void SwitchToTab(int tabIndex)
        {
            m_tabControl.SelectedIndex = tabIndex;
        }

        /// <summary>Gives the user manager to the pages.</summary>
        public ISubject Subject
        {
            set { EditorHelper.SetSubject(m_tabControl, value); }
        }
    }
}

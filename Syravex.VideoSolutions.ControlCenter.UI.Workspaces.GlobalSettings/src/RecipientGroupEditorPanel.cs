/*
 * Editor panel whose three tabs hold a recipient group's general, recipient and filter pages.
 * Setting Subject hands an ISubject to the pages through EditorHelper. Edit sets the window title,
 * and SwitchToTab selects a page. Every tab change calls the base RefreshActivePage so the newly
 * shown page syncs with the edited entity.
 */
using System;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public partial class RecipientGroupEditorPanel : UMEditorPanel, IUserEditor, IObserver
	{
        private string m_titleTemplate = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.RecipientGroupEditorTitle;
        private string m_titleNewTemplate = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.NewRecipientGroup;

        public RecipientGroupEditorPanel()
		{
			InitializeComponent();
		}

		protected override ControlCenterTabControl GetTabControl()
		{
			return m_tabControl;
		}

		private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshActivePage();
		}

		public void Edit(HierarchicalEntity item)
		{
			// Unsaved items get the new-group template; either template is formatted with the item
			// name.
			if (item.Persisted)
			{
				Text = String.Format(m_titleTemplate, item.Name);
			}
			else
			{
				Text = String.Format(m_titleNewTemplate, item.Name);
			}
		}

		public Control Panel
		{
			get
			{
				return this;
			}
		}

		public ControlCenterTabControl TabControl
		{
			get
			{
				return m_tabControl;
			}
		}

		public void SwitchToTab(int tabIndex)
		{
			m_tabControl.SelectedIndex = tabIndex;

			// Only the first tab also moves focus, to its first control.
			if (tabIndex == 0)
			{
				ActiveControl = m_tabControl.TabPages[tabIndex].Controls[0];
				ActiveControl.Focus();
			}
		}

		public ISubject Subject
		{
			set
			{
				EditorHelper.SetSubject(m_tabControl, value);
			}
		}
	}
}

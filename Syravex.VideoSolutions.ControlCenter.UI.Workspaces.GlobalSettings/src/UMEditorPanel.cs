/*
 * Base panel that keeps the selected editor page in step with the entity being edited; subclasses
 * expose their tab control by overriding GetTabControl.
 */
using System;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public class UMEditorPanel : ControlCenterPanel
	{
		protected virtual ControlCenterTabControl GetTabControl()
		{
			// While this returns null, RefreshActivePage does nothing.
			return null;
		}

		private ControlCenterEditorPage GetActivePage()
		{
			if (GetTabControl() != null)
			{
				ControlCenterEditorTabPage tabPage = GetTabControl().SelectedTab as ControlCenterEditorTabPage;

				if ((tabPage != null) && (tabPage.Controls.Count > 0))
				{
					// The page is the tab's first child; null if that child is of another type.
					return tabPage.Controls[0] as ControlCenterEditorPage;
				}
			}
			return null;
		}

		private void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshActivePage();
		}

		public void RefreshActivePage()
		{
			ControlCenterEditorPage ctrl = GetActivePage();

			if (ctrl != null)
			{
				// The editor is found from the page's parent, and the page syncs only when an
				// entity comes back.
				IHierarchicalEntity item = SecurityEditorHelper.GetEntity(ControlCenterEditorPage.GetEditor(ctrl.Parent));

				if (item != null)
				{
					ctrl.SyncData(item);
				}
			}
		}
	}
}

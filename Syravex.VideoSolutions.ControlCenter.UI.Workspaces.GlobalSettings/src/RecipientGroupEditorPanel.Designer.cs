namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	partial class RecipientGroupEditorPanel
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecipientGroupEditorPanel));
			this.m_tabControl = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl();
			this.tabPageAdv0 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
			this.recipientGroupGeneralPage = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.RecipientGroupGeneralPage();
			this.tabPageAdv1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
			this.recipientGroupRecipientPage = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.RecipientGroupRecipientPage();
			this.tabPageAdv2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
			this.recipientGroupFilterPage = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.RecipientGroupFilterPage();
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).BeginInit();
			this.m_tabControl.SuspendLayout();
			this.tabPageAdv0.SuspendLayout();
			this.tabPageAdv1.SuspendLayout();
			this.tabPageAdv2.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.ActiveTabColor = System.Drawing.Color.FromArgb(245, 183, 50);
			resources.ApplyResources(this.m_tabControl, "m_tabControl");
			this.m_tabControl.BackColor = System.Drawing.Color.FromArgb(147, 182, 232);
			this.m_tabControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_tabControl.Controls.Add(this.tabPageAdv0);
			this.m_tabControl.Controls.Add(this.tabPageAdv1);
			this.m_tabControl.Controls.Add(this.tabPageAdv2);
			this.m_tabControl.FixedSingleBorderColor = System.Drawing.Color.Navy;
			this.m_tabControl.FocusOnTabClick = true;
			this.m_tabControl.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.TabPanelBackColor = System.Drawing.Color.FromArgb(147, 182, 232);
			this.m_tabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
			this.m_tabControl.ThemesEnabled = true;
			this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.m_tabControl_SelectedIndexChanged);
			// 
			// tabPageAdv0
			// 
			this.tabPageAdv0.Controls.Add(this.recipientGroupGeneralPage);
			this.tabPageAdv0.HelpID = null;
			resources.ApplyResources(this.tabPageAdv0, "tabPageAdv0");
			this.tabPageAdv0.Name = "tabPageAdv0";
			this.tabPageAdv0.PageControlsDisabled = false;
			this.tabPageAdv0.ThemesEnabled = true;
			// 
			// recipientGroupGeneralPage
			// 
			resources.ApplyResources(this.recipientGroupGeneralPage, "recipientGroupGeneralPage");
			this.recipientGroupGeneralPage.HelpID = null;
			this.recipientGroupGeneralPage.Name = "recipientGroupGeneralPage";
			// 
			// tabPageAdv1
			// 
			this.tabPageAdv1.Controls.Add(this.recipientGroupRecipientPage);
			this.tabPageAdv1.HelpID = null;
			resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
			this.tabPageAdv1.Name = "tabPageAdv1";
			this.tabPageAdv1.PageControlsDisabled = false;
			this.tabPageAdv1.ThemesEnabled = true;
			// 
			// recipientGroupRecipientPage
			// 
			resources.ApplyResources(this.recipientGroupRecipientPage, "recipientGroupRecipientPage");
			this.recipientGroupRecipientPage.HelpID = null;
			this.recipientGroupRecipientPage.Name = "recipientGroupRecipientPage";
			// 
			// tabPageAdv2
			// 
			this.tabPageAdv2.Controls.Add(this.recipientGroupFilterPage);
			this.tabPageAdv2.HelpID = null;
			resources.ApplyResources(this.tabPageAdv2, "tabPageAdv2");
			this.tabPageAdv2.Name = "tabPageAdv2";
			this.tabPageAdv2.PageControlsDisabled = false;
			this.tabPageAdv2.ThemesEnabled = true;
			// 
			// recipientGroupFilterPage
			// 
			resources.ApplyResources(this.recipientGroupFilterPage, "recipientGroupFilterPage");
			this.recipientGroupFilterPage.HelpID = null;
			this.recipientGroupFilterPage.Name = "recipientGroupFilterPage";
			// 
			// RecipientGroupEditorPanel
			// 
			this.Controls.Add(this.m_tabControl);
			this.Name = "RecipientGroupEditorPanel";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.m_tabControl)).EndInit();
			this.m_tabControl.ResumeLayout(false);
			this.tabPageAdv0.ResumeLayout(false);
			this.tabPageAdv1.ResumeLayout(false);
			this.tabPageAdv2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl m_tabControl;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv0;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv1;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv2;
		private RecipientGroupRecipientPage recipientGroupRecipientPage;
		private RecipientGroupFilterPage recipientGroupFilterPage;
		private RecipientGroupGeneralPage recipientGroupGeneralPage;
	}
}

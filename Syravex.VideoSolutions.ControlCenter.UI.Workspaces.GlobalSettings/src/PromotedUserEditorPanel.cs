/*
 * A promoted-user editor panel whose only content is one tab holding a general page, all built and
 * laid out by InitializeComponent. It adds no data binding or saving of its own, so any such
 * behavior comes from SitePagesEditor.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Syravex.VideoSolutions.ControlCenter.Shared;
	using Syravex.VideoSolutions.ControlCenter.Workspaces;
	using Syravex.VideoSolutions.ControlCenter.Core;
	
	/// <summary>
	/// Summary description for PromotedUserEditorPanel.
	/// </summary>
	public class PromotedUserEditorPanel : SitePagesEditor
	{
		/// <summary>
		/// Nesting is tab control, then tab page, then general page, each created and added in
		/// InitializeComponent.
		/// </summary>
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl controlCenterTabControl1;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv1;
		private PromotedUserGeneralPage promotedUserGeneralPage1;
		private System.ComponentModel.IContainer components;

		public PromotedUserEditorPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PromotedUserEditorPanel));
            this.controlCenterTabControl1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl();
            this.tabPageAdv1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.promotedUserGeneralPage1 = new PromotedUserGeneralPage();
            ((System.ComponentModel.ISupportInitialize)(this.controlCenterTabControl1)).BeginInit();
            this.controlCenterTabControl1.SuspendLayout();
            this.tabPageAdv1.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterTabControl1
            // 
            this.controlCenterTabControl1.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.controlCenterTabControl1, "controlCenterTabControl1");
            this.controlCenterTabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.controlCenterTabControl1.Controls.Add(this.tabPageAdv1);
            this.controlCenterTabControl1.FixedSingleBorderColor = System.Drawing.Color.Navy;
            this.controlCenterTabControl1.FocusOnTabClick = false;
            this.controlCenterTabControl1.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.controlCenterTabControl1.Name = "controlCenterTabControl1";
            this.controlCenterTabControl1.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.controlCenterTabControl1.ThemesEnabled = true;
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.Controls.Add(this.promotedUserGeneralPage1);
            this.tabPageAdv1.HelpID = null;
            resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.PageControlsDisabled = false;
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // promotedUserGeneralPage1
            // 
            resources.ApplyResources(this.promotedUserGeneralPage1, "promotedUserGeneralPage1");
            this.promotedUserGeneralPage1.HelpID = null;
            this.promotedUserGeneralPage1.Name = "promotedUserGeneralPage1";
            // 
            // PromotedUserEditorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterTabControl1);
            this.Name = "PromotedUserEditorPanel";
            this.Controls.SetChildIndex(this.controlCenterTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.controlCenterTabControl1)).EndInit();
            this.controlCenterTabControl1.ResumeLayout(false);
            this.tabPageAdv1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}

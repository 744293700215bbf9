namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class SiteGroupEditorPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroupEditorPanel));
            this.controlCenterTabControl1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl();
            this.tabPageAdv1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.siteGroupGeneralPage1 = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupGeneralPage();
            this.tabPageAdv2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.siteGroupSitesPage1 = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupSitesPage();
            this.tabPageAdv3 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.siteGroupPermissionsPage1 = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupPermissionsPage();
            ((System.ComponentModel.ISupportInitialize)(this.controlCenterTabControl1)).BeginInit();
            this.controlCenterTabControl1.SuspendLayout();
            this.tabPageAdv1.SuspendLayout();
            this.tabPageAdv2.SuspendLayout();
            this.tabPageAdv3.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterTabControl1
            // 
            this.controlCenterTabControl1.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.controlCenterTabControl1, "controlCenterTabControl1");
            this.controlCenterTabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.controlCenterTabControl1.Controls.Add(this.tabPageAdv1);
            this.controlCenterTabControl1.Controls.Add(this.tabPageAdv2);
            this.controlCenterTabControl1.Controls.Add(this.tabPageAdv3);
            this.controlCenterTabControl1.FixedSingleBorderColor = System.Drawing.Color.Navy;
            this.controlCenterTabControl1.FocusOnTabClick = false;
            this.controlCenterTabControl1.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.controlCenterTabControl1.Name = "controlCenterTabControl1";
            this.controlCenterTabControl1.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.controlCenterTabControl1.ThemesEnabled = true;
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.Controls.Add(this.siteGroupGeneralPage1);
            this.tabPageAdv1.HelpID = null;
            resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.PageControlsDisabled = false;
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // siteGroupGeneralPage1
            // 
            resources.ApplyResources(this.siteGroupGeneralPage1, "siteGroupGeneralPage1");
            this.siteGroupGeneralPage1.HelpID = null;
            this.siteGroupGeneralPage1.Name = "siteGroupGeneralPage1";
            // 
            // tabPageAdv2
            // 
            this.tabPageAdv2.Controls.Add(this.siteGroupSitesPage1);
            this.tabPageAdv2.HelpID = null;
            resources.ApplyResources(this.tabPageAdv2, "tabPageAdv2");
            this.tabPageAdv2.Name = "tabPageAdv2";
            this.tabPageAdv2.PageControlsDisabled = false;
            this.tabPageAdv2.ThemesEnabled = true;
            // 
            // siteGroupSitesPage1
            // 
            resources.ApplyResources(this.siteGroupSitesPage1, "siteGroupSitesPage1");
            this.siteGroupSitesPage1.HelpID = null;
            this.siteGroupSitesPage1.Name = "siteGroupSitesPage1";
            // 
            // tabPageAdv3
            // 
            this.tabPageAdv3.Controls.Add(this.siteGroupPermissionsPage1);
            this.tabPageAdv3.HelpID = null;
            resources.ApplyResources(this.tabPageAdv3, "tabPageAdv3");
            this.tabPageAdv3.Name = "tabPageAdv3";
            this.tabPageAdv3.PageControlsDisabled = false;
            this.tabPageAdv3.ThemesEnabled = true;
            // 
            // siteGroupPermissionsPage1
            // 
            resources.ApplyResources(this.siteGroupPermissionsPage1, "siteGroupPermissionsPage1");
            this.siteGroupPermissionsPage1.HelpID = null;
            this.siteGroupPermissionsPage1.Name = "siteGroupPermissionsPage1";
            // 
            // SiteGroupEditorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterTabControl1);
            this.Name = "SiteGroupEditorPanel";
            this.Controls.SetChildIndex(this.controlCenterTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.controlCenterTabControl1)).EndInit();
            this.controlCenterTabControl1.ResumeLayout(false);
            this.tabPageAdv1.ResumeLayout(false);
            this.tabPageAdv2.ResumeLayout(false);
            this.tabPageAdv3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTabControl controlCenterTabControl1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv2;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage tabPageAdv3;
        private Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupGeneralPage siteGroupGeneralPage1;
        private Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupSitesPage siteGroupSitesPage1;
        private Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupPermissionsPage siteGroupPermissionsPage1;
    }
}

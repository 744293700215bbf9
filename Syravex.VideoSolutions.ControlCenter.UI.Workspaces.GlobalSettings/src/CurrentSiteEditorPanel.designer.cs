namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class CurrentSiteEditorPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurrentSiteEditorPanel));
            this.m_siteTabControl = new Controls.ControlCenterTabControl();
            this.tabPageAdv1 = new Controls.ControlCenterEditorTabPage();
            this.tabPageAdv2 = new Controls.ControlCenterEditorTabPage();
            this.tabPageAdv3 = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.currentSiteGeneralPage1 = new CurrentSiteGeneralPage();
            this.siteMembershipPage1 = new CurrentSiteMembershipPage();
            this.multisiteTester1 = new MultisiteTester();
            ((System.ComponentModel.ISupportInitialize)(this.m_siteTabControl)).BeginInit();
            this.m_siteTabControl.SuspendLayout();
            this.tabPageAdv1.SuspendLayout();
            this.tabPageAdv2.SuspendLayout();
            this.tabPageAdv3.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_siteTabControl
            // 
            this.m_siteTabControl.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.m_siteTabControl, "m_siteTabControl");
            this.m_siteTabControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.m_siteTabControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_siteTabControl.Controls.Add(this.tabPageAdv1);
            this.m_siteTabControl.Controls.Add(this.tabPageAdv2);
            this.m_siteTabControl.Controls.Add(this.tabPageAdv3);
            this.m_siteTabControl.FixedSingleBorderColor = System.Drawing.Color.Navy;
            this.m_siteTabControl.FocusOnTabClick = false;
            this.m_siteTabControl.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_siteTabControl.Name = "m_siteTabControl";
            this.m_siteTabControl.TabPanelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.m_siteTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.m_siteTabControl.ThemesEnabled = true;
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(182)))), ((int)(((byte)(232)))));
            this.tabPageAdv1.Controls.Add(this.currentSiteGeneralPage1);
            this.tabPageAdv1.HelpID = null;
            resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.PageControlsDisabled = false;
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // tabPageAdv2
            // 
            this.tabPageAdv2.Controls.Add(this.siteMembershipPage1);
            this.tabPageAdv2.HelpID = null;
            resources.ApplyResources(this.tabPageAdv2, "tabPageAdv2");
            this.tabPageAdv2.Name = "tabPageAdv2";
            this.tabPageAdv2.PageControlsDisabled = false;
            this.tabPageAdv2.ThemesEnabled = true;
            // 
            // tabPageAdv3
            // 
            this.tabPageAdv3.Controls.Add(this.multisiteTester1);
            resources.ApplyResources(this.tabPageAdv3, "tabPageAdv3");
            this.tabPageAdv3.Name = "tabPageAdv3";
            this.tabPageAdv3.ThemesEnabled = true;
            // 
            // currentSiteGeneralPage1
            // 
            resources.ApplyResources(this.currentSiteGeneralPage1, "currentSiteGeneralPage1");
            this.currentSiteGeneralPage1.HelpID = null;
            this.currentSiteGeneralPage1.Name = "currentSiteGeneralPage1";
            // 
            // siteMembershipPage1
            // 
            resources.ApplyResources(this.siteMembershipPage1, "siteMembershipPage1");
            this.siteMembershipPage1.HelpID = null;
            this.siteMembershipPage1.MinimumSize = new System.Drawing.Size(344, 268);
            this.siteMembershipPage1.Name = "siteMembershipPage1";
            // 
            // multisiteTester1
            // 
            resources.ApplyResources(this.multisiteTester1, "multisiteTester1");
            this.multisiteTester1.HelpID = null;
            this.multisiteTester1.Name = "multisiteTester1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_siteTabControl);
            this.Name = "CurrentSiteEditorPanel";
            ((System.ComponentModel.ISupportInitialize)(this.m_siteTabControl)).EndInit();
            this.m_siteTabControl.ResumeLayout(false);
            this.tabPageAdv1.ResumeLayout(false);
            this.tabPageAdv2.ResumeLayout(false);
            this.tabPageAdv3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Controls.ControlCenterTabControl m_siteTabControl;
        private Controls.ControlCenterEditorTabPage tabPageAdv1;
        private Controls.ControlCenterEditorTabPage tabPageAdv2;
        private CurrentSiteMembershipPage siteMembershipPage1;
        private Workspaces.GlobalSettings.CurrentSiteGeneralPage currentSiteGeneralPage1;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv tabPageAdv3;
        private MultisiteTester multisiteTester1;
    }
}

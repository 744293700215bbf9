namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public partial class SiteGroupsEditorPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroupsEditorPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_multiSitesSiteGroupsBrowserPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupsBrowserPanel();
            this.m_messagePanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.MessagePagesEditorPanel();
            this.m_siteEditorPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteEditorPanel();
            this.m_siteGroupEditorPanel = new Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings.SiteGroupEditorPanel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_multiSitesSiteGroupsBrowserPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_messagePanel);
            this.splitContainer1.Panel2.Controls.Add(this.m_siteEditorPanel);
            this.splitContainer1.Panel2.Controls.Add(this.m_siteGroupEditorPanel);
            // 
            // m_multiSitesSiteGroupsBrowserPanel
            // 
            resources.ApplyResources(this.m_multiSitesSiteGroupsBrowserPanel, "m_multiSitesSiteGroupsBrowserPanel");
            this.m_multiSitesSiteGroupsBrowserPanel.HelpID = null;
            this.m_multiSitesSiteGroupsBrowserPanel.Name = "m_multiSitesSiteGroupsBrowserPanel";
            // 
            // m_messagePanel
            // 
            this.m_messagePanel.HelpID = null;
            resources.ApplyResources(this.m_messagePanel, "m_messagePanel");
            this.m_messagePanel.Name = "m_messagePanel";
            // 
            // m_siteEditorPanel
            // 
            this.m_siteEditorPanel.HelpID = null;
            resources.ApplyResources(this.m_siteEditorPanel, "m_siteEditorPanel");
            this.m_siteEditorPanel.Name = "m_siteEditorPanel";
            // 
            // m_siteGroupEditorPanel
            // 
            this.m_siteGroupEditorPanel.HelpID = null;
            resources.ApplyResources(this.m_siteGroupEditorPanel, "m_siteGroupEditorPanel");
            this.m_siteGroupEditorPanel.Name = "m_siteGroupEditorPanel";
            // 
            // SiteGroupsEditorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SiteGroupsEditorPanel";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

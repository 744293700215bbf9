namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class GlobalGroupsEditorPanel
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalGroupsEditorPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_multisitesUserGroupsBrowserPanel = new GlobalGroupsBrowserPanel();
            this.m_messagePanel = new MessagePagesEditorPanel();
            this.m_promotedUserEditorPanel = new PromotedUserEditorPanel();
            this.m_globalUserGroupEditorPanel = new GlobalGroupEditorPanel();
            this.m_globalUserEditorPanel = new GlobalUserEditorPanel();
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
            this.splitContainer1.Panel1.Controls.Add(this.m_multisitesUserGroupsBrowserPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_messagePanel);
            this.splitContainer1.Panel2.Controls.Add(this.m_promotedUserEditorPanel);
            this.splitContainer1.Panel2.Controls.Add(this.m_globalUserGroupEditorPanel);
            this.splitContainer1.Panel2.Controls.Add(this.m_globalUserEditorPanel);
            // 
            // m_multisitesUserGroupsBrowserPanel
            // 
            resources.ApplyResources(this.m_multisitesUserGroupsBrowserPanel, "m_multisitesUserGroupsBrowserPanel");
            this.m_multisitesUserGroupsBrowserPanel.HelpID = null;
            this.m_multisitesUserGroupsBrowserPanel.Name = "m_multisitesUserGroupsBrowserPanel";
            // 
            // m_messagePanel
            // 
            ((Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterUserControl)(this.m_messagePanel)).HelpID = null;
            resources.ApplyResources(this.m_messagePanel, "m_messagePanel");
            this.m_messagePanel.Name = "m_messagePanel";
            // 
            // m_promotedUserEditorPanel
            // 
            ((Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterUserControl)(this.m_promotedUserEditorPanel)).HelpID = null;
            resources.ApplyResources(this.m_promotedUserEditorPanel, "m_promotedUserEditorPanel");
            this.m_promotedUserEditorPanel.Name = "m_promotedUserEditorPanel";
            // 
            // m_globalUserGroupEditorPanel
            // 
            ((Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterUserControl)(this.m_globalUserGroupEditorPanel)).HelpID = null;
            resources.ApplyResources(this.m_globalUserGroupEditorPanel, "m_globalUserGroupEditorPanel");
            this.m_globalUserGroupEditorPanel.Name = "m_globalUserGroupEditorPanel";
            // 
            // m_globalUserEditorPanel
            // 
            ((Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterUserControl)(this.m_globalUserEditorPanel)).HelpID = null;
            resources.ApplyResources(this.m_globalUserEditorPanel, "m_globalUserEditorPanel");
            this.m_globalUserEditorPanel.Name = "m_globalUserEditorPanel";
            // 
            // GlobalGroupsEditorPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "GlobalGroupsEditorPanel";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private GlobalGroupsBrowserPanel m_multisitesUserGroupsBrowserPanel;
        private GlobalGroupEditorPanel m_globalUserGroupEditorPanel;
        private PromotedUserEditorPanel m_promotedUserEditorPanel;
        private GlobalUserEditorPanel m_globalUserEditorPanel;
        private MessagePagesEditorPanel m_messagePanel;
    }
}

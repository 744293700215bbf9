namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class SiteGroupSitesPage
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroupSitesPage));
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_sitesTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // m_sitesTreeView
            // 
            this.m_sitesTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.m_sitesTreeView, "m_sitesTreeView");
            this.m_sitesTreeView.HelpID = null;
            this.m_sitesTreeView.HideSelection = false;
            this.m_sitesTreeView.ImageList = this.imageList1;
            this.m_sitesTreeView.LeftImageIndices = null;
            this.m_sitesTreeView.LeftImageList = this.imageList1;
            this.m_sitesTreeView.Name = "m_sitesTreeView";
            this.m_sitesTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_sitesTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_sitesTreeView.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_sitesTreeView.Nodes2")))});
            this.m_sitesTreeView.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("m_sitesTreeView.SelectedNodes")));
            this.m_sitesTreeView.SelectionMode = null;
            this.m_sitesTreeView.ShowRootLines = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Site_Blue.png");
            // 
            // SiteGroupSitesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_sitesTreeView);
            this.Controls.Add(this.controlCenterLabel1);
            this.Name = "SiteGroupSitesPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView m_sitesTreeView;
        private System.Windows.Forms.ImageList imageList1;
    }
}

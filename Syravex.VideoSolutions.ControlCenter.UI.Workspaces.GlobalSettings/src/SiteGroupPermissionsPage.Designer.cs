namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    partial class SiteGroupPermissionsPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroupPermissionsPage));
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.m_globalGroupsTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.m_selectAllButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.m_selectNoneButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.SuspendLayout();
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // m_globalGroupsTreeView
            // 
            this.m_globalGroupsTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.m_globalGroupsTreeView, "m_globalGroupsTreeView");
            this.m_globalGroupsTreeView.CheckBoxes = true;
            this.m_globalGroupsTreeView.HelpID = null;
            this.m_globalGroupsTreeView.HideSelection = false;
            this.m_globalGroupsTreeView.ImageList = this.imageList1;
            this.m_globalGroupsTreeView.LeftImageIndices = null;
            this.m_globalGroupsTreeView.LeftImageList = this.imageList1;
            this.m_globalGroupsTreeView.Name = "m_globalGroupsTreeView";
            this.m_globalGroupsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes2")))});
            this.m_globalGroupsTreeView.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("m_globalGroupsTreeView.SelectedNodes")));
            this.m_globalGroupsTreeView.SelectionMode = null;
            this.m_globalGroupsTreeView.ShowRootLines = false;
            this.m_globalGroupsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.m_globalGroupsTreeView_AfterCheck);
            this.m_globalGroupsTreeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_globalGroupsTreeView_BeforeCheck);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "GlobalUserGroup.ico");
            this.imageList1.Images.SetKeyName(1, "GlobalUser.jpg");
            // 
            // m_selectAllButton
            // 
            resources.ApplyResources(this.m_selectAllButton, "m_selectAllButton");
            this.m_selectAllButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Default;
            this.m_selectAllButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_selectAllButton.HelpID = null;
            this.m_selectAllButton.IsMouseDown = false;
            this.m_selectAllButton.MinimumSize = new System.Drawing.Size(70, 23);
            this.m_selectAllButton.Name = "m_selectAllButton";
            this.m_selectAllButton.UseVisualStyle = false;
            this.m_selectAllButton.Click += new System.EventHandler(this.m_selectAllButton_Click);
            // 
            // m_selectNoneButton
            // 
            resources.ApplyResources(this.m_selectNoneButton, "m_selectNoneButton");
            this.m_selectNoneButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Default;
            this.m_selectNoneButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_selectNoneButton.HelpID = null;
            this.m_selectNoneButton.IsMouseDown = false;
            this.m_selectNoneButton.MinimumSize = new System.Drawing.Size(70, 23);
            this.m_selectNoneButton.Name = "m_selectNoneButton";
            this.m_selectNoneButton.UseVisualStyle = false;
            this.m_selectNoneButton.Click += new System.EventHandler(this.m_selectNoneButton_Click);
            // 
            // SiteGroupPermissionsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_selectNoneButton);
            this.Controls.Add(this.m_selectAllButton);
            this.Controls.Add(this.controlCenterLabel1);
            this.Controls.Add(this.m_globalGroupsTreeView);
            this.Name = "SiteGroupPermissionsPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView m_globalGroupsTreeView;
        private System.Windows.Forms.ImageList imageList1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_selectAllButton;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton m_selectNoneButton;
    }
}

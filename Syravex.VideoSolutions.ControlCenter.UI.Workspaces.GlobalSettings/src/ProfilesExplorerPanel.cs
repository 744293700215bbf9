/*
 * Shows a fixed two-node navigation tree of profile categories, General and Coverage, and reports
 * the user's choice by raising NavLinkSelectedEvent with the clicked node's text. The constructor
 * builds the designer controls and then fills the tree once. The selection handlers keep each
 * node's icon unchanged and forward the selection. The observer subject is accepted but ignored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class ProfilesExplorerPanel : ControlCenterUserControl, IObserver
    {
        #region Public Static Members
        /// <summary>
        /// Node captions, read from localized strings when the class is first used; the same text
        /// is what NavLinkSelectedEvent passes, so a listener can compare it against these fields.
        /// </summary>
        public static string GENERALPROFILES = AssemblyStrings.UserInterface.General;
        public static string COVERAGEPROFILES = AssemblyStrings.UserInterface.Coverage;
        #endregion

        #region Private Members
        private System.ComponentModel.IContainer components = null;
        private ControlCenterTreeView profilesTreeView;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Guards FillTreeView so that a repeated call does not add a second pair of root nodes.
        /// </summary>
        private bool profilesTreeViewIsInitialized = false;
        #endregion

        #region Events
        public delegate void NavLinkSelectedEventHandler(string strNodeName);
        public event NavLinkSelectedEventHandler NavLinkSelectedEvent;
        #endregion

        public ProfilesExplorerPanel()
        {
            InitializeComponent();

            FillTreeView(profilesTreeView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfilesExplorerPanel));
            this.profilesTreeView = new global::Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // profilesTreeView
            // 
            this.profilesTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.profilesTreeView, "profilesTreeView");
            this.profilesTreeView.HelpID = null;
            this.profilesTreeView.HideSelection = false;
            this.profilesTreeView.ImageList = this.imageList1;
            this.profilesTreeView.LeftImageIndices = null;
            this.profilesTreeView.LeftImageList = this.imageList1;
            this.profilesTreeView.Name = "profilesTreeView";
            this.profilesTreeView.SelectionMode = null;
            this.profilesTreeView.ShowRootLines = false;
            this.profilesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.videoQualityTreeView_AfterSelect);
            this.profilesTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.videoQualityTreeView_BeforeSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // ProfilesExplorerPanel
            // 
            this.Controls.Add(this.profilesTreeView);
            this.Name = "ProfilesExplorerPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        #region IObserver Members
        public ISubject Subject
        {
            set
            {
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds the General node with image 0 and then the Coverage node with image 1, in that
        /// order, and then sets the flag, so later calls do nothing.
        /// </summary>
        private void FillTreeView(ControlCenterTreeView treeControl)
        {
            if (!profilesTreeViewIsInitialized)
            {
                ControlCenterTreeNode generalNode = new ControlCenterTreeNode();
                generalNode.Text = GENERALPROFILES;
                generalNode.ImageIndex = 0;

                ControlCenterTreeNode coverageNode = new ControlCenterTreeNode();
                coverageNode.Text = COVERAGEPROFILES;
                coverageNode.ImageIndex = 1;

                treeControl.DoAddTreeNode(generalNode);
                treeControl.DoAddTreeNode(coverageNode);

                profilesTreeViewIsInitialized = true;
            }
        }
        #endregion

        #region Event Handlers
        private void videoQualityTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Copies the normal image into the selected image just before selection, so a selected
            // node keeps its own icon instead of the tree's default selected image.
            e.Node.SelectedImageIndex = e.Node.ImageIndex;
        }

        private void videoQualityTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes of other types are ignored, and nothing is raised when there are no
            // subscribers.
            ControlCenterTreeNode selectedNode = profilesTreeView.SelectedNode as ControlCenterTreeNode;
            if (selectedNode != null && NavLinkSelectedEvent != null)
            {
                NavLinkSelectedEvent(selectedNode.Text);
            }
        }
        #endregion
    }
}

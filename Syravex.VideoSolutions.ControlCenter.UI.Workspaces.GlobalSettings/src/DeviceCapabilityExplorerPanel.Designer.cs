using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for DeviceCapabilityExplorerPanel.
    /// </summary>
    public class DeviceCapabilityExplorerPanel : ControlCenterUserControl, IObserver
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private ControlCenterTreeView controlCenterTreeView;
        public static string TamperingDetection = AssemblyStrings.UserInterface.TamperingDetectionTab;
        public static string MotionDetection = AssemblyStrings.UserInterface.MotionDetectionTab;

        private System.Windows.Forms.ImageList imageList1;

        public DeviceCapabilityExplorerPanel()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            this.FillTreeView(this.controlCenterTreeView);
        }



        private void FillTreeView(ControlCenterTreeView treeControl)
        {
            ControlCenterTreeNode node = new ControlCenterTreeNode();
            node.Text = TamperingDetection;
            node.ImageIndex = 0;
            node.SelectedImageIndex = node.ImageIndex;
            treeControl.DoAddTreeNode(node);

            node = new ControlCenterTreeNode();
            node.Text = MotionDetection;
            node.ImageIndex = 1;
            node.SelectedImageIndex = node.ImageIndex;
            treeControl.DoAddTreeNode(node);
            
        }

        #region IObserver Members

        public ISubject Subject
        {
            set
            {
                
            }
        }
        public delegate void NavLinkSelectedEventHandler(string strNodeName);
        public event NavLinkSelectedEventHandler NavLinkSelectedEvent;

        private void controlCenterTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            System.Windows.Forms.TreeNode node = this.controlCenterTreeView.SelectedNode;
            if (node != null)
            {
                NavLinkSelectedEvent(node.Text);
            }
        }


        #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceCapabilityExplorerPanel));
            this.controlCenterTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // controlCenterTreeView
            // 
            this.controlCenterTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.controlCenterTreeView, "controlCenterTreeView");
            this.controlCenterTreeView.HelpID = null;
            this.controlCenterTreeView.HideSelection = false;
            this.controlCenterTreeView.ImageList = this.imageList1;
            this.controlCenterTreeView.LeftImageIndices = null;
            this.controlCenterTreeView.LeftImageList = this.imageList1;
            this.controlCenterTreeView.Name = "controlCenterTreeView";
            this.controlCenterTreeView.SelectionMode = null;
            this.controlCenterTreeView.ShowLines = false;
            this.controlCenterTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.controlCenterTreeView_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "CameraTampering.gif");
            this.imageList1.Images.SetKeyName(1, "MotionDetection.gif");
            // 
            // DeviceCapabilityExplorerPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterTreeView);
            this.Name = "DeviceCapabilityExplorerPanel";
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Builds a flat navigation tree with five entries: PTZ, recorder throughput, playback options,
 * recording options and alarm options. Each entry gets a localized label and an icon at a matching
 * index. When the selection changes, NavLinkSelectedEvent is raised with the selected node's
 * display text, so listeners tell sections apart by their text. The class implements IObserver,
 * but the Subject setter ignores its value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for GeneralSettingsExplorerPanel.
    /// </summary>

	public class GeneralSettingsExplorerPanel : ControlCenterUserControl, IObserver
	{
        #region Shorten strings
        /// <summary>
        /// These strings are read once, when the class is initialized. They are public so a handler
        /// of NavLinkSelectedEvent can compare the text it receives against them.
        /// </summary>
        public static string PTZ = AssemblyStrings.UserInterface.Ptz;
        public static string PlaybackOptions = AssemblyStrings.UserInterface.PlaybackOptions;
        public static string RecorderThroughput = AssemblyStrings.UserInterface.RecorderThroughput;
        public static string RecordingOptions = AssemblyStrings.UserInterface.RecordingOptions;
        public static string AlarmNotificationsOptions = AssemblyStrings.UserInterface.AlarmOptions;
        #endregion

        private System.ComponentModel.IContainer components;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView controlCenterTreeView;
        private System.Windows.Forms.ImageList m_smallIconList;
        
        #region Handler Registration

        /// <summary>
        /// Receives the node's display text, not an index or a key. Any listener therefore depends
        /// on the localized strings above.
        /// </summary>
        public delegate void NavLinkSelectedEventHandler(string strNodeName);

        public event NavLinkSelectedEventHandler NavLinkSelectedEvent;
        #endregion

        #region Constructor

        public GeneralSettingsExplorerPanel()
        {
            InitializeComponent();
            // Called after InitializeComponent, because the tree and its image list are created
            // there.
            FillTreeView(this.controlCenterTreeView);

        }
        #endregion

        #region Data Filling


        /// <summary>
        /// Nodes are added in display order. ImageIndex 0 to 4 line up with the image keys set in
        /// InitializeComponent, for example 3 is ManualRecording.png for recording options. Adding
        /// a node therefore needs an image at the next index.
        /// </summary>
        private void FillTreeView(ControlCenterTreeView treeControl)
        {
            ControlCenterTreeNode cctreenode = new ControlCenterTreeNode();
            cctreenode.Text = PTZ;
            cctreenode.ImageIndex = 0;
            cctreenode.SelectedImageIndex = 0;
            treeControl.DoAddTreeNode(cctreenode);

            ControlCenterTreeNode cctreenode2 = new ControlCenterTreeNode();
            cctreenode2.Text = RecorderThroughput;
            cctreenode2.ImageIndex = 1;
            cctreenode2.SelectedImageIndex = 1;
            treeControl.DoAddTreeNode(cctreenode2);

            ControlCenterTreeNode cctreenode3 = new ControlCenterTreeNode();
            cctreenode3.Text = PlaybackOptions;
            cctreenode3.ImageIndex = 2;
            cctreenode3.SelectedImageIndex = 2;
            treeControl.DoAddTreeNode(cctreenode3);

            ControlCenterTreeNode cctreenode4 = new ControlCenterTreeNode();
            cctreenode4.Text = RecordingOptions;
            cctreenode4.ImageIndex = 3;
            cctreenode4.SelectedImageIndex = 3;
            treeControl.DoAddTreeNode(cctreenode4);

            ControlCenterTreeNode cctreenode5 = new ControlCenterTreeNode();
            cctreenode5.Text = AlarmNotificationsOptions;
            cctreenode5.ImageIndex = 4;
            cctreenode5.SelectedImageIndex = 4;
            treeControl.DoAddTreeNode(cctreenode5);
        }

        /// <summary>
        /// Write-only property required by IObserver. The value passed in is discarded.
        /// </summary>
        public ISubject Subject
        {
            set { }
        }
        #endregion

        #region Handling events

        /// <summary>
        /// Wired to AfterSelect in InitializeComponent. It reads SelectedNode and skips raising the
        /// event when no node is selected.
        /// </summary>
        private void controlCenterTreeViewConfiguration_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            TreeNode selectedNode = controlCenterTreeView.SelectedNode;

            if (selectedNode != null)
            {
                // For example, selecting the fifth node passes the AlarmNotificationsOptions text.
                NavLinkSelectedEvent(selectedNode.Text);
            }
        }
        #endregion
        
        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposing components also releases m_smallIconList, which was created with that
            // container.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsExplorerPanel));
            this.controlCenterTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // controlCenterTreeView
            // 
            this.controlCenterTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.controlCenterTreeView, "controlCenterTreeView");
            this.controlCenterTreeView.HelpID = null;
            this.controlCenterTreeView.HideSelection = false;
            this.controlCenterTreeView.ImageList = this.m_smallIconList;
            this.controlCenterTreeView.LeftImageIndices = null;
            this.controlCenterTreeView.LeftImageList = this.m_smallIconList;
            this.controlCenterTreeView.Name = "controlCenterTreeView";
            this.controlCenterTreeView.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("controlCenterTreeView.SelectedNodes")));
            this.controlCenterTreeView.SelectionMode = null;
            this.controlCenterTreeView.ShowLines = false;
            this.controlCenterTreeView.ShowPlusMinus = false;
            this.controlCenterTreeView.ShowRootLines = false;
            this.controlCenterTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.controlCenterTreeViewConfiguration_AfterSelect);
            // 
            // m_smallIconList
            // 
            this.m_smallIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconList.ImageStream")));
            this.m_smallIconList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_smallIconList.Images.SetKeyName(0, "PTZTab16x16.png");
            this.m_smallIconList.Images.SetKeyName(1, "RecorderIcon.png");
            this.m_smallIconList.Images.SetKeyName(2, "Streamin-options-16x16_01.ico");
            this.m_smallIconList.Images.SetKeyName(3, "ManualRecording.png");
            this.m_smallIconList.Images.SetKeyName(4, "alarmOptions1.PNG");
            // 
            // GeneralSettingsExplorerPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlCenterTreeView);
            this.Name = "GeneralSettingsExplorerPanel";
            this.ResumeLayout(false);

        }
        #endregion
	}
}

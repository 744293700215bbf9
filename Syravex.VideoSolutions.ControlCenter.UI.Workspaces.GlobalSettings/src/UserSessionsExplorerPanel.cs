using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// This panel is the navigation tree for the sessions openend on the system.
    /// </summary>
    public class UserSessionsExplorerPanel : ControlCenterUserControl
    {
        #region Events and Delegates

        /// <summary>
        /// This event is raised when the user selects an item from the tree
        /// </summary>
        public event NavLinkSelectedEventHandler NavLinkSelectedEvent;

        /// <summary>
        /// Delegate definition for the navigation link selected event
        /// </summary>
        /// <param name="strNodeName">Name of the selected link</param>
        public delegate void NavLinkSelectedEventHandler(string strNodeName);

        #endregion Events and Delegates

        #region MemberVariables

        /// <summary>
        /// Session category
        /// </summary>               
        public static string USERSESSIONS = AssemblyStrings.UserInterface.UserSessions;
        /// <summary>
        /// Node names double as the node text raised by NavLinkSelectedEvent, so a listener has to
        /// compare against these same strings.
        /// </summary>
        public static string DEVICESESSIONS = "Push Notifications";
        public static string GENERALSETTINGS = AssemblyStrings.UserInterface.General;

        /// <summary>
        /// Session node in the tree view
        /// </summary>
        private TreeNode m_sessionsNode;
        /// <summary>
        /// Device node in the tree view
        /// </summary>
        private TreeNode m_devicesNode;

        /// <summary>
        /// General node in the tree view
        /// </summary>
        private TreeNode m_generalNode;

        /// <summary>
        /// Container.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The tree view for UserSessionsExplorerPanel
        /// </summary>
        private ControlCenterTreeView controlCenterTreeViewSessions;

        /// <summary>
        /// The List of Icons
        /// </summary>
        private ImageList m_iconList;

        /// <summary>
        /// The ExtendedLog object for UserSessionsExplorerPanel class.
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(UserSessionsExplorerPanel));

        #endregion MemberVariables

        #region Constructor

        /// <summary>
        /// Constructor for UserSessionsExplorerPanel
        /// </summary>
        public UserSessionsExplorerPanel()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region OnLoad

        private void UserSessionsExplorerPanel_Load(object sender, EventArgs e)
        {
            //Localize the Tree Control Panel
            LocalizeStrings();

            // Focus the tree
            controlCenterTreeViewSessions.Focus();

            // Expand all nodes
            controlCenterTreeViewSessions.ExpandAll();

            // Make sure the nodes are visible
            m_sessionsNode.EnsureVisible();
            // EnsureVisible dereferences the node, so all three nodes must exist under the keys
            // Sessions, Devices and General; LocalizeStrings leaves a missing node null.
            m_devicesNode.EnsureVisible();
            m_generalNode.EnsureVisible();

            // Select the first node 
            controlCenterTreeViewSessions.SelectedNode = m_sessionsNode;
        }

        #endregion OnLoad

        #region Events

        #region TreeView events

        /// <summary>
        /// The previously selected node's colours are reset to those of the sessions node, which is
        /// used as the reference for the default look.
        /// </summary>
        private void controlCenterTreeViewConfiguration_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // ResetTreeBeforeSelect
            if (controlCenterTreeViewSessions.SelectedNode != null && m_sessionsNode != null)
            {
                controlCenterTreeViewSessions.SelectedNode.BackColor = m_sessionsNode.BackColor;
                controlCenterTreeViewSessions.SelectedNode.ForeColor = m_sessionsNode.ForeColor;
            }
        }

        /// <summary>
        /// Tree view After Select event handler
        /// </summary>
        private void controlCenterTreeViewConfiguration_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Fire the event only if someone is listening

            TreeNode node = controlCenterTreeViewSessions.SelectedNode;
            // The event is raised only when a node is selected and at least one handler is
            // attached.
            if ((node != null) && (NavLinkSelectedEvent != null))
            {
                // The node text is passed on, and LocalizeStrings has already replaced it with the
                // localized or fixed label.
                NavLinkSelectedEvent(node.Text);
            }
        }

        #endregion TreeView events

        #endregion Events

        #region private methods

        /// <summary>
        /// Sets the localized strings to the panel
        /// </summary>
        private void LocalizeStrings()
        {
            // Nodes are found by the designer keys, and then renamed, so these lookups work only
            // once, on the first load.
            m_sessionsNode = controlCenterTreeViewSessions.Nodes["Sessions"];

            if (m_sessionsNode != null)
            {
                m_sessionsNode.Name = AssemblyStrings.UserInterface.UserSessions;
                m_sessionsNode.Text = AssemblyStrings.UserInterface.UserSessions;
                // Image indexes 0, 1 and 2 match the order of the icon list keys set in
                // InitializeComponent.
                m_sessionsNode.ImageIndex = 0;
                m_sessionsNode.SelectedImageIndex = 0;
            }

            m_devicesNode = controlCenterTreeViewSessions.Nodes["Devices"];

            if (m_devicesNode != null)
            {
                m_devicesNode.Name = DEVICESESSIONS;
                m_devicesNode.Text = DEVICESESSIONS;
                m_devicesNode.ImageIndex = 1;
                m_devicesNode.SelectedImageIndex = 1;
            }

            m_generalNode = controlCenterTreeViewSessions.Nodes["General"];

            if (m_generalNode != null)
            {
                m_generalNode.Name = AssemblyStrings.UserInterface.General;
                m_generalNode.Text = AssemblyStrings.UserInterface.General;
                m_generalNode.ImageIndex = 2;
                m_generalNode.SelectedImageIndex = 2;
            }
        }

        #endregion private methods

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsExplorerPanel));
            this.controlCenterTreeViewSessions = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.m_iconList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // controlCenterTreeViewSessions
            // 
            this.controlCenterTreeViewSessions.AllowMultiSelect = false;
            this.controlCenterTreeViewSessions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(226)))), ((int)(((byte)(243)))));
            resources.ApplyResources(this.controlCenterTreeViewSessions, "controlCenterTreeViewSessions");
            this.controlCenterTreeViewSessions.HelpID = null;
            this.controlCenterTreeViewSessions.HideSelection = false;
            this.controlCenterTreeViewSessions.ImageList = this.m_iconList;
            this.controlCenterTreeViewSessions.LeftImageIndices = null;
            this.controlCenterTreeViewSessions.LeftImageList = this.m_iconList;
            this.controlCenterTreeViewSessions.Name = "controlCenterTreeViewSessions";
            this.controlCenterTreeViewSessions.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("controlCenterTreeViewSessions.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("controlCenterTreeViewSessions.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("controlCenterTreeViewSessions.Nodes2")))});
            this.controlCenterTreeViewSessions.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("controlCenterTreeViewSessions.SelectedNodes")));
            this.controlCenterTreeViewSessions.SelectionMode = null;
            this.controlCenterTreeViewSessions.ShowRootLines = false;
            this.controlCenterTreeViewSessions.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.controlCenterTreeViewConfiguration_BeforeSelect);
            this.controlCenterTreeViewSessions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.controlCenterTreeViewConfiguration_AfterSelect);
            // 
            // m_iconList
            // 
            this.m_iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_iconList.ImageStream")));
            this.m_iconList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_iconList.Images.SetKeyName(0, "UserSessionExplorer.png");
            this.m_iconList.Images.SetKeyName(1, "PushNot.png");
            this.m_iconList.Images.SetKeyName(2, "");
            // 
            // UserSessionsExplorerPanel
            // 
            this.Controls.Add(this.controlCenterTreeViewSessions);
            this.Name = "UserSessionsExplorerPanel";
            this.Load += new System.EventHandler(this.UserSessionsExplorerPanel_Load);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

    }
}

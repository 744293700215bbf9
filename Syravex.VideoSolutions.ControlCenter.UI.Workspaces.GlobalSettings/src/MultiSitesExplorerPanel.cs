using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Represents the panel for displaying all sites to global user.
    /// </summary>
    public class MultiSitesExplorerPanel : ControlCenterPanel, ISubject
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The icons of the tree nodes.
        /// </summary>
        private System.Windows.Forms.ImageList m_iconList;

        /// <summary>
        /// The tree showing the multi sites nodes.
        /// </summary>
        private ControlCenterTreeView m_multiSitesTreeView;

        /// <summary>
        /// The controller of the panel.
        /// </summary>
        private MultiSitesPanelController m_multiSitesPanelController;

        /// <summary>
        /// The manager providing the multi sites data.
        /// </summary>
        private MultiSitesManager m_multiSitesManager;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiSitesExplorerPanel));
            this.m_iconList = new System.Windows.Forms.ImageList(this.components);
            this.m_multiSitesTreeView = new ControlCenterTreeView();
            this.SuspendLayout();
            // 
            // m_iconList
            // 
            this.m_iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_iconList.ImageStream")));
            this.m_iconList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_iconList.Images.SetKeyName(0, "SiteAdmin.gif");
            this.m_iconList.Images.SetKeyName(1, "MultiSites.gif");
            this.m_iconList.Images.SetKeyName(2, "GlobalUserGroup.ico");
            this.m_iconList.Images.SetKeyName(3, "SiteGroups.bmp");
            // 
            // m_multiSitesTreeView
            // 
            this.m_multiSitesTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.m_multiSitesTreeView, "m_multiSitesTreeView");
            this.m_multiSitesTreeView.HelpID = null;
            this.m_multiSitesTreeView.HideSelection = false;
            this.m_multiSitesTreeView.ImageList = this.m_iconList;
            this.m_multiSitesTreeView.LeftImageIndices = null;
            this.m_multiSitesTreeView.LeftImageList = this.m_iconList;
            this.m_multiSitesTreeView.Name = "m_multiSitesTreeView";
            this.m_multiSitesTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_multiSitesTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_multiSitesTreeView.Nodes1")))});
            this.m_multiSitesTreeView.SelectionMode = null;
            this.m_multiSitesTreeView.ShowRootLines = false;
            this.m_multiSitesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MultiSitesTreeView_AfterSelect);
            this.m_multiSitesTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.MultiSitesTreeView_BeforeSelect);
            // 
            // MultiSitesExplorerPanel
            // 
            this.Controls.Add(this.m_multiSitesTreeView);
            this.Name = "MultiSitesExplorerPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Instance of logger for the <see cref="MultiSitesExplorerPanel"/>
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();


        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSitesExplorerPanel"/> class.
        /// </summary>
        public MultiSitesExplorerPanel()
        {
            this.InitializeComponent();
            // The placeholder nodes loaded from resources are removed, so the tree stays empty
            // until site data has loaded.
            this.m_multiSitesTreeView.Nodes.Clear();
        }

        /// <summary>
        /// Initializes the specified manager.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="controller">The controller.</param>
        public void Initialize(MultiSitesManager manager, MultiSitesPanelController controller)
        {
            // The manager set here gets no DataInitialized subscription. Only the Subject setter
            // attaches that handler.
            this.m_multiSitesPanelController = controller;
            this.m_multiSitesManager = manager;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region ISubject Members

        /// <summary>
        /// Sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        public ISubject Subject
        {
            set
            {
                // The handler is detached from the previous manager before the new one is stored,
                // so a later DataInitialized from the old manager no longer refills this tree.
                // Setting the same manager twice still leaves exactly one subscription.
                if (this.m_multiSitesManager != null)
                {
                    this.m_multiSitesManager.DataInitialized -= new MultiSitesManager.DataInitializedEventHandler(m_multiSitesManager_DataInitialized);
                }

                // The value must be a MultiSitesManager. Any other ISubject throws
                // InvalidCastException, and null throws on the subscription below.
                this.m_multiSitesManager = (MultiSitesManager)value;
                this.m_multiSitesManager.DataInitialized += new MultiSitesManager.DataInitializedEventHandler(m_multiSitesManager_DataInitialized);
            }
        }

        /// <summary>
        /// This handler is raised when the manager has loaded all data. 
        /// Since this this is called from a thread other than the UI one, 
        /// we need to Invoke it back on the UI thread
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MultiSitesManager.MultiSiteDataEventArgs"/> instance containing the event data.</param>
        private void m_multiSitesManager_DataInitialized(object sender, MultiSitesManager.MultiSiteDataEventArgs e)
        {
            if (e.DataType == MultiSitesManager.LoadDataType.Sites)
            {
                if (this.InvokeRequired)
                {
                    DataInitializedCallback dataInitializedCallback = new DataInitializedCallback(this.m_multiSitesManager_DataInitialized);
                    // Invoke blocks the manager's thread until the tree is filled. The handler
                    // then runs again on the UI thread with the same sender and arguments and
                    // takes the else branch.
                    this.Invoke(dataInitializedCallback, new object[] { sender, e });
                }
                else
                {
                    // This branch runs only on the UI thread, so the tree control can be rebuilt
                    // directly. Loads of any data type other than Sites are ignored.
                    this.FillTreeView(this.m_multiSitesTreeView, this.m_multiSitesManager.GetTree(MultiSitesManager.MULTISITES_TREE));
                }
            }
        }

        private delegate void DataInitializedCallback(object sender, MultiSitesManager.MultiSiteDataEventArgs e);

        /// <summary>
        /// Fill a tree view with the nodes from the sites tree
        /// </summary>
        /// <param name="treeControl">The empty tree</param>
        /// <param name="tree">The tree data</param>
        private void FillTreeView(ControlCenterTreeView treeControl, DataNode tree)
        {
            // Each Sites load rebuilds the tree from scratch, so a repeated load replaces the
            // nodes instead of duplicating them.
            if (treeControl.Nodes.Count > 0)
            {
                // No node is chosen while the nodes are cleared (Mono moves the selection from
                // node to node as it removes them, .NET raises no AfterSelect then).
                treeControl.AfterSelect -= MultiSitesTreeView_AfterSelect;
                treeControl.Nodes.Clear();
                treeControl.AfterSelect += MultiSitesTreeView_AfterSelect;
            }

            // Only two levels are copied: the root's children and their direct children. Deeper
            // data nodes never appear in the tree.
            for (int dataNodeIndex = 0; dataNodeIndex < tree.Childs.Length; dataNodeIndex++)
            {
                DataNode curDataNode = tree.Childs[dataNodeIndex];
                ControlCenterTreeNode curTreeNode = new ControlCenterTreeNode();
                curTreeNode.Text = curDataNode.NodeName;
                curTreeNode.Tag = curDataNode;
                curTreeNode.ImageIndex = GetImageIndex(curDataNode);
                curTreeNode.SelectedImageIndex = curTreeNode.ImageIndex;
                // Top-level nodes are expanded so their children are visible as soon as the tree
                // is filled.
                curTreeNode.Expanded = true;

                for (int curDataChildNodeIndex = 0; curDataChildNodeIndex < curDataNode.Childs.Length; curDataChildNodeIndex++)
                {
                    DataNode curDataChildNode = curDataNode.Childs[curDataChildNodeIndex];
                    ControlCenterTreeNode curTreeNodeChild = new ControlCenterTreeNode();
                    curTreeNodeChild.Text = curDataChildNode.NodeName;
                    curTreeNodeChild.Tag = curDataChildNode;
                    curTreeNodeChild.ImageIndex = GetImageIndex(curDataChildNode);
                    curTreeNodeChild.SelectedImageIndex = curTreeNodeChild.ImageIndex;
                    curTreeNode.Nodes.Add(curTreeNodeChild);
                }
                treeControl.DoAddTreeNode(curTreeNode);
            }
        }

        /// <summary>
        /// The function determines the index of the icon according to the node type.
        /// </summary>
        /// <param name="node">Node to get icon for.</param>
        /// <returns>The index of the icon, or 0 when none fits.</returns>
        private int GetImageIndex(DataNode node)
        {
            int index;
            // NodeID doubles as the image index. For example, "2" with four images gives index 2,
            // while "7" or a non-numeric ID falls back to index 0 with a warning.
            if (int.TryParse(node.NodeID, out index) && 0 <= index && index < m_iconList.Images.Count)
            {
                return index;
            }

            this.m_logger.Warn(string.Format("Could not find the appropriate icon for node ID {0} in the 'm_iconList' images. Using default one.", node.NodeID));
            return 0;
        }

        #endregion ISubject Members

        /// <summary>
        /// This function ensures tha there is always a selected node.
        /// </summary>
        /// <param name="defaultNodeName">Node to get selected by default.</param>
        public void EnsureSelectedNode(string defaultNodeName)
        {
            string selectedNodeName = defaultNodeName;
            ControlCenterTreeNode selectedNode = m_multiSitesTreeView.SelectedNode as ControlCenterTreeNode;

            // A node that is already selected is left as it is, and defaultNodeName is then
            // ignored. The manager's first selected node takes precedence over defaultNodeName.
            if (null == selectedNode)
            {
                //This case is occurring after site data is loaded asynchronously.
                DataNode[] treeSelectedNodes = m_multiSitesManager.SelectedNodes(MultiSitesManager.MULTISITES_TREE);

                if (treeSelectedNodes.Length != 0)
                {
                    selectedNodeName = treeSelectedNodes[0].NodeName;
                }

                ControlCenterTreeNode nodeToSelect = null;

                if (null != m_multiSitesTreeView.Nodes && m_multiSitesTreeView.Nodes.Count > 0)
                {
                    // The search covers only the descendants of the first top-level node. That
                    // node itself and its siblings are never matched by name.
                    nodeToSelect = FindNode(m_multiSitesTreeView.Nodes[0] as ControlCenterTreeNode, selectedNodeName);
                }

                if (null != nodeToSelect)
                {
                    // Perform the repaint so the node is shown as selected
                    m_multiSitesTreeView.SelectedNode = nodeToSelect;
                }
                else
                {
                    // This one might occur when the user hasn't site permissions at all - so the tree is empty
                    if (null != m_multiSitesTreeView.Nodes && m_multiSitesTreeView.Nodes.Count > 0)
                    {
                        // When no name matches, the first top-level node is selected so a node
                        // remains selected whenever the tree is not empty.
                        m_multiSitesTreeView.SelectedNode = m_multiSitesTreeView.Nodes[0];
                    }
                }
            }
        }

        /// <summary>
        /// Browse through the tree until the node of the concrete name is found
        /// </summary>
        /// <param name="rootNode">Tree root to start from</param>
        /// <param name="strNodeName">The node to search for</param>
        /// <returns>Recursively calls itself to find the node, on failure - returns null</returns>
        private ControlCenterTreeNode FindNode(ControlCenterTreeNode rootNode, string strNodeName)
        {
            foreach (ControlCenterTreeNode item in rootNode.Nodes)
            {
                // Children are searched before the item itself. With duplicate names, the deepest
                // match under the earliest branch wins.
                if (item.Nodes.Count > 0)
                {
                    ControlCenterTreeNode result = FindNode(item, strNodeName);
                    if (null != result)
                        return result;
                }
                if (item.Text == strNodeName)
                {
                    return item;
                }
            }
            return null;
        }

        private void MultiSitesTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // This keeps the selected icon identical to the normal icon for the node being
            // selected.
            e.Node.SelectedImageIndex = e.Node.ImageIndex;
        }

        #region Explorer Panel event handlers

        /// <summary>
        /// Handles the AfterSelect event of the multiSitesTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void MultiSitesTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Disable the UI
            ParentWorkspace.Busy = true;

            // Show the waiting dialog
            ProgressBarStatus.OnProgressBarEvent(new ProgressBarEventArgs(this, true, AssemblyStrings.UserInterface.Waiting));

            // Busy and the progress bar are always reset in finally, even if an editor throws. The
            // exception is published instead of escaping the event handler.
            try
            {
                ControlCenterTreeNode theSelectedNode = this.m_multiSitesTreeView.SelectedNode as ControlCenterTreeNode;
                if (null != theSelectedNode)
                {
                    DataNode theSelectedDataNode = (DataNode)theSelectedNode.Tag;
                    if (null != theSelectedDataNode)
                    {
                        // NodeID selects both the editor here and the icon in GetImageIndex, so
                        // "0" to "3" must stay in step with the icon order set in
                        // InitializeComponent. Both "1" and "3" open the site groups editor, and
                        // any other ID falls back to the current site editor.
                        switch (theSelectedDataNode.NodeID)
                        {
                            // CurrentSite
                            case "0":
                                m_multiSitesPanelController.EditCurrentSite();
                                break;

                            // SiteGroups;
                            case "1":
                                m_multiSitesPanelController.EditSiteGroups();
                                break;

                            // Site;
                            case "3":
                                m_multiSitesPanelController.EditSiteGroups();
                                break;

                            // UserGroups:
                            case "2":
                                m_multiSitesPanelController.EditUserGroups();
                                break;

                            default:
                                m_multiSitesPanelController.EditCurrentSite();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
            finally
            {
                // Restore the default UI accessiblity
                ParentWorkspace.Busy = false;

                // Restore the progress bar
                ProgressBarStatus.Stop();
            }
        }

        #endregion Explorer Panel event handlers
    }
}

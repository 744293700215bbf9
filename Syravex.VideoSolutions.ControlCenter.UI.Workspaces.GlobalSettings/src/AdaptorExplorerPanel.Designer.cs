namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    using System;
    using UI.Controls;
    using System.Collections.Generic;
    using Framework.Common;
    using System.ComponentModel;
    using Syncfusion.Windows.Forms.Tools;
    using Syravex.VideoSolutions.Collections;
    using Syravex.VideoSolutions.ControlCenter.Core;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;

    /// <summary>
    /// Summary description for AdapterExplorerPanel.
    /// </summary>
    public class AdaptorExplorerPanel : ControlCenterUserControl, ISubject
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private global::System.ComponentModel.IContainer components;

        private global::System.Windows.Forms.ImageList m_iconList;
        private ControlCenterTreeView adaptorTreeView;
        private Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager m_adaptorManager;


        public AdaptorExplorerPanel()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(AdaptorExplorerPanel));
            this.m_iconList = new global::System.Windows.Forms.ImageList(this.components);
            this.adaptorTreeView = new ControlCenterTreeView();
            this.SuspendLayout();
            // 
            // m_iconList
            // 
            this.m_iconList.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_iconList.ImageStream")));
            this.m_iconList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.m_iconList.Images.SetKeyName(0, "Adapter.gif");
            // 
            // adaptorTreeView
            // 
            this.adaptorTreeView.AllowMultiSelect = false;
            resources.ApplyResources(this.adaptorTreeView, "adaptorTreeView");
            this.adaptorTreeView.HelpID = null;
            this.adaptorTreeView.HideSelection = false;
            this.adaptorTreeView.ImageList = this.m_iconList;
            this.adaptorTreeView.LeftImageIndices = null;
            this.adaptorTreeView.LeftImageList = this.m_iconList;
            this.adaptorTreeView.Name = "adaptorTreeView";
            this.adaptorTreeView.SelectionMode = null;
            this.adaptorTreeView.ShowRootLines = false;
            this.adaptorTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.adaptorTreeView_AfterSelect);
            this.adaptorTreeView.BeforeSelect += new global::System.Windows.Forms.TreeViewCancelEventHandler(this.adaptorTreeView_BeforeSelect);
            // 
            // AdaptorExplorerPanel
            // 
            this.Controls.Add(this.adaptorTreeView);
            this.Name = "AdaptorExplorerPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }



        #region ISubject Members

        public ISubject Subject
        {
            set
            {
                this.m_adaptorManager = (Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager)value;
                this.m_adaptorManager.DataInitialized += new Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager.DataInitializedEventHandler(this.m_adaptorManager_DataInitialized);
            }
        }

        private void FillTreeView(ControlCenterTreeView treeControl, Syravex.VideoSolutions.ControlCenter.Shared.DataNode tree)
        {
            ControlCenterTreeNode node;
            foreach (Syravex.VideoSolutions.ControlCenter.Shared.DataNode browser in tree.Childs)
            {
                node = new ControlCenterTreeNode();
                node.Text = browser.NodeName;
                node.Tag = browser;
                node.ImageIndex = 0;
                treeControl.DoAddTreeNode(node);
            }

            treeControl.Sort();
        }
        #endregion

        private void m_adaptorManager_DataInitialized(object sender, System.EventArgs e)
        {
            string AdapterTrees = Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager.ADAPTORS;

            this.FillTreeView(this.adaptorTreeView, this.m_adaptorManager.GetTree(AdapterTrees));

            if (this.adaptorTreeView.Nodes.Count > 0)
            {
                this.adaptorTreeView.SelectedNode = this.adaptorTreeView.Nodes[0];
            }
        }

        private void adaptorTreeView_BeforeSelect(object sender, global::System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            e.Node.SelectedImageIndex = e.Node.ImageIndex;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        private void adaptorTreeView_AfterSelect(object sender, global::System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                ControlCenterTreeNode node = (ControlCenterTreeNode)this.adaptorTreeView.SelectedNode;
                if (node != null)
                {
                    DataNode dataNode = node.Tag as DataNode;
                    if (dataNode != null)
                    {
                        List<DataNode> list = new List<DataNode>();
                        list.Add(dataNode);
                        this.m_adaptorManager.SetSelectionNodes(Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager.ADAPTORS, list);
                    }
                    else
                    {
                        this.m_adaptorManager.ClearSelectionNodes(Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager.ADAPTORS);
                    }
                }
            }
            catch (Exception ex)
            {
                Syravex.VideoSolutions.ControlCenter.Shared.UIExceptionManager.PublishNow(this, ex);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}

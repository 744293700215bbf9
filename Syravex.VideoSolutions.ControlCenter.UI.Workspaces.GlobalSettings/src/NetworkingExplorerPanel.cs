/*
 * Shows the networking settings categories as a flat tree and tells the networking manager which
 * category the user picked. The Subject setter swaps in a manager and moves the DataInitialized
 * subscription to it. When that event fires, or Refresh is called, the tree is rebuilt from the
 * manager's NETWORKINGSETTINGS tree. Each node carries its DataNode in Tag, and selecting a node
 * makes that DataNode the manager's only NETWORKINGSETTINGS selection. Subject must hold a manager
 * before Refresh or a selection, since both call into it.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Syravex.VideoSolutions.ControlCenter.Shared;
	using Syncfusion.Windows.Forms.Tools;
	using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
	using Syravex.VideoSolutions.ControlCenter.Core;

	/// <summary>
	/// Summary description for NetworkingExplorerPanel.
	/// </summary>
	public class NetworkingExplorerPanel : Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterUserControl, Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.IObserver
	{
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView networkingTreeView;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Set only through Subject, which keeps the DataInitialized handler attached to whichever
		/// manager is current.
		/// </summary>
		private NetworkingManager m_networkingManager;

		public NetworkingExplorerPanel()
		{
			InitializeComponent();	
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkingExplorerPanel));
			this.networkingTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// networkingTreeView
			// 
			this.networkingTreeView.AllowMultiSelect = false;
			resources.ApplyResources(this.networkingTreeView, "networkingTreeView");
		    this.networkingTreeView.HelpID = null;
			this.networkingTreeView.HideSelection = false;
			this.networkingTreeView.ImageList = this.imageList1;
			this.networkingTreeView.LeftImageIndices = null;
			this.networkingTreeView.LeftImageList = this.imageList1;
		    this.networkingTreeView.Name = "networkingTreeView";
			this.networkingTreeView.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("networkingTreeView.SelectedNodes")));
			this.networkingTreeView.SelectionMode = null;
			this.networkingTreeView.ShowRootLines = false;
			this.networkingTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.networkingTreeView_BeforeSelect);
			this.networkingTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.networkingTreeView_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
		    this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

		    this.imageList1.Images.SetKeyName(0, "");
		    this.imageList1.Images.SetKeyName(1, "");
		    this.imageList1.Images.SetKeyName(2, "");
		    this.imageList1.Images.SetKeyName(3, "NetworkQoS.png");
		    // 
			// NetworkingExplorerPanel
			// 
			this.Controls.Add(this.networkingTreeView);
			this.Name = "NetworkingExplorerPanel";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

        public ISubject Subject
		{
			set
			{
			    // Detach from the old manager first so that a replaced manager can no longer
			    // refill this panel; assigning null leaves no manager and no subscription.
			    if (m_networkingManager != null)
			    {
			        this.m_networkingManager.DataInitialized -= new Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.DataInitializedEventHandler(this.m_networkingManager_DataInitialized);
			    }
			    // A non-null subject that is not a NetworkingManager makes this cast throw
			    // InvalidCastException.
			    this.m_networkingManager = (NetworkingManager) value;
			    if (m_networkingManager != null)
			    {
			        this.m_networkingManager.DataInitialized += new Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.DataInitializedEventHandler(this.m_networkingManager_DataInitialized);
			    }
			}
		}

		private void networkingTreeView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Copying the normal image index into the selected one keeps a node's icon unchanged
			// when it is selected.
			e.Node.SelectedImageIndex = e.Node.ImageIndex;
		}

		private void networkingTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			Controls.ControlCenterTreeNode node = this.networkingTreeView.SelectedNode as Controls.ControlCenterTreeNode;
			if(node != null)
			{
				// Tag holds the DataNode stored by FillTreeView; a Tag of any other type makes
				// this cast throw.
				DataNode selDataNode = (DataNode)node.Tag;
			    if (selDataNode != null)
			    {
			        // Clearing before adding leaves exactly one selected node under this key, the
			        // one just clicked.
			        m_networkingManager.ClearSelectionNodes(Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.NETWORKINGSETTINGS);
			        m_networkingManager.AddSelectionNode(Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.NETWORKINGSETTINGS, selDataNode);
			    }
			}
		}

		private void FillTreeView( Controls.ControlCenterTreeView treeControl, DataNode tree)
		{
			// A rebuild replaces every existing node; only the direct children of tree are added,
			// not their descendants.
			if (treeControl.Nodes.Count > 0)
			{
				treeControl.Nodes.Clear();
			}
			foreach (DataNode dataNode in tree.Childs)
			{
                Controls.ControlCenterTreeNode treeNode =
                    new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeNode();
				treeNode.Text = dataNode.NodeName;
				treeNode.Tag = dataNode;
				// Nodes with a null name skip the icon choice.
				if (dataNode.NodeName != null) 
				{
                  
                    // The icon index follows the order of imageList1; for example a QOS node gets
                    // 3, the image keyed NetworkQoS.png. A name matching no constant keeps the
                    // default index.
                    if (dataNode.NodeName == Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.TIMESYNCHRONIZATION)
					{
                        treeNode.ImageIndex = 0;
					}	
					else if(dataNode.NodeName == Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.MAILSERVER)
					{
						treeNode.ImageIndex = 1;
					}
					else if (dataNode.NodeName == Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.INFRASTRUCTURE)
					{
						treeNode.ImageIndex = 2;
					}	
					else if (dataNode.NodeName == Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.QOS)
					{
						treeNode.ImageIndex = 3;
					}	
				}
				treeControl.DoAddTreeNode(treeNode);
			}
		}

		/// <summary>
		/// Fetches a fresh NETWORKINGSETTINGS tree on each call, so every refill reflects the
		/// manager's current data.
		/// </summary>
		private void m_networkingManager_DataInitialized()
		{
			FillTreeView(this.networkingTreeView, this.m_networkingManager.GetTree(Syravex.VideoSolutions.ControlCenter.Core.NetworkingManager.NETWORKINGSETTINGS));
		}

		public void Refresh()
		{
			m_networkingManager_DataInitialized();
		}
	}
}

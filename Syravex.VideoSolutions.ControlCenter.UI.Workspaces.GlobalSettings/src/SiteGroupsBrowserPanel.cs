/*
 * Shows the multisite configuration as a tree of site groups and sites, and lets the user add,
 * rename, remove and drag-move them while a site editor higher in the control tree shows the
 * selected node. The Subject setter binds a MultiSitesManager; when that manager reports loaded
 * site-group data, Populate rebuilds the tree recursively through PopulateWithGroup and then
 * restores the earlier selection by matching entities, not TreeNode instances. Toolbar buttons,
 * keyboard shortcuts, label edits and drops all call the manager's mutation methods, change the
 * tree nodes in place and mark the parent editor dirty. Populate and every handler dereference
 * m_multiSitesManager, so Subject must be set before any of them run.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Shared;


#endregion

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	/// <summary>
	/// Panel that takes its data from a MultiSitesManager given through the IObserver Subject
	/// property.
	/// </summary>
	public class SiteGroupsBrowserPanel : ControlCenterPanel, IObserver
	{
		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		private System.ComponentModel.IContainer components;
		private ParentBarItem parentBarItem;
		private ControlCenterXPToolbar controlCenterXPToolbar;
		private BarItem m_barItemAdd;
		private BarItem m_barItemRemove;
		private BarItem m_barItemEdit;
		private ControlCenterTreeView m_siteGroupsTreeView;
		private ImageList m_multisiteImageList;
		private ImageList m_menuIcons;
		private BarItem m_barItemRefresh;
		private ToolTip m_sitesTooltip;
		private MultiSitesManager m_multiSitesManager;
		/// <summary>
		/// True only while Populate runs, so that BeforeSelect and the Add handler skip the editor
		/// validation that a selection change would otherwise trigger.
		/// </summary>
		private bool m_skipValidation;
		/// <summary>
		/// Set by DragOver to the node under the pointer and read by DragDrop. A drop only happens
		/// after DragOver has accepted a non-null target.
		/// </summary>
		private TreeNode m_currentDestinationTreeNode;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Setting Subject to null unhooks the manager events and the editor save handler
				// before the components are released.
				Subject = null;
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteGroupsBrowserPanel));
			this.parentBarItem = new ParentBarItem();
			this.m_barItemAdd = new BarItem();
			this.m_menuIcons = new ImageList(this.components);
			this.controlCenterXPToolbar = new ControlCenterXPToolbar();
			this.m_barItemRemove = new BarItem();
			this.m_barItemEdit = new BarItem();
			this.m_barItemRefresh = new BarItem();
			this.m_siteGroupsTreeView = new ControlCenterTreeView();
			this.m_multisiteImageList = new ImageList(this.components);
			this.m_sitesTooltip = new ToolTip(this.components);
			this.SuspendLayout();
			// 
			// parentBarItem
			// 
			this.parentBarItem.CategoryIndex = -1;
			this.parentBarItem.ID = "View";
			resources.ApplyResources(this.parentBarItem, "parentBarItem");
			// 
			// m_barItemAdd
			// 
			this.m_barItemAdd.CategoryIndex = -1;
			this.m_barItemAdd.ID = "Add";
			resources.ApplyResources(this.m_barItemAdd, "m_barItemAdd");
			this.m_barItemAdd.ImageList = this.m_menuIcons;
			this.m_barItemAdd.LargeImageList = this.m_menuIcons;
			this.m_barItemAdd.Click += new System.EventHandler(this.m_barItemAdd_Click);
			// 
			// m_menuIcons
			// 
			this.m_menuIcons.ImageStream = ((ImageListStreamer)(resources.GetObject("m_menuIcons.ImageStream")));
			this.m_menuIcons.TransparentColor = Color.Transparent;
			this.m_menuIcons.Images.SetKeyName(0, "Add");
			this.m_menuIcons.Images.SetKeyName(1, "Remove");
			this.m_menuIcons.Images.SetKeyName(2, "Edit.ico");
			this.m_menuIcons.Images.SetKeyName(3, "Refresh.ico");
			// 
			// controlCenterXPToolbar
			// 
			this.controlCenterXPToolbar.BackgroundColor = new BrushInfo(GradientStyle.Vertical, Color.FromArgb(216, 232, 248), Color.FromArgb(152, 184, 248));
			resources.ApplyResources(this.controlCenterXPToolbar, "controlCenterXPToolbar");
			this.controlCenterXPToolbar.ForeColor = Color.White;
			this.controlCenterXPToolbar.Items.AddRange(new BarItem[] {
				this.m_barItemAdd,
				this.m_barItemRemove,
				this.m_barItemEdit,
				this.m_barItemRefresh});
			this.controlCenterXPToolbar.Name = "controlCenterXPToolbar";
			this.controlCenterXPToolbar.Style = VisualStyle.Office2003;
			// 
			// m_barItemRemove
			// 
			this.m_barItemRemove.CategoryIndex = -1;
			this.m_barItemRemove.ID = "Remove";
			resources.ApplyResources(this.m_barItemRemove, "m_barItemRemove");
			this.m_barItemRemove.ImageList = this.m_menuIcons;
			this.m_barItemRemove.LargeImageList = this.m_menuIcons;
			this.m_barItemRemove.Click += new System.EventHandler(this.m_barItemRemove_Click);
			// 
			// m_barItemEdit
			// 
			this.m_barItemEdit.CategoryIndex = -1;
			this.m_barItemEdit.ID = "Rename";
			resources.ApplyResources(this.m_barItemEdit, "m_barItemEdit");
			this.m_barItemEdit.ImageList = this.m_menuIcons;
			this.m_barItemEdit.Click += new System.EventHandler(this.m_barItemEdit_Click);
			// 
			// m_barItemRefresh
			// 
			this.m_barItemRefresh.CategoryIndex = -1;
			this.m_barItemRefresh.ID = "";
			resources.ApplyResources(this.m_barItemRefresh, "m_barItemRefresh");
			this.m_barItemRefresh.ImageList = this.m_menuIcons;
			this.m_barItemRefresh.Click += new System.EventHandler(this.m_barItemRefresh_Click);
			// 
			// m_siteGroupsTreeView
			// 
			this.m_siteGroupsTreeView.AllowDrop = true;
			this.m_siteGroupsTreeView.AllowMultiSelect = true;
			this.m_siteGroupsTreeView.BackColor = Color.FromArgb(223, 226, 243);
			resources.ApplyResources(this.m_siteGroupsTreeView, "m_siteGroupsTreeView");
			this.m_siteGroupsTreeView.HelpID = null;
			this.m_siteGroupsTreeView.HideSelection = false;
			this.m_siteGroupsTreeView.ImageList = this.m_multisiteImageList;
			this.m_siteGroupsTreeView.LeftImageIndices = null;
			this.m_siteGroupsTreeView.LeftImageList = this.m_multisiteImageList;
			this.m_siteGroupsTreeView.Name = "m_siteGroupsTreeView";
			this.m_siteGroupsTreeView.Nodes.AddRange(new TreeNode[] {
				((TreeNode)(resources.GetObject("m_siteGroupsTreeView.Nodes"))),
				((TreeNode)(resources.GetObject("m_siteGroupsTreeView.Nodes1")))});
			this.m_siteGroupsTreeView.SelectedNodes = ((ArrayList)(resources.GetObject("m_siteGroupsTreeView.SelectedNodes")));
			this.m_siteGroupsTreeView.SelectionMode = null;
			this.m_siteGroupsTreeView.ShowNodeToolTips = true;
			this.m_siteGroupsTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(this.m_siteGroupsTreeView_AfterLabelEdit);
			this.m_siteGroupsTreeView.DragDrop += new DragEventHandler(this.m_siteGroupsTreeView_DragDrop);
			this.m_siteGroupsTreeView.AfterSelect += new TreeViewEventHandler(this.m_siteGroupsTreeView_AfterSelect);
			this.m_siteGroupsTreeView.BeforeSelect += new TreeViewCancelEventHandler(this.m_siteGroupsTreeView_BeforeSelect);
			this.m_siteGroupsTreeView.KeyDown += new KeyEventHandler(this.m_siteGroupsTreeView_KeyDown);
			this.m_siteGroupsTreeView.ItemDrag += new ItemDragEventHandler(this.m_siteGroupsTreeView_ItemDrag);
			this.m_siteGroupsTreeView.DragOver += new DragEventHandler(this.m_siteGroupsTreeView_DragOver);
			// 
			// m_multisiteImageList
			// 
			this.m_multisiteImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("m_multisiteImageList.ImageStream")));
			this.m_multisiteImageList.TransparentColor = Color.Transparent;
			this.m_multisiteImageList.Images.SetKeyName(0, "SiteGroup_Blue.png");
			this.m_multisiteImageList.Images.SetKeyName(1, "Site_Blue.png");
			this.m_multisiteImageList.Images.SetKeyName(2, "Multisite_Blue.png");
			this.m_multisiteImageList.Images.SetKeyName(3, "Site_Green.png");
			this.m_multisiteImageList.Images.SetKeyName(4, "Site_Red.png");
			// 
			// SiteGroupsBrowserPanel
			// 
			this.Controls.Add(this.m_siteGroupsTreeView);
			this.Controls.Add(this.controlCenterXPToolbar);
			this.Name = "SiteGroupsBrowserPanel";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// The designer adds sample nodes from resources. They are cleared here so that only
		/// Populate fills the tree.
		/// </summary>
		public SiteGroupsBrowserPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Clear the tree view, we want to rebuilt it from the database
			m_siteGroupsTreeView.Nodes.Clear();

			// disable all buttons. They will be properly set when a SiteGroup is loaded.
			m_barItemRemove.Enabled = false;
			m_barItemEdit.Enabled = false;
		}

		#region IObserver Members

		public ISubject Subject
		{
			set
			{
				// The parent editor is looked up on every set. If the panel is not yet parented,
				// the save handler is simply not hooked or unhooked.
				ControlCenterEditor parent = EditorHelper.FindParentEditor(this);
				if (m_multiSitesManager != null)
				{
					m_multiSitesManager.DataInitialized -= m_multiSitesManager_DataInitialized;
					m_multiSitesManager.EntityChanged -= m_multiSitesManager_EntityChanged;

					if(parent != null)
						parent.EditSavedEvent -= EditSavedHandler;
				}
				
				// The cast throws when value is a different ISubject type. Null is allowed and
				// leaves the panel unbound.
				m_multiSitesManager = (MultiSitesManager)value;

				if (m_multiSitesManager != null)
				{
					m_multiSitesManager.DataInitialized += new MultiSitesManager.DataInitializedEventHandler(m_multiSitesManager_DataInitialized);
					m_multiSitesManager.EntityChanged += new MultiSitesManager.EntityChangedEventHandler(m_multiSitesManager_EntityChanged);

					if (parent != null)
						parent.EditSavedEvent += EditSavedHandler;
				}
			}
		}

		#endregion
		#region Population

		/// <summary>
		/// (Reload) the tree view content from the multisite db
		/// </summary>
		/// <param name="forceReload"></param>
		public void Populate(bool forceReload)
		{
			// Without forceReload, an already filled tree is kept as is. Only an empty tree is
			// loaded.
			if (!forceReload && m_siteGroupsTreeView.Nodes.Count > 0)	// Do not reload if we don't have to
				return;

			//save the selected nodes
			m_skipValidation = true;
			// The old TreeNode instances are thrown away by Clear, but their Tags are still used
			// after the rebuild to find the matching new nodes.
			ArrayList	selectedNodes = m_siteGroupsTreeView.SelectedNodes;
			m_siteGroupsTreeView.BeginUpdate();
			m_siteGroupsTreeView.Nodes.Clear();

			List<SiteGroupEntity> topLevelGroups = m_multiSitesManager.QueryTopLevelSiteGroups();

			// With no top-level group the tree stays empty and the user is warned. The fallback
			// selection below then has nothing to select.
			if (topLevelGroups.Count < 1)
			{
				m_logger.Error("There is no Site Group remaining. There should always be at least one.");
				NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.AtLeasetOneSiteGroup, MessageBoxIcon.Exclamation);
			}
			else
			{
				if (topLevelGroups.Count > 1)
				{
					m_logger.Error(String.Format("There should be exactly one top Site Group in the multisite config: there is {0}", topLevelGroups.Count));
				}

				// When several top-level groups exist, only the first one is shown, after logging
				// the count. The root gets image 2 instead of the group image 0 that
				// PopulateWithGroup sets.
				TreeNode newNode = PopulateWithGroup(null, topLevelGroups[0]);
				newNode.SelectedImageIndex = newNode.ImageIndex = 2;
				
				// Add it to the browser tree
				m_siteGroupsTreeView.Nodes.Add(newNode);					
			}
				
			m_siteGroupsTreeView.ExpandAll();
			m_siteGroupsTreeView.EndUpdate();

			// Restore the selection
			SelectNodesVisitor	visitor = new SelectNodesVisitor(selectedNodes);
			// SelectNodesVisitor finds the new node for each old selected node by group Id or site
			// Guid and collects the new instances.
			m_siteGroupsTreeView.VisitAll(visitor);
			m_siteGroupsTreeView.SelectedNodes = visitor.Selection;
			// When no earlier node could be matched, for example on first load, the root is
			// selected so that the editor always has something to show.
			if (m_siteGroupsTreeView.Nodes.Count > 0 && m_siteGroupsTreeView.SelectedNodes.Count == 0)
			{
				TreeNode treeNode = m_siteGroupsTreeView.Nodes[0];
				m_siteGroupsTreeView.SelectedNode = treeNode;
			}
			// Cleared only after the selection is restored, because setting the selection above
			// raises BeforeSelect.
			m_skipValidation = false;
		}
		#region Helper Methods

		// Recursively populate the tree from a SiteDescriptor node
		private TreeNode PopulateWithGroup(TreeNode parent, SiteGroupEntity siteGroup)
		{
			TreeNode newGroupNode = new TreeNode(siteGroup.Name);
			newGroupNode.Tag = siteGroup;
			newGroupNode.SelectedImageIndex = newGroupNode.ImageIndex = 0;

			// All sites are added before any child group, so under each group the sites are listed
			// first.
			List<BasicSiteEntity> children = m_multiSitesManager.QueryChildSites(siteGroup);
			foreach (BasicSiteEntity basicSite in children)
			{
				// A non-negative VMSiteId is shown after the name: a site "Lobby" with VMSiteId 3
				// reads "Lobby (3)". A negative id shows the name alone.
				String nodeText = basicSite.VMSiteId >= 0 ? String.Format("{0} ({1})", basicSite.Name, basicSite.VMSiteId) : basicSite.Name;
				TreeNode newNode = new TreeNode(nodeText);
				newNode.Tag = basicSite;
				// A LastSyncTime of -1 gets image 3 and no tooltip. Any other value is decoded
				// with DateTime.FromBinary, converted to local time and shown in the
				// not-synchronized tooltip next to image 4.
				if (basicSite.LastSyncTime == -1L)
				{
					newNode.SelectedImageIndex = newNode.ImageIndex = 3;
				}
				else
				{
					newNode.SelectedImageIndex = newNode.ImageIndex = 4;
					DateTime dt = DateTime.FromBinary(basicSite.LastSyncTime).ToLocalTime();
					newNode.ToolTipText = String.Format(AssemblyStrings.UserInterface.MultiSiteError_SiteNotSynchronized, dt.ToString());
				}
				newGroupNode.Nodes.Add(newNode);
			}

			// Now find the Sitegroups
			List<SiteGroupEntity> childGroups = m_multiSitesManager.QueryChildGroups(siteGroup, false);
			foreach (SiteGroupEntity childGroup in childGroups)
			{
				// The recursive call attaches the child node to newGroupNode through its parent
				// argument, so its return value is not needed here.
				PopulateWithGroup(newGroupNode, childGroup);
			}

			// Add it to the browser tree if we are not editing the root
			if(parent != null)
				parent.Nodes.Add(newGroupNode);
			return newGroupNode;
		}

		private ISiteEditor m_siteEditor = null;

		/// <summary>
		/// Walks up the Parent chain from this panel to the first control that implements
		/// ISiteEditor, and caches the result. When none is found it returns null and searches
		/// again on the next call, but callers use the result without a null check.
		/// </summary>
		private ISiteEditor SiteEditor
		{
			get
			{
				if (m_siteEditor == null)
				{
					Control parent = this;
					// Try to find the editor
					while (parent != null)
					{
						if (parent is ISiteEditor)
						{
							m_siteEditor = parent as ISiteEditor;
							break;
						}
						parent = parent.Parent;
					}
				}
				return m_siteEditor;
			}
		}

		/// <summary>
		/// This validate methods checks if the success state and other conditions, 
		/// not section validation. This is internal use only
		/// </summary>
		/// <returns></returns>
		private bool CanDeleteSelection()
		{
			// Removal rules: an empty selection is refused. Several nodes, or one group, are
			// allowed only if every selected node is a group and no site lies under them. A single
			// site is allowed unless it is the current site.
			bool isEnable = (m_siteGroupsTreeView.SelectedNodes.Count > 0);
			if (isEnable)
			{
				// This test also decides the group/site branch in m_barItemRemove_Click, so the
				// two must stay in step.
				if (m_siteGroupsTreeView.SelectedNodes.Count > 1 ||
					(m_siteGroupsTreeView.SelectedNodes.Count == 1 && (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Tag is SiteGroupEntity))
				{
					//if it is a mutiselect, no site must be selected
					foreach (TreeNode node in m_siteGroupsTreeView.SelectedNodes)
					{
						if (!(node.Tag is SiteGroupEntity))
						{
							isEnable = false;
							break;
						}
					}

					HasSiteVisitor visitor = new HasSiteVisitor();
					// VisitAllSelected walks the selected nodes. HasSiteVisitor keeps its flag
					// once it sees a site, so any site blocks the removal.
					m_siteGroupsTreeView.VisitAllSelected(visitor);
					if (visitor.HasSite)
					{
						isEnable = false;
					}
				}
				else  //single selection
				{
					if ((m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Tag is BasicSiteEntity)
					{
						BasicSiteEntity selectedSite = (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Tag as BasicSiteEntity;
						SiteEntity currentSite = m_multiSitesManager.GetCurrentSite(false);
						if (selectedSite != null && currentSite != null)
						{
							//check that this is not the current site, disable the remove button for this case
							isEnable = selectedSite.Guid.ToUpperInvariant() != currentSite.Guid.ToUpperInvariant();
						}
						else
						{
							// When the current site cannot be read, removing sites is disabled
							// altogether.
							isEnable = false;
						}
					}
				}
			}

			return isEnable;
		}

		private bool CanRenameSelection()
		{
			// Renaming requires exactly one selected node, and that node must be tagged with a
			// SiteGroupEntity.
			bool isEnable = m_siteGroupsTreeView.SelectedNodes.Count == 1;

            // only Site Groups can be renamed
            if (isEnable)
            {
                TreeNode selectedNode = m_siteGroupsTreeView.SelectedNode;
                if (!(selectedNode.Tag is SiteGroupEntity))
                {
                    isEnable = false;
                }
            }
            return isEnable;
		}
		#endregion

		private void m_multiSitesManager_EntityChanged(Object entity)
		{
			// A synchronization run on a worker thread reports the current site; the tree is
			// changed on the UI thread.
			if (InvokeRequired)
			{
				// BeginInvoke queues the call on the UI thread and returns at once, so the worker
				// thread does not wait for the tree update.
				BeginInvoke(new MultiSitesManager.EntityChangedEventHandler(m_multiSitesManager_EntityChanged), entity);
				return;
			}
			if (entity is SiteGroupEntity || entity is BasicSiteEntity)
			{
				// Update any node that has the same entity
				UpdateSiteGroupNodeVisitor visitor = new UpdateSiteGroupNodeVisitor(entity);
				// UpdateSiteGroupNodeVisitor renames the nodes that carry the same group Id or
				// site Guid. Other entity types are ignored here.
				m_siteGroupsTreeView.VisitAll(visitor);
			}
		}

		private void m_multiSitesManager_DataInitialized(object sender, MultiSitesManager.MultiSiteDataEventArgs e)
		{
			// Only site-group loads rebuild the tree. Other data types raised by the manager are
			// ignored.
			if (e.DataType == MultiSitesManager.LoadDataType.LoadSiteGroups)
			{
				if (InvokeRequired)
				{
					DataInitializedCallback dataInitializedCallback = new DataInitializedCallback(m_multiSitesManager_DataInitialized);
					// Invoke is synchronous: the raising thread waits until the UI thread has
					// finished Populate.
					Invoke(dataInitializedCallback, new Object[]{sender, e});
				}
				else
				{
					Populate(true);
				}
			}
		}

		private void EditSavedHandler(Object sender, EventArgs e)
		{
		}

		#endregion



		#region Event Management
		/// <summary>
		/// Refresh buttons' state
		/// </summary>
		private void RefreshButtons()
		{
			// Called after each selection change and after a drop. The Add button is never
			// disabled by this method.
			m_barItemRemove.Enabled = CanDeleteSelection();
			m_barItemEdit.Enabled = CanRenameSelection();
		}

		/// <summary>
		/// Add a site group as a child below the "browsed" the site group node
		/// </summary>
		private void m_barItemAdd_Click(object sender, EventArgs e)
		{
			// The editor must accept and keep its pending changes before a new group is created,
			// unless Populate is running.
			bool canCreateNewGroup = m_skipValidation || SiteEditor.ValidateAndPreserveData();
			if (canCreateNewGroup)
			{
				// Determine the parent group for this new group
				SiteGroupEntity parentGroup = null;
				TreeNode currentNode = m_siteGroupsTreeView.SelectedNode;
				// The first selected node decides the parent. If it is a site, the new group goes
				// under that site's parent group.
				if (m_siteGroupsTreeView.SelectedNodes.Count > 0)
				{
					TreeNode indexPairNode = m_siteGroupsTreeView.SelectedNodes[0] as TreeNode;
					if (indexPairNode.Tag is SiteGroupEntity)
					{
						parentGroup = indexPairNode.Tag as SiteGroupEntity;
					}
					else if (indexPairNode.Tag is BasicSiteEntity)
					{
						//the parent cannot be a site, putting in the parent group
						currentNode = indexPairNode.Parent;
						parentGroup = currentNode.Tag as SiteGroupEntity;
					}
				}

				// Now create the siteGroupDescriptor and update the GUI we add only a new group under a site group node
				SiteGroupEntity newSiteGroup = m_multiSitesManager.CreateSiteGroup(parentGroup);

				TreeNode newGroupNode = new TreeNode(newSiteGroup.Name);
				newGroupNode.Tag = newSiteGroup;
				newGroupNode.SelectedImageIndex = newGroupNode.ImageIndex = 0;
				// With no selection, parentGroup is null and the node goes under the root
				// Nodes[0], which must exist.
				if (parentGroup != null)
				{
					// There is a parent Node
					currentNode.Nodes.Add(newGroupNode);
				}
				else
				{
					// Add it to the browser tree
					m_siteGroupsTreeView.Nodes[0].Nodes.Add(newGroupNode);
				}

				// Select the added item and put it in edit mode so that the user can see and modify it
				m_siteGroupsTreeView.SelectedNode = newGroupNode;
				m_siteGroupsTreeView.SelectedNode.EnsureVisible();
				// Label editing is switched on only for this edit. AfterLabelEdit switches it off
				// again.
				m_siteGroupsTreeView.LabelEdit = true;
				newGroupNode.BeginEdit();

				// mark the editor as having unsaved changes.
				ControlCenterEditor parent = EditorHelper.FindParentEditor(this);
				// FindParentEditor is assumed to find an editor here. A panel without a parent
				// editor would throw at this line.
				parent.EditorDirty = true;
			}
		}

		private void m_barItemRemove_Click(object sender, EventArgs e)
		{
			// Checked again because the button state may be out of date, for example after a data
			// reload.
			if (!CanDeleteSelection()) return;
			bool isMultiSelect = false;
			if (m_siteGroupsTreeView.SelectedNodes.Count > 1 ||
					(m_siteGroupsTreeView.SelectedNodes.Count == 1 && (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Tag is SiteGroupEntity))
			{
				isMultiSelect = true;
			}

			String message;
			if (isMultiSelect)
			{
				//group(s)
				message = AssemblyStrings.UserInterface.ConfirmDeleteSiteGroup.Format(m_siteGroupsTreeView.SelectedNodes.Count);
				// The confirmation for groups includes the number of selected nodes.
				if (NonFocusMsgBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					return;

			}
			else
			{
				//site
				message = String.Format(AssemblyStrings.UserInterface.ConfirmDeleteSite.InterpretEscCharacters(), (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Text);

				if (NonFocusMsgBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Stop) != DialogResult.Yes)
					return;
			}

			//select the previous in the panel
			TreeNode prev = (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).PrevNode;
			while (prev != null && m_siteGroupsTreeView.SelectedNodes.Contains(prev)) prev = prev.PrevNode;
			if (prev == null) prev = (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Parent; 
			// erase form content
			SiteEditor.EditData(string.Empty);
			
			// Select the parent node and remove the current node from it's parent.
			if (isMultiSelect)
			{
				//group(s)
				foreach (TreeNode node in m_siteGroupsTreeView.SelectedNodes)
				{
					SiteGroupEntity siteGroup = node.Tag as SiteGroupEntity;

					// Nodes whose Tag is not a group are still removed from the tree, but the
					// manager is not asked to delete anything for them.
					if (siteGroup != null)
					{
						m_multiSitesManager.Delete(siteGroup);
					}
					// The node is removed from its parent's node collection.
					node.Remove();
				}
			}
			else
			{
				//site
				TreeNode node = (TreeNode)m_siteGroupsTreeView.SelectedNodes[0];
				BasicSiteEntity s = node.Tag as BasicSiteEntity;

				if (s != null)
				{
					m_multiSitesManager.Delete(s);
				}
				node.Remove();
			}

			// prev is null only when the removed node had no previous sibling and no parent.
			if (prev != null)
			{
				m_siteGroupsTreeView.SelectedNode = prev;
			}
			else
			{
				// This normally shouldn't happen
				m_logger.Error("There is no Site Group remaining. There should always be at least one.");
			}

			// mark the editor as having unsaved changes.
			ControlCenterEditor parent = EditorHelper.FindParentEditor(this);
			parent.EditorDirty = true;
		}

		private void m_barItemEdit_Click(object sender, EventArgs e)
		{
			if (CanRenameSelection())
			{
				// The node is scrolled into view first so that the in-place edit box is visible.
				m_siteGroupsTreeView.SelectedNode.EnsureVisible();
				m_siteGroupsTreeView.LabelEdit = true;
				m_siteGroupsTreeView.SelectedNode.BeginEdit();
			}
		}

		private void m_barItemRefresh_Click(object sender, EventArgs e)
		{
			m_logger.Info("User requested to Refresh the Site Groups view");

            // Does any edits need to be saved?
            ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
            if (editor == null)
            {
                m_logger.Error("The Editor was not set in the Site group Browser. Refresh aborted.");
                return;
            }
            // Unsaved edits are offered for saving first. Cancelling that prompt aborts the
            // refresh.
            bool isDirty = editor.EditorDirty;
            if (isDirty)
            {
                CancelEventArgs c = new CancelEventArgs();
                editor.AskToSave(sender, c);
                if (c.Cancel)
                {
                    return;
                }
            }

            // Now do the refresh
            try
            {
                // Synchronize the database
                m_multiSitesManager.Synchronize();
                // Synchronize runs first, then LoadSiteGroupData. Failures are only logged and the
                // user sees no message.
                m_multiSitesManager.LoadSiteGroupData();
            }
            catch (Exception exception)
            {
                m_logger.Error("Could not reload the multisite data.", exception);
            }

		}

		private void m_siteGroupsTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if (e.Cancel) return;

			// Selection changes caused by expanding or collapsing a node are always cancelled.
			if (e.Action == TreeViewAction.Collapse || e.Action == TreeViewAction.Expand)
			{
				e.Cancel = true;
				return;
			}

			//position the editor with the content of this node
			bool canEdit = m_skipValidation || SiteEditor.ValidateAndPreserveData();
			if (canEdit)
			{
				// A multi-selection shows a notice in the editor instead of data, as does a single
				// node with a null Tag.
				if (m_siteGroupsTreeView.SelectedNodes.Count != 1)
				{
					SiteEditor.EditData(AssemblyStrings.UserInterface.CannotEditManyItems);
				}
				else
				{
					Object siteGroupEntity = (m_siteGroupsTreeView.SelectedNodes[0] as TreeNode).Tag;
					if (siteGroupEntity == null)
					{
						SiteEditor.EditData(AssemblyStrings.UserInterface.CannotEditItem);
					}
					else
					{
						SiteEditor.EditData(siteGroupEntity);
					}
				}
			}
			e.Cancel = !canEdit;
		}

		private void m_siteGroupsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			RefreshButtons();
		}

		private void m_siteGroupsTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			// Insert, Delete and F2 without modifiers act like Add, Remove and Rename, but only
			// while that button is enabled.
			if (e.KeyCode == Keys.Insert && e.Modifiers == 0 && m_barItemAdd.Enabled)
			{
				m_barItemAdd.PerformClick();
			}
			else if (e.KeyCode == Keys.Delete && e.Modifiers == 0 && m_barItemRemove.Enabled)
			{
				m_barItemRemove.PerformClick();
			}
			else if (e.KeyCode == Keys.F2 && e.Modifiers == 0 && m_barItemEdit.Enabled)
			{
				m_barItemEdit.PerformClick();
			}
		}

		private void m_siteGroupsTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.CancelEdit)
			{
				return;
			}

			// e.Label is null when the user did not change the text, so the node's current text is
			// used. Surrounding spaces are trimmed: "  North  " becomes "North".
			String newName = e.Label != null ? e.Label.Trim() : e.Node.Text.Trim();
			bool updateName = true;
			
			// The name is rejected when it is unchanged, empty after trimming, or longer than 100
			// characters; each rejection except an unchanged name shows a message.
			if (newName == e.Node.Text)
			{
				updateName = false;
			}
			else if (newName == String.Empty)
			{
				NonFocusMsgBox.Show(this, AssemblyStrings.Warning.YouNeedToEnterAValue, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                updateName = false;
			}
			else if (newName.Length > 100)
			{
				NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.NameTooLong, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                updateName = false;
			}

			if (updateName && e.Node.Tag is SiteGroupEntity)
			{
				//rename and update
				SiteGroupEntity siteGroup = e.Node.Tag as SiteGroupEntity;
				m_multiSitesManager.Rename(siteGroup, newName);
				// mark the editor as having unsaved changes.
				ControlCenterEditor parent = EditorHelper.FindParentEditor(this);
				parent.EditorDirty = true;
				// Let the editor refresh it's content
				SiteEditor.EditData(m_siteGroupsTreeView.SelectedNode.Tag);
			}

			// Cancelling the edit makes the tree keep the old text for rejected names.
			e.CancelEdit = !updateName;
			m_siteGroupsTreeView.LabelEdit = false;
		}


		#region Drag&Drop

		private void m_siteGroupsTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			try
			{
				Object selectedList = m_siteGroupsTreeView.SelectedNodes;
				// Any selected node with a null Tag stops the drag before it starts.
				foreach (Object item in (selectedList as ArrayList))
				{
					if ((item as TreeNode).Tag == null)
						return;
				}
				// The selection ArrayList itself is the drag data, so DragOver and DragDrop read
				// it by the ArrayList type.
				m_siteGroupsTreeView.DoDragDrop(selectedList, DragDropEffects.Move);
			}
			catch (System.Exception ex)
			{
				UIExceptionManager.PublishNow(this, ex);
			}
		}

		private void m_siteGroupsTreeView_DragOver(object sender, DragEventArgs e)
		{
			bool result = true;
			if (e.Data.GetDataPresent(typeof(ArrayList)))
			{
				ArrayList nodesToMove = (ArrayList)e.Data.GetData(typeof(ArrayList));
                // Drag coordinates are in screen space and must be converted before the tree can
                // find the node at that point.
                Point p = m_siteGroupsTreeView.PointToClient(new Point(e.X, e.Y));
				m_currentDestinationTreeNode = m_siteGroupsTreeView.GetNodeAt(p);

				if (!CanMove(nodesToMove, m_currentDestinationTreeNode))
					result = false;
			}
			else
			{
				result = false;
			}
			// The hovered node is selected while dragging, which raises BeforeSelect and its
			// editor validation on each change.
			m_siteGroupsTreeView.SelectedNode = m_currentDestinationTreeNode;
			if (result)
			{
				e.Effect = DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void m_siteGroupsTreeView_DragDrop(object sender, DragEventArgs e)
		{
			m_siteGroupsTreeView.BeginUpdate();
			if (e.Data.GetDataPresent(typeof(ArrayList)))
			{
				ArrayList nodesToMove = (ArrayList)e.Data.GetData(typeof(ArrayList));
				// MoveNodes checks CanMove again, so a stale or invalid target changes nothing.
				MoveNodes(nodesToMove, m_currentDestinationTreeNode);
				m_siteGroupsTreeView.SelectedNodes = nodesToMove;
				// The target is expanded so that the moved nodes are visible.
				m_currentDestinationTreeNode.Expand();
				RefreshButtons();

				// mark the editor as having unsaved changes.
				ControlCenterEditor parent = EditorHelper.FindParentEditor(this);
				parent.EditorDirty = true;
			}
			m_siteGroupsTreeView.EndUpdate();
		}


		private bool CanMove(ArrayList nodes, TreeNode destination)
		{
			// A drop target must exist. It cannot be one of the moved nodes or the current parent
			// of any of them.
			if (destination == null) return false;

			foreach (TreeNode node in nodes)
			{
				if (node.Parent == destination || node == destination)
				{
					return false;
				}
			}

			// An untagged target accepts only groups. A tagged target must be a SiteGroupEntity.
			if ((destination.Tag == null && !AreAllGroups(nodes)) ||
					(destination.Tag != null && !(destination.Tag is SiteGroupEntity)))
			{
				return false;
			}

			//Check that no Site Group is selected on a parent node
			foreach (TreeNode node in nodes)
			{
				// The target must not lie inside any moved node. Dragging group G onto its
				// grandchild finds G while walking up and is refused, which prevents a cycle.
				for (TreeNode parent = destination.Parent; parent != null; parent = parent.Parent)
				{
					if (node == parent)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns true for an empty list, as no node fails the test.
		/// </summary>
		private bool AreAllGroups(ArrayList nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (!(node.Tag is SiteGroupEntity))
				{
					return false;
				}

			}
			return true;
		}

		private void MoveNodes(ArrayList sourceNodes, TreeNode destinationNode)
		{
			if (CanMove(sourceNodes, destinationNode))
			{
				SiteGroupEntity siteGroup = destinationNode.Tag as SiteGroupEntity;
				foreach (TreeNode sourceNode in sourceNodes)
				{
					BasicSiteEntity site = sourceNode.Tag as BasicSiteEntity;
					SiteGroupEntity group = sourceNode.Tag as SiteGroupEntity;
					if (site == null && group == null)
					{
						// Only sites and site groups can be moved
						continue;
					}

					// Under an untagged target siteGroup is null, so sites are skipped there and
					// groups are moved with a null parent group.
					if (siteGroup != null || site == null)   /*make sure that we have a valid destination*/
					{
						// A TreeNode can be in only one collection. Adding it while it still has a
						// parent throws, so it is removed first.
						sourceNode.Remove();
						destinationNode.Nodes.Add(sourceNode);
						if (site != null)
						{
							m_multiSitesManager.Move(site, siteGroup);
						}
						else if (group != null)
						{
							m_multiSitesManager.Move(group, siteGroup);
						}
					}
				}
			}
		}

		#endregion

		#endregion


		#region Tree visitors

		/// <summary>
		/// The flag stays set once any site has been seen, so Visit keeps returning true for every
		/// node after that.
		/// </summary>
		private class HasSiteVisitor : ITreeNodeVisitor
		{
			bool m_hasSite = false;
			public bool HasSite
			{
				get { return m_hasSite; }
			}

			public bool Visit(System.Windows.Forms.TreeNode node)
			{
				if (node.Tag is BasicSiteEntity)
				{
					m_hasSite = true;
				}
				return m_hasSite;
			}
		}

		/// <summary>
		/// Matches the nodes of the earlier tree against the rebuilt tree by entity identity and
		/// collects the new instances.
		/// </summary>
		private class SelectNodesVisitor : ITreeNodeVisitor
		{
			List<TreeNode> m_nodes = new List<TreeNode>();
			List<TreeNode> m_selected = new List<TreeNode>();
			int nbMatched = 0;

			public SelectNodesVisitor(ArrayList nodes)
			{
				foreach (TreeNode node in nodes)
				{
					m_nodes.Add(node);
				}
			}

			public ArrayList Selection
			{
				get
				{
					return new ArrayList(m_selected);
				}
			}

			#region ITreeNodeVisitor Members

			public bool Visit(TreeNode node)
			{
				foreach (TreeNode toSelect in m_nodes)
				{
					if (SameNode(node, toSelect))
					{
						if (toSelect.Parent != null)
							toSelect.Parent.Expand();
						toSelect.EnsureVisible();
						m_selected.Add(node);  //a newly created instance is inserted
						nbMatched++;
						break;
					}
				}
				// Returns true once every earlier node has been matched.
				return nbMatched == m_nodes.Count;
			}

			#endregion
			/// <summary>
			/// Groups with a negative Id are matched by node text; other groups by Id; sites by
			/// exact, case-sensitive Guid. Mixed or untagged nodes never match.
			/// </summary>
			private bool SameNode(TreeNode candidate, TreeNode toSelect)
			{
				if (candidate.Tag != null && toSelect.Tag != null)
				{
					if (candidate.Tag is SiteGroupEntity && toSelect.Tag is SiteGroupEntity)
					{
						if ((toSelect.Tag as SiteGroupEntity).Id < 0)
						{
							return candidate.Text == toSelect.Text;
						}
						else
						{
							return (candidate.Tag as SiteGroupEntity).Id == (toSelect.Tag as SiteGroupEntity).Id;
						}
					}
					else if (candidate.Tag is BasicSiteEntity && toSelect.Tag is BasicSiteEntity)
					{
						return (candidate.Tag as BasicSiteEntity).Guid == (toSelect.Tag as BasicSiteEntity).Guid;
					}
				}
				return false;
			}
		}

		private class UpdateSiteGroupNodeVisitor : ITreeNodeVisitor
		{
			Object m_searchedEntity;

			public UpdateSiteGroupNodeVisitor(Object entity)
			{
				m_searchedEntity = entity;
			}

			#region ITreeNodeVisitor Members

			public bool Visit(TreeNode node)
			{
				// The runtime types must be equal, so an entity of a derived type does not match a
				// node tagged with the base type.
				if (node.Tag != null && node.Tag.GetType() == m_searchedEntity.GetType())
				{
					BasicSiteEntity basicSite = node.Tag as BasicSiteEntity;
					SiteGroupEntity group = node.Tag as SiteGroupEntity;
					if (basicSite != null)
					{
						if (basicSite.Guid == (m_searchedEntity as BasicSiteEntity).Guid)
						{
							// A site node gets its plain Name here, without the VMSiteId suffix
							// that PopulateWithGroup adds.
							node.Text = basicSite.Name;
							return true;
						}
					}
					else if (group != null)
					{
						if (group.Id == (m_searchedEntity as SiteGroupEntity).Id)
						{
							node.Text = group.Name;
							return true;
						}
					}
					else
					{
						m_logger.Error("Unexpected type found in UpdateSiteGroupNodeVisitor.");
					}

				}
				return false;
			}

			#endregion
		}
		#endregion
        #region Delegates
        /// <summary>
        /// Same signature as m_multiSitesManager_DataInitialized, so the handler can be passed to
        /// Invoke.
        /// </summary>
        private delegate void DataInitializedCallback(Object sender, MultiSitesManager.MultiSiteDataEventArgs e);
        #endregion
    }
}

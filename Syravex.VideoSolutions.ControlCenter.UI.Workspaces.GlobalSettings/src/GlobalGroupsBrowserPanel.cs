/*
 * Shows global groups as root nodes of a tree, with each group's users as child nodes, and lets
 * the user create, rename, delete, move and copy them. The data comes from a MultiSitesManager
 * handed in through Subject, which must be set before Populate or any edit handler runs, since
 * they use it without a null check. When the manager reports that global groups were loaded, the
 * tree is rebuilt on the UI thread. Selecting a node first validates the parent site editor, then
 * hands it the node's entity or a message string. Every change is sent to the manager and marks
 * the parent ControlCenterEditor dirty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syncfusion.Drawing;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// A user control that observes a MultiSitesManager. Every tree node carries its entity in Tag:
    /// a GlobalGroupEntity for root nodes and a GlobalUserEntity for child nodes. All enabling,
    /// deleting, renaming and drag rules work by inspecting those Tags.
    /// </summary>
    public class GlobalGroupsBrowserPanel : ControlCenterUserControl, Syravex.VideoSolutions.ControlCenter.UI.Framework.Common.IObserver
    {
        private System.ComponentModel.IContainer components;

        private ParentBarItem parentBarItem;
        private ControlCenterXPToolbar controlCenterXPToolbar;
        private BarItem m_barItemAdd;
        private BarItem m_barItemRemove;
        private BarItem m_barItemEdit;
        /// <summary>
        /// Root nodes are groups and their children are users; the tree is never deeper than two
        /// levels. Multiple selection is read through SelectedNodes, an ArrayList of TreeNode.
        /// </summary>
        private ControlCenterTreeView m_globalGroupsTreeView;
        /// <summary>
        /// Images are indexed as 0 for group nodes and 1 for user nodes, both for ImageIndex and
        /// SelectedImageIndex.
        /// </summary>
        private System.Windows.Forms.ImageList m_multisiteImageList;
        private ImageList m_menuIcons;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem createANewGroupToolStripMenuItem;
        private ToolStripMenuItem createANewUserToolStripMenuItem;
        private BarItem m_barItemRefresh;

        /// <summary>
        /// Null until Subject is assigned. The panel's only reference to the manager, which holds
        /// the entities and performs every create, rename, delete, copy and move.
        /// </summary>
        private MultiSitesManager m_multiSitesManager;

        /// <summary>
        /// Static, so it is shared by all panels and also used by the nested
        /// UpdateGlobalGroupNodeVisitor.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Assigning a null Subject unsubscribes the DataInitialized and EntityChanged handlers, so
        /// the manager's events no longer reference this panel once it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // set subject to null cause it detach all observers
                Subject = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalGroupsBrowserPanel));
            this.parentBarItem = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem();
            this.m_barItemAdd = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_menuIcons = new System.Windows.Forms.ImageList(this.components);
            this.controlCenterXPToolbar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar();
            this.m_barItemRemove = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_barItemEdit = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_barItemRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_globalGroupsTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.m_multisiteImageList = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createANewGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createANewUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip.SuspendLayout();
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
            this.m_menuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_menuIcons.ImageStream")));
            this.m_menuIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_menuIcons.Images.SetKeyName(0, "Add");
            this.m_menuIcons.Images.SetKeyName(1, "Remove");
            this.m_menuIcons.Images.SetKeyName(2, "Edit.ico");
            this.m_menuIcons.Images.SetKeyName(3, "Refresh.ico");
            // 
            // controlCenterXPToolbar
            // 
            this.controlCenterXPToolbar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(232)))), ((int)(((byte)(248))))), System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(184)))), ((int)(((byte)(248))))));
            resources.ApplyResources(this.controlCenterXPToolbar, "controlCenterXPToolbar");
            this.controlCenterXPToolbar.ForeColor = System.Drawing.Color.White;
            this.controlCenterXPToolbar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.m_barItemAdd,
            this.m_barItemRemove,
            this.m_barItemEdit,
            this.m_barItemRefresh});
            this.controlCenterXPToolbar.Name = "controlCenterXPToolbar";
            this.controlCenterXPToolbar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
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
            // m_globalGroupsTreeView
            // 
            this.m_globalGroupsTreeView.AllowDrop = true;
            this.m_globalGroupsTreeView.AllowMultiSelect = true;
            resources.ApplyResources(this.m_globalGroupsTreeView, "m_globalGroupsTreeView");
            this.m_globalGroupsTreeView.HelpID = null;
            this.m_globalGroupsTreeView.HideSelection = false;
            this.m_globalGroupsTreeView.ImageList = this.m_multisiteImageList;
            this.m_globalGroupsTreeView.LeftImageIndices = null;
            this.m_globalGroupsTreeView.LeftImageList = this.m_multisiteImageList;
            this.m_globalGroupsTreeView.Name = "m_globalGroupsTreeView";
            this.m_globalGroupsTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes2"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("m_globalGroupsTreeView.Nodes3")))});
            this.m_globalGroupsTreeView.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("m_globalGroupsTreeView.SelectedNodes")));
            this.m_globalGroupsTreeView.SelectionMode = null;
            this.m_globalGroupsTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_globalGroupsTreeView_AfterLabelEdit);
            this.m_globalGroupsTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_globalGroupsTreeView_DragDrop);
            this.m_globalGroupsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_globalGroupsTreeView_AfterSelect);
            this.m_globalGroupsTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.m_globalGroupsTreeView_BeforeSelect);
            this.m_globalGroupsTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_globalGroupsTreeView_KeyDown);
            this.m_globalGroupsTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.m_globalGroupsTreeView_ItemDrag);
            this.m_globalGroupsTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.m_globalGroupsTreeView_DragOver);
            // 
            // m_multisiteImageList
            // 
            this.m_multisiteImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_multisiteImageList.ImageStream")));
            this.m_multisiteImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_multisiteImageList.Images.SetKeyName(0, "GlobalUserGroup.ico");
            this.m_multisiteImageList.Images.SetKeyName(1, "GlobalUser.jpg");
            this.m_multisiteImageList.Images.SetKeyName(2, "PromotedUser");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createANewGroupToolStripMenuItem,
            this.createANewUserToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // createANewGroupToolStripMenuItem
            // 
            resources.ApplyResources(this.createANewGroupToolStripMenuItem, "createANewGroupToolStripMenuItem");
            this.createANewGroupToolStripMenuItem.Name = "createANewGroupToolStripMenuItem";
            this.createANewGroupToolStripMenuItem.Click += new System.EventHandler(this.createANewGroupToolStripMenuItem_Click);
            // 
            // createANewUserToolStripMenuItem
            // 
            resources.ApplyResources(this.createANewUserToolStripMenuItem, "createANewUserToolStripMenuItem");
            this.createANewUserToolStripMenuItem.Name = "createANewUserToolStripMenuItem";
            this.createANewUserToolStripMenuItem.Click += new System.EventHandler(this.createANewUserToolStripMenuItem_Click);
            // 
            // GlobalGroupsBrowserPanel
            // 
            this.Controls.Add(this.m_globalGroupsTreeView);
            this.Controls.Add(this.controlCenterXPToolbar);
            this.Name = "GlobalGroupsBrowserPanel";
            resources.ApplyResources(this, "$this");
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Remove and Edit start disabled because nothing is selected yet. RefreshButtons
        /// re-evaluates them after each selection and drop.
        /// </summary>
        public GlobalGroupsBrowserPanel()
        {
            InitializeComponent();
            // Needed to clear because the designer adds a bogus root node
            m_globalGroupsTreeView.Nodes.Clear();

            InitializeLabels();

            m_barItemRemove.Enabled = false;
            m_barItemEdit.Enabled = false;
        }

        private void InitializeLabels()
        {
        }

        /// <summary>
        /// Write-only. The handlers are removed from the previous manager before the new one is
        /// stored, so reassigning never leaves duplicate subscriptions. The parent editor is looked
        /// up at assignment time; if the panel has no ControlCenterEditor ancestor yet, the
        /// EditSavedEvent hookup is skipped.
        /// </summary>
        public ISubject Subject
        {
            set
            {
                ControlCenterEditor editor = EditorHelper.FindParentEditor(this);

                if (m_multiSitesManager != null)
                {
                    m_multiSitesManager.DataInitialized -= new MultiSitesManager.DataInitializedEventHandler(m_multiSitesManager_DataInitialized);
                    m_multiSitesManager.EntityChanged -= new MultiSitesManager.EntityChangedEventHandler(m_multiSitesManager_EntityChanged);

                    if (editor != null)
                        editor.EditSavedEvent -= new ControlCenterEditor.EditSavedEventHandler(this.EditSavedHandler);
                }

                // A value that is not a MultiSitesManager throws InvalidCastException here, after
                // the old handlers have already been removed.
                m_multiSitesManager = (MultiSitesManager)value;

                if (m_multiSitesManager != null)
                {
                    m_multiSitesManager.DataInitialized += new MultiSitesManager.DataInitializedEventHandler(m_multiSitesManager_DataInitialized);
                    m_multiSitesManager.EntityChanged += new MultiSitesManager.EntityChangedEventHandler(m_multiSitesManager_EntityChanged);

                    if (editor != null)
                        editor.EditSavedEvent += new ControlCenterEditor.EditSavedEventHandler(this.EditSavedHandler);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from the manager unless forceRepopulate is false and nodes already
        /// exist. m_skipValidation stays true throughout, so selection changes made by the rebuild
        /// do not trigger SiteEditor validation in BeforeSelect.
        /// </summary>
        public void Populate(bool forceRepopulate)
        {
            if (!forceRepopulate && m_globalGroupsTreeView.Nodes.Count > 0)
                return;

            m_skipValidation = true;

            // These old TreeNode objects leave the tree when it is cleared. They are matched
            // against the new nodes by entity afterwards, not by reference.
            ArrayList oldSelection = m_globalGroupsTreeView.SelectedNodes;
            m_globalGroupsTreeView.BeginUpdate();
            m_globalGroupsTreeView.Nodes.Clear();

            // Each group becomes a root node. A null parent makes PopulateWithGroup only build and
            // return the node, and it is added here.
            List<GlobalGroupEntity> globalGroups = m_multiSitesManager.QueryGlobalGroups();
            foreach (GlobalGroupEntity g in globalGroups)
                m_globalGroupsTreeView.Nodes.Add(PopulateWithGroup(null, g));

            m_globalGroupsTreeView.ExpandAll();
            m_globalGroupsTreeView.Sort();
            m_globalGroupsTreeView.EndUpdate();

            // Reselect previously selected ones

            SelectNodesVisitor visitor = new SelectNodesVisitor(oldSelection);
            m_globalGroupsTreeView.VisitAll(visitor);
            m_globalGroupsTreeView.SelectedNodes = visitor.Selection;

            // With no old selection matched, the first root node is selected, so a populated tree
            // always ends with a selection.
            if (m_globalGroupsTreeView.Nodes.Count > 0 && m_globalGroupsTreeView.SelectedNodes.Count == 0)
            {
                TreeNode n = m_globalGroupsTreeView.Nodes[0];
                m_globalGroupsTreeView.SelectedNode = n;
            }
            m_skipValidation = false;
        }

        /// <summary>
        /// Builds a group node (text = Name, image 0) with one child per user the manager lists for
        /// that group (text = LoginName, image 1). The node is attached to parent only when one is
        /// given, and is returned either way.
        /// </summary>
        private TreeNode PopulateWithGroup(TreeNode parent, GlobalGroupEntity globalGroup)
        {
            TreeNode group = new TreeNode(globalGroup.Name);
            group.Tag = globalGroup;
            group.SelectedImageIndex = group.ImageIndex = 0;

            List<GlobalUserEntity> childUsers = m_multiSitesManager.QueryChildUsers(globalGroup);
            foreach (GlobalUserEntity user in childUsers)
            {
                TreeNode child = new TreeNode(user.LoginName);
                child.Tag = user;
                child.SelectedImageIndex = child.ImageIndex = 1;
                group.Nodes.Add(child);
            }

            if (parent != null)
                parent.Nodes.Add(group);

            return group;
        }

        /// <summary>
        /// Cached by the SiteEditor property after the first successful lookup.
        /// </summary>
        private ISiteEditor m_siteEditor;
        /// <summary>
        /// True only while Populate runs. BeforeSelect and the two create handlers then skip
        /// ValidateAndPreserveData.
        /// </summary>
        private bool m_skipValidation;

        /// <summary>
        /// Walks from this control up through its parents, the panel itself included, and caches
        /// the first ISiteEditor found. If none is found it returns null and searches again on the
        /// next call; callers dereference the result directly.
        /// </summary>
        private ISiteEditor SiteEditor
        {
            get
            {
                if (m_siteEditor == null)
                {
                    Control c = this;
                    while (c != null)
                    {
                        if (c is ISiteEditor)
                        {
                            m_siteEditor = c as ISiteEditor;
                            break;
                        }
                        c = c.Parent;
                    }
                }
                return m_siteEditor;
            }
        }

        /// <summary>
        /// Allowed only when the selection is non-empty and every node passes. The node must have a
        /// Tag. A group must be neither the administrator group nor have child nodes. A user may go
        /// unless it is an administrator user placed under the administrator group. Any other Tag
        /// type is logged and refused. Example: a group holding two users blocks deletion until its
        /// users are removed.
        /// </summary>
        private bool CanDeleteSelection()
        {
            bool enable = m_globalGroupsTreeView.SelectedNodes.Count > 0;

            if (enable)
            {
                foreach (TreeNode node in m_globalGroupsTreeView.SelectedNodes)
                {
                    if (node.Tag == null)
                    {
                        enable = false;
                        break;
                    }

                    if (node.Tag is GlobalGroupEntity)
                    {
                        if ((node.Tag as GlobalGroupEntity).IsAdministratorGroup)
                        {
                            enable = false;
                            break;
                        }

                        if (node.Nodes.Count > 0)
                        {
                            enable = false;
                            break;
                        }
                    }
                    else if (node.Tag is GlobalUserEntity)
                    {
                        GlobalUserEntity globalUser = node.Tag as GlobalUserEntity;
                        if (globalUser.IsAdministratorUser
                            && node.Parent != null
                            && node.Parent.Tag != null
                            && node.Parent.Tag is GlobalGroupEntity
                            && (node.Parent.Tag as GlobalGroupEntity).IsAdministratorGroup)
                        {
                            enable = false;
                            break;
                        }
                        else
                        {
                            // An administrator user under a non-administrator group may be
                            // deleted; the loop goes on to the next node.
                            continue;
                        }
                    }
                    else
                    {
                        m_logger.Error("Cannot delete an unknown entity type in the Global Group Browser: " + node.Tag.GetType());
                        enable = false;
                        break;
                    }
                }
            }
            return enable;
        }

        /// <summary>
        /// Exactly one node must be selected. The manager decides whether that group or user may be
        /// renamed, with null as its second argument. A node without a recognised Tag cannot be
        /// renamed.
        /// </summary>
        private bool CanRenameSelection()
        {
            bool enable = m_globalGroupsTreeView.SelectedNodes.Count == 1;
            if (enable)
            {
                TreeNode node = m_globalGroupsTreeView.SelectedNodes[0] as TreeNode;
                if (node.Tag is GlobalGroupEntity)
                {
                    enable = m_multiSitesManager.CanRename(node.Tag as GlobalGroupEntity, null);
                }
                else if (node.Tag is GlobalUserEntity)
                {
                    enable = m_multiSitesManager.CanRename(node.Tag as GlobalUserEntity, null);
                }
                else
                {
                    enable = false;
                }
            }
            return enable;
        }

        /// <summary>
        /// Only group and user entities concern this panel. The visitor walks the whole tree to
        /// refresh the text of the matching node or nodes.
        /// </summary>
        private void m_multiSitesManager_EntityChanged(object entity)
        {
            if (entity is GlobalGroupEntity || entity is GlobalUserEntity)
            {
                UpdateGlobalGroupNodeVisitor visitor = new UpdateGlobalGroupNodeVisitor(entity);
                m_globalGroupsTreeView.VisitAll(visitor);
            }
        }

        /// <summary>
        /// Matches the DataInitialized handler's signature so the handler can pass itself to
        /// Control.Invoke.
        /// </summary>
        private delegate void DataInitializedCallback(object sender, MultiSitesManager.MultiSiteDataEventArgs e);

        /// <summary>
        /// Only a GlobalGroups load rebuilds the tree; other load types are ignored here.
        /// </summary>
        private void m_multiSitesManager_DataInitialized(object sender, MultiSitesManager.MultiSiteDataEventArgs e)
        {
            if (e.DataType == MultiSitesManager.LoadDataType.GlobalGroups)
            {
                if (this.InvokeRequired)
                {
                    // we're not in the UI thread, id est, we're in the thread executing the loading of data.
                    // We don't want to mess with the UI in a thread different from where they were created. 
                    // We need to reschedule ourselves and this time, not from the database manager therefore
                    // this time we'll be from the proper user interface thread.
                    DataInitializedCallback d = new DataInitializedCallback(m_multiSitesManager_DataInitialized);
                    object[] parameters = new object[] { sender, e };

                    // Control.Invoke blocks the loading thread until this handler, re-entered on
                    // the UI thread, has finished Populate.
                    this.Invoke(d, parameters);
                }
                else
                {
                    Populate(true);
                }
            }
        }

        private void EditSavedHandler(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes Remove and Edit from the current selection. Add is not affected.
        /// </summary>
        private void RefreshButtons()
        {
            m_barItemRemove.Enabled = CanDeleteSelection();
            m_barItemEdit.Enabled = CanRenameSelection();
        }

        /// <summary>
        /// Add does not create anything itself. It opens the context menu just below the toolbar,
        /// 10 pixels from its left edge, where the user picks group or user. Exceptions go to
        /// UIExceptionManager instead of propagating.
        /// </summary>
        private void m_barItemAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_barItemAdd.Enabled)
                {
                    contextMenuStrip.Show(controlCenterXPToolbar, new System.Drawing.Point(10, controlCenterXPToolbar.Size.Height));
                }
            }
            catch (Exception exc)
            {
                 UIExceptionManager.PublishNow(this, exc);
            }
        }

        /// <summary>
        /// Data pending in the site editor is validated and preserved first; if it is invalid,
        /// nothing is created. The new group is appended as a root node without re-sorting,
        /// selected, scrolled into view, and put straight into label editing. AfterLabelEdit then
        /// validates and applies the name.
        /// </summary>
        private void createANewGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool valid = m_skipValidation || SiteEditor.ValidateAndPreserveData();
            if (valid)
            {
                GlobalGroupEntity globalGroup = m_multiSitesManager.CreateGlobalGroup();

                // Then add the new group to the tree

                TreeNode group = new TreeNode(globalGroup.Name);
                group.Tag = globalGroup;
                group.SelectedImageIndex = group.ImageIndex = 0;

                m_globalGroupsTreeView.Nodes.Add(group);

                m_globalGroupsTreeView.SelectedNode = group;
                m_globalGroupsTreeView.SelectedNode.EnsureVisible();
                m_globalGroupsTreeView.LabelEdit = true;
                group.BeginEdit();

                // The parent editor is marked dirty so the new group is part of the next save.
                ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
                editor.EditorDirty = true;
            }
        }

        /// <summary>
        /// Creates a user inside a group taken from the first selected node. Validation of the site
        /// editor comes first, as with groups. If no group can be found, a message is shown and
        /// nothing is created.
        /// </summary>
        private void createANewUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool valid = m_skipValidation || SiteEditor.ValidateAndPreserveData();
            if (valid)
            {
                #region Find a global group
                GlobalGroupEntity globalGroup = null;
                // When a group is selected first, the new user node goes under that group's node,
                // whichever node has the focus.
                TreeNode parent = m_globalGroupsTreeView.SelectedNode;
                // Example: with user "u1" under group "Ops" selected, parent becomes the "Ops"
                // node and the new user is created in that group. With a group selected, that
                // group is used directly.
                if (m_globalGroupsTreeView.SelectedNodes.Count > 0)
                {
                    TreeNode selectedNode = m_globalGroupsTreeView.SelectedNodes[0] as TreeNode;
                    if (selectedNode.Tag is GlobalGroupEntity)
                    {
                        parent = selectedNode;
                        globalGroup = selectedNode.Tag as GlobalGroupEntity;
                    }
                    else if (selectedNode.Tag is GlobalUserEntity)
                    {
                        parent = selectedNode.Parent;
                        globalGroup = parent.Tag as GlobalGroupEntity;
                    }
                }

                if (globalGroup == null)
                {
                    NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.SelectGlobalGroup);
                    return;
                }
                #endregion

                // The manager creates the entity; the node is then added under the group node
                // found above and opened for renaming.
                GlobalUserEntity newUser = m_multiSitesManager.CreateGlobalUser(globalGroup);

                // Then add the new user to the tree

                TreeNode entry = new TreeNode(newUser.LoginName);
                entry.Tag = newUser;
                entry.SelectedImageIndex = entry.ImageIndex = 1;

                if (globalGroup != null)
                    parent.Nodes.Add(entry);

                m_globalGroupsTreeView.SelectedNode = entry;
                m_globalGroupsTreeView.SelectedNode.EnsureVisible();
                m_globalGroupsTreeView.LabelEdit = true;
                entry.BeginEdit();

                ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
                editor.EditorDirty = true;
            }
        }

        /// <summary>
        /// The rules are rechecked because this handler is also reached through the Delete key. Any
        /// group in the selection shows a warning-style confirmation; a selection of users only
        /// shows a question. Both messages include the selected count, and anything but Yes aborts.
        /// </summary>
        private void m_barItemRemove_Click(object sender, EventArgs e)
        {
            if (!CanDeleteSelection())
                return;

            // Ask confirmation
            bool hasGroups = false;
            foreach (TreeNode node in m_globalGroupsTreeView.SelectedNodes)
            {
                if (node.Tag is GlobalGroupEntity)
                {
                    hasGroups = true;
                    break;
                }
            }

            #region Confirmation message box
            if (hasGroups)
            {
                string message = String.Format(AssemblyStrings.UserInterface.ConfirmDeleteGlobalGroup.InterpretEscCharacters()
                    , m_globalGroupsTreeView.SelectedNodes.Count);
                if (NonFocusMsgBox.Show(this, message, Application.ProductName
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    return;
            }
            else
            {
                string message = AssemblyStrings.UserInterface.ConfirmDeleteItem.Format(m_globalGroupsTreeView.SelectedNodes.Count);

                if (NonFocusMsgBox.Show(this, message, Application.ProductName
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
            }
            #endregion

            // Selection falls back to the nearest earlier sibling of the first deleted node that
            // is not deleted too, or to its parent when it has none.
            TreeNode prev = (m_globalGroupsTreeView.SelectedNodes[0] as TreeNode).PrevNode;
            while (prev != null && m_globalGroupsTreeView.SelectedNodes.Contains(prev))
            {
                prev = prev.PrevNode;
            }
            if (prev == null)
            {
                prev = (m_globalGroupsTreeView.SelectedNodes[0] as TreeNode).Parent;
            }

            // The site editor is given a string instead of an entity before any deletion, so it
            // does not keep editing an entity that is about to be deleted.
            SiteEditor.EditData(string.Empty);

            foreach (TreeNode node in m_globalGroupsTreeView.SelectedNodes)
            {
                // A user node is deleted together with its parent group, because after a copy the
                // same user entity can sit under several groups.
                GlobalGroupEntity globalGroupEntity = node.Tag as GlobalGroupEntity;
                if (globalGroupEntity != null)
                {
                    m_multiSitesManager.Delete(globalGroupEntity);
                }
                else
                {
                    GlobalUserEntity globalUserentity = node.Tag as GlobalUserEntity;
                    if (globalUserentity != null)
                    {
                        GlobalGroupEntity parentGroupEntity = node.Parent.Tag as GlobalGroupEntity;
                        m_multiSitesManager.Delete(globalUserentity, parentGroupEntity);
                    }
                }
                // The node is removed from its parent's node collection (the tree's for a group).
                node.Remove();
            }

            // A first group deleted with no earlier group left falls back to the first group
            // remaining.
            if (prev == null && m_globalGroupsTreeView.Nodes.Count > 0)
            {
                prev = m_globalGroupsTreeView.Nodes[0];
            }
            if (prev != null)
            {
                m_globalGroupsTreeView.SelectedNode = prev;
            }
            else
            {
                // There should always be at least one group and therefore this should not happen
                // Not a big deal if the Save&Apply cannot be enabled
                m_logger.Error("There is no Global Group remaining. There should always be at least one.");
            }

            // Marks the editor dirty so the deletions are saved with the next save.
            ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
            editor.EditorDirty = true;
        }

        /// <summary>
        /// LabelEdit is switched on only for this edit; AfterLabelEdit switches it off again, so a
        /// plain click cannot start renaming.
        /// </summary>
        private void m_barItemEdit_Click(object sender, EventArgs e)
        {
            if (CanRenameSelection())
            {
                m_globalGroupsTreeView.SelectedNode.EnsureVisible();
                m_globalGroupsTreeView.LabelEdit = true;
                m_globalGroupsTreeView.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Reloads all site group data through the manager; the tree itself is not touched here.
        /// Unsaved edits trigger the editor's save prompt first, and a cancelled prompt stops the
        /// refresh. A failed reload is only logged.
        /// </summary>
        private void m_barItemRefresh_Click(object sender, EventArgs e)
        {
            m_logger.Info("User requested to Refresh the Global Groups view");

            // Check to ask the user to save first.
            ControlCenterEditor parentEditor = EditorHelper.FindParentEditor(this);
            if (parentEditor == null)
            {
                m_logger.Error("The Editor was not set in the Global Group Browser. Refresh aborted.");
                return;
            }

            bool edit = parentEditor.EditorDirty;
            if (edit)
            {
                CancelEventArgs cancel = new CancelEventArgs();
                parentEditor.AskToSave(sender, cancel);
                if (cancel.Cancel)
                {
                    return;
                }
            }

            try
            {
                m_multiSitesManager.LoadSiteGroupData();
            }
            catch (Exception ex)
            {
                m_logger.Error("Could not reload the multisite data.", ex);
            }
        }

        /// <summary>
        /// Expand and collapse actions are cancelled, so toggling a node never changes the
        /// selection. Otherwise the current editor data must validate before the editor receives
        /// the new selection; if it does not, the selection change is cancelled.
        /// </summary>
        private void m_globalGroupsTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Cancel)
                return;
            if (e.Action == TreeViewAction.Collapse || e.Action == TreeViewAction.Expand)
            {
                e.Cancel = true;
                return;
            }
            bool valid = m_skipValidation || SiteEditor.ValidateAndPreserveData();
            if (valid)
            {
                // SelectedNodes already holds the new selection; more than one node shows the
                // no-multiple-edit message instead of an entity.
                if (m_globalGroupsTreeView.SelectedNodes.Count != 1)
                {
                    SiteEditor.EditData(AssemblyStrings.UserInterface.NoMultipleEdit);
                }
                else
                {
                    // A node without an entity shows a cannot-edit message instead of an empty
                    // editor.
                    object obj = (m_globalGroupsTreeView.SelectedNodes[0] as TreeNode).Tag;
                    if (obj == null)
                    {
                        SiteEditor.EditData(AssemblyStrings.UserInterface.CannotEditItem);
                    }
                    else
                    {
                        SiteEditor.EditData(obj);
                    }
                }
            }
            if (!valid)
            {
                // Cancel the selection
                e.Cancel = true;
            }
        }

        private void m_globalGroupsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RefreshButtons();
        }

        /// <summary>
        /// Insert, Delete and F2 with no modifier key act as Add, Remove and Edit. They go through
        /// PerformClick only while the matching button is enabled, so the same Click handlers and
        /// checks apply.
        /// </summary>
        private void m_globalGroupsTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Insert && e.Modifiers == 0)
            {
                if (m_barItemAdd.Enabled)
                    m_barItemAdd.PerformClick();
            }
            else if (e.KeyCode == Keys.Delete && e.Modifiers == 0)
            {
                if (m_barItemRemove.Enabled)
                    m_barItemRemove.PerformClick();
            }
            else if (e.KeyCode == Keys.F2 && e.Modifiers == 0 && m_barItemEdit.Enabled)
            {
                m_barItemEdit.PerformClick();
            }
        }

        /// <summary>
        /// Works out whether the new label is kept. Example: node "Ops" edited to "  Ops  " trims
        /// to "Ops", equals the current text, and is dropped silently. A non-blank changed name
        /// goes to the manager, which returns false when the name is already used; the old text is
        /// then restored and a message shown.
        /// </summary>
        private void m_globalGroupsTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.CancelEdit)
                return;

            // A null Label means the edit produced no new text, so the current text is used and
            // the rename is skipped as unchanged.
            string newName = e.Label != null ? e.Label.Trim() : e.Node.Text.Trim();
            // applyRename ends as the inverse of CancelEdit. Empty names, names over 251
            // characters and names with invalid characters are reverted with a message.
            bool applyRename = true;

            if ((newName == e.Node.Text))
            {
                applyRename = false;
            }
            else if (newName == string.Empty)
            {
                NonFocusMsgBox.Show(this, AssemblyStrings.Warning.YouNeedToEnterAValue, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                applyRename = false;
            }
            else if (newName.Length > 251)
            {
                NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.NameTooLong, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                applyRename = false;
            }
            else if (!Identifier.IsValid(newName))
            {
                NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.InvalidCharacters, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                applyRename = false;
            }

            if (applyRename)
            {
                if (e.Node.Tag is GlobalGroupEntity)
                {
                    GlobalGroupEntity globalGroup = e.Node.Tag as GlobalGroupEntity;
                    if (m_multiSitesManager.Rename(globalGroup, newName))
                    {
                        ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
                        editor.EditorDirty = true;
                        // The editor is given the selected node's entity again so it shows the new
                        // name.
                        SiteEditor.EditData(m_globalGroupsTreeView.SelectedNode.Tag);
                    }
                    else
                    {
                        NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.NameAlreadyUsed
                            , MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        applyRename = false; // revert the value.
                    }
                }
                else if (e.Node.Tag is GlobalUserEntity)
                {
                    GlobalUserEntity user = e.Node.Tag as GlobalUserEntity;
                    if (m_multiSitesManager.Rename(user, newName))
                    {
                        UpdateUserInTree(user); // because we want to refresh the Text of all user in the tree, to show potential rename
                        ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
                        editor.EditorDirty = true;
                        SiteEditor.EditData(m_globalGroupsTreeView.SelectedNode.Tag);
                    }
                    else
                    {
                        NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.NameAlreadyUsed
                            , MessageBoxIcon.Warning, MessageBoxButtons.OK);
                        applyRename = false; // revert the value.
                    }
                }
            }
            // Setting CancelEdit to true keeps the node's previous text.
            e.CancelEdit = !applyRename;
            m_globalGroupsTreeView.LabelEdit = false;
        }

        /// <summary>
        /// Sets the text of every node whose user has the same Id as m_user to m_user's current
        /// LoginName. This covers a user that appears under several groups after copies. Visit
        /// returns false for every node.
        /// </summary>
        private class UpdateUserVisitor : ITreeNodeVisitor
        {
            private GlobalUserEntity m_user;
            public UpdateUserVisitor(GlobalUserEntity user)
            {
                m_user = user;
            }

            public bool Visit(TreeNode node)
            {
                GlobalUserEntity tempUser = node.Tag as GlobalUserEntity;

                if (tempUser != null)
                {
                    if (tempUser.Id == m_user.Id)
                    {
                        node.Text = m_user.LoginName;
                    }
                }

                return false;
            }
        }
        private void UpdateUserInTree(GlobalUserEntity user)
        {
            UpdateUserVisitor visitor = new UpdateUserVisitor(user);
            m_globalGroupsTreeView.VisitAll(visitor);
        }

        /// <summary>
        /// Finds the new tree nodes that stand for the same entities as a list of old nodes, and
        /// collects them in visit order. Visit returns true once the number of matches reaches the
        /// number of old nodes; with an empty old list that happens at the first node.
        /// </summary>
        private class SelectNodesVisitor : ITreeNodeVisitor
        {
            /// <summary>
            /// Counts matched visited nodes and is compared against m_nodes.Count to report
            /// completion.
            /// </summary>
            private int nbMatched = 0;

            private List<TreeNode> m_nodes = new List<TreeNode>();
            private List<TreeNode> m_selected = new List<TreeNode>();

            public SelectNodesVisitor(ArrayList nodes)
            {
                foreach (TreeNode n in nodes)
                    m_nodes.Add(n);
            }

            public ArrayList Selection
            {
                // Returns a new ArrayList on each call, so the tree receives its own copy of the
                // list.
                get { return new ArrayList(m_selected); }
            }

            public bool Visit(TreeNode node)
            {
                foreach (TreeNode toSelect in m_nodes)
                {
                    if (SameNode(node, toSelect))
                    {
                        if (toSelect.Parent != null)
                            toSelect.Parent.Expand();
                        toSelect.EnsureVisible();
                        m_selected.Add(node);
                        this.nbMatched++;
                        break;
                    }
                }

                return nbMatched == m_nodes.Count;
            }

            /// <summary>
            /// Both nodes need an entity of the same kind. Entities are matched by Id, or by node
            /// text when the old entity's Id is negative. Example: an old group with Id -1 and text
            /// "New group" matches any group node titled "New group".
            /// </summary>
            private bool SameNode(TreeNode candidate, TreeNode toSelect)
            {
                if (candidate.Tag != null && toSelect.Tag != null)
                {
                    if (candidate.Tag is GlobalGroupEntity && toSelect.Tag is GlobalGroupEntity)
                    {
                        if ((toSelect.Tag as GlobalGroupEntity).Id < 0)
                            return candidate.Text == toSelect.Text;

                        return (candidate.Tag as GlobalGroupEntity).Id == (toSelect.Tag as GlobalGroupEntity).Id;
                    }
                    else if (candidate.Tag is GlobalUserEntity && toSelect.Tag is GlobalUserEntity)
                    {
                        if ((toSelect.Tag as GlobalUserEntity).Id < 0)
                            return candidate.Text == toSelect.Text;

                        return (candidate.Tag as GlobalUserEntity).Id == (toSelect.Tag as GlobalUserEntity).Id;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        #region Drag and Scale

        /// <summary>
        /// The Node under the mouse. Used in order to know which node the mouse is on
        /// during a drag and drop operation
        /// </summary>
        private TreeNode m_currentDestinationTreeNode = null;

        /// <summary>
        /// Drags the whole multi-selection as an ArrayList rather than only e.Item. A node without
        /// an entity anywhere in the selection cancels the drag before it starts.
        /// </summary>
        private void m_globalGroupsTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                ArrayList dragging = m_globalGroupsTreeView.SelectedNodes;
                foreach (Object drag in dragging)
                {
                    if ((drag as TreeNode).Tag == null)
                        return; // then don't drag
                }
                
                m_globalGroupsTreeView.DoDragDrop(dragging, DragDropEffects.Copy | DragDropEffects.Move);
            }
            catch (Exception exc)
            {
                 UIExceptionManager.PublishNow(this, exc);
            }
        }
        /// <summary>
        /// Bit 8 of KeyState is the Ctrl key: held down it means copy, otherwise move. The effect
        /// is Move, Copy or None according to CanMove or CanCopy against the node under the
        /// pointer. That node also becomes the selected node while dragging.
        /// </summary>
        private void m_globalGroupsTreeView_DragOver(object sender, DragEventArgs e)
        {
            bool canMove = false;
            bool canCopy = false;

            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)))
            {
                ArrayList array = (ArrayList)e.Data.GetData(typeof(System.Collections.ArrayList));
                Point clientPoint = m_globalGroupsTreeView.PointToClient(new Point(e.X, e.Y));

                m_currentDestinationTreeNode = m_globalGroupsTreeView.GetNodeAt(clientPoint);

                if ((e.KeyState & 8) == 8)
                {
                    // Copy case
                    if (CanCopy(array, m_currentDestinationTreeNode))
                    {
                        canCopy = true;
                    }
                }
                else
                {
                    // Move case
                    if (CanMove(array, m_currentDestinationTreeNode))
                    {
                        canMove = true;
                    }
                }
            }

            m_globalGroupsTreeView.SelectedNode = m_currentDestinationTreeNode;

            if (canMove)
                e.Effect = DragDropEffects.Move;
            else if (canCopy)
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// The destination comes from the last DragOver. A copy returns the newly created nodes,
        /// which become the selection; a move keeps the same node objects, now under the
        /// destination. BeginUpdate and EndUpdate bracket all changes so the tree repaints once.
        /// </summary>
        private void m_globalGroupsTreeView_DragDrop(object sender, DragEventArgs e)
        {
            m_globalGroupsTreeView.BeginUpdate();

            if (e.Data.GetDataPresent(typeof(System.Collections.ArrayList)))
            {
                ArrayList array = (ArrayList)e.Data.GetData(typeof(System.Collections.ArrayList));

                if ((e.KeyState & 8) == 8)
                {
                    array = CopyNodes(array, m_currentDestinationTreeNode);
                }
                else
                {
                    #region "Code to handle a move"
                    MoveNodes(array, m_currentDestinationTreeNode);
                    #endregion
                }

                m_globalGroupsTreeView.SelectedNodes = array;
                m_currentDestinationTreeNode.Expand();

                RefreshButtons();

                ControlCenterEditor editor = EditorHelper.FindParentEditor(this);
                editor.EditorDirty = true;
            }

            m_globalGroupsTreeView.EndUpdate();
        }

        /// <summary>
        /// The destination must be a group node and every dragged node a user. The manager must
        /// report that the user is not already a child of that group. No dragged node may be the
        /// destination or already sit directly under it. Example: dragging user "u1" from Ops onto
        /// Admins is allowed only if the manager does not list u1 in Admins.
        /// </summary>
        private bool CanCopy(ArrayList nodes, TreeNode destination)
        {
            if (destination == null || !(destination.Tag is GlobalGroupEntity))
                return false;

            foreach (TreeNode node in nodes)
            {
                if (!(node.Tag is GlobalUserEntity))
                    return false;

                GlobalUserEntity user = node.Tag as GlobalUserEntity;
                GlobalGroupEntity group = destination.Tag as GlobalGroupEntity;

                // Can't copy to a group containing the user
                if (group != null && m_multiSitesManager.IsChildOf(user, group))
                    return false;
            }

            // Can't move/copy a node if
            foreach (TreeNode node in nodes)
            {
                if (node.Parent == destination // to its Parent node
                    || node == destination) // to the same node
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The same rules as CanCopy, plus one more: an administrator user may not be moved out of
        /// the administrator group.
        /// </summary>
        private bool CanMove(ArrayList nodes, TreeNode destination)
        {
            if (destination == null || !(destination.Tag is GlobalGroupEntity))
                return false;

            foreach (TreeNode node in nodes)
            {
                if (!(node.Tag is GlobalUserEntity))
                    return false;

                GlobalUserEntity user = node.Tag as GlobalUserEntity;
                if (user.IsAdministratorUser &&
                    node.Parent != null &&
                    node.Parent.Tag is GlobalGroupEntity &&
                    (node.Parent.Tag as GlobalGroupEntity).IsAdministratorGroup)
                    return false;

                GlobalGroupEntity group = destination.Tag as GlobalGroupEntity;

                // Can't move to a group containing the user
                if (group != null && m_multiSitesManager.IsChildOf(user, group))
                    return false;
            }

            // Can't move/copy a node if
            foreach (TreeNode node in nodes)
            {
                if (node.Parent == destination // to its Parent node
                    || node == destination) // to the same node
                    return false;
            }

            return true;
        }

        private bool AreAllGroups(ArrayList nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (!(node.Tag is GlobalGroupEntity))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Simple function which copies the sourceNodes to a destinationNode
        /// </summary>
        /// <param name="sourceNodes"></param>
        /// <param name="destinationNode"></param>
        /// <returns>The new nodes created as copies</returns>
        private ArrayList CopyNodes(ArrayList sourceNodes, TreeNode destinationNode)
        {
            ArrayList newNodes = new ArrayList();

            if (CanCopy(sourceNodes, destinationNode))
            {
                GlobalGroupEntity group = destinationNode.Tag as GlobalGroupEntity;

                foreach (TreeNode node in sourceNodes)
                {
                    GlobalUserEntity user = node.Tag as GlobalUserEntity;
                    if (user != null)
                    {
                        TreeNode newNode = new TreeNode(node.Text, node.ImageIndex, node.SelectedImageIndex);
                        newNode.Tag = node.Tag; // The old tag value is reused
                        destinationNode.Nodes.Add(newNode);
                        newNodes.Add(newNode);

                        if (user != null)
                        {
                            m_multiSitesManager.Copy(user, group);
                        }
                    }
                }
            }
            return newNodes;
        }

        /// <summary>
        /// Simple function which moves the sourceNodes to a destinationNode
        /// </summary>
        /// <param name="sourceNodes"></param>
        /// <param name="destinationNode"></param>
        private void MoveNodes(ArrayList sourceNodes, TreeNode destinationNode)
        {
            if (CanMove(sourceNodes, destinationNode))
            {
                GlobalGroupEntity dest = destinationNode.Tag as GlobalGroupEntity;

                foreach (TreeNode node in sourceNodes)
                {
                    GlobalUserEntity user = node.Tag as GlobalUserEntity;
                    // The source group must be read before node.Remove(), which clears the node's
                    // Parent.
                    GlobalGroupEntity source = node.Parent.Tag as GlobalGroupEntity;

                    if (user != null && source != null)
                    {
                        node.Remove();
                        destinationNode.Nodes.Add(node);
                        if (user != null)
                        {
                            m_multiSitesManager.Move(user, source, dest);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Refreshes node text after EntityChanged. Only nodes whose Tag has exactly the changed
        /// entity's runtime type are considered. A group node matches by Id, takes its own entity's
        /// Name, and returns true. A user node matches by LoginName and returns false.
        /// </summary>
        private class UpdateGlobalGroupNodeVisitor : ITreeNodeVisitor
        {
            private object m_searchedEntity;

            public UpdateGlobalGroupNodeVisitor(object entity)
            {
                m_searchedEntity = entity;
            }

            public bool Visit(TreeNode node)
            {
                // Exact type equality, so an instance of a derived type does not match.
                if (node.Tag != null && node.Tag.GetType() == m_searchedEntity.GetType())
                {
                    GlobalUserEntity user = node.Tag as GlobalUserEntity;
                    GlobalGroupEntity group = node.Tag as GlobalGroupEntity;

                    if (user != null)
                    {
                        if (user.LoginName == (m_searchedEntity as GlobalUserEntity).LoginName)
                        {
                            node.Text = user.LoginName;
                            return false;
                        }
                    }
                    else if (group != null)
                    {
                        if (group.Id == (m_searchedEntity as GlobalGroupEntity).Id)
                        {
                            node.Text = group.Name;
                            return true;
                        }
                    }
                    else
                    {
                        m_logger.Error("Unexpected type found in UpdateGlobalGroupNodeVisitor.");
                    }
                }
                return false;
            }
        }
    }
}

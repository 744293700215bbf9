/*
 * Lets a security group's privileges be viewed and edited. The left tree lists privileges from the
 * user manager. Selecting one rebuilds the right checkbox tree with either the components that
 * privilege applies to or its sub-privileges, narrowed by the three filter radio buttons. A check
 * change passes through BeforeCheck, which can veto it, and then AfterCheck, which adds or removes
 * the permission on the group and raises Page_Changed. User-manager events only mark the data
 * obsolete, and SyncData rebuilds later. CancelData resets the group and rebuilds both trees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Editor page for the privileges of a group.
    /// </summary>
    public class GroupEditorPrivilegesPage : ControlCenterEditorPage
    {
        #region Private Variables

        /// <summary>
        /// Taken from the edited group's IsAdministratorsGroup in UpdateData. When true,
        /// BeforeCheck cancels every check change. It keeps its previous value if UpdateData
        /// receives something other than a GroupSecurityEntity.
        /// </summary>
        private bool m_readOnly;
        /// <summary>
        /// Obtained from the EditorsPanelController on the first UpdateData that finds one. The
        /// lookup and event subscription run only while this is null, so the handlers are attached
        /// once.
        /// </summary>
        private UserManager m_userManager;

        /// <summary>
        /// Set by either user-manager event and cleared by SyncData. This defers the rebuild until
        /// the page is next synced instead of redrawing on every event.
        /// </summary>
        private bool m_dataObsolete = false;
        #endregion

        #region Designer Variables

        private System.ComponentModel.IContainer components;
        private ControlCenterPanel controlCenterPanel2;
        /// <summary>
        /// SecurityEditorHelper.ReplaceTreeViewControl may swap this instance, so it is passed by
        /// ref. The check handlers are detached before the swap and re-attached to whatever
        /// instance the field holds afterwards.
        /// </summary>
        private ControlCenterTreeViewAdv m_treePermissions;
        private ControlCenterRadioButton m_btnFilterPrivilegeNotAllowed;
        private ControlCenterRadioButton m_btnFilterPrivilegeAllowed;
        private ControlCenterRadioButton m_btnFilterPrivilegeAll;
        /// <summary>
        /// Each node's Tag is expected to hold a Node&lt;Privilege&gt;, which FillPermissionsTree
        /// and AfterCheck read back from the selected node.
        /// </summary>
        private ControlCenterTreeView m_treePrivileges;
        private TableLayoutPanel tableLayoutPanel1;
        private ControlCenterLabel controlCenterLabel1;
        #endregion

        #region Constructor, Dispose, InitializeComponent

        public GroupEditorPrivilegesPage()
        {
            InitializeComponent();

            this.FinalizeInitialization(true);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Validates page data
        /// </summary>
        /// <param name="e"></param>
        public override void ValidateData(Object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Cancels data changes
        /// </summary>
        /// <param name="e"></param>
        public override void CancelData(Object sender, System.EventArgs e)
        {
            // Reset discards the group's pending permission changes. UpdateData then redraws both
            // trees so the checkboxes match the restored state. Nothing happens when the editor
            // has no group.
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());

            if (group != null)
            {
                group.Reset();
                this.UpdateData(group);
            }
        }

        /// <summary>
        /// Saves page data
        /// </summary>
        /// <param name="e"></param>
        public override void SaveData(Object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// The flag is cleared before rebuilding, so an event raised during UpdateData sets it
        /// again and causes one more rebuild on the next sync.
        /// </summary>
        public override void SyncData(Object data)
        {
            if (m_dataObsolete)
            {
                m_dataObsolete = false;

                this.UpdateData(data);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Refills the privilege tree, then makes sure the permissions tree is rebuilt exactly
        /// once. When nothing is selected and nodes exist, selecting the first node raises
        /// AfterSelect, which fills it. Otherwise it is filled directly. m_readOnly is set last,
        /// which is fine because BeforeCheck reads it only when the user changes a check.
        /// </summary>
        public override void UpdateData(Object data)
        {
            if (m_userManager == null)
            {
                EditorsPanelController editorsPanelController = this.GetEditor() as EditorsPanelController;
                if (editorsPanelController != null)
                {
                    m_userManager = editorsPanelController.UserManager;
                }

                // Subscribing inside the null check keeps repeated UpdateData calls from stacking
                // duplicate handlers.
                if (m_userManager != null)
                {
                    m_userManager.IntelliStreamTreeChangedEvent += new UserManager.OnIntelliStreamTreeChangedEvent(m_userManager_IntelliStreamTreeChangedEvent);
                    m_userManager.RemoteConnectionsTotalBwChangedEvent += new UserManager.OnRemoteConnectionsTotalBwChangedEvent(m_userManager_RemoteConnectionsTotalBwChangedEvent);
                }
            }

            SecurityEditorHelper.FillPrivilegesTree(m_userManager, m_treePrivileges, typeof(GroupSecurityEntity));

            // For example, after the first fill with five privilege nodes and no selection, node 0
            // is selected and AfterSelect does the fill. If the tree is empty, the else branch
            // still runs and clears the permissions tree.
            if (m_treePrivileges.SelectedNode == null && m_treePrivileges.Nodes.Count > 0)
            {
                m_treePrivileges.SelectedNode = m_treePrivileges.Nodes[0];
            }
            else
            {
                FillPermissionsTree();
            }

            // A null or non-group argument leaves the read-only state unchanged.
            GroupSecurityEntity group = data as GroupSecurityEntity;
            if (group != null)
            {
                this.m_readOnly = group.IsAdministratorsGroup;
            }
        }

        /// <summary>
        /// Only marks the data obsolete. The rebuild happens in SyncData.
        /// </summary>
        private void m_userManager_RemoteConnectionsTotalBwChangedEvent(int totalBandwidth)
        {
            m_dataObsolete = true;
        }

        /// <summary>
        /// Only marks the data obsolete, like the bandwidth handler.
        /// </summary>
        private void m_userManager_IntelliStreamTreeChangedEvent(string treeName)
        {
            m_dataObsolete = true;
        }

        /// <summary>
        /// The check handlers are detached for the whole rebuild, so any check state set while
        /// nodes are created is not treated as a user edit. They are re-attached at the end.
        /// </summary>
        private void FillPermissionsTree()
        {
            Cursor.Current = Cursors.WaitCursor;

            this.m_treePermissions.BeforeCheck -= new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(m_treePermissions_BeforeCheck);
            this.m_treePermissions.AfterCheck -= new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(m_treePermissions_AfterCheck);

            SecurityEditorHelper.ReplaceTreeViewControl(ref this.m_treePermissions);

            //hide treeview and fill nodes
            this.m_treePermissions.BeginUpdate();
            // Clearing first means the tree stays empty when no privilege is selected, the Tag is
            // not a Node<Privilege>, or the editor has no group.
            this.m_treePermissions.Nodes.Clear();

            System.Windows.Forms.TreeNode selectedNode = this.m_treePrivileges.SelectedNode;
            if (selectedNode != null && selectedNode.Tag != null)
            {
                Node<Privilege> node = selectedNode.Tag as Node<Privilege>;

                GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());

                if (group != null && node != null)
                {
                    // A component privilege shows the components the user manager returns for it,
                    // checked against the group's permissions for that privilege. Any other
                    // privilege shows its own node's children checked against all of the group's
                    // permissions. Both receive the administrators flag and the current filter.
                    if (node.Data.IsComponentPrivilege)
                    {
                        PermissionContainer permissions = group.GetPermissions(node.Data);
                        Node<ISecurityComponent> comps = this.m_userManager.GetComponents(node.Data);

                        SecurityEditorHelper.FillComponentsTree(
                            this.m_treePermissions.Nodes,
                            comps,
                            permissions,
                            group.IsAdministratorsGroup,
                            this.GetFilter());
                    }
                    else
                    {
                        PermissionContainer permissions = group.GetPermissions();

                        SecurityEditorHelper.FillPermissionsTree(
                            this.m_treePermissions.Nodes,
                            node,
                            permissions,
                            group.IsAdministratorsGroup,
                            this.GetFilter());
                    }
                    // Each rebuild scrolls back to the top.
                    this.m_treePermissions.VScrollPos = 0;
                }
            }
            this.m_treePermissions.EndUpdate();
            Cursor.Current = Cursors.WaitCursor;

            this.m_treePermissions.BeforeCheck += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(m_treePermissions_BeforeCheck);
            this.m_treePermissions.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(m_treePermissions_AfterCheck);
        }

        /// <summary>
        /// Choosing another privilege rebuilds the right-hand tree for it.
        /// </summary>
        private void m_treePrivileges_AfterSelect(object sender, TreeViewEventArgs e)
        {
            FillPermissionsTree();
        }

        /// <summary>
        /// Rules are tried in order, and the first match cancels the check and shows an information
        /// message. The read-only administrators group blocks everything. The SystemConfiguration
        /// privilege needs SystemAdministration in AdministrationPermissions, and the
        /// MultiSiteAdministration privilege needs MultiSiteAdministration there. Component nodes
        /// carry an ISecurityComponent Tag, so privilege is null for them and only the read-only
        /// rule applies.
        /// </summary>
        private void m_treePermissions_BeforeCheck(object sender, Syncfusion.Windows.Forms.Tools.TreeNodeAdvBeforeCheckEventArgs e)
        {
            Privilege privilege = null;
            if (e.Node.Tag != null)
            {
                privilege = e.Node.Tag as Privilege;
            }

            // Administrators group role
            if (this.m_readOnly)
            {
                e.Cancel = true;
                
                // warn grant/revoke modification of administrator privileges
                SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.ReadOnlyPrivileges,
                    AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // MultiSite Administrator Role:
            // - is neccessary to contain System Administration or Auxiliary Administration Privileges
            // - is neccessary to contain Multi Site Administration privilege
            else if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.SystemAdministration)
                && privilege != null && privilege.Id == PrivilegeTypes.Operations.AdministratorOperations.SystemConfiguration.UniqueID)
            {
                e.Cancel = true;
                
                // warn user it is only possible to grant/revoke a limited set of Privileges
                SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.InsufficientPrivilegesOperation,
                    AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (!NextivaSDKConnector.AdministrationPermissions.HasAnyPermission(AdministrationPermission.MultiSiteAdministration)
                && privilege != null && privilege.Id == PrivilegeTypes.Operations.AdministratorOperations.MultiSiteAdministration.UniqueID)
            {
                e.Cancel = true;
                
                // warn user it is only possible to grant/revoke a limited set of Privileges
                SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.InsufficientPrivilegesOperation,
                    AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Runs only if nothing above cancelled, so at most one message appears. Even a user
            // holding MultiSiteAdministration cannot toggle that privilege on the MSS
            // administrators group.
            if (!e.Cancel && privilege != null && privilege.Id == PrivilegeTypes.Operations.AdministratorOperations.MultiSiteAdministration.UniqueID)
            {
                GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
                if (group != null && group.IsMssAdministratorsGroup)
                {
                    e.Cancel = true;

                    // warn grant/revoke modification Multi Site MSS Administrator privileges
                    SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.ReadOnlyPrivilege,
                        AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// A privilege node supplies its own Privilege with an empty id. A component node supplies
        /// the privilege selected in the left tree plus the component's Id. For example, checking a
        /// component with Id "cam1" under selected privilege P calls AddPermission(P, "cam1").
        /// </summary>
        private void m_treePermissions_AfterCheck(object sender, Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
            if (group != null)
            {
                Privilege privilege = e.Node.Tag as Privilege;
                string id = string.Empty;

                if (e.Node.Tag is ISecurityComponent)
                {
                    TreeNode selectedTreeNode = m_treePrivileges.SelectedNode;
                    if (selectedTreeNode != null && selectedTreeNode.Tag != null)
                    {
                        ISecurityComponent isc = e.Node.Tag as ISecurityComponent;
                        // A component with a null or empty Id leaves privilege null, because the
                        // Tag is not a Privilege. Nothing is then recorded or marked changed.
                        if (isc != null && isc.Id != null && isc.Id != String.Empty)
                        {
                            Node<Privilege> selectedNode = selectedTreeNode.Tag as Node<Privilege>;

                            privilege = selectedNode.Data;
                            id = isc.Id;

                            // Detaching both handlers keeps the mirrored checks on other copies of
                            // the component from being vetoed again or recording the permission
                            // once per copy.
                            this.m_treePermissions.AfterCheck -= new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(m_treePermissions_AfterCheck);
                            this.m_treePermissions.BeforeCheck -= new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(m_treePermissions_BeforeCheck);

                            this.CheckOtherComponentInstances(this.m_treePermissions.Root, id, e.Node.Checked);

                            this.m_treePermissions.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(m_treePermissions_AfterCheck);
                            this.m_treePermissions.BeforeCheck += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(m_treePermissions_BeforeCheck);
                        }
                    }
                }
                // Page_Changed is raised only when a permission was actually added or removed.
                if (privilege != null)
                {
                    if (e.Node.Checked)
                    {
                        group.AddPermission(privilege, id);
                    }
                    else
                    {
                        group.RemovePermission(privilege, id);
                    }

                    this.Page_Changed(sender, e);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// A depth-first walk over the whole tree that visits children before the node itself.
        /// Every node whose component Id equals id receives the same checked state, including the
        /// node that was just clicked.
        /// </summary>
        private void CheckOtherComponentInstances(Syncfusion.Windows.Forms.Tools.TreeNodeAdv root, string id, bool check)
        {
            foreach (Syncfusion.Windows.Forms.Tools.TreeNodeAdv node in root.Nodes)
            {
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    this.CheckOtherComponentInstances(node, id, check);
                }
                ISecurityComponent isc = node.Tag as ISecurityComponent;
                if (isc != null && isc.Id == id)
                {
                    node.Checked = check;
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The first checked button wins, in the order All, Allowed, Not allowed. If none is
        /// checked, the result falls back to Filter_all. At design time All starts checked.
        /// </summary>
        private SecurityEditorHelper.FilterPermissionContent GetFilter()
        {
            if (this.m_btnFilterPrivilegeAll.Checked)
            {
                return SecurityEditorHelper.FilterPermissionContent.Filter_all;
            }
            if (this.m_btnFilterPrivilegeAllowed.Checked)
            {
                return SecurityEditorHelper.FilterPermissionContent.Filter_allowed;
            }
            if (this.m_btnFilterPrivilegeNotAllowed.Checked)
            {
                return SecurityEditorHelper.FilterPermissionContent.Filter_notAllowed;
            }
            return SecurityEditorHelper.FilterPermissionContent.Filter_all;
        }

        /// <summary>
        /// Any change of filter button rebuilds the permissions tree using the value returned by
        /// GetFilter at that moment.
        /// </summary>
        private void m_btnFilterPrivilegeAll_CheckedChanged(object sender, EventArgs e)
        {
            FillPermissionsTree();
        }

        private void m_btnFilterPrivilegeAllowed_CheckedChanged(object sender, EventArgs e)
        {
            FillPermissionsTree();
        }

        private void m_btnFilterPrivilegeNotAllowed_CheckedChanged(object sender, EventArgs e)
        {
            FillPermissionsTree();
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditorPrivilegesPage));
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo2 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.controlCenterPanel2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.m_treePrivileges = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            this.m_treePermissions = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeViewAdv();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnFilterPrivilegeAll = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_btnFilterPrivilegeNotAllowed = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_btnFilterPrivilegeAllowed = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.controlCenterPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_treePermissions)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterPanel2
            // 
            resources.ApplyResources(this.controlCenterPanel2, "controlCenterPanel2");
            this.controlCenterPanel2.Controls.Add(this.m_treePrivileges);
            this.controlCenterPanel2.HelpID = null;
            this.controlCenterPanel2.Name = "controlCenterPanel2";
            // 
            // m_treePrivileges
            // 
            this.m_treePrivileges.AllowMultiSelect = false;
            resources.ApplyResources(this.m_treePrivileges, "m_treePrivileges");
            this.m_treePrivileges.BackColor = System.Drawing.SystemColors.Window;
            this.m_treePrivileges.HelpID = null;
            this.m_treePrivileges.HideSelection = false;
            this.m_treePrivileges.LeftImageIndices = null;
            this.m_treePrivileges.LeftImageList = null;
            this.m_treePrivileges.Name = "m_treePrivileges";
            this.m_treePrivileges.SelectionMode = null;
            this.m_treePrivileges.ShowNodeToolTips = true;
            this.m_treePrivileges.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treePrivileges_AfterSelect);
            // 
            // m_treePermissions
            // 
            this.m_treePermissions.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            treeNodeAdvStyleInfo2.EnsureDefaultOptionedChild = true;
            treeNodeAdvStyleInfo2.IntermediateCheckColor = System.Drawing.Color.Green;
            treeNodeAdvStyleInfo2.ShowCheckBox = true;
            treeNodeAdvStyleInfo2.ThemesEnabled = true;
            this.m_treePermissions.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo2)});
            this.tableLayoutPanel1.SetColumnSpan(this.m_treePermissions, 3);
            resources.ApplyResources(this.m_treePermissions, "m_treePermissions");
            this.m_treePermissions.EnsureVisibleSelectedNode = false;
            this.m_treePermissions.FullRowSelect = true;
            this.m_treePermissions.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_treePermissions.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_treePermissions.HelpTextControl.Location = ((System.Drawing.Point)(resources.GetObject("m_treePermissions.HelpTextControl.Location")));
            this.m_treePermissions.HelpTextControl.Name = "helpText";
            this.m_treePermissions.HelpTextControl.Size = ((System.Drawing.Size)(resources.GetObject("m_treePermissions.HelpTextControl.Size")));
            this.m_treePermissions.HelpTextControl.TabIndex = ((int)(resources.GetObject("m_treePermissions.HelpTextControl.TabIndex")));
            this.m_treePermissions.HelpTextControl.Text = resources.GetString("m_treePermissions.HelpTextControl.Text");
            this.m_treePermissions.HideSelection = false;
            this.m_treePermissions.KeepDottedSelection = false;
            this.m_treePermissions.Name = "m_treePermissions";
            this.m_treePermissions.ShouldSelectNodeOnEnter = false;
            this.m_treePermissions.ShowCheckBoxes = true;
            this.m_treePermissions.ThemesEnabled = true;
            this.m_treePermissions.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.m_treePermissions.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_treePermissions.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_treePermissions.ToolTipControl.Location = ((System.Drawing.Point)(resources.GetObject("m_treePermissions.ToolTipControl.Location")));
            this.m_treePermissions.ToolTipControl.Name = "toolTip";
            this.m_treePermissions.ToolTipControl.Size = ((System.Drawing.Size)(resources.GetObject("m_treePermissions.ToolTipControl.Size")));
            this.m_treePermissions.ToolTipControl.TabIndex = ((int)(resources.GetObject("m_treePermissions.ToolTipControl.TabIndex")));
            this.m_treePermissions.ToolTipControl.Text = resources.GetString("m_treePermissions.ToolTipControl.Text");
            this.m_treePermissions.BeforeCheck += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(this.m_treePermissions_BeforeCheck);
            this.m_treePermissions.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(this.m_treePermissions_AfterCheck);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_btnFilterPrivilegeAll, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_treePermissions, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_btnFilterPrivilegeNotAllowed, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnFilterPrivilegeAllowed, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_btnFilterPrivilegeAll
            // 
            resources.ApplyResources(this.m_btnFilterPrivilegeAll, "m_btnFilterPrivilegeAll");
            this.m_btnFilterPrivilegeAll.BackColor = System.Drawing.Color.Transparent;
            this.m_btnFilterPrivilegeAll.Checked = true;
            this.m_btnFilterPrivilegeAll.CheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAll.CheckedImage = null;
            this.m_btnFilterPrivilegeAll.ForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAll.HelpID = null;
            this.m_btnFilterPrivilegeAll.Name = "m_btnFilterPrivilegeAll";
            this.m_btnFilterPrivilegeAll.TabStop = true;
            this.m_btnFilterPrivilegeAll.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAll.UncheckedImage = null;
            this.m_btnFilterPrivilegeAll.UseVisualStyleBackColor = false;
            this.m_btnFilterPrivilegeAll.CheckedChanged += new System.EventHandler(this.m_btnFilterPrivilegeAll_CheckedChanged);
            // 
            // m_btnFilterPrivilegeNotAllowed
            // 
            resources.ApplyResources(this.m_btnFilterPrivilegeNotAllowed, "m_btnFilterPrivilegeNotAllowed");
            this.m_btnFilterPrivilegeNotAllowed.BackColor = System.Drawing.Color.Transparent;
            this.m_btnFilterPrivilegeNotAllowed.CheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeNotAllowed.CheckedImage = null;
            this.m_btnFilterPrivilegeNotAllowed.HelpID = null;
            this.m_btnFilterPrivilegeNotAllowed.Name = "m_btnFilterPrivilegeNotAllowed";
            this.m_btnFilterPrivilegeNotAllowed.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeNotAllowed.UncheckedImage = null;
            this.m_btnFilterPrivilegeNotAllowed.UseVisualStyleBackColor = false;
            this.m_btnFilterPrivilegeNotAllowed.CheckedChanged += new System.EventHandler(this.m_btnFilterPrivilegeNotAllowed_CheckedChanged);
            // 
            // m_btnFilterPrivilegeAllowed
            // 
            resources.ApplyResources(this.m_btnFilterPrivilegeAllowed, "m_btnFilterPrivilegeAllowed");
            this.m_btnFilterPrivilegeAllowed.BackColor = System.Drawing.Color.Transparent;
            this.m_btnFilterPrivilegeAllowed.CheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAllowed.CheckedImage = null;
            this.m_btnFilterPrivilegeAllowed.HelpID = null;
            this.m_btnFilterPrivilegeAllowed.Name = "m_btnFilterPrivilegeAllowed";
            this.m_btnFilterPrivilegeAllowed.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAllowed.UncheckedImage = null;
            this.m_btnFilterPrivilegeAllowed.UseVisualStyleBackColor = false;
            this.m_btnFilterPrivilegeAllowed.CheckedChanged += new System.EventHandler(this.m_btnFilterPrivilegeAllowed_CheckedChanged);
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.tableLayoutPanel1.SetColumnSpan(this.controlCenterLabel1, 3);
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.controlCenterPanel2);
            this.Name = "GroupEditorPrivilegesPage";
            this.controlCenterPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_treePermissions)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

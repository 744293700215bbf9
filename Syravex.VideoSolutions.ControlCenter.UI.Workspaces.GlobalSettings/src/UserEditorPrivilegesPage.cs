/*
 * Shows, read-only, which privileges a user has and the permissions under the privilege selected
 * in the left tree. UpdateData fills the privileges tree from the editor's UserManager and then
 * the permissions tree. SyncData reaches UpdateData, and so does CancelData after resetting the
 * user. Selecting a privilege or switching a filter radio button refills only the permissions
 * tree. FillPermissionsTree combines the selected node's Tag, the editor's user and the checked
 * filter, and hands the building to SecurityEditorHelper. A Subject must be set before a component
 * privilege is shown, because that path reads m_userManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	/// <summary>
	/// The UI for viewing the privileges and permissions of a user.
	/// </summary>
	public class UserEditorPrivilegesPage : ControlCenterEditorPage
	{
		/// <summary>
		/// Set only through the Subject setter. FillPermissionsTree reads it for component
		/// privileges, so a Subject must be assigned before a component privilege is selected.
		/// </summary>
		private UserManager m_userManager = null;

		// ReSharper disable NotAccessedField.Local
		private ControlCenterPanel controlCenterPanel2;
        /// <summary>
        /// SecurityEditorHelper.ReplaceTreeViewControl takes this field by ref and so can put
        /// another instance in it. Keep no separate reference to the tree across a fill.
        /// </summary>
        private ControlCenterTreeViewAdv m_treePermissions;
		/// <summary>
		/// GetFilter reads the Checked state of these three buttons, and each button's
		/// CheckedChanged refills the permissions tree.
		/// </summary>
		private ControlCenterRadioButton m_btnFilterPrivilegeNotAllowed;
		private ControlCenterRadioButton m_btnFilterPrivilegeAllowed;
		private ControlCenterRadioButton m_btnFilterPrivilegeAll;
		// ReSharper restore NotAccessedField.Local

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel1;
        private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Selecting a node here drives the permissions tree. A node's Tag must be a
		/// Node&lt;Privilege&gt;, or the permissions tree stays empty.
		/// </summary>
		private ControlCenterTreeView m_treePrivileges;
        /// <summary>
        /// Constructor
        /// </summary>
		public UserEditorPrivilegesPage()
		{
			// This call is required by the Windows Form Designer
			InitializeComponent();
			FinalizeInitialization(true);
		}

		/// <summary>
		/// Subject to update the editing page
		/// </summary>
		public override ISubject Subject
		{
			set
			{
				// The "as" cast leaves this null when the subject is not a UserManager.
				m_userManager = value as UserManager;
			}
		}

		/// <summary>
		/// The body is empty. The page changes no data, since every check on the permissions tree
		/// is cancelled.
		/// </summary>
		public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Cancel changed on form to unmodified state
		/// </summary>
		public override void CancelData(Object sender, EventArgs e)
		{
			// The user comes from the editor, not from an argument. With no user, the trees are
			// left as they are.
			UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
			if (user != null)
			{
                user.Reset();
				// Reset runs first so the trees are rebuilt from the user's unmodified state.
				UpdateData(user);
			}
		}

		/// <summary>
		/// Save changed on form to entity
		/// </summary>
		public override void SaveData(Object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

        // this occurs when the editor page is first displayed, we want tabs to refresh each time this occurs rather than rely on the cache
        public override void UpdateData(object data)
		{
			// Data that is not a UserSecurityEntity is ignored and both trees keep their content.
			UserSecurityEntity user = data as UserSecurityEntity;
			if (user != null)
			{
                
                // Without an EditorsPanelController neither tree is rebuilt. The default selection
                // below can still be applied to existing nodes, which refills the permissions
                // tree.
                EditorsPanelController editorsPanelController = GetEditor() as EditorsPanelController;
                if (editorsPanelController != null)
                {
                    // The privileges tree is rebuilt on every update from the editor's
                    // UserManager, not from m_userManager.
                    SecurityEditorHelper.FillPrivilegesTree(editorsPanelController.UserManager, m_treePrivileges, user.GetType());
                    // If the rebuilt tree has no selected node, this empties the permissions tree
                    // until the default selection below fills it again.
                    FillPermissionsTree();

                }
                // Default to the first root node. Setting SelectedNode raises AfterSelect, which
                // fills the permissions tree again for that node.
                if (m_treePrivileges.SelectedNode == null
                    &&
                    m_treePrivileges.Nodes.Count > 0)
                    m_treePrivileges.SelectedNode = m_treePrivileges.Nodes[0];
			}
		}

        /// <summary>
        /// Passes only UserSecurityEntity data on to UpdateData, which rebuilds both trees.
        /// </summary>
        public override void SyncData(object data)
		{
            UserSecurityEntity user = data as UserSecurityEntity;
            if (user != null)
            {
                UpdateData(data);
            }
		}

		/// <summary>
		/// Event handler for checking / unchecking tree nodes
		/// </summary>
		private void m_treePermissions_BeforeCheck(object sender, TreeNodeAdvBeforeCheckEventArgs e)
		{
			// The permissions tree is read-only. Every check change is cancelled before it
			// applies, and the user is told why.
			e.Cancel = true;
			// e.Cancel is set before the message is shown, so the check stays undone however the
			// box is closed.
			Syravex.VideoSolutions.ControlCenter.UI.Controls.SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.CannotModifyMemberPrivileges, AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

        /// <summary>
        /// Rebuilds the permissions tree from scratch on each call. It is called from UpdateData,
        /// from AfterSelect and from all three filter handlers, so every call starts again rather
        /// than patching the previous content.
        /// </summary>
        private void FillPermissionsTree()
        {
            // The wait cursor covers the whole rebuild and is set back to Default after EndUpdate.
            Cursor = Cursors.WaitCursor;
            // Unsubscribe before the field may be reassigned by ref. The handler is then added
            // back to whatever instance the field holds at the end, so it stays attached exactly
            // once.
            m_treePermissions.BeforeCheck -= new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(m_treePermissions_BeforeCheck);

            SecurityEditorHelper.ReplaceTreeViewControl(ref m_treePermissions);

            // Keep BeginUpdate and EndUpdate paired. Nothing between them returns early.
            m_treePermissions.BeginUpdate();
			// The tree is cleared before the selection is checked, so with no selection, or a node
			// without a Tag, the tree stays empty.
			m_treePermissions.Nodes.Clear();
            // The selection belongs to the privileges tree, so clearing the permissions tree above
            // leaves it intact.
            TreeNode privilegeTreeSelectedNode = m_treePrivileges.SelectedNode;
            if ((privilegeTreeSelectedNode != null)
                &&
                (privilegeTreeSelectedNode.Tag != null))
            {
                // A Tag of any other type gives null here, and the tree stays empty.
                Node<Privilege> privilege = privilegeTreeSelectedNode.Tag as Node<Privilege>;
                UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
                if ((user != null)&&
                    (privilege != null))
                {
                    // These permissions are passed to both fill paths, together with the user's
                    // Administrators membership and the current filter.
                    PermissionContainer permissions = user.GetPermissions(privilege.Data);

                    // component privileges are handled slightly different
                    if (privilege.Data.IsComponentPrivilege)
                    {
                        // Component privileges list their components from m_userManager. Other
                        // privileges are built from the privilege node itself.
                        Node<ISecurityComponent> root = m_userManager.GetComponents(privilege.Data);
                        // For example, with only "allowed" checked, GetFilter returns
                        // Filter_allowed and the helper receives that value.
                        SecurityEditorHelper.FillComponentsTree(m_treePermissions.Nodes, root, permissions, user.IsMemberOfAdministrators,GetFilter());
                    }
                    else
                    {
                        // secured API, function and Search fields are handled here
                        SecurityEditorHelper.FillPermissionsTree(m_treePermissions.Nodes, privilegeTreeSelectedNode.Tag as Node<Privilege>, permissions, user.IsMemberOfAdministrators, GetFilter());
                    }
                    // New content starts scrolled to the top.
                    m_treePermissions.VScrollPos = 0;
                }
            }


            // This is paired with BeginUpdate above, so the tree redraws once with its final
            // nodes.
            m_treePermissions.EndUpdate();
            Cursor = Cursors.Default;
            // The handler is attached to whichever instance the field now holds, so checks on a
            // replaced tree are still cancelled.
            m_treePermissions.BeforeCheck += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(m_treePermissions_BeforeCheck);
        }

        /// <summary>
        /// This is raised for user clicks and also for the default selection that UpdateData sets.
        /// </summary>
        private void m_treePrivileges_AfterSelect(object sender, TreeViewEventArgs e)
        {
            FillPermissionsTree();
        }

        /// <summary>
        /// Checks the buttons in a fixed order: All, then Allowed, then NotAllowed. With none
        /// checked, for example before any button is set, the result is Filter_all.
        /// </summary>
        private SecurityEditorHelper.FilterPermissionContent GetFilter()
        {
            // Falls back to showing all when no filter button is checked.
            if (m_btnFilterPrivilegeAll.Checked)
                return SecurityEditorHelper.FilterPermissionContent.Filter_all;
            else if (m_btnFilterPrivilegeAllowed.Checked)
                return SecurityEditorHelper.FilterPermissionContent.Filter_allowed;
            else if (m_btnFilterPrivilegeNotAllowed.Checked)
                return SecurityEditorHelper.FilterPermissionContent.Filter_notAllowed;
            else
                return SecurityEditorHelper.FilterPermissionContent.Filter_all;
        }

        /// <summary>
        /// A radio button raises CheckedChanged both when it is checked and when it is unchecked.
        /// Switching filters therefore refills the tree twice, once with the final filter.
        /// </summary>
        private void m_btnFilterPrivilegeAll_CheckedChanged(object sender, EventArgs e)
        {
            FillPermissionsTree();
        }

        /// <summary>
        /// The same refill as the other filter handlers. GetFilter decides which filter applies.
        /// </summary>
        private void m_btnFilterPrivilegeAllowed_CheckedChanged(object sender, EventArgs e)
        {
            FillPermissionsTree();
        }

        private void m_btnFilterPrivilegeNotAllowed_CheckedChanged(object sender, EventArgs e)
        {
            FillPermissionsTree();
        }

		#region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components. The child controls are disposed by the
            // base class through Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The All button gets Checked = true before its CheckedChanged handler is attached, so no
        /// fill runs during initialization. The three filter buttons sit in row 1, columns 0 to 2,
        /// and the permissions tree spans all three columns in row 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditorPrivilegesPage));
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.controlCenterPanel2 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.m_btnFilterPrivilegeNotAllowed = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_btnFilterPrivilegeAllowed = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_btnFilterPrivilegeAll = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_treePermissions = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeViewAdv();
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_treePrivileges = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeView();
            ((System.ComponentModel.ISupportInitialize)(this.m_treePermissions)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterPanel2
            // 
            resources.ApplyResources(this.controlCenterPanel2, "controlCenterPanel2");
            this.controlCenterPanel2.HelpID = null;
            this.controlCenterPanel2.Name = "controlCenterPanel2";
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
            this.m_btnFilterPrivilegeAllowed.ForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAllowed.HelpID = null;
            this.m_btnFilterPrivilegeAllowed.Name = "m_btnFilterPrivilegeAllowed";
            this.m_btnFilterPrivilegeAllowed.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_btnFilterPrivilegeAllowed.UncheckedImage = null;
            this.m_btnFilterPrivilegeAllowed.UseVisualStyleBackColor = false;
            this.m_btnFilterPrivilegeAllowed.CheckedChanged += new System.EventHandler(this.m_btnFilterPrivilegeAllowed_CheckedChanged);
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
            // m_treePermissions
            // 
            resources.ApplyResources(this.m_treePermissions, "m_treePermissions");
			this.m_treePermissions.BackColor = SystemColors.InactiveBorder;
            this.m_treePermissions.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.InactiveBorder);
            treeNodeAdvStyleInfo1.EnsureDefaultOptionedChild = true;
            treeNodeAdvStyleInfo1.IntermediateCheckColor = System.Drawing.Color.Green;
            treeNodeAdvStyleInfo1.ShowCheckBox = true;
            this.m_treePermissions.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
            this.tableLayoutPanel1.SetColumnSpan(this.m_treePermissions, 3);
            this.m_treePermissions.FullRowSelect = true;
            // 
            // 
            // 
            this.m_treePermissions.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_treePermissions.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_treePermissions.HelpTextControl.Location = ((System.Drawing.Point)(resources.GetObject("m_treePermissions.HelpTextControl.Location")));
            this.m_treePermissions.HelpTextControl.Name = "helpText";
            this.m_treePermissions.HelpTextControl.Size = ((System.Drawing.Size)(resources.GetObject("m_treePermissions.HelpTextControl.Size")));
            this.m_treePermissions.HelpTextControl.TabIndex = ((int)(resources.GetObject("m_treePermissions.HelpTextControl.TabIndex")));
            this.m_treePermissions.HelpTextControl.Text = resources.GetString("m_treePermissions.HelpTextControl.Text");
            this.m_treePermissions.HideSelection = false;
            this.m_treePermissions.Name = "m_treePermissions";
            this.m_treePermissions.ShowCheckBoxes = true;
            // 
            // 
            // 
            this.m_treePermissions.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.m_treePermissions.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_treePermissions.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_treePermissions.ToolTipControl.Location = ((System.Drawing.Point)(resources.GetObject("m_treePermissions.ToolTipControl.Location")));
            this.m_treePermissions.ToolTipControl.Name = "toolTip";
            this.m_treePermissions.ToolTipControl.Size = ((System.Drawing.Size)(resources.GetObject("m_treePermissions.ToolTipControl.Size")));
            this.m_treePermissions.ToolTipControl.TabIndex = ((int)(resources.GetObject("m_treePermissions.ToolTipControl.TabIndex")));
            this.m_treePermissions.ToolTipControl.Text = resources.GetString("m_treePermissions.ToolTipControl.Text");
            this.m_treePermissions.BeforeCheck += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(this.m_treePermissions_BeforeCheck);
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_btnFilterPrivilegeNotAllowed, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_treePermissions, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_btnFilterPrivilegeAll, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_btnFilterPrivilegeAllowed, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_treePrivileges
            // 
            this.m_treePrivileges.AllowMultiSelect = false;
            resources.ApplyResources(this.m_treePrivileges, "m_treePrivileges");
			this.m_treePrivileges.BackColor = SystemColors.Window;
            this.m_treePrivileges.HelpID = null;
            this.m_treePrivileges.HideSelection = false;
            this.m_treePrivileges.LeftImageIndices = null;
            this.m_treePrivileges.LeftImageList = null;
            this.m_treePrivileges.Name = "m_treePrivileges";
            this.m_treePrivileges.SelectionMode = null;
            this.m_treePrivileges.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_treePrivileges_AfterSelect);
            // 
            // UserEditorPrivilegesPage
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_treePrivileges);
            this.Controls.Add(this.controlCenterPanel2);
            this.Name = "UserEditorPrivilegesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.m_treePermissions)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
}

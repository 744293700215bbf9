/*
 * Lets the user add users and keyboards to, or remove them from, the group open in the editor,
 * using a checkbox tree whose nodes are filtered by the three radio buttons. PopulateTreeView
 * rebuilds the tree from the group's member list and the user manager's users and keyboards. It is
 * called when the page gets data, when an edit is cancelled, and when the selected filter changes.
 * BeforeCheck can veto a checkbox change after asking the group and the user manager. AfterCheck
 * writes the accepted change straight into the group, so the tree and the group stay in step
 * between rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Logging;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Editor page for assigning users and keyboards to a group.
    /// </summary>
    public class GroupEditorAssignmentPage : ControlCenterEditorPage
    {
        /// <summary>
        /// Selects which entities the tree lists: all of them, only current members of the group,
        /// or only those not in the group.
        /// </summary>
        private enum FilterContent { Filter_all, Filter_member, Filter_nonMember };
        #region Logging

        /// <summary>
        /// Shared by all instances; used only to record users who are hidden because the viewer
        /// lacks permission to see them.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        #endregion Logging

        /// <summary>
        /// Set through Subject; PopulateTreeView and BeforeCheck call into it with no null check,
        /// so it must be a UserManager before either runs.
        /// </summary>
        private UserManager m_userManager;
        private System.ComponentModel.IContainer components;
        private ControlCenterPanel controlCenterPanel4;
        private Label label4;
        private ControlCenterTreeViewAdv m_membersTreeView;
        private ControlCenterRadioButton m_nonMemberRadioButton;
        private ControlCenterRadioButton m_membersRadioButton;
        private ControlCenterRadioButton m_allRadioButton;

        public GroupEditorAssignmentPage()
        {
            // The designer code wires both check handlers and leaves the members radio button
            // checked, so Filter_member is the starting filter.
            InitializeComponent();
            m_membersTreeView.CheckedNodes.Clear();
            m_membersTreeView.Nodes.Clear();
            FinalizeInitialization(true);
        }		

        /// <summary>
        /// Any subject that is not a UserManager leaves m_userManager null.
        /// </summary>
        public override ISubject Subject
        {
            set { m_userManager = value as UserManager;	}
        }

        /// <summary>
        /// Falls back to Filter_all when no radio button is checked.
        /// </summary>
        private FilterContent GetFilter()
        {
            if (m_allRadioButton.Checked)
            {
                return FilterContent.Filter_all;
            }
            else if (m_membersRadioButton.Checked)
            {
                return FilterContent.Filter_member;
            }
            else if (m_nonMemberRadioButton.Checked)
            {
                return FilterContent.Filter_nonMember;
            }
            return FilterContent.Filter_all;
        }

        /// <summary>
        /// A null members list is treated as an empty group, so Filter_member then rejects every
        /// entity and Filter_nonMember accepts every one.
        /// </summary>
        private bool MatchFilter(List<SecurityEntity> members, SecurityEntity member, FilterContent filter)
        {
            switch (filter)
            {
                case FilterContent.Filter_all:
                    return true;
                case FilterContent.Filter_member:
                    if (members == null) return false;
                    else return members.Contains(member);
                case FilterContent.Filter_nonMember:
                    return (!(members == null ? false : members.Contains(member)));
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the whole tree under one Begin/EndUpdate pair and restores which top-level
        /// sections were expanded. The check handlers are removed first and added again in the
        /// finally block. This keeps exactly one subscription, and it stops programmatic checking
        /// from being treated as user edits that would call AddMember or RemoveMember.
        /// </summary>
        private void PopulateTreeView(FilterContent filter)
        {
            // Unsubscribe TreeView events because later node checkboxes will be modified
            m_membersTreeView.AfterCheck -= m_membersTreeView_AfterCheck;
            m_membersTreeView.BeforeCheck -= m_membersTreeView_BeforeCheck;

            // Remember which tree nodes are expanded
            List<string> expandedSections = new List<string>();
            // Sections are remembered by their display text, because the node objects are thrown
            // away and recreated below.
            foreach (TreeNodeAdv node in m_membersTreeView.Nodes)
            {
                if (node.Expanded)
                {
                    expandedSections.Add(node.Text);
                }
            }

            try
            {
                m_membersTreeView.BeginUpdate();
                foreach (TreeNodeAdv node in m_membersTreeView.Nodes)
                {                    
                    node.InteractiveCheckBox = false;  // because empty nodes would allow checking
                }
                m_membersTreeView.CheckedNodes.Clear();
                m_membersTreeView.Nodes.Clear();
                // The group comes from the editor, not from the data passed to UpdateData; without
                // a group the tree is left empty.
                GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
                if (group != null)
                {
                    List<SecurityEntity> security = group.GetMembers();
                    List<TreeNodeAdv> checkedNodes = new List<TreeNodeAdv>();
                    GroupAndMembersFilter membersFilter = new GroupAndMembersFilter(m_userManager);

                    TreeNodeAdv userNode = null;
                    // The users section is only built when neither Windows nor custom
                    // authentication is in use; otherwise userNode stays null and only keyboards
                    // are listed.
                    if (!UserManager.IsWindowsAuthentication() && !UserManager.IsCustomAuthentication())
                    {
                        Dictionary<String, UserSecurityEntity> u = m_userManager.GetAllUsers();

                        userNode = new TreeNodeAdv(AssemblyStrings.UserInterface.AssignmentPage_UsersName);
                        m_membersTreeView.Nodes.Add(userNode);
                        foreach (UserSecurityEntity user in u.Values)
                        {
                            if (MatchFilter(security, user, filter))
                            {
                                // Users that pass the filter but that the current viewer may not
                                // see are left out and logged at debug level; keyboards have no
                                // such visibility check.
                                bool myUserVisible = membersFilter.HasPermissionsToSee(user);
                                if (myUserVisible)
                                {
                                    TreeNodeAdv treeNode = new TreeNodeAdv(user.Name);
                                    // The Tag holds the security entity; the two section headers
                                    // have no Tag, which is how the check handlers tell them apart
                                    // from entities.
                                    treeNode.Tag = user;
                                    // Members are only collected here and are checked later, after
                                    // every node has been added and sorted.
                                    if (security != null && security.Contains(user))
                                    {
                                        checkedNodes.Add(treeNode);
                                    }
                                    userNode.Nodes.Add(treeNode);
                                }
                                else
                                {
                                    if (m_logger.IsDebugEnabled)
                                    {
                                        m_logger.Debug(String.Format("GroupEditorAssignmentpage: Not enough privileges to view user '{0}' in group '{1}'; not displayed.",
                                            user.Name, group.Name));
                                    }
                                }
                            }
                        }
                        userNode.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                        userNode.SortType = TreeNodeAdvSortType.Standard;
                        userNode.Sort();
                    }

                    Dictionary<String, KeyboardSecurityEntity> k = m_userManager.GetAllKeyboards();

                    TreeNodeAdv keyboardNode = new TreeNodeAdv(AssemblyStrings.UserInterface.AssignmentPage_KeyboardsName);
                    m_membersTreeView.Nodes.Add(keyboardNode);
                    foreach (KeyboardSecurityEntity keyboard in k.Values)
                    {
                        if (MatchFilter(security, keyboard, filter))
                        {
                            TreeNodeAdv treeNode = new TreeNodeAdv(keyboard.Name);
                            treeNode.Tag = keyboard;
                            if (security != null && security.Contains(keyboard))
                            {
                                checkedNodes.Add(treeNode);
                            }
                            keyboardNode.Nodes.Add(treeNode);
                        }
                    }
                    keyboardNode.SortOrder = System.Windows.Forms.SortOrder.Ascending;
                    keyboardNode.SortType = TreeNodeAdvSortType.Standard;
                    keyboardNode.Sort();

                    // The handlers are still detached at this point, so setting Checked only shows
                    // current membership and does not change the group.
                    foreach(TreeNodeAdv tn in checkedNodes)
                    {
                        tn.Checked = true;
                    }
                    keyboardNode.InteractiveCheckBox = true;
                    if (userNode != null)
                    {
                        userNode.InteractiveCheckBox = true;
                    }
                    // HACK: It appears checkboxes are shown in some cases despite a node being empty:
                    if (keyboardNode.Nodes.Count > 0)
                    {
                        // Toggling twice leaves the first child's state as it was, and because the
                        // handlers are detached, the group is not touched.
                        keyboardNode.Nodes[0].Checked = !keyboardNode.Nodes[0].Checked;
                        keyboardNode.Nodes[0].Checked = !keyboardNode.Nodes[0].Checked;
                    }
                    if ((userNode != null) && (userNode.Nodes.Count > 0))
                    {
                        userNode.Nodes[0].Checked = !userNode.Nodes[0].Checked;
                        userNode.Nodes[0].Checked = !userNode.Nodes[0].Checked;
                    }                    

                    // Expand previously expanded nodes, and always expand those with checked child nodes when filtered on members
                    if (filter == FilterContent.Filter_member || expandedSections.Contains(keyboardNode.Text))
                        keyboardNode.Expand();
                    // With the members filter, both sections are expanded every time, so the
                    // checked members can be seen without opening them.
                    if (userNode!=null)
                    {
                        if (filter == FilterContent.Filter_member || expandedSections.Contains(userNode.Text))
                            userNode.Expand();
                    }
                }
            }
            finally
            {
                // Runs even if building the tree throws, so the view is never left suspended and
                // the handlers are always attached again.
                m_membersTreeView.EndUpdate();
                m_membersTreeView.AfterCheck += new TreeNodeAdvEventHandler(this.m_membersTreeView_AfterCheck);
                m_membersTreeView.BeforeCheck += new TreeViewAdvBeforeCheckEventHandler(this.m_membersTreeView_BeforeCheck);
            }
        }

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Only acts when the page has changes; it calls Reset on the group and then repopulates
        /// the tree from it with the current filter.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
            GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
            if ((group != null) && (this.IsPageDirty()))
            {
                group.Reset();
                this.UpdateData(group);
            }
        }

        /// <summary>
        /// Membership edits have already been applied to the group by the AfterCheck handler as
        /// each box changed.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// The argument is only tested for being a GroupSecurityEntity; the tree itself reads the
        /// group from the editor.
        /// </summary>
        public override void UpdateData(object data)
        {
            GroupSecurityEntity group = data as GroupSecurityEntity;
            if (group != null)
            {
                PopulateTreeView(this.GetFilter());
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set, so the
        /// Checked test makes one switch trigger a single rebuild.
        /// </summary>
        private void m_allRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_allRadioButton.Checked)
            {
                using (new HourGlassCursor())
                {
                    PopulateTreeView(FilterContent.Filter_all);
                }
            }
        }

        private void m_membersRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_membersRadioButton.Checked)
            {
                using (new HourGlassCursor())
                {
                    PopulateTreeView(FilterContent.Filter_member);
                }
            }
        }

        private void m_nonMemberRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_nonMemberRadioButton.Checked)
            {
                using (new HourGlassCursor())
                {
                    PopulateTreeView(FilterContent.Filter_nonMember);
                }
            }
        }

        /// <summary>
        /// Checking or unchecking a section header does nothing here because its Tag is null. For
        /// an entity node, the node's new state decides between AddMember and RemoveMember, and
        /// then the page is told it has changed.
        /// </summary>
        private void m_membersTreeView_AfterCheck(object sender, TreeNodeAdvEventArgs e)
        {
            SecurityEntity entity = e.Node.Tag as SecurityEntity;
            if (entity != null)
            {
                GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
                if (group != null)
                {
                    bool newValue = e.Node.Checked;
                    if (newValue)
                    {
                        group.AddMember(entity);
                    }
                    else
                    {
                        group.RemoveMember(entity);
                    }
                    this.Page_Changed(sender, e);
                }
            }
        }

        /// <summary>
        /// There are two separate vetoes. On uncheck, the group is first asked whether this member
        /// may be removed at all. If it refuses, the change is cancelled and the permission check
        /// is skipped, so only one message box appears. Otherwise the user manager must grant
        /// permission to add (for a check) or to remove (for an uncheck), or the change is
        /// cancelled with an insufficient-privileges message.
        /// </summary>
        private void m_membersTreeView_BeforeCheck(object sender, TreeNodeAdvBeforeCheckEventArgs e)
        {
            bool continueOperation = true;

            if (e.NewCheckState == CheckState.Unchecked)
            {
                SecurityEntity entity = e.Node.Tag as SecurityEntity;
                if (entity != null)
                {
                    // We have to prevent the removal of the special "log onto computer" permission
                    GroupSecurityEntity group = SecurityEditorHelper.GetGroup(this.GetEditor());
                    if ((group != null) && (!group.CanRemoveThisMember(entity)))
                    {
                        continueOperation = false;
                        e.Cancel = true;
                        SkippableMessageBox.Show(this, String.Format(AssemblyStrings.UserInterface.CannotRemoveThatUserFromThatGroup, entity.Name, group.Name), AssemblyStrings.UserInterface.Nextiva,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

            // This was not actually possible in the original version of the workspace but we should
            // not assume that the UI controls will remain this way
            if (continueOperation)
            {
                GroupSecurityEntity groupSecurityEntity = SecurityEditorHelper.GetGroup(this.GetEditor());
                // Nodes without an entity Tag, such as section headers, pass through the
                // permission check unchallenged.
                SecurityEntity securityEntity = e.Node.Tag as SecurityEntity;

                if ((groupSecurityEntity != null) && (securityEntity != null))
                {
                    if (((e.NewCheckState == CheckState.Unchecked) && (!m_userManager.HasPermissionToRemoveFromGroup(securityEntity, groupSecurityEntity))) ||
                        ((e.NewCheckState == CheckState.Checked) && (!m_userManager.HasPermissionToAddToGroup(securityEntity, groupSecurityEntity))))
                    {
                        e.Cancel = true;
                        SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.InsufficientPrivilegesOperation, AssemblyStrings.UserInterface.Nextiva,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit Dispose; finalization
            // skips this step.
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
        /// The members radio button is set to Checked before its CheckedChanged handler is
        /// attached, so building the form does not populate the tree; the first population comes
        /// from UpdateData.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupEditorAssignmentPage));
            Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo treeNodeAdvStyleInfo1 = new Syncfusion.Windows.Forms.Tools.TreeNodeAdvStyleInfo();
            this.controlCenterPanel4 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.m_membersTreeView = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTreeViewAdv();
            this.m_nonMemberRadioButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_membersRadioButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.m_allRadioButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRadioButton();
            this.controlCenterPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_membersTreeView)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterPanel4
            // 
            this.controlCenterPanel4.Controls.Add(this.label4);
            this.controlCenterPanel4.Controls.Add(this.m_membersTreeView);
            this.controlCenterPanel4.Controls.Add(this.m_nonMemberRadioButton);
            this.controlCenterPanel4.Controls.Add(this.m_membersRadioButton);
            this.controlCenterPanel4.Controls.Add(this.m_allRadioButton);
            resources.ApplyResources(this.controlCenterPanel4, "controlCenterPanel4");
            this.controlCenterPanel4.HelpID = null;
            this.controlCenterPanel4.Name = "controlCenterPanel4";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Name = "label4";
            // 
            // m_membersTreeView
            // 
            resources.ApplyResources(this.m_membersTreeView, "m_membersTreeView");
            this.m_membersTreeView.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            treeNodeAdvStyleInfo1.EnsureDefaultOptionedChild = true;
            treeNodeAdvStyleInfo1.ShowCheckBox = true;
            this.m_membersTreeView.BaseStylePairs.AddRange(new Syncfusion.Windows.Forms.Tools.StyleNamePair[] {
            new Syncfusion.Windows.Forms.Tools.StyleNamePair("Standard", treeNodeAdvStyleInfo1)});
            this.m_membersTreeView.FullRowSelect = true;
            this.m_membersTreeView.HelpTextControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_membersTreeView.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_membersTreeView.HelpTextControl.Location = ((System.Drawing.Point)(resources.GetObject("m_membersTreeView.HelpTextControl.Location")));
            this.m_membersTreeView.HelpTextControl.Name = "helpText";
            this.m_membersTreeView.HelpTextControl.Size = ((System.Drawing.Size)(resources.GetObject("m_membersTreeView.HelpTextControl.Size")));
            this.m_membersTreeView.HelpTextControl.TabIndex = ((int)(resources.GetObject("m_membersTreeView.HelpTextControl.TabIndex")));
            this.m_membersTreeView.HelpTextControl.Text = resources.GetString("m_membersTreeView.HelpTextControl.Text");
            this.m_membersTreeView.HideSelection = false;
            this.m_membersTreeView.Name = "m_membersTreeView";
            this.m_membersTreeView.ShowCheckBoxes = true;
            this.m_membersTreeView.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.m_membersTreeView.ToolTipControl.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_membersTreeView.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_membersTreeView.ToolTipControl.Location = ((System.Drawing.Point)(resources.GetObject("m_membersTreeView.ToolTipControl.Location")));
            this.m_membersTreeView.ToolTipControl.Name = "toolTip";
            this.m_membersTreeView.ToolTipControl.Size = ((System.Drawing.Size)(resources.GetObject("m_membersTreeView.ToolTipControl.Size")));
            this.m_membersTreeView.ToolTipControl.TabIndex = ((int)(resources.GetObject("m_membersTreeView.ToolTipControl.TabIndex")));
            this.m_membersTreeView.ToolTipControl.Text = resources.GetString("m_membersTreeView.ToolTipControl.Text");
            this.m_membersTreeView.BeforeCheck += new Syncfusion.Windows.Forms.Tools.TreeViewAdvBeforeCheckEventHandler(this.m_membersTreeView_BeforeCheck);
            this.m_membersTreeView.AfterCheck += new Syncfusion.Windows.Forms.Tools.TreeNodeAdvEventHandler(this.m_membersTreeView_AfterCheck);
            // 
            // m_nonMemberRadioButton
            // 
            resources.ApplyResources(this.m_nonMemberRadioButton, "m_nonMemberRadioButton");
            this.m_nonMemberRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.m_nonMemberRadioButton.CheckedForeColor = System.Drawing.Color.Black;
            this.m_nonMemberRadioButton.CheckedImage = null;
            this.m_nonMemberRadioButton.HelpID = null;
            this.m_nonMemberRadioButton.Name = "m_nonMemberRadioButton";
            this.m_nonMemberRadioButton.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_nonMemberRadioButton.UncheckedImage = null;
            this.m_nonMemberRadioButton.UseVisualStyleBackColor = false;
            this.m_nonMemberRadioButton.CheckedChanged += new System.EventHandler(this.m_nonMemberRadioButton_CheckedChanged);
            // 
            // m_membersRadioButton
            // 
            resources.ApplyResources(this.m_membersRadioButton, "m_membersRadioButton");
            this.m_membersRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.m_membersRadioButton.Checked = true;
            this.m_membersRadioButton.CheckedForeColor = System.Drawing.Color.Black;
            this.m_membersRadioButton.CheckedImage = null;
            this.m_membersRadioButton.ForeColor = System.Drawing.Color.Black;
            this.m_membersRadioButton.HelpID = null;
            this.m_membersRadioButton.Name = "m_membersRadioButton";
            this.m_membersRadioButton.TabStop = true;
            this.m_membersRadioButton.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_membersRadioButton.UncheckedImage = null;
            this.m_membersRadioButton.UseVisualStyleBackColor = false;
            this.m_membersRadioButton.CheckedChanged += new System.EventHandler(this.m_membersRadioButton_CheckedChanged);
            // 
            // m_allRadioButton
            // 
            resources.ApplyResources(this.m_allRadioButton, "m_allRadioButton");
            this.m_allRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.m_allRadioButton.CheckedForeColor = System.Drawing.Color.Black;
            this.m_allRadioButton.CheckedImage = null;
            this.m_allRadioButton.ForeColor = System.Drawing.Color.Black;
            this.m_allRadioButton.HelpID = null;
            this.m_allRadioButton.Name = "m_allRadioButton";
            this.m_allRadioButton.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_allRadioButton.UncheckedImage = null;
            this.m_allRadioButton.UseVisualStyleBackColor = false;
            this.m_allRadioButton.CheckedChanged += new System.EventHandler(this.m_allRadioButton_CheckedChanged);
            // 
            // GroupEditorAssignmentPage
            // 
            this.Controls.Add(this.controlCenterPanel4);
            this.Name = "GroupEditorAssignmentPage";
            resources.ApplyResources(this, "$this");
            this.controlCenterPanel4.ResumeLayout(false);
            this.controlCenterPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_membersTreeView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

/*
 * Shows a user's security-group memberships as a checkbox list, and applies each check or uncheck
 * straight to the group, so saving has nothing left to do. UpdateData builds the list from the
 * UserManager set through Subject and hides groups the viewer may not see. Before a change lands,
 * ItemCheck can undo it, either because the group refuses to drop the user or because permission
 * is lacking. ItemChecked then adds or removes the member and reports the change. UpdateData
 * detaches both handlers while it fills the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using ControlCenterEditorPage=Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorPage;
using System.ComponentModel;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using CCAssemblyStrings=Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	/// <summary>
	/// Shows assignments page inside user editor. 
	/// </summary>
	public class UserEditorAssignmentPage : ControlCenterEditorPage
	{		
		/// <summary>
		/// Set only through Subject and null until then. UpdateData and ItemCheck call it without a
		/// null check, so Subject must be set before data arrives.
		/// </summary>
		private UserManager m_userManager;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// Index 0 is the image for an ordinary group and index 1 the image for a global group,
        /// matching the ImageIndex chosen in UpdateData.
        /// </summary>
        private System.Windows.Forms.ImageList m_groupImageList;
		private System.ComponentModel.IContainer components;
		private ControlCenterPanel controlCenterPanel4;
        /// <summary>
        /// Each item's Tag holds the GroupSecurityEntity it stands for, and the handlers read the
        /// group back from it.
        /// </summary>
        private ControlCenterListView m_listGroups;

        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		/// <summary>
		/// Creates the page and initializes its controls.
		/// </summary>
		public UserEditorAssignmentPage()
		{
			InitializeComponent();
            FinalizeInitialization(true);
		}

        /// <summary>
        /// Sets data for this edit page.
        /// </summary>
        public override ISubject Subject
        {
            set
            {
                // The as cast leaves the field null when the subject is not a UserManager.
                m_userManager = value as UserManager;
            }
        }

		/// <summary>
		/// Called before the page is closing, to validate data.
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Cancel event args; "e.Cancel=true" cancels the validation</param>
		public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
        /// Cancels the pending changes.
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Event arguments</param>
		public override void CancelData(object sender, System.EventArgs e)
		{
            // Cancelling only needs work when this page changed something, because memberships
            // were edited on the live group objects.
            UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
            if (user != null && IsPageDirty())
            {
                // Just reset the user object
                user.Reset();
                // Rebuilds the check marks from the user's groups after the reset, so the list
                // matches the user again.
                UpdateData(user);
            }
		}

		/// <summary>
        /// Saves the data. 
		/// </summary>
		/// <param name="sender">Source of the event</param>
		/// <param name="e">Cancel event args; "e.Cancel=true" cancels the operation</param>
		public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Group membership changes are applied directly when an item is checked or unchecked.
		}

		/// <summary>
		/// Updates fields after a new user object was selected.
		/// </summary>
		/// <param name="data">New user.</param>
		public override void UpdateData(object data)
		{
            // Detaching first means checked items added while filling do not run the permission
            // prompts or membership edits. Removing before adding back also stops repeated calls
            // from stacking duplicate subscriptions.
            m_listGroups.ItemChecked -= m_listGroups_ItemChecked;
            m_listGroups.ItemCheck -= m_listGroups_ItemCheck;

            UserSecurityEntity user = data as UserSecurityEntity;
            if (user != null)
            {
                // The list is cleared only for a real user; for any other data the old items stay.
                m_listGroups.Items.Clear();
                
                Dictionary<string,GroupSecurityEntity> groups = m_userManager.GetAllSecurityGroups();
                List<GroupSecurityEntity> groupsOfUser = user.GetGroups();

                GroupAndMembersFilter groupFilter = new GroupAndMembersFilter(m_userManager);
                foreach (var group in groups.Values)
                {
                    // Groups the viewer may not see are left out entirely, so they cannot be
                    // toggled from here.
                    bool hasPrivilege = groupFilter.HasPermissionsToSee(group);
                    if (hasPrivilege)
                    {
                        ListViewItem newItem = new ListViewItem(group.Name);
                        // When the user has no group list (null), every item starts unchecked.
                        newItem.Checked = groupsOfUser != null ? groupsOfUser.Contains(group) : false;
                        newItem.Tag = group;
                        newItem.ImageIndex = group.IsGlobalSecurityGroup ? 1 : 0;
                        m_listGroups.Items.Add(newItem);
                        // A width of -2 asks the ListView to size the single column automatically
                        // as items are added.
                        m_listGroups.Columns[0].Width = -2;

                    }
                    else if (m_logger.IsDebugEnabled)
                    {
                        m_logger.Debug(string.Format("UserEditorAssignmentPage: Not enough privileges to view group '{0}' for user '{1}'; not displayed.", group.Name, user.Name));
                    }

                }

            }
            // Handlers are reattached even when data was not a user, so the list stays live
            // afterwards.
            m_listGroups.ItemChecked += m_listGroups_ItemChecked;
            m_listGroups.ItemCheck += m_listGroups_ItemCheck;
    }

        private void m_listGroups_KeyDown(object sender, KeyEventArgs e)
        {
            // Only an exact Ctrl+A selects all items; Ctrl+Shift+A does not, because Modifiers
            // must equal Control alone.
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                foreach (ListViewItem item in m_listGroups.Items)
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Runs before a check state changes. Setting e.NewValue back to e.CurrentValue undoes the
        /// pending change.
        /// </summary>
        void m_listGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The flag stays true unless the group has already refused the removal. Clearing it
            // skips the permission check, so the user sees only one message.
            bool cancelActionBecausePrivileges = true;

            // if we're trying to uncheck...
            if (e.NewValue == CheckState.Unchecked)
            {
                UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
                if (user != null)
                {
                    ListViewItem item = m_listGroups.Items[e.Index];
                    if (item != null)
                    {
                        GroupSecurityEntity group = item.Tag as GroupSecurityEntity;
                        if (group != null)
                        {
                            // user only prevention on removing                            
                            if (!group.CanRemoveThisMember(user))
                            {
                                SkippableMessageBox.Show(this,
                                    string.Format(CCAssemblyStrings.UserInterface.CannotRemoveThatUserFromThatGroup, user.Name, group.Name),
                                    CCAssemblyStrings.UserInterface.Nextiva,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk                                    
                                    );                                    
                                // Undoes the uncheck, so the user stays shown as a member.
                                e.NewValue = e.CurrentValue;
                                cancelActionBecausePrivileges = false;
                            }                                


                        }
                    }
                }
            }
            if (cancelActionBecausePrivileges)
            {
                GroupSecurityEntity group = m_listGroups.Items[e.Index].Tag as GroupSecurityEntity;
                UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
                if (group != null && user != null)
                {
                    // Removal and addition are checked against separate permissions. For example,
                    // unchecking needs HasPermissionToRemoveFromGroup, and checking needs
                    // HasPermissionToAddToGroup.
                    if ((e.NewValue == CheckState.Unchecked && !m_userManager.HasPermissionToRemoveFromGroup(user, group)) 
                        || (e.NewValue == CheckState.Checked && !m_userManager.HasPermissionToAddToGroup(user, group)))
                    {
                        SkippableMessageBox.Show(this,
                            CCAssemblyStrings.UserInterface.InsufficientPrivilegesOperation,
                            CCAssemblyStrings.UserInterface.Nextiva,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk
                            );
                        e.NewValue = e.CurrentValue;
                    }
                }                            

            }
            


        }

        /// <summary>
        /// Runs after a check state has changed, and copies it onto the group's membership.
        /// </summary>
        private void m_listGroups_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            GroupSecurityEntity group = e.Item.Tag as GroupSecurityEntity;
            UserSecurityEntity user = SecurityEditorHelper.GetUser(GetEditor());
            // Membership is left alone while the editor reports EditorUpdating, so updates the
            // editor makes itself are not turned into edits.
            if (group != null && user != null && !GetEditor().EditorUpdating)
            {
                bool isChecked = e.Item.Checked;
                if (isChecked)
                {
                    group.AddMember(user);
                }
                else
                {
                    group.RemoveMember(user);
                }                

                // Reports the edit so the page is treated as changed, which is what lets
                // CancelData act on it later.
                Page_Changed(sender, e);
            }
        }


		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditorAssignmentPage));
            this.controlCenterPanel4 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.m_listGroups = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_groupImageList = new System.Windows.Forms.ImageList(this.components);
            this.controlCenterPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlCenterPanel4
            // 
            this.controlCenterPanel4.Controls.Add(this.label4);
            this.controlCenterPanel4.Controls.Add(this.m_listGroups);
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
            // m_listGroups
            // 
            resources.ApplyResources(this.m_listGroups, "m_listGroups");
            this.m_listGroups.blockEvent = false;
            this.m_listGroups.CheckBoxes = true;
            this.m_listGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.m_listGroups.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listGroups.HelpID = null;
            this.m_listGroups.HideSelection = false;
            this.m_listGroups.Name = "m_listGroups";
            this.m_listGroups.ParentWorkspace = null;
            this.m_listGroups.SmallImageList = this.m_groupImageList;
            this.m_listGroups.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listGroups.UseCompatibleStateImageBehavior = false;
            this.m_listGroups.View = System.Windows.Forms.View.Details;
            this.m_listGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_listGroups_ItemCheck);
            this.m_listGroups.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_listGroups_ItemChecked);
            this.m_listGroups.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_listGroups_KeyDown);
            // 
            // m_groupImageList
            // 
            this.m_groupImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_groupImageList.ImageStream")));
            this.m_groupImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_groupImageList.Images.SetKeyName(0, "mappedGroup.bmp");
            this.m_groupImageList.Images.SetKeyName(1, "mappedGlobalGroup.bmp");
            // 
            // UserEditorAssignmentPage
            // 
            this.Controls.Add(this.controlCenterPanel4);
            this.Name = "UserEditorAssignmentPage";
            resources.ApplyResources(this, "$this");
            this.controlCenterPanel4.ResumeLayout(false);
            this.controlCenterPanel4.PerformLayout();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the image list, so disposing it releases the group
			// images.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

	}
}

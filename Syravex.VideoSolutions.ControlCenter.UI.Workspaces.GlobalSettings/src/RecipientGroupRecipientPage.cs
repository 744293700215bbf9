/*
 * An editor page for the four recipient lists of a recipient group: security groups, users,
 * workstations and alarm monitor groups. The boxes are read-only; UpdateData fills them with
 * Format, and each pick button opens a dialog whose result is written straight into the live
 * group.Recipients. UpdateData also keeps a clone of the recipients in m_originalRecipients, and
 * CancelData puts that clone back, which is how edits are undone. The pick handlers use m_manager,
 * so the Subject setter must have run before any button is clicked. ValidateData and SaveData only
 * fetch the group and change nothing.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Syravex.VideoSolutions.ControlCenter.UI.Controls;
    using Syravex.VideoSolutions.ControlCenter.Core;
    using Syravex.VideoSolutions.ControlCenter.UI;
    using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using Syravex.VideoSolutions.Diagnostics.Logging;

    public class RecipientGroupRecipientPage : ControlCenterEditorPage, IObserver
    {
        /// <summary>
        /// Source of the complete lists offered in the pick dialogs; set only through the Subject
        /// setter.
        /// </summary>
        private UserManager m_manager;

        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Snapshot of the group's recipients taken by UpdateData, restored by CancelData; starts
        /// empty.
        /// </summary>
        private RecipientGroupRecipients m_originalRecipients = new RecipientGroupRecipients();
        private System.ComponentModel.IContainer components;
        private TextBox m_monitorGroupsTextBox;
        private ControlCenterButton m_pickMonitorGroupsButton;
        private ControlCenterButton m_pickUsersButton;
        private TextBox m_usersTextBox;
        private ControlCenterButton m_pickWorkstationsButton;
        private TextBox m_workstationsTextBox;
        private ControlCenterButton m_pickSecurityGroupsButton;
        private TextBox m_securityGroupsTextBox;


        public RecipientGroupRecipientPage()
        {
            InitializeComponent();

            // The boxes can't be typed into, so their text changes only through UpdateData and the
            // pick handlers.
            m_workstationsTextBox.ReadOnly = true;
            m_usersTextBox.ReadOnly = true;
            m_securityGroupsTextBox.ReadOnly = true;
            m_monitorGroupsTextBox.ReadOnly = true;

            FinalizeInitialization(true);
        }


        public override void RegisterToChangedEvents()
        {
            EventHandler handler = new EventHandler(Page_Changed);
            m_securityGroupsTextBox.TextChanged += handler;
            m_usersTextBox.TextChanged += handler;
            m_workstationsTextBox.TextChanged += handler;
            // Because the boxes are read-only, these fire when UpdateData or a pick handler
            // rewrites a box's text.
            m_monitorGroupsTextBox.TextChanged += handler;
        }


        public override void UpdateData(Object data)
        {
            // Reset first so that, with no group, the snapshot is empty instead of a previous
            // group's; with a group it is replaced by a clone of group.Recipients. The data
            // argument is ignored; the group is read from the editor.
            m_originalRecipients = new RecipientGroupRecipients();

            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            if (group != null)
            {
                // save a copy of the group's recipients

                m_originalRecipients = group.Recipients.Clone() as RecipientGroupRecipients;

                // group's recipients can be edited

                m_securityGroupsTextBox.Enabled = true;
                m_usersTextBox.Enabled = true;
                m_workstationsTextBox.Enabled = true;
                m_monitorGroupsTextBox.Enabled = true;

                // The pick handlers use the group without a null check, and the buttons are
                // enabled only on this branch where a group exists.
                m_pickMonitorGroupsButton.Enabled = true;
                m_pickSecurityGroupsButton.Enabled = true;
                m_pickUsersButton.Enabled = true;
                m_pickWorkstationsButton.Enabled = true;

                // show group's recipients

                m_securityGroupsTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.SecurityGroups);
                m_usersTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.Users);
                m_workstationsTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.Workstations);
                m_monitorGroupsTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.AlarmMonitorGroups);
            }
            else
            {
                // no group -> recipients can't be edited

                m_securityGroupsTextBox.Enabled = false;
                m_usersTextBox.Enabled = false;
                m_workstationsTextBox.Enabled = false;
                m_monitorGroupsTextBox.Enabled = false;

                // With no group every box and button is disabled, so no pick handler can run.
                m_pickMonitorGroupsButton.Enabled = false;
                m_pickSecurityGroupsButton.Enabled = false;
                m_pickUsersButton.Enabled = false;
                m_pickWorkstationsButton.Enabled = false;

                // no recipients to show

                m_securityGroupsTextBox.Text = String.Empty;
                m_usersTextBox.Text = String.Empty;
                m_workstationsTextBox.Text = String.Empty;
                m_monitorGroupsTextBox.Text = String.Empty;
            }
        }


        /// <summary>
        /// Nothing is checked here and e is never cancelled.
        /// </summary>
        public override void ValidateData(Object sender, CancelEventArgs e)
        {
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
        }


        public override void CancelData(Object sender, EventArgs e)
        {
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            if (group != null)
            {
                // restore group's recipients to their original value

                group.Recipients = m_originalRecipients;
                // The snapshot object now belongs to the group, so the field drops it; the
                // UpdateData call below takes a fresh clone of the restored list as the new
                // snapshot.
                m_originalRecipients = new RecipientGroupRecipients();

                // Refreshes the four boxes from the restored recipients, which fires Page_Changed
                // for each box whose text changed.
                UpdateData(group);
            }
        }


        public override void SaveData(Object sender, CancelEventArgs e)
        {
            // No write is needed here: the pick handlers already store their results in
            // group.Recipients.
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
        }


        public override ISubject Subject
        {
            // A value that is not a UserManager leaves m_manager null.
            set { m_manager = value as UserManager; }
        }


        private void m_pickMonitorGroupsButton_Click(Object sender, EventArgs e)
        {
            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            // The current box text is parsed against all monitor groups before the dialog opens;
            // the returned string is kept and appended to the box after an OK.
            String invalidData = group.Recipients.Parse(m_monitorGroupsTextBox.Text, m_manager.GetAllMonitorGroups());

            PickAlarmMonitorGroupsDlg dlg = new PickAlarmMonitorGroupsDlg();
            dlg.AllMonitorGroups = m_manager.GetAllMonitorGroups();
            dlg.MonitorGroups = group.Recipients.AlarmMonitorGroups;

            // Any result other than OK leaves both the group and the box untouched.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                group.Recipients.AlarmMonitorGroups = dlg.MonitorGroups;
                m_monitorGroupsTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.AlarmMonitorGroups);

                // With an empty box the first character of the returned string is dropped. For
                // example, a returned string of 5 characters puts only its last 4 in the box. When
                // the box already has text, the whole returned string is appended.
                if (invalidData.Length > 0)
                {
                    if (m_monitorGroupsTextBox.Text.Length > 0)
                    {
                        m_monitorGroupsTextBox.Text += invalidData;
                    }
                    else
                    {
                        m_monitorGroupsTextBox.Text = invalidData.Substring(1);
                    }
                }
            }
        }


        private void m_pickUsersButton_Click(Object sender, EventArgs e)
        {
            // Fetched once so that parsing and the dialog use the same dictionary.
            Dictionary<String, UserSecurityEntity> allUsers = m_manager.GetAllUsers();

            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            String invalidData = group.Recipients.Parse(m_usersTextBox.Text, allUsers);

            PickUsersDlg dlg = new PickUsersDlg();
            dlg.AllUsers = allUsers;
            dlg.Users = group.Recipients.Users;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog's list replaces the group's user list directly; only CancelData can
                // bring back the earlier list.
                group.Recipients.Users = dlg.Users;
                m_usersTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.Users);

                if (invalidData.Length > 0)
                {
                    if (m_usersTextBox.Text.Length > 0)
                    {
                        m_usersTextBox.Text += invalidData;
                    }
                    else
                    {
                        // Same rule as the other pick handlers: the first character is dropped
                        // only when the formatted list is empty.
                        m_usersTextBox.Text = invalidData.Substring(1);
                    }
                }
            }
        }


        private void m_pickSecurityGroupsButton_Click(Object sender, EventArgs e)
        {
            // Shared by Parse and the dialog, as in the user handler.
            Dictionary<String, GroupSecurityEntity> allSecurityGroups = m_manager.GetAllSecurityGroups();

            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            String invalidData = group.Recipients.Parse(m_securityGroupsTextBox.Text, allSecurityGroups);

            PickSecurityGroupsDlg dlg = new PickSecurityGroupsDlg();
            dlg.AllSecurityGroups = allSecurityGroups;
            dlg.SecurityGroups = group.Recipients.SecurityGroups;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Written into the live group at once; it is undone only by CancelData restoring
                // the snapshot.
                group.Recipients.SecurityGroups = dlg.SecurityGroups;
                m_securityGroupsTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.SecurityGroups);

                if (invalidData.Length > 0)
                {
                    if (m_securityGroupsTextBox.Text.Length > 0)
                    {
                        m_securityGroupsTextBox.Text += invalidData;
                    }
                    else
                    {
                        m_securityGroupsTextBox.Text = invalidData.Substring(1);
                    }
                }
            }
        }


        private void m_pickWorkstationsButton_Click(Object sender, EventArgs e)
        {
            // Workstations are keyed by Int32, not by name as the other lists are.
            Dictionary<Int32, WorkstationEntity> allWorkstations = m_manager.GetAllWorkstations();

            RecipientGroupEntity group = SecurityEditorHelper.GetRecipientGroup(GetEditor());
            String invalidData = group.Recipients.Parse(m_workstationsTextBox.Text, allWorkstations);

            PickWorkstationsDlg dlg = new PickWorkstationsDlg();
            dlg.AllWorkstations = allWorkstations;
            dlg.Workstations = group.Recipients.Workstations;

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                group.Recipients.Workstations = dlg.Workstations;
                m_workstationsTextBox.Text = RecipientGroupRecipients.Format(group.Recipients.Workstations);

                if (invalidData.Length > 0)
                {
                    if (m_workstationsTextBox.Text.Length > 0)
                    {
                        m_workstationsTextBox.Text += invalidData;
                    }
                    else
                    {
                        // With no selected workstations, the returned string minus its first
                        // character becomes the whole box text.
                        m_workstationsTextBox.Text = invalidData.Substring(1);
                    }
                }
            }
        }


        /// <summary>
        /// Disposes the designer's component container, when there is one, before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecipientGroupRecipientPage));
            this.m_monitorGroupsTextBox = new System.Windows.Forms.TextBox();
            this.m_pickMonitorGroupsButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.m_pickUsersButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.m_usersTextBox = new System.Windows.Forms.TextBox();
            this.m_pickWorkstationsButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.m_workstationsTextBox = new System.Windows.Forms.TextBox();
            this.m_pickSecurityGroupsButton = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.m_securityGroupsTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_monitorGroupsTextBox
            // 
            resources.ApplyResources(this.m_monitorGroupsTextBox, "m_monitorGroupsTextBox");
            this.m_monitorGroupsTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_monitorGroupsTextBox.Name = "m_monitorGroupsTextBox";
            // 
            // m_pickMonitorGroupsButton
            // 
            this.m_pickMonitorGroupsButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Classic;
            resources.ApplyResources(this.m_pickMonitorGroupsButton, "m_pickMonitorGroupsButton");
            this.m_pickMonitorGroupsButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_pickMonitorGroupsButton.HelpID = null;
            this.m_pickMonitorGroupsButton.IsMouseDown = false;
            this.m_pickMonitorGroupsButton.Name = "m_pickMonitorGroupsButton";
            this.m_pickMonitorGroupsButton.UseVisualStyle = false;
            this.m_pickMonitorGroupsButton.UseVisualStyleBackColor = true;
            this.m_pickMonitorGroupsButton.Click += new System.EventHandler(this.m_pickMonitorGroupsButton_Click);
            // 
            // m_pickUsersButton
            // 
            this.m_pickUsersButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Classic;
            resources.ApplyResources(this.m_pickUsersButton, "m_pickUsersButton");
            this.m_pickUsersButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_pickUsersButton.HelpID = null;
            this.m_pickUsersButton.IsMouseDown = false;
            this.m_pickUsersButton.Name = "m_pickUsersButton";
            this.m_pickUsersButton.UseVisualStyle = false;
            this.m_pickUsersButton.UseVisualStyleBackColor = true;
            this.m_pickUsersButton.Click += new System.EventHandler(this.m_pickUsersButton_Click);
            // 
            // m_usersTextBox
            // 
            resources.ApplyResources(this.m_usersTextBox, "m_usersTextBox");
            this.m_usersTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_usersTextBox.Name = "m_usersTextBox";
            // 
            // m_pickWorkstationsButton
            // 
            this.m_pickWorkstationsButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Classic;
            resources.ApplyResources(this.m_pickWorkstationsButton, "m_pickWorkstationsButton");
            this.m_pickWorkstationsButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_pickWorkstationsButton.HelpID = null;
            this.m_pickWorkstationsButton.IsMouseDown = false;
            this.m_pickWorkstationsButton.Name = "m_pickWorkstationsButton";
            this.m_pickWorkstationsButton.UseVisualStyle = false;
            this.m_pickWorkstationsButton.UseVisualStyleBackColor = true;
            this.m_pickWorkstationsButton.Click += new System.EventHandler(this.m_pickWorkstationsButton_Click);
            // 
            // m_workstationsTextBox
            // 
            resources.ApplyResources(this.m_workstationsTextBox, "m_workstationsTextBox");
            this.m_workstationsTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_workstationsTextBox.Name = "m_workstationsTextBox";
            // 
            // m_pickSecurityGroupsButton
            // 
            this.m_pickSecurityGroupsButton.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Classic;
            resources.ApplyResources(this.m_pickSecurityGroupsButton, "m_pickSecurityGroupsButton");
            this.m_pickSecurityGroupsButton.ComboEditBackColor = System.Drawing.Color.Empty;
            this.m_pickSecurityGroupsButton.HelpID = null;
            this.m_pickSecurityGroupsButton.IsMouseDown = false;
            this.m_pickSecurityGroupsButton.Name = "m_pickSecurityGroupsButton";
            this.m_pickSecurityGroupsButton.UseVisualStyle = false;
            this.m_pickSecurityGroupsButton.UseVisualStyleBackColor = true;
            this.m_pickSecurityGroupsButton.Click += new System.EventHandler(this.m_pickSecurityGroupsButton_Click);
            // 
            // m_securityGroupsTextBox
            // 
            resources.ApplyResources(this.m_securityGroupsTextBox, "m_securityGroupsTextBox");
            this.m_securityGroupsTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_securityGroupsTextBox.Name = "m_securityGroupsTextBox";
            // 
            // RecipientGroupRecipientPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pickSecurityGroupsButton);
            this.Controls.Add(this.m_securityGroupsTextBox);
            this.Controls.Add(this.m_pickWorkstationsButton);
            this.Controls.Add(this.m_workstationsTextBox);
            this.Controls.Add(this.m_pickUsersButton);
            this.Controls.Add(this.m_usersTextBox);
            this.Controls.Add(this.m_pickMonitorGroupsButton);
            this.Controls.Add(this.m_monitorGroupsTextBox);
            this.Name = "RecipientGroupRecipientPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

/*
 * Lists the users who belong to a global group, one row per user, in a details list view that is
 * otherwise empty. The manager is handed in through the IObserver.Subject setter. UpdateData then
 * asks that manager for the group's child users and rebuilds the rows. The validate, save, cancel
 * and sync overrides have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class GlobalGroupMembersPage : ControlCenterEditorPage, IObserver
    {
        private MultiSitesManager m_manager;

        #region Interface Implementation

        ISubject IObserver.Subject
        {
            // The 'as' cast leaves m_manager null if the subject is any other type, and UpdateData
            // uses it for every group it gets, so Subject must be set before a group is shown.
            set { m_manager = value as MultiSitesManager; }
        }
        #endregion

        public GlobalGroupMembersPage()
        {
            InitializeComponent();

            // Remove all previously added users to the view
            this.m_usersListView.Items.Clear();

            FinalizeInitialization(true);
        }

        protected override void InitializeLabels() { }
        protected override void BindHelpID() { }

        public override void RegisterToChangedEvents() { }

        public override void UpdateData(System.Object data)
        {
            // Remove all previously added users to the view
            this.m_usersListView.BeginUpdate();
            // Rows are cleared before the type check, so null or a non-group argument leaves the
            // list empty instead of showing the previous group's users.
            this.m_usersListView.Items.Clear();

            // The finally block pairs BeginUpdate with EndUpdate, so redrawing resumes even if the
            // query throws.
            try
            {
                GlobalGroupEntity group = data as GlobalGroupEntity;
                if (group != null)
                {
                    List<GlobalUserEntity> users = m_manager.QueryChildUsers(group);

                    foreach (GlobalUserEntity user in users)
                    {
                        ListViewItem item = new ListViewItem(user.LoginName);
                        // Tag keeps the entity on its row so that code handling a selected item
                        // can get back the user object.
                        item.Tag = user;
                        // Index 1 of imageList1 is the key "GlobalUser.jpg", used here as both the
                        // small image and the state image.
                        item.ImageIndex = item.StateImageIndex = 1;
                        item.SubItems.Add(AssemblyStrings.UserInterface.GlobalUserType);
                        item.SubItems.Add("--");

                        // The list view sorts ascending, so rows show in login-name order whatever
                        // order the query returns.
                        this.m_usersListView.Items.Add(item);
                    }
                }
            }
            finally
            {
                this.m_usersListView.EndUpdate();
            }
        }

        public override void ValidateData(Object sender, CancelEventArgs e) { }

        public override void SaveData(Object sender, CancelEventArgs e) { }

        public override void CancelData(Object sender, EventArgs e) { }

        public override void SyncData(Object data) { }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.ImageList m_MenuIcons;
        private System.Windows.Forms.ImageList imageList1;
        #endregion

        private IContainer components = null;
        private ControlCenterLabel controlCenterLabel1;
        private ControlCenterListView m_usersListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalGroupMembersPage));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.m_MenuIcons = new System.Windows.Forms.ImageList(this.components);
            this.controlCenterLabel1 = new ControlCenterLabel();
            this.m_usersListView = new ControlCenterListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "GlobalUserGroup.ico");
            this.imageList1.Images.SetKeyName(1, "GlobalUser.jpg");
            this.imageList1.Images.SetKeyName(2, "activeUser.bmp");
            this.imageList1.Images.SetKeyName(3, "Site.bmp");
            // 
            // m_MenuIcons
            // 
            this.m_MenuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_MenuIcons.ImageStream")));
            this.m_MenuIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_MenuIcons.Images.SetKeyName(0, "Add");
            this.m_MenuIcons.Images.SetKeyName(1, "Remove");
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // m_usersListView
            // 
            resources.ApplyResources(this.m_usersListView, "m_usersListView");
            this.m_usersListView.blockEvent = false;
            this.m_usersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.m_usersListView.HelpID = null;
            this.m_usersListView.HideSelection = false;
            this.m_usersListView.Name = "m_usersListView";
            this.m_usersListView.ParentWorkspace = null;
            this.m_usersListView.SmallImageList = this.imageList1;
            this.m_usersListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_usersListView.UseCompatibleStateImageBehavior = false;
            this.m_usersListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // GlobalGroupMembersPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_usersListView);
            this.Controls.Add(this.controlCenterLabel1);
            this.Name = "GlobalGroupMembersPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

/*
 * Shows the devices subscribed to push notifications in a list and keeps it in step with events
 * raised by the BusinessServicesSubscriber singleton, which may arrive on other threads and are
 * marshalled to the UI thread. The AppSessionManager setter must run first: it stores the session
 * manager and either fills the list or puts the page into its stopped state. Subscriber events
 * then add, remove or update rows. Server state events enable or clear the page. Toolbar, context
 * menu and Delete key call back into the session manager to remove devices or start and stop the
 * server. Each row keeps its PushNotificationData in Tag, and handlers find rows by matching its
 * Token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using AssemblyStrings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;
using Data = Syravex.Video.Data;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class DeviceNotificationsPropertiesPage : ControlCenterEditorPage, IEditorPage
    {
        /// <summary>
        /// Receives the current row count each time rows are reloaded, added, removed or cleared.
        /// Zero is sent when the server stops.
        /// </summary>
        public delegate void NumberOfDevicesChangedEventHandler(int numberOfDevices);
        public event NumberOfDevicesChangedEventHandler NumberOfDevicesChangedEvent;

        private IAppSessionManager m_sessionManager;

        private ControlCenterListView m_devicesList;
        private ControlCenterXPToolbar browserToolBar;
        private ColumnHeader userName;
        private ColumnHeader application;
        private ColumnHeader notificationType;
        private BarItem m_removeSessionItem;
        private BarItem m_refreshItem;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem m_removeSessionMenuItem;
        private Label m_disabledReasonLabel;
        private BarItem m_turnOnOffNotifsButton;
        private ImageList toolbarImages;
        private ColumnHeader notificationCount;
        private IContainer components;

        /// <summary>
        /// Index of the column the list is currently sorted by. -1 means no column yet, so the
        /// first click on any column sorts ascending.
        /// </summary>
        private int sortColumn = -1;

        public DeviceNotificationsPropertiesPage()
        {
            InitializeComponent();
            FinalizeInitialization(true);

            // Subscribe to notification subscriber events from Notification service
            BusinessServicesSubscriber.Instance.NotificationSubscriberAdded +=
                Instance_NotificationSubscriberAdded;
            BusinessServicesSubscriber.Instance.NotificationSubscriberRemoved +=
                Instance_NotificationSubscriberRemoved;
            BusinessServicesSubscriber.Instance.NotificationSubscriberModified +=
                Instance_NotificationSubscriberModified;
            BusinessServicesSubscriber.Instance.NotificationServerStateChanged +=
                Instance_NotificationServerStateChanged;

            // ListViewColumnSorter holds the column and direction that m_devicesList_ColumnClick
            // sets before each sort.
            m_devicesList.ListViewItemSorter = new ListViewColumnSorter();
        }

        private void Instance_NotificationServerStateChanged(Services.Common.PushNotificationServerState state)
        {
            // The site's events arrive on another thread; the list and the tool bar are changed
            // on the UI thread, which paints them (the same holds for the handlers below).
            if (InvokeRequired)
            {
                BeginInvoke(new BusinessServicesSubscriber.NotificationServerStateChangedEventHandler(Instance_NotificationServerStateChanged), state);
                return;
            }
            // Going back to Running enables the page but doesn't reload rows. They return through
            // subscriber-added events or the Refresh button, which calls FillDevices.
            if (state == Syravex.VideoSolutions.Services.Common.PushNotificationServerState.Running)
            {
                m_devicesList.Enabled = true;
                m_disabledReasonLabel.Visible = false;
                m_refreshItem.Enabled = true;
                m_removeSessionItem.Enabled = true;
                m_turnOnOffNotifsButton.ImageIndex = 1;
                m_turnOnOffNotifsButton.Tooltip = AssemblyStrings.UserInterface.PushNotificationRunning;
            }
            else
            {
                m_devicesList.Items.Clear();
                // Rows are cleared first, so listeners are told the count is now zero.
                AdjustNumberOfDevicesSubscribed();
                m_devicesList.Enabled = false;
                m_disabledReasonLabel.Visible = true;
                m_refreshItem.Enabled = false;
                m_removeSessionItem.Enabled = false;
                m_turnOnOffNotifsButton.ImageIndex = 0;
                m_turnOnOffNotifsButton.Tooltip = AssemblyStrings.UserInterface.PushNotificationStopped;
                m_disabledReasonLabel.Text = AssemblyStrings.UserInterface.PushNotificationStopped;
            }
        }

        private void Instance_NotificationSubscriberAdded(string token, int userId, string userName, int notificationType)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BusinessServicesSubscriber.NotificationSubscriberAddedEventHandler(Instance_NotificationSubscriberAdded), token, userId, userName, notificationType);
                return;
            }
            // A newly added subscriber starts with a notification count of 0. Later counts come in
            // through Instance_NotificationSubscriberModified.
            var device = new Data.DataAccessInterfaces.PushNotificationData
            {
                Token = token, 
                UserId = userId, 
                UserName = userName,
                Type = notificationType,
                NotificationCount = 0
            };
            AddDeviceItem(device);
            // Raised after the row is added, so the reported count already includes it.
            AdjustNumberOfDevicesSubscribed();
        }

        private void Instance_NotificationSubscriberRemoved(string token)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BusinessServicesSubscriber.NotificationSubscriberRemovedEventHandler(Instance_NotificationSubscriberRemoved), token);
                return;
            }
            // Only the first row whose token matches is removed. The break is needed because
            // removing from Items while the foreach is still enumerating it would throw. The count
            // is raised even when no row matched.
            foreach (ListViewItem item in m_devicesList.Items)
            {
                var device = (Data.DataAccessInterfaces.PushNotificationData) item.Tag;
                if (device.Token == token)
                {
                    m_devicesList.Items.Remove(item);
                    break;
                }
            }           
            AdjustNumberOfDevicesSubscribed();
        }

        private void Instance_NotificationSubscriberModified(string token, int notificationCount)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new BusinessServicesSubscriber.NotificationSubscriberModifiedEventHandler(Instance_NotificationSubscriberModified), token, notificationCount);
                return;
            }
            foreach (ListViewItem item in m_devicesList.Items)
            {
                var device = (Data.DataAccessInterfaces.PushNotificationData)item.Tag;
                if (device.Token == token)
                {
                    // The Tag object and the count cell (column 3) are both updated, so they stay
                    // the same. The number of rows doesn't change, so no count event is raised.
                    device.NotificationCount = notificationCount;
                    item.SubItems[3].Text = notificationCount.ToString();
                    break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A closed page no longer follows the site's events.
                BusinessServicesSubscriber.Instance.NotificationSubscriberAdded -= Instance_NotificationSubscriberAdded;
                BusinessServicesSubscriber.Instance.NotificationSubscriberRemoved -= Instance_NotificationSubscriberRemoved;
                BusinessServicesSubscriber.Instance.NotificationSubscriberModified -= Instance_NotificationSubscriberModified;
                BusinessServicesSubscriber.Instance.NotificationServerStateChanged -= Instance_NotificationServerStateChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void InitializeLabels()
        {
            // These indexes follow the order the columns are added in InitializeComponent and
            // filled in AddDeviceItem.
            m_devicesList.Columns[0].Text = AssemblyStrings.UserInterface.NotificationType;
            m_devicesList.Columns[1].Text = AssemblyStrings.UserInterface.User;
            m_devicesList.Columns[2].Text = AssemblyStrings.UserInterface.Application;
            m_devicesList.Columns[3].Text = AssemblyStrings.UserInterface.NotificationCount;
        }

        protected override void BindHelpID()
        {
            HelpID = "3500 - Configuration";
        }

        public override void RegisterToChangedEvents()
        {
            // General settings - no need to refresh after change
        }

        public override void CancelData(object sender, EventArgs e)
        {
            // Bind has no body, so cancelling leaves the list as it is. The page has no editable
            // values to roll back.
            Bind();
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceNotificationsPropertiesPage));
            m_removeSessionItem = new BarItem();
            m_refreshItem = new BarItem();
            m_devicesList = new ControlCenterListView();
            notificationType = new ColumnHeader();
            userName = new ColumnHeader();
            application = new ColumnHeader();
            notificationCount = new ColumnHeader();
            contextMenuStrip1 = new ContextMenuStrip(components);
            m_removeSessionMenuItem = new ToolStripMenuItem();
            imageList1 = new ImageList(components);
            browserToolBar = new ControlCenterXPToolbar();
            m_turnOnOffNotifsButton = new BarItem();
            toolbarImages = new ImageList(components);
            m_disabledReasonLabel = new Label();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // m_removeSessionItem
            // 
            m_removeSessionItem.CategoryIndex = -1;
            m_removeSessionItem.ID = "Remove";
            m_removeSessionItem.Image = (ImageExt)resources.GetObject("m_removeSessionItem.Image");
            m_removeSessionItem.ImageSize = new Size(32, 32);
            resources.ApplyResources(m_removeSessionItem, "m_removeSessionItem");
            m_removeSessionItem.Click += m_removeDeviceItem_Click;
            // 
            // m_refreshItem
            // 
            m_refreshItem.CategoryIndex = -1;
            m_refreshItem.ID = "Refresh";
            m_refreshItem.Image = (ImageExt)resources.GetObject("m_refreshItem.Image");
            m_refreshItem.ImageSize = new Size(32, 32);
            resources.ApplyResources(m_refreshItem, "m_refreshItem");
            m_refreshItem.Click += m_refreshItem_Click;
            // 
            // m_devicesList
            // 
            m_devicesList.blockEvent = false;
            m_devicesList.Columns.AddRange(new ColumnHeader[] { notificationType, userName, application, notificationCount });
            m_devicesList.ContextMenuStrip = contextMenuStrip1;
            resources.ApplyResources(m_devicesList, "m_devicesList");
            m_devicesList.FullRowSelect = true;
            m_devicesList.HelpID = null;
            m_devicesList.HideSelection = false;
            m_devicesList.Name = "m_devicesList";
            m_devicesList.ParentWorkspace = null;
            m_devicesList.SmallImageList = imageList1;
            m_devicesList.UseCompatibleStateImageBehavior = false;
            m_devicesList.View = View.Details;
            m_devicesList.ListViewSelectionChangedEvent += m_devicesList_ListViewSelectionChangedEvent;
            m_devicesList.ColumnClick += m_devicesList_ColumnClick;
            m_devicesList.KeyDown += m_devicesList_KeyDown;
            m_devicesList.Resize += m_devicesList_Resize;
            // 
            // notificationType
            // 
            resources.ApplyResources(notificationType, "notificationType");
            // 
            // userName
            // 
            resources.ApplyResources(userName, "userName");
            // 
            // application
            // 
            resources.ApplyResources(application, "application");
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { m_removeSessionMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // 
            // m_removeSessionMenuItem
            // 
            resources.ApplyResources(m_removeSessionMenuItem, "m_removeSessionMenuItem");
            m_removeSessionMenuItem.Name = "m_removeSessionMenuItem";
            m_removeSessionMenuItem.Click += m_removeSessionMenuItem_Click;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "icon.png");
            imageList1.Images.SetKeyName(1, "android.png");
            // 
            // browserToolBar
            // 
            browserToolBar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, Color.FromArgb(216, 232, 248), Color.FromArgb(152, 184, 248));
            resources.ApplyResources(browserToolBar, "browserToolBar");
            browserToolBar.ForeColor = Color.White;
            browserToolBar.Items.AddRange(new BarItem[] { m_turnOnOffNotifsButton, m_removeSessionItem, m_refreshItem });
            browserToolBar.Name = "browserToolBar";
            browserToolBar.Style = VisualStyle.Office2003;
            // 
            // m_turnOnOffNotifsButton
            // 
            m_turnOnOffNotifsButton.CategoryIndex = -1;
            m_turnOnOffNotifsButton.ID = "";
            resources.ApplyResources(m_turnOnOffNotifsButton, "m_turnOnOffNotifsButton");
            m_turnOnOffNotifsButton.ImageList = toolbarImages;
            m_turnOnOffNotifsButton.Click += m_turnOnOffNotifsButton_Click;
            // 
            // toolbarImages
            // 
            toolbarImages.ImageStream = (ImageListStreamer)resources.GetObject("toolbarImages.ImageStream");
            toolbarImages.TransparentColor = Color.Transparent;
            toolbarImages.Images.SetKeyName(0, "PushNotificationOff.png");
            toolbarImages.Images.SetKeyName(1, "PushNotificationOn.png");
            // 
            // m_disabledReasonLabel
            // 
            resources.ApplyResources(m_disabledReasonLabel, "m_disabledReasonLabel");
            m_disabledReasonLabel.Name = "m_disabledReasonLabel";
            // 
            // DeviceNotificationsPropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(m_disabledReasonLabel);
            Controls.Add(m_devicesList);
            Controls.Add(browserToolBar);
            Name = "DeviceNotificationsPropertiesPage";
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region IEditorPage Members

        public string PropertyKey
        {
            // The page has no property key or bag. Getters return null and setters ignore the
            // value.
            get { return null; }
            set { }
        }

        public PropertyBag PropertyBag
        {
            get { return null; }
            set { }
        }

        public void Bind()
        {
        }

        public bool Save()
        {
            // Nothing on the page is saved, so saving always reports success.
            return true;
        }

        public IAppSessionManager AppSessionManager
        {
            set
            {
                m_sessionManager = value;
                // This must be set before FillDevices, Refresh, removal or the on/off button are
                // used, because all of them call m_sessionManager.
                if (m_sessionManager.GetPushNotificationState())
                {
                    FillDevices();
                    m_turnOnOffNotifsButton.ImageIndex = 1;
                    m_turnOnOffNotifsButton.Tooltip = AssemblyStrings.UserInterface.PushNotificationRunning;
                }
                else
                {
                    m_turnOnOffNotifsButton.ImageIndex = 0;
                    m_turnOnOffNotifsButton.Tooltip = AssemblyStrings.UserInterface.PushNotificationStopped;
                    // Same disabled state as the stopped branch of
                    // Instance_NotificationServerStateChanged, except that rows aren't cleared and
                    // the label text isn't set here.
                    m_devicesList.Enabled = false;
                    m_disabledReasonLabel.Visible = true;
                    m_refreshItem.Enabled = false;
                    m_removeSessionItem.Enabled = false;
                }
            }
        }

        public void FillDevices()
        {
            m_disabledReasonLabel.Visible = false;
            // Rows are rebuilt from the session manager's full list, replacing whatever events had
            // added before.
            List<Data.DataAccessInterfaces.PushNotificationData> devices = m_sessionManager.GetAllNotificationDevices();
            m_devicesList.Items.Clear();
            foreach (Data.DataAccessInterfaces.PushNotificationData device in devices)
                AddDeviceItem(device);

            if (m_devicesList.Items.Count > 0)
            {
                // With no rows there is no selection change to fire. The handler is called
                // directly so the remove buttons are turned off.
                m_devicesList.SelectFirstItem(false);
            }
            else
            {
                m_devicesList_ListViewSelectionChangedEvent();
            }
            AdjustNumberOfDevicesSubscribed();
        }

        private void AddDeviceItem(Data.DataAccessInterfaces.PushNotificationData device)
        {
            // Type 1 gets the second description and any other type gets the first. Type is also
            // used as the image index in imageList1.
            string typeDescription = "Apple";
            if (device.Type == 1)
                typeDescription = "Android";
            var item = new ListViewItem(typeDescription);
            item.ImageIndex = device.Type;
            // Sub-items are added in column order: user, application, then count.
            // Instance_NotificationSubscriberModified writes to index 3.
            item.SubItems.Add(device.UserName);
            item.SubItems.Add("Nextiva Mobile");
            item.SubItems.Add(device.NotificationCount.ToString());
            // Every handler that finds, removes or updates a row reads this Tag, so every row must
            // carry one.
            item.Tag = device;
            m_devicesList.Items.Add(item);
        }

        private void AdjustNumberOfDevicesSubscribed()
        {
            if (NumberOfDevicesChangedEvent != null)
                NumberOfDevicesChangedEvent(m_devicesList.Items.Count);
        }

        #endregion

        private void m_removeDeviceItem_Click(object sender, EventArgs e)
        {
            ConfirmRemoveDevice();
        }

        private void m_refreshItem_Click(object sender, EventArgs e)
        {
            FillDevices();
        }

        private void m_devicesList_Resize(object sender, EventArgs e)
        {
            // The fractions add up to 1 and the width is never taken below 600. For example, a
            // 810-pixel list gives 800, so the columns are 240, 200, 200 and 160. A 400-pixel list
            // still gives 600, so the columns are 180, 150, 150 and 120 and overflow the list.
            int width = Math.Max(m_devicesList.Width - 10, 600);

            notificationType.Width = (int)(width * 0.3);
            userName.Width = (int)(width * 0.25);
            application.Width = (int)(width * 0.25);
            notificationCount.Width = (int)(width * 0.2);

        }

        private void m_devicesList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new column starts ascending and clicking the same column again flips the
            // direction. For example, clicking column 1 sorts ascending, clicking it again sorts
            // descending, and then clicking column 3 sorts ascending.
            if (e.Column != sortColumn)
            {
                // Set the sort column to the new column.
                sortColumn = e.Column;
                m_devicesList.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Reverse the current sort direction for this column.
                if (m_devicesList.Sorting == SortOrder.Ascending)
                {
                    m_devicesList.Sorting = SortOrder.Descending;
                }
                else
                {
                    m_devicesList.Sorting = SortOrder.Ascending;
                }
            }
            ((ListViewColumnSorter) m_devicesList.ListViewItemSorter).SortColumn = sortColumn;
            ((ListViewColumnSorter) m_devicesList.ListViewItemSorter).Order = m_devicesList.Sorting;
            // Call the sort method to manually sort.
            m_devicesList.Sort();
        }

        private void m_removeSessionMenuItem_Click(object sender, EventArgs e)
        {
            ConfirmRemoveDevice();
        }

        private void ConfirmRemoveDevice()
        {
            // Only asks the session manager to remove the devices. This method doesn't take rows
            // out of the list; Instance_NotificationSubscriberRemoved does that when the event
            // arrives.
            DialogResult result = SkippableMessageBox.Show(this,
                AssemblyStrings.UserInterface.ConfirmRemoveNotificationSubscriber,
                AssemblyStrings.UserInterface.RemoveNotifications, MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (result == DialogResult.Yes)
            {
                // Every selected row is sent, so selecting several rows removes them all after one
                // confirmation.
                foreach (ListViewItem selectedItem in m_devicesList.SelectedItems)
                {
                    m_sessionManager.RemoveNotificationDevice((Data.DataAccessInterfaces.PushNotificationData) selectedItem.Tag);
                }
            }
        }

        private void m_devicesList_ListViewSelectionChangedEvent()
        {
            // The toolbar button and the context menu item are kept in the same state.
            // m_devicesList_KeyDown reads the toolbar one.
            if (m_devicesList.SelectedItems.Count > 0)
            {
                m_removeSessionItem.Enabled = true;
                m_removeSessionMenuItem.Enabled = true;
            }
            else
            {
                m_removeSessionItem.Enabled = false;
                m_removeSessionMenuItem.Enabled = false;
            }
        }

        private void m_devicesList_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete works only while removal is enabled, so it does nothing when no row is
            // selected or the server is stopped.
            if (e.KeyCode == Keys.Delete && m_removeSessionItem.Enabled)
                ConfirmRemoveDevice();
        }

        private void m_turnOnOffNotifsButton_Click(object sender, EventArgs e)
        {
            // The visible label is the page's sign that the server is stopped. Its visibility is
            // set in the server state handler and in the AppSessionManager setter.
            if (m_disabledReasonLabel.Visible)
            {
                // Start notification server
                m_sessionManager.StartNotificationServer();
                m_turnOnOffNotifsButton.Tooltip = AssemblyStrings.UserInterface.PushNotificationRunning;
            }
            else
            {
                // We have to warn the user that it is about to stop push notification service
                DialogResult result = SkippableMessageBox.Show(this,
                    AssemblyStrings.UserInterface.ConfirmTurnOffPushNotificationService,
                    AssemblyStrings.UserInterface.TurnOffPushNotificationService, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    // Stopping needs a Yes. The row clearing and disabling happen in
                    // Instance_NotificationServerStateChanged.
                    m_sessionManager.StopNotificationServer();
                    m_turnOnOffNotifsButton.Tooltip = AssemblyStrings.UserInterface.PushNotificationStopped;
                }
            }
        }
    }
}

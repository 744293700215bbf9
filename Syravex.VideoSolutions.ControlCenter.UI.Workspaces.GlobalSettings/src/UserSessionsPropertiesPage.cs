/*
 * Shows the site's user sessions in a sortable list, lets the operator remove sessions or send
 * them a message, and keeps the list in step with session change events. The list is first filled
 * when AppSessionManager is set and again on Refresh. After that, New, Update and Delete events
 * from the shared BusinessServicesSubscriber add, retext or drop single rows, and each event is
 * moved onto the UI thread before it touches the list. Each row keeps its session Guid in its Tag
 * and the raw host name in the computer cell's Tag, and these two values drive removal, messaging
 * and the command state. The editor-page members hold no data, so Save and Cancel have nothing to
 * store or restore.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using AssemblyStrings = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for UserSessionsPropertiesPage.
    /// </summary>
    public class UserSessionsPropertiesPage : ControlCenterEditorPage, IEditorPage
    {
        /// <summary>
        /// Session service used for refresh and removal. It is set only through AppSessionManager,
        /// so refresh and remove depend on that setter having run first.
        /// </summary>
        private IAppSessionManager m_sessionManager;
        private ControlCenterListView m_sessionsList;
        private ControlCenterXPToolbar browserToolBar;
        private System.Windows.Forms.ColumnHeader userName;
        private System.Windows.Forms.ColumnHeader computerName;
        private System.Windows.Forms.ColumnHeader application;
        private System.Windows.Forms.ColumnHeader connectionType;
        private System.Windows.Forms.ColumnHeader loginTime;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_removeSessionItem;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_refreshItem;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_sendMessage;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem m_sendMsgMenuItem;
        private ToolStripMenuItem m_removeSessionMenuItem;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        /// <summary>
        /// Raised with the current row count after a full fill and after each row that a session
        /// event adds or removes. Update events leave the count unchanged and do not raise it.
        /// </summary>
        public delegate void NumberOfSessionsChangedEventHandler(int numberOfSessions);
        public event NumberOfSessionsChangedEventHandler NumberOfSessionsChangedEvent;

        /// <summary>
        /// Index of the column sorted last. The value -1 means no column yet, so the first click on
        /// any column starts an ascending sort.
        /// </summary>
        private int sortColumn = -1;
     
        public UserSessionsPropertiesPage()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            FinalizeInitialization(true);
            Syravex.VideoSolutions.Business.Services.Common.BusinessServicesSubscriber.Instance.SessionChangeEvent += new BusinessServicesSubscriber.SessionChangeEventHandler(Instance_SessionChangeEvent);
            // When the message dialog is unavailable, both send commands are hidden. Otherwise the
            // selection handler runs once on the still-empty list, which turns every command off
            // until a row is selected.
            if (SendUserMessageDialog.IsAvailable() == false)
            {
                m_sendMsgMenuItem.Visible = false;
                m_sendMessage.Visible = false;    
            }
            else
                m_sessionsList_ListViewSelectionChangedEvent();
            // ColumnClick casts ListViewItemSorter back to ListViewColumnSorter, so this sorter
            // must stay assigned.
            this.m_sessionsList.ListViewItemSorter = new ListViewColumnSorter();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A closed page no longer follows the site's events.
                BusinessServicesSubscriber.Instance.SessionChangeEvent -= new BusinessServicesSubscriber.SessionChangeEventHandler(Instance_SessionChangeEvent);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void InitializeLabels()
        {
            // Column order here must match the order in which AddSessionItem adds sub-items: user,
            // computer, application, connection type, login time.
            m_sessionsList.Columns[0].Text = AssemblyStrings.UserInterface.User;
            m_sessionsList.Columns[1].Text = AssemblyStrings.UserInterface.Computer;
            m_sessionsList.Columns[2].Text = AssemblyStrings.UserInterface.Application;
            m_sessionsList.Columns[3].Text = AssemblyStrings.UserInterface.ConnectionType;
            m_sessionsList.Columns[4].Text = AssemblyStrings.UserInterface.LoginTime;
        }

        protected override void BindHelpID()
        {
            this.HelpID = "3500 - Configuration";
       }

        public override void RegisterToChangedEvents()
        {
        }

        /// <summary>
        /// Occurs when Cancel button on document view is clicked.
        /// Use this event to revert all changes entered by user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void CancelData(object sender, System.EventArgs e)
        {
            // Bind is empty, so cancelling leaves the list as it is.
            Bind();
        }
        
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSessionsPropertiesPage));
            this.m_removeSessionItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_refreshItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_sessionsList = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView();
            this.userName = new System.Windows.Forms.ColumnHeader();
            this.computerName = new System.Windows.Forms.ColumnHeader();
            this.application = new System.Windows.Forms.ColumnHeader();
            this.connectionType = new System.Windows.Forms.ColumnHeader();
            this.loginTime = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_sendMsgMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_removeSessionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.browserToolBar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar();
            this.m_sendMessage = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_removeSessionItem
            // 
            this.m_removeSessionItem.CategoryIndex = -1;
            this.m_removeSessionItem.ID = "Remove";
            this.m_removeSessionItem.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("m_removeSessionItem.Image")));
            this.m_removeSessionItem.ImageSize = new System.Drawing.Size(32, 32);
            resources.ApplyResources(this.m_removeSessionItem, "m_removeSessionItem");
            this.m_removeSessionItem.Click += new System.EventHandler(this.m_removeSessionItem_Click);
            // 
            // m_refreshItem
            // 
            this.m_refreshItem.CategoryIndex = -1;
            this.m_refreshItem.ID = "Refresh";
            this.m_refreshItem.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("m_refreshItem.Image")));
            this.m_refreshItem.ImageSize = new System.Drawing.Size(32, 32);
            resources.ApplyResources(this.m_refreshItem, "m_refreshItem");
            this.m_refreshItem.Click += new System.EventHandler(this.m_refreshItem_Click);
            // 
            // m_sessionsList
            // 
            this.m_sessionsList.blockEvent = false;
            this.m_sessionsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.userName,
            this.computerName,
            this.application,
            this.connectionType,
            this.loginTime});
            this.m_sessionsList.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.m_sessionsList, "m_sessionsList");
            this.m_sessionsList.FullRowSelect = true;
            this.m_sessionsList.HelpID = null;
            this.m_sessionsList.HideSelection = false;
            this.m_sessionsList.Name = "m_sessionsList";
            this.m_sessionsList.ParentWorkspace = null;
            this.m_sessionsList.SmallImageList = this.imageList1;
            this.m_sessionsList.UseCompatibleStateImageBehavior = false;
            this.m_sessionsList.View = System.Windows.Forms.View.Details;
            this.m_sessionsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.m_sessionsList_MouseDoubleClick);
            this.m_sessionsList.Resize += new System.EventHandler(this.m_sessionsList_Resize);
            this.m_sessionsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_sessionsList_ColumnClick);
            this.m_sessionsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_sessionsList_KeyDown);
            this.m_sessionsList.ListViewSelectionChangedEvent += new Syravex.VideoSolutions.ControlCenter.UI.Controls.CommonListView.ListViewSelectionChangedEventHandler(this.m_sessionsList_ListViewSelectionChangedEvent);
            // 
            // userName
            // 
            resources.ApplyResources(this.userName, "userName");
            // 
            // computerName
            // 
            resources.ApplyResources(this.computerName, "computerName");
            // 
            // application
            // 
            resources.ApplyResources(this.application, "application");
            // 
            // connectionType
            // 
            resources.ApplyResources(this.connectionType, "connectionType");
            // 
            // loginTime
            // 
            resources.ApplyResources(this.loginTime, "loginTime");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_sendMsgMenuItem,
            this.m_removeSessionMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // m_sendMsgMenuItem
            // 
            this.m_sendMsgMenuItem.DoubleClickEnabled = true;
            resources.ApplyResources(this.m_sendMsgMenuItem, "m_sendMsgMenuItem");
            this.m_sendMsgMenuItem.Name = "m_sendMsgMenuItem";
            this.m_sendMsgMenuItem.Click += new System.EventHandler(this.m_sendMsgMenuItem_Click);
            // 
            // m_removeSessionMenuItem
            // 
            resources.ApplyResources(this.m_removeSessionMenuItem, "m_removeSessionMenuItem");
            this.m_removeSessionMenuItem.Name = "m_removeSessionMenuItem";
            this.m_removeSessionMenuItem.Click += new System.EventHandler(this.m_removeSessionMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "User_16x16_gray.bmp");
            this.imageList1.Images.SetKeyName(1, "User_16x16_green.bmp");
            this.imageList1.Images.SetKeyName(2, "User_16x16_gray_fw.bmp");
            this.imageList1.Images.SetKeyName(3, "User_16x16_green_fw.bmp");
            // 
            // browserToolBar
            // 
            this.browserToolBar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(232)))), ((int)(((byte)(248))))), System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(184)))), ((int)(((byte)(248))))));
            resources.ApplyResources(this.browserToolBar, "browserToolBar");
            this.browserToolBar.ForeColor = System.Drawing.Color.White;
            this.browserToolBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.m_removeSessionItem,
            this.m_sendMessage,
            this.m_refreshItem});
            this.browserToolBar.Name = "browserToolBar";
            this.browserToolBar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            // 
            // m_sendMessage
            // 
            this.m_sendMessage.CategoryIndex = -1;
            this.m_sendMessage.ID = "Send Message";
            this.m_sendMessage.Image = ((Syncfusion.Windows.Forms.Tools.XPMenus.ImageExt)(resources.GetObject("m_sendMessage.Image")));
            this.m_sendMessage.ImageSize = new System.Drawing.Size(32, 32);
            resources.ApplyResources(this.m_sendMessage, "m_sendMessage");
            this.m_sendMessage.Click += new System.EventHandler(this.m_sendMsgMenuItem_Click);
            // 
            // UserSessionsPropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_sessionsList);
            this.Controls.Add(this.browserToolBar);
            this.Name = "UserSessionsPropertiesPage";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #region IEditorPage Members

        /// <summary>
        /// The page keeps no property data: the getter returns null and the setter discards the
        /// value.
        /// </summary>
        public string PropertyKey
        {
            get { return null; }
            set { }
        }

        public Syravex.VideoSolutions.Collections.PropertyBag PropertyBag
        {
            get { return null; }
            set { }
        }


        /// <summary>
        /// Nothing is bound here; rows come from FillSessions and the session change events.
        /// </summary>
        public void Bind()
        {
        }



        /// <summary>
        /// Nothing on this page is edited, so saving always reports success.
        /// </summary>
        public bool Save()
        {
            return true;
        }
        
        #endregion

        /// <summary>
        /// Write-only. Assigning fills the list at once by calling GetSessions on the new value, so
        /// the value must not be null.
        /// </summary>
        public IAppSessionManager AppSessionManager
        {
            set
            {
                m_sessionManager = value;
                FillSessions(m_sessionManager.GetSessions());
           }
        }
 
        /// <summary>
        /// Sessions whose application name is "VMD" are never listed, whether they arrive by a full
        /// fill or a New event. The comparison ignores case, so "vmd" is hidden too.
        /// </summary>
        bool ShouldDisplaySession(UserSession session)
        {
            if (String.Compare(session.ApplicationName, "VMD", true) == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Rebuilds the whole list. It clears every row, then adds the sessions in the dictionary's
        /// enumeration order and skips the filtered ones.
        /// </summary>
        public void FillSessions(Dictionary<Guid, UserSession> sessionList)
        {
            m_sessionsList.Items.Clear();

            foreach (Guid id in sessionList.Keys)
            {
                UserSession session = sessionList[id];
                if (ShouldDisplaySession(session))
                    AddSessionItem(session, id);
            }
            // A non-empty list gets its first row selected. An empty list gets an explicit call to
            // the selection handler so that all commands turn off.
            if (m_sessionsList.Items.Count > 0)
                m_sessionsList.SelectFirstItem(false);
            else
                m_sessionsList_ListViewSelectionChangedEvent();

            if (NumberOfSessionsChangedEvent != null)
                NumberOfSessionsChangedEvent(m_sessionsList.Items.Count);
        }

        /// <summary>
        /// Builds one row and appends it. The cells must follow the column order, and the row Tag
        /// must be the session Guid, because the change handler, removal and selection code all
        /// cast the Tag back to Guid.
        /// </summary>
        void AddSessionItem(UserSession session, Guid sessionId)
        {
            ListViewItem item = new ListViewItem(session.UserName);
            item.SubItems.Add(session.FriendlyHostName); // Temporary hack to display computer name with proper mapping
            item.SubItems.Add(session.ApplicationName);

            // Guest rows also show the remote viewing priority in parentheses; for example,
            // priority 2 gives the mode text followed by " (2)". Update events rebuild this cell
            // the same way.
            if (session.ConnectionMode == ConnectionModes.Guest)
                item.SubItems.Add(session.ConnectionMode + " (" + session.RemoteViewingPriority + ")");
            else
                item.SubItems.Add(session.ConnectionMode.ToString());
            
            // LoggedTime holds a binary-encoded DateTime. It is decoded, converted to local time
            // and shown in the current culture's default format.
            DateTime dateTime = DateTime.FromBinary(session.LoggedTime).ToLocalTime();
            item.SubItems.Add(dateTime.ToString());
           
            // hold the real host name (hostname) and not the converted one
            item.SubItems[1].Tag = session.HostName; 
            item.Tag = sessionId;
            // The page's own session is drawn in bold. The selection handler uses the same Guid
            // comparison to block removal of this session.
            if (sessionId == Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite.Identity.SessionId)
                item.Font = new Font(item.Font, FontStyle.Bold); // current session is bold
            
            
            // Guest rows use image 3 of imageList1 and all other rows use image 1.
            if (session.ConnectionMode == ConnectionModes.Guest)
                item.ImageIndex = 3;
            else
                item.ImageIndex = 1;            

            m_sessionsList.Items.Add(item);
        }

        void Instance_SessionChangeEvent(SessionChangedActions action, Guid sessionId, UserSession session)
        {
            // The site's events arrive on another thread; the list is changed on the UI thread,
            // which paints it.
            if (InvokeRequired)
            {
                // BeginInvoke queues the same call on the UI thread and returns without waiting.
                // The queued call passes the InvokeRequired test and does the work.
                BeginInvoke(new BusinessServicesSubscriber.SessionChangeEventHandler(Instance_SessionChangeEvent), action, sessionId, session);
                return;
            }
            if (action == SessionChangedActions.New)
            {
                // New sessions go through the same filter as a full fill, so hidden applications
                // never appear through events either.
                if (ShouldDisplaySession(session) == false)
                    return;

                AddSessionItem(session, sessionId);
                if (NumberOfSessionsChangedEvent != null)
                    NumberOfSessionsChangedEvent(m_sessionsList.Items.Count);
            }
            else if (action == SessionChangedActions.Update)
            {

                // An update changes only the connection-type cell. If no row has this Guid, such
                // as a filtered session, nothing happens.
                foreach (ListViewItem item in m_sessionsList.Items)
                {
                    if ((Guid)item.Tag == sessionId)
                    {
                        if (session.ConnectionMode == ConnectionModes.Guest)
                            item.SubItems[3].Text = session.ConnectionMode + " (" + session.RemoteViewingPriority + ")";
                        else
                            item.SubItems[3].Text = session.ConnectionMode.ToString();
                        break;
                    }
                }
            }
            else if (action == SessionChangedActions.Delete)
            {
                foreach (ListViewItem item in m_sessionsList.Items)
                {
                    if ((Guid)item.Tag == sessionId)
                    {
                        // The break that follows also ends the enumeration right after the
                        // collection changed. The count is raised only when a row was actually
                        // removed.
                        m_sessionsList.Items.Remove(item);
                        if (NumberOfSessionsChangedEvent != null)
                            NumberOfSessionsChangedEvent(m_sessionsList.Items.Count);
                        break;
                    }
                }
            }
        }

        private void m_removeSessionItem_Click(object sender, System.EventArgs e)
        { 
            ConfirmRemoveSession();
        }

        private void m_refreshItem_Click(object sender, System.EventArgs e)
        {
            // Refresh discards every row and rebuilds from the service, so the selection moves
            // back to the first row.
            FillSessions(m_sessionManager.GetSessions());        
        }

        /// <summary>
        /// Recomputes the column widths as fixed shares of the list width, with a floor of 600. For
        /// example, a 1010-pixel list gives 1000, which becomes 220, 220, 180, 160 and 220; a
        /// 400-pixel list uses 600, which becomes 132, 132, 108, 96 and 132.
        /// </summary>
        private void m_sessionsList_Resize(object sender, System.EventArgs e)
        {
            // Grid column sizes are static.  In order to maintain a certain relationship between the 
            // columns, we must reset them when the control is resized.
            int width = Math.Max(m_sessionsList.Width - 10, 600);
            userName.Width = (int)(width * .22);
            computerName.Width = (int)(width * .22);
            application.Width = (int)(width * .18);
            connectionType.Width = (int)(width * .16);
            loginTime.Width = (int)(width * .22);
        }

        private void m_sessionsList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {

            // Clicking a new column sorts it ascending. Clicking the same column again flips the
            // direction between ascending and descending.
            if (e.Column != sortColumn)
            {
                // Initialize the column that was clicked:
                this.sortColumn = e.Column;
                m_sessionsList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }
            else
            {
                // Determine what the last sort order was and change it:
                if (m_sessionsList.Sorting == System.Windows.Forms.SortOrder.Ascending)
                    m_sessionsList.Sorting = System.Windows.Forms.SortOrder.Descending;
                else
                    m_sessionsList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            }

            // Call the sort method to manually sort:
            ((ListViewColumnSorter)m_sessionsList.ListViewItemSorter).SortColumn = sortColumn;
            ((ListViewColumnSorter)m_sessionsList.ListViewItemSorter).Order = m_sessionsList.Sorting;
            // The sorter receives the column and direction before Sort runs, so the order always
            // matches the header just clicked.
            m_sessionsList.Sort();
        }

        void SendToSelectedSessions()
        {
            // Double-click and the Return key also reach this method, so the Enabled state set by
            // the selection handler decides whether a message can be sent.
            if (!m_sendMsgMenuItem.Enabled)
                return;

            if (m_sessionsList.SelectedItems.Count > 0)
            {
                // Create unique list of target hosts
                List<string> targetHosts = new List<string>();
                // Recipients are unique raw host names taken from the computer cell's Tag, not the
                // displayed name. Two selected sessions on one computer therefore give a single
                // recipient.
                foreach (ListViewItem item in m_sessionsList.SelectedItems)
                {
                    if (targetHosts.Contains((string)item.SubItems[1].Tag) == false)
                        targetHosts.Add((string)item.SubItems[1].Tag);
                }

                SendUserMessageDialog msgForm = new SendUserMessageDialog();
                msgForm.Recipients = targetHosts;
                // Shown modally, so the page waits until the dialog closes.
                msgForm.ShowDialog();
            }            
            
        }

        private void m_sessionsList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SendToSelectedSessions();
        }

        private void m_sendMsgMenuItem_Click(object sender, System.EventArgs e)
        {
            SendToSelectedSessions();
        }

        private void m_removeSessionMenuItem_Click(object sender, EventArgs e)
        {
            ConfirmRemoveSession();
        }
        private void ConfirmRemoveSession()
        {

            DialogResult result = SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.ConfirmRemoveSession,
                AssemblyStrings.UserInterface.RemoveSession, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                // Removal only asks the session manager to disconnect each selected session. The
                // rows disappear when the matching Delete events arrive through the change
                // handler.
                foreach (ListViewItem item in m_sessionsList.SelectedItems)
                {
                    m_sessionManager.RemoveSession((Guid)item.Tag, SessionRemovedReason.Disconnected);
                }
            }
        }

        /// <summary>
        /// Sets the Remove and Send commands on both the toolbar and the context menu from the
        /// current selection. With no selection, all four commands are off.
        /// </summary>
        void m_sessionsList_ListViewSelectionChangedEvent()
        {
            if (m_sessionsList.SelectedItems.Count > 0)
            {
                m_removeSessionItem.Enabled = true;
                m_removeSessionMenuItem.Enabled = true;
                // Send is enabled only when the dialog reports it is usable, regardless of which
                // rows are selected.
                if (SendUserMessageDialog.IsUsable())
                {
                    m_sendMessage.Enabled = true;
                    m_sendMsgMenuItem.Enabled = true;
                }
                else
                {
                    m_sendMessage.Enabled = false;
                    m_sendMsgMenuItem.Enabled = false;
                }

                // If the selection includes the page's own session, Remove is disabled for the
                // whole selection, while Send stays as set above.
                foreach (ListViewItem item in m_sessionsList.SelectedItems)
                {
                    if ((Guid)item.Tag == Syravex.VideoSolutions.ControlCenter.Shared.NextivaSDKConnector.NextivaSite.Identity.SessionId)
                    {
                        m_removeSessionItem.Enabled = false;
                        m_removeSessionMenuItem.Enabled = false;
                        break;
                    }
                }
            }
            else
            {
                m_removeSessionItem.Enabled = false;
                m_removeSessionMenuItem.Enabled = false;
                m_sendMessage.Enabled = false;
                m_sendMsgMenuItem.Enabled = false;
            }
        }

        private void m_sessionsList_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete follows the Remove toolbar item's state. Return clicks the send menu item,
            // which runs the same handler as the toolbar Send button.
            if (e.KeyCode == Keys.Delete && m_removeSessionItem.Enabled == true)
            {
                ConfirmRemoveSession();
            }
            else if (e.KeyCode == Keys.Return && m_sendMsgMenuItem.Enabled == true)
            {
                m_sendMsgMenuItem.PerformClick();
            }
        }

    }

}

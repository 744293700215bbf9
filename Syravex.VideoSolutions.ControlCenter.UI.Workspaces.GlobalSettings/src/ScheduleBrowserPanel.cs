/*
 * Shows schedules, labelled as coverages, in a one-column list with Add, Remove and Refresh
 * toolbar buttons, and relays the user's actions to a ScheduleManager. The manager must be given
 * through the Subject setter before the user acts, because every handler works through
 * m_scheduleManager. The manager's events then drive the panel: a view selection rebuilds the list
 * from a DataTable, and other events add or remove single rows or enable the buttons. Selecting a
 * row parses the id kept in the item's Tag and passes it to the manager. Add and Refresh first let
 * a dirty editor ask to save and continue only if that prompt is not cancelled.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syncfusion.Windows.Forms.Tools.XPMenus;

#endregion

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public class ScheduleBrowserPanel : ControlCenterUserControl, IObserver
    {
        #region Constructors

        public ScheduleBrowserPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		    // Set after InitializeComponent because the designer code sets PanelTitle to an empty
		    // string.
		    gradientLabel1.PanelTitle = AssemblyStrings.UserInterface.Coverage;

            // The column comes from the designer resources, so its presence is checked before the
            // width is forced to 450.
            if (browserList.Columns.Count > 0)
		    {
                browserList.Columns[0].Width = 450;
		    }
		}

		#endregion

        #region Private Variables

        Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(ScheduleBrowserPanel));

        ScheduleManager.ScheduleViews m_scheduleView;
	    private ScheduleManager m_scheduleManager;
		private ControlCenterGradientTitlePanel gradientLabel1;
		private ControlCenterListView browserList;
		/// <summary>
		/// Limits the automatic first-item selection to the first view that is loaded, so later
		/// view changes leave the selection to the user.
		/// </summary>
		private bool m_firstRun = true;
		private ControlCenterXPToolbar scheduleBrowserToolBar;
		private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ImageList m_MenuIcons;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnAdd;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnRemove;
        private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem btnRefresh;
        private System.ComponentModel.IContainer components;
	    #endregion 

        #region Protected methods

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
            }

			base.Dispose( disposing );
		}

        #endregion

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleBrowserPanel));
            this.browserList = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.gradientLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterGradientTitlePanel();
            this.scheduleBrowserToolBar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar();
            this.btnAdd = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.m_MenuIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnRemove = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.btnRefresh = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
            this.SuspendLayout();
            // 
            // browserList
            // 
            this.browserList.blockEvent = false;
            this.browserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.browserList, "browserList");
            this.browserList.FullRowSelect = true;
            this.browserList.HelpID = null;
            this.browserList.HideSelection = false;
            this.browserList.MultiSelect = false;
            this.browserList.Name = "browserList";
            this.browserList.ParentWorkspace = null;
            this.browserList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.browserList.UseCompatibleStateImageBehavior = false;
            this.browserList.View = System.Windows.Forms.View.Details;
            this.browserList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.browserList.SelectedIndexChanged += new System.EventHandler(this.browserList_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // gradientLabel1
            // 
            resources.ApplyResources(this.gradientLabel1, "gradientLabel1");
            this.gradientLabel1.Name = "gradientLabel1";
            this.gradientLabel1.OnlyTitle = false;
            this.gradientLabel1.PanelIcon = ((System.Drawing.Image)(resources.GetObject("gradientLabel1.PanelIcon")));
            this.gradientLabel1.PanelSubTitle = "";
            this.gradientLabel1.PanelTitle = "";
            // 
            // scheduleBrowserToolBar
            // 
            this.scheduleBrowserToolBar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(232)))), ((int)(((byte)(248))))), System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(184)))), ((int)(((byte)(248))))));
            resources.ApplyResources(this.scheduleBrowserToolBar, "scheduleBrowserToolBar");
            this.scheduleBrowserToolBar.ForeColor = System.Drawing.Color.White;
            this.scheduleBrowserToolBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.btnAdd,
            this.btnRemove,
            this.btnRefresh});
            this.scheduleBrowserToolBar.Name = "scheduleBrowserToolBar";
            this.scheduleBrowserToolBar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            // 
            // btnAdd
            // 
            this.btnAdd.CategoryIndex = -1;
            this.btnAdd.ID = "";
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.ImageList = this.m_MenuIcons;
            this.btnAdd.LargeImageList = this.m_MenuIcons;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // m_MenuIcons
            // 
            this.m_MenuIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_MenuIcons.ImageStream")));
            this.m_MenuIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_MenuIcons.Images.SetKeyName(0, "");
            this.m_MenuIcons.Images.SetKeyName(1, "");
            this.m_MenuIcons.Images.SetKeyName(2, "");
            // 
            // btnRemove
            // 
            this.btnRemove.CategoryIndex = -1;
            this.btnRemove.ID = "";
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.ImageList = this.m_MenuIcons;
            this.btnRemove.LargeImageList = this.m_MenuIcons;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.CategoryIndex = -1;
            this.btnRefresh.ID = "";
            resources.ApplyResources(this.btnRefresh, "btnRefresh");
            this.btnRefresh.ImageList = this.m_MenuIcons;
            this.btnRefresh.LargeImageList = this.m_MenuIcons;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // ScheduleBrowserPanel
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.browserList);
            this.Controls.Add(this.scheduleBrowserToolBar);
            this.Controls.Add(this.gradientLabel1);
            this.Name = "ScheduleBrowserPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

		#endregion

        #region IObserver Members
        public ISubject Subject
        {
            set
            {
                // Any subject that is not a ScheduleManager makes this cast throw
                // InvalidCastException.
                m_scheduleManager = (ScheduleManager)value;
                m_scheduleManager.ScheduleViewSelectedEvent += new ScheduleManager.ScheduleViewSelectedEventHandler(ScheduleBrowserPanel_ScheduleViewSelectedEvent);
                m_scheduleManager.NewScheduleAddedToDatabaseEvent += new ScheduleManager.NewScheduleAddedToDatabaseEventHandler(ScheduleBrowserPanel_NewScheduleAddedToDatabaseEvent);
                m_scheduleManager.RemoveScheduleEvent += new ScheduleManager.RemoveScheduleEventHandler(ScheduleBrowserPanel_RemoveScheduleEvent);
                m_scheduleManager.TaskButtonEnableEvent += new ScheduleManager.TaskButtonEnableEventHandler(ScheduleBrowserPanel_TaskButtonEnableEvent);

                // The manager's editor panel must be a ScheduleEditorPanel; otherwise the as-cast
                // gives null and the next line throws.
                ScheduleEditorPanel editorPanel = m_scheduleManager.ScheduleEditorPanel as ScheduleEditorPanel;

                editorPanel.EditCancelledEvent += editorPanel_EditCancelledEvent;
            }
        }

        #region ScheduleManager Events

        #region ScheduleViewSelectedEvent

        /// <summary>
        /// Clear the list and add schedules based on selected view
        /// </summary>
        /// <param name="scheduleView"></param>
        /// <param name="elements"></param>
        void ScheduleBrowserPanel_ScheduleViewSelectedEvent(ScheduleManager.ScheduleViews scheduleView, DataTable elements)
        {
            // Views not named here keep the previous title.
            switch (scheduleView)
            {
                case ScheduleManager.ScheduleViews.All:
                    gradientLabel1.PanelTitle = AssemblyStrings.UserInterface.Coverages;
                    break;
                case ScheduleManager.ScheduleViews.Unused:
                    gradientLabel1.PanelTitle = AssemblyStrings.UserInterface.UnusedCoverages;
                    break;
                case ScheduleManager.ScheduleViews.Used:
                    gradientLabel1.PanelTitle = AssemblyStrings.UserInterface.UsedCoverages;
                    break;
                default:
                    break;
            }

            // Picks the singular word only for exactly one row, so 1 row gives "1 Coverage" while
            // 0 or 3 rows give "0 Coverages" or "3 Coverages".
            if (elements.Rows.Count == 1)
            {
                gradientLabel1.PanelSubTitle = elements.Rows.Count.ToString() + " " +
                                               AssemblyStrings.UserInterface.Coverage;
            }
            else
            {
                gradientLabel1.PanelSubTitle = elements.Rows.Count.ToString() + " " +
                                               AssemblyStrings.UserInterface.Coverages;
            }

            browserList.Items.Clear();

            // The list sorts ascending, so items appear in description order, not in table row
            // order.
            for (int i = 0; i < elements.Rows.Count; i++)
            {
                ListViewItem newItem = new ListViewItem();

                // The id is kept as text and later read back with int.Parse, so schedid values
                // must be integer-formatted.
                newItem.Tag = elements.Rows[i]["schedid"].ToString();
                newItem.Text = elements.Rows[i]["scheddesc"].ToString();

                browserList.Items.Add(newItem);
            }
            // Select the first item from the list if no other item is selected yet
            if (m_firstRun)
            {
                browserList.SelectFirstItem(false);
                m_firstRun = false;
            }
        }
        #endregion

        #region RemoveScheduleEvent
        void ScheduleBrowserPanel_RemoveScheduleEvent()
        {
            // Needs a selected item; with an empty selection, indexing SelectedItems throws.
            ListViewItem selItem = browserList.SelectedItems[0];
            string id = (string)selItem.Tag;
            int scheduleID = int.Parse(id);

            browserList.Items.Remove(selItem);
        }
        #endregion

        #region NewScheduleAddedToDatabase
        void ScheduleBrowserPanel_NewScheduleAddedToDatabaseEvent(int ScheduleId, string ScheduleName)
        {
            // Only add schedules to the list when we have a proper view. No need to add a schedule for the unused view.
            // The schedule is selected and that does it all.
            if (m_scheduleView != ScheduleManager.ScheduleViews.Unused)
            {
                ListViewItem newItem = new ListViewItem();

                newItem.Tag = ScheduleId.ToString();
                newItem.Text = ScheduleName;

                browserList.Items.Add(newItem);

                // Because the list is sorted, the new item may not land at the end, so its index
                // is looked up after insertion. Selecting it raises SelectedIndexChanged, which
                // tells the manager about the new schedule.
                int item = browserList.Items.IndexOf(newItem);
                browserList.Items[item].Selected = true;

                if (m_logger.IsDebugEnabled)
                {
                    string data = string.Format("ScheduleId = {0}, ScheduleName = {1}", ScheduleId, ScheduleName);
                    m_logger.Debug("ScheduleBrowserPanel_NewScheduleAddedToDatabaseEvent(" + data + ")");
                }
            }
        }
        #endregion
        #endregion

        #region ListView Events
        private void browserList_SelectedIndexChanged( object sender, EventArgs e )
		{
			// SelectedIndexChanged also fires when the selection is cleared; the loop then does
			// not run and the manager is not told.
			foreach( ListViewItem item in browserList.SelectedItems )
			{
				string id = (string)item.Tag;
				int scheduleId = int.Parse(id);
				
				m_scheduleManager.ScheduleSelected( scheduleId );
				// Since we're in Single Selection, the next statement is allowed.
				// In case of Multi-Selection, you should put it outside of the loop
				break;
			}
		}
        #endregion

        #region Taskbar
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Starts uncancelled; AskToSave may set Cancel to stop the add when the user aborts
            // the save prompt.
            CancelEventArgs cancel = new CancelEventArgs(false);
            ScheduleEditorPanel editorPanel = m_scheduleManager.ScheduleEditorPanel as ScheduleEditorPanel;

            if ( editorPanel != null && editorPanel.EditorDirty )
            {
                editorPanel.AskToSave( sender, cancel );
            }

            if ( cancel.Cancel == false )
            {
                m_scheduleManager.AddSchedule();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removal happens only on Yes, and the first list item is selected afterwards so a
            // schedule stays selected.
            DialogResult res = SkippableMessageBox.Show(this, AssemblyStrings.UserInterface.AskDeleteCoverage, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (res == DialogResult.Yes)
            {
                m_scheduleManager.RemoveSchedule();
                browserList.SelectFirstItem();
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Uses the same save prompt as Add, so unsaved edits are not dropped by a reload.
            CancelEventArgs cancel = new CancelEventArgs(false);
            ScheduleEditorPanel editorPanel = m_scheduleManager.ScheduleEditorPanel as ScheduleEditorPanel;

            if (editorPanel != null && editorPanel.EditorDirty)
            {
                editorPanel.AskToSave(sender, cancel);
            }

            if (cancel.Cancel == false)
            {
                SelectPriorSchedule();
            }

        }

        /// <summary>
        /// Reselects the same row position after the manager reloads its data. The index is read
        /// before Refresh; with no selection it stays 0, so the first row is chosen if any rows
        /// exist. Example: row 4 selected and 3 rows after refresh means 4 is out of range and
        /// nothing is selected.
        /// </summary>
        private void SelectPriorSchedule()
        {
            int itemIndex = 0;
            if (browserList.SelectedItems.Count > 0)
            {
                itemIndex = browserList.SelectedItems[0].Index;
            }
            m_scheduleManager.Refresh();
            if (itemIndex < browserList.Items.Count)
            {
                browserList.Items[itemIndex].Selected = true;
            }
        }
        #endregion

        #region Editor Events
        /// <summary>
        /// After an edit is cancelled, the row at the same position is selected again, so its
        /// stored data is shown rather than the discarded edits.
        /// </summary>
        void editorPanel_EditCancelledEvent(object o, EventArgs e)
        {
            SelectPriorSchedule();
        }
        #endregion

        #region Local events

        /// <summary>
        /// Applies the manager's three flags directly; note the parameter order is Add, Remove,
        /// Refresh.
        /// </summary>
        void ScheduleBrowserPanel_TaskButtonEnableEvent(bool AddButtonEnabled, bool RemoveButtonEnabled, bool RefreshButtonEnabled)
        {
            btnAdd.Enabled = AddButtonEnabled;
            btnRefresh.Enabled = RefreshButtonEnabled;
            btnRemove.Enabled = RemoveButtonEnabled;
        }
        #endregion

        #endregion
    }
}

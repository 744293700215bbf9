/*
 * Builds a two-tab editor for schedules and fills its second tab with where-used data. The panel
 * constructor creates a coverage tab holding ScheduleCoveragePage and a dependencies tab holding
 * ScheduleWhereUsedPage, and passes any subject it receives to both pages. The where-used page
 * casts that subject to ScheduleManager and subscribes to its schedule-selected event. On each
 * selection it asks the manager for the schedule's usage and hands the resulting
 * NameValueCollection to UpdateData, which rebuilds a two-column list. InitializeComponent must
 * run before the constructor adds pages, because it creates the tab control they are added to.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	/// <summary>
	/// Editor panel for schedules.
	/// </summary>
	public class ScheduleEditorPanel : ControlCenterEditor
	{
		#region Fields (4) 

		private System.ComponentModel.Container components;

		/// <summary>
		/// Created in InitializeComponent and holding both editor tabs; RegisterToChangedEvents
		/// walks its TabPages collection.
		/// </summary>
		private ControlCenterEditorTabControlAdv m_editorTabControl;
		/// <summary>
		/// InitializeComponent creates a resource-configured page here, and the constructor then
		/// replaces it with a page titled from AssemblyStrings; only the replacement is placed in
		/// the tab control.
		/// </summary>
		private ControlCenterEditorTabPage		 m_scheduleCoverageTabPage;
		private ControlCenterEditorTabPage  	 m_whereUsedTabPage;

		private ScheduleCoveragePage	m_scheduleCoveragePage;
		private ScheduleWhereUsedPage   m_scheduleWhereUsedPage;
		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Steps run in order: designer setup, then both tabs, then FinalizeInitialization, then
		/// registration with the schedule manager, so the manager only ever receives a panel whose
		/// tabs already exist.
		/// </summary>
		public ScheduleEditorPanel()
		{
            InitializeComponent();

            // Schedule coverage : 
            m_scheduleCoverageTabPage  = new ControlCenterEditorTabPage(AssemblyStrings.UserInterface.General);
            m_scheduleCoveragePage = new ScheduleCoveragePage();

            // Set it to fill
            m_scheduleCoverageTabPage.Dock = DockStyle.Fill;
            m_scheduleCoveragePage.Dock = DockStyle.Fill;

            // put it on the page
            m_scheduleCoverageTabPage.Controls.Add(this.m_scheduleCoveragePage);

            // Add the page to the tab control
            m_editorTabControl.TabPages.Add(m_scheduleCoverageTabPage);

            // "Where Used" tab
            m_whereUsedTabPage = new ControlCenterEditorTabPage(AssemblyStrings.UserInterface.Dependencies);
            m_scheduleWhereUsedPage = new ScheduleWhereUsedPage();

            // Set it to fill
            m_whereUsedTabPage.Dock = DockStyle.Fill;
            m_scheduleWhereUsedPage.Dock = DockStyle.Fill;

            // put it on the page
            m_whereUsedTabPage.Controls.Add(this.m_scheduleWhereUsedPage);

            // Add the page to the tab control
            m_editorTabControl.TabPages.Add(m_whereUsedTabPage);

            // Add the tabs to the tab control
            this.m_editorTabControl.Controls.Add(m_scheduleCoverageTabPage);
            this.m_editorTabControl.Controls.Add(m_whereUsedTabPage);

            // Shows the cancel command for this editor.
            this.CmdCancelVisible = true;

            // Finalize initialization
            this.FinalizeInitialization(true);
            // Registers this panel with the shared schedule manager so the manager can reach it.
            // Every new panel replaces the one registered before it.
            GlobalSettingsManager.GetInstance().ScheduleManager.ScheduleEditorPanel = this;
        }

        #endregion Constructors 

        #region IDisposable Implementation

        /// <summary>
        /// The components container is disposed only on an explicit dispose; base cleanup runs in
        /// both cases.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Methods (13) 

        // Public Methods (8) 

		public override ISubject Subject
		{
			// Only a setter is overridden here. The coverage page is assigned first, so if the
			// where-used cast throws for a subject that is not a ScheduleManager, the coverage
			// page has already taken the new value.
			set
			{
				// Both pages get the same subject. The where-used page needs it to be a
				// ScheduleManager.
				m_scheduleCoveragePage.Subject = value;
                m_scheduleWhereUsedPage.Subject = value;
			}
		}

		public override void RegisterToChangedEvents()
		{
            // Hooks change tracking on the controls of every tab page added in the constructor.
            this.RegisterToChangedEvents(m_editorTabControl.TabPages);
		}
        public override void CancelData(object sender, EventArgs e)
        {
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScheduleEditorPanel));
            this.m_editorTabControl = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv();
            this.m_scheduleCoverageTabPage = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            this.m_whereUsedTabPage = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.m_editorTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // m_editorTabControl
            // 
            this.m_editorTabControl.AccessibleDescription = resources.GetString("editorTabControl.AccessibleDescription");
            this.m_editorTabControl.AccessibleName = resources.GetString("editorTabControl.AccessibleName");
            this.m_editorTabControl.ActiveTabColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(183)), ((System.Byte)(50)));
            this.m_editorTabControl.ActiveTabFont = ((System.Drawing.Font)(resources.GetObject("editorTabControl.ActiveTabFont")));
            this.m_editorTabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("editorTabControl.Alignment")));
            this.m_editorTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editorTabControl.Anchor")));
            this.m_editorTabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editorTabControl.BackgroundImage")));
            this.m_editorTabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editorTabControl.Dock")));
            this.m_editorTabControl.Enabled = ((System.Boolean)(resources.GetObject("editorTabControl.Enabled")));
            this.m_editorTabControl.FocusOnTabClick = false;
            this.m_editorTabControl.Font = ((System.Drawing.Font)(resources.GetObject("editorTabControl.Font")));
            this.m_editorTabControl.ImageAlignmentR = ((Syncfusion.Windows.Forms.Tools.RelativeImageAlignment)(resources.GetObject("editorTabControl.ImageAlignmentR")));
            this.m_editorTabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editorTabControl.ImeMode")));
            this.m_editorTabControl.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_editorTabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("editorTabControl.ItemSize")));
            this.m_editorTabControl.Location = ((System.Drawing.Point)(resources.GetObject("editorTabControl.Location")));
            this.m_editorTabControl.Multiline = ((System.Boolean)(resources.GetObject("editorTabControl.Multiline")));
            this.m_editorTabControl.Name = "editorTabControl";
            this.m_editorTabControl.Padding = ((System.Drawing.Point)(resources.GetObject("editorTabControl.Padding")));
            this.m_editorTabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editorTabControl.RightToLeft")));
            this.m_editorTabControl.ShowScroll = ((System.Boolean)(resources.GetObject("editorTabControl.ShowScroll")));
            this.m_editorTabControl.ShowToolTips = ((System.Boolean)(resources.GetObject("editorTabControl.ShowToolTips")));
            this.m_editorTabControl.Size = ((System.Drawing.Size)(resources.GetObject("editorTabControl.Size")));
            this.m_editorTabControl.TabGap = ((System.Int32)(resources.GetObject("editorTabControl.TabGap")));
            this.m_editorTabControl.TabIndex = ((System.Int32)(resources.GetObject("editorTabControl.TabIndex")));
            this.m_editorTabControl.TabPanelBackColor = System.Drawing.Color.LightGray;
            this.m_editorTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.m_editorTabControl.Text = resources.GetString("editorTabControl.Text");
            this.m_editorTabControl.TextAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("editorTabControl.TextAlignment")));
            this.m_editorTabControl.TextLineAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("editorTabControl.TextLineAlignment")));
            this.m_editorTabControl.ThemesEnabled = true;
            this.m_editorTabControl.VerticalAlignment = ((Syncfusion.Windows.Forms.Tools.TabVerticalAlignment)(resources.GetObject("editorTabControl.VerticalAlignment")));
            this.m_editorTabControl.Visible = ((System.Boolean)(resources.GetObject("editorTabControl.Visible")));
            this.m_editorTabControl.VSLikeScrollButton = ((System.Boolean)(resources.GetObject("editorTabControl.VSLikeScrollButton")));
            // 
            // m_scheduleCoverageTabPage
            // 
            this.m_scheduleCoverageTabPage.AccessibleDescription = resources.GetString("m_scheduleCoverageTabPage.AccessibleDescription");
            this.m_scheduleCoverageTabPage.AccessibleName = resources.GetString("m_scheduleCoverageTabPage.AccessibleName");
            this.m_scheduleCoverageTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_scheduleCoverageTabPage.Anchor")));
            this.m_scheduleCoverageTabPage.AutoScroll = ((System.Boolean)(resources.GetObject("m_scheduleCoverageTabPage.AutoScroll")));
            this.m_scheduleCoverageTabPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_scheduleCoverageTabPage.AutoScrollMargin")));
            this.m_scheduleCoverageTabPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_scheduleCoverageTabPage.AutoScrollMinSize")));
            this.m_scheduleCoverageTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_scheduleCoverageTabPage.BackgroundImage")));
            this.m_scheduleCoverageTabPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_scheduleCoverageTabPage.Dock")));
            this.m_scheduleCoverageTabPage.Enabled = ((System.Boolean)(resources.GetObject("m_scheduleCoverageTabPage.Enabled")));
            this.m_scheduleCoverageTabPage.Font = ((System.Drawing.Font)(resources.GetObject("m_scheduleCoverageTabPage.Font")));
            this.m_scheduleCoverageTabPage.HelpID = null;
            this.m_scheduleCoverageTabPage.ImageIndex = ((System.Int32)(resources.GetObject("m_scheduleCoverageTabPage.ImageIndex")));
            this.m_scheduleCoverageTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_scheduleCoverageTabPage.ImeMode")));
            this.m_scheduleCoverageTabPage.Location = ((System.Drawing.Point)(resources.GetObject("m_scheduleCoverageTabPage.Location")));
            this.m_scheduleCoverageTabPage.Name = "m_scheduleCoverageTabPage";
            this.m_scheduleCoverageTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_scheduleCoverageTabPage.RightToLeft")));
            this.m_scheduleCoverageTabPage.Size = ((System.Drawing.Size)(resources.GetObject("m_scheduleCoverageTabPage.Size")));
            this.m_scheduleCoverageTabPage.TabFont = ((System.Drawing.Font)(resources.GetObject("m_scheduleCoverageTabPage.TabFont")));
            this.m_scheduleCoverageTabPage.TabIndex = ((System.Int32)(resources.GetObject("m_scheduleCoverageTabPage.TabIndex")));
            this.m_scheduleCoverageTabPage.Text = resources.GetString("m_scheduleCoverageTabPage.Text");
            this.m_scheduleCoverageTabPage.ThemesEnabled = false;
            this.m_scheduleCoverageTabPage.ToolTipText = resources.GetString("m_scheduleCoverageTabPage.ToolTipText");
            // 
            // m_whereUsedTabPage
            // 
            this.m_whereUsedTabPage.AccessibleDescription = resources.GetString("m_whereUsedTabPage.AccessibleDescription");
            this.m_whereUsedTabPage.AccessibleName = resources.GetString("m_whereUsedTabPage.AccessibleName");
            this.m_whereUsedTabPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_whereUsedTabPage.Anchor")));
            this.m_whereUsedTabPage.AutoScroll = ((System.Boolean)(resources.GetObject("m_whereUsedTabPage.AutoScroll")));
            this.m_whereUsedTabPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("m_whereUsedTabPage.AutoScrollMargin")));
            this.m_whereUsedTabPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("m_whereUsedTabPage.AutoScrollMinSize")));
            this.m_whereUsedTabPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_whereUsedTabPage.BackgroundImage")));
            this.m_whereUsedTabPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_whereUsedTabPage.Dock")));
            this.m_whereUsedTabPage.Enabled = ((System.Boolean)(resources.GetObject("m_whereUsedTabPage.Enabled")));
            this.m_whereUsedTabPage.Font = ((System.Drawing.Font)(resources.GetObject("m_whereUsedTabPage.Font")));
            this.m_whereUsedTabPage.HelpID = null;
            this.m_whereUsedTabPage.ImageIndex = ((System.Int32)(resources.GetObject("m_whereUsedTabPage.ImageIndex")));
            this.m_whereUsedTabPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_whereUsedTabPage.ImeMode")));
            this.m_whereUsedTabPage.Location = ((System.Drawing.Point)(resources.GetObject("m_whereUsedTabPage.Location")));
            this.m_whereUsedTabPage.Name = "m_whereUsedTabPage";
            this.m_whereUsedTabPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_whereUsedTabPage.RightToLeft")));
            this.m_whereUsedTabPage.Size = ((System.Drawing.Size)(resources.GetObject("m_whereUsedTabPage.Size")));
            this.m_whereUsedTabPage.TabFont = ((System.Drawing.Font)(resources.GetObject("m_whereUsedTabPage.TabFont")));
            this.m_whereUsedTabPage.TabIndex = ((System.Int32)(resources.GetObject("m_whereUsedTabPage.TabIndex")));
            this.m_whereUsedTabPage.Text = resources.GetString("m_whereUsedTabPage.Text");
            this.m_whereUsedTabPage.ThemesEnabled = false;
            this.m_whereUsedTabPage.ToolTipText = resources.GetString("m_whereUsedTabPage.ToolTipText");
            // 
            // ScheduleEditorPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((System.Boolean)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.LightGray;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_editorTabControl);
            this.Enabled = ((System.Boolean)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ScheduleEditorPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Controls.SetChildIndex(this.m_editorTabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_editorTabControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected override void BindHelpID()
		{
		}

		protected override void InitializeLabels()
		{
			// Clears the tooltip of the where-used tab, replacing the one loaded from resources.
			m_whereUsedTabPage.ToolTipText = String.Empty;
		}


		#endregion Methods 
    }

    #region ScheduleWhereUsedPage

    /// <summary>
    /// Lists where the selected schedule is used.
    /// </summary>
	public class ScheduleWhereUsedPage : ControlCenterEditorPage
    {
        #region Constructors (1) 

        /// <summary>
        /// The list view is built by InitializeComponent before FinalizeInitialization runs; the
        /// page shows nothing until Subject is set and a schedule is selected.
        /// </summary>
        public ScheduleWhereUsedPage()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            FinalizeInitialization(true);
        }

        #endregion Constructors 

        #region Methods (12) 

        // Public Methods (4) 

        public override void CancelData(object sender, EventArgs e)
        {
        	// Cancelling only empties the list, because this page holds no editable data.
        	this.ResetEditorDefaults();
        }

        /// <summary>
        /// Left empty, so no control on this page takes part in change tracking.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
        }

        public override ISubject Subject
        {
            set
            {
                // The subject must be a ScheduleManager, or this cast throws. The selection event
                // from that manager is what refreshes this page.
                m_scheduleManager = (ScheduleManager)value;

                // Populate Edit Control       
                m_scheduleManager.ScheduleSelectedEvent += new ScheduleManager.ScheduleSelectedEventHandler(this.ScheduleEditorPanel_ScheduleSelectedEvent);
            }
        }

        /// <summary>
        /// Expects a NameValueCollection whose keys fill the first column and whose values fill the
        /// second.
        /// </summary>
        public override void UpdateData(object data)
        {
            // check for null data
            if (data == null)
            {
                // Null data leaves the list untouched rather than emptying it.
                return;
            }
            NameValueCollection collection = data as NameValueCollection;
            // Created after the null check, so a null call returns without starting a timing span.
            PerfWrapper wrapper = new PerfWrapper(m_logger, "UpdateData(...)");

            // The token returned here must be handed back below to end the updating state.
            UpdateToken updateToken = this.SetPageUpdating();

            // Batches the clear and all inserts into one repaint. It must stay paired with
            // EndUpdate below.
            lvWhereUsed.BeginUpdate();

            // Reset the list view
            this.ResetEditorDefaults();

            // Each key becomes one row per value, so a key can repeat. For example, key "K" with
            // values "A" and "B" gives two rows, K/A and K/B. The designer sets ascending sorting,
            // so rows are ordered by the key column rather than by insertion order.
            foreach (string key in collection.AllKeys)
            {
                string[] values = collection.GetValues(key);
                // Every value of the key gets its own row; a key with three values produces three
                // rows that share the same first-column text.
                foreach (string value in values)
                {
                    // The item's Text is the first column (columnHeader1), and the added sub-item
                    // is the second column (columnHeader2).
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = key;
                    lvi.SubItems.Add(value);
                    this.lvWhereUsed.Items.Add(lvi);
                }
            }
            // Closes the batch opened by BeginUpdate, so the cleared and refilled rows are
            // repainted together.
            lvWhereUsed.EndUpdate();

            // Ends the updating state started above, using the same token.
            this.SetPageUpdating(updateToken);

            // Stops the timing started when the wrapper was created, so the logged span covers the
            // whole refresh.
            wrapper.Stop();

        }

        #endregion Methods 

        #region IDisposable Implementation

        /// <summary>
        /// The components container is released only when disposing is true; the base class is
        /// always called.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScheduleWhereUsedPage));
			this.lvWhereUsed = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvWhereUsed
			// 
			this.lvWhereUsed.AccessibleDescription = resources.GetString("lvWhereUsed.AccessibleDescription");
			this.lvWhereUsed.AccessibleName = resources.GetString("lvWhereUsed.AccessibleName");
			this.lvWhereUsed.blockEvent = false;
			this.lvWhereUsed.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("lvWhereUsed.Alignment")));
			this.lvWhereUsed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lvWhereUsed.Anchor")));
			this.lvWhereUsed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lvWhereUsed.BackgroundImage")));
			this.lvWhereUsed.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.columnHeader1,
																						  this.columnHeader2});
			this.lvWhereUsed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lvWhereUsed.Dock")));
			this.lvWhereUsed.Enabled = ((bool)(resources.GetObject("lvWhereUsed.Enabled")));
			this.lvWhereUsed.Font = ((System.Drawing.Font)(resources.GetObject("lvWhereUsed.Font")));
			this.lvWhereUsed.FullRowSelect = true;
			this.lvWhereUsed.HelpID = null;
			this.lvWhereUsed.HideSelection = false;
			this.lvWhereUsed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lvWhereUsed.ImeMode")));
			this.lvWhereUsed.LabelWrap = ((bool)(resources.GetObject("lvWhereUsed.LabelWrap")));
			this.lvWhereUsed.Location = ((System.Drawing.Point)(resources.GetObject("lvWhereUsed.Location")));
			this.lvWhereUsed.MultiSelect = false;
			this.lvWhereUsed.Name = "lvWhereUsed";
			this.lvWhereUsed.ParentWorkspace = null;
			this.lvWhereUsed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lvWhereUsed.RightToLeft")));
			this.lvWhereUsed.Size = ((System.Drawing.Size)(resources.GetObject("lvWhereUsed.Size")));
			this.lvWhereUsed.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvWhereUsed.TabIndex = ((int)(resources.GetObject("lvWhereUsed.TabIndex")));
			this.lvWhereUsed.Text = resources.GetString("lvWhereUsed.Text");
			this.lvWhereUsed.View = System.Windows.Forms.View.Details;
			this.lvWhereUsed.Visible = ((bool)(resources.GetObject("lvWhereUsed.Visible")));
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = resources.GetString("columnHeader1.Text");
			this.columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader1.TextAlign")));
			this.columnHeader1.Width = ((int)(resources.GetObject("columnHeader1.Width")));
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = resources.GetString("columnHeader2.Text");
			this.columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeader2.TextAlign")));
			this.columnHeader2.Width = ((int)(resources.GetObject("columnHeader2.Width")));
			// 
			// ScheduleWhereUsedPage
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lvWhereUsed);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ScheduleWhereUsedPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

        #region Fields (4) 

	    /// <summary>
	    /// Details view with full-row, single selection and ascending sort, configured in
	    /// InitializeComponent.
	    /// </summary>
	    private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView lvWhereUsed;
	    
	    private System.Windows.Forms.ColumnHeader columnHeader1;
	    private System.Windows.Forms.ColumnHeader columnHeader2;

        /// <summary>
        /// Set by the Subject setter and used by the selection handler to query usage; it stays
        /// null until a subject is assigned.
        /// </summary>
        private ScheduleManager                     m_scheduleManager;

        /// <summary>
        /// Logger for this page type, passed to PerfWrapper so each UpdateData refresh is timed.
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(ScheduleWhereUsedPage));

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion Fields 

        #region Methods (5) 

        // Private Methods (5) 

        protected override void BindHelpID()
        {
        }

        protected override void InitializeLabels()
        {
        }

        private void ResetEditorDefaults()
        {
		    // Removes every row. This runs both on cancel and before each refresh.
		    this.lvWhereUsed.Items.Clear();
        }

        /// <summary>
        /// Only the first row of scheduleData is read. For example, a row whose schedid is "42"
        /// leads to GetScheduleUsage(42), and the returned collection becomes the list's rows.
        /// </summary>
        private void ScheduleEditorPanel_ScheduleSelectedEvent(System.Data.DataTable scheduleData,System.Data.DataTable detailsData)
        {
            // Starts as null so that any failure inside the try block reaches UpdateData as null
            // instead of as a partial result.
            NameValueCollection dependencies = null;
            try
            {
                // The selected schedule's id is read from the first row's "schedid" column; if
                // that row or value is missing, or the text is not a whole number, dependencies
                // stays null.
                dependencies	= m_scheduleManager.GetScheduleUsage(Int32.Parse(scheduleData.Rows[0]["schedid"].ToString()));
            }
            catch {	}
            // With null dependencies, UpdateData returns at once, so the list keeps whatever rows
            // it showed before.
            this.UpdateData(dependencies);
        }
        #endregion Methods 
    }

    #endregion ScheduleWhereUsedPage
}

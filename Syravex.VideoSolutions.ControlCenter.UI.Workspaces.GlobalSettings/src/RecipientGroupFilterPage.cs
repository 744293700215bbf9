namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Syravex.VideoSolutions.ControlCenter.Core;
	using Syravex.VideoSolutions.Diagnostics.Logging;
	using Syravex.VideoSolutions.ControlCenter.UI.Controls;
	using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

	#endregion

	public class RecipientGroupFilterPage : ControlCenterEditorPage, IObserver
	{
		#region Private members

		private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

		private const string m_emptyValueFiller = "-";
		public readonly int cIconUpArrowIndex = 0;
		public readonly int cIconDownArrowIndex = 1;
		public readonly int cIconFilter = 2;
		
		private UserManager m_manager;

		private ListViewItem m_lastEditedFilterItem;
		private List<RecipientGroupFilter> m_originalFilters = new List<RecipientGroupFilter>();

		private int m_sortColumn = -1;
		private int m_prevColIndex = -1;
		private bool m_restoringSelection = false;

		string m_nbFiltersLabelTemplate;

		#endregion


		#region Lifecycle

		public RecipientGroupFilterPage()
		{
			InitializeComponent();

			// Keep an original copy of label before it gets changed to 0.
			m_nbFiltersLabelTemplate = m_nbFiltersLabel.Text;
			m_nbFiltersLabel.Text = string.Format(m_nbFiltersLabelTemplate, 0);

			// Make sure content is clear.
			m_browserList.ClearItems(true);
			UpdateButtonsState();

			m_addBarItem.Tooltip = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.AddButton;
			m_removeBarItem.Tooltip = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.RemoveButton;

			FinalizeInitialization(true);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// FOR DESIGNER ONLY. Required method. Do not edit this code. Instead use the Forms Designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecipientGroupFilterPage));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.m_sitesComboBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckedComboBox();
			this.m_alarmsComboBox = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckedComboBox();
			this.m_escalationComboBox = new System.Windows.Forms.ComboBox();
			this.m_customComboBox = new System.Windows.Forms.ComboBox();
			this.m_browserPanel = new System.Windows.Forms.Panel();
			this.m_browserList = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterListView();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnAlarmName = new System.Windows.Forms.ColumnHeader();
			this.columnPriority = new System.Windows.Forms.ColumnHeader();
			this.m_smallIconList = new System.Windows.Forms.ImageList(this.components);
			this.deviceBrowserToolBar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterXPToolbar();
			this.m_nbFiltersLabel = new System.Windows.Forms.Label();
			this.m_addBarItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.m_toolbarIcons = new System.Windows.Forms.ImageList(this.components);
			this.m_removeBarItem = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem();
			this.controlCenterGradientTitlePanel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterGradientTitlePanel();
			this.m_editorPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBoxCriteria = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.m_noPriorityRadioButton = new System.Windows.Forms.RadioButton();
			this.m_priorityRangeBar = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRangeBar();
			this.m_choosePriorityRadioButton = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.m_nameTextBox = new System.Windows.Forms.TextBox();
			this.panelFutureSettings = new System.Windows.Forms.Panel();
			this.m_browserPanel.SuspendLayout();
			this.deviceBrowserToolBar.SuspendLayout();
			this.m_editorPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBoxCriteria.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.panelFutureSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// m_sitesComboBox
			// 
			resources.ApplyResources(this.m_sitesComboBox, "m_sitesComboBox");
			this.m_sitesComboBox.CheckOnClick = true;
			this.m_sitesComboBox.DisplayMember = "Text";
			this.m_sitesComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.m_sitesComboBox.DropDownHeight = 1;
			this.m_sitesComboBox.FormattingEnabled = true;
			this.m_sitesComboBox.Name = "m_sitesComboBox";
			this.m_sitesComboBox.NumericSorting = false;
			this.m_sitesComboBox.Sorted = true;
			this.m_sitesComboBox.ValueSeparator = ", ";
			// 
			// m_alarmsComboBox
			// 
			this.m_alarmsComboBox.CheckOnClick = true;
			resources.ApplyResources(this.m_alarmsComboBox, "m_alarmsComboBox");
			this.m_alarmsComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.m_alarmsComboBox.DropDownHeight = 1;
			this.m_alarmsComboBox.FormattingEnabled = true;
			this.m_alarmsComboBox.MaximumSize = new System.Drawing.Size(750, 0);
			this.m_alarmsComboBox.Name = "m_alarmsComboBox";
			this.m_alarmsComboBox.NumericSorting = false;
			this.m_alarmsComboBox.ValueSeparator = ", ";
			// 
			// m_escalationComboBox
			// 
			resources.ApplyResources(this.m_escalationComboBox, "m_escalationComboBox");
			this.m_escalationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_escalationComboBox.FormattingEnabled = true;
			this.m_escalationComboBox.Items.AddRange(new object[] {
            resources.GetString("m_escalationComboBox.Items"),
            resources.GetString("m_escalationComboBox.Items1"),
            resources.GetString("m_escalationComboBox.Items2"),
            resources.GetString("m_escalationComboBox.Items3"),
            resources.GetString("m_escalationComboBox.Items4"),
            resources.GetString("m_escalationComboBox.Items5"),
            resources.GetString("m_escalationComboBox.Items6"),
            resources.GetString("m_escalationComboBox.Items7"),
            resources.GetString("m_escalationComboBox.Items8"),
            resources.GetString("m_escalationComboBox.Items9"),
            resources.GetString("m_escalationComboBox.Items10")});
			this.m_escalationComboBox.Name = "m_escalationComboBox";
			// 
			// m_customComboBox
			// 
			resources.ApplyResources(this.m_customComboBox, "m_customComboBox");
			this.m_customComboBox.FormattingEnabled = true;
			this.m_customComboBox.Items.AddRange(new object[] {
            resources.GetString("m_customComboBox.Items"),
            resources.GetString("m_customComboBox.Items1"),
            resources.GetString("m_customComboBox.Items2"),
            resources.GetString("m_customComboBox.Items3"),
            resources.GetString("m_customComboBox.Items4")});
			this.m_customComboBox.Name = "m_customComboBox";
			// 
			// m_browserPanel
			// 
			this.m_browserPanel.Controls.Add(this.m_browserList);
			this.m_browserPanel.Controls.Add(this.deviceBrowserToolBar);
			resources.ApplyResources(this.m_browserPanel, "m_browserPanel");
			this.m_browserPanel.Name = "m_browserPanel";
			// 
			// m_browserList
			// 
			this.m_browserList.blockEvent = false;
			this.m_browserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnAlarmName,
            this.columnPriority});
			resources.ApplyResources(this.m_browserList, "m_browserList");
			this.m_browserList.FullRowSelect = true;
			this.m_browserList.HelpID = null;
			this.m_browserList.HideSelection = false;
			this.m_browserList.LargeImageList = this.m_smallIconList;
			this.m_browserList.Name = "m_browserList";
			this.m_browserList.ParentWorkspace = null;
			this.m_browserList.SmallImageList = this.m_smallIconList;
			this.m_browserList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.m_browserList.UseCompatibleStateImageBehavior = false;
			this.m_browserList.View = System.Windows.Forms.View.Details;
			this.m_browserList.ListViewSelectionChangedEvent += new Syravex.VideoSolutions.ControlCenter.UI.Controls.CommonListView.ListViewSelectionChangedEventHandler(this.m_browserList_ListViewSelectionChangedEvent);
			this.m_browserList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.m_browserList_ColumnClick);
			this.m_browserList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_browserList_KeyDown);
			// 
			// columnName
			// 
			resources.ApplyResources(this.columnName, "columnName");
			// 
			// columnAlarmName
			// 
			resources.ApplyResources(this.columnAlarmName, "columnAlarmName");
			// 
			// columnPriority
			// 
			resources.ApplyResources(this.columnPriority, "columnPriority");
			// 
			// m_smallIconList
			// 
			this.m_smallIconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_smallIconList.ImageStream")));
			this.m_smallIconList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_smallIconList.Images.SetKeyName(0, "SortUp.ico");
			this.m_smallIconList.Images.SetKeyName(1, "SortDown.ico");
			this.m_smallIconList.Images.SetKeyName(2, "Alarm_Filter_16x16.png");
			// 
			// deviceBrowserToolBar
			// 
			this.deviceBrowserToolBar.BackgroundColor = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(232)))), ((int)(((byte)(248))))), System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(184)))), ((int)(((byte)(248))))));
			this.deviceBrowserToolBar.Controls.Add(this.m_nbFiltersLabel);
			resources.ApplyResources(this.deviceBrowserToolBar, "deviceBrowserToolBar");
			this.deviceBrowserToolBar.ForeColor = System.Drawing.Color.White;
			this.deviceBrowserToolBar.Items.AddRange(new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem[] {
            this.m_addBarItem,
            this.m_removeBarItem});
			this.deviceBrowserToolBar.Name = "deviceBrowserToolBar";
			this.deviceBrowserToolBar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2007;
			// 
			// m_nbFiltersLabel
			// 
			resources.ApplyResources(this.m_nbFiltersLabel, "m_nbFiltersLabel");
			this.m_nbFiltersLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_nbFiltersLabel.ForeColor = System.Drawing.Color.Black;
			this.m_nbFiltersLabel.Name = "m_nbFiltersLabel";
			// 
			// m_addBarItem
			// 
			this.m_addBarItem.CategoryIndex = -1;
			this.m_addBarItem.ID = "";
			resources.ApplyResources(this.m_addBarItem, "m_addBarItem");
			this.m_addBarItem.ImageList = this.m_toolbarIcons;
			this.m_addBarItem.Click += new EventHandler(m_addBarItem_Click);
			// 
			// m_toolbarIcons
			// 
			this.m_toolbarIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_toolbarIcons.ImageStream")));
			this.m_toolbarIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.m_toolbarIcons.Images.SetKeyName(0, "");
			this.m_toolbarIcons.Images.SetKeyName(1, "");
			this.m_toolbarIcons.Images.SetKeyName(2, "");
			this.m_toolbarIcons.Images.SetKeyName(3, "");
			this.m_toolbarIcons.Images.SetKeyName(4, "");
			this.m_toolbarIcons.Images.SetKeyName(5, "");
			this.m_toolbarIcons.Images.SetKeyName(6, "");
			this.m_toolbarIcons.Images.SetKeyName(7, "");
			this.m_toolbarIcons.Images.SetKeyName(8, "");
			this.m_toolbarIcons.Images.SetKeyName(9, "");
			this.m_toolbarIcons.Images.SetKeyName(10, "");
			this.m_toolbarIcons.Images.SetKeyName(11, "");
			this.m_toolbarIcons.Images.SetKeyName(12, "");
			// 
			// m_removeBarItem
			// 
			this.m_removeBarItem.CategoryIndex = -1;
			this.m_removeBarItem.ID = "";
			resources.ApplyResources(this.m_removeBarItem, "m_removeBarItem");
			this.m_removeBarItem.ImageList = this.m_toolbarIcons;
			this.m_removeBarItem.Click += new System.EventHandler(this.m_removeBarItem_Click);
			// 
			// controlCenterGradientTitlePanel1
			// 
			resources.ApplyResources(this.controlCenterGradientTitlePanel1, "controlCenterGradientTitlePanel1");
			this.controlCenterGradientTitlePanel1.Name = "controlCenterGradientTitlePanel1";
			this.controlCenterGradientTitlePanel1.OnlyTitle = false;
			this.controlCenterGradientTitlePanel1.PanelIcon = null;
			this.controlCenterGradientTitlePanel1.PanelSubTitle = "";
			this.controlCenterGradientTitlePanel1.PanelTitle = "";
			this.controlCenterGradientTitlePanel1.TabStop = false;
			// 
			// m_editorPanel
			// 
			this.m_editorPanel.Controls.Add(this.panel1);
			this.m_editorPanel.Controls.Add(this.panelFutureSettings);
			this.m_editorPanel.Controls.Add(this.controlCenterGradientTitlePanel1);
			resources.ApplyResources(this.m_editorPanel, "m_editorPanel");
			this.m_editorPanel.Name = "m_editorPanel";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.groupBoxCriteria);
			this.panel1.Controls.Add(this.tableLayoutPanel2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// groupBoxCriteria
			// 
			this.groupBoxCriteria.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.groupBoxCriteria, "groupBoxCriteria");
			this.groupBoxCriteria.MaximumSize = new System.Drawing.Size(866, 133);
			this.groupBoxCriteria.MinimumSize = new System.Drawing.Size(866, 133);
			this.groupBoxCriteria.Name = "groupBoxCriteria";
			this.groupBoxCriteria.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AllowDrop = true;
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_alarmsComboBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 1);
			this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(860, 110);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 2);
			this.tableLayoutPanel3.Controls.Add(this.m_noPriorityRadioButton, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.m_priorityRangeBar, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.m_choosePriorityRadioButton, 0, 1);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this.label7, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.label8, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.label9, 2, 0);
			this.tableLayoutPanel4.Controls.Add(this.label10, 3, 0);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Name = "label7";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.BackColor = System.Drawing.Color.Yellow;
			this.label9.Name = "label9";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Name = "label10";
			// 
			// m_noPriorityRadioButton
			// 
			resources.ApplyResources(this.m_noPriorityRadioButton, "m_noPriorityRadioButton");
			this.m_noPriorityRadioButton.Checked = true;
			this.m_noPriorityRadioButton.Name = "m_noPriorityRadioButton";
			this.m_noPriorityRadioButton.TabStop = true;
			this.m_noPriorityRadioButton.UseVisualStyleBackColor = true;
			this.m_noPriorityRadioButton.CheckedChanged += new System.EventHandler(this.m_noPriorityRadioButton_CheckedChanged);
			// 
			// m_priorityRangeBar
			// 
			this.m_priorityRangeBar.AlwaysShowValues = false;
			this.m_priorityRangeBar.DivisionNum = 20;
			this.m_priorityRangeBar.HeightOfBar = 8;
			this.m_priorityRangeBar.HeightOfMark = 24;
			this.m_priorityRangeBar.HeightOfTick = 6;
			this.m_priorityRangeBar.InnerColor = System.Drawing.Color.DarkGray;
			resources.ApplyResources(this.m_priorityRangeBar, "m_priorityRangeBar");
			this.m_priorityRangeBar.Name = "m_priorityRangeBar";
			this.m_priorityRangeBar.Orientation = Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRangeBar.RangeBarOrientation.Horizontal;
			this.m_priorityRangeBar.RangeMaximum = 1;
			this.m_priorityRangeBar.RangeMinimum = 1;
			this.tableLayoutPanel3.SetRowSpan(this.m_priorityRangeBar, 2);
			this.m_priorityRangeBar.ScaleOrientation = Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRangeBar.TopBottomOrientation.Top;
			this.m_priorityRangeBar.TotalMaximum = 20;
			this.m_priorityRangeBar.TotalMinimum = 1;
			this.m_priorityRangeBar.RangeChanged += new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterRangeBar.RangeChangedEventHandler(this.rangeBar_RangeChanged);
			// 
			// m_choosePriorityRadioButton
			// 
			resources.ApplyResources(this.m_choosePriorityRadioButton, "m_choosePriorityRadioButton");
			this.m_choosePriorityRadioButton.Name = "m_choosePriorityRadioButton";
			this.m_choosePriorityRadioButton.UseVisualStyleBackColor = true;
			this.m_choosePriorityRadioButton.CheckedChanged += new System.EventHandler(this.m_noPriorityRadioButton_CheckedChanged);
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.m_nameTextBox, 1, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// m_nameTextBox
			// 
			resources.ApplyResources(this.m_nameTextBox, "m_nameTextBox");
			this.m_nameTextBox.Name = "m_nameTextBox";
			// 
			// panelFutureSettings
			// 
			this.panelFutureSettings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelFutureSettings.Controls.Add(this.label1);
			this.panelFutureSettings.Controls.Add(this.m_sitesComboBox);
			this.panelFutureSettings.Controls.Add(this.label4);
			this.panelFutureSettings.Controls.Add(this.m_escalationComboBox);
			this.panelFutureSettings.Controls.Add(this.m_customComboBox);
			this.panelFutureSettings.Controls.Add(this.label5);
			resources.ApplyResources(this.panelFutureSettings, "panelFutureSettings");
			this.panelFutureSettings.Name = "panelFutureSettings";
			// 
			// RecipientGroupFilterPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_browserPanel);
			this.Controls.Add(this.m_editorPanel);
			this.Name = "RecipientGroupFilterPage";
			this.m_browserPanel.ResumeLayout(false);
			this.deviceBrowserToolBar.ResumeLayout(false);
			this.m_editorPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupBoxCriteria.ResumeLayout(false);
			this.groupBoxCriteria.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.panelFutureSettings.ResumeLayout(false);
			this.panelFutureSettings.PerformLayout();
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private ControlCenterCheckedComboBox m_sitesComboBox;
		private ControlCenterCheckedComboBox m_alarmsComboBox;
		private System.Windows.Forms.ComboBox m_escalationComboBox;
		private System.Windows.Forms.ComboBox m_customComboBox;
		private System.Windows.Forms.Panel m_browserPanel;
		private ControlCenterListView m_browserList;
		private ImageList m_smallIconList;
		private ControlCenterXPToolbar deviceBrowserToolBar;
		private ImageList m_toolbarIcons;
		private System.ComponentModel.IContainer components;
		private ControlCenterGradientTitlePanel controlCenterGradientTitlePanel1;
		private ColumnHeader columnAlarmName;
		private ColumnHeader columnPriority;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_addBarItem;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem m_removeBarItem;
		private System.Windows.Forms.Panel m_editorPanel;
		private ColumnHeader columnName;
		private System.Windows.Forms.TextBox m_nameTextBox;
		private System.Windows.Forms.Label label6;
		private ControlCenterRangeBar m_priorityRangeBar;
		private System.Windows.Forms.RadioButton m_choosePriorityRadioButton;
		private System.Windows.Forms.RadioButton m_noPriorityRadioButton;
		private System.Windows.Forms.Label m_nbFiltersLabel;
		private System.Windows.Forms.GroupBox groupBoxCriteria;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panelFutureSettings;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		#endregion

		#region Private functions

		private void UpdateButtonsState()
		{
			m_removeBarItem.Enabled = m_browserList.SelectedItems.Count > 0;
		}

		private void PopulateFiltersList(RecipientGroupEntity recipientGroup)
		{
			m_browserList.BeginUpdate();
			m_browserList.Items.Clear();
			ListViewItem lvItem;
			foreach (RecipientGroupFilter filter in recipientGroup.Filters)
			{
				lvItem = CreateListViewItem(filter);
				m_browserList.Items.Add(lvItem);
			}
			m_browserList.EndUpdate();

			m_nbFiltersLabel.Text = string.Format(m_nbFiltersLabelTemplate, m_browserList.Items.Count);
		}

		private ListViewItem CreateListViewItem(RecipientGroupFilter filter)
		{
			// Ensure linked names are in the filter object to display the right info:
			filter.FormatRemoteSiteNames();
			string filterAlarms = filter.FormatAlarmNames();
			string priorityRange = filter.FormatPriorityRange();

			ListViewItem lvItem = new ListViewItem(new string[] { filter.Name, filterAlarms.Length > 0 ? filterAlarms : m_emptyValueFiller, priorityRange.Length > 0 ? priorityRange : m_emptyValueFiller }, 0);
			lvItem.Tag = filter;
			lvItem.ImageIndex = cIconFilter;
			return lvItem;
		}

		private void UpdateBrowserItem(RecipientGroupFilter filter)
		{
			for (int i = 0; i < m_browserList.Items.Count; i++)
			{
				if (m_browserList.Items[i].Tag == filter)
				{
					// Ensure linked names are in the filter object to display the right info:
					filter.FormatRemoteSiteNames();
					string filterAlarms = filter.FormatAlarmNames();
					string priorityRange = filter.FormatPriorityRange();
					
					ListViewItem lvItem = m_browserList.Items[i];
					lvItem.Text = filter.Name;
					lvItem.SubItems[1].Text = filterAlarms.Length > 0 ? filterAlarms : m_emptyValueFiller;
					lvItem.SubItems[2].Text = priorityRange.Length > 0 ? priorityRange : m_emptyValueFiller;
					return;
				}
			}
		}

		// Modified version of the code explained in http://support.microsoft.com/kb/973691/en-us
		static private void ComboboxHelper_SetValue(ComboBox dropList, string value)
		{
			int trailingIdx = -1;

			// From the start of the list: searched from item 0, Mono's search never ends on a list of one item.
			int index = dropList.FindStringExact(value);

			// Dummy addition in the list so that the updated Text gets displayed if it does not exist
			// (instead of first one in the list):
			if (index < 0)
			{
				trailingIdx = dropList.Items.Add(value);
			}

			dropList.Text = value;

			if (trailingIdx >= 0)
			{
				// Remove the dummy added item
				dropList.Items.RemoveAt(trailingIdx);
			}
		}

		private RecipientGroupFilter LastEditedFilter
		{
			get
			{
				if (m_lastEditedFilterItem == null)
				{
					return null;
				}
				else
				{
					return m_lastEditedFilterItem.Tag as RecipientGroupFilter;
				}
			}
		}

		private void SetLastEditedFilterItem(ListViewItem item)
		{
			m_lastEditedFilterItem = item;
		}

		private RecipientGroupFilter CurrentFilter
		{
			get
			{
				RecipientGroupFilter filter = null;
				if (m_browserList.SelectedItems.Count == 1)
					filter = m_browserList.SelectedItems[0].Tag as RecipientGroupFilter;

				return filter;
			}
		}

		private void PopulateSitesCombo()
		{
			m_sitesComboBox.Items.Clear();
			if (m_manager != null)
			{
				Dictionary<Guid, NextivaSite> sites = m_manager.GetAllSites();
				foreach (NextivaSite nextivaSite in sites.Values)
				{
					m_sitesComboBox.Items.Add(nextivaSite);
				}
			}
		}

		private void PopulateAlarmsCombo()
		{
			m_alarmsComboBox.Items.Clear();
			if (m_manager != null)
			{
				Dictionary<int, NextivaAlarmResponse> scenarios = m_manager.GetAllAlarmScenarios();
				foreach (NextivaAlarmResponse nextivaAlarmResponse in scenarios.Values)
				{
					// Alarms without a name are ignored.
					if (nextivaAlarmResponse.Name != null)
					{
						m_alarmsComboBox.Items.Add(nextivaAlarmResponse);
					}
				}
			}
		}

		private void PopulateCustomCombo()
		{
			m_customComboBox.Items.Clear();
			if (m_manager != null)
			{
				List<string> customValues = m_manager.GetAllCustomValues();
				foreach (string customValue in customValues)
				{
					m_customComboBox.Items.Add(customValue);
				}
			}
		}
		#endregion

		private void TransferData(RecipientGroupFilter filter, System.ComponentModel.CancelEventArgs e)
		{
			if (filter != null)
			{
				String name = m_nameTextBox.Text.Trim();
				if (name.Length == 0)
				{
					EditorHelper.DeclareError(this, m_nameTextBox, "Recipient group filter name field cannot be empty. Please enter a value for the Recipient group filter name.", e);
					return;
				}

				if (!Shared.Identifier.IsValid(name))
				{
					EditorHelper.DeclareError(this, m_nameTextBox, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.InvalidCharacters, e);
					return;
				}

				bool nameToCheck = string.Compare(name, filter.Name,true) != 0;
				if (nameToCheck)
				{
					if (!filter.CanRenameTo(name))
					{
						EditorHelper.DeclareError(this, m_nameTextBox, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.NameAlreadyUsed, e);
						return;
					}
				}

				filter.Name = name;

				Dictionary<Guid, NextivaSite> sites = m_manager.GetAllSites();
				filter.ParseRemoteSiteNames(m_sitesComboBox.Text, sites);

				Dictionary<int, NextivaAlarmResponse> alarms = m_manager.GetAllAlarmScenarios();
				filter.ParseAlarmNames(m_alarmsComboBox.Text, alarms);

				if (m_noPriorityRadioButton.Checked)
				{
					filter.SetProrityRange(null, null);
				}
				else
				{
					filter.SetProrityRange(m_priorityRangeBar.RangeMinimum, m_priorityRangeBar.RangeMaximum);
				}

				if (m_escalationComboBox.Text.Length > 0)
				{
					filter.EscalationLevel = int.Parse(m_escalationComboBox.Text);
				}
				else
				{
					filter.EscalationLevel = null;
				}

				filter.Custom = m_customComboBox.Text.Trim();

				// Refresh the browser item so that it shows the updated values.
				UpdateBrowserItem(filter);
			}

		}

		#region IEditorObserver members
		public override void UpdateData(object data)
		{
			SetLastEditedFilterItem(null);
			m_originalFilters.Clear();

			RecipientGroupEntity recipientGroup = SecurityEditorHelper.GetRecipientGroup(GetEditor());
			if (recipientGroup != null)
			{
				// Keep a copy of all the filters in case the user cancels
				foreach (RecipientGroupFilter filter in recipientGroup.Filters)
				{
					m_originalFilters.Add(filter.Clone() as RecipientGroupFilter);
				}

				PopulateSitesCombo();
				PopulateAlarmsCombo();
				PopulateCustomCombo();

				PopulateFiltersList(recipientGroup);

				m_browserList.SelectFirstItem(true);
				if (m_browserList.Items.Count == 0)
				{
					m_browserList_ListViewSelectionChangedEvent();
				}
			}
			else
			{
				m_browserList.ClearItems(true);
			}
		}

		public override void RegisterToChangedEvents()
		{
			EventHandler handler = new EventHandler(Page_Changed);

			m_nameTextBox.TextChanged += handler;
			m_sitesComboBox.TextChanged += handler;
			m_sitesComboBox.SelectedValueChanged += handler;
			m_alarmsComboBox.TextChanged += handler;
			m_alarmsComboBox.SelectedValueChanged += handler;
			m_noPriorityRadioButton.CheckedChanged += handler;
			m_choosePriorityRadioButton.CheckedChanged += handler;
			m_priorityRangeBar.RangeChanged += delegate(object sender, System.EventArgs e) { Page_Changed(sender, e); } ;
			m_escalationComboBox.SelectedValueChanged += handler;
			m_customComboBox.TextChanged += handler;
		}

		public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TransferData(CurrentFilter, e);
		}

		public override void CancelData(object sender, EventArgs e)
		{
			m_lastEditedFilterItem = null;
			RecipientGroupEntity recipientGroup = SecurityEditorHelper.GetRecipientGroup(GetEditor());

			if (recipientGroup != null)
			{
				// We restore the original filter list, to discard modifications
				recipientGroup.Filters.Clear();
				foreach (RecipientGroupFilter filter in m_originalFilters)
				{
					recipientGroup.Filters.Add(filter);
				}
				m_originalFilters.Clear();

				UpdateData(recipientGroup);
			}
		}

		public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}

		public override ISubject Subject
		{
			set
			{
				m_manager = value as UserManager;
			}
		}
		#endregion

		private void rangeBar_RangeChanged(object sender, EventArgs e)
		{
			m_priorityRangeBar.AlwaysShowValues = true;
			m_choosePriorityRadioButton.Checked = true;
		}

		private void m_noPriorityRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (m_noPriorityRadioButton.Checked)
			{
				// if there are no priorities set, we reset the range to the min of the defined range
				m_priorityRangeBar.RangeMinimum = m_priorityRangeBar.TotalMinimum;
				m_priorityRangeBar.RangeMaximum = m_priorityRangeBar.TotalMinimum;
			}
			m_priorityRangeBar.AlwaysShowValues = !m_noPriorityRadioButton.Checked;
		}
		
		#region ListView event handlers
		private void m_browserList_ListViewSelectionChangedEvent()
		{
			// validate current filter
			// A restored selection is reported again once the list settles; the filter being
			// edited is still shown then, so there is nothing to transfer or load.
			if (m_restoringSelection || (m_browserList.SelectedItems.Count == 1 && m_browserList.SelectedItems[0] == m_lastEditedFilterItem))
				return;

			System.ComponentModel.CancelEventArgs CancelArgs = new System.ComponentModel.CancelEventArgs(false);
			RecipientGroupFilter lastEditedFilter = LastEditedFilter;
			TransferData(lastEditedFilter, CancelArgs);

			if (CancelArgs.Cancel && m_lastEditedFilterItem != null)
			{
				// Keep the filter being edited selected so that its pending edits are kept.
				if (!(m_browserList.SelectedItems.Count == 1 && m_browserList.SelectedItems[0] == m_lastEditedFilterItem))
				{
					m_restoringSelection = true;
					try
					{
						m_browserList.SelectedItems.Clear();
						m_lastEditedFilterItem.Selected = true;
						m_lastEditedFilterItem.Focused = true;
					}
					finally
					{
						m_restoringSelection = false;
					}
				}
				UpdateButtonsState();
				return;
			}

			UpdateToken token = new UpdateToken(GetEditor());
			token.IsUpdating(true);

			bool itemSelected = false;

			if (m_browserList.SelectedItems.Count == 1)
			{
				RecipientGroupFilter filter = CurrentFilter;
				if (filter != null)
				{
					m_logger.Info("User selected recipient group filter " + filter.Name);

					m_nameTextBox.Enabled = true;
					m_sitesComboBox.Enabled = true;
					m_alarmsComboBox.Enabled = true;
					m_noPriorityRadioButton.Enabled = true;
					m_choosePriorityRadioButton.Enabled = true;
					m_priorityRangeBar.Enabled = true;
					m_escalationComboBox.Enabled = true;
					m_customComboBox.Enabled = true;

					m_nameTextBox.Text = filter.Name;
					ComboboxHelper_SetValue(m_sitesComboBox, filter.FormatRemoteSiteNames());
					ComboboxHelper_SetValue(m_alarmsComboBox, filter.FormatAlarmNames());
					
					m_noPriorityRadioButton.Checked = !filter.IsPrioritySet;
					m_choosePriorityRadioButton.Checked = !m_noPriorityRadioButton.Checked;
					m_priorityRangeBar.AlwaysShowValues = !m_noPriorityRadioButton.Checked;

					if (filter.IsPrioritySet)
					{
						int? minPriority;
						int? maxPriority;
						filter.GetProrityRange(out minPriority, out maxPriority);
						m_priorityRangeBar.RangeMinimum = minPriority.Value;
						m_priorityRangeBar.RangeMaximum = maxPriority.Value;
					}

					ComboboxHelper_SetValue(m_escalationComboBox, filter.EscalationLevel.HasValue ? filter.EscalationLevel.ToString()  : string.Empty);
					m_customComboBox.Text = filter.Custom;
					PopulateCustomCombo();

					SetLastEditedFilterItem(m_browserList.SelectedItems[0]);
					itemSelected = true;
				}
				else
				{
					m_logger.Error("Tag is not a RecipientGroupFilter");
				}
			}

			if (!itemSelected)
			{
				m_nameTextBox.Text = string.Empty;
				ComboboxHelper_SetValue(m_sitesComboBox, string.Empty);
				ComboboxHelper_SetValue(m_alarmsComboBox, string.Empty);
				m_noPriorityRadioButton.Checked = false;
				m_choosePriorityRadioButton.Checked = false;
				m_priorityRangeBar.RangeMinimum = m_priorityRangeBar.RangeMaximum = m_priorityRangeBar.TotalMinimum;
				ComboboxHelper_SetValue(m_escalationComboBox, string.Empty);
				m_customComboBox.Text = string.Empty;
				
				m_nameTextBox.Enabled = false;
				m_sitesComboBox.Enabled = false;
				m_alarmsComboBox.Enabled = false;
				m_noPriorityRadioButton.Enabled = false;
				m_choosePriorityRadioButton.Enabled = false;
				m_priorityRangeBar.Enabled = false;
				m_priorityRangeBar.AlwaysShowValues = false;
				m_escalationComboBox.Enabled = false;
				m_customComboBox.Enabled = false;

				SetLastEditedFilterItem(null);
			}
			token.IsUpdating(false);
			UpdateButtonsState();
		}
		#endregion

		#region Toolbar event handlers
		private void m_addBarItem_Click(object sender, EventArgs e)
		{
			m_logger.Info("User requested to add a new recipient group filter");

			RecipientGroupEntity recipientGroup = SecurityEditorHelper.GetRecipientGroup(GetEditor());
			if (recipientGroup != null)
			{
				if (m_manager.IsMaxFiltersReached(recipientGroup))
				{
					MessageBox.Show(this, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.MaxFiltersPerRecipientGroupReached, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Nextiva, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				RecipientGroupFilter filter = recipientGroup.AddNewFilter();
				ListViewItem lvItem = CreateListViewItem(filter);
				lvItem.Tag = filter;

				m_browserList.Items.Add(lvItem);
				m_nbFiltersLabel.Text = string.Format(m_nbFiltersLabelTemplate, m_browserList.Items.Count);

				GetEditor().EditorDirty = true;

				foreach (ListViewItem item in m_browserList.Items)
				{
					item.Selected = false;
				}
				m_browserList.Items[lvItem.Index].Selected = true;
				m_browserList.Items[lvItem.Index].Focused = true;
			}
		}

		private void m_removeBarItem_Click(object sender, EventArgs e)
		{
			if (m_browserList.SelectedItems.Count > 0)
			{
				RecipientGroupEntity recipientGroup = SecurityEditorHelper.GetRecipientGroup(GetEditor());
				if (recipientGroup != null)
				{
					if (m_browserList.SelectedItems.Count == 1)
						m_logger.Info("User requested to delete recipient group filter " + m_browserList.SelectedItems[0].Text);
					else
						m_logger.Info("User requested to delete " + m_browserList.SelectedItems.Count + " recipient group filter(s)");

					string message = string.Format(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.ConfirmDeleteItem, m_browserList.SelectedItems.Count);
					DialogResult confirmationResult = MessageBox.Show(this, message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (confirmationResult != DialogResult.Yes)
						return;

					int firstItemIndex = m_browserList.SelectedItems[0].Index;

					// Do the actual removal
					m_browserList.BeginUpdate();
					while (m_browserList.SelectedItems.Count > 0)
					{
						ListViewItem item = m_browserList.SelectedItems[0];
						recipientGroup.RemoveFilter((item.Tag as RecipientGroupFilter));
						m_browserList.Items.RemoveAt(item.Index);
					}
					m_browserList.EndUpdate();
					SetLastEditedFilterItem(null);

					GetEditor().EditorDirty = true;

					m_nbFiltersLabel.Text = string.Format(m_nbFiltersLabelTemplate, m_browserList.Items.Count);

					// Select an item
					if (m_browserList.Items.Count > 0)
					{
						if (firstItemIndex < m_browserList.Items.Count)
						{
							m_browserList.Items[firstItemIndex].Selected = true;
						}
						else
						{
							m_browserList.Items[m_browserList.Items.Count - 1].Selected = true;
						}
					}
					else
					{
						// Make it so that labels, etc get cleared up
						m_browserList_ListViewSelectionChangedEvent();
					}
				}
			}
		}
		#endregion

		private void m_browserList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Modifiers == Keys.None && e.KeyCode == Keys.Insert)
			{
				// Used by +
				m_addBarItem_Click(m_addBarItem, null);
				e.Handled = true;
			}
			else if (e.Modifiers == Keys.None && e.KeyCode == Keys.Delete)
			{
				// Used by -
				m_removeBarItem_Click(m_removeBarItem, null);
				e.Handled = true;
			}
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
			{
				foreach (ListViewItem item in m_browserList.Items)
				{
					item.Selected = true;
				}
				e.Handled = true;
			}
			else
			{
				e.Handled = false;
			}
		}

		private void m_browserList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column != m_sortColumn)
			{
				// Set the sort column to the new column.
				m_sortColumn = e.Column;
				// Set the sort order to ascending by default.
				m_browserList.Sorting = SortOrder.Ascending;
			}
			else
			{
				// Determine what the last sort order was and change it.
				if (m_browserList.Sorting == SortOrder.Ascending)
					m_browserList.Sorting = SortOrder.Descending;
				else
					m_browserList.Sorting = SortOrder.Ascending;
			}

			if (m_prevColIndex >= 0 && m_prevColIndex != e.Column)
			{
				// Remove the icon from this column
				m_browserList.Columns[m_prevColIndex].Tag = null;
				m_browserList.Columns[m_prevColIndex].ImageKey = null;
			}

			// Set the image for the header.
			m_browserList.Columns[e.Column].ImageIndex = (m_browserList.Sorting == SortOrder.Ascending ? cIconUpArrowIndex : cIconDownArrowIndex);

			// Call our extension method to put the image on the right.
			ControlCenterListView.SetColumnImageToRight(m_browserList, e.Column);

			// Keep track of the old sort column so we can remove the arrow with next click.
			m_prevColIndex = e.Column;

			ListViewItemComparer.ComparisonType compType = ListViewItemComparer.ComparisonType.String;
			if (e.Column == 4)
			{
				compType = ListViewItemComparer.ComparisonType.Int;
			}

			// Call the sort method to manually sort.
			m_browserList.ListViewItemSorter = new ListViewItemComparer(e.Column, compType, m_browserList.Sorting);
		}
	}
}

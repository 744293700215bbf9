/*
 * Edits one weekly coverage schedule as seven day time selectors, with a start/end picker pair
 * that mirrors the highlighted day. Data comes in through UpdateData as a schedule table and a
 * details table, either from ScheduleManager events or from CancelData; the page is cleared first,
 * then every detail row adds one segment to each day it flags. SaveData reads back one start and
 * span per day and inserts or updates through the manager, chosen by whether m_scheduleId is
 * negative. Three radio buttons choose whether an edit touches one day, Monday–Friday or all
 * seven. The Subject must be set before saving, cancelling a stored schedule or applying a user
 * template, because those calls go through m_scheduleManager.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.Logging.spi;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Summary description for ScheduleCoveragePage.
    /// </summary>
    public class ScheduleCoveragePage : ControlCenterEditorPage, IObserver
    {
        /// <summary>
        /// Assigned by the Subject setter; it supplies the selection, add and remove events and the
        /// GetSchedule, InsertSchedule and UpdateSchedule calls.
        /// </summary>
        private ScheduleManager           m_scheduleManager;
        /// <summary>
        /// True while the page itself adds or clears segments, so timeSelector_TimeSelectionChanged
        /// and dtp_ValueChanged return early instead of passing those changes on again.
        /// </summary>
        private bool                      m_ignoreSelectorEvents;
        /// <summary>
        /// These start as true, so dtp_ValueChanged ignores a picker until its Enter handler clears
        /// the flag, and its Leave handler sets it again. Only a picker that has focus moves the
        /// selectors.
        /// </summary>
        private bool                      m_ignoreStartDTPEvents = true;
        private bool                      m_ignoreEndDTPEvents = true;
        /// <summary>
        /// A negative value means the schedule is not stored yet, so SaveData inserts it. ClearData
        /// sets -999 and the templates set -1 to -5. Zero or above is a stored id that SaveData
        /// updates.
        /// </summary>
        private int                       m_scheduleId;
        /// <summary>
        /// Index of the highlighted day in DaysOfWeek numbering. It is -1 until a day is chosen,
        /// and CurrentDaySelector returns null for any value outside 0–6.
        /// </summary>
        private int                       m_currentDay;
        /// <summary>
        /// Both arrays are indexed by DaysOfWeek value, so entry i of each belongs to the same day.
        /// btnDay_Click relies on this pairing.
        /// </summary>
        private TimeSelector[]            m_timeSelectors;
        private ControlCenterButton[]     m_buttonDays;

        private ControlCenterBorderedPanels SchedulePanel;
        private ControlCenterButton         btnSaturday;
        private ControlCenterButton         btnFriday;
        private ControlCenterButton         btnThursday;
        private ControlCenterButton         btnWednesday;
        private ControlCenterButton         btnTuesday;
        private ControlCenterButton         btnMonday;
        private ControlCenterButton         btnSunday;
        public  ControlCenterBorderedPanels TimeSelectorPanel;
        private TimeSelector                timeSelectorSaturday;
        private TimeSelector                timeSelectorFriday;
        private TimeSelector                timeSelectorThursday;
        private TimeSelector                timeSelectorWednesday;
        private TimeSelector                timeSelectorTuesday;
        private TimeSelector                timeSelectorMonday;
        private TimeSelector                timeSelectorSunday;
        private System.Windows.Forms.Label  label1;
        private ControlCenterButton         btnClear;
        private ControlCenterGenericLabel   lblReadOnly;
        private ControlCenterTextBox        tbScheduleName;
        private ControlCenterDateTimePicker dtpEnd;
        private ControlCenterGenericLabel   controlCenterGenericLabel3;
        private ControlCenterGenericLabel   controlCenterGenericLabel2;
        private ControlCenterDateTimePicker dtpStart;
        private ControlCenterGenericLabel   controlCenterGenericLabel1;
        private ControlCenterRadioButton    cbCommonDailySchedule;
        private ControlCenterRadioButton    cbCommonWeekday;
        private ControlCenterRadioButton    m_dayIndependentRadioButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ControlCenterTimeBar        controlCenterTimeBar1;
        private System.ComponentModel.Container components;

        /// <summary>
        /// The values 0–6 are used directly as array indexes. The Monday..Friday range loops depend
        /// on those days being the contiguous values 1..5.
        /// </summary>
        private enum DaysOfWeek { Sunday = 0, Monday, Tuesday, Wednesday, Thursday, Friday, Saturday }

        public ScheduleCoveragePage()
        {
            InitializeComponent();

            // With -1, UpdateSelection highlights no selector and CurrentDaySelector returns null.
            m_currentDay = -1;

            // The assignment order must match DaysOfWeek, because every handler reaches a day's
            // selector by its enum value.
            m_timeSelectors    = new TimeSelector[7];
            m_timeSelectors[0] = timeSelectorSunday;
            m_timeSelectors[1] = timeSelectorMonday;
            m_timeSelectors[2] = timeSelectorTuesday;
            m_timeSelectors[3] = timeSelectorWednesday;
            m_timeSelectors[4] = timeSelectorThursday;
            m_timeSelectors[5] = timeSelectorFriday;
            m_timeSelectors[6] = timeSelectorSaturday;

            m_buttonDays     = new ControlCenterButton[7];
            m_buttonDays[0]  = btnSunday;
            m_buttonDays[1]  = btnMonday;
            m_buttonDays[2]  = btnTuesday;
            m_buttonDays[3]  = btnWednesday;
            m_buttonDays[4]  = btnThursday;
            m_buttonDays[5]  = btnFriday;
            m_buttonDays[6]  = btnSaturday;

            // This is negative, so a save of a page that was never loaded inserts a new schedule.
            m_scheduleId     = -999;

            FinalizeInitialization(true);
        }

        #region Overrides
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

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleCoveragePage));
            this.SchedulePanel = new ControlCenterBorderedPanels();
            this.m_dayIndependentRadioButton = new ControlCenterRadioButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.controlCenterGenericLabel2 = new ControlCenterGenericLabel();
            this.dtpStart = new ControlCenterDateTimePicker();
            this.controlCenterGenericLabel3 = new ControlCenterGenericLabel();
            this.dtpEnd = new ControlCenterDateTimePicker();
            this.btnClear = new ControlCenterButton();
            this.controlCenterTimeBar1 = new ControlCenterTimeBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.controlCenterGenericLabel1 = new ControlCenterGenericLabel();
            this.tbScheduleName = new ControlCenterTextBox();
            this.lblReadOnly = new ControlCenterGenericLabel();
            this.btnSaturday = new ControlCenterButton();
            this.btnFriday = new ControlCenterButton();
            this.btnThursday = new ControlCenterButton();
            this.btnWednesday = new ControlCenterButton();
            this.btnTuesday = new ControlCenterButton();
            this.btnMonday = new ControlCenterButton();
            this.btnSunday = new ControlCenterButton();
            this.TimeSelectorPanel = new ControlCenterBorderedPanels();
            this.timeSelectorSaturday = new TimeSelector();
            this.timeSelectorFriday = new TimeSelector();
            this.timeSelectorThursday = new TimeSelector();
            this.timeSelectorWednesday = new TimeSelector();
            this.timeSelectorTuesday = new TimeSelector();
            this.timeSelectorMonday = new TimeSelector();
            this.timeSelectorSunday = new TimeSelector();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCommonDailySchedule = new ControlCenterRadioButton();
            this.cbCommonWeekday = new ControlCenterRadioButton();
            this.SchedulePanel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Calendar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Calendar)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbScheduleName)).BeginInit();
            this.TimeSelectorPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SchedulePanel
            // 
            resources.ApplyResources(this.SchedulePanel, "SchedulePanel");
            this.SchedulePanel.CausesValidation = false;
            this.SchedulePanel.Controls.Add(this.m_dayIndependentRadioButton);
            this.SchedulePanel.Controls.Add(this.tableLayoutPanel2);
            this.SchedulePanel.Controls.Add(this.controlCenterTimeBar1);
            this.SchedulePanel.Controls.Add(this.tableLayoutPanel1);
            this.SchedulePanel.Controls.Add(this.btnSaturday);
            this.SchedulePanel.Controls.Add(this.btnFriday);
            this.SchedulePanel.Controls.Add(this.btnThursday);
            this.SchedulePanel.Controls.Add(this.btnWednesday);
            this.SchedulePanel.Controls.Add(this.btnTuesday);
            this.SchedulePanel.Controls.Add(this.btnMonday);
            this.SchedulePanel.Controls.Add(this.btnSunday);
            this.SchedulePanel.Controls.Add(this.TimeSelectorPanel);
            this.SchedulePanel.Controls.Add(this.cbCommonDailySchedule);
            this.SchedulePanel.Controls.Add(this.cbCommonWeekday);
            this.SchedulePanel.Name = "SchedulePanel";
            // 
            // m_dayIndependentRadioButton
            // 
            resources.ApplyResources(this.m_dayIndependentRadioButton, "m_dayIndependentRadioButton");
            this.m_dayIndependentRadioButton.CheckedForeColor = System.Drawing.Color.Black;
            this.m_dayIndependentRadioButton.CheckedImage = null;
            this.m_dayIndependentRadioButton.HelpID = null;
            this.m_dayIndependentRadioButton.Name = "m_dayIndependentRadioButton";
            this.m_dayIndependentRadioButton.TabStop = true;
            this.m_dayIndependentRadioButton.UncheckedForeColor = System.Drawing.Color.Black;
            this.m_dayIndependentRadioButton.UncheckedImage = null;
            this.m_dayIndependentRadioButton.UseVisualStyleBackColor = true;
            this.m_dayIndependentRadioButton.CheckedChanged += new System.EventHandler(this.m_dayIndependentRadioButton_CheckedChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.controlCenterGenericLabel2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.dtpStart, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.controlCenterGenericLabel3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.dtpEnd, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnClear, 4, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // controlCenterGenericLabel2
            // 
            resources.ApplyResources(this.controlCenterGenericLabel2, "controlCenterGenericLabel2");
            this.controlCenterGenericLabel2.Name = "controlCenterGenericLabel2";
            // 
            // dtpStart
            // 
            resources.ApplyResources(this.dtpStart, "dtpStart");
            this.dtpStart.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.dtpStart.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.dtpStart.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.dtpStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.dtpStart.Calendar.AllowMultipleSelection = false;
            this.dtpStart.Calendar.BottomHeight = 0;
            this.dtpStart.Calendar.Culture = new System.Globalization.CultureInfo("en-CA");
            this.dtpStart.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this.dtpStart.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            this.dtpStart.Calendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dtpStart.Calendar.Dock")));
            this.dtpStart.Calendar.Font = ((System.Drawing.Font)(resources.GetObject("dtpStart.Calendar.Font")));
            this.dtpStart.Calendar.GridLines = Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid;
            this.dtpStart.Calendar.HeaderHeight = 20;
            this.dtpStart.Calendar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(181)))));
            this.dtpStart.Calendar.Location = ((System.Drawing.Point)(resources.GetObject("dtpStart.Calendar.Location")));
            this.dtpStart.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpStart.Calendar.Name = "monthCalendar";
            // 
            // 
            // 
            this.dtpStart.Calendar.NoneButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dtpStart.Calendar.NoneButton.ImeMode")));
            this.dtpStart.Calendar.NoneButton.Location = ((System.Drawing.Point)(resources.GetObject("dtpStart.Calendar.NoneButton.Location")));
            this.dtpStart.Calendar.NoneButton.Size = ((System.Drawing.Size)(resources.GetObject("dtpStart.Calendar.NoneButton.Size")));
            this.dtpStart.Calendar.NoneButton.Visible = ((bool)(resources.GetObject("dtpStart.Calendar.NoneButton.Visible")));
            this.dtpStart.Calendar.ScrollButtonSize = new System.Drawing.Size(24, 24);
            this.dtpStart.Calendar.SelectedDates = new System.DateTime[] {
        new System.DateTime(2007, 6, 7, 17, 14, 9, 110)};
            this.dtpStart.Calendar.Size = ((System.Drawing.Size)(resources.GetObject("dtpStart.Calendar.Size")));
            this.dtpStart.Calendar.SizeToFit = true;
            this.dtpStart.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.dtpStart.Calendar.TabIndex = ((int)(resources.GetObject("dtpStart.Calendar.TabIndex")));
            // 
            // 
            // 
            this.dtpStart.Calendar.TodayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dtpStart.Calendar.TodayButton.ImeMode")));
            this.dtpStart.Calendar.TodayButton.Location = ((System.Drawing.Point)(resources.GetObject("dtpStart.Calendar.TodayButton.Location")));
            this.dtpStart.Calendar.TodayButton.Size = ((System.Drawing.Size)(resources.GetObject("dtpStart.Calendar.TodayButton.Size")));
            this.dtpStart.Calendar.TodayButton.Visible = ((bool)(resources.GetObject("dtpStart.Calendar.TodayButton.Visible")));
            this.dtpStart.Calendar.Visible = ((bool)(resources.GetObject("dtpStart.Calendar.Visible")));
            this.dtpStart.Calendar.WeekFont = new System.Drawing.Font("Verdana", 8F);
            this.dtpStart.Calendar.WeekInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.PeachPuff, System.Drawing.Color.AntiqueWhite);
            this.dtpStart.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpStart.Culture = new System.Globalization.CultureInfo("en-CA");
            this.dtpStart.CustomFormat = "HH:mm";
            this.dtpStart.DropDownImage = null;
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.ShowCheckBox = false;
            this.dtpStart.ShowDropButton = false;
            this.dtpStart.ShowUpDown = true;
            this.dtpStart.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.dtpStart.ThemesEnabled = true;
            this.dtpStart.UseCurrentCulture = true;
            this.dtpStart.Value = new System.DateTime(2007, 6, 7, 17, 14, 9, 110);
            this.dtpStart.ValueChanged += new System.EventHandler(this.dtp_ValueChanged);
            this.dtpStart.Enter += new System.EventHandler(this.dtpStart_Enter);
            this.dtpStart.Leave += new System.EventHandler(this.dtpStart_Leave);
            // 
            // controlCenterGenericLabel3
            // 
            resources.ApplyResources(this.controlCenterGenericLabel3, "controlCenterGenericLabel3");
            this.controlCenterGenericLabel3.Name = "controlCenterGenericLabel3";
            // 
            // dtpEnd
            // 
            resources.ApplyResources(this.dtpEnd, "dtpEnd");
            this.dtpEnd.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.dtpEnd.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.dtpEnd.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.dtpEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            // 
            // 
            // 
            this.dtpEnd.Calendar.AllowMultipleSelection = false;
            this.dtpEnd.Calendar.BottomHeight = 0;
            this.dtpEnd.Calendar.Culture = new System.Globalization.CultureInfo("en-CA");
            this.dtpEnd.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this.dtpEnd.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            this.dtpEnd.Calendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dtpEnd.Calendar.Dock")));
            this.dtpEnd.Calendar.Font = ((System.Drawing.Font)(resources.GetObject("dtpEnd.Calendar.Font")));
            this.dtpEnd.Calendar.GridLines = Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid;
            this.dtpEnd.Calendar.HeaderHeight = 20;
            this.dtpEnd.Calendar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(181)))));
            this.dtpEnd.Calendar.Location = ((System.Drawing.Point)(resources.GetObject("dtpEnd.Calendar.Location")));
            this.dtpEnd.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dtpEnd.Calendar.Name = "monthCalendar";
            // 
            // 
            // 
            this.dtpEnd.Calendar.NoneButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dtpEnd.Calendar.NoneButton.ImeMode")));
            this.dtpEnd.Calendar.NoneButton.Location = ((System.Drawing.Point)(resources.GetObject("dtpEnd.Calendar.NoneButton.Location")));
            this.dtpEnd.Calendar.NoneButton.Size = ((System.Drawing.Size)(resources.GetObject("dtpEnd.Calendar.NoneButton.Size")));
            this.dtpEnd.Calendar.NoneButton.Visible = ((bool)(resources.GetObject("dtpEnd.Calendar.NoneButton.Visible")));
            this.dtpEnd.Calendar.ScrollButtonSize = new System.Drawing.Size(24, 24);
            this.dtpEnd.Calendar.SelectedDates = new System.DateTime[] {
        new System.DateTime(2007, 6, 8, 12, 48, 57, 248)};
            this.dtpEnd.Calendar.Size = ((System.Drawing.Size)(resources.GetObject("dtpEnd.Calendar.Size")));
            this.dtpEnd.Calendar.SizeToFit = true;
            this.dtpEnd.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.dtpEnd.Calendar.TabIndex = ((int)(resources.GetObject("dtpEnd.Calendar.TabIndex")));
            // 
            // 
            // 
            this.dtpEnd.Calendar.TodayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dtpEnd.Calendar.TodayButton.ImeMode")));
            this.dtpEnd.Calendar.TodayButton.Location = ((System.Drawing.Point)(resources.GetObject("dtpEnd.Calendar.TodayButton.Location")));
            this.dtpEnd.Calendar.TodayButton.Size = ((System.Drawing.Size)(resources.GetObject("dtpEnd.Calendar.TodayButton.Size")));
            this.dtpEnd.Calendar.TodayButton.Visible = ((bool)(resources.GetObject("dtpEnd.Calendar.TodayButton.Visible")));
            this.dtpEnd.Calendar.Visible = ((bool)(resources.GetObject("dtpEnd.Calendar.Visible")));
            this.dtpEnd.Calendar.WeekFont = new System.Drawing.Font("Verdana", 8F);
            this.dtpEnd.Calendar.WeekInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.PeachPuff, System.Drawing.Color.AntiqueWhite);
            this.dtpEnd.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpEnd.Culture = new System.Globalization.CultureInfo("en-CA");
            this.dtpEnd.CustomFormat = "HH:mm";
            this.dtpEnd.DropDownImage = null;
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.ShowCheckBox = false;
            this.dtpEnd.ShowDropButton = false;
            this.dtpEnd.ShowUpDown = true;
            this.dtpEnd.Style = Syncfusion.Windows.Forms.VisualStyle.Metro;
            this.dtpEnd.ThemesEnabled = true;
            this.dtpEnd.UseCurrentCulture = true;
            this.dtpEnd.Value = new System.DateTime(2007, 6, 8, 12, 48, 57, 248);
            this.dtpEnd.ValueChanged += new System.EventHandler(this.dtp_ValueChanged);
            this.dtpEnd.Enter += new System.EventHandler(this.dtpEnd_Enter);
            this.dtpEnd.Leave += new System.EventHandler(this.dtpEnd_Leave);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Metro;
            this.btnClear.BackColor = System.Drawing.Color.Transparent;
            this.btnClear.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnClear.HelpID = null;
            this.btnClear.IsMouseDown = false;
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyle = true;
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // controlCenterTimeBar1
            // 
            resources.ApplyResources(this.controlCenterTimeBar1, "controlCenterTimeBar1");
            this.controlCenterTimeBar1.Name = "controlCenterTimeBar1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.controlCenterGenericLabel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbScheduleName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblReadOnly, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // controlCenterGenericLabel1
            // 
            resources.ApplyResources(this.controlCenterGenericLabel1, "controlCenterGenericLabel1");
            this.controlCenterGenericLabel1.Name = "controlCenterGenericLabel1";
            // 
            // tbScheduleName
            // 
            this.tbScheduleName.AllowEmptyValue = false;

            resources.ApplyResources(this.tbScheduleName, "tbScheduleName");
            this.tbScheduleName.Culture  = null;
            this.tbScheduleName.DateOnly = false;
            this.tbScheduleName.DecimalOnly = false;
            this.tbScheduleName.DigitOnly = false;
            this.tbScheduleName.HelpID = null;
            this.tbScheduleName.IPAddrOnly  = false;
            this.tbScheduleName.IpOrDns     = false;
            this.tbScheduleName.Name = "tbScheduleName";
            this.tbScheduleName.OverflowIndicatorToolTipText = null;
            this.tbScheduleName.PropertyBag = null;
            this.tbScheduleName.PropertyName = "";            
            this.tbScheduleName.RegularExpression = "";
            this.tbScheduleName.ShowTipOnFailedValidation = true;
            this.tbScheduleName.UseLocaleDefault = false;
            // 
            // lblReadOnly
            // 
            resources.ApplyResources(this.lblReadOnly, "lblReadOnly");
            this.lblReadOnly.Name = "lblReadOnly";
            // 
            // btnSaturday
            // 
            this.btnSaturday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnSaturday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSaturday, "btnSaturday");
            this.btnSaturday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnSaturday.HelpID = null;
            this.btnSaturday.IsMouseDown = false;
            this.btnSaturday.Name = "btnSaturday";
            this.btnSaturday.PushButton = true;
            this.btnSaturday.UseVisualStyle = true;
            this.btnSaturday.UseVisualStyleBackColor = false;
            this.btnSaturday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnFriday
            // 
            this.btnFriday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnFriday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnFriday, "btnFriday");
            this.btnFriday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnFriday.HelpID = null;
            this.btnFriday.IsMouseDown = false;
            this.btnFriday.Name = "btnFriday";
            this.btnFriday.PushButton = true;
            this.btnFriday.UseVisualStyle = true;
            this.btnFriday.UseVisualStyleBackColor = false;
            this.btnFriday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnThursday
            // 
            this.btnThursday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnThursday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnThursday, "btnThursday");
            this.btnThursday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnThursday.HelpID = null;
            this.btnThursday.IsMouseDown = false;
            this.btnThursday.Name = "btnThursday";
            this.btnThursday.PushButton = true;
            this.btnThursday.UseVisualStyle = true;
            this.btnThursday.UseVisualStyleBackColor = false;
            this.btnThursday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnWednesday
            // 
            this.btnWednesday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnWednesday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnWednesday, "btnWednesday");
            this.btnWednesday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnWednesday.HelpID = null;
            this.btnWednesday.IsMouseDown = false;
            this.btnWednesday.Name = "btnWednesday";
            this.btnWednesday.PushButton = true;
            this.btnWednesday.UseVisualStyle = true;
            this.btnWednesday.UseVisualStyleBackColor = false;
            this.btnWednesday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnTuesday
            // 
            this.btnTuesday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnTuesday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnTuesday, "btnTuesday");
            this.btnTuesday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnTuesday.HelpID = null;
            this.btnTuesday.IsMouseDown = false;
            this.btnTuesday.Name = "btnTuesday";
            this.btnTuesday.PushButton = true;
            this.btnTuesday.UseVisualStyle = true;
            this.btnTuesday.UseVisualStyleBackColor = false;
            this.btnTuesday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnMonday
            // 
            this.btnMonday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnMonday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnMonday, "btnMonday");
            this.btnMonday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnMonday.HelpID = null;
            this.btnMonday.IsMouseDown = false;
            this.btnMonday.Name = "btnMonday";
            this.btnMonday.PushButton = true;
            this.btnMonday.UseVisualStyle = true;
            this.btnMonday.UseVisualStyleBackColor = false;
            this.btnMonday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // btnSunday
            // 
            this.btnSunday.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Standard;
            this.btnSunday.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSunday, "btnSunday");
            this.btnSunday.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnSunday.HelpID = null;
            this.btnSunday.IsMouseDown = false;
            this.btnSunday.Name = "btnSunday";
            this.btnSunday.PushButton = true;
            this.btnSunday.UseVisualStyle = true;
            this.btnSunday.UseVisualStyleBackColor = false;
            this.btnSunday.Click += new System.EventHandler(this.btnDay_Click);
            // 
            // TimeSelectorPanel
            // 
            this.TimeSelectorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TimeSelectorPanel.CausesValidation = false;
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorSaturday);
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorFriday);
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorThursday);
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorWednesday);
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorTuesday);
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorMonday);
            this.TimeSelectorPanel.Controls.Add(this.timeSelectorSunday);
            this.TimeSelectorPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.TimeSelectorPanel, "TimeSelectorPanel");
            this.TimeSelectorPanel.Name = "TimeSelectorPanel";
            // 
            // timeSelectorSaturday
            // 
            resources.ApplyResources(this.timeSelectorSaturday, "timeSelectorSaturday");
            this.timeSelectorSaturday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorSaturday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorSaturday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorSaturday.Name = "timeSelectorSaturday";
            this.timeSelectorSaturday.Selected = false;
            this.timeSelectorSaturday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorSaturday.SelectionTransparency = 180;
            this.timeSelectorSaturday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorSaturday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorSaturday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorSaturday.UseScrollbar = false;
            this.timeSelectorSaturday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorSaturday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // timeSelectorFriday
            // 
            resources.ApplyResources(this.timeSelectorFriday, "timeSelectorFriday");
            this.timeSelectorFriday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorFriday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorFriday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorFriday.Name = "timeSelectorFriday";
            this.timeSelectorFriday.Selected = false;
            this.timeSelectorFriday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorFriday.SelectionTransparency = 180;
            this.timeSelectorFriday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorFriday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorFriday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorFriday.UseScrollbar = false;
            this.timeSelectorFriday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorFriday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // timeSelectorThursday
            // 
            resources.ApplyResources(this.timeSelectorThursday, "timeSelectorThursday");
            this.timeSelectorThursday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorThursday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorThursday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorThursday.Name = "timeSelectorThursday";
            this.timeSelectorThursday.Selected = false;
            this.timeSelectorThursday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorThursday.SelectionTransparency = 180;
            this.timeSelectorThursday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorThursday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorThursday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorThursday.UseScrollbar = false;
            this.timeSelectorThursday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorThursday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // timeSelectorWednesday
            // 
            resources.ApplyResources(this.timeSelectorWednesday, "timeSelectorWednesday");
            this.timeSelectorWednesday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorWednesday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorWednesday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorWednesday.Name = "timeSelectorWednesday";
            this.timeSelectorWednesday.Selected = false;
            this.timeSelectorWednesday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorWednesday.SelectionTransparency = 180;
            this.timeSelectorWednesday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorWednesday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorWednesday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorWednesday.UseScrollbar = false;
            this.timeSelectorWednesday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorWednesday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // timeSelectorTuesday
            // 
            resources.ApplyResources(this.timeSelectorTuesday, "timeSelectorTuesday");
            this.timeSelectorTuesday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorTuesday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorTuesday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorTuesday.Name = "timeSelectorTuesday";
            this.timeSelectorTuesday.Selected = false;
            this.timeSelectorTuesday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorTuesday.SelectionTransparency = 180;
            this.timeSelectorTuesday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorTuesday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorTuesday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorTuesday.UseScrollbar = false;
            this.timeSelectorTuesday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorTuesday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // timeSelectorMonday
            // 
            resources.ApplyResources(this.timeSelectorMonday, "timeSelectorMonday");
            this.timeSelectorMonday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorMonday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorMonday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorMonday.Name = "timeSelectorMonday";
            this.timeSelectorMonday.Selected = false;
            this.timeSelectorMonday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorMonday.SelectionTransparency = 180;
            this.timeSelectorMonday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorMonday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorMonday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorMonday.UseScrollbar = false;
            this.timeSelectorMonday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorMonday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // timeSelectorSunday
            // 
            resources.ApplyResources(this.timeSelectorSunday, "timeSelectorSunday");
            this.timeSelectorSunday.BackColor = System.Drawing.Color.CornflowerBlue;
            this.timeSelectorSunday.HeaderBackColor = System.Drawing.Color.LightGray;
            this.timeSelectorSunday.HeaderTextColor = System.Drawing.Color.Black;
            this.timeSelectorSunday.Name = "timeSelectorSunday";
            this.timeSelectorSunday.Selected = false;
            this.timeSelectorSunday.SelectionColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorSunday.SelectionTransparency = 180;
            this.timeSelectorSunday.Span = System.TimeSpan.Parse("00:00:00");
            this.timeSelectorSunday.StartTime = new System.DateTime(((long)(0)));
            this.timeSelectorSunday.TickColor = System.Drawing.Color.WhiteSmoke;
            this.timeSelectorSunday.UseScrollbar = false;
            this.timeSelectorSunday.Enter += new System.EventHandler(this.timeSelector_Enter);
            this.timeSelectorSunday.TimeSelectionChanged += new ControlCenter.UI.Controls.TimeSelector.TimeSelectionChangedHandler(this.timeSelector_TimeSelectionChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbCommonDailySchedule
            // 
            resources.ApplyResources(this.cbCommonDailySchedule, "cbCommonDailySchedule");
            this.cbCommonDailySchedule.CheckedForeColor = System.Drawing.Color.Black;
            this.cbCommonDailySchedule.CheckedImage = null;
            this.cbCommonDailySchedule.HelpID = null;
            this.cbCommonDailySchedule.Name = "cbCommonDailySchedule";
            this.cbCommonDailySchedule.UncheckedForeColor = System.Drawing.Color.Black;
            this.cbCommonDailySchedule.UncheckedImage = null;
            this.cbCommonDailySchedule.CheckedChanged += new System.EventHandler(this.cbCommonDailySchedule_CheckedChanged);
            // 
            // cbCommonWeekday
            // 
            resources.ApplyResources(this.cbCommonWeekday, "cbCommonWeekday");
            this.cbCommonWeekday.CheckedForeColor = System.Drawing.Color.Black;
            this.cbCommonWeekday.CheckedImage = null;
            this.cbCommonWeekday.HelpID = null;
            this.cbCommonWeekday.Name = "cbCommonWeekday";
            this.cbCommonWeekday.UncheckedForeColor = System.Drawing.Color.Black;
            this.cbCommonWeekday.UncheckedImage = null;
            this.cbCommonWeekday.CheckedChanged += new System.EventHandler(this.cbCommonWeekday_CheckedChanged);
            // 
            // ScheduleCoveragePage
            // 
			this.Controls.Add(this.SchedulePanel);
			this.Name = "ScheduleCoveragePage";
            resources.ApplyResources(this, "$this");
            this.SchedulePanel.ResumeLayout(false);
            this.SchedulePanel.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Calendar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpEnd)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbScheduleName)).EndInit();
            this.TimeSelectorPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion


        #region IObserver Members (notifications from subject)
        public override ISubject Subject
        {
            set
            {
                // The cast throws if the subject is not a ScheduleManager. A selected schedule is
                // shown through UpdateData, an add opens the template dialog, and a removal resets
                // the page.
                m_scheduleManager = (ScheduleManager)value;
                m_scheduleManager.ScheduleSelectedEvent += new ScheduleManager.ScheduleSelectedEventHandler(ScheduleManager_ScheduleSelectedEvent);
                m_scheduleManager.AddScheduleEvent      += new ScheduleManager.AddScheduleEventHandler(ScheduleManager_AddScheduleEvent);
                m_scheduleManager.RemoveScheduleEvent   += new ScheduleManager.RemoveScheduleEventHandler(ScheduleManager_RemoveScheduleEvent);
            }
        }
        #endregion

        #region ControlCenterEditorPage Overridden Events
        protected override void BindHelpID()
        {
        }

        /// <summary>
        /// Initialize label controls.
        /// </summary>
        protected override void InitializeLabels()
        {
            // The two picker captions are reloaded from this page's resources.
            var resources = new System.Resources.ResourceManager(typeof(ScheduleCoveragePage));
            this.controlCenterGenericLabel2.Text = resources.GetString("controlCenterGenericLabel2.Text");
            this.controlCenterGenericLabel3.Text = resources.GetString("controlCenterGenericLabel3.Text");
            //-- only allow hours and minutes for the custom format
            // If the short time pattern is 12 hr instead of 24 hr then also include AM/PM indicator
            var pattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;
            // The designer's fixed "HH:mm" format is replaced by the current culture's short time
            // pattern, so 12-hour cultures show their own layout.
            dtpStart.CustomFormat = pattern;
            dtpEnd.CustomFormat   = pattern;
            if (pattern.Contains("tt"))
            {
                dtpStart.Width += 24; // add a little space for the AM/PM indicator
                dtpEnd.Width += 24; // add a little space for the AM/PM indicator
            }
            controlCenterTimeBar1.Parts = 12;
        }

        /// <summary>
        /// Attach events to the controls in the UI after the object model is populated.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // The designer wired its own handlers earlier, and delegates fire in subscription
            // order. So a Clear click first clears segments in btnClear_Click and then reports the
            // change through Page_Changed.
            EventHandler handler = Page_Changed;
            this.tbScheduleName.TextChanged       += handler;           

            btnClear.Click += handler;

            // Each picker now has two ValueChanged handlers. dtp_ValueChanged moves the selectors,
            // and DateTimePicker_ValueChanged reports a page change unless the editor is marked as
            // updating.
            EventHandler dtpHandler = DateTimePicker_ValueChanged;
            this.dtpStart.ValueChanged += dtpHandler;
            this.dtpEnd.ValueChanged += dtpHandler;
        }

        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Validation fails by throwing. The offending control is focused first, so the user
            // lands on it.
            if(this.tbScheduleName.Text.Trim() == String.Empty)
            {
                this.tbScheduleName.Focus();
                throw new SyravexException(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Warning.EnterACoverageName);
            }

            // Equal start and end pass this check; only a start later than the end is rejected.
            if(dtpStart.Value > dtpEnd.Value)
            {
                this.dtpEnd.Focus();
                throw new SyravexException(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.CoverageOrderedTimes);
            }
        }

        public override void UpdateData(object data)
        {
            // Any input other than exactly two tables is ignored. Index 0 holds the schedule row
            // and index 1 its detail rows.
            DataTable[] dataTables = data as DataTable[];
            if(dataTables == null || dataTables.Length != 2)
            {
                return;
            }

            DataTable SchedulesTransTable = dataTables[0];
            DataTable DetailsTransTable   = dataTables[1];



            // The token is handed back to SetPageUpdating after the load finishes. Neither call is
            // reached on the exception path.
            UpdateToken token = SetPageUpdating();

            try
            {
                bool newSchedule = false;
                // The page is cleared first so the new schedule's segments are not added on top of
                // those of the schedule shown before.
                ResetEditorDefaults();

                // Only the first schedule row is read. int.Parse throws on a non-numeric id, and
                // the catch below publishes that error.
                m_scheduleId = int.Parse(SchedulesTransTable.Rows[0]["schedid"].ToString());
                // Id "0" is displayed read-only: the label is shown, the schedule panel and Clear
                // button are disabled, and the editor is marked not dirty.
                if(SchedulesTransTable.Rows[0]["schedid"].ToString() == "0")
                {
                    newSchedule      = true;
                    this.lblReadOnly.Visible = true;
                    this.lblReadOnly.Invalidate();
                    this.SchedulePanel.Enabled = false;
                    this.SchedulePanel.Invalidate();
                    this.btnClear.Enabled = false;

                    if(token.Editor != null)
                    {
                        token.Editor.EditorDirty = false;
                    }
                }

                this.tbScheduleName.Text = SchedulesTransTable.Rows[0]["scheddesc"].ToString();

                DateTime now                   = DateTime.Now;
                // The earliest start begins at today's 23:59:59.999, and each row's start can
                // lower it.
                DateTime earliestStartingTime  = now - new TimeSpan(0, now.Hour, now.Minute, now.Second, now.Millisecond);
                      earliestStartingTime    += new TimeSpan(0, 23, 59, 59, 999);
                DateTime latestEndingTime      = now;
                int      selectorCount         = 0;
                int      weekdaycount          = 0;
                bool[]   selectorsWithSegments = new bool[7];

                for(int i = 0; i < 7; i++)
                {
                    selectorsWithSegments[i] = false;
                }

                // Each detail row is one interval, added as a segment to every day whose flag
                // column is true.
                for(int i = 0; i < DetailsTransTable.Rows.Count; i++)
                {
                    // For the read-only schedule, the row's stored times are replaced by today's
                    // full day, and Sunday is marked as having a segment.
                    if (newSchedule)
                    {
                        now = DateTime.Now;
                        now -= (new TimeSpan(0, now.Hour, now.Minute, now.Second, now.Millisecond));

                        latestEndingTime     = now + new TimeSpan(0, 23, 59, 59, 999);
                        selectorsWithSegments[0] = true;
                    }
                    else
                    {
                        // These casts throw if a time column holds DBNull; the catch below handles
                        // that.
                        now                  = ( DateTime)DetailsTransTable.Rows[i]["begtime"];
                        latestEndingTime     = ( DateTime)DetailsTransTable.Rows[i]["endtime"];
                    }

                    if(now < earliestStartingTime)
                    {
                        earliestStartingTime = now;
                    }

                    // bool.Parse reads the flag's text and accepts "True" or "False" in any letter
                    // case; any other text throws.
                    if(bool.Parse(DetailsTransTable.Rows[i]["sunflg"].ToString()))
                    {
                        selectorsWithSegments[0] = true;
                        ++selectorCount;
                        m_timeSelectors[(int)DaysOfWeek.Sunday].AddTimeSegment(now,
                                                                               latestEndingTime);
                    }

                    if(bool.Parse(DetailsTransTable.Rows[i]["monflg"].ToString()))
                    {
                        selectorsWithSegments[1] = true;
                        // Only Monday–Friday flags raise weekdaycount. Sunday and Saturday raise
                        // only selectorCount.
                        ++weekdaycount;
                        ++selectorCount;
                        m_timeSelectors[(int)DaysOfWeek.Monday].AddTimeSegment(now,
                                                                               latestEndingTime);
                    }

                    if(bool.Parse(DetailsTransTable.Rows[i]["tueflg"].ToString()))
                    {
                        selectorsWithSegments[2] = true;
                        ++selectorCount;
                        ++weekdaycount;
                        m_timeSelectors[(int)DaysOfWeek.Tuesday].AddTimeSegment(now,
                                                                                latestEndingTime);
                    }

                    if(bool.Parse(DetailsTransTable.Rows[i]["wedflg"].ToString()))
                    {
                        selectorsWithSegments[3] = true;
                        ++selectorCount;
                        ++weekdaycount;
                        m_timeSelectors[(int)DaysOfWeek.Wednesday].AddTimeSegment(now,
                                                                                  latestEndingTime);
                    }

                    if(bool.Parse(DetailsTransTable.Rows[i]["thuflg"].ToString()))
                    {
                        selectorsWithSegments[4] = true;
                        ++selectorCount;
                        ++weekdaycount;
                        m_timeSelectors[(int)DaysOfWeek.Thursday].AddTimeSegment(now,
                                                                                 latestEndingTime);
                    }

                    if(bool.Parse(DetailsTransTable.Rows[i]["friflg"].ToString()))
                    {
                        selectorsWithSegments[5] = true;
                        ++selectorCount;
                        ++weekdaycount;
                        m_timeSelectors[(int)DaysOfWeek.Friday].AddTimeSegment(now,
                                                                               latestEndingTime);
                    }

                    if(bool.Parse(DetailsTransTable.Rows[i]["satflg"].ToString()))
                    {
                        selectorsWithSegments[6] = true;
                        ++selectorCount;
                        m_timeSelectors[(int)DaysOfWeek.Saturday].AddTimeSegment(now,
                                                                                 latestEndingTime);
                    }

                    // The mode is decided per row, and both counters reset after each row. Since
                    // at most seven flags exist, this is 1 only for all seven days. Example: a row
                    // flagging Monday–Friday gives 5/7, not 1, then 5/5 equals 1, so weekday mode
                    // is checked and Monday becomes current.
                    if(selectorCount / (float)7.0 == (float)1.0)
                    {
                        this.cbCommonDailySchedule.Checked = true;
                        this.cbCommonDailySchedule.Invalidate();
                        m_currentDay = (int)DaysOfWeek.Sunday;
                        // Focusing a selector can raise its Enter event. timeSelector_Enter then
                        // copies that day's start and span into the pickers and refreshes the
                        // highlight.
                        this.CurrentDaySelector.Focus();
                    }
                    else
                    {
                        if(weekdaycount / (float)5.0 == (float)1.0)
                        {
                            this.cbCommonWeekday.Checked = true;
                            this.cbCommonWeekday.Invalidate();
                            m_currentDay = (int)DaysOfWeek.Monday;
                            this.CurrentDaySelector.Focus();
                        }
                    }
                    selectorCount = 0;
                    weekdaycount  = 0;
                }

                // The first day with a segment becomes current, and setting i to 7 ends the loop
                // after that hit. This overrides the day chosen above: a Sunday-only row plus a
                // Monday–Friday row leaves Sunday current.
                for(int i = 0; i < 7; i++)
                {
                    if(selectorsWithSegments[i] )
                    {
                        m_currentDay = i;
                        this.CurrentDaySelector.Focus();
                        i            = 7;
                    }
                }

                SetPageUpdating(token);
            }
            catch(Exception exc)
            {
                // The error is logged and published but not rethrown, so the caller sees a normal
                // return.
                Console.WriteLine(exc.Message);
                UIExceptionManager.PublishNow(this, exc, exc.Message, Level.ERROR);
            }
        }

        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This repeats ValidateData's name check, so a save made without validation still
            // refuses an empty name.
            if(this.tbScheduleName.Text.Trim() == String.Empty)
            {
                this.tbScheduleName.Focus();
                throw new SyravexException(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Warning.EnterACoverageName);
            }

            DateTime[] tmStartTimes  = new DateTime[7];
            DateTime[] tmEndTimes    = new DateTime[7];

            // Each day contributes only its selector's StartTime and Span, so each day stores a
            // single interval.
            for(int i = 0; i <= (int)DaysOfWeek.Saturday; i++)
            {
                DateTime tmStartTime = m_timeSelectors[i].StartTime;
                // Seconds and milliseconds are dropped, so times are saved at whole minutes.
                tmStartTimes[i]      = new DateTime(tmStartTime.Year, tmStartTime.Month, tmStartTime.Day,
                                                    tmStartTime.Hour, tmStartTime.Minute, 0, 0);

                TimeSpan span  = m_timeSelectors[i].Span;
                span           = new TimeSpan(span.Days, span.Hours, span.Minutes, 0, 0);
                tmEndTimes[i]  = tmStartTimes[i] + span;

                // A full day is kept ending at 23:59:59. Example: start 00:00 with span
                // 23:59:59.999 truncates to 23:59, which gives an end of 23:59:00; adding 59
                // seconds gives 23:59:59.
                if(tmEndTimes[i].Hour == 23 && tmEndTimes[i].Minute == 59)
                {
                    tmEndTimes[i] += new TimeSpan(0, 0, 59);
                }
            }

            if(m_scheduleId < 0)
            {
                // The returned id is kept, so a second save of the same page updates this schedule
                // instead of inserting another.
                m_scheduleId = (int)m_scheduleManager.InsertSchedule(this.tbScheduleName.Text.Trim(),
                                                                     tmStartTimes, tmEndTimes);
            }
            else
            if(!m_scheduleManager.UpdateSchedule(m_scheduleId, this.tbScheduleName.Text.Trim(),
                                                 tmStartTimes, tmEndTimes))
            {
                // Only the update path can report failure; a false result becomes a thrown
                // exception with the conflict message.
                throw new Exception(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.CoverageConflict);
            }

            try
            {
                // A failure to reload is published and not rethrown, so the schedule that was just
                // written stays saved.
                DeviceManager.Instance.ServicesManager.UpdateLoadData();
            }
            catch(Exception exc)
            {
                 UIExceptionManager.PublishNow(this, exc);
            }
        }

        public void ClearData()
        {
            // This negative id makes the next save an insert.
            m_scheduleId = -999;
            this.lblReadOnly.Visible   = false;
            this.SchedulePanel.Enabled = true;
            // Checking this radio button clears the weekday and daily modes; its CheckedChanged
            // handler refreshes the Clear text and the highlight.
            m_dayIndependentRadioButton.Checked = true;

            // The pickers are set to today, from 00:00 to 23:59:59.999. dtp_ValueChanged ignores
            // these assignments unless one of the pickers has focus.
            DateTime now        = DateTime.Now;
                     now       -= new TimeSpan(0, now.Hour, now.Minute, now.Second, now.Millisecond);
            dtpStart.Value      = now;
            dtpEnd.Value        = now + new TimeSpan(0, 23, 59, 59, 999);

            this.tbScheduleName.Text   = string.Empty;
            this.tbScheduleName.Focus();

            // Sunday becomes current, matching the array entry at index 0.
            m_currentDay = (int)DaysOfWeek.Sunday;
            this.btnClear.Enabled  = true;

            for(int i = 0; i <= (int)DaysOfWeek.Saturday; i++)
            {
                // Clear also resets each day's button text color to black.
                m_timeSelectors[i].Clear();
                m_buttonDays[i].ForeColor = Color.Black;
            }
        }

        public override void CancelData(object sender, System.EventArgs e)
        {
            // An unsaved page is discarded back to blank. A stored one is re-read from the manager
            // and shown again through the same path as a selection.
            if(m_scheduleId < 0)
            {
                ResetEditorDefaults();
            }
            else
            {
                DataTable SchedulesTransTable;
                DataTable DetailsTransTable;

                m_scheduleManager.GetSchedule(m_scheduleId, out SchedulesTransTable,
                                                            out DetailsTransTable);

                ScheduleManager_ScheduleSelectedEvent(SchedulesTransTable, DetailsTransTable);
            }
        }

        #endregion

        #region Properties

        private TimeSelector CurrentDaySelector
        {
            get
            {
                // This range check covers -1 and any other out-of-range value, which return null
                // instead of throwing.
                if(m_currentDay >= (int)DaysOfWeek.Sunday && m_currentDay < m_timeSelectors.Length)
                {
                    return m_timeSelectors[m_currentDay];
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Private Methods
        private void ResetEditorDefaults()
        {
            // Dirty is cleared after ClearData, so the blank page counts as unchanged.
            ClearData();
            ControlCenterEditor editor = this.GetEditor();
            if (editor != null)
            {
                editor.EditorDirty = false;
            }
        }

        private void ScheduleManager_ScheduleSelectedEvent(DataTable scheduleData, DataTable detailsData)
        {
            // This adapts the two-table event to UpdateData's single argument; the order of the
            // tables must be schedule first, then details.
            DataTable[] dataTables = new DataTable[]{scheduleData, detailsData};
            this.UpdateData(dataTables);
        }

        private void ScheduleManager_AddScheduleEvent(DataTable scheduleData)
        {
            try
            {
                // The using block disposes the dialog whether or not the user confirms.
                using(AddNewScheduleDialog dlg = new AddNewScheduleDialog(scheduleData))
                {
                    if(dlg.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        string ScheduleName = dlg.GetScheduleName();
                        int    TemplateId   = dlg.GetTemplateId();

                        // A positive id copies a stored schedule, and -1 to -5 build the fixed
                        // templates. Any other value, such as 0, builds nothing, yet the page is
                        // still marked dirty below.
                        if(TemplateId > 0)
                        {
                            InitializeUserTemplate(TemplateId, ScheduleName);
                        }
                        else
                        if(TemplateId == -1)
                        {
                            InitializeBlankTemplate(ScheduleName);
                        }
                        else
                        if(TemplateId == -2)
                        {
                            InitializeWeekdayPeakTemplate(ScheduleName);
                        }
                        else
                        if(TemplateId == -3)
                        {
                            InitializeFullTimeTemplate(ScheduleName);
                        }
                        else
                        if (TemplateId == -4)
                        {
                            InitializeWeekdayPrePeakTemplate(ScheduleName);
                        }
                        else
                        if (TemplateId == -5)
                        {
                            InitializeWeekdayPostPeakTemplate(ScheduleName);
                        }

                        this.SetPageDirty(true);
                    }
                }
            }
            catch(Exception exc)
            {
                Console.WriteLine(exc.Message);
                UIExceptionManager.PublishNow(this, exc, exc.Message, Level.ERROR);
            }
        }

        private void ScheduleManager_RemoveScheduleEvent()
        {
            ResetEditorDefaults();
        }

        private void timeSelector_TimeSelectionChanged(object sender, TimeSelectionChangedEventArgs e)
        {
            // This skips segments that the page itself is copying or clearing.
            if(m_ignoreSelectorEvents == true)
            {
                return;
            }

            int start = -1;
            int end   = -1;

		    // The daily check runs second, so if both modes were checked the all-days range would
		    // win.
		    if(cbCommonWeekday.Checked)
		    {
                start = (int)DaysOfWeek.Monday;
                end   = (int)DaysOfWeek.Friday;
		    }
		    if(this.cbCommonDailySchedule.Checked)
		    {
                start = (int)DaysOfWeek.Sunday;
                end   = (int)DaysOfWeek.Saturday;
            }

            TimeSpan span = e.span;

		    // The segment is copied only when the changed selector lies inside the active range.
		    // For example, in weekday mode an edit on Saturday changes Saturday alone.
		    if(start > -1)
		    {
			    for(int i = start; i <= end; i++)
			    {
				    if(m_timeSelectors[i] == sender)
				    {
					    // The flag is raised before the copies, because AddTimeSegment on the
					    // other selectors can raise their own TimeSelectionChanged events, which
					    // would otherwise copy again.
					    m_ignoreSelectorEvents = true;

                        // A negative span becomes one minute for both the copies and the pickers.
                        // This replacement happens only when the sender is inside the range.
                        if(e.span.TotalMinutes < 0)
                        {
                            span = new TimeSpan(0, 0, 1, 0, 0);
                        }

					    for(int j = start; j <= end; j++)
					    {
						    if(m_timeSelectors[j] != sender)
						    {
                                m_timeSelectors[j].AddTimeSegment(e.startTime, e.startTime + span);
						    }
					    }

					    m_ignoreSelectorEvents = false;
					    break;
				    }
			    }
		    }

            // The pickers follow the edited segment; their ValueChanged events do not move the
            // selectors unless a picker has focus.
            dtpStart.Value = e.startTime;
            dtpEnd.Value   = e.startTime + span;
            SetPageDirty(true);
        }

        private void dtp_ValueChanged(object sender, EventArgs e)
        {
            ControlCenterDateTimePicker dtp = sender as ControlCenterDateTimePicker;

            // This guard runs first, so picker changes made while segments are being copied or
            // cleared never reach the selectors.
            if(m_ignoreSelectorEvents == true)
            {
                return;
            }

            // A picker's change is acted on only while that picker has focus, because of the
            // Enter/Leave flags.
            if(dtp == dtpStart)
            {
                if(m_ignoreStartDTPEvents == true)
                {
                    return;
                }
            }
            else
            if(dtp == dtpEnd)
            {
                if(m_ignoreEndDTPEvents == true)
                {
                    return;
                }
            }

            int  start   = -1;
            int  end     = -1;
            bool allDays = true;

            if(cbCommonWeekday.Checked)
            {
                start = (int)DaysOfWeek.Monday;
                end   = (int)DaysOfWeek.Friday;
                // allDays stays true when the current day is outside the range. Example: in
                // weekday mode with Sunday current, the range is 1..5 but only Sunday is changed
                // below.
                if(m_currentDay >= start && m_currentDay <= end)
                {
                    allDays = false;
                }
            }

            if(cbCommonDailySchedule.Checked)
            {
                start = (int)DaysOfWeek.Sunday;
                end   = (int)DaysOfWeek.Saturday;
                if(m_currentDay >= start && m_currentDay <= end)
                {
                    allDays = false;
                }
            }

            // Mouse or spin edits that make start not earlier than end move the other picker to
            // one minute away; keyboard entry is left as typed. Example: with the end at 10:00,
            // spinning the start to 10:00 sets it back to 09:59.
            if (dtp != null && !dtp.IsKeyboardEntry &&
                dtpStart.Value >= dtpEnd.Value)
            {
                if(dtp == dtpStart)
                {
                    dtpStart.Value = dtpEnd.Value - new TimeSpan(0, 0, 1, 0, 0);
                }
                else
                {
                    dtpEnd.Value = dtpStart.Value + new TimeSpan(0, 0, 1, 0, 0);
                }
            }

            // When start is still not before end, as with keyboard entry, the span falls back to
            // one minute.
            TimeSpan span = (dtpStart.Value < dtpEnd.Value) ?
                             dtpEnd.Value - dtpStart.Value :
                             TimeSpan.FromMinutes(1);

            // The whole range gets the same start and span only when the current day belongs to
            // it; otherwise only the current day changes.
            if(start > -1 && !allDays)
            {
                for(int i = start; i <= end; i++)
                {
                    m_timeSelectors[i].StartTime = dtpStart.Value;
                    m_timeSelectors[i].Span      = span;
                }
            }
            else
            if(this.CurrentDaySelector != null)
            {
                this.CurrentDaySelector.StartTime = dtpStart.Value;
                this.CurrentDaySelector.Span      = span;
            }
        }

#region Day Radiobuttons

        private void timeSelector_Enter(object sender, System.EventArgs e)
        {
            // This runs on focus from a click, btnDay_Click or the Focus calls in loading and
            // templates. The cast assumes the handler is wired only to TimeSelectors.
            TimeSelector selected = (TimeSelector)sender;

            for(int i = 0; i < m_timeSelectors.Length; i++)
            {
                if(m_timeSelectors[i] == selected)
                {
                    m_currentDay = i;

                    // EditorUpdating is raised during the assignments, so
                    // DateTimePicker_ValueChanged does not report them as user edits; the previous
                    // value is then restored.
                    bool saveUpdateFlag = this.GetEditor().EditorUpdating;
                    this.GetEditor().EditorUpdating = true;
                    dtpStart.Value = m_timeSelectors[i].StartTime;
                    dtpEnd.Value = dtpStart.Value + m_timeSelectors[i].Span;
                    this.GetEditor().EditorUpdating = saveUpdateFlag;

                    break;
                }
            }

            UpdateClearButtonText();
            UpdateSelection();
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
            // The flag stays raised while clearing, so segment events caused by Clear neither
            // propagate nor move the pickers.
            m_ignoreSelectorEvents = true;

            int start    = -1;
            int end      = -1;
            bool allDays = true;

            if(cbCommonWeekday.Checked)
            {
                start = (int)DaysOfWeek.Monday;
                end   = (int)DaysOfWeek.Friday;
                if(m_currentDay >= start && m_currentDay <= end)
                {
                    allDays = false;
                }
            }

            if(cbCommonDailySchedule.Checked)
            {
                start = (int)DaysOfWeek.Sunday;
                end   = (int)DaysOfWeek.Saturday;
                if(m_currentDay >= start && m_currentDay <= end)
                {
                    allDays = false;
                }
            }

            // The range rule matches dtp_ValueChanged: the whole range is cleared only when the
            // current day lies inside it.
            if(start > -1 && !allDays)
            {
                for(int i = start; i <= end; i++)
                {
                    m_timeSelectors[i].Clear();
                }
            }
            else
            if(this.CurrentDaySelector != null)
            {
                this.CurrentDaySelector.Clear();
            }

            // Afterwards the pickers are reset from the current day's selector, which is now
            // cleared.
            dtpStart.Value = CurrentDaySelector.StartTime;
            dtpEnd.Value   = dtpStart.Value + CurrentDaySelector.Span;

            m_ignoreSelectorEvents = false;
        }

        private void UpdateClearButtonText()
        {
            if(this.cbCommonDailySchedule.Checked)
            {
				this.btnClear.Text = AssemblyStrings.UserInterface.ClearAllDays;
                return;
            }

            if(cbCommonWeekday.Checked)
            {
                // This condition is true for Monday through Friday, indexes 1 to 5; on Sunday or
                // Saturday the button clears only that day.
                if(m_currentDay > (int)DaysOfWeek.Sunday && m_currentDay < (int)DaysOfWeek.Saturday)
                {
                    this.btnClear.Text = AssemblyStrings.UserInterface.ClearAllWeekdays;
                }
                else
                {
                    this.btnClear.Text = AssemblyStrings.UserInterface.ClearHighlightedDay;
                }
            }
            else
            {
                this.btnClear.Text = AssemblyStrings.UserInterface.ClearHighlightedDay;
            }
        }

        private void InitializeBlankTemplate( string ScheduleName )
        {
            // Each template resets the page first and then gives a negative id, so the first save
            // inserts.
            ResetEditorDefaults();

            m_scheduleId = -1;

            this.tbScheduleName.Text = ScheduleName;
        }

        private void InitializeWeekdayPeakTemplate( string ScheduleName )
        {
            ResetEditorDefaults();

            m_scheduleId = -2;

            this.tbScheduleName.Text      = ScheduleName;
            this.cbCommonWeekday.Checked = true;

            DateTime dtStart = DateTime.Now;
            dtStart = dtStart - new TimeSpan(0, dtStart.Hour, dtStart.Minute, dtStart.Second, dtStart.Millisecond);
            DateTime dt1     = dtStart + new TimeSpan(0, 7, 0, 0, 0);
            DateTime dt2     = dtStart + new TimeSpan(0, 18, 0, 0, 0);

            // The loop runs from index 1 up to 5, Monday to Friday, each getting 07:00 to 18:00
            // today.
            for(int i = (int)DaysOfWeek.Monday; i < (int)DaysOfWeek.Saturday; i++)
            {
                m_timeSelectors[i].AddTimeSegment(dt1, dt2);
            }

            m_currentDay = (int)DaysOfWeek.Monday;
            // Focusing Monday makes the pickers show its 07:00–18:00 segment through
            // timeSelector_Enter.
            this.CurrentDaySelector.Focus();
        }

		private void InitializeWeekdayPrePeakTemplate( string ScheduleName )
		{
			ResetEditorDefaults();

			m_scheduleId = -4;

			this.tbScheduleName.Text      = ScheduleName;
			this.cbCommonWeekday.Checked = true;

			DateTime dtStart = DateTime.Now;
			dtStart = dtStart - new TimeSpan(0, dtStart.Hour, dtStart.Minute, dtStart.Second, dtStart.Millisecond);
			// The pre-peak template covers midnight to 07:00 on weekdays.
			DateTime dt2     = dtStart + new TimeSpan(0, 7, 0, 0, 0);

			for(int i = (int)DaysOfWeek.Monday; i < (int)DaysOfWeek.Saturday; i++)
			{
                m_timeSelectors[i].AddTimeSegment(dtStart, dt2);
			}

			m_currentDay = (int)DaysOfWeek.Monday;
			this.CurrentDaySelector.Focus();
		}

		private void InitializeWeekdayPostPeakTemplate( string ScheduleName )
		{
			ResetEditorDefaults();

			m_scheduleId = -5;

			this.tbScheduleName.Text      = ScheduleName;
			this.cbCommonWeekday.Checked = true;

			DateTime dtStart = DateTime.Now;
			dtStart = dtStart - new TimeSpan(0, dtStart.Hour, dtStart.Minute, dtStart.Second, dtStart.Millisecond);
			DateTime dt1     = dtStart + new TimeSpan(0, 18, 0, 0, 0);
			// The post-peak template covers 18:00 to 23:59:59 on weekdays.
			DateTime dt2     = dtStart + new TimeSpan(0, 23, 59, 59, 0);

			for(int i = (int)DaysOfWeek.Monday; i < (int)DaysOfWeek.Saturday; i++)
			{
				m_timeSelectors[i].AddTimeSegment(dt1, dt2);
			}

			m_currentDay = (int)DaysOfWeek.Monday;
			this.CurrentDaySelector.Focus();
		}

		private void InitializeFullTimeTemplate( string ScheduleName )
        {
            ResetEditorDefaults();

            m_scheduleId = -3;

            this.tbScheduleName.Text   = ScheduleName;
            this.cbCommonDailySchedule.Checked = true;

            DateTime dtStart = DateTime.Now;
            dtStart      = dtStart - new TimeSpan(0, dtStart.Hour, dtStart.Minute, dtStart.Second, dtStart.Millisecond);
            // The full-time template gives all seven days 00:00 to 23:59:59. No focus call is made
            // here, so the current day stays Sunday from ClearData.
            DateTime dt2 = dtStart + new TimeSpan(0, 23, 59, 59, 0);

            for(int i = (int)DaysOfWeek.Sunday; i <= (int)DaysOfWeek.Saturday; i++)
            {
                m_timeSelectors[i].AddTimeSegment(dtStart, dt2);
            }
        }

        private void InitializeUserTemplate(int ScheduleId, string ScheduleName)
        {
            DataTable ScheduleTransTable;
            DataTable DetailsTransTable;

            m_scheduleManager.GetSchedule(ScheduleId, out ScheduleTransTable ,
                                                      out DetailsTransTable);

            ScheduleManager_ScheduleSelectedEvent(ScheduleTransTable, DetailsTransTable);

            // After loading the chosen schedule, the id becomes negative and the name is replaced,
            // so SaveData inserts a copy rather than changing the source schedule.
            m_scheduleId = -3;
            this.tbScheduleName.Text = ScheduleName;
        }

#endregion

        private void dtpStart_Leave(object sender, EventArgs e)
        {
            // Once the start picker loses focus, dtp_ValueChanged stops applying its changes to
            // the selectors.
            m_ignoreStartDTPEvents = true;
        }

        private void dtpStart_Enter(object sender, EventArgs e)
        {
            m_ignoreStartDTPEvents = false;
        }
        
        private void dtpEnd_Enter(object sender, EventArgs e)
        {
            m_ignoreEndDTPEvents = false;
        }
        
        private void dtpEnd_Leave(object sender, EventArgs e)
        {
            m_ignoreEndDTPEvents = true;
        }

        private void cbCommonWeekday_CheckedChanged(object sender, EventArgs e)
        {
            // All three radio handlers refresh both the Clear caption and the highlight, since
            // both depend on the mode.
            UpdateClearButtonText();
            UpdateSelection();
        }

        private void cbCommonDailySchedule_CheckedChanged(object sender, EventArgs e)
        {
            UpdateClearButtonText();
            UpdateSelection();
        }

        private void m_dayIndependentRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateClearButtonText();
            UpdateSelection();
        }

        private void btnDay_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_buttonDays.Length; ++i)
            {
                if (sender == m_buttonDays[i])
                {
                    // The button's array index is its day's index. Focusing that selector raises
                    // its Enter, which makes it the current day.
                    m_timeSelectors[i].Focus();
                    this.UpdateSelection();
                    break;
                }
            }
        }

        private void UpdateSelection()
        {
            // The daily mode highlights all days. The weekday mode highlights Monday–Friday only
            // while one of them is current. In every other case only the current day is
            // highlighted.
            if (this.cbCommonDailySchedule.Checked)
            {
                foreach (TimeSelector child in m_timeSelectors)
                {
                    child.Selected = true;
                }

            }
            else if (this.cbCommonWeekday.Checked && m_currentDay > 0 && m_currentDay < 6)
            {
                m_timeSelectors[0].Selected = false;
                for (int i = 1; i < 6; ++i)
                {
                    m_timeSelectors[i].Selected = true;
                }
                m_timeSelectors[6].Selected = false;
            }
            else
            {
                foreach (TimeSelector child in m_timeSelectors)
                {
                    child.Selected = false;
                }
                // With m_currentDay at -1, no selector is highlighted.
                if (m_currentDay >= 0)
                {
                    m_timeSelectors[m_currentDay].Selected = true;
                }
            }
        }

        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            // Change notifications are suppressed while the editor is marked updating, as in
            // timeSelector_Enter.
            if (!this.GetEditor().EditorUpdating)
            {
                OnPageValueChanged(sender, e);
            }
        }


#endregion

    }

}

/*
 * Loads the PTZ control lease time and the system PTZ priority through BusinessLogicDalManager
 * when the page is built. It shows them in a minutes:seconds picker and a track bar, and writes
 * them back on save. The lease time is kept as a count of seconds: it is split into the minute and
 * second fields of a DateTime for display, and rebuilt as Minute * 60 + Second when read. The last
 * loaded or saved values stay in two fields so that CancelData can restore the controls. SaveData
 * does no range check of its own, so the 5-second to 30-minute limit holds only when ValidateData
 * runs first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Core;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Editor page for the PTZ control lease time and the system PTZ priority
    /// </summary>
    public class PTZSettingsEditorPage : ControlCenterEditorPage
    {
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(PTZSettingsEditorPage));
        /// <summary>
        /// Lease time in seconds, as last read from or written to the database; CancelData rebuilds
        /// the picker from it.
        /// </summary>
        private int m_ptzLeaseTime;

        /// <summary>
        /// Priority as last read or saved; CancelData puts it back on the track bar.
        /// </summary>
        private int m_priorityValue;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox m_ptzPriorityGroupbox;
        /// <summary>
        /// Track bar for the system PTZ priority; its designer range of 0 to 100 is narrowed to 1
        /// to 20 in Initialize.
        /// </summary>
        private ControlCenterTrackTextBar m_ccTrackTextBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label m_PTZLeaseTimeLabel;
        private System.Windows.Forms.Label m_minMaxValueCommentLabel;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Picker shown in the custom mm:ss format, so only the minute and second parts of its
        /// DateTime carry meaning; the date and hour are ignored when the value is read back.
        /// </summary>
        private ControlCenterDateTimePicker m_PTZLeaseTimePicker;
        private ControlCenterLabel m_minutesSecondsLabel;
        private System.Windows.Forms.GroupBox m_groupBoxGeneral;
        private System.Windows.Forms.Panel panel1;
        private ControlCenterLabel controlCenterLabel2;

        /// <summary>
        /// Initializes a new instance of the <see cref="PTZSettingsEditorPage"/> class.
        /// </summary>
        public PTZSettingsEditorPage()
            : base()
        {
            // Must come first, because Initialize writes to the picker and track bar that
            // InitializeComponent creates.
            InitializeComponent();

            // Initialize page
            Initialize();

            // Finalize page initialization
            FinalizeInitialization(true);
        }

        /// <summary>
        /// Registers to changed events.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // One handler serves both controls, so a change of either the lease time or the
            // priority is reported the same way.
            EventHandler changedEvent = new EventHandler(Page_Changed);
            m_PTZLeaseTimePicker.ValueChanged += changedEvent;

            m_ccTrackTextBar.ValueChanged += changedEvent;
            
        }

        /// <summary>
        /// Initializes controls' labels
        /// </summary>
        protected override void InitializeLabels()
        {
            m_groupBoxGeneral.Text = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.General;
            m_PTZLeaseTimeLabel.Text = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.PTZControlLeaseTime;
            m_minutesSecondsLabel.Text = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.MinutesSeconds;
            m_minMaxValueCommentLabel.Text = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.MinValuePTZLeaseTime;
            m_ptzPriorityGroupbox.Text = Syravex.VideoSolutions.ControlCenter.Workspaces.IntelliFlow.AssemblyStrings.UserInterface.PTZPriority;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            // retrieve data
            m_logger.Debug("Getting PTZ Lease Time from Database");

            //Get the PTZ lease time in seconds and convert it into minutes and seconds 
            m_ptzLeaseTime = BusinessLogicDalManager.Instance.GetPTZLeaseTime();
            // The date is fixed and the hour is zero, because only minutes and seconds are used.
            // For example, 125 seconds gives 125/60 = 2 minutes and 125%60 = 5 seconds, shown as
            // 02:05. The stored value must be below 3600 seconds, since a minute above 59 makes
            // the DateTime constructor throw ArgumentOutOfRangeException.
            m_PTZLeaseTimePicker.Value = new DateTime(2008, 3, 13, 0, m_ptzLeaseTime/60,m_ptzLeaseTime%60);

            // The range is set before Value, so the database priority is applied against the 1 to
            // 20 bounds rather than the designer's 0 to 100.
            this.m_ccTrackTextBar.LowValue = 1;
            this.m_ccTrackTextBar.HighValue = 20;

            m_logger.Debug("Getting PTZ priority from database.");
            this.m_ccTrackTextBar.Value = BusinessLogicDalManager.Instance.GetSystemPTZPriority();
            // Read back from the control rather than kept from the database call, so the baseline
            // matches what the track bar actually holds.
            m_priorityValue = m_ccTrackTextBar.Value;
        }

        /// <summary>
        /// Cancels the data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public override void CancelData(object sender, EventArgs e)
        {
            // Rebuilds the picker from the saved seconds in the same way as Initialize, which
            // discards unsaved edits before base.CancelData is called.
            m_PTZLeaseTimePicker.Value = new DateTime(2008, 3, 13, 0, m_ptzLeaseTime / 60, m_ptzLeaseTime % 60);
            m_ccTrackTextBar.Value = m_priorityValue;
            base.CancelData(sender, e);
        }

        /// <summary>
        /// Update data.
        /// </summary>
        /// <param name="data">The data.</param>
        public override void UpdateData(object data)
        {
            // Adds nothing of its own; the call is passed straight to the base class.
            base.UpdateData(data);
        }

        /// <summary>
        /// Validates the data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        public override void ValidateData(object sender, CancelEventArgs e)
        {
            DateTime dateTime = m_PTZLeaseTimePicker.Value;
            // The hour is dropped, so this sum can only range from 0 to 3599 seconds. For example,
            // 01:30 gives 1*60+30 = 90 seconds.
            int ptzLeaseTime = dateTime.Minute * 60 + dateTime.Second;

            // Minimum validation value is 5 seconds. Maximum validation value is 30 minutes
            if (ptzLeaseTime < 5 || ptzLeaseTime > 30 * 60)
            {
                // Rejection is by exception, and e.Cancel is left untouched. The bounds are
                // inclusive: 5 and 1800 pass, while 4 and 1801 fail.
                throw new SyravexException(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.PTZLeaseTimeMustBeBetweenSet);
            }
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        public override void SaveData(object sender, CancelEventArgs e)
        {
            //Get value of PTZ lease time from the user and convert it into seconds
            m_ptzLeaseTime = m_PTZLeaseTimePicker.Value.Minute * 60 + m_PTZLeaseTimePicker.Value.Second;
            m_logger.Debug(String.Format("Settings new PTZ Lease Time value to {0}", m_ptzLeaseTime));

            // Update database with PTZ lease time
            BusinessLogicDalManager.Instance.SetPTZLeaseTime(m_ptzLeaseTime);

            m_logger.Debug("Setting PTZ Priority value");

            // The priority is written straight from the track bar, and its baseline is updated
            // only after both database calls return. By contrast, m_ptzLeaseTime was already
            // replaced before the first write.
            BusinessLogicDalManager.Instance.SetSystemPTZPriority(m_ccTrackTextBar.Value);
            m_priorityValue = m_ccTrackTextBar.Value;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls go through
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PTZSettingsEditorPage));
            this.m_ptzPriorityGroupbox = new System.Windows.Forms.GroupBox();
            this.m_ccTrackTextBar = new ControlCenterTrackTextBar();
            this.controlCenterLabel2 = new ControlCenterLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_PTZLeaseTimeLabel = new System.Windows.Forms.Label();
            this.m_minMaxValueCommentLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_PTZLeaseTimePicker = new ControlCenterDateTimePicker();
            this.m_minutesSecondsLabel = new ControlCenterLabel();
            this.m_groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_ptzPriorityGroupbox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PTZLeaseTimePicker)).BeginInit();
            this.m_groupBoxGeneral.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ptzPriorityGroupbox
            // 
            this.m_ptzPriorityGroupbox.Controls.Add(this.m_ccTrackTextBar);
            this.m_ptzPriorityGroupbox.Controls.Add(this.controlCenterLabel2);
            resources.ApplyResources(this.m_ptzPriorityGroupbox, "m_ptzPriorityGroupbox");
            this.m_ptzPriorityGroupbox.MinimumSize = new System.Drawing.Size(215, 100);
            this.m_ptzPriorityGroupbox.Name = "m_ptzPriorityGroupbox";
            this.m_ptzPriorityGroupbox.TabStop = false;
            // 
            // m_ccTrackTextBar
            // 
            resources.ApplyResources(this.m_ccTrackTextBar, "m_ccTrackTextBar");
            this.m_ccTrackTextBar.HighValue = 100;
            this.m_ccTrackTextBar.LowValue = 0;
            this.m_ccTrackTextBar.Name = "m_ccTrackTextBar";
            this.m_ccTrackTextBar.Value = 0;
            // 
            // controlCenterLabel2
            // 
            resources.ApplyResources(this.controlCenterLabel2, "controlCenterLabel2");
            this.controlCenterLabel2.Name = "controlCenterLabel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_PTZLeaseTimeLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_minMaxValueCommentLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_PTZLeaseTimeLabel
            // 
            resources.ApplyResources(this.m_PTZLeaseTimeLabel, "m_PTZLeaseTimeLabel");
            this.m_PTZLeaseTimeLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_PTZLeaseTimeLabel.Name = "m_PTZLeaseTimeLabel";
            // 
            // m_minMaxValueCommentLabel
            // 
            resources.ApplyResources(this.m_minMaxValueCommentLabel, "m_minMaxValueCommentLabel");
            this.m_minMaxValueCommentLabel.Name = "m_minMaxValueCommentLabel";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_PTZLeaseTimePicker);
            this.panel2.Controls.Add(this.m_minutesSecondsLabel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_PTZLeaseTimePicker
            // 
            this.m_PTZLeaseTimePicker.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.m_PTZLeaseTimePicker.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.m_PTZLeaseTimePicker.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.m_PTZLeaseTimePicker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_PTZLeaseTimePicker.Calendar.AllowMultipleSelection = false;
            this.m_PTZLeaseTimePicker.Calendar.BottomHeight = 0;
            this.m_PTZLeaseTimePicker.Calendar.Culture = new System.Globalization.CultureInfo("");
            this.m_PTZLeaseTimePicker.Calendar.DaysFont = new System.Drawing.Font("Verdana", 8F);
            this.m_PTZLeaseTimePicker.Calendar.DaysHeaderInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            this.m_PTZLeaseTimePicker.Calendar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.Dock")));
            this.m_PTZLeaseTimePicker.Calendar.Font = ((System.Drawing.Font)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.Font")));
            this.m_PTZLeaseTimePicker.Calendar.GridLines = Syncfusion.Windows.Forms.Grid.GridBorderStyle.None;
            this.m_PTZLeaseTimePicker.Calendar.HeaderHeight = 20;
            this.m_PTZLeaseTimePicker.Calendar.HeaderStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(146)))), ((int)(((byte)(181)))));
            this.m_PTZLeaseTimePicker.Calendar.Location = ((System.Drawing.Point)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.Location")));
            this.m_PTZLeaseTimePicker.Calendar.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.m_PTZLeaseTimePicker.Calendar.Name = "monthCalendar";
            this.m_PTZLeaseTimePicker.Calendar.NoneButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.NoneButton.ImeMode")));
            this.m_PTZLeaseTimePicker.Calendar.NoneButton.Location = ((System.Drawing.Point)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.NoneButton.Location")));
            this.m_PTZLeaseTimePicker.Calendar.NoneButton.Size = ((System.Drawing.Size)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.NoneButton.Size")));
            this.m_PTZLeaseTimePicker.Calendar.ScrollButtonSize = new System.Drawing.Size(24, 24);
            this.m_PTZLeaseTimePicker.Calendar.SelectedDates = new System.DateTime[] {
                new System.DateTime(2008, 3, 13, 12, 30, 0, 0)};
            this.m_PTZLeaseTimePicker.Calendar.Size = ((System.Drawing.Size)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.Size")));
            this.m_PTZLeaseTimePicker.Calendar.SizeToFit = true;
            this.m_PTZLeaseTimePicker.Calendar.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.m_PTZLeaseTimePicker.Calendar.TabIndex = ((int)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.TabIndex")));
            this.m_PTZLeaseTimePicker.Calendar.TodayButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.TodayButton.ImeMode")));
            this.m_PTZLeaseTimePicker.Calendar.TodayButton.Location = ((System.Drawing.Point)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.TodayButton.Location")));
            this.m_PTZLeaseTimePicker.Calendar.TodayButton.Size = ((System.Drawing.Size)(resources.GetObject("m_PTZLeaseTimePicker.Calendar.TodayButton.Size")));
            this.m_PTZLeaseTimePicker.Calendar.WeekFont = new System.Drawing.Font("Verdana", 8F);
            this.m_PTZLeaseTimePicker.Calendar.WeekInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.PathRectangle, System.Drawing.Color.PeachPuff, System.Drawing.Color.AntiqueWhite);
            this.m_PTZLeaseTimePicker.CustomFormat = "mm:ss";
            this.m_PTZLeaseTimePicker.DropDownImage = null;
            this.m_PTZLeaseTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_PTZLeaseTimePicker.IsKeyboardEntry = false;
            resources.ApplyResources(this.m_PTZLeaseTimePicker, "m_PTZLeaseTimePicker");
            this.m_PTZLeaseTimePicker.Name = "m_PTZLeaseTimePicker";
            this.m_PTZLeaseTimePicker.NoneButtonVisible = false;
            this.m_PTZLeaseTimePicker.ReadOnlyValueChange = false;
            this.m_PTZLeaseTimePicker.ShowCheckBox = false;
            this.m_PTZLeaseTimePicker.ShowDropButton = false;
            this.m_PTZLeaseTimePicker.ShowUpDown = true;
            this.m_PTZLeaseTimePicker.Style = Syncfusion.Windows.Forms.VisualStyle.Office2003;
            this.m_PTZLeaseTimePicker.Value = new System.DateTime(2008, 3, 13, 12, 30, 0, 0);
            // 
            // m_minutesSecondsLabel
            // 
            resources.ApplyResources(this.m_minutesSecondsLabel, "m_minutesSecondsLabel");
            this.m_minutesSecondsLabel.Name = "m_minutesSecondsLabel";
            // 
            // m_groupBoxGeneral
            // 
            this.m_groupBoxGeneral.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.m_groupBoxGeneral, "m_groupBoxGeneral");
            this.m_groupBoxGeneral.Name = "m_groupBoxGeneral";
            this.m_groupBoxGeneral.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_ptzPriorityGroupbox);
            this.panel1.Controls.Add(this.m_groupBoxGeneral);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // PTZSettingsEditorPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "PTZSettingsEditorPage";
            this.m_ptzPriorityGroupbox.ResumeLayout(false);
            this.m_ptzPriorityGroupbox.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_PTZLeaseTimePicker)).EndInit();
            this.m_groupBoxGeneral.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

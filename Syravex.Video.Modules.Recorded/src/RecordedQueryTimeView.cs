/*
 * Shows and edits the time span for a recorded-video query: a start date and time, a stop time set
 * by one of three modes, a time zone choice and a camera-group sync option. The constructor builds
 * the controls, applies localized text and layout, applies the skin and subscribes to skin
 * changes. ObjectBuilder then injects the presenter through the Presenter property, which links
 * the presenter back to the view. OnLoad hands control to the presenter, which reads and drives
 * the controls through the exposed properties and pushes times back through UpdateStartTime and
 * UpdateEndTimeText. Radio button changes switch the stop inputs between editable pickers,
 * read-only text boxes and continuous playback, and write each mode to the presenter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Recorded
{
    /// <summary>
    /// Smart part for picking a recorded-video time span. The presenter holds the span and mode
    /// state, and this control only shows it and forwards user choices.
    /// </summary>
    [SmartPart]
    public class RecordedQueryTimeView : UserControl, IRecordedQueryTimeView, IZoneExtendedSmartPart
    {
        /// <summary>
        /// Passed with each control to the localization manager, so layout values are looked up per
        /// module as well as per control.
        /// </summary>
        private const string ModuleName = "Syravex.Video.Modules.Recorded";

        /// <summary>
        /// Null until the Presenter setter runs, so the constructor cannot use it; Dispose checks
        /// for null, but the other members use it without a check.
        /// </summary>
        private RecordedQueryTimeViewPresenter _presenter;
        #region Windows Form Designer generated code

        private Label m_StartLabel;
        private Label m_EndLabel;
        private DateTimePicker m_StartDateTimePicker;
        /// <summary>
        /// Shares its location (58, 48) with m_StopDatePicker, and m_StopTimeTextBox shares (287,
        /// 48) with m_StopTimePicker; the stop-mode methods toggle Visible on these pairs to choose
        /// which one shows.
        /// </summary>
        private TextBox m_StopDateTextBox;
        private TextBox m_StopTimeTextBox;
        private XPButton m_ResetButton;
        private DateTimePicker m_StopDatePicker;
        private Panel m_pnlDuration;
        /// <summary>
        /// Accepts whole counts from 1 to 999 and starts at 1, as set in InitializeComponent; it
        /// sits inside m_pnlDuration next to the unit list.
        /// </summary>
        private NumericUpDown m_DurationControl;
        private ComboBox m_DurationType;
        private CustomDateTimePicker m_StartTimePicker;
        private CustomDateTimePicker m_StopTimePicker;
        private Label m_TimeZoneLabel;
        private RadioButton m_WorkstationRadioBtn;
        private RadioButton m_SiteRadioButton;
        private CheckBox m_SyncGroup;
        /// <summary>
        /// Holds the three stop-mode radio buttons and the duration panel. Because the buttons
        /// share this container, checking one clears the other two, apart from the two time zone
        /// buttons placed directly on the view.
        /// </summary>
        private Panel panel1;
        private RadioButton m_ContinuousPlayback;
        private RadioButton m_ManualStopTime;
        private RadioButton m_DurationStopTime;

        /// <summary>
        /// InitializeComponent must run first because every later step reads or writes the controls
        /// it creates; the accessible names set next give the two custom pickers and the two
        /// stop-mode buttons fixed names.
        /// </summary>
        public RecordedQueryTimeView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            (((Control)m_StartTimePicker)).AccessibleName = "m_StartTimePicker";
            (((Control)m_StopTimePicker)).AccessibleName = "m_StopTimePicker";
            (m_ManualStopTime).AccessibleName = "m_ManualStopTime";
            (m_DurationStopTime).AccessibleName = "m_DurationStopTime";
            if (!DesignMode)
            {
                // Positions and sizes come from the localization manager per module, so translated
                // text that is longer or shorter still fits.
                m_StopDatePicker.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_StopDatePicker, ModuleName);
                // The string passed to LocalizeString is what gets looked up, so changing the
                // English text here changes which translation is found.
                m_StartLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Start:");
                m_StartLabel.Size = ReviewLocalizationManager.Instance.GetDynamicSize(m_StartLabel, ModuleName);
                m_EndLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Stop:");

                m_StartDateTimePicker.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_StartDateTimePicker, ModuleName);
                m_StopDateTextBox.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_StopDateTextBox, ModuleName);
                m_StopTimeTextBox.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_StopTimeTextBox, ModuleName);
                m_pnlDuration.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_pnlDuration, ModuleName);
                panel1.Size = ReviewLocalizationManager.Instance.GetDynamicSize(panel1, ModuleName);

                // These three texts replace the designer's English defaults; the buttons are
                // AutoSize, so each resizes to fit its translated text.
                m_ManualStopTime.Text = ReviewLocalizationManager.Instance.LocalizeString("Set Stop Time Manually");
                m_DurationStopTime.Text = ReviewLocalizationManager.Instance.LocalizeString("Set Stop Time by Duration");
                m_ContinuousPlayback.Text = ReviewLocalizationManager.Instance.LocalizeString("Continuous Playback");

                ((Control)m_StartTimePicker).Location = ReviewLocalizationManager.Instance.GetDynamicLocation((Control)m_StartTimePicker, ModuleName);
                ((Control)m_StopTimePicker).Location = ReviewLocalizationManager.Instance.GetDynamicLocation((Control)m_StopTimePicker, ModuleName);
                (m_ResetButton).Text = ReviewLocalizationManager.Instance.LocalizeString("Reset");
                (m_ResetButton).Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_ResetButton, ModuleName);
                (m_ResetButton).Size = ReviewLocalizationManager.Instance.GetDynamicSize(m_ResetButton, ModuleName);

                // The colon is added outside the lookup, so the translation key stays "Time Zone".
                m_TimeZoneLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Time Zone") + ":";
                m_TimeZoneLabel.Size = ReviewLocalizationManager.Instance.GetDynamicSize(m_TimeZoneLabel, ModuleName);

                m_WorkstationRadioBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Workstation");
                m_WorkstationRadioBtn.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_WorkstationRadioBtn, ModuleName);

                m_SiteRadioButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Site");
                m_SiteRadioButton.Location = new Point(m_WorkstationRadioBtn.Right + 5, m_WorkstationRadioBtn.Location.Y);
                m_SiteRadioButton.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_SiteRadioButton, ModuleName);

                m_SyncGroup.Text = ReviewLocalizationManager.Instance.LocalizeString("Sync Camera Group");
                m_pnlDuration.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(m_pnlDuration, ModuleName);
            }

            // Applies the current skin once. Later skin changes come through Instance_SkinChanged.
            InitSkin();

            // F1 help is routed to the presenter, which decides what help to show.
            HelpRequested += new HelpEventHandler(RecordedQueryTimeView_HelpRequested);
            // Subscribed once per instance; the only removal is in RemoveSkinChangedSubsctiption,
            // called from OnHandleDestroyed.
            SkinManager.Instance.SkinChanged += new EventHandler(Instance_SkinChanged);
        }

        void Instance_SkinChanged(object sender, EventArgs e)
        {
            InitSkin();
        }

        /// <summary>
        /// SkinManager is a singleton, so its event would keep this control reachable and call
        /// InitSkin on a destroyed control. Unsubscribe before telling the presenter the view has
        /// closed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            RemoveSkinChangedSubsctiption();
            // Goes through the Presenter getter, so it relies on the presenter having been
            // injected; the skin handler is already removed, so no skin change reaches the control
            // while the presenter closes.
            Presenter.OnCloseView();
            // Called last so the presenter's close work runs while the handle still exists.
            base.OnHandleDestroyed(e);
        }

        private void RemoveSkinChangedSubsctiption()
        {
            SkinManager.Instance.SkinChanged -= Instance_SkinChanged;
        }

        /// <summary>
        /// Runs at construction and on every skin change. The Reset button takes its own colour
        /// section, separate from the rest of the view.
        /// </summary>
        private void InitSkin()
        {
            // ForeColor in Windows Forms is ambient, so setting it on the user control colours
            // every child that has not set its own; the Reset button then gets an explicit colour
            // that overrides it.
            ForeColor = SkinManager.Instance.GetColor("ExtendedWindowWorkSpace", "FontColor");
            ResetBtn.ForeColor = SkinManager.Instance.GetColor("StateButton", "FontColor");
            // Repaints so the new colours show at once rather than at the next natural paint.
            Invalidate();
        }

        void RecordedQueryTimeView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // The sender and event details are not passed on, and the event is not marked handled
            // here.
            _presenter.HelpRequested();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, which raises the Load event, so the presenter has filled
            // the controls before any Load subscriber sees them.
            _presenter.OnViewReady();

            base.OnLoad(e);
        }

        /// <summary>
        /// The date picker and the time picker both take the full DateTime. Each shows only its own
        /// part.
        /// </summary>
        public void UpdateStartTime(DateTime startTime)
        {
            // DateTimePicker.Value throws ArgumentOutOfRangeException when the time lies outside
            // the picker's MinDate to MaxDate range, and raises ValueChanged when the value
            // differs, so any handlers on these pickers run from this call.
            m_StartDateTimePicker.Value = startTime;
            m_StartTimePicker.Value = startTime;
        }

        /// <summary>
        /// Both the read-only text boxes and the editable pickers get the end time, so switching
        /// between manual and duration modes shows the same value.
        /// </summary>
        public void UpdateEndTimeText(DateTime endTime)
        {
            // The text boxes hold strings formatted by the shared DateTimeManager, so their format
            // follows that manager rather than the pickers' own formats.
            m_StopDateTextBox.Text = ReviewHelper.Instance.DateTimeManager.ToLongDateString(endTime);
            m_StopTimeTextBox.Text = ReviewHelper.Instance.DateTimeManager.ToLongTimeString(endTime);
            m_StopDatePicker.Value = endTime;
            m_StopTimePicker.Value = endTime;
        }

        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set. Acting only
        /// on the checked one applies each mode once per switch.
        /// </summary>
        private void m_DurationStopTime_CheckedChanged(object sender, EventArgs e)
        {
            // Example: with Manual checked, clicking Duration raises CheckedChanged on Manual (now
            // false, ignored) and on Duration (now true), so UpdateDurationState runs once.
            if (m_DurationStopTime.Checked)
            {
                UpdateDurationState();
            }
        }

        private void m_ManualStopTime_CheckedChanged(object sender, EventArgs e)
        {
            if (m_ManualStopTime.Checked)
            {
                UpdateManualState();
            }
        }

        private void m_ContinuousPlayback_CheckedChanged_1(object sender, EventArgs e)
        {
            if (m_ContinuousPlayback.Checked)
            {
                UpdateContinuousPlaybackState();
            }
        }

        public void SetSyncGroupVisibility(bool show)
        {
            // Hiding the box turns SyncGroup false without touching Checked, so showing it again
            // brings back the earlier choice.
            m_SyncGroup.Visible = show;
        }

        /// <summary>
        /// Control.Visible is also false when any parent is hidden, so this reads false while the
        /// whole view is hidden. Example: Visible false and Checked true gives false; Visible true
        /// and Checked true gives true.
        /// </summary>
        public bool SyncGroup
        {
            // A hidden checkbox counts as off, even if it was left checked.
            get { return m_SyncGroup.Visible && m_SyncGroup.Checked; }
        }
        /// <summary>
        /// This getter and the ones below return the live controls, so callers read and change the
        /// on-screen state directly; they keep no state of their own.
        /// </summary>
        public DateTimePicker StartDateTimePicker
        {
            get { return m_StartDateTimePicker; }
        }
        public DateTimePicker StartTimePicker
        {
            get { return m_StartTimePicker; }
        }
        public DateTimePicker EndDateTimePicker
        {
            get { return m_StopDatePicker; }
        }
        public DateTimePicker EndTimePicker
        {
            get { return m_StopTimePicker; }
        }

        public TextBox StopDateTextBox
        {
            get { return m_StopDateTextBox; }
        }

        public TextBox StopTimeTextBox
        {
            get { return m_StopTimeTextBox; }
        }

        public RadioButton WorkstationTimeZoneBtn
        {
            get { return m_WorkstationRadioBtn; }
        }

        public RadioButton SiteTimeZoneBtn
        {
            get { return m_SiteRadioButton; }
        }

        /// <summary>
        /// Start, end, continuous flag and time zone mode live in the presenter. These properties
        /// only pass values through.
        /// </summary>
        public DateTime StartTime
        {
            get { return _presenter.StartTime; }
            // Setting this writes only the presenter; the pickers change only when UpdateStartTime
            // is called.
            set { _presenter.StartTime = value; }
        }

        /// <summary>
        /// Read-only here; the presenter supplies it.
        /// </summary>
        public DateTime LocalTime
        {
            get { return _presenter.LocalTime; }
        }

        public DateTime EndTime
        {
            get { return _presenter.EndTime; }
            // As with StartTime, the stop pickers and text boxes change only through
            // UpdateEndTimeText, not through this setter.
            set { _presenter.EndTime = value; }
        }

        public bool ContinuousPlayback
        {
            get { return _presenter.ContinuousPlayback; }
            // Each stop-mode method writes this through the setter, so the presenter sees every
            // mode switch.
            set { _presenter.ContinuousPlayback = value; }
        }

        public ReviewTimeZoneMode TimeZoneMode
        {
            // There is no setter, so the mode cannot be changed through this property; the radio
            // buttons are reached through WorkstationTimeZoneBtn and SiteTimeZoneBtn.
            get { return _presenter.TimeZoneMode; }
        }

        public ComboBox DurationType
        {
            get { return m_DurationType; }
        }

        public NumericUpDown DurationPicker
        {
            get { return m_DurationControl; }
        }

        public XPButton ResetBtn
        {
            get { return m_ResetButton; }
        }

        public RadioButton ManualCheckBox
        {
            get
            {
                return m_ManualStopTime;
            }
        }

        public RadioButton DurationStopTime
        {
            get
            {
                return m_DurationStopTime;
            }
        }

        public RadioButton ContinuousPlaybackBtn
        {
            get
            {
                return m_ContinuousPlayback;
            }
        }

        /// <summary>
        /// Manual mode shows the editable stop date and time pickers and turns off the duration
        /// inputs. Manual is set on the presenter before ContinuousPlayback is cleared.
        /// </summary>
        private void UpdateManualState()
        {
            _presenter.Manual = true;
            ContinuousPlayback = false;
            // A disabled parent disables its children, so the count and the unit list inside the
            // panel stop taking input as well.
            m_pnlDuration.Enabled = false;
            (((Control)m_StopTimePicker)).Visible = true;
            m_StopDatePicker.Visible = true;
            m_StopDateTextBox.Visible = false;
            m_StopDateTextBox.Visible = false;
            (((Control)m_StopTimePicker)).Enabled = true;
            // The pickers are both shown and enabled, so the user can edit the stop date and time
            // directly.
            m_StopDatePicker.Enabled = true;
            m_StopDateTextBox.Enabled = true;
            m_StopTimeTextBox.Enabled = true;
        }
        /// <summary>
        /// Duration mode hides the stop pickers and shows the read-only text boxes. These show the
        /// stop time computed from the duration count (1 to 999) and its unit.
        /// </summary>
        private void UpdateDurationState()
        {
            _presenter.Manual = false;
            ContinuousPlayback = false;
            // Enabling the panel lets the count and unit inside it take input again, while the
            // stop pickers below are both hidden and disabled.
            m_pnlDuration.Enabled = true;
            (((Control)m_StopTimePicker)).Visible = false;
            m_StopDatePicker.Visible = false;
            m_StopDateTextBox.Visible = true;
            m_StopDateTextBox.Visible = true;
            (((Control)m_StopTimePicker)).Enabled = false;
            m_StopDatePicker.Enabled = false;
            m_StopDateTextBox.Enabled = false;
            m_StopTimeTextBox.Enabled = false;
        }
        /// <summary>
        /// Continuous mode has no stop time, so every stop input and the duration panel are
        /// disabled. The text boxes stay visible so the layout does not jump.
        /// </summary>
        private void UpdateContinuousPlaybackState()
        {
            // ContinuousPlayback is set before Manual is cleared, the reverse of the order in the
            // other two modes.
            ContinuousPlayback = true;
            _presenter.Manual = false;
            // Example: switching here from duration mode with a count of 5 leaves 5 on screen, but
            // the disabled panel stops it from being changed.
            m_pnlDuration.Enabled = false;
            (((Control)m_StopTimePicker)).Enabled = false;
            m_StopDatePicker.Enabled = false;
            m_StopDateTextBox.Enabled = false;
            m_StopTimeTextBox.Enabled = false;
            (((Control)m_StopTimePicker)).Visible = false;
            m_StopDatePicker.Visible = false;
            m_StopDateTextBox.Visible = true;
            m_StopTimeTextBox.Visible = true;
        }

        /// <summary>
        /// The workspace should not move keyboard focus into this view when it is activated.
        /// </summary>
        public bool FocusOnActivation
        {
            get
            {
                // A constant; nothing in this view changes it.
                return false;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal, because the presenter is a managed object owned by this
            // view.
            if (disposing && _presenter != null)
            {
                // The presenter is disposed with the view, so one presenter instance must not be
                // shared between views.
                _presenter.Dispose();
            }
            // Runs after the presenter is disposed; base disposal also disposes the child controls
            // created in InitializeComponent.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_StartLabel = new System.Windows.Forms.Label();
            m_EndLabel = new System.Windows.Forms.Label();
            m_StartDateTimePicker = new System.Windows.Forms.DateTimePicker();
            m_StopDateTextBox = new System.Windows.Forms.TextBox();
            m_StopTimeTextBox = new System.Windows.Forms.TextBox();
            m_StopDatePicker = new System.Windows.Forms.DateTimePicker();
            m_pnlDuration = new System.Windows.Forms.Panel();
            m_DurationType = new System.Windows.Forms.ComboBox();
            m_DurationControl = new System.Windows.Forms.NumericUpDown();
            m_TimeZoneLabel = new System.Windows.Forms.Label();
            m_WorkstationRadioBtn = new System.Windows.Forms.RadioButton();
            m_SiteRadioButton = new System.Windows.Forms.RadioButton();
            m_SyncGroup = new System.Windows.Forms.CheckBox();
            panel1 = new System.Windows.Forms.Panel();
            m_ContinuousPlayback = new System.Windows.Forms.RadioButton();
            m_ManualStopTime = new System.Windows.Forms.RadioButton();
            m_DurationStopTime = new System.Windows.Forms.RadioButton();
            m_ResetButton = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            m_StopTimePicker = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            m_StartTimePicker = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            m_pnlDuration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_DurationControl)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_StartLabel
            // 
            this.m_StartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_StartLabel.Location = new System.Drawing.Point(8, 16);
            this.m_StartLabel.Name = "m_StartLabel";
            this.m_StartLabel.Size = new System.Drawing.Size(40, 23);
            this.m_StartLabel.TabIndex = 0;
            this.m_StartLabel.Text = "Start:";
            this.m_StartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_EndLabel
            // 
            this.m_EndLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_EndLabel.Location = new System.Drawing.Point(8, 48);
            this.m_EndLabel.Name = "m_EndLabel";
            this.m_EndLabel.Size = new System.Drawing.Size(40, 23);
            this.m_EndLabel.TabIndex = 0;
            this.m_EndLabel.Text = "Stop:";
            this.m_EndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_StartDateTimePicker
            // 
            this.m_StartDateTimePicker.AccessibleName = "m_StartDateTimePicker";
            this.m_StartDateTimePicker.BackColor = System.Drawing.SystemColors.Window;
            this.m_StartDateTimePicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_StartDateTimePicker.Location = new System.Drawing.Point(58, 16);
            this.m_StartDateTimePicker.Name = "m_StartDateTimePicker";
            this.m_StartDateTimePicker.Size = new System.Drawing.Size(207, 20);
            this.m_StartDateTimePicker.TabIndex = 1;
            this.m_StartDateTimePicker.Value = new System.DateTime(2004, 4, 7, 13, 46, 50, 569);
            // 
            // m_StopDateTextBox
            // 
            this.m_StopDateTextBox.AccessibleName = "m_StopDateTextBox";
            this.m_StopDateTextBox.BackColor = System.Drawing.Color.White;
            this.m_StopDateTextBox.Location = new System.Drawing.Point(58, 48);
            this.m_StopDateTextBox.Name = "m_StopDateTextBox";
            this.m_StopDateTextBox.ReadOnly = true;
            this.m_StopDateTextBox.Size = new System.Drawing.Size(207, 20);
            this.m_StopDateTextBox.TabIndex = 3;
            this.m_StopDateTextBox.TabStop = false;
            // 
            // m_StopTimeTextBox
            // 
            this.m_StopTimeTextBox.BackColor = System.Drawing.Color.White;
            this.m_StopTimeTextBox.Location = new System.Drawing.Point(287, 48);
            this.m_StopTimeTextBox.Name = "m_StopTimeTextBox";
            this.m_StopTimeTextBox.ReadOnly = true;
            this.m_StopTimeTextBox.Size = new System.Drawing.Size(95, 20);
            this.m_StopTimeTextBox.TabIndex = 5;
            this.m_StopTimeTextBox.TabStop = false;
            // 
            // m_StopDatePicker
            // 
            this.m_StopDatePicker.AccessibleName = "m_StopDatePicker";
            this.m_StopDatePicker.BackColor = System.Drawing.SystemColors.Window;
            this.m_StopDatePicker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_StopDatePicker.Location = new System.Drawing.Point(58, 48);
            this.m_StopDatePicker.Name = "m_StopDatePicker";
            this.m_StopDatePicker.Size = new System.Drawing.Size(207, 20);
            this.m_StopDatePicker.TabIndex = 3;
            this.m_StopDatePicker.Value = new System.DateTime(2004, 2, 7, 13, 46, 50, 569);
            // 
            // m_pnlDuration
            // 
            this.m_pnlDuration.Controls.Add(this.m_DurationType);
            this.m_pnlDuration.Controls.Add(this.m_DurationControl);
            this.m_pnlDuration.Location = new System.Drawing.Point(183, 36);
            this.m_pnlDuration.Name = "m_pnlDuration";
            this.m_pnlDuration.Size = new System.Drawing.Size(190, 28);
            this.m_pnlDuration.TabIndex = 3;
            // 
            // m_DurationType
            // 
            this.m_DurationType.AccessibleName = "m_DurationType";
            this.m_DurationType.FormattingEnabled = true;
            this.m_DurationType.Location = new System.Drawing.Point(59, 4);
            this.m_DurationType.Name = "m_DurationType";
            this.m_DurationType.Size = new System.Drawing.Size(123, 21);
            this.m_DurationType.TabIndex = 1;
            // 
            // m_DurationControl
            // 
            this.m_DurationControl.AccessibleName = "m_DurationControl";
            this.m_DurationControl.Location = new System.Drawing.Point(5, 4);
            this.m_DurationControl.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.m_DurationControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_DurationControl.Name = "m_DurationControl";
            this.m_DurationControl.Size = new System.Drawing.Size(48, 20);
            this.m_DurationControl.TabIndex = 0;
            this.m_DurationControl.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // m_TimeZoneLabel
            // 
            this.m_TimeZoneLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_TimeZoneLabel.Location = new System.Drawing.Point(8, 147);
            this.m_TimeZoneLabel.Name = "m_TimeZoneLabel";
            this.m_TimeZoneLabel.Size = new System.Drawing.Size(63, 23);
            this.m_TimeZoneLabel.TabIndex = 0;
            this.m_TimeZoneLabel.Text = "Time Zone:";
            this.m_TimeZoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_WorkstationRadioBtn
            // 
            this.m_WorkstationRadioBtn.AccessibleName = "m_WorkstationRadioBtn";
            this.m_WorkstationRadioBtn.AutoSize = true;
            this.m_WorkstationRadioBtn.Location = new System.Drawing.Point(77, 150);
            this.m_WorkstationRadioBtn.Name = "m_WorkstationRadioBtn";
            this.m_WorkstationRadioBtn.Size = new System.Drawing.Size(82, 17);
            this.m_WorkstationRadioBtn.TabIndex = 7;
            this.m_WorkstationRadioBtn.TabStop = true;
            this.m_WorkstationRadioBtn.Text = "Workstation";
            this.m_WorkstationRadioBtn.UseVisualStyleBackColor = true;
            // 
            // m_SiteRadioButton
            // 
            this.m_SiteRadioButton.AccessibleName = "m_SiteRadioButton";
            this.m_SiteRadioButton.AutoSize = true;
            this.m_SiteRadioButton.Location = new System.Drawing.Point(196, 150);
            this.m_SiteRadioButton.Name = "m_SiteRadioButton";
            this.m_SiteRadioButton.Size = new System.Drawing.Size(43, 17);
            this.m_SiteRadioButton.TabIndex = 8;
            this.m_SiteRadioButton.TabStop = true;
            this.m_SiteRadioButton.Text = "Site";
            this.m_SiteRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SyncGroup
            // 
            this.m_SyncGroup.AccessibleName = "m_SyncGroup";
            this.m_SyncGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SyncGroup.Location = new System.Drawing.Point(11, 169);
            this.m_SyncGroup.Name = "m_SyncGroup";
            this.m_SyncGroup.Size = new System.Drawing.Size(179, 27);
            this.m_SyncGroup.TabIndex = 9;
            this.m_SyncGroup.Text = "Sync Camera Group";
            this.m_SyncGroup.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_ContinuousPlayback);
            this.panel1.Controls.Add(this.m_ManualStopTime);
            this.panel1.Controls.Add(this.m_DurationStopTime);
            this.panel1.Controls.Add(this.m_pnlDuration);
            this.panel1.Location = new System.Drawing.Point(9, 79);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(472, 68);
            this.panel1.TabIndex = 6;
            // 
            // m_ContinuousPlayback
            // 
            this.m_ContinuousPlayback.AutoSize = true;
            this.m_ContinuousPlayback.Location = new System.Drawing.Point(3, 1);
            this.m_ContinuousPlayback.Name = "m_ContinuousPlayback";
            this.m_ContinuousPlayback.Size = new System.Drawing.Size(125, 17);
            this.m_ContinuousPlayback.TabIndex = 0;
            this.m_ContinuousPlayback.TabStop = true;
            this.m_ContinuousPlayback.Text = "Continuous Playback";
            this.m_ContinuousPlayback.UseVisualStyleBackColor = true;
            this.m_ContinuousPlayback.CheckedChanged += new System.EventHandler(this.m_ContinuousPlayback_CheckedChanged_1);
            // 
            // m_ManualStopTime
            // 
            this.m_ManualStopTime.AutoSize = true;
            this.m_ManualStopTime.Location = new System.Drawing.Point(3, 22);
            this.m_ManualStopTime.Name = "m_ManualStopTime";
            this.m_ManualStopTime.Size = new System.Drawing.Size(137, 17);
            this.m_ManualStopTime.TabIndex = 1;
            this.m_ManualStopTime.TabStop = true;
            this.m_ManualStopTime.Text = "Set Stop Time Manually";
            this.m_ManualStopTime.UseVisualStyleBackColor = true;
            this.m_ManualStopTime.CheckedChanged += new System.EventHandler(this.m_ManualStopTime_CheckedChanged);
            // 
            // m_DurationStopTime
            // 
            this.m_DurationStopTime.AutoSize = true;
            this.m_DurationStopTime.Location = new System.Drawing.Point(3, 44);
            this.m_DurationStopTime.Name = "m_DurationStopTime";
            this.m_DurationStopTime.Size = new System.Drawing.Size(150, 17);
            this.m_DurationStopTime.TabIndex = 2;
            this.m_DurationStopTime.TabStop = true;
            this.m_DurationStopTime.Text = "Set Stop Time By Duration";
            this.m_DurationStopTime.UseVisualStyleBackColor = true;
            this.m_DurationStopTime.CheckedChanged += new System.EventHandler(this.m_DurationStopTime_CheckedChanged);
            // 
            // m_ResetButton
            // 
            this.m_ResetButton.AccessibleName = "m_ResetButton";
            this.m_ResetButton.AdjustImageLocation = new System.Drawing.Point(-5, 0);
            this.m_ResetButton.AutoFitText = false;
            this.m_ResetButton.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.m_ResetButton.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.m_ResetButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ResetButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ResetButton.Location = new System.Drawing.Point(406, 16);
            this.m_ResetButton.Name = "m_ResetButton";
            this.m_ResetButton.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_ResetButton.Size = new System.Drawing.Size(75, 24);
            this.m_ResetButton.TabIndex = 5;
            this.m_ResetButton.Text = "Reset";
            this.m_ResetButton.ToolTip = "";
            this.m_ResetButton.UseVisualStyleBackColor = true;
            // 
            // m_StopTimePicker
            // 
            this.m_StopTimePicker.AccessibleName = "m_StopTimePicker";
            this.m_StopTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_StopTimePicker.Location = new System.Drawing.Point(287, 48);
            this.m_StopTimePicker.Name = "m_StopTimePicker";
            this.m_StopTimePicker.ShowUpDown = true;
            this.m_StopTimePicker.Size = new System.Drawing.Size(95, 20);
            this.m_StopTimePicker.TabIndex = 4;
            // 
            // m_StartTimePicker
            // 
            this.m_StartTimePicker.AccessibleName = "m_StartTimePicker";
            this.m_StartTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_StartTimePicker.Location = new System.Drawing.Point(287, 16);
            this.m_StartTimePicker.Name = "m_StartTimePicker";
            this.m_StartTimePicker.ShowUpDown = true;
            this.m_StartTimePicker.Size = new System.Drawing.Size(95, 20);
            this.m_StartTimePicker.TabIndex = 2;
            // 
            // RecordedQueryTimeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_SyncGroup);
            this.Controls.Add(this.m_SiteRadioButton);
            this.Controls.Add(this.m_WorkstationRadioBtn);
            this.Controls.Add(this.m_StopDateTextBox);
            this.Controls.Add(this.m_ResetButton);
            this.Controls.Add(this.m_TimeZoneLabel);
            this.Controls.Add(this.m_StopTimePicker);
            this.Controls.Add(this.m_StopTimeTextBox);
            this.Controls.Add(this.m_StopDatePicker);
            this.Controls.Add(this.m_StartTimePicker);
            this.Controls.Add(this.m_StartDateTimePicker);
            this.Controls.Add(this.m_EndLabel);
            this.Controls.Add(this.m_StartLabel);
            this.Name = "RecordedQueryTimeView";
            this.Size = new System.Drawing.Size(613, 192);
            this.m_pnlDuration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_DurationControl)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        #region Public Properties
        /// <summary>
        /// ObjectBuilder creates a new presenter for each view and assigns it here, after the
        /// constructor has run. _presenter is therefore null inside the constructor and is first
        /// used from OnLoad and event handlers.
        /// </summary>
        [CreateNew]
        public RecordedQueryTimeViewPresenter Presenter
        {
            set
            {
                // The field is stored first and then dereferenced, so assigning null would throw a
                // NullReferenceException when setting View.
                _presenter = value;
                // The back-reference must be set before OnLoad, because OnViewReady may call back
                // into the view.
                _presenter.View = this;
            }
            get
            {
                // Returns null before injection; OnLoad, the help handler and OnHandleDestroyed
                // all depend on it having been set.
                return _presenter;
            }
        }
        #endregion
    }
}

/*
 * Lets the user pick a time window, search for alarms in it through the presenter, check the
 * alarms found and attach them to the current investigation. The window works in one of two modes
 * set by chkBoxStopTime. In duration mode the stop is the start plus 1 to 59 minutes or hours; it
 * is kept in stopTime and shown in read-only text boxes. In manual mode end pickers are shown and
 * stopTime follows them. Search, Add and Finish each check the investigation privilege for the
 * current site before calling the presenter, and ShowChklist resizes the host window around the
 * result list.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.WorkSpaces;

#endregion

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart]
    public class AlarmAttachmentView : UserControl, IAlarmAttachmentView
    {
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxAlarmAttachment;
        private Label lblStop;
        private Label lblStart;
        private DateTimePicker tpStartDate;
        private TextBox txtEndDate;
        private TextBox txtEndTime;
        private Label durationLabel;
        private CheckBox chkBoxStopTime;
        private NumericUpDown numericUpDown;
        private ComboBox durationBaseComboBox;
        private Infrastructure.UI.Controls.XPButton btnAlarmSearch;
        private DateTimePicker tpEndDate;
        private CheckedListBox checkedListBoxAlarms;
        private Infrastructure.UI.Controls.XPButton btnAlarmFinish;
        private Infrastructure.UI.Controls.XPButton btnCancel;
        private Infrastructure.UI.Controls.CustomDateTimePicker tpEndTime;
        private Infrastructure.UI.Controls.CustomDateTimePicker tpStartTime;
        private Label lblLoadingAlarms;
        private Infrastructure.UI.Controls.XPButton btnAlarmAdd;
        private CheckBox chkSelectAllAlarms;
        #endregion


        #region variables

        /// <summary>
        /// End of the search window. In duration mode it is recomputed from the start picker and
        /// the duration controls; in manual mode the end-picker handlers write it. Search reads it
        /// only in duration mode.
        /// </summary>
        private DateTime stopTime;
        /// <summary>
        /// Set through the Presenter property, so it must be injected before OnLoad runs or
        /// OnViewReady will fail.
        /// </summary>
        private AlarmAttachmentViewPresenter _presenter;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public AlarmAttachmentView()
        {
            InitializeComponent();
            checkedListBoxAlarms.AccessibleName = "checkedListBoxAlarms";
            btnAlarmSearch.AccessibleName = "btnAlarmSearch";
            btnAlarmFinish.AccessibleName = "btnAlarmFinish";
            // Index 0 is minutes and index 1 is hours; every duration calculation in this class
            // depends on that order.
            durationBaseComboBox.Items.AddRange(new object[] { ReviewLocalizationManager.Instance.LocalizeString("Minutes"), ReviewLocalizationManager.Instance.LocalizeString("Hours") });
            lblLoadingAlarms.Text = ReviewLocalizationManager.Instance.LocalizeString(lblLoadingAlarms.Text);
            btnAlarmAdd.Text = ReviewLocalizationManager.Instance.LocalizeString(btnAlarmAdd.Text);
            // Fixes the designed size (692x395) as the smallest the control may be laid out at.
            this.MinimumSize = this.Size;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Once the view is ready it tells the presenter that the view is ready.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {

            // The presenter is told first, then the base load runs, so any setup the presenter
            // does comes before the handlers below are attached.
            _presenter.OnViewReady();
            base.OnLoad(e);


            lblStart.Text = ReviewLocalizationManager.Instance.LocalizeString("Start:");
            lblStop.Text = ReviewLocalizationManager.Instance.LocalizeString("Stop:");
            durationLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Duration:");
            chkBoxStopTime.Text = ReviewLocalizationManager.Instance.LocalizeString("Set Stop Time Manually");
            btnCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            btnAlarmSearch.Text = ReviewLocalizationManager.Instance.LocalizeString("Search");
            btnAlarmFinish.Text = ReviewLocalizationManager.Instance.LocalizeString("Finish");
            groupBoxAlarmAttachment.Text = ReviewLocalizationManager.Instance.LocalizeString(groupBoxAlarmAttachment.Text);
            lblLoadingAlarms.Text = ReviewLocalizationManager.Instance.LocalizeString(lblLoadingAlarms.Text);
            chkSelectAllAlarms.Text = ReviewLocalizationManager.Instance.LocalizeString("Select All Alarms");
            // Select All, Cancel and Add stay disabled until a search has filled the list.
            SelectAllAlarms.Enabled = btnCancel.Enabled = btnAlarmAdd.Enabled = false;
            // These list handlers are attached here rather than in InitializeComponent, so changes
            // made to the list before load do not toggle the Add button.
            this.checkedListBoxAlarms.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxAlarms_SelectedIndexChanged);
            this.checkedListBoxAlarms.ItemCheck += new ItemCheckEventHandler(checkedListBoxAlarms_ItemCheck);
            // For adjust Finish button on the Notification bar
            this.btnAlarmFinish.LocationChanged += new EventHandler(btnAlarmFinish_LocationChanged);
            // For adjust Finish button on the Notification bar
            this.btnAlarmFinish.Location = new Point(btnAlarmSearch.Location.X, btnAlarmFinish.Location.Y);
        }

        /// <summary>
        /// Keeps Finish in the same column as Search. ShowChklist and layout changes may move it,
        /// and this handler snaps X back while leaving Y as set.
        /// </summary>
        private void btnAlarmFinish_LocationChanged(object sender, EventArgs e)
        {
            Point pt = btnAlarmFinish.Location;
            if (pt.X != btnAlarmSearch.Location.X)
            {
                // For adjust Finish button on the Notification bar
                this.btnAlarmFinish.Location = new Point(btnAlarmSearch.Location.X, btnAlarmFinish.Location.Y);
            }
        }

        private void checkedListBoxAlarms_MouseClick(object sender, MouseEventArgs e)
        {
            // only enable the add button if we have checked a box
            btnAlarmAdd.Enabled = (checkedListBoxAlarms.CheckedItems.Count > 0);
        }

        void checkedListBoxAlarms_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Add is enabled only while at least one alarm is checked. The same test also runs
            // from SelectedIndexChanged and the select-all handler.
            btnAlarmAdd.Enabled = (checkedListBoxAlarms.CheckedItems.Count > 0);
        }


        void checkedListBoxAlarms_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAlarmAdd.Enabled = (checkedListBoxAlarms.CheckedItems.Count > 0);
        }

        /// <summary>
        /// Set the view durations and datetime using local time
        /// </summary>
        /// <param name="localServerTime"></param>
        public void InitControlTimes(DateTime localServerTime)
        {
            tpEndTime.Format = tpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            tpStartTime.CustomFormat = tpEndTime.CustomFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;
            // Forces minutes so the initial offset below, which is always computed in minutes,
            // matches the displayed unit.
            durationBaseComboBox.SelectedIndex = 0;
            tpStartDate.Value = localServerTime;
            // stopTime is captured before the start is moved back, so the stop stays at the server
            // time.
            stopTime = tpStartDate.Value;

            // set start time to duration amount before the server time
            tpStartDate.Value = tpStartDate.Value.AddMinutes(-Convert.ToDouble(numericUpDown.Value));

            // set stop time
            txtEndDate.Text = stopTime.ToLongDateString();
            txtEndTime.Text = stopTime.ToLongTimeString();
        }

        /// <summary>
        /// Stop time checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBoxStopTime_CheckedChanged(object sender, EventArgs e)
        {
            if (chkBoxStopTime.Checked)
            {
                //stop time by user
                numericUpDown.Enabled = false;
                durationLabel.Enabled = false;
                durationBaseComboBox.Enabled = false;
                txtEndDate.Visible = false;
                txtEndTime.Visible = false;
                tpEndDate.Visible = true;
                tpEndTime.Visible = true;

                tpEndDate.Value = stopTime;
                tpEndTime.Value = stopTime;
            }
            else
            {
                //stop time by duration
                numericUpDown.Enabled = true;
                durationLabel.Enabled = true;
                durationBaseComboBox.Enabled = true;
                tpEndDate.Visible = false;
                tpEndTime.Visible = false;
                txtEndDate.Visible = true;
                txtEndTime.Visible = true;

                if (durationBaseComboBox.SelectedIndex == 0)
                {
                    stopTime = tpStartTime.Value.AddMinutes(Convert.ToDouble(numericUpDown.Value));
                }
                else
                {
                    stopTime = tpStartTime.Value.AddHours(Convert.ToDouble(numericUpDown.Value));
                }

                txtEndDate.Text = stopTime.ToLongDateString();
                txtEndTime.Text = stopTime.ToLongTimeString();
            }
        }

        /// <summary>
        /// Copies the date picker into the time picker, so both start pickers hold the same full
        /// DateTime. In manual mode a start at or past the end pushes the end to start plus one
        /// minute. Otherwise stopTime is recomputed from the duration.
        /// </summary>
        private void tpStartDate_ValueChange(object sender, EventArgs e)
        {
            tpStartTime.Value = tpStartDate.Value;
            if (chkBoxStopTime.Checked)
            {
                // Example: with start 10:00 and end 09:58, the end is set to 10:01.
                if (tpStartTime.Value >= tpEndTime.Value)
                {
                    tpEndTime.Value = tpStartTime.Value.AddMinutes(1);
                    return;
                }
            }
            else
            {
                if (durationBaseComboBox.SelectedIndex == 0)
                {
                    stopTime = tpStartTime.Value.AddMinutes(Convert.ToDouble(numericUpDown.Value));
                }
                else
                {
                    stopTime = tpStartTime.Value.AddHours(Convert.ToDouble(numericUpDown.Value));
                }

                txtEndDate.Text = stopTime.ToLongDateString();
                txtEndTime.Text = stopTime.ToLongTimeString();

            }

        }

        /// <summary>
        /// Mirrors tpStartDate_ValueChange from the time picker's side. It compares against
        /// stopTime, which in manual mode tracks the end pickers.
        /// </summary>
        private void tpStartTime_ValueChanged(object sener, EventArgs e)
        {
            tpStartDate.Value = tpStartTime.Value;

            if (chkBoxStopTime.Checked)
            {
                if (tpStartTime.Value >= stopTime)
                {
                    tpEndTime.Value = tpStartTime.Value.AddMinutes(1);
                    return;
                }
            }
            else
            {
                if (durationBaseComboBox.SelectedIndex == 0)
                {
                    stopTime = tpStartTime.Value.AddMinutes(Convert.ToDouble(numericUpDown.Value));
                }
                else
                {
                    stopTime = tpStartTime.Value.AddHours(Convert.ToDouble(numericUpDown.Value));
                }

                txtEndDate.Text = stopTime.ToLongDateString();
                txtEndTime.Text = stopTime.ToLongTimeString();
            }
        }

        /// <summary>
        /// The box allows 1 to 59 (default 5), so the window is 1 to 59 minutes or hours depending
        /// on the combo box.
        /// </summary>
        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            adjustTimes();
        }

        private void numericUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string str = this.numericUpDown.Value.ToString(CultureInfo.InvariantCulture); // value as string formatted in invariant culture
        }

        private void durationBaseComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            adjustTimes();
        }

        /// <summary>
        /// Computes the stop as start plus the duration. With 5 and hours selected and a start of
        /// 13:00, the stop is 18:00. With no combo selection (index -1), stopTime is left as it was
        /// but the text boxes are still refreshed.
        /// </summary>
        private void adjustTimes()
        {
            switch (durationBaseComboBox.SelectedIndex)
            {
                case 0: // minutes
                    stopTime = tpStartTime.Value.AddMinutes(Convert.ToDouble(numericUpDown.Value));
                    break;

                case 1: // hours
                    stopTime = tpStartTime.Value.AddHours(Convert.ToDouble(numericUpDown.Value));
                    break;
            }

            // set stop time
            txtEndDate.Text = stopTime.ToLongDateString();
            txtEndTime.Text = stopTime.ToLongTimeString();
        }

        /// <summary>
        /// Keeps both end pickers and stopTime equal. If the new stop is at or before the start,
        /// the start is pulled back to one minute before the end, so the window never becomes empty
        /// or reversed.
        /// </summary>
        private void tpEndDate_ValueChange(object sender, EventArgs e)
        {
            tpEndTime.Value = tpEndDate.Value;
            stopTime = tpEndDate.Value;
            if (stopTime <= tpStartTime.Value)
            {
                tpStartTime.Value = tpEndTime.Value.AddMinutes(-1);
            }
        }

        private void tpEndTime_ValueChanged(object sener, EventArgs e)
        {
            tpEndDate.Value = tpEndTime.Value;
            stopTime = tpEndTime.Value;
            if (stopTime <= tpStartTime.Value)
            {
                tpStartTime.Value = tpEndTime.Value.AddMinutes(-1);
            }
        }
        #endregion


        #region Buttons

        /// <summary>
        /// Alarm search button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAlarmSearch_Click(object sender, EventArgs e)
        {
            // The work item must be a ControlledWorkItem of the investigation controller; the
            // privilege is checked against the current investigation's site.
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID,null))
            {
                // Without the privilege the click does nothing and gives the user no message.
                return;
            }

            DateTime startTime = tpStartTime.Value;
            // In manual mode the stop comes from the end picker; otherwise it comes from the
            // duration-derived stopTime.
            DateTime stop = chkBoxStopTime.Checked ? tpEndTime.Value : stopTime;
            _presenter.SearchAlarms(startTime, stop);
        }

        private void btnAlarmFinish_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID,null))
            {
                return;
            }

            // Cancel is hidden before the presenter finishes, so a search cannot be cancelled
            // while the checked alarms are being attached.
            btnCancel.Visible = false;
            _presenter.FinishAlarms();
            // Setting DialogResult on the hosting form is what closes the window when that form
            // was shown with ShowDialog.
            this.ParentForm.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Does the same work as Finish but keeps the window open, then collapses the result list
        /// so another search can be made.
        /// </summary>
        private void btnAlarmAdd_Click(object sender, EventArgs e)
        {
            InvestigationModuleController controller = (_presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
            if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID,null))
            {
                return;
            }
            
            btnCancel.Visible = false;
            _presenter.FinishAlarms();
            
            ShowChklist(false);
        }

        /// <summary>
        /// Shows or hides the result list and its buttons together. Add is always disabled here and
        /// only comes back when an item is checked. The host window, found by workspace and smart
        /// part names, is resized to 920x490 with the list shown or 920x350 without it, and Finish
        /// is moved to sit below the visible content.
        /// </summary>
        public void ShowChklist(bool show)
        {
            lblLoadingAlarms.Visible = show;
            checkedListBoxAlarms.Visible = show;
            btnAlarmAdd.Visible = show;
            btnAlarmAdd.Enabled = false;
            btnCancel.Visible = show;
            ExtendedWindowWorkSpaceAutoDispose exW = _presenter.WorkItem.RootWorkItem.Workspaces["ExtendedModalWindowAutoDispose"] as ExtendedWindowWorkSpaceAutoDispose;
            AddAttachmentView addAttachment = _presenter.WorkItem.SmartParts["AddAttachmentView"] as AddAttachmentView;
            if (show)
            {
                exW.SetFormSize(addAttachment, new Size(920, 490));
                // For adjust Finish button on the Notification bar
                this.btnAlarmFinish.Location = new System.Drawing.Point(577, 355);
            }
            else
            {
                exW.SetFormSize(addAttachment, new Size(920, 350));
                // For adjust Finish button on the Notification bar
                this.btnAlarmFinish.Location = new System.Drawing.Point(577, 190);
            }
            // Pumps pending window messages so the resize and visibility changes are painted
            // before the caller continues, for example before a long search starts.
            Application.DoEvents();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _presenter.SearchAlarmsCancel();
        }
        #endregion


        #region IAlarmAttachmentView Members

        public void ShowLoadingAlarmsLabel(bool show)
        {
            lblLoadingAlarms.Visible = show;
        }


        /// <summary>
        /// Handed to the presenter so it can fill the list with search results and read which
        /// alarms are checked.
        /// </summary>
        public CheckedListBox AlarmsList
        {
            get { return checkedListBoxAlarms; }
        }

        public CheckBox SelectAllAlarms
        {
            get { return chkSelectAllAlarms; }
        }
        public Infrastructure.UI.Controls.XPButton CancelButton
        {
            get
            {
                return btnCancel;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// ObjectBuilder builds a new presenter for each view. The setter links the presenter back
        /// to this view, so the two always refer to each other.
        /// </summary>
        [CreateNew]
        public AlarmAttachmentViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        /// <summary>
        /// Checks or unchecks every listed alarm to match the box, then sets Add directly from the
        /// box. With an empty list, checking the box still enables Add.
        /// </summary>
        private void chkSelectAllAlarms_CheckedChanged(object sender, EventArgs e)
        {
            for (int item = 0; item < checkedListBoxAlarms.Items.Count; item++)
            {
                checkedListBoxAlarms.SetItemChecked(item, chkSelectAllAlarms.Checked);
            }
            btnAlarmAdd.Enabled = chkSelectAllAlarms.Checked;
        }

        /// <summary>
        /// Shutdown the form and dispose the presenter object
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The presenter is owned by this view and is disposed with it, together with the
            // designer's component container.
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The start and end pickers, the duration controls and the buttons get
        /// their change and click handlers here, while the list handlers are added in OnLoad.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxAlarmAttachment = new System.Windows.Forms.GroupBox();
            btnAlarmAdd = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            lblLoadingAlarms = new System.Windows.Forms.Label();
            btnCancel = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            btnAlarmFinish = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            checkedListBoxAlarms = new System.Windows.Forms.CheckedListBox();
            tpEndDate = new System.Windows.Forms.DateTimePicker();
            durationLabel = new System.Windows.Forms.Label();
            lblStop = new System.Windows.Forms.Label();
            lblStart = new System.Windows.Forms.Label();
            tpStartDate = new System.Windows.Forms.DateTimePicker();
            txtEndDate = new System.Windows.Forms.TextBox();
            txtEndTime = new System.Windows.Forms.TextBox();
            chkBoxStopTime = new System.Windows.Forms.CheckBox();
            numericUpDown = new System.Windows.Forms.NumericUpDown();
            durationBaseComboBox = new System.Windows.Forms.ComboBox();
            btnAlarmSearch = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            tpEndTime = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            tpStartTime = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            chkSelectAllAlarms = new System.Windows.Forms.CheckBox();
            this.groupBoxAlarmAttachment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxAlarmAttachment
            // 
            this.groupBoxAlarmAttachment.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxAlarmAttachment.Controls.Add(this.chkSelectAllAlarms);
            this.groupBoxAlarmAttachment.Controls.Add(this.btnAlarmAdd);
            this.groupBoxAlarmAttachment.Controls.Add(this.lblLoadingAlarms);
            this.groupBoxAlarmAttachment.Controls.Add(this.btnCancel);
            this.groupBoxAlarmAttachment.Controls.Add(this.btnAlarmFinish);
            this.groupBoxAlarmAttachment.Controls.Add(this.checkedListBoxAlarms);
            this.groupBoxAlarmAttachment.Controls.Add(this.tpEndDate);
            this.groupBoxAlarmAttachment.Controls.Add(this.durationLabel);
            this.groupBoxAlarmAttachment.Controls.Add(this.lblStop);
            this.groupBoxAlarmAttachment.Controls.Add(this.lblStart);
            this.groupBoxAlarmAttachment.Controls.Add(this.tpStartDate);
            this.groupBoxAlarmAttachment.Controls.Add(this.txtEndDate);
            this.groupBoxAlarmAttachment.Controls.Add(this.txtEndTime);
            this.groupBoxAlarmAttachment.Controls.Add(this.chkBoxStopTime);
            this.groupBoxAlarmAttachment.Controls.Add(this.numericUpDown);
            this.groupBoxAlarmAttachment.Controls.Add(this.durationBaseComboBox);
            this.groupBoxAlarmAttachment.Controls.Add(this.btnAlarmSearch);
            this.groupBoxAlarmAttachment.Controls.Add(this.tpEndTime);
            this.groupBoxAlarmAttachment.Controls.Add(this.tpStartTime);
            this.groupBoxAlarmAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAlarmAttachment.Location = new System.Drawing.Point(0, 0);
            this.groupBoxAlarmAttachment.Name = "groupBoxAlarmAttachment";
            this.groupBoxAlarmAttachment.Size = new System.Drawing.Size(692, 395);
            this.groupBoxAlarmAttachment.TabIndex = 1;
            this.groupBoxAlarmAttachment.TabStop = false;
            this.groupBoxAlarmAttachment.Text = "Alarm Attachments";
            // 
            // btnAlarmAdd
            // 
            this.btnAlarmAdd.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAlarmAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlarmAdd.AutoFitText = false;
            this.btnAlarmAdd.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAlarmAdd.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnAlarmAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAlarmAdd.Location = new System.Drawing.Point(577, 314);
            this.btnAlarmAdd.Name = "btnAlarmAdd";
            this.btnAlarmAdd.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAlarmAdd.Size = new System.Drawing.Size(96, 23);
            this.btnAlarmAdd.TabIndex = 106;
            this.btnAlarmAdd.Text = "Add";
            this.btnAlarmAdd.ToolTip = "";
            this.btnAlarmAdd.Click += new System.EventHandler(this.btnAlarmAdd_Click);
            // 
            // lblLoadingAlarms
            // 
            this.lblLoadingAlarms.AutoSize = true;
            this.lblLoadingAlarms.BackColor = Color.White;
            this.lblLoadingAlarms.Location = new System.Drawing.Point(30, 157);
            this.lblLoadingAlarms.Name = "lblLoadingAlarms";
            this.lblLoadingAlarms.Size = new System.Drawing.Size(200, 17);
            this.lblLoadingAlarms.TabIndex = 105;
            this.lblLoadingAlarms.Text = "Loading Alarms.  please wait...";
            this.lblLoadingAlarms.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoFitText = false;
            this.btnCancel.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnCancel.Location = new System.Drawing.Point(577, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnCancel.Size = new System.Drawing.Size(96, 23);
            this.btnCancel.TabIndex = 79;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.ToolTip = "";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAlarmFinish
            // 
            this.btnAlarmFinish.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAlarmFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAlarmFinish.AutoFitText = false;
            this.btnAlarmFinish.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAlarmFinish.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnAlarmFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAlarmFinish.Location = new System.Drawing.Point(577, 355);
            this.btnAlarmFinish.Name = "btnAlarmFinish";
            this.btnAlarmFinish.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAlarmFinish.Size = new System.Drawing.Size(96, 23);
            this.btnAlarmFinish.TabIndex = 78;
            this.btnAlarmFinish.Text = "Finish";
            this.btnAlarmFinish.ToolTip = "";
            this.btnAlarmFinish.Click += new System.EventHandler(this.btnAlarmFinish_Click);
            // 
            // checkedListBoxAlarms
            // 
            this.checkedListBoxAlarms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkedListBoxAlarms.CheckOnClick = true;
            this.checkedListBoxAlarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBoxAlarms.FormattingEnabled = true;
            this.checkedListBoxAlarms.Location = new System.Drawing.Point(18, 150);
            this.checkedListBoxAlarms.Name = "checkedListBoxAlarms";
            this.checkedListBoxAlarms.Size = new System.Drawing.Size(501, 199);
            this.checkedListBoxAlarms.TabIndex = 77;
            this.checkedListBoxAlarms.Visible = false;
            // 
            // tpEndDate
            // 
            this.tpEndDate.BackColor = System.Drawing.SystemColors.Window;
            this.tpEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tpEndDate.Location = new System.Drawing.Point(88, 70);
            this.tpEndDate.Name = "tpEndDate";
            this.tpEndDate.Size = new System.Drawing.Size(210, 21);
            this.tpEndDate.TabIndex = 75;
            this.tpEndDate.Value = new System.DateTime(2008, 7, 8, 14, 56, 51, 92);
            this.tpEndDate.Visible = false;
            this.tpEndDate.ValueChanged += new System.EventHandler(this.tpEndDate_ValueChange);
            // 
            // durationLabel
            // 
            this.durationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.durationLabel.Location = new System.Drawing.Point(449, 70);
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.Size = new System.Drawing.Size(75, 23);
            this.durationLabel.TabIndex = 45;
            this.durationLabel.Text = "Duration:";
            // 
            // lblStop
            // 
            this.lblStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStop.Location = new System.Drawing.Point(18, 70);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new System.Drawing.Size(59, 23);
            this.lblStop.TabIndex = 2;
            this.lblStop.Text = "Stop:";
            // 
            // lblStart
            // 
            this.lblStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStart.Location = new System.Drawing.Point(18, 31);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(64, 23);
            this.lblStart.TabIndex = 1;
            this.lblStart.Text = "Start:";
            // 
            // tpStartDate
            // 
            this.tpStartDate.BackColor = System.Drawing.SystemColors.Window;
            this.tpStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tpStartDate.Location = new System.Drawing.Point(88, 27);
            this.tpStartDate.Name = "tpStartDate";
            this.tpStartDate.Size = new System.Drawing.Size(210, 21);
            this.tpStartDate.TabIndex = 39;
            this.tpStartDate.Value = new System.DateTime(2008, 7, 8, 14, 56, 51, 92);
            this.tpStartDate.ValueChanged += new System.EventHandler(this.tpStartDate_ValueChange);
            // 
            // txtEndDate
            // 
            this.txtEndDate.BackColor = Color.White;
            this.txtEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtEndDate.Location = new System.Drawing.Point(88, 69);
            this.txtEndDate.Multiline = true;
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.ReadOnly = true;
            this.txtEndDate.Size = new System.Drawing.Size(210, 23);
            this.txtEndDate.TabIndex = 41;
            this.txtEndDate.TabStop = false;
            // 
            // txtEndTime
            // 
            this.txtEndTime.BackColor = Color.White;
            this.txtEndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEndTime.Location = new System.Drawing.Point(312, 71);
            this.txtEndTime.Multiline = true;
            this.txtEndTime.Name = "txtEndTime";
            this.txtEndTime.ReadOnly = true;
            this.txtEndTime.Size = new System.Drawing.Size(120, 23);
            this.txtEndTime.TabIndex = 44;
            this.txtEndTime.TabStop = false;
            // 
            // chkBoxStopTime
            // 
            this.chkBoxStopTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxStopTime.Location = new System.Drawing.Point(449, 96);
            this.chkBoxStopTime.Name = "chkBoxStopTime";
            this.chkBoxStopTime.Size = new System.Drawing.Size(200, 48);
            this.chkBoxStopTime.TabIndex = 74;
            this.chkBoxStopTime.Text = "Set Stop Time Manually";
            this.chkBoxStopTime.CheckedChanged += new System.EventHandler(this.chkBoxStopTime_CheckedChanged);
            // 
            // numericUpDown
            // 
            this.numericUpDown.BackColor = Color.White;
            this.numericUpDown.Location = new System.Drawing.Point(525, 67);
            this.numericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new System.Drawing.Size(41, 23);
            this.numericUpDown.TabIndex = 45;
            this.numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            this.numericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            // 
            // durationBaseComboBox
            // 
            this.durationBaseComboBox.BackColor = SystemColors.Window;
            this.durationBaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.durationBaseComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.durationBaseComboBox.Location = new System.Drawing.Point(577, 67);
            this.durationBaseComboBox.Name = "durationBaseComboBox";
            this.durationBaseComboBox.Size = new System.Drawing.Size(96, 21);
            this.durationBaseComboBox.TabIndex = 46;
            this.durationBaseComboBox.SelectedIndexChanged += new System.EventHandler(this.durationBaseComboBox_SelectedIndexChanged);
            // 
            // btnAlarmSearch
            // 
            this.btnAlarmSearch.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnAlarmSearch.AutoFitText = false;
            this.btnAlarmSearch.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnAlarmSearch.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnAlarmSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnAlarmSearch.Location = new System.Drawing.Point(577, 150);
            this.btnAlarmSearch.Name = "btnAlarmSearch";
            this.btnAlarmSearch.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnAlarmSearch.Size = new System.Drawing.Size(96, 23);
            this.btnAlarmSearch.TabIndex = 3;
            this.btnAlarmSearch.Text = "Search";
            this.btnAlarmSearch.ToolTip = "";
            this.btnAlarmSearch.Click += new System.EventHandler(this.btnAlarmSearch_Click);
            // 
            // tpEndTime
            // 
            this.tpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.tpEndTime.Location = new System.Drawing.Point(312, 70);
            this.tpEndTime.Name = "tpEndTime";
            this.tpEndTime.ShowUpDown = true;
            this.tpEndTime.Size = new System.Drawing.Size(120, 23);
            this.tpEndTime.TabIndex = 104;
            this.tpEndTime.ValueChanged += new System.EventHandler(this.tpEndTime_ValueChanged);
            // 
            // tpStartTime
            // 
            this.tpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.tpStartTime.Location = new System.Drawing.Point(312, 27);
            this.tpStartTime.Name = "tpStartTime";
            this.tpStartTime.ShowUpDown = true;
            this.tpStartTime.Size = new System.Drawing.Size(120, 23);
            this.tpStartTime.TabIndex = 103;
            this.tpStartTime.ValueChanged += new System.EventHandler(this.tpStartTime_ValueChanged);
            // 
            // chkSelectAllAlarms
            // 
            this.chkSelectAllAlarms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSelectAllAlarms.Location = new System.Drawing.Point(18, 96);
            this.chkSelectAllAlarms.Name = "chkSelectAllAlarms";
            this.chkSelectAllAlarms.Size = new System.Drawing.Size(260, 48);
            this.chkSelectAllAlarms.TabIndex = 107;
            this.chkSelectAllAlarms.Text = "Select All Alarms";
            this.chkSelectAllAlarms.CheckedChanged += new System.EventHandler(this.chkSelectAllAlarms_CheckedChanged);
            // 
            // AlarmAttachmentView
            // 
            this.Controls.Add(this.groupBoxAlarmAttachment);
            this.Name = "AlarmAttachmentView";
            this.Size = new System.Drawing.Size(692, 395);
            this.groupBoxAlarmAttachment.ResumeLayout(false);
            this.groupBoxAlarmAttachment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

    }
}

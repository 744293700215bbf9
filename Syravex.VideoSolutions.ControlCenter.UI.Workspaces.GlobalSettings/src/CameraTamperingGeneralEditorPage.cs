/*
 * Edits the stored camera tampering defaults for new devices (whether tampering starts enabled and
 * which coverage schedule it uses) and launches server-wide enable, disable and reset jobs on all
 * cameras. The settings dataset is fetched once into m_CTSettingsDS: InitializeSettings and
 * FillCoveragesCombo copy its first row into the checkbox and combo, and SaveData writes the
 * controls back into that row before sending the dataset to the service. While a global job runs,
 * a one-second WinForms timer polls the service for progress; when the job ends, the tick
 * re-enables the controls and lists any services that failed. The constructor must run
 * InitializeComponent before Initialize, because Initialize reads and writes the designer's
 * controls. Coverage-modified notifications refill the combo, and because they can arrive off the
 * UI thread they are marshalled onto it first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Business.Services.Common;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class CameraTamperingGeneralEditorPage : ControlCenterEditorPage
    {
        /// <summary>
        /// Timer interval in milliseconds. A System.Windows.Forms.Timer raises Tick on the UI
        /// thread, so the tick handler can touch controls directly.
        /// </summary>
        private const int CT_POLL_INTERVAL = 1000; // 1 sec
        /// <summary>
        /// Stays null until InitializeSettings fetches it and is never refetched afterwards; only
        /// the first CameraTamperingSettings row is read or written.
        /// </summary>
        private CameraTamperingSettingsDS m_CTSettingsDS;

        /// <summary>
        /// Runs only while a global job is in progress. Initialize starts it when a job is already
        /// running, and each of the three action buttons starts it once the service accepts a job;
        /// the tick stops it when the service stops applying.
        /// </summary>
        private Timer m_CTGlobalSettingsPollTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Holds the designer's text for the job label, captured in the constructor and restored by
        /// the tick when a job ends.
        /// </summary>
        private string NoJobMessage;

        private System.ComponentModel.IContainer components;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel controlCenterLabel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox checkEnableCTOnNewDevices;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterComboBox cbDefaultCoverage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupControls;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton buttonEnableCTOnAllDevices;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton buttonDisableCTOnAllDevices;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton buttonResetCTStateOnAllDevices;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox checkOverrideCoverage;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel labelJobTypeAndStatus;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton btnCancelCTJobs;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBarCTJobs;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox tbExtraInformations;

        /// <summary>
        /// Constructor
        /// </summary>
        public CameraTamperingGeneralEditorPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Initialize();

            FinalizeInitialization(true);

            // Initialize does not change the label, so this captures the resource text rather than
            // a job description.
            NoJobMessage = labelJobTypeAndStatus.Text;
        }

        /// <summary>
        /// Polls for CT global settings changes.
        /// </summary>
        private void m_CTGlobalSettingsPollTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // Despite its name, this flag only drives the Cancel button below: it stays true
                // while the job runs and becomes false once the job has ended.
                bool enableControlButtons = true;
                // A false result means the job has finished, or that no job is running, so polling
                // ends here.
                if (!ServicesManager.GetInstance().GlobalSettingsService.ApplyingCameraTamperingGlobalSettings())
                {
                    // Stopping first prevents further ticks; UpdateButtonsState(true) re-enables
                    // the action buttons and disables Cancel.
                    m_CTGlobalSettingsPollTimer.Stop();
                    UpdateButtonsState(true);
                    enableControlButtons = false;

                    bool showSettingsFailedServicesTextBox = false;
                    // Ids of services on which applying failed; a null or empty list means nothing
                    // failed and the text box is hidden.
                    StringList settingsFailedServicesTable = ServicesManager.GetInstance().GlobalSettingsService.GetCameraTamperingErrorServicesId();
                    if (settingsFailedServicesTable != null && settingsFailedServicesTable.Count > 0)
                    {
                        // the information box is in according with the Job Status and Type label
                        // although we change the Job Status and Type label later...
                        tbExtraInformations.Text = labelJobTypeAndStatus.Text + Environment.NewLine +
                                                   (string)AssemblyStrings.UserInterface.FailedToApplyCTSettingsOnServices + Environment.NewLine;

                        // Each id is resolved to a display name: the logical tree is tried first,
                        // then the physical tree, and an id found in neither is listed as the raw
                        // id string.
                        foreach (string nodeId in settingsFailedServicesTable)
                        {
                            // try to get the node from the logical device tree
                            // if we can't, try to get it from the physical device tree
                            // if still can't, just use the node guid
                            DataNode logicalTree = ((Subject)DeviceManager.GetInstance()).GetTree(DeviceManager.LOGICAL);
                            // A lookup may return null or an empty array; only the first match's
                            // NodeName is used.
                            DataNode[] failedNodes = logicalTree.DataNodeIndex.GetDataNodesByGuid(nodeId);
                            string failedService = nodeId;
                            if (failedNodes != null && failedNodes.GetLength(0) > 0)
                            {
                                failedService = failedNodes[0].NodeName;
                            }
                            else
                            {
                                DataNode physicalTree = ((Subject)DeviceManager.GetInstance()).GetTree(DeviceManager.PHYSICAL);
                                failedNodes = physicalTree.DataNodeIndex.GetDataNodesByGuid(nodeId);
                                if (failedNodes != null && failedNodes.GetLength(0) > 0)
                                {
                                    failedService = failedNodes[0].NodeName;
                                }                                
                            }
                            tbExtraInformations.Text += failedService + Environment.NewLine;
                        } // foreach

                        showSettingsFailedServicesTextBox = true;
                    }

                    // When there are no failures the box is hidden, but its earlier text is left
                    // in place; the action buttons clear it before starting a new job.
                    tbExtraInformations.Visible = showSettingsFailedServicesTextBox;

                    
                    // Done after the failure text has been built, so that text could still copy
                    // the job description from the label.
                    labelJobTypeAndStatus.Text = NoJobMessage;
                }

                int progress = 0;
                int maximum = 0;

                // Progress and maximum are read on every tick, including the one that detects the
                // end, so the bar shows the final counts; for example, 3 and 10 leave the bar at 3
                // of 10.
                ServicesManager.GetInstance().GlobalSettingsService.GetCameraTamperingGlobalSettingsJobStatus(ref progress, ref maximum);
                // Maximum is assigned only when it differs and always before Value, so the new
                // value is set against the current range.
                if (progressBarCTJobs.Maximum != maximum)
                    progressBarCTJobs.Maximum = maximum;

                progressBarCTJobs.Value = progress;

                // Update repaints the button at once instead of waiting for the next paint cycle.
                btnCancelCTJobs.Enabled = enableControlButtons;
                btnCancelCTJobs.Update();
            }
            catch (Exception ex)
            {
                // An exception is published and the timer is left running, unless it had already
                // been stopped above, so the next tick tries the calls again.
                UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
        }

        /// <summary>
        /// register to the controls changed events
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // A single handler is shared by all three editable controls, so any change to them
            // goes through Page_Changed.
            EventHandler h = new EventHandler(Page_Changed);
            checkEnableCTOnNewDevices.CheckStateChanged += h;
            checkOverrideCoverage.CheckStateChanged += h;
            cbDefaultCoverage.SelectedIndexChanged += h;

        }

        /// <summary>
        /// Confridures all controls
        /// </summary>
        public void Initialize()
        {
            // Loads the data and fills the controls before the polling check, so the page shows
            // the stored values even if that check throws.
            InitializeSettings();

            // initialte and start the Camera tampering Global Settings button Server poll timer
            m_CTGlobalSettingsPollTimer.Interval = CT_POLL_INTERVAL;
            // The handler is attached only here; the later Start and Stop calls reuse this
            // subscription rather than adding another.
            m_CTGlobalSettingsPollTimer.Tick += new System.EventHandler(this.m_CTGlobalSettingsPollTimer_Tick);

            bool bApplyingSettings = false;
            try
            {
                // If a job is already running when the page is built, polling resumes immediately.
                if (ServicesManager.GetInstance().GlobalSettingsService.ApplyingCameraTamperingGlobalSettings())
                {
                    m_CTGlobalSettingsPollTimer.Start();
                    bApplyingSettings = true;
                }
            }
            catch (Exception exception)
            {
                UIExceptionManager.PublishNow(this, exception, exception.Message);
            }

            // Cancel is enabled only when a running job was detected; if the check threw, it stays
            // disabled.
            btnCancelCTJobs.Enabled = bApplyingSettings; 
            // This subscription is removed again in Dispose.
            BusinessServicesSubscriber.Instance.CoverageModifiedEvent += new BusinessServicesSubscriber.CoverageModifiedEventHandler(BusinessServicesSubscriber_CoverageModifiedEvent);
        }

        internal void InitializeSettings()
        {
            // Fetched only on the first call. Later calls, such as the one from CancelData, reuse
            // the same dataset, so the controls return to the last loaded or saved values.
            if (null == m_CTSettingsDS)
            {
                m_CTSettingsDS = ServicesManager.GetInstance().GlobalSettingsService.GetCameraTamperingSettings();
            }

            // With no rows, the checkbox keeps its current state, which is checked by default in
            // the designer.
            if (m_CTSettingsDS.CameraTamperingSettings.Rows.Count > 0)
            {
                CameraTamperingSettingsDS.CameraTamperingSettingsRow row = 
                    m_CTSettingsDS.CameraTamperingSettings[0];
                checkEnableCTOnNewDevices.Checked = row.DefaultStateForNewDevices;
            }

            // coverages combo initialization
            FillCoveragesCombo();
        }

        private void BusinessServicesSubscriber_CoverageModifiedEvent(int coverageId)
        {
            // The site's event arrives on another thread; the combo is refilled on the UI thread.
            if (InvokeRequired)
            {
                // BeginInvoke queues the same method on the UI thread with the same id and returns
                // without waiting. The id itself is not used, because the whole list is refilled.
                BeginInvoke(new BusinessServicesSubscriber.CoverageModifiedEventHandler(BusinessServicesSubscriber_CoverageModifiedEvent), coverageId);
                return;
            }
            // Set page temporarily to not sensitive to changed events, so events coming from
            // the update will not lead to EditorPage updating
            UpdateToken updatingPage = SetPageUpdating();

            FillCoveragesCombo();

            SetPageUpdating(updatingPage);
        }

        public void FillCoveragesCombo()
        {
            // The list is rebuilt from scratch, so deleted or renamed schedules disappear; the
            // selection is then worked out again.
            cbDefaultCoverage.Items.Clear();
            // -1 stands for no stored default; it also remains when there are no rows or reading
            // the row throws.
            int selectId = -1;
            try
            {
                if (m_CTSettingsDS.CameraTamperingSettings.Rows.Count > 0)
                {
                    CameraTamperingSettingsDS.CameraTamperingSettingsRow row = m_CTSettingsDS.CameraTamperingSettings[0];
                    selectId = row.DefaultScheduleIdForNewDevices;
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
            // Defaults to the first item when no schedule id matches. For example, with schedules
            // 5, 7 and 9 and a stored default of 7, the selection is index 1; with a default of 4,
            // it is index 0.
            int selected = 0;
            ScheduleListDS ds = GlobalSettingsManager.GetInstance().ScheduleManager.ScheduleList;
            foreach (ScheduleListDS.scheddescsRow schedule in ds.scheddescs)
            {
                // Add returns the index of the new item, which is what SelectedIndex expects.
                int cnt = cbDefaultCoverage.Items.Add(schedule.scheddesc);
                if (schedule.schedid == selectId)
                {
                    selected = cnt;
                }
            }
            cbDefaultCoverage.SelectedIndex = selected;
        }

        /// <summary>
        /// Maps the selected description back to an id by text comparison. The first schedule whose
        /// description matches wins, so two schedules with the same description both resolve to the
        /// first one's id; -1 is returned when nothing matches.
        /// </summary>
        public int GetSelectdCoverageId()
        {
            int selectId = -1;
            ScheduleListDS ds = GlobalSettingsManager.GetInstance().ScheduleManager.ScheduleList;
            foreach (ScheduleListDS.scheddescsRow schedule in ds.scheddescs)
            {
                if (cbDefaultCoverage.SelectedItem.ToString() == schedule.scheddesc)
                {
                    selectId = schedule.schedid;
                    break;
                }

            }
            return selectId;
        }

        private void buttonEnableCTOnAllDevices_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only the enable action saves pending edits first, so the job runs against the
                // defaults shown on the page.
                bool wasDirty = IsPageDirty();
                if (wasDirty)
                {         
                    // save page before performing global action
                    CancelEventArgs args = new CancelEventArgs();
                    GetEditor().AskToSave(sender, args);
                    // If the user cancels the save prompt, the whole action is abandoned without a
                    // confirmation dialog.
                    if (args.Cancel)
                    {
                        return;
                    }

                    // Marks the page clean once the save prompt was accepted.
                    SetPageDirty(false);
                }

                // Only a Yes answer continues; any other result leaves the page unchanged.
                if (SkippableMessageBox.Show(this, (string)AssemblyStrings.UserInterface.BeforeApplyingCTGlobalSettings,
                    (string)AssemblyStrings.UserInterface.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Clears the failure list left by the previous job.
                    tbExtraInformations.Text = string.Empty;

                    // The override checkbox value is passed with the request. Only when the
                    // service accepts the job does the page switch to running mode and start
                    // polling; a false result changes nothing.
                    if (ServicesManager.GetInstance().GlobalSettingsService.EnableTamperingOnAllCameras(checkOverrideCoverage.BoolValue))
                    {
                        // Disables the action buttons and the new-device checkbox and enables
                        // Cancel until the tick sees the job end.
                        UpdateButtonsState(false);

                        labelJobTypeAndStatus.Text = (string)AssemblyStrings.UserInterface.EnablingCTOnAllCameras;

                        m_CTGlobalSettingsPollTimer.Start();
                    }
                }
            }
            catch (Exception exception)
            {
                UIExceptionManager.PublishNow(this, exception, exception.Message);
            }
        }

        /// <summary>
        /// Same flow as enabling, but without the save step and with no coverage override argument.
        /// </summary>
        private void buttonDisableCTOnAllDevices_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (SkippableMessageBox.Show(this, (string)AssemblyStrings.UserInterface.BeforeApplyingCTGlobalSettings,
                    (string)AssemblyStrings.UserInterface.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    tbExtraInformations.Text = string.Empty;

                    if (ServicesManager.GetInstance().GlobalSettingsService.DisableTamperingOnAllCameras())
                    {
                        UpdateButtonsState(false);

                        labelJobTypeAndStatus.Text = (string)AssemblyStrings.UserInterface.DisablingCTOnAllCameras;

                        m_CTGlobalSettingsPollTimer.Start();
                    }
                }
            }
            catch (Exception exception)
            {
                UIExceptionManager.PublishNow(this, exception, exception.Message);
            }
        }

        /// <summary>
        /// Same flow as disabling, with a reset request.
        /// </summary>
        private void buttonResetCTStateOnAllDevices_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (SkippableMessageBox.Show(this, (string)AssemblyStrings.UserInterface.BeforeApplyingCTGlobalSettings,
                    (string)AssemblyStrings.UserInterface.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    tbExtraInformations.Text = string.Empty;

                    if (ServicesManager.GetInstance().GlobalSettingsService.ResetTamperingStateOnAllCameras())
                    {
                        UpdateButtonsState(false);

                        labelJobTypeAndStatus.Text = (string)AssemblyStrings.UserInterface.ResettingCTStateOnAllCameras;

                        m_CTGlobalSettingsPollTimer.Start();
                    }
                }
            }
            catch (Exception exception)
            {
                UIExceptionManager.PublishNow(this, exception, exception.Message);
            }
        }

        /// <summary>
        /// Cancel is always set to the opposite of the other controls. The coverage combo and the
        /// override checkbox are not touched, so they stay editable while a job runs.
        /// </summary>
        private void UpdateButtonsState(bool enableControlButtons)
        {
            buttonEnableCTOnAllDevices.Enabled = enableControlButtons;
            buttonDisableCTOnAllDevices.Enabled = enableControlButtons;
            buttonResetCTStateOnAllDevices.Enabled = enableControlButtons;
            checkEnableCTOnNewDevices.Enabled = enableControlButtons;
            btnCancelCTJobs.Enabled = !enableControlButtons;
        }

        /// <summary>
        /// InitializeSettings runs first so that the controls hold the dataset values before the
        /// base class refreshes the page.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
            InitializeSettings();

            // this method will refresh all GUI widgets
            base.CancelData(sender, e);
        }

        public override void UpdateData(object data)
        {
           base.UpdateData(data);
        }

        /// <summary>
        /// Nothing is sent when the dataset has no row. The stored schedule id comes from the
        /// combo's text lookup, so an unmatched description stores -1.
        /// </summary>
        public override void SaveData(object sender, CancelEventArgs e)
        {
            CameraTamperingSettingsDS.CameraTamperingSettingsDataTable table = m_CTSettingsDS.CameraTamperingSettings;
            if (table.Rows.Count > 0)
            {
                CameraTamperingSettingsDS.CameraTamperingSettingsRow row = 
                    (CameraTamperingSettingsDS.CameraTamperingSettingsRow)table.Rows[0];
                row.DefaultScheduleIdForNewDevices = GetSelectdCoverageId();
                row.DefaultStateForNewDevices = checkEnableCTOnNewDevices.Checked;
                ServicesManager.GetInstance().GlobalSettingsService.SetCameraTamperingSettings(m_CTSettingsDS);
            }
        }
        /// <summary>
        /// Only sends the cancel request; the timer keeps polling, and the tick resets the controls
        /// once the service reports that it is no longer applying.
        /// </summary>
        private void btnCancelCTJobs_Click(object sender, System.EventArgs e)
        {
            ServicesManager.GetInstance().GlobalSettingsService.CancelCameraTamperingGlobalSettings();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Removing a newly built delegate works because delegate equality compares the target
            // and the method, so this drops the handler added in Initialize.
            if( disposing )
            {
                // A closed page no longer follows the site's events.
                BusinessServicesSubscriber.Instance.CoverageModifiedEvent -= new BusinessServicesSubscriber.CoverageModifiedEventHandler(BusinessServicesSubscriber_CoverageModifiedEvent);
                if(components != null)
                {
                    components.Dispose();
                }
            }
            // The base class runs last, after this page's own resources have been released.
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraTamperingGeneralEditorPage));
            this.controlCenterLabel1 = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbDefaultCoverage = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterComboBox();
            this.checkEnableCTOnNewDevices = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
            this.groupControls = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tbExtraInformations = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterTextBox();
            this.progressBarCTJobs = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.labelJobTypeAndStatus = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterLabel();
            this.checkOverrideCoverage = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterCheckBox();
            this.buttonDisableCTOnAllDevices = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.buttonResetCTStateOnAllDevices = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.buttonEnableCTOnAllDevices = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.btnCancelCTJobs = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterButton();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultCoverage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEnableCTOnNewDevices)).BeginInit();
            this.groupControls.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbExtraInformations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarCTJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOverrideCoverage)).BeginInit();
            this.SuspendLayout();
            // 
            // controlCenterLabel1
            // 
            resources.ApplyResources(this.controlCenterLabel1, "controlCenterLabel1");
            this.controlCenterLabel1.Name = "controlCenterLabel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Controls.Add(this.checkEnableCTOnNewDevices);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.cbDefaultCoverage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.controlCenterLabel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // cbDefaultCoverage
            // 
            this.cbDefaultCoverage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefaultCoverage.HelpID = null;
            this.cbDefaultCoverage.IgnoreThemeBackground = true;
            resources.ApplyResources(this.cbDefaultCoverage, "cbDefaultCoverage");
            this.cbDefaultCoverage.Name = "cbDefaultCoverage";
            this.cbDefaultCoverage.PropertyBag = null;
            this.cbDefaultCoverage.PropertyName = "";
            this.cbDefaultCoverage.SuppressDropDownEvent = false;
            // 
            // checkEnableCTOnNewDevices
            // 
            this.checkEnableCTOnNewDevices.AutoHeight = true;
            this.checkEnableCTOnNewDevices.BoolValue = true;
            this.checkEnableCTOnNewDevices.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.checkEnableCTOnNewDevices.Checked = true;
            this.checkEnableCTOnNewDevices.CheckedInt = 1;
            this.checkEnableCTOnNewDevices.CheckedString = "Checked";
            this.checkEnableCTOnNewDevices.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkEnableCTOnNewDevices.DrawFocusRectangle = true;
            this.checkEnableCTOnNewDevices.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.checkEnableCTOnNewDevices.GradientStart = System.Drawing.SystemColors.Control;
            this.checkEnableCTOnNewDevices.HelpID = null;
            this.checkEnableCTOnNewDevices.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.checkEnableCTOnNewDevices.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.checkEnableCTOnNewDevices.IndeterminateInt = -1;
            this.checkEnableCTOnNewDevices.IndeterminateString = "Indeterminate";
            resources.ApplyResources(this.checkEnableCTOnNewDevices, "checkEnableCTOnNewDevices");
            this.checkEnableCTOnNewDevices.Name = "checkEnableCTOnNewDevices";
            this.checkEnableCTOnNewDevices.PropertyBag = null;
            this.checkEnableCTOnNewDevices.PropertyName = "";
            this.checkEnableCTOnNewDevices.ShadowColor = System.Drawing.Color.Black;
            this.checkEnableCTOnNewDevices.ShadowOffset = new System.Drawing.Point(2, 2);
            this.checkEnableCTOnNewDevices.StretchImage = false;
            this.checkEnableCTOnNewDevices.ThemesEnabled = true;
            this.checkEnableCTOnNewDevices.UncheckedInt = 0;
            this.checkEnableCTOnNewDevices.UncheckedString = "Unchecked";
            this.checkEnableCTOnNewDevices.WrapText = true;
            // 
            // groupControls
            // 
            this.groupControls.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupControls, "groupControls");
            this.groupControls.Name = "groupControls";
            this.groupControls.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tbExtraInformations, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.progressBarCTJobs, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelJobTypeAndStatus, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.checkOverrideCoverage, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.buttonDisableCTOnAllDevices, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.buttonResetCTStateOnAllDevices, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.buttonEnableCTOnAllDevices, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnCancelCTJobs, 2, 5);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tbExtraInformations
            // 
            this.tbExtraInformations.AcceptsReturn = true;
            this.tbExtraInformations.AcceptsTab = true;
            this.tbExtraInformations.AllowEmptyValue = false;
            this.tableLayoutPanel2.SetColumnSpan(this.tbExtraInformations, 3);
            this.tbExtraInformations.Culture = null;
            this.tbExtraInformations.DateOnly = false;
            this.tbExtraInformations.DecimalOnly = false;
            this.tbExtraInformations.DigitOnly = false;
            resources.ApplyResources(this.tbExtraInformations, "tbExtraInformations");
            this.tbExtraInformations.HelpID = null;
            this.tbExtraInformations.IPAddrOnly = false;
            this.tbExtraInformations.IpOrDns = false;
            this.tbExtraInformations.Name = "tbExtraInformations";
            this.tbExtraInformations.OverflowIndicatorToolTipText = null;
            this.tbExtraInformations.PropertyBag = null;
            this.tbExtraInformations.PropertyName = "";
            this.tbExtraInformations.RegularExpression = "";
            this.tbExtraInformations.ShowTipOnFailedValidation = true;
            this.tbExtraInformations.UseLocaleDefault = false;
            // 
            // progressBarCTJobs
            // 
            this.progressBarCTJobs.BackGradientEndColor = System.Drawing.Color.White;
            this.progressBarCTJobs.BackGradientStartColor = System.Drawing.Color.LightGray;
            this.progressBarCTJobs.BackMultipleColors = new System.Drawing.Color[0];
            this.progressBarCTJobs.BackSegments = false;
            this.progressBarCTJobs.BackTubeEndColor = System.Drawing.Color.White;
            this.progressBarCTJobs.BackTubeStartColor = System.Drawing.Color.LightGray;
            this.progressBarCTJobs.BorderColor = System.Drawing.Color.Black;
            this.tableLayoutPanel2.SetColumnSpan(this.progressBarCTJobs, 2);
            this.progressBarCTJobs.CustomWaitingRender = false;
            resources.ApplyResources(this.progressBarCTJobs, "progressBarCTJobs");
            this.progressBarCTJobs.FontColor = System.Drawing.Color.White;
            this.progressBarCTJobs.ForegroundImage = null;
            this.progressBarCTJobs.GradientEndColor = System.Drawing.Color.FromArgb(((System.Byte)(38)), ((System.Byte)(116)), ((System.Byte)(201)));
            this.progressBarCTJobs.GradientStartColor = System.Drawing.Color.White;
            this.progressBarCTJobs.Maximum = 0;
            this.progressBarCTJobs.MultipleColors = new System.Drawing.Color[0];
            this.progressBarCTJobs.Name = "progressBarCTJobs";
            this.progressBarCTJobs.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.Gradient;
            this.progressBarCTJobs.SegmentWidth = 10;
            this.progressBarCTJobs.Step = 1;
            this.progressBarCTJobs.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Value;
            this.progressBarCTJobs.ThemesEnabled = false;
            this.progressBarCTJobs.TubeEndColor = System.Drawing.Color.Black;
            this.progressBarCTJobs.TubeStartColor = System.Drawing.Color.Red;
            this.progressBarCTJobs.Value = 0;
            this.progressBarCTJobs.WaitingGradientWidth = 400;
            // 
            // labelJobTypeAndStatus
            // 
            resources.ApplyResources(this.labelJobTypeAndStatus, "labelJobTypeAndStatus");
            this.tableLayoutPanel2.SetColumnSpan(this.labelJobTypeAndStatus, 3);
            this.labelJobTypeAndStatus.Name = "labelJobTypeAndStatus";
            // 
            // checkOverrideCoverage
            // 
            this.checkOverrideCoverage.AutoHeight = true;
            this.checkOverrideCoverage.BoolValue = true;
            this.checkOverrideCoverage.BorderColor = System.Drawing.SystemColors.WindowFrame;
            this.checkOverrideCoverage.Checked = true;
            this.checkOverrideCoverage.CheckedInt = 1;
            this.checkOverrideCoverage.CheckedString = "Checked";
            this.checkOverrideCoverage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel2.SetColumnSpan(this.checkOverrideCoverage, 3);
            resources.ApplyResources(this.checkOverrideCoverage, "checkOverrideCoverage");
            this.checkOverrideCoverage.DrawFocusRectangle = true;
            this.checkOverrideCoverage.GradientEnd = System.Drawing.SystemColors.ControlDark;
            this.checkOverrideCoverage.GradientStart = System.Drawing.SystemColors.Control;
            this.checkOverrideCoverage.HelpID = null;
            this.checkOverrideCoverage.HotBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.checkOverrideCoverage.ImageCheckBoxSize = new System.Drawing.Size(13, 13);
            this.checkOverrideCoverage.IndeterminateInt = -1;
            this.checkOverrideCoverage.IndeterminateString = "Indeterminate";
            this.checkOverrideCoverage.Name = "checkOverrideCoverage";
            this.checkOverrideCoverage.PropertyBag = null;
            this.checkOverrideCoverage.PropertyName = "";
            this.tableLayoutPanel2.SetRowSpan(this.checkOverrideCoverage, 2);
            this.checkOverrideCoverage.ShadowColor = System.Drawing.Color.Black;
            this.checkOverrideCoverage.ShadowOffset = new System.Drawing.Point(2, 2);
            this.checkOverrideCoverage.StretchImage = false;
            this.checkOverrideCoverage.ThemesEnabled = true;
            this.checkOverrideCoverage.UncheckedInt = 0;
            this.checkOverrideCoverage.UncheckedString = "Unchecked";
            this.checkOverrideCoverage.WrapText = true;
            // 
            // buttonDisableCTOnAllDevices
            // 
            this.buttonDisableCTOnAllDevices.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
            resources.ApplyResources(this.buttonDisableCTOnAllDevices, "buttonDisableCTOnAllDevices");
            this.buttonDisableCTOnAllDevices.ComboEditBackColor = System.Drawing.Color.Empty;
            this.buttonDisableCTOnAllDevices.HelpID = null;
            this.buttonDisableCTOnAllDevices.IsMouseDown = false;
            this.buttonDisableCTOnAllDevices.Name = "buttonDisableCTOnAllDevices";
            this.buttonDisableCTOnAllDevices.UseVisualStyle = true;
            this.buttonDisableCTOnAllDevices.Click += new System.EventHandler(this.buttonDisableCTOnAllDevices_Click);
            // 
            // buttonResetCTStateOnAllDevices
            // 
            this.buttonResetCTStateOnAllDevices.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
            resources.ApplyResources(this.buttonResetCTStateOnAllDevices, "buttonResetCTStateOnAllDevices");
            this.buttonResetCTStateOnAllDevices.ComboEditBackColor = System.Drawing.Color.Empty;
            this.buttonResetCTStateOnAllDevices.HelpID = null;
            this.buttonResetCTStateOnAllDevices.IsMouseDown = false;
            this.buttonResetCTStateOnAllDevices.Name = "buttonResetCTStateOnAllDevices";
            this.buttonResetCTStateOnAllDevices.UseVisualStyle = true;
            this.buttonResetCTStateOnAllDevices.Click += new System.EventHandler(this.buttonResetCTStateOnAllDevices_Click);
            // 
            // buttonEnableCTOnAllDevices
            // 
            this.buttonEnableCTOnAllDevices.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
            resources.ApplyResources(this.buttonEnableCTOnAllDevices, "buttonEnableCTOnAllDevices");
            this.buttonEnableCTOnAllDevices.ComboEditBackColor = System.Drawing.Color.Empty;
            this.buttonEnableCTOnAllDevices.HelpID = null;
            this.buttonEnableCTOnAllDevices.IsMouseDown = false;
            this.buttonEnableCTOnAllDevices.Name = "buttonEnableCTOnAllDevices";
            this.buttonEnableCTOnAllDevices.UseVisualStyle = true;
            this.buttonEnableCTOnAllDevices.Click += new System.EventHandler(this.buttonEnableCTOnAllDevices_Click);
            // 
            // btnCancelCTJobs
            // 
            this.btnCancelCTJobs.Appearance = Syncfusion.Windows.Forms.ButtonAppearance.Office2007;
            resources.ApplyResources(this.btnCancelCTJobs, "btnCancelCTJobs");
            this.btnCancelCTJobs.ComboEditBackColor = System.Drawing.Color.Empty;
            this.btnCancelCTJobs.HelpID = null;
            this.btnCancelCTJobs.IsMouseDown = false;
            this.btnCancelCTJobs.MinimumSize = new System.Drawing.Size(60, 23);
            this.btnCancelCTJobs.Name = "btnCancelCTJobs";
            this.btnCancelCTJobs.UseVisualStyle = true;
            this.btnCancelCTJobs.Click += new System.EventHandler(this.btnCancelCTJobs_Click);
            // 
            // CameraTamperingGeneralEditorPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControls);
            this.Controls.Add(this.groupBox1);
            this.Name = "CameraTamperingGeneralEditorPage";
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultCoverage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEnableCTOnNewDevices)).EndInit();
            this.groupControls.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbExtraInformations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarCTJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkOverrideCoverage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

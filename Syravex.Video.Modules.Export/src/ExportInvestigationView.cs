/*
 * Shows the dialog for exporting investigations: it collects the export folder, file name and
 * codec or AVI options, shows progress, and passes each user action to
 * ExportInvestigationViewPresenter, which is injected and linked back to this view. An export runs
 * through StartExport or ValidateExport, then the presenter fills its queue and reports back
 * through SetProgressStatus, ExportComplete or ExportFailed. Those callbacks can come from worker
 * threads, so most UI-changing methods first move themselves onto the UI thread, either through
 * this control or through ReviewHelper's UISyncContextControl. The Export button also acts as a
 * Hide button while work runs, switched by EnableControls and SetHideButtonOff. The zone workspace
 * is registered during construction and unregistered, with a dialog-closed event, when the view is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Syravex.Video.Modules.Export
{
    [SmartPart]
    public class ExportInvestigationView : UserControl, IExportInvestigationView, IReviewExport
    {
        #region private members

        /// <summary>
        /// Localized captions filled by GlobalizeText; this class only assigns them and never reads
        /// them.
        /// </summary>
        String fileTransferStatusDisplayText = default(String);
        /// <summary>
        /// Backing value for IsCDDefaultExpPath; the view only stores it.
        /// </summary>
        Boolean isCDDefaultExpPath = default(Boolean);
        String ofDisplayText = default(String);
        /// <summary>
        /// Export settings handed to the presenter when an export starts. It stays null until
        /// ExportInvestigationInfoParam is read or set.
        /// </summary>
        private ExportInvestigationInfo m_ExportInvestigationInfo;
        
        /// <summary>
        /// Status flags exposed through IsCancelling, IsInBurnPhase and IsFailed; StartExport and
        /// ValidateExport clear all three before each run.
        /// </summary>
        private Boolean m_IsCancelling = false;
        private Boolean m_IsInBurnPhase = false;
        private Boolean m_IsFailed = false;
        /// <summary>
        /// Filled by injection or, when still null, lazily from the presenter's work item by the
        /// PropertyService getter.
        /// </summary>
        private IPropertyService m_PropertyService = null;
        /// <summary>
        /// Null means the setting has not been read yet; ExportPandingQueueEnabled reads it once
        /// and caches it here.
        /// </summary>
        private Boolean? m_ExportPandingQueueEnabled = null;
        /// <summary>
        /// Last bEnable passed to EnableControls. SetHideButtonOff uses it to decide whether the
        /// Export button is enabled again.
        /// </summary>
        private Boolean contorlEnabled;
        private ExportInvestigationViewPresenter _presenter;

        private IContainer components;
        private BalloonErrorProvider balloonErrorProvider;
        private NGProgressBar progressBarProgress;
        private System.Windows.Forms.Panel panel1;
        private Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace zoneWorkspace1;
        private System.Windows.Forms.Panel panel3;
        private XPButton xpButtonBrowse;
        private System.Windows.Forms.GroupBox groupBoxProgress;
        private System.Windows.Forms.GroupBox groupBoxCDOptions;
        private System.Windows.Forms.CheckBox checkBoxExportAutoRun;
        private System.Windows.Forms.CheckBox checkBoxExportCodec;
        private System.Windows.Forms.CheckBox checkBoxExportIncludeSiteName;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.TextBox textBoxExportFolder;
        private System.Windows.Forms.Label labelExportFolder;
        private XPButton xpButtonCloseCancel;
        private XPButton xpButtonExport;
        private System.Windows.Forms.CheckBox checkBoxCloseOnSuccess;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rdbSyravex;
        private System.Windows.Forms.RadioButton rdbStandard;

        #endregion

        #region Constructor
        /// <summary>
        /// This is the constructor of view and during construction view it register itself in form
        /// </summary>
        public ExportInvestigationView()
        {
            InitializeComponent();
            // The progress bar is created here in code rather than in InitializeComponent, so its
            // position, range and parent are set by hand before it is added to the progress group
            // box.
            progressBarProgress = new NGProgressBar();
            progressBarProgress.BackColor = Color.Transparent;
            // Clears character filtering for the new bar, as the designer does for every other
            // control.
            balloonErrorProvider.SetExcludedCharacters(progressBarProgress, null);
            progressBarProgress.Location = new Point(9, 21);
            progressBarProgress.Maximum = 100;
            progressBarProgress.Minimum = 0;
            progressBarProgress.Name = "progressBarProgress";
            progressBarProgress.Size = new Size(455, 23);
            progressBarProgress.TabIndex = 0;
            progressBarProgress.Value = 0;
            groupBoxProgress.Controls.Add(progressBarProgress);

            // Replaces the designer's balloon text on the file name box with a localized version
            // of the same warning. The characters actually blocked still come from the
            // SetExcludedCharacters pattern set in InitializeComponent.
            balloonErrorProvider.SetError(textBoxFileName, ReviewLocalizationManager.Instance.LocalizeString("A file name cannot contain any of the following characters:") + "# . @ / \\ : * ? < >| \"");

            // Must run after the progress bar exists, because GlobalizeText resizes
            // progressBarProgress.
            GlobalizeText();
            this.HelpRequested += ExportInvestigationView_HelpRequested;
            xpButtonCloseCancel.Click += xpButtonCloseCancel_Click;
            xpButtonExport.Click += xpButtonExport_Click;
            xpButtonBrowse.Click += xpButtonBrowse_Click;
            checkBoxExportAutoRun.CheckedChanged += new EventHandler(checkBoxExportAutoRun_CheckedChanged);
            checkBoxExportCodec.CheckedChanged += new EventHandler(checkBoxExportCodec_CheckedChanged);
            textBoxFileName.TextChanged += new EventHandler(textBoxFileName_TextChanged);

            zoneWorkspace1.AutoSize = true;
            zoneWorkspace1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // Restoring the saved codec choice raises checkBoxExportCodec_CheckedChanged, so the
            // handlers above must be attached first. With the codec unchecked, that handler keeps
            // AutoRun unchecked too.
            checkBoxExportCodec.Checked = ReviewHelper.Instance.Settings.GetBoolean("ExportCodecs");
            // Registration is the last step so the workspace and its zone panel are fully built
            // before other work items can place content in them.
            RegisterWorkspace();
        }

        #endregion

        #region WorkSpace Management

        /// <summary>
        /// Registers the workspace
        /// </summary>
        public void RegisterWorkspace()
        {
            // Publishes zoneWorkspace1 in the root work item under a fixed name.
            // UnRegisterWorkspace looks it up by that same name.
            ReviewHelper.Instance.WorkItem.RootWorkItem.Workspaces.Add(zoneWorkspace1, "InvestigationExportDialogZoneWorkSpace");
            // Marks panel4, at the bottom of the options group, as a named zone. Smart parts shown
            // in this workspace with that zone name are placed inside panel4.
            zoneWorkspace1.SetZoneName(panel4, "InvestigationExportServerSideCheckBoxWorkSpace");
        }
        
        /// <summary>
        /// Unregisters the Workspace
        /// </summary>
        public void UnRegisterWorkspace()
        {
            // The check is by name but the removal is by instance, so both must refer to
            // zoneWorkspace1.
            if (Presenter.WorkItem.RootWorkItem.Workspaces.Contains("InvestigationExportDialogZoneWorkSpace"))
            {
                Presenter.WorkItem.RootWorkItem.Workspaces.Remove(zoneWorkspace1);
            }

            // Raised every time, even when the workspace was not registered, so global subscribers
            // always learn that the dialog closed.
            Presenter.WorkItem.EventTopics["InvestigationExportDialogClosed"].Fire(this, new EventArgs(), Presenter.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        #endregion

        #region GlobalizeText

        /// <summary>
        /// Localize and Set the Text for controls as per selected Culture 
        /// </summary>
        private void GlobalizeText()
        {
            // Each control gets its text from the localization manager, then a size or location
            // looked up for the control under the module name. Labels and boxes that hold longer
            // translations can then be laid out per culture.
            this.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this, "Syravex.Video.Modules.Export");

            labelExportFolder.Text = ReviewLocalizationManager.Instance.LocalizeString("&Export Folder:");
            labelExportFolder.Size = ReviewLocalizationManager.Instance.GetDynamicSize(labelExportFolder, "Syravex.Video.Modules.Export");
            labelExportFolder.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(labelExportFolder, "Syravex.Video.Modules.Export");

            labelFileName.Text = ReviewLocalizationManager.Instance.LocalizeString("&File Name:");
            labelFileName.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(labelFileName, "Syravex.Video.Modules.Export");

            groupBoxCDOptions.Text = ReviewLocalizationManager.Instance.LocalizeString("Options");
            groupBoxCDOptions.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(groupBoxCDOptions, "Syravex.Video.Modules.Export");
            groupBoxCDOptions.Size = ReviewLocalizationManager.Instance.GetDynamicSize(groupBoxCDOptions, "Syravex.Video.Modules.Export");

            checkBoxExportCodec.Text = ReviewLocalizationManager.Instance.LocalizeString("Exp&ort Codec Installation");
            checkBoxExportAutoRun.Text = ReviewLocalizationManager.Instance.LocalizeString("Expor&t AutoRun Functionality For Codec");
            checkBoxExportIncludeSiteName.Text = ReviewLocalizationManager.Instance.LocalizeString("Expo&rt Site Name");

            groupBoxProgress.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Progress");
            groupBoxProgress.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(groupBoxProgress, "Syravex.Video.Modules.Export");
            groupBoxProgress.Size = ReviewLocalizationManager.Instance.GetDynamicSize(groupBoxProgress, "Syravex.Video.Modules.Export");
            progressBarProgress.Size = ReviewLocalizationManager.Instance.GetDynamicSize(progressBarProgress, "Syravex.Video.Modules.Export");

            checkBoxCloseOnSuccess.Text = ReviewLocalizationManager.Instance.LocalizeString("&Close Form On Export Success");
            checkBoxCloseOnSuccess.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(checkBoxCloseOnSuccess, "Syravex.Video.Modules.Export");

            xpButtonBrowse.Text = ReviewLocalizationManager.Instance.LocalizeString("&Browse");
            xpButtonBrowse.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(xpButtonBrowse, "Syravex.Video.Modules.Export");

            xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("E&xport");
            xpButtonExport.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(xpButtonExport, "Syravex.Video.Modules.Export");
            xpButtonExport.Size = ReviewLocalizationManager.Instance.GetDynamicSize(xpButtonExport, "Syravex.Video.Modules.Export");

            xpButtonCloseCancel.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(xpButtonCloseCancel, "Syravex.Video.Modules.Export");
            xpButtonCloseCancel.Size = ReviewLocalizationManager.Instance.GetDynamicSize(xpButtonCloseCancel, "Syravex.Video.Modules.Export");
            xpButtonBrowse.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(xpButtonBrowse, "Syravex.Video.Modules.Export");
            xpButtonBrowse.Size = ReviewLocalizationManager.Instance.GetDynamicSize(xpButtonBrowse, "Syravex.Video.Modules.Export");

            textBoxExportFolder.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(textBoxExportFolder, "Syravex.Video.Modules.Export");
            textBoxExportFolder.Size = ReviewLocalizationManager.Instance.GetDynamicSize(textBoxExportFolder, "Syravex.Video.Modules.Export");

            textBoxFileName.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(textBoxFileName, "Syravex.Video.Modules.Export");
            textBoxFileName.Size = ReviewLocalizationManager.Instance.GetDynamicSize(textBoxFileName, "Syravex.Video.Modules.Export");

            xpButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            fileTransferStatusDisplayText = ReviewLocalizationManager.Instance.LocalizeString("File Transfer Status");
            ofDisplayText = ReviewLocalizationManager.Instance.LocalizeString("of");

            // The radio button captions are localized from their current text, which
            // InitializeComponent set, instead of from a literal key.
            rdbSyravex.Text = ReviewLocalizationManager.Instance.LocalizeString(rdbSyravex.Text);

            Size = ReviewLocalizationManager.Instance.GetDynamicSize(this, "Syravex.Video.Modules.Export");
            rdbStandard.Text = ReviewLocalizationManager.Instance.LocalizeString(rdbStandard.Text);
            rdbSyravex.Text = ReviewLocalizationManager.Instance.LocalizeString(rdbSyravex.Text);
        }
        #endregion

        /// <summary>
        /// Filled by CAB injection when available. Otherwise the getter falls back to the
        /// presenter's work item, so Presenter must already be set when this is first read.
        /// </summary>
        [ServiceDependency]
        public IPropertyService PropertyService
        {
            get
            {
                if (m_PropertyService == null)
                {
                    m_PropertyService = Presenter.WorkItem.Services.Get<IPropertyService>();
                }

                return m_PropertyService;
            }
            set
            {
                m_PropertyService = value;
            }
        }

        public bool IsAutoExportSupported
        {
            get
            {
                // Calling PropertyService first makes sure m_PropertyService is filled before it
                // is indexed. The value must be exactly "On", with the same case, for automatic
                // export to count as supported.
                return PropertyService.Contains("Automatic export enabled") && m_PropertyService["Automatic export enabled"] == "On";
            }
        }

        public Boolean ExportPandingQueueEnabled
        {
            get
            {
                if (!m_ExportPandingQueueEnabled.HasValue)
                {
                    // Defaults to true when the setting is missing. The result is cached, so later
                    // changes to the setting are not picked up by this view.
                    m_ExportPandingQueueEnabled = ReviewHelper.Instance.Settings.GetBoolean("ExportPandingQueueEnabled", true);
                }
                return m_ExportPandingQueueEnabled == true && true;
            }
        }

        public void SetEnabledCloseCancelButton(bool enable)
        {
            // When the pending queue setting is off, this method does nothing and the button keeps
            // its current enabled state.
            if (ExportPandingQueueEnabled)
            {
                if (InvokeRequired)
                {
                    // Called off the UI thread, the method queues itself on this control with
                    // BeginInvoke and returns before the button changes.
                    GenericEventHandler<bool> deleg = SetEnabledCloseCancelButton;
                    BeginInvoke(deleg, enable);
                }
                else
                {
                    xpButtonCloseCancel.Enabled = enable;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter prepares the view before base.OnLoad raises Load, so Load subscribers
            // see the prepared state.
            Presenter.OnViewReady();
            base.OnLoad(e);

            using (Graphics graphics = CreateGraphics())
            {
                // The hand-placed bar does not take part in designer auto-scaling, so its Y offset
                // is scaled by DPI over 96. At 144 DPI, Y 21 becomes 21 × 1.5 = 31.5, and the cast
                // truncates it to 31.
                progressBarProgress.Location = new Point(progressBarProgress.Location.X, (Int32)((Double)progressBarProgress.Location.Y * ((Double)graphics.DpiX / 96)));
            }

            // Stretches the bar to the group box width minus equal margins on both sides. With the
            // designer width 527 and X 9, the bar becomes 527 − 18 = 509 wide.
            progressBarProgress.Size = new Size(groupBoxProgress.Width - (progressBarProgress.Location.X * 2), progressBarProgress.Height);
        }


        void xpButtonCloseCancel_Click(object sender, EventArgs e)
        {
            Presenter.CloseInvestigationView();
        }

        #region Control Events
        
        void textBoxFileName_TextChanged(object sender, EventArgs e)
        {
            // Export is allowed only when the name has something other than leading spaces. "   "
            // gives an empty string and disables the button, while " a" enables it. Tabs are not
            // trimmed.
            xpButtonExport.Enabled = textBoxFileName.Text.TrimStart(' ').Length > 0;
        }

        void checkBoxExportCodec_CheckedChanged(object sender, EventArgs e)
        {
            // AutoRun depends on the codec. Unchecking the codec also unchecks AutoRun.
            if (checkBoxExportAutoRun.Checked && !checkBoxExportCodec.Checked)
            {
                checkBoxExportAutoRun.Checked = false;
            }
        }

        void checkBoxExportAutoRun_CheckedChanged(object sender, EventArgs e)
        {
            // Checking AutoRun checks the codec too. That raises the codec handler, which then
            // finds both checked and does nothing.
            if (checkBoxExportAutoRun.Checked && !checkBoxExportCodec.Checked)
            {
                checkBoxExportCodec.Checked = true;
            }
        }

        void ExportInvestigationView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Presenter.HelpRequested();
        }

        void xpButtonBrowse_Click(object sender, EventArgs e)
        {
            Presenter.BrowseClicked();
        }

        void xpButtonExport_Click(object sender, EventArgs e)
        {

            //if its hide button
            if (xpButtonExport.Text == ReviewLocalizationManager.Instance.LocalizeString("Hide"))
            {
                SetViewVisibility(false);
                return;
            }
            
            StartExport();
        }

        public void StartExport()
        {
            // Clears the flags left over from any earlier run before the presenter starts using
            // them.
            IsFailed = IsCancelling = IsInBurnPhase = false;
            //Clean the tree node collections in the Queue and CurrentExportView
            Presenter.CleanViewTreeNode();

            //Hardcode extension of files to html
            if (!TextBoxFileName.Text.EndsWith(".html"))
            {
                TextBoxFileName.Text +=  ".html";
            }

           // The start event is raised globally before the queue is filled, so subscribers see the
           // request before any export work is queued.
           Presenter.WorkItem.EventTopics["InvestigationExportStartRequested"].Fire(this, new EventArgs<ExportInvestigationInfo>(m_ExportInvestigationInfo), Presenter.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);

            //Fill in queue
            Presenter.FillQueueWithInvestigations(m_ExportInvestigationInfo);
            // In case if user check or unchecked codec this flag need to set back
            CloseDialogWithNoQuestions = false;
        }


        public void ValidateExport()
        {
            IsFailed = IsCancelling = IsInBurnPhase = false;

            // Runs the presenter's check on the current export settings, with the same flag reset
            // as StartExport but without filling the queue.
            _presenter.ValidateMainExportInvestigation(m_ExportInvestigationInfo);   
        }

        /// <summary>
        /// Not stored here: reads and writes go straight to the presenter, which must exist.
        /// </summary>
        public bool CloseDialogWithNoQuestions
        {
            get
            {
                return _presenter.CloseDialogWithNoQuestions;
            }
            set
            {
                _presenter.CloseDialogWithNoQuestions = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Show Error Message
        /// </summary>
        /// <param name="message">Message to be displayed</param>

        public void ShowMessage(String message)
        {
            // Off the UI thread, the call is queued on this control. The message box then shows
            // later, and the caller does not wait for it.
            if (InvokeRequired)
            {
                ShowMessageDelegate deleg = ShowMessage;
                BeginInvoke(deleg, message);
            }
            else
            {
                Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After the error, focus returns to the file name with its text selected, ready to
                // be corrected.
                TextBoxFileName.Focus();
                TextBoxFileName.SelectAll();
            }
        }

        public void EnableControls(Boolean bEnable, Boolean bSetHideBtn)
        {
            // Moves onto the shared UISyncContextControl rather than this view, so it works even
            // when this view's handle is not the one to marshal through.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                EnableControlsDelegate deleg = EnableControls;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, bEnable, bSetHideBtn);
            }
            else
            {
                // Freezes or unfreezes the options, file name and Browse while an export runs.
                // Close/Cancel is left alone.
                groupBoxCDOptions.Enabled = bEnable;
                textBoxFileName.Enabled = bEnable;
                xpButtonBrowse.Enabled = bEnable;

                if (bSetHideBtn)
                {
                    xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("Hide");
                }
                else
                {
                    xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("E&xport");
                }

                // The button is forced on unless controls are being enabled while Hide is shown.
                // EnableControls(false) shows Hide and enables it. EnableControls(true) shows
                // Export and enables it. EnableControls(true, true) shows Hide and keeps the
                // button's current enabled state.
                if (!bEnable || !bSetHideBtn)
                {
                    xpButtonExport.Enabled = true;
                }

                // Remembered so SetHideButtonOff can restore the Export button to match the other
                // controls.
                contorlEnabled = bEnable;
            }
        }

        public void EnableControls(Boolean bEnable)
        {
            // Short form: disabling the controls turns the button into Hide, and enabling them
            // turns it back into Export.
            EnableControls(bEnable, !bEnable);
        }
        

        /// <summary>
        /// Update UI on Export Complete
        /// </summary>
        public void UpdateUIOnExportComplete()
        {
            ExportComplete();
        }

        /// <summary>
        /// Update UI on Export Failed
        /// </summary>
        /// <param name="message">Failure Message</param>

        public void UpdateUIOnExportFailed(String message)
        {
            // When called off the UI thread, ExportFailed only queues its work. The global
            // ExportFailed event can then fire before the dialog shows the error.
            ExportFailed(message);
            Presenter.WorkItem.EventTopics["ExportFailed"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<String>(message), Presenter.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
        }

        #region Delegates
        public void ExportComplete()
        {
            // Called off the UI thread, it re-queues itself on this control with BeginInvoke.
            if (InvokeRequired == false)
            {
                // With "close on success" checked, the presenter closes the view. Otherwise the
                // dialog stays open with Cancel renamed Close, Export disabled and the bar at 100.
                if (checkBoxCloseOnSuccess.Checked)
                {
                    Presenter.CloseView();
                }
                else
                {
                    xpButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                    // Goes through SetEnabledCloseCancelButton, so the button is enabled only when
                    // the pending queue setting is on.
                    SetEnabledCloseCancelButton(true);
                    xpButtonExport.Enabled = false;
                    SetProgressStatus(100, ReviewLocalizationManager.Instance.LocalizeString("Export Successful"));
                }
            }
            else
            {
                ExportCompleteDelegate deleg = ExportComplete;
                BeginInvoke(deleg);
            }
        }

        public void ExportFailed(String errMsg)
        {
            // Marshals through the shared UISyncContextControl. The queued call gets the original,
            // untranslated message, and only the UI-thread pass adds the prefix.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired == false)
            {
                //Show error message
                SetViewVisibility(true);
                // Builds "Export failed: <localized reason>". The same text goes to the message
                // box and to the error log.
                errMsg = ReviewLocalizationManager.Instance.LocalizeString("Export failed") + ": " + ReviewLocalizationManager.Instance.LocalizeString(errMsg);
                xpButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                SetEnabledCloseCancelButton(true);

                SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Export failed"));

                this.Visible = true;
                ExtendedMessageBox.ShowMessage(errMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errMsg);
                //enable the controls
                EnableControls(true, false);
            }
            else
            {
                ExportFailedDelegate deleg = ExportFailed;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, errMsg);
            }
        }
        #endregion

        /// <summary>
        /// Only getter is exposed because value will be get from Presenter only
        /// </summary>
        public String RootTempFolder
        {
            get
            {
                return Presenter.RootTempFolder;
            }
        }

        /// <summary>
        /// Only getter is exposed because value will be get from Presenter's CurrentExportInvestigation only
        /// </summary>
        public String TempDestinationFolder
        {
            get
            {
                // Goes through the presenter's current export; it needs an export to be in
                // progress or prepared.
                return Presenter.CurrentExportInvestigation.TempDestination;
            }
        }

        public XPButton XPButtonExport
        {
            get
            {
                return xpButtonExport;
            }
            set
            {
                xpButtonExport = value;
            }
        }

        public ExportInvestigationViewPresenter PresenterInvestigationView
        {
            get { return Presenter; }
        }
        
        public void WriteToDisc()
        {
            PresenterInvestigationView.WriteToDisc();
        }

        public ulong GetFreeSpace()
        {
            // Always returns 0; the presenter is not consulted here.
            return 0;
        }

        public bool PrepareDiscWriteTask()
        {
            return PresenterInvestigationView.PrepareDiscWriteTask();
        }

        public int NumberOfFilesToBurn
        {
            get
            {
                return PresenterInvestigationView.NumberOfFilesToBurn;
            }
        }

        /// <summary>
        /// Win32 drive type lookup for a root path such as "D:\\". It is not called in this class.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern long GetDriveType(String driveLetter);

        public string CheckEnoughSpace()
        {
            return PresenterInvestigationView.CheckEnoughSpace(); 
        }

        /// <summary>
        /// Server side Export all in one investigation set
        /// </summary>
        public bool IsServerSideExport
        {
            get
            {
                // Reading through ExportInvestigationInfoParam creates an empty info object first
                // if none exists, so this never dereferences null.
                return ExportInvestigationInfoParam.ServerSideExport;
            }
        }
    
        public ExportInvestigationInfo ExportInvestigationInfoParam
        {
            get
            {
                // Lazily creates the settings object, so the first read of this property can
                // change what ExportInfo and StartExport later see.
                if (m_ExportInvestigationInfo == null)
                {
                    m_ExportInvestigationInfo = new ExportInvestigationInfo();
                }
                return m_ExportInvestigationInfo;
            }
            set
            {
                m_ExportInvestigationInfo = value;
            }
        }

        public TextBox TextBoxFileName
        {
            get
            {
                return textBoxFileName;
            }
            set
            {
                textBoxFileName = value;
            }
        }

        public TextBox TextBoxExportFolder
        {
            get
            {
                return textBoxExportFolder;
            }
            set
            {
                textBoxExportFolder = value;
            }
        }

        public XPButton XPButtonCloseCancel
        {
            get
            {
                return xpButtonCloseCancel;
            }
            set
            {
                xpButtonCloseCancel = value;
            }
        }

        /// <summary>
        /// Sets whether view need to be closed when export complete 
        /// </summary>
        public Boolean IsAutoCloseExport
        {
            get
            {
                return checkBoxCloseOnSuccess.Checked;
            }
            set
            {
                checkBoxCloseOnSuccess.Checked = value;
            }
        }

        /// <summary>
        /// Stored only in the read-only folder text box; ExportInvestigationInfoParam.Destination
        /// is not updated here, unlike DestinationFolder.
        /// </summary>
        public string LastExportDirectory
        {
            get
            {
                return textBoxExportFolder.Text;
            }
            set
            {
                textBoxExportFolder.Text = value;
            }
        }

        public Boolean IsCDDefaultExpPath
        {
            get
            {
                return isCDDefaultExpPath;
            }
            set
            {
                isCDDefaultExpPath = value;
            }
        }

        public String FileName
        {
            get
            {
                return textBoxFileName.Text;
            }
            set
            {
                textBoxFileName.Text = value;
            }
        }

        public String DestinationFolder
        {
            get
            {
                return ExportInvestigationInfoParam.Destination;
            }
            set
            {
                // The settings are updated on the calling thread first, then the text box is
                // updated on the UI thread.
                ExportInvestigationInfoParam.Destination = value;
                UpdateDestinationFolder(value);
            }
        }

        private void UpdateDestinationFolder(String value)
        {
            if (InvokeRequired)
            {
                GenericEventHandler<string> deleg = UpdateDestinationFolder;
                // Uses Invoke rather than BeginInvoke, so a worker thread setting
                // DestinationFolder waits until the text box shows the new path.
                this.Invoke(deleg, value);
            }
            else
            {
                textBoxExportFolder.Text = value;
                // Repeats the assignment made by the DestinationFolder setter, so a direct
                // UI-thread call also leaves both in step.
                ExportInvestigationInfoParam.Destination = value;
            }
        }

        public Boolean ExportAutoRunSelected
        {
            get
            {
                return checkBoxExportAutoRun.Checked;
            }
            set
            {
                checkBoxExportAutoRun.Checked = value;
            }
        }

        public Boolean ExportCodecsSelected
        {
            get
            {
                return checkBoxExportCodec.Checked;
            }
            set
            {
                checkBoxExportCodec.Checked = value;
            }
        }

        public Boolean ExportIncludeSiteNameSelected
        {
            get
            {
                return checkBoxExportIncludeSiteName.Checked;
            }
            set
            {
                checkBoxExportIncludeSiteName.Checked = value;
            }
        }

        public bool ExportStandardAvi
        {
            get { return rdbStandard.Checked; }
            // Only one radio button in the group can be checked. Setting this true unchecks the
            // Syravex AVI option, while setting it false leaves both unchecked.
            set
            {
                rdbStandard.Checked = value;
            }
        }

        /// <summary>
        /// Text set to button txtbutton
        /// </summary>
        public String XPButtonText
        {
            get
            {
                return XPButtonCloseCancel.Text;
            }
            // Despite its name, this changes the Close/Cancel button. The value is localized, and
            // the button may be re-enabled on the way.
            set
            {
                UpdateTexBoxText(value);
            }
        }

        private void UpdateTexBoxText(String value)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> deleg = UpdateTexBoxText;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, value);
            }
            else
            {
                // Subject to the pending queue setting, as in SetEnabledCloseCancelButton.
                SetEnabledCloseCancelButton(true);
                XPButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString(value);
            }
        }

        /// <summary>
        /// Set Progress Bar status witrh NewValue which is numbers of percent of progress finished and 
        /// </summary>
        /// <param name="progressValues"></param>
        /// <param name="statusMessage"></param>
        public void SetProgressStatus(Int32 progressValues, String statusMessage)
        {
            if (InvokeRequired)
            {
                SetProgressBarStatusDelegate deleg = SetProgressStatus;
                BeginInvoke(deleg, progressValues, statusMessage);
            }
            else
            {
                // Keeps the value inside the bar's 0 to 100 range: 150 becomes 100 and -5 becomes
                // 0.
                if (progressValues > 100)
                {
                    progressValues = 100;
                }
                else if (progressValues < 0)
                {
                    progressValues = 0;
                }

                // The status-changed event fires only when the caption actually changes, so
                // repeated progress updates with the same text don't flood subscribers.
                if (statusMessage != groupBoxProgress.Text)
                {
                     groupBoxProgress.Text = statusMessage;
                    _presenter.WorkItem.EventTopics["ExportStatusTextChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<String>(statusMessage), Presenter.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
                progressBarProgress.Value = progressValues;
                
                // Pumps pending window messages so the bar and caption repaint even while the UI
                // thread is busy with export work.
                Application.DoEvents();
                String strMessage = "Export - SetProgressStatus,  progressValue = " + progressValues + ", statusMessage = " + statusMessage;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, strMessage);
            }
        }

        public void SetProgressStatusOnly(String statusMessage)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> deleg = SetProgressStatusOnly;
                // Unlike SetProgressStatus, this uses Invoke, so a worker thread waits here until
                // the caption has been updated.
                ReviewHelper.Instance.UISyncContextControl.Invoke(deleg, statusMessage);
            }
            else
            {
                if (statusMessage != groupBoxProgress.Text)
                {
                    groupBoxProgress.Text = statusMessage;
                    _presenter.WorkItem.EventTopics["ExportStatusTextChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<String>(statusMessage), Presenter.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Show button Export
        /// When all task ready and hide can be clicked
        /// or when failed exporting in idel operation tasks
        /// </summary>
        public void SetHideButtonOff()
        {
            if (InvokeRequired)
            {
                GenericEventHandler deleg = SetHideButtonOff;
                BeginInvoke(deleg);
            }
            else
            {
                xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("E&xport");
                // Turns Hide back into Export, enabling it only when the last EnableControls call
                // enabled the other controls.
                xpButtonExport.Enabled = contorlEnabled;
            }
        }

        public void SetViewVisibility(Boolean visible)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> deleg = SetViewVisibility;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, visible);
            }
            else
            {
                try
                {
                    // Hiding minimizes the host form before making it invisible. Showing reverses
                    // the order, making it visible before restoring it to normal size.
                    if (!visible)
                    {
                        // A view that is not hosted in a form is left alone.
                        if (ParentForm != null)
                        {
                            ParentForm.WindowState = FormWindowState.Minimized;
                            ParentForm.Visible = visible;
                        }
                    }
                    else if (ParentForm != null)
                    {
                        ParentForm.Visible = visible;
                        ParentForm.WindowState = FormWindowState.Normal;
                        
                    }
                }
                catch (Exception ex)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// Set Progress Bar status witrh NewValue which is numbers of percent of progress finished and 
        /// </summary>
        /// <param name="progressValues"></param>
        public void SetProgressPercenteageOnly(Int32 progressValues)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<int> deleg = SetProgressPercenteageOnly;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(deleg, progressValues);
            }
            else
            {
                // Same 0 to 100 clamp as SetProgressStatus, but the caption and the status event
                // are left untouched.
                if (progressValues > 100)
                {
                    progressValues = 100;
                }
                else if (progressValues < 0)
                {
                    progressValues = 0;
                }
                progressBarProgress.Value = progressValues;
                
                Application.DoEvents();
            }
        }

        public String StatusMessgae
        {
            get
            {
                return groupBoxProgress.Text;
            }
            set
            {
                // Sets the caption directly, with no thread check and no ExportStatusTextChanged
                // event, unlike SetProgressStatus and SetProgressStatusOnly.
                groupBoxProgress.Text = value;
            }
        }

        public NGProgressBar ProgressBarExport
        {
            get
            {
                return progressBarProgress;
            }
            set
            {
                progressBarProgress = value;
            }
        }

        public IReviewVideoExportTask Task
        {
            get
            {
                return Presenter.Task;
            }
        }

        public bool ExportReview { get; set; }

        public IExportInfo ExportInfo
        {
            get
            {
                // Returns the field as it stands, which is null until ExportInvestigationInfoParam
                // has been read or set.
                return m_ExportInvestigationInfo;
            }
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Unregistering also raises the global dialog-closed event, and it needs the
                    // presenter, so this runs before the presenter is disposed.
                    UnRegisterWorkspace();

                    if (_presenter != null)
                    {
                        _presenter.Dispose();
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                // The base control disposal is wrapped so it can run on the shared UI thread
                // through a synchronous Invoke.
                GenericEventHandler deleg = () =>
                {
                    base.Dispose(disposing);
                };

                // If the shared sync control is already disposed, the wrapped base.Dispose call is
                // not made.
                if (ReviewHelper.Instance.UISyncContextControl.IsDisposed == false)
                {
                    ReviewHelper.Instance.UISyncContextControl.Invoke(deleg);
                }
            }
            catch (Exception)
            {
                // Any failure during teardown is logged as a generic message and not rethrown.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error occured while disposing");
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.xpButtonBrowse = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxExportFolder = new System.Windows.Forms.TextBox();
            this.labelExportFolder = new System.Windows.Forms.Label();
            this.groupBoxProgress = new System.Windows.Forms.GroupBox();
            this.groupBoxCDOptions = new System.Windows.Forms.GroupBox();
            this.rdbSyravex = new System.Windows.Forms.RadioButton();
            this.rdbStandard = new System.Windows.Forms.RadioButton();
            this.checkBoxExportAutoRun = new System.Windows.Forms.CheckBox();
            this.checkBoxExportCodec = new System.Windows.Forms.CheckBox();
            this.checkBoxExportIncludeSiteName = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.zoneWorkspace1 = new Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace();
            this.panel3 = new System.Windows.Forms.Panel();
            this.xpButtonCloseCancel = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.xpButtonExport = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.checkBoxCloseOnSuccess = new System.Windows.Forms.CheckBox();
            this.balloonErrorProvider = new Syravex.Video.Modules.Infrastructure.UI.Controls.BalloonErrorProvider();
            this.panel1.SuspendLayout();
            this.groupBoxCDOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace1)).BeginInit();
            this.zoneWorkspace1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xpButtonBrowse);
            this.panel1.Controls.Add(this.textBoxFileName);
            this.panel1.Controls.Add(this.labelFileName);
            this.panel1.Controls.Add(this.textBoxExportFolder);
            this.panel1.Controls.Add(this.labelExportFolder);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.balloonErrorProvider.SetError(this.panel1, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.panel1, null);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(540, 67);
            this.panel1.TabIndex = 0;
            // 
            // xpButtonBrowse
            // 
            this.xpButtonBrowse.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.xpButtonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.xpButtonBrowse.AutoFitText = false;
            this.xpButtonBrowse.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Standard;
            this.xpButtonBrowse.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Normal;
            this.balloonErrorProvider.SetError(this.xpButtonBrowse, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.xpButtonBrowse, null);
            this.xpButtonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xpButtonBrowse.Location = new System.Drawing.Point(442, 12);
            this.xpButtonBrowse.Name = "xpButtonBrowse";
            this.xpButtonBrowse.Shortcut = System.Windows.Forms.Shortcut.None;
            this.xpButtonBrowse.Size = new System.Drawing.Size(75, 23);
            this.xpButtonBrowse.TabIndex = 55;
            this.xpButtonBrowse.Text = "&Browse";
            this.xpButtonBrowse.ToolTip = null;
            this.xpButtonBrowse.UseVisualStyleBackColor = true;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.balloonErrorProvider.SetError(this.textBoxFileName, "A file name cannot contain any of the following characters: # @ / \\ : * ? < >| \"");
            this.balloonErrorProvider.SetExcludedCharacters(this.textBoxFileName, "[#@/\\\\:*?<>|\"]");
            this.textBoxFileName.Location = new System.Drawing.Point(161, 39);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(254, 20);
            this.textBoxFileName.TabIndex = 52;
            // 
            // labelFileName
            // 
            this.balloonErrorProvider.SetError(this.labelFileName, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.labelFileName, null);
            this.labelFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileName.Location = new System.Drawing.Point(16, 41);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(176, 18);
            this.labelFileName.TabIndex = 51;
            this.labelFileName.Text = "&File Name:";
            // 
            // textBoxExportFolder
            // 
            this.textBoxExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.balloonErrorProvider.SetError(this.textBoxExportFolder, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.textBoxExportFolder, null);
            this.textBoxExportFolder.Location = new System.Drawing.Point(161, 15);
            this.textBoxExportFolder.Name = "textBoxExportFolder";
            this.textBoxExportFolder.ReadOnly = true;
            this.textBoxExportFolder.Size = new System.Drawing.Size(254, 20);
            this.textBoxExportFolder.TabIndex = 50;
            // 
            // labelExportFolder
            // 
            this.balloonErrorProvider.SetError(this.labelExportFolder, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.labelExportFolder, null);
            this.labelExportFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExportFolder.Location = new System.Drawing.Point(16, 17);
            this.labelExportFolder.Name = "labelExportFolder";
            this.labelExportFolder.Size = new System.Drawing.Size(176, 18);
            this.labelExportFolder.TabIndex = 49;
            this.labelExportFolder.Text = "&Export Folder:";
            // 
            // groupBoxProgress
            // 
            this.groupBoxProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.balloonErrorProvider.SetError(this.groupBoxProgress, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.groupBoxProgress, null);
            this.groupBoxProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxProgress.Location = new System.Drawing.Point(10, 158);
            this.groupBoxProgress.Name = "groupBoxProgress";
            this.groupBoxProgress.Size = new System.Drawing.Size(527, 53);
            this.groupBoxProgress.TabIndex = 54;
            this.groupBoxProgress.TabStop = false;
            this.groupBoxProgress.Text = "Export Progress";
            // 
            // groupBoxCDOptions
            // 
            this.groupBoxCDOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCDOptions.Controls.Add(this.rdbSyravex);
            this.groupBoxCDOptions.Controls.Add(this.rdbStandard);
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportAutoRun);
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportCodec);
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportIncludeSiteName);
            this.groupBoxCDOptions.Controls.Add(this.panel4);
            this.balloonErrorProvider.SetError(this.groupBoxCDOptions, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.groupBoxCDOptions, null);
            this.groupBoxCDOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCDOptions.Location = new System.Drawing.Point(10, 16);
            this.groupBoxCDOptions.Name = "groupBoxCDOptions";
            this.groupBoxCDOptions.Size = new System.Drawing.Size(527, 136);
            this.groupBoxCDOptions.TabIndex = 53;
            this.groupBoxCDOptions.TabStop = false;
            this.groupBoxCDOptions.Text = "Options";
            // 
            // rdbSyravex
            // 
            this.rdbSyravex.Checked = true;
            this.balloonErrorProvider.SetError(this.rdbSyravex, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.rdbSyravex, null);
            this.rdbSyravex.Location = new System.Drawing.Point(9, 13);
            this.rdbSyravex.Name = "rdbSyravex";
            this.rdbSyravex.AccessibleName = "rdbSyravexCodec";
            this.rdbSyravex.Size = new System.Drawing.Size(174, 24);
            this.rdbSyravex.TabIndex = 8;
            this.rdbSyravex.TabStop = true;
            this.rdbSyravex.Tag = "";
            this.rdbSyravex.Text = "Export Syravex AVI";
            // 
            // rdbStandard
            // 
            this.balloonErrorProvider.SetError(this.rdbStandard, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.rdbStandard, null);
            this.rdbStandard.Location = new System.Drawing.Point(9, 68);
            this.rdbStandard.Name = "rdbStandard";
            this.rdbStandard.AccessibleName = "rdbGenericAvi";
            this.rdbStandard.Size = new System.Drawing.Size(198, 24);
            this.rdbStandard.TabIndex = 7;
            this.rdbStandard.Tag = "";
            this.rdbStandard.Text = "Export generic AVI and subtitle files";
            // 
            // checkBoxExportAutoRun
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportAutoRun, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportAutoRun, null);
            this.checkBoxExportAutoRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportAutoRun.Location = new System.Drawing.Point(30, 50);
            this.checkBoxExportAutoRun.Name = "checkBoxExportAutoRun";
            this.checkBoxExportAutoRun.AccessibleName = "checkBoxExportAutoRun";
            this.checkBoxExportAutoRun.Size = new System.Drawing.Size(427, 24);
            this.checkBoxExportAutoRun.TabIndex = 1;
            this.checkBoxExportAutoRun.Text = "Expor&t AutoRun Functionality For Codec";
            // 
            // checkBoxExportCodec
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportCodec, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportCodec, null);
            this.checkBoxExportCodec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportCodec.Location = new System.Drawing.Point(30, 27);
            this.checkBoxExportCodec.Name = "checkBoxExportCodec";
            this.checkBoxExportCodec.AccessibleName = "checkBoxExportCodec";
            this.checkBoxExportCodec.Size = new System.Drawing.Size(389, 34);
            this.checkBoxExportCodec.TabIndex = 0;
            this.checkBoxExportCodec.Text = "Exp&ort Codec Installation";
            // 
            // checkBoxExportIncludeSiteName
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportIncludeSiteName, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportIncludeSiteName, null);
            this.checkBoxExportIncludeSiteName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportIncludeSiteName.Location = new System.Drawing.Point(9, 89);
            this.checkBoxExportIncludeSiteName.Name = "checkBoxExportIncludeSiteName";
            this.checkBoxExportIncludeSiteName.AccessibleName = "checkBoxExportIncludeSiteName";
            this.checkBoxExportIncludeSiteName.Size = new System.Drawing.Size(389, 18);
            this.checkBoxExportIncludeSiteName.TabIndex = 0;
            this.checkBoxExportIncludeSiteName.Text = "Expo&rt Site Name";
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.balloonErrorProvider.SetError(this.panel4, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.panel4, null);
            this.panel4.Location = new System.Drawing.Point(3, 105);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(521, 28);
            this.panel4.TabIndex = 6;
            // 
            // zoneWorkspace1
            // 
            this.zoneWorkspace1.Controls.Add(this.panel3);
            this.zoneWorkspace1.Controls.Add(this.panel1);
            this.zoneWorkspace1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balloonErrorProvider.SetError(this.zoneWorkspace1, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.zoneWorkspace1, null);
            this.zoneWorkspace1.Location = new System.Drawing.Point(0, 0);
            this.zoneWorkspace1.Size = new System.Drawing.Size(540, 305);
            this.zoneWorkspace1.TabIndex = 51;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.xpButtonCloseCancel);
            this.panel3.Controls.Add(this.groupBoxProgress);
            this.panel3.Controls.Add(this.groupBoxCDOptions);
            this.panel3.Controls.Add(this.xpButtonExport);
            this.panel3.Controls.Add(this.checkBoxCloseOnSuccess);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.balloonErrorProvider.SetError(this.panel3, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.panel3, null);
            this.panel3.Location = new System.Drawing.Point(0, 55);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(540, 250);
            this.panel3.TabIndex = 2;
            // 
            // xpButtonCloseCancel
            // 
            this.xpButtonCloseCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.xpButtonCloseCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.xpButtonCloseCancel.AutoFitText = false;
            this.xpButtonCloseCancel.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Standard;
            this.xpButtonCloseCancel.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Normal;
            this.balloonErrorProvider.SetError(this.xpButtonCloseCancel, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.xpButtonCloseCancel, null);
            this.xpButtonCloseCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xpButtonCloseCancel.Location = new System.Drawing.Point(463, 217);
            this.xpButtonCloseCancel.Name = "xpButtonCloseCancel";
            this.xpButtonCloseCancel.Shortcut = System.Windows.Forms.Shortcut.None;
            this.xpButtonCloseCancel.Size = new System.Drawing.Size(75, 23);
            this.xpButtonCloseCancel.TabIndex = 53;
            this.xpButtonCloseCancel.Text = "Cancel";
            this.xpButtonCloseCancel.ToolTip = null;
            this.xpButtonCloseCancel.UseVisualStyleBackColor = true;
            // 
            // xpButtonExport
            // 
            this.xpButtonExport.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.xpButtonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.xpButtonExport.AutoFitText = false;
            this.xpButtonExport.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Standard;
            this.xpButtonExport.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Normal;
            this.xpButtonExport.Enabled = false;
            this.balloonErrorProvider.SetError(this.xpButtonExport, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.xpButtonExport, null);
            this.xpButtonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xpButtonExport.Location = new System.Drawing.Point(361, 218);
            this.xpButtonExport.Name = "xpButtonExport";
            this.xpButtonExport.Shortcut = System.Windows.Forms.Shortcut.None;
            this.xpButtonExport.Size = new System.Drawing.Size(75, 23);
            this.xpButtonExport.TabIndex = 52;
            this.xpButtonExport.Text = "E&xport";
            this.xpButtonExport.ToolTip = null;
            this.xpButtonExport.UseVisualStyleBackColor = true;
            // 
            // checkBoxCloseOnSuccess
            // 
            this.balloonErrorProvider.SetError(this.checkBoxCloseOnSuccess, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxCloseOnSuccess, null);
            this.checkBoxCloseOnSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxCloseOnSuccess.Location = new System.Drawing.Point(17, 218);
            this.checkBoxCloseOnSuccess.Name = "checkBoxCloseOnSuccess";
            this.checkBoxCloseOnSuccess.Size = new System.Drawing.Size(338, 23);
            this.checkBoxCloseOnSuccess.TabIndex = 51;
            this.checkBoxCloseOnSuccess.Text = "&Close Form On Export Success";
            // 
            // ExportInvestigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.zoneWorkspace1);
            this.balloonErrorProvider.SetError(this, null);
            this.balloonErrorProvider.SetExcludedCharacters(this, null);
            this.MinimumSize = new System.Drawing.Size(503, 265);
            this.Name = "ExportInvestigationView";
            this.Size = new System.Drawing.Size(540, 305);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxCDOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace1)).EndInit();
            this.zoneWorkspace1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Presenter
        /// </summary>
        [CreateNew]
        public ExportInvestigationViewPresenter Presenter
        {
            set
            {
                // CAB creates a new presenter for each view through CreateNew. Setting it also
                // points the presenter back at this view, which the presenter's callbacks depend
                // on.
                _presenter = value;
                _presenter.View = this;
            }
            get
            {
                return _presenter;
            }
        }

        public bool IsCancelling
        {
            set
            {
                m_IsCancelling = value;
            }
            get
            {
                return m_IsCancelling;
            }
        }

        public Boolean IsInBurnPhase
        {
            set
            {
                m_IsInBurnPhase = value;
            }
            get
            {
                return m_IsInBurnPhase;
            }
        }

        public Boolean IsFailed
        {
            set
            {
                m_IsFailed = value;
            }
            get
            {
                return m_IsFailed;
            }
        }

        #region Private Members

        /// <summary>
        /// Delegate types matching the callback signatures above, used to pass those methods to
        /// Invoke or BeginInvoke.
        /// </summary>
        private delegate void SetProgressBarStatusDelegate(Int32 NewValue, String GroupBoxText);
        private delegate void ShowMessageDelegate(String errMsg);
        private delegate void EnableControlsDelegate(Boolean enable, Boolean setHide);
        private delegate void ExportMediaDelegate();
        private delegate void ExportCompleteDelegate();
        private delegate void ExportFailedDelegate(String errMsg);
        private delegate String GetDestinationFolderDelegate();
        String burnFileName = String.Empty;

        #endregion
    }
}

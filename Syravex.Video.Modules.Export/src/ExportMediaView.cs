/*
 * Provides the export dialog as a WinForms user control. It gathers the options for an export
 * (previous minutes, export folder, file name, AVI format, codec and AutoRun, site name, offline
 * review), hands each user action to a presenter built for this view, and shows the export's
 * progress and result. Many public members can be called from worker threads; they queue
 * themselves onto the UI thread with BeginInvoke, through either this control or the shared
 * ReviewHelper UI sync control. m_ExportVideoInfo holds the request: the file name and destination
 * are written into it and it is passed to the presenter when an export starts. The view publishes
 * ExportStartRequested, ExportStatusTextChanged, ExportFailed and ExportDialogClosed with global
 * scope, and RegisterWorkspace must be given the same guid as ExportVideoInfoParam.ViewGuid for
 * Dispose to remove the workspace again.
 */
namespace Syravex.Video.Modules.Export
{
    #region Using Directive.

    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Infrastructure.Interface;
    using Infrastructure.Interface.Services;
    using Infrastructure.Interface.BusinessEntities;
    using Infrastructure.Interface.BusinessEntities.Interfaces;
    using Infrastructure.Interface.Helpers;
    using Infrastructure.UI.Controls;
    using Infrastructure.UI;
    using EventArgs = System.EventArgs;
    #endregion Using Directive.

    /// <summary>
    /// Marked as a Composite UI smart part so it can be shown in a workspace. The view keeps only
    /// UI state and forwards decisions such as browsing, validating, exporting and closing to
    /// ExportMediaViewPresenter, which ObjectBuilder injects through the Presenter property.
    /// </summary>
    [SmartPart]
    public class ExportMediaView : UserControl, IExportMediaView, IReviewExport
    {
        #region Public Enumeration.

        /// <summary>
        /// Signatures used to call a method again through BeginInvoke when it is reached off the UI
        /// thread. For example, EnableControls queues itself through EnableControlsDelegate, and
        /// ExportFailed does the same through ExportFailedDelegate.
        /// </summary>
        private delegate void EnableControlsDelegate(bool enable);
        private delegate void ExportCompleteDelegate();
        private delegate void ExportFailedDelegate(string ErrMsg);
        private delegate string GetDestinationFolderDelegate();
        private delegate void SetProgressBarStatusDelegate(int NewValue, string GroupBoxText);
        private delegate void ShowMessageDelegate(string errMsg);

        #endregion Public Enumeration.

        #region Class Members.

        /// <summary>
        /// Declares the Win32 GetDriveType entry point from kernel32, which classifies a drive by
        /// its root path.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
        public static extern long GetDriveType(string driveLetter);

        #region Private members.
        /// <summary>
        /// Backing field for IsCDDefaultExpPath. This class only stores it and never reads it for
        /// its own logic.
        /// </summary>
        private bool isCDDefaultExpPath;
        /// <summary>
        /// The export request itself. ExportVideoInfoParam creates it on first use,
        /// textBoxFileName_TextChanged and DestinationFolder write into it, and StartExportProcess
        /// passes this same object both to the ExportStartRequested event and to the presenter.
        /// </summary>
        private ExportVideoInfo m_ExportVideoInfo;
        /// <summary>
        /// The three state flags are set through their public properties. StartExportProcess clears
        /// all three at the start of each export.
        /// </summary>
        private bool m_IsCancelling;
        private bool m_IsInBurnPhase;
        private bool m_IsFailed;
        private IPropertyService m_PropertyService;
        /// <summary>
        /// Nullable so that null can mean "not read from settings yet"; ExportPandingQueueEnabled
        /// fills it on first access.
        /// </summary>
        private bool? m_ExportPandingQueueEnabled;
        /// <summary>
        /// Last state applied by EnableControls on the UI thread. It starts as false, so calling
        /// SetHideButtonOff before any EnableControls call leaves the Export button disabled.
        /// </summary>
        private bool contorlEnabled;
        private System.ComponentModel.IContainer components;
        private BalloonErrorProvider balloonErrorProvider;
        /// <summary>
        /// Declared here but created in the constructor instead of in InitializeComponent.
        /// </summary>
        private NGProgressBar progressBarProgress;
        /// <summary>
        /// Registered with the root work item in RegisterWorkspace, and panel3 is turned into a
        /// named zone inside it.
        /// </summary>
        private Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace zoneWorkspace1;
        private Panel panel2;
        private XPButton xpButtonCloseCancel;
        private XPButton xpButtonExport;
        private CheckBox checkBoxCloseOnSuccess;
        private Panel panel1;
        private XPButton xpButtonBrowse;
        private CheckBox checkBoxExportIncludeSiteName;
        private TextBox textBoxFileName;
        private Label labelFileName;
        private TextBox textBoxExportFolder;
        private Label labelExportFolder;
        private NumericUpDown numericUpDownExportMinutes;
        private Label labelExportMinutes;
        private Panel panel3;
        private RadioButton rdbStandard;
        private GroupBox groupBoxCDOptions;
        private CheckBox checkBoxExportAutoRun;
        private CheckBox checkBoxExportCodec;
        private GroupBox groupBoxProgress;
        private RadioButton rdbSyravex;
        private CheckBox checkBoxExportReview;

        #endregion Private members.

        #endregion Class Members.

        /// <summary>
        /// Stored on the presenter, not on the view, so Presenter must already be set or the access
        /// throws a NullReferenceException.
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

        public bool IsServerSideExport
        {
            get
            {
                // Goes through ExportVideoInfoParam, which creates the info object if it is
                // missing, so this never fails on a null request.
                return this.ExportVideoInfoParam.ServerSideExport;
            }
        }

        public bool IsCancelling
        {
            get
            {
                // A plain flag. StartExportProcess clears it, and no code in this class sets it to
                // true.
                return m_IsCancelling;
            }
            set
            {
                m_IsCancelling = value;
            }
        }

        public bool IsInBurnPhase
        {
            get
            {
                return m_IsInBurnPhase;
            }
            set
            {
                m_IsInBurnPhase = value;
            }
        }

        public bool IsFailed
        {
            get
            {
                return m_IsFailed;
            }
            set
            {
                m_IsFailed = value;
            }
        }

        public string TempDestinationFolder
        {
            get
            {
                // Kept only on the export info; no control shows this folder.
                return this.ExportVideoInfoParam.TempDestination;
            }
            set
            {
                this.ExportVideoInfoParam.TempDestination = value;
            }
        }

        #region Constructors and Destructor.

        /// <summary>
        /// InitializeComponent must run first because every later step uses designer-created
        /// controls. The progress bar is built and added next, and GlobalizeText then sizes and
        /// localizes the controls, including that bar.
        /// </summary>
        public ExportMediaView()
        {
            // On Form load this thread will be UI Thread.
            InitializeComponent();
            // The progress bar is created here rather than in the designer and is added to the
            // progress group box. Its range is 0 to 100, which the clamping in the progress
            // setters relies on.
            progressBarProgress = new NGProgressBar();
            progressBarProgress.BackColor = Color.Transparent;
            // As the designer does for the other controls except the file name box, the bar gets
            // no excluded-character pattern.
            balloonErrorProvider.SetExcludedCharacters(progressBarProgress, null);
            progressBarProgress.FontSize = 9F;
            // This position is in 96-DPI units; OnLoad later scales its Y value to the screen's
            // DPI.
            progressBarProgress.Location = new Point(6, 15);
            progressBarProgress.Maximum = 100;
            progressBarProgress.Minimum = 0;
            progressBarProgress.Name = "progressBarProgress";
            // This width is only the starting value. GlobalizeText replaces it, and OnLoad then
            // sets it again from the group box width.
            progressBarProgress.Size = new Size(478, 23);
            progressBarProgress.SkinKey = "NGProgressBar";
            progressBarProgress.Step = 1;
            progressBarProgress.TabIndex = 0;
            progressBarProgress.Value = 0;
            // Once added to the group box, the bar's Location is measured from the group box's
            // corner, not from the view's.
            this.groupBoxProgress.Controls.Add(progressBarProgress);

            // This replaces the designer text with a localized prefix. The listed characters match
            // the excluded-character pattern set on the file name box.
            this.balloonErrorProvider.SetError(this.textBoxFileName, ReviewLocalizationManager.Instance.LocalizeString("A file name cannot contain any of the following characters:") + "# . @ / \\ : * ? < >| \"");
            progressBarProgress.Minimum = 0;
            progressBarProgress.Maximum = 100;
            // Runs after the bar is in the group box so that the size lookup for
            // progressBarProgress in GlobalizeText applies to the bar that is actually shown.
            GlobalizeText();
            // InitializeComponent has already subscribed this handler. Removing it once and adding
            // it again leaves exactly one subscription, so F1 calls the presenter once.
            this.HelpRequested -= new HelpEventHandler(ExportMediaView_HelpRequested);
            this.HelpRequested += new HelpEventHandler(ExportMediaView_HelpRequested);
            SizeChanged += new EventHandler(ExportMediaView_SizeChanged);

            // These two handlers keep AutoRun dependent on the codec option.
            this.checkBoxExportAutoRun.CheckedChanged += new EventHandler(checkBoxExportAutoRun_CheckedChanged);
            this.checkBoxExportCodec.CheckedChanged += new EventHandler(checkBoxExportCodec_CheckedChanged);

            // GrowAndShrink lets panel3, the workspace and the view itself fit their content in
            // both directions, so the dialog also shrinks when the zone panel holds little or
            // nothing.
            panel3.AutoSize = true;
            panel3.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            zoneWorkspace1.AutoSize = true;
            zoneWorkspace1.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        void ExportMediaView_SizeChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// The guid suffix keeps the workspace and zone names unique per dialog, so several export
        /// dialogs can be registered with the root work item at once.
        /// </summary>
        public void RegisterWorkspace(string guid)
        {
            // Registration goes through ReviewHelper's work item, while UnRegisterWorkspace looks
            // the name up through the presenter's work item. Both use RootWorkItem.
            ReviewHelper.Instance.WorkItem.RootWorkItem.Workspaces.Add(zoneWorkspace1, "ExportDialogZoneWorkSpace" + guid);
            // panel3 is docked at the bottom of the options group box, so smart parts shown in
            // this zone appear inside the options area.
            zoneWorkspace1.SetZoneName(panel3, "ExportServerSideCheckBoxWorkSpace" + guid);
        }

        /// <summary>
        /// Looks up the name using ExportVideoInfoParam.ViewGuid, so it matches only when that is
        /// the same guid that was passed to RegisterWorkspace. ExportDialogClosed is published in
        /// every case.
        /// </summary>
        private void UnRegisterWorkspace()
        {
            if (_presenter.WorkItem.RootWorkItem.Workspaces.Contains("ExportDialogZoneWorkSpace" + this.ExportVideoInfoParam.ViewGuid))
            {
                // The workspace is removed by object, while the check above looks it up by name.
                _presenter.WorkItem.RootWorkItem.Workspaces.Remove(zoneWorkspace1);
            }

            // The event carries the view's guid so listeners can tell which of several open export
            // dialogs has closed.
            _presenter.WorkItem.EventTopics["ExportDialogClosed"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>(this.ExportVideoInfoParam.ViewGuid), _presenter.WorkItem, PublicationScope.Global);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The presenter is told the view is ready before the base load runs and before the bar
            // is laid out.
            _presenter.OnViewReady();
            base.OnLoad(e);
            using (Graphics g = CreateGraphics())
            {
                // Only the Y position is scaled for DPI. For example, Y 15 at 144 DPI becomes 15 *
                // 1.5 = 22.
                progressBarProgress.Location = new Point(progressBarProgress.Location.X, (int)((progressBarProgress.Location.Y) * (g.DpiX / 96)));
            }
            // The width leaves equal margins on both sides. With X at 6 and a group box 493 wide,
            // the bar is 493 - 12 = 481 wide.
            progressBarProgress.Size = new Size(this.groupBoxProgress.Width - (progressBarProgress.Location.X * 2), this.progressBarProgress.Height);
        }

        private void ExportMediaView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 help is handled entirely by the presenter.
            this.Presenter.HelpRequested();
        }

        #endregion Constructors and Destructor.

        #region Public vars
        /// <summary>
        /// ObjectBuilder injects the service when it builds the view. The getter below covers the
        /// case where nothing was injected.
        /// </summary>
        [ServiceDependency]
        public IPropertyService PropertyService
        {
            get
            {
                // Falls back to the work item's service when no service was injected.
                if (m_PropertyService == null)
                {
                    // This fallback needs Presenter to be set, because it reads the service from
                    // the presenter's work item.
                    m_PropertyService = _presenter.WorkItem.Services.Get<IPropertyService>();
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
                // The comparison with "On" is exact and case-sensitive, so any other value means
                // automatic export is off.
                return PropertyService.Contains("Automatic export enabled") && PropertyService["Automatic export enabled"] == "On";
            }
        }

        /// <summary>
        /// Read once from settings, defaulting to true when the key is absent, and cached for the
        /// life of the view.
        /// </summary>
        public bool ExportPandingQueueEnabled
        {
            get
            {
                if (m_ExportPandingQueueEnabled == null)
                {
                    // GetBoolean returns the default of true when the setting is missing, so the
                    // queue counts as enabled unless it is switched off explicitly.
                    m_ExportPandingQueueEnabled = ReviewHelper.Instance.Settings.GetBoolean("ExportPandingQueueEnabled", true);
                }
                // The comparison turns the cached bool? into a plain bool; it is never null at
                // this point.
                return m_ExportPandingQueueEnabled == true;
            }
        }

        /// <summary>
        /// This only acts when the pending export queue is enabled; otherwise the button's state is
        /// left as it is.
        /// </summary>
        public void SetEnabledCloseCancelButton(bool enable)
        {
            if (this.ExportPandingQueueEnabled)
            {
                // When the button is already in the requested state, the method returns before any
                // marshalling, so repeated calls cost nothing.
                if (enable == xpButtonCloseCancel.Enabled)
                {
                    return;
                }

                // When the call is queued, the repeated call on the UI thread runs the
                // enabled-state check again before it changes the button.
                if (InvokeRequired)
                {
                    GenericEventHandler<bool> sfd = SetEnabledCloseCancelButton;
                    BeginInvoke(sfd, new object[] { enable });
                    return;
                }
                xpButtonCloseCancel.Enabled = enable;
            }
        }

        // Option dependency checks
        private void checkBoxExportCodec_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking Codec while AutoRun is checked clears AutoRun. The AutoRun handler then
            // runs with Checked false and does nothing, so the two handlers cannot call each other
            // in a loop.
            if (this.checkBoxExportAutoRun.Checked)
                if (!this.checkBoxExportCodec.Checked)
                    this.checkBoxExportAutoRun.Checked = false;
        }

        private void checkBoxExportAutoRun_CheckedChanged(object sender, EventArgs e)
        {
            // Checking AutoRun forces the codec on. Together with the handler above, this keeps
            // AutoRun checked only when Codec is checked.
            if (this.checkBoxExportAutoRun.Checked)
                if (!this.checkBoxExportCodec.Checked)
                    this.checkBoxExportCodec.Checked = true;
        }

        private void xpButtonExport_Click(object sender, EventArgs e)
        {
            // The user's click is the only path that passes true, which lets the presenter
            // override the held export info.
            this.StartExportProcess(true);
        }

        internal void StartAutoExport()
        {
            // Automatic export reuses the same path as a click but keeps the held export info as
            // it is.
            this.StartExportProcess(false);
        }

        /// <summary>
        /// Shared by the Export click, auto export and pending export. Only the Export click passes
        /// true for shouldOverrideExportVideInfo.
        /// </summary>
        private void StartExportProcess(bool shouldOverrideExportVideInfo)
        {
            // While an export runs, EnableControls(false) relabels the Export button "Hide", so a
            // click then only hides the dialog and starts nothing. The check compares localized
            // text, so it must use the same key that EnableControls sets.
            if (this.xpButtonExport.Text == ReviewLocalizationManager.Instance.LocalizeString("Hide"))
            {
                // Only the window is hidden here; this call starts nothing and stops nothing.
                this.SetViewVisibility(false);
            }
            else
            {
                // The state flags are reset before anything is published, so listeners of
                // ExportStartRequested never see the flags from the previous run.
                IsFailed = false;
                IsCancelling = false;
                IsInBurnPhase = false;

                // The tree node is cleared before the start event and before the presenter begins
                // the export.
                this.PresenterMediaView.CleanViewTreeNode();
                // The event carries m_ExportVideoInfo itself, which is the object the presenter
                // receives on the next line.
                _presenter.WorkItem.EventTopics["ExportStartRequested"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<IExportVideoInfo>(this.m_ExportVideoInfo), _presenter.WorkItem, PublicationScope.Global);
                // Called right after the event is fired, with the same request object that
                // listeners received.
                this.Presenter.ExportMedia(this.m_ExportVideoInfo, shouldOverrideExportVideInfo);
            }
        }

        public void StartPendingExport()
        {
            // Same path as StartExport and automatic export: the held options are not overridden.
            this.StartExportProcess(false);
        }

        /// <summary>
        /// Starts the export with the options already held, as a pending or automatic export does.
        /// </summary>
        public void StartExport()
        {
            this.StartExportProcess(false);
        }

        /// <summary>
        /// The export's info, or null when none has been set.
        /// </summary>
        public IExportInfo ExportInfo
        {
            get
            {
                return m_ExportVideoInfo;
            }
        }

        public void ValidateExport()
        {
            // Validation uses the held request and passes false, as the non-click export paths do.
            this.Presenter.ValidateExport(this.m_ExportVideoInfo, false);
        }

        /// <summary>
        /// Browse Button Click Event
        /// </summary>
        private void xpButtonBrowse_Click(object sender, EventArgs e)
        {
            // Folder choice is handled by the presenter, which reports the result back through
            // DestinationFolder or LastExportDirectory.
            this.Presenter.BrowseClicked();
        }

        // Close/Cancel Button Click event
        private void xpButtonCloseCancel_Click(object sender, EventArgs e)
        {
            // Whether this cancels a running export or closes the dialog is decided by the
            // presenter.
            this.Presenter.CloseExportMediaView();
        }

        private void textBoxFileName_TextChanged(object sender, EventArgs e)
        {
            // Only leading spaces are trimmed. "   " leaves Export disabled, while "a " enables
            // it. The untrimmed text is still stored as FileName.
            this.xpButtonExport.Enabled = (this.textBoxFileName.Text.TrimStart(new char[] { ' ' }).Length > 0);
            // Stored on every keystroke, so FileName always shows the box's current text, even
            // while the Export button is disabled.
            ExportVideoInfoParam.FileName = this.textBoxFileName.Text;
        }

        /// <summary>
        /// The Size is computed again at the end because some layouts depend on the localized texts
        /// that are set in between.
        /// </summary>
        private void GlobalizeText()
        {
            // Each lookup takes the control and this module's name. The view's own size is looked
            // up first, before any text changes.
            this.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this, "Syravex.Video.Modules.Export");
            // The three controls get new Name values here, before the size and location lookups
            // below run for them.
            this.textBoxExportFolder.Name = "textBoxExportFolderMedia";
            this.textBoxFileName.Name = "textBoxFileNameMedia";
            this.xpButtonBrowse.Name = "xpButtonBrowseMedia";
            // Localization keys are the designer's English texts, including their '&' access-key
            // markers.
            this.labelExportMinutes.Text = ReviewLocalizationManager.Instance.LocalizeString("&Previous Minutes To Export:");
            this.labelExportFolder.Text = ReviewLocalizationManager.Instance.LocalizeString("&Export Folder:");
            this.labelFileName.Text = ReviewLocalizationManager.Instance.LocalizeString("&File Name:");
            groupBoxCDOptions.Text = ReviewLocalizationManager.Instance.LocalizeString("Options");
            this.checkBoxExportCodec.Text = ReviewLocalizationManager.Instance.LocalizeString("Exp&ort Codec Installation");
            this.checkBoxExportAutoRun.Text = ReviewLocalizationManager.Instance.LocalizeString("Expor&t AutoRun Functionality For Codec");
            this.checkBoxExportIncludeSiteName.Text = ReviewLocalizationManager.Instance.LocalizeString("Expo&rt Site Name");
            this.groupBoxProgress.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Progress");
            this.checkBoxCloseOnSuccess.Text = ReviewLocalizationManager.Instance.LocalizeString("&Close Form On Export Success");
            this.xpButtonBrowse.Text = ReviewLocalizationManager.Instance.LocalizeString("&Browse");
            this.xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("E&xport");
            this.xpButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");

            // The minutes box is moved after its label text changes, so a longer translated label
            // does not overlap it.
            this.numericUpDownExportMinutes.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.numericUpDownExportMinutes, "Syravex.Video.Modules.Export");
            this.labelExportMinutes.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.labelExportMinutes, "Syravex.Video.Modules.Export");

            this.textBoxExportFolder.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.textBoxExportFolder, "Syravex.Video.Modules.Export");
            this.textBoxExportFolder.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.textBoxExportFolder, "Syravex.Video.Modules.Export");

            this.textBoxFileName.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.textBoxFileName, "Syravex.Video.Modules.Export");
            this.textBoxFileName.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.textBoxFileName, "Syravex.Video.Modules.Export");

            this.xpButtonBrowse.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.xpButtonBrowse, "Syravex.Video.Modules.Export");

            this.progressBarProgress.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.progressBarProgress, "Syravex.Video.Modules.Export");
            
            this.groupBoxCDOptions.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.groupBoxCDOptions, "Syravex.Video.Modules.Export");

            this.groupBoxProgress.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.groupBoxProgress, "Syravex.Video.Modules.Export");
            
            this.labelExportFolder.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.labelExportFolder, "Syravex.Video.Modules.Export");

            this.xpButtonCloseCancel.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.xpButtonCloseCancel, "Syravex.Video.Modules.Export");

            this.xpButtonCloseCancel.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.xpButtonCloseCancel, "Syravex.Video.Modules.Export");

            this.xpButtonExport.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.xpButtonExport, "Syravex.Video.Modules.Export");
            this.xpButtonExport.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.xpButtonExport, "Syravex.Video.Modules.Export");

            this.xpButtonBrowse.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.xpButtonBrowse, "Syravex.Video.Modules.Export");

            // The radio buttons use their current designer text as the key. Running this method a
            // second time would look up the translated text instead.
            this.rdbStandard.Text = ReviewLocalizationManager.Instance.LocalizeString(rdbStandard.Text);
            this.rdbSyravex.Text = ReviewLocalizationManager.Instance.LocalizeString(rdbSyravex.Text);

            // Recalculate sizes after the all menu textes updated
            this.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this, "Syravex.Video.Modules.Export");
            // Browse is placed again once the view's final size is known, because the button is
            // anchored to the right edge.
            this.xpButtonBrowse.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.xpButtonBrowse, "Syravex.Video.Modules.Export");

            // The generic AVI option is placed and sized only after its text is localized above.
            this.rdbStandard.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(this.rdbStandard, "Syravex.Video.Modules.Export");
            this.rdbStandard.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.rdbStandard, "Syravex.Video.Modules.Export");

            this.checkBoxCloseOnSuccess.Size = ReviewLocalizationManager.Instance.GetDynamicSize(this.checkBoxCloseOnSuccess, "Syravex.Video.Modules.Export"); ;

            // Set after the final size lookup, so this text takes no part in sizing the dialog.
            this.checkBoxExportReview.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Review Offline");
        }

        private void numericUpDownExportMinutes_Leave(object sender, EventArgs e)
        {
            // An emptied box is restored to the designer default of 5 minutes when focus leaves.
            // The allowed range is 1 to 10000.
            if (numericUpDownExportMinutes.Text == string.Empty)
            {
                // Both Text and Value are set so the displayed text and the stored value agree
                // again. Value 5 lies inside the allowed range of 1 to 10000.
                numericUpDownExportMinutes.Text = "5";
                numericUpDownExportMinutes.Value = 5;
            }
        }

        #region Public Methods

        public void ShowMessage(string message)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke returns at once, so a worker thread that reports an error is never
                // blocked by the modal box.
                ShowMessageDelegate del = this.ShowMessage;
                this.BeginInvoke(del, message);
            }
            else
            {
                // The message is treated as a localization key, so callers pass the untranslated
                // text.
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(message), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Marshals through the shared UI sync control, not through this control, so it also works
        /// when this control's handle is not the one used for invoking.
        /// </summary>
        public void EnableControls(bool bEnable)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                EnableControlsDelegate enableControlsDelegate = EnableControls;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(enableControlsDelegate, new object[] { bEnable });
            }
            else
            {
                // Only the options, file name, Browse and minutes controls are switched here.
                // Close/Cancel is left alone, and Export only changes its caption.
                this.groupBoxCDOptions.Enabled = bEnable;
                this.textBoxFileName.Enabled = bEnable;
                this.xpButtonBrowse.Enabled = bEnable;

                // Disabling the controls turns the Export button into "Hide" (see
                // StartExportProcess). Enabling them turns it back into "Export".
                if (!bEnable)
                {
                    this.xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("Hide");
                }
                else
                {
                    this.xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("E&xport");
                }

                this.numericUpDownExportMinutes.Enabled = bEnable;

                // Remembers the last enabled state so that SetHideButtonOff can restore the Export
                // button to match it.
                this.contorlEnabled = bEnable;
            }
        }

        public void EnableControls(bool bEnable, bool bSetHideBtn)
        {
            // Behaves exactly like the one-argument overload.
            this.EnableControls(bEnable);
        }

        public void WriteToDisc()
        {
            // The disc-writing members below only forward to the presenter, which holds the task
            // state.
            this.PresenterMediaView.WriteToDisc();
        }

        public bool PrepareDiscWriteTask()
        {
            return this.PresenterMediaView.PrepareDiscWriteTask();
        }

        public int NumberOfFilesToBurn
        {
            get
            {
                return PresenterMediaView.NumberOfFilesToBurn;
            }
        }

        public string CheckEnoughSpace()
        {
            return this.PresenterMediaView.CheckEnoughSpace();
        }

        /// <summary>
        /// Can be called from worker threads. Off the UI thread the call is queued with BeginInvoke
        /// and returns at once, so the bar may update after the caller has moved on.
        /// </summary>
        public void SetProgressStatus(int progressValues, string statusMessage)
        {
            if (this.InvokeRequired)
            {
                // The values are queued unchanged; localization and clamping happen in the
                // repeated call on the UI thread.
                SetProgressBarStatusDelegate sdd = SetProgressStatus;
                this.BeginInvoke(sdd, new object[] { progressValues, statusMessage });
                return;
            }

            // The text is localized before the comparison below, so the check compares localized
            // texts.
            statusMessage = ReviewLocalizationManager.Instance.LocalizeString(statusMessage);

            // The value is clamped to the bar's 0 to 100 range before it is assigned. For example,
            // 130 shows as 100 and -5 shows as 0.
            if (progressValues > 100)
            {
                progressValues = 100;
            }
            else if (progressValues < 0)
            {
                progressValues = 0;
            }

            // ExportStatusTextChanged fires only when the localized text actually changes, so
            // repeated progress ticks with the same message publish nothing.
            if (statusMessage != this.groupBoxProgress.Text)
            {
                this.groupBoxProgress.Text = statusMessage;
                _presenter.WorkItem.EventTopics["ExportStatusTextChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>(statusMessage), _presenter.WorkItem, PublicationScope.Global);
            }

            // The value is set after the text, so by the time the bar moves, listeners already
            // have the new status text.
            progressBarProgress.Value = progressValues;
        }

        /// <summary>
        /// Puts back the "Export" caption, with the button enabled only if the last EnableControls
        /// call enabled the controls.
        /// </summary>
        public void SetHideButtonOff()
        {
            if (this.InvokeRequired)
            {
                GenericEventHandler sdd = SetHideButtonOff;
                // The handler takes no arguments, so null is passed as the argument array.
                this.BeginInvoke(sdd, null);
            }
            else
            {
                this.xpButtonExport.Text = ReviewLocalizationManager.Instance.LocalizeString("E&xport");
                this.xpButtonExport.Enabled = this.contorlEnabled;
            }
        }

        /// <summary>
        /// Hiding minimizes the window first and then hides it. Showing makes it visible first and
        /// then restores it to normal size. Any failure is logged and never rethrown.
        /// </summary>
        public void SetViewVisibility(bool value)
        {
            // Marshals through the shared UI sync control, like EnableControls, so hiding and
            // showing are queued in the same place as the control state changes.
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<bool> setViewVisibilityDelegate = this.SetViewVisibility;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(setViewVisibilityDelegate, new object[] { value });
            }
            else
            {
                try
                {
                    if (!value)
                    {
                        // Check if the ParentForm is not null, before accessing it.
                        if (this.ParentForm != null)
                        {
                            this.ParentForm.WindowState = FormWindowState.Minimized;
                            this.ParentForm.Visible = value;
                        }
                    }
                    else
                    {
                        // Check if the ParentForm is not null, before accessing it.
                        if (this.ParentForm != null)
                        {
                            this.ParentForm.Visible = value;
                            this.ParentForm.WindowState = FormWindowState.Normal;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Only the exception message is logged, without the stack trace.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// Sets only the bar value, clamped to 0 to 100 (for example, 250 shows as 100). It then
        /// pumps messages so the bar repaints even when the caller is running work on the UI
        /// thread.
        /// </summary>
        public void SetProgressPercenteageOnly(int progressValues)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<int> setProgressPercenteageOnlyDelegate = this.SetProgressPercenteageOnly;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(setProgressPercenteageOnlyDelegate, new object[] { progressValues });
            }
            else
            {
                if (progressValues > 100)
                {
                    progressValues = 100;
                }
                else if (progressValues < 0)
                {
                    progressValues = 0;
                }

                progressBarProgress.Value = progressValues;

                // DoEvents also runs any pending input, so a queued click such as Hide or Cancel
                // can run inside this call before it returns.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Unlike SetProgressStatus, the message is shown exactly as given, without localization.
        /// Errors are logged and not rethrown, and messages are pumped afterwards.
        /// </summary>
        public void SetProgressStatusOnly(string statusMessage)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                GenericEventHandler<string> setProgressStatusOnlyDelegate = this.SetProgressStatusOnly;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(setProgressStatusOnlyDelegate, new object[] { statusMessage });
            }
            else
            {
                try
                {
                    // The text is compared and shown exactly as passed, so a caller that passes
                    // already localized text gets the same result as SetProgressStatus.
                    if (statusMessage != this.groupBoxProgress.Text)
                    {
                        this.groupBoxProgress.Text = statusMessage;
                        _presenter.WorkItem.EventTopics["ExportStatusTextChanged"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>(statusMessage), _presenter.WorkItem, PublicationScope.Global);
                    }
                }
                catch (System.Exception ex)
                {
                    // ToString logs the stack trace as well, unlike the message-only log in
                    // SetViewVisibility.
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
                }
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// If "close on success" is checked, the view is closed through the presenter. Otherwise
        /// the dialog stays open: Cancel becomes Close, Export is disabled so the same run cannot
        /// be repeated, and the bar is set to 100.
        /// </summary>
        public void ExportComplete()
        {
            if (this.InvokeRequired)
            {
                ExportCompleteDelegate ecd = ExportComplete;
                // Queued through this control, while ExportFailed is queued through the shared UI
                // sync control.
                this.BeginInvoke(ecd);
            }
            else
            {
                if (this.checkBoxCloseOnSuccess.Checked)
                {
                    // When the dialog closes on success, the bar and the status text are not
                    // updated.
                    this.Presenter.OnCloseView();
                }
                else
                {
                    this.xpButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                    this.xpButtonExport.Enabled = false;
                    // This only takes effect when the pending export queue is enabled; otherwise
                    // Close keeps whatever enabled state it had.
                    SetEnabledCloseCancelButton(true);
                    // The text is localized here and then passed through LocalizeString again
                    // inside SetProgressStatus.
                    this.SetProgressStatus(100, ReviewLocalizationManager.Instance.LocalizeString("Export Successful"));
                }
            }
        }

        /// <summary>
        /// On failure the dialog is made visible again, in case it was hidden during the run, and
        /// the controls are re-enabled last, which also puts the "Export" caption back.
        /// </summary>
        public void ExportFailed(string errMsg)
        {
            if (ReviewHelper.Instance.UISyncContextControl.InvokeRequired)
            {
                ExportFailedDelegate efd = ExportFailed;
                ReviewHelper.Instance.UISyncContextControl.BeginInvoke(efd, new object[] { errMsg });
            }
            else
            {
                // The logged text is "Export Failed: " followed by the localized message.
                errMsg = ReviewLocalizationManager.Instance.LocalizeString("Export Failed") + ": " + ReviewLocalizationManager.Instance.LocalizeString(errMsg);
                // Cancel becomes Close, as after a successful export.
                this.xpButtonCloseCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
                SetEnabledCloseCancelButton(true);
                // The bar is reset to 0 and the status shows the localized failure text.
                this.SetProgressStatus(0, ReviewLocalizationManager.Instance.LocalizeString("Export Failed"));
                this.SetViewVisibility(true);
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, errMsg);
                // This also sets contorlEnabled to true, so a later SetHideButtonOff enables
                // Export again.
                this.EnableControls(true);
            }
        }

        public void UpdateUIOnExportComplete()
        {
            // Kept as an entry point for callers; it behaves exactly like ExportComplete.
            this.ExportComplete();
        }

        /// <summary>
        /// ExportFailed may only be queued at this point, so the ExportFailed event can reach
        /// listeners before the dialog shows the failure.
        /// </summary>
        public void UpdateUIOnExportFailed(string message)
        {
            this.ExportFailed(message);
            // Listeners get the original message, not the localized "Export Failed: ..." text that
            // is logged.
            _presenter.WorkItem.EventTopics["ExportFailed"].Fire(this, new Syravex.Video.Modules.Infrastructure.Interface.EventArgs<string>(message), _presenter.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Setting a control through this property or the similar ones below changes only the
        /// field. The control that is already placed in panel1 stays on the form, and the handlers
        /// the designer wired stay on it.
        /// </summary>
        public Label LabelExportMinutes
        {
            get
            {
                return this.labelExportMinutes;
            }
            set
            {
                this.labelExportMinutes = value;
            }
        }


        /// <summary>
        /// Created on first access, so callers never get null from this property.
        /// </summary>
        public ExportVideoInfo ExportVideoInfoParam
        {
            get
            {
                if (m_ExportVideoInfo == null)
                {
                    // Creating the object here means that a view that was never given a request
                    // still has one to fill in.
                    m_ExportVideoInfo = new ExportVideoInfo();
                }
                return m_ExportVideoInfo;
            }
            set
            {
                // Setting null is allowed. The next get then creates a fresh, empty
                // ExportVideoInfo, and ExportInfo returns null until that happens.
                m_ExportVideoInfo = value;
            }
        }

        public void CloseExportMediaView()
        {
            this.Presenter.CloseExportMediaView();
        }

        public ExportMediaViewPresenter PresenterMediaView
        {
            get
            {
                // Returns the same injected presenter; the other name lets callers see it as the
                // media view's presenter.
                return this.Presenter;
            }
        }

        public NumericUpDown NumericUpDownExportMinutes
        {
            get
            {
                return this.numericUpDownExportMinutes;
            }
            set
            {
                this.numericUpDownExportMinutes = value;
            }
        }

        public TextBox TextBoxFileName
        {
            get
            {
                return this.textBoxFileName;
            }
            set
            {
                this.textBoxFileName = value;
            }
        }
        public TextBox TextBoxExportFolder
        {
            get
            {
                return this.textBoxExportFolder;
            }
            set
            {
                this.textBoxExportFolder = value;
            }
        }

        public XPButton XPButtonCloseCancel
        {
            get
            {
                return this.xpButtonCloseCancel;
            }
            set
            {
                this.xpButtonCloseCancel = value;
            }
        }

        public bool IsAutoCloseExport
        {
            get
            {
                // This is the check box that ExportComplete reads to decide whether to close the
                // view after success.
                return this.checkBoxCloseOnSuccess.Checked;
            }
            set
            {
                this.checkBoxCloseOnSuccess.Checked = value;
            }
        }

        public string LastExportDirectory
        {
            get
            {
                // Unlike DestinationFolder, this writes the text box directly, without
                // marshalling, and leaves the export info's Destination as it is.
                return this.textBoxExportFolder.Text;
            }
            set
            {
                this.textBoxExportFolder.Text = value;
            }
        }

        public bool IsCDDefaultExpPath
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

        public string FileName
        {
            get
            {
                // Read from the export info, which textBoxFileName_TextChanged keeps in line with
                // the text box.
                return this.ExportVideoInfoParam.FileName;
            }
        }
        /// <summary>
        /// The text box update may be queued to the UI thread, but the stored Destination changes
        /// immediately. Readers of DestinationFolder therefore see the new value before the text
        /// box does.
        /// </summary>
        public string DestinationFolder
        {
            get
            {
                return this.ExportVideoInfoParam.Destination;
            }
            set
            {
                // The text box is updated first, or queued to be updated, and then the stored
                // destination is set.
                UpdateDestinationFolder(value);
                this.ExportVideoInfoParam.Destination = value;
            }
        }

        public IReviewVideoExportTask Task
        {
            get
            {
                // Comes from the presenter, which owns the export task.
                return this.Presenter.Task;
            }
        }

        private void UpdateDestinationFolder(string value)
        {
            if (this.InvokeRequired)
            {
                // The delegate queues this same method, and its second run takes the else branch
                // on the UI thread.
                var sfd = new GenericEventHandler<string>(UpdateDestinationFolder);
                BeginInvoke(sfd, new object[] { value });
            }
            else
            {
                textBoxExportFolder.Text = value;
            }
        }

        public bool ExportAutoRunSelected
        {
            get
            {
                return this.checkBoxExportAutoRun.Checked;
            }
            set
            {
                // Setting this to true also checks Codec through
                // checkBoxExportAutoRun_CheckedChanged.
                this.checkBoxExportAutoRun.Checked = value;
            }
        }

        public bool ExportStandardAvi
        {
            get
            {
                // Both format options are in the same group box, so checking one clears the other.
                // Setting the checked one to false leaves neither option checked.
                return this.rdbStandard.Checked;
            }
            set
            {
                this.rdbStandard.Checked = value;
            }
        }

        public bool ExportSyravexAvi
        {
            get
            {
                return this.rdbSyravex.Checked;
            }
            set
            {
                this.rdbSyravex.Checked = value;
            }
        }

        public bool ExportCodecsSelected
        {
            get
            {
                return this.checkBoxExportCodec.Checked;
            }
            set
            {
                // Setting this to false also clears AutoRun through
                // checkBoxExportCodec_CheckedChanged.
                this.checkBoxExportCodec.Checked = value;
            }
        }

        public bool ExportReviewSelected
        {
            get
            {
                return this.checkBoxExportReview.Checked;
            }
            set
            {
                this.checkBoxExportReview.Checked = value;
            }
        }

        /// <summary>
        /// This properly holds whether to include site name in case of export to CD selection
        /// </summary>
        public bool ExportIncludeSiteNameSelected
        {
            get
            {
                return this.checkBoxExportIncludeSiteName.Checked;
            }
            set
            {
                this.checkBoxExportIncludeSiteName.Checked = value;
            }
        }

        public bool ExportReview
        {
            get
            {
                // Reads and writes the same check box as ExportReviewSelected.
                return this.checkBoxExportReview.Checked;
            }
            set
            {
                this.checkBoxExportReview.Checked = value;
            }
        }

        public string StatusMessgae
        {
            get
            {
                // Unlike the progress setters, this setter neither marshals nor fires
                // ExportStatusTextChanged.
                return this.groupBoxProgress.Text;
            }
            set
            {
                // Writes the group box caption directly, so the text is neither localized nor
                // published.
                this.groupBoxProgress.Text = value;
            }
        }

        public NGProgressBar ProgressBarExport
        {
            get
            {
                return this.progressBarProgress;
            }
            set
            {
                this.progressBarProgress = value;
            }
        }

        #endregion Public Properties


        #region Overrides
        /// <summary>
        /// The designer sets Checked to true before it attaches this handler, so the handler first
        /// runs when the user switches to the generic AVI option.
        /// </summary>
        private void rdbSyravex_CheckedChanged(object sender, EventArgs e)
        {
            // The codec and AutoRun options are usable only while the Syravex AVI format is
            // selected. Choosing the generic AVI option disables both, but their checked state is
            // left as it is.
            this.checkBoxExportAutoRun.Enabled = this.checkBoxExportCodec.Enabled = this.rdbSyravex.Checked;
        }

        #endregion

        #endregion Public Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unregistering runs first, so ExportDialogClosed is published before the presenter is
            // disposed. An exception in any step is logged and the steps after it, including
            // base.Dispose, do not run.
            try
            {
                if (disposing)
                {
                    // Runs before the presenter is disposed, because it reads the presenter's work
                    // item and the view's ExportVideoInfoParam.
                    UnRegisterWorkspace();
                    if (this._presenter != null)
                    {
                        // The view disposes the presenter that ObjectBuilder created for it.
                        this._presenter.Dispose();
                    }
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (System.Exception)
            {
                // Only fixed text is logged; the exception itself is discarded.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error occured while disposing");
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.zoneWorkspace1 = new Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxProgress = new System.Windows.Forms.GroupBox();
            this.groupBoxCDOptions = new System.Windows.Forms.GroupBox();
            this.checkBoxExportReview = new System.Windows.Forms.CheckBox();
            this.checkBoxExportCodec = new System.Windows.Forms.CheckBox();
            this.rdbSyravex = new System.Windows.Forms.RadioButton();
            this.checkBoxExportAutoRun = new System.Windows.Forms.CheckBox();
            this.rdbStandard = new System.Windows.Forms.RadioButton();
            this.checkBoxExportIncludeSiteName = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.xpButtonCloseCancel = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.xpButtonExport = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.checkBoxCloseOnSuccess = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.xpButtonBrowse = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.labelFileName = new System.Windows.Forms.Label();
            this.textBoxExportFolder = new System.Windows.Forms.TextBox();
            this.labelExportFolder = new System.Windows.Forms.Label();
            this.numericUpDownExportMinutes = new System.Windows.Forms.NumericUpDown();
            this.labelExportMinutes = new System.Windows.Forms.Label();
            this.balloonErrorProvider = new Syravex.Video.Modules.Infrastructure.UI.Controls.BalloonErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace1)).BeginInit();
            this.zoneWorkspace1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxCDOptions.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExportMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // zoneWorkspace1
            // 
            this.zoneWorkspace1.Controls.Add(this.panel2);
            this.zoneWorkspace1.Controls.Add(this.panel1);
            this.zoneWorkspace1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.balloonErrorProvider.SetError(this.zoneWorkspace1, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.zoneWorkspace1, null);
            this.zoneWorkspace1.Location = new System.Drawing.Point(0, 0);
            this.zoneWorkspace1.Size = new System.Drawing.Size(503, 332);
            this.zoneWorkspace1.TabIndex = 53;

            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBoxProgress);
            this.panel2.Controls.Add(this.groupBoxCDOptions);
            this.panel2.Controls.Add(this.xpButtonCloseCancel);
            this.panel2.Controls.Add(this.xpButtonExport);
            this.panel2.Controls.Add(this.checkBoxCloseOnSuccess);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.balloonErrorProvider.SetError(this.panel2, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.panel2, null);
            this.panel2.Location = new System.Drawing.Point(0, 97);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(503, 235);
            this.panel2.TabIndex = 65;
            // 
            // groupBoxProgress
            // 
            this.groupBoxProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.balloonErrorProvider.SetError(this.groupBoxProgress, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.groupBoxProgress, null);
            this.groupBoxProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxProgress.Location = new System.Drawing.Point(3, 155);
            this.groupBoxProgress.Name = "groupBoxProgress";
            this.groupBoxProgress.Size = new System.Drawing.Size(493, 45);
            this.groupBoxProgress.TabIndex = 71;
            this.groupBoxProgress.TabStop = false;
            this.groupBoxProgress.Text = "Export Progress";
            // 
            // groupBoxCDOptions
            // 
            this.groupBoxCDOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportReview);
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportCodec);
            this.groupBoxCDOptions.Controls.Add(this.rdbSyravex);
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportAutoRun);
            this.groupBoxCDOptions.Controls.Add(this.rdbStandard);
            this.groupBoxCDOptions.Controls.Add(this.checkBoxExportIncludeSiteName);
            this.groupBoxCDOptions.Controls.Add(this.panel3);
            this.balloonErrorProvider.SetError(this.groupBoxCDOptions, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.groupBoxCDOptions, null);
            this.groupBoxCDOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxCDOptions.Location = new System.Drawing.Point(3, 3);
            this.groupBoxCDOptions.Name = "groupBoxCDOptions";
            this.groupBoxCDOptions.Size = new System.Drawing.Size(493, 152);
            this.groupBoxCDOptions.TabIndex = 70;
            this.groupBoxCDOptions.TabStop = false;
            this.groupBoxCDOptions.Text = "Options";
            // 
            // checkBoxExportReview
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportReview, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportReview, null);
            this.checkBoxExportReview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportReview.Location = new System.Drawing.Point(8, 107);
            this.checkBoxExportReview.Name = "checkBoxExportReview";
            this.checkBoxExportReview.AccessibleName = "checkBoxExportReview";
            this.checkBoxExportReview.Size = new System.Drawing.Size(427, 24);
            this.checkBoxExportReview.TabIndex = 72;
            this.checkBoxExportReview.Text = "Export Review Offline";
            // 
            // checkBoxExportCodec
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportCodec, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportCodec, null);
            this.checkBoxExportCodec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportCodec.Location = new System.Drawing.Point(30, 29);
            this.checkBoxExportCodec.Name = "checkBoxExportCodec";
            this.checkBoxExportCodec.AccessibleName = "checkBoxExportCodec";
            this.checkBoxExportCodec.Size = new System.Drawing.Size(427, 27);
            this.checkBoxExportCodec.TabIndex = 0;
            this.checkBoxExportCodec.Text = "Exp&ort Codec Installation";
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
            this.rdbSyravex.TabIndex = 3;
            this.rdbSyravex.TabStop = true;
            this.rdbSyravex.Tag = "";
            this.rdbSyravex.Text = "Export Syravex AVI";
            this.rdbSyravex.CheckedChanged += new System.EventHandler(this.rdbSyravex_CheckedChanged);
            // 
            // checkBoxExportAutoRun
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportAutoRun, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportAutoRun, null);
            this.checkBoxExportAutoRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportAutoRun.Location = new System.Drawing.Point(30, 51);
            this.checkBoxExportAutoRun.Name = "checkBoxExportAutoRun";
            this.checkBoxExportAutoRun.AccessibleName = "checkBoxExportAutoRun";
            this.checkBoxExportAutoRun.Size = new System.Drawing.Size(427, 24);
            this.checkBoxExportAutoRun.TabIndex = 1;
            this.checkBoxExportAutoRun.Text = "Expor&t AutoRun Functionality For Codec";
            // 
            // rdbStandard
            // 
            this.balloonErrorProvider.SetError(this.rdbStandard, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.rdbStandard, null);
            this.rdbStandard.Location = new System.Drawing.Point(8, 71);
            this.rdbStandard.Name = "rdbStandard";
            this.rdbStandard.AccessibleName = "rdbGenericAvi";
            this.rdbStandard.Size = new System.Drawing.Size(198, 24);
            this.rdbStandard.TabIndex = 2;
            this.rdbStandard.Tag = "";
            this.rdbStandard.Text = "Export generic AVI and subtitle files";
            // 
            // checkBoxExportIncludeSiteName
            // 
            this.balloonErrorProvider.SetError(this.checkBoxExportIncludeSiteName, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxExportIncludeSiteName, null);
            this.checkBoxExportIncludeSiteName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxExportIncludeSiteName.Location = new System.Drawing.Point(8, 90);
            this.checkBoxExportIncludeSiteName.Name = "checkBoxExportIncludeSiteName";
            this.checkBoxExportIncludeSiteName.AccessibleName = "checkBoxExportIncludeSiteName";
            this.checkBoxExportIncludeSiteName.Size = new System.Drawing.Size(427, 24);
            this.checkBoxExportIncludeSiteName.TabIndex = 0;
            this.checkBoxExportIncludeSiteName.Text = "Expo&rt Site Name";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.balloonErrorProvider.SetError(this.panel3, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.panel3, null);
            this.panel3.Location = new System.Drawing.Point(3, 126);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(487, 23);
            this.panel3.TabIndex = 66;
            // 
            // xpButtonCloseCancel
            // 
            this.xpButtonCloseCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.xpButtonCloseCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.xpButtonCloseCancel.AutoFitText = false;
            this.xpButtonCloseCancel.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.xpButtonCloseCancel.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.balloonErrorProvider.SetError(this.xpButtonCloseCancel, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.xpButtonCloseCancel, null);
            this.xpButtonCloseCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xpButtonCloseCancel.Location = new System.Drawing.Point(419, 206);
            this.xpButtonCloseCancel.Name = "xpButtonCloseCancel";
            this.xpButtonCloseCancel.Shortcut = System.Windows.Forms.Shortcut.None;
            this.xpButtonCloseCancel.Size = new System.Drawing.Size(75, 23);
            this.xpButtonCloseCancel.TabIndex = 66;
            this.xpButtonCloseCancel.Text = "Cancel";
            this.xpButtonCloseCancel.ToolTip = null;
            this.xpButtonCloseCancel.UseVisualStyleBackColor = true;
            this.xpButtonCloseCancel.Click += new System.EventHandler(this.xpButtonCloseCancel_Click);
            // 
            // xpButtonExport
            // 
            this.xpButtonExport.AccessibleName = this.xpButtonExport.Name;
            this.xpButtonExport.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.xpButtonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.xpButtonExport.AutoFitText = false;
            this.xpButtonExport.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.xpButtonExport.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.xpButtonExport.Enabled = false;
            this.balloonErrorProvider.SetError(this.xpButtonExport, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.xpButtonExport, null);
            this.xpButtonExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xpButtonExport.Location = new System.Drawing.Point(313, 206);
            this.xpButtonExport.Name = "xpButtonExport";
            this.xpButtonExport.Shortcut = System.Windows.Forms.Shortcut.None;
            this.xpButtonExport.Size = new System.Drawing.Size(75, 23);
            this.xpButtonExport.TabIndex = 65;
            this.xpButtonExport.Text = "E&xport";
            this.xpButtonExport.ToolTip = null;
            this.xpButtonExport.UseVisualStyleBackColor = true;
            this.xpButtonExport.Click += new System.EventHandler(this.xpButtonExport_Click);
            // 
            // checkBoxCloseOnSuccess
            // 
            this.balloonErrorProvider.SetError(this.checkBoxCloseOnSuccess, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.checkBoxCloseOnSuccess, null);
            this.checkBoxCloseOnSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxCloseOnSuccess.Location = new System.Drawing.Point(6, 206);
            this.checkBoxCloseOnSuccess.Name = "checkBoxCloseOnSuccess";
            this.checkBoxCloseOnSuccess.Size = new System.Drawing.Size(301, 23);
            this.checkBoxCloseOnSuccess.TabIndex = 64;
            this.checkBoxCloseOnSuccess.Text = "&Close Form On Export Success";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xpButtonBrowse);
            this.panel1.Controls.Add(this.textBoxFileName);
            this.panel1.Controls.Add(this.labelFileName);
            this.panel1.Controls.Add(this.textBoxExportFolder);
            this.panel1.Controls.Add(this.labelExportFolder);
            this.panel1.Controls.Add(this.numericUpDownExportMinutes);
            this.panel1.Controls.Add(this.labelExportMinutes);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.balloonErrorProvider.SetError(this.panel1, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.panel1, null);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(503, 91);
            this.panel1.TabIndex = 64;
            // 
            // xpButtonBrowse
            // 
            this.xpButtonBrowse.AccessibleName = "ExportMediaBrowseButton";
            this.xpButtonBrowse.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.xpButtonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.xpButtonBrowse.AutoFitText = false;
            this.xpButtonBrowse.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.xpButtonBrowse.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.balloonErrorProvider.SetError(this.xpButtonBrowse, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.xpButtonBrowse, null);
            this.xpButtonBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.xpButtonBrowse.Location = new System.Drawing.Point(419, 32);
            this.xpButtonBrowse.Name = "xpButtonBrowse";
            this.xpButtonBrowse.Shortcut = System.Windows.Forms.Shortcut.None;
            this.xpButtonBrowse.Size = new System.Drawing.Size(75, 23);
            this.xpButtonBrowse.TabIndex = 70;
            this.xpButtonBrowse.Text = "&Browse";
            this.xpButtonBrowse.ToolTip = null;
            this.xpButtonBrowse.UseVisualStyleBackColor = true;
            this.xpButtonBrowse.Click += new System.EventHandler(this.xpButtonBrowse_Click);
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.balloonErrorProvider.SetError(this.textBoxFileName, "A file name cannot contain any of the following characters: # . @ / \\ : * ? < >| " +
        "\"");
            this.balloonErrorProvider.SetExcludedCharacters(this.textBoxFileName, "[#.@/\\\\:*?<>|\"]");
            this.textBoxFileName.Location = new System.Drawing.Point(182, 59);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(217, 20);
            this.textBoxFileName.TabIndex = 66;
            this.textBoxFileName.TextChanged += new System.EventHandler(this.textBoxFileName_TextChanged);
            // 
            // labelFileName
            // 
            this.balloonErrorProvider.SetError(this.labelFileName, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.labelFileName, null);
            this.labelFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileName.Location = new System.Drawing.Point(3, 61);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(176, 18);
            this.labelFileName.TabIndex = 65;
            this.labelFileName.Text = "&File Name:";
            // 
            // textBoxExportFolder
            // 
            this.textBoxExportFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.balloonErrorProvider.SetError(this.textBoxExportFolder, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.textBoxExportFolder, null);
            this.textBoxExportFolder.Location = new System.Drawing.Point(182, 35);
            this.textBoxExportFolder.Name = "textBoxExportFolder";
            this.textBoxExportFolder.ReadOnly = true;
            this.textBoxExportFolder.Size = new System.Drawing.Size(217, 20);
            this.textBoxExportFolder.TabIndex = 64;
            // 
            // labelExportFolder
            // 
            this.balloonErrorProvider.SetError(this.labelExportFolder, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.labelExportFolder, null);
            this.labelExportFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExportFolder.Location = new System.Drawing.Point(3, 37);
            this.labelExportFolder.Name = "labelExportFolder";
            this.labelExportFolder.Size = new System.Drawing.Size(176, 18);
            this.labelExportFolder.TabIndex = 63;
            this.labelExportFolder.Text = "&Export Folder:";
            // 
            // numericUpDownExportMinutes
            // 
            this.balloonErrorProvider.SetError(this.numericUpDownExportMinutes, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.numericUpDownExportMinutes, null);
            this.numericUpDownExportMinutes.Location = new System.Drawing.Point(182, 11);
            this.numericUpDownExportMinutes.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDownExportMinutes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownExportMinutes.Name = "numericUpDownExportMinutes";
            this.numericUpDownExportMinutes.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownExportMinutes.TabIndex = 62;
            this.numericUpDownExportMinutes.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownExportMinutes.Leave += new System.EventHandler(this.numericUpDownExportMinutes_Leave);
            // 
            // labelExportMinutes
            // 
            this.balloonErrorProvider.SetError(this.labelExportMinutes, null);
            this.balloonErrorProvider.SetExcludedCharacters(this.labelExportMinutes, null);
            this.labelExportMinutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelExportMinutes.Location = new System.Drawing.Point(3, 13);
            this.labelExportMinutes.Name = "labelExportMinutes";
            this.labelExportMinutes.Size = new System.Drawing.Size(176, 18);
            this.labelExportMinutes.TabIndex = 61;
            this.labelExportMinutes.Text = "&Previous Minutes To Export:";
            // 
            // ExportMediaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.zoneWorkspace1);
            this.balloonErrorProvider.SetError(this, null);
            this.balloonErrorProvider.SetExcludedCharacters(this, null);
            this.MinimumSize = new System.Drawing.Size(503, 291);
            this.Name = "ExportMediaView";
            this.Size = new System.Drawing.Size(503, 332);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ExportMediaView_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace1)).EndInit();
            this.zoneWorkspace1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBoxCDOptions.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExportMinutes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        /// <summary>
        /// The [CreateNew] attribute makes ObjectBuilder build a fresh presenter for each view. The
        /// setter then gives that presenter its back-reference to this view.
        /// </summary>
        [CreateNew]
        public ExportMediaViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }
            set
            {
                this._presenter = value;
                // The setter uses the new value right away, so assigning null throws a
                // NullReferenceException.
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// Set only through the Presenter property and disposed in Dispose. Most view members that
        /// forward to it assume it is already set.
        /// </summary>
        private ExportMediaViewPresenter _presenter;
    }

}

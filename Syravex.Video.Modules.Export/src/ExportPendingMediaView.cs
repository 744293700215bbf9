/*
 * A WinForms smart part that collects one destination folder and one set of AVI export options for
 * the whole pending export queue and hands them to its presenter. The presenter is injected
 * through the Presenter setter, which links it back to this view. OnLoad then calls OnViewReady,
 * and from there the presenter drives the view through the IExportPendingMediaView members:
 * folder, window visibility, progress text and enabled states. Start checks and normalizes the
 * folder before calling StartPendingExport, and the presenter reads the choices back through
 * ExportPendingQueueSummaryInfo. Cancel and closing are published as global event topics. Dispose
 * unregisters the zone workspace that lets other modules place a server side option in the dialog.
 */
namespace Syravex.Video.Modules.Export
{
    #region Using Directive.

    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;
    using Syravex.Video.Modules.Export.Entities;
    using Syravex.Video.Modules.Export.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Constants;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.UI.Controls;
    using EventArgs = System.EventArgs;

    #endregion Using Directive.

    /// <summary>
    /// The dialog that starts every pending export at once: one destination folder and one set of
    /// export options for the whole pending queue. The presenter fills the folder, validates the
    /// queued exports and closes the dialog when all of them have been validated.
    /// </summary>
    [SmartPart]
    public class ExportPendingMediaView : UserControl, IExportPendingMediaView
    {
        #region Private members.

        /// <summary>
        /// Only stored and returned for the presenter; nothing in this view acts on it.
        /// </summary>
        private bool m_IsCDDefaultExpPath;
        /// <summary>
        /// Once RegisterWorkspace runs, other modules can add controls to this workspace by zone
        /// name, and those controls land in panelServerSide.
        /// </summary>
        private Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace zoneWorkspace1;
        private Panel panelServerSide;
        private Label labelExportFolder;
        private TextBox textBoxExportFolder;
        private XPButton xpButtonBrowse;
        private GroupBox groupBoxOptions;
        private RadioButton rdbSyravex;
        private RadioButton rdbStandard;
        private CheckBox checkBoxExportCodec;
        private CheckBox checkBoxExportAutoRun;
        private CheckBox checkBoxExportIncludeSiteName;
        private CheckBox checkBoxExportReview;
        private Label labelProgress;
        private XPButton xpButtonStart;
        private XPButton xpButtonCancel;
        private ExportPendingMediaViewPresenter _presenter;

        #endregion Private members.

        #region Constructors

        /// <summary>
        /// Builds the dialog's controls.
        /// </summary>
        public ExportPendingMediaView()
        {
            // The controls must exist before GlobalizeText sets their texts.
            InitializeComponent();
            GlobalizeText();
            this.HelpRequested += new HelpEventHandler(ExportPendingMediaView_HelpRequested);
        }

        #endregion Constructors

        #region Presenter

        /// <summary>
        /// A fresh presenter is built for each view; the setter gives it this view.
        /// </summary>
        [CreateNew]
        public ExportPendingMediaViewPresenter Presenter
        {
            get
            {
                return this._presenter;
            }
            set
            {
                this._presenter = value;
                // Links the presenter to this view at injection time, before OnLoad calls
                // OnViewReady. The value must not be null, because the next line dereferences it.
                this._presenter.View = this;
            }
        }

        #endregion Presenter

        #region IExportPendingMediaView Members

        /// <summary>
        /// The options chosen in the dialog, as a new summary for the pending queue. The codec
        /// options count only with the Syravex AVI format, as they are disabled otherwise.
        /// </summary>
        public IExportPendingQueueSummaryInfo ExportPendingQueueSummaryInfo
        {
            get
            {
                // Builds a new object on every read, so later changes in the dialog do not alter a
                // summary already taken. Example: with Standard AVI chosen and both codec boxes
                // still checked, both codec flags are false and ShouldExportStandardAVI is true.
                ExportPendingQueueSummaryInfo info = new ExportPendingQueueSummaryInfo();
                info.DestinationFolder = DestinationFolder;
                info.ShouldExportSiteName = checkBoxExportIncludeSiteName.Checked;
                info.ShouldExportCodecInstallation = rdbSyravex.Checked && checkBoxExportCodec.Checked;
                info.ShouldExportAutorunFuncForCodec = rdbSyravex.Checked && checkBoxExportAutoRun.Checked;
                info.ShouldExportStandardAVI = rdbStandard.Checked;
                info.ShouldExportReview = checkBoxExportReview.Checked;
                return info;
            }
        }

        /// <summary>
        /// Registers the dialog's zone workspace, so other modules can add their options (the
        /// server side export check box) to it.
        /// </summary>
        public void RegisterWorkspace()
        {
            // The workspace is added to the root work item under its name first, which makes it
            // reachable from any module. The panel is then named as the server side zone.
            Presenter.WorkItem.RootWorkItem.Workspaces.Add(zoneWorkspace1, WorkspaceNames.ExportPendingDialogZoneWorkSpace);
            zoneWorkspace1.SetZoneName(panelServerSide, WorkspaceNames.ExportServerSideCheckBoxWorkSpace);
        }

        /// <summary>
        /// Removes the zone workspace if it is still registered and publishes that the dialog
        /// closed.
        /// </summary>
        public void UnRegisterWorkspace()
        {
            // The check by name lets a second call, such as Dispose after an explicit unregister,
            // skip the removal. The closed topic is still fired on every call.
            if (Presenter.WorkItem.RootWorkItem.Workspaces.Contains(WorkspaceNames.ExportPendingDialogZoneWorkSpace))
            {
                Presenter.WorkItem.RootWorkItem.Workspaces.Remove(zoneWorkspace1);
            }

            // Published with global scope, so subscribers outside this work item also learn that
            // the dialog closed.
            Presenter.WorkItem.EventTopics[EventTopicNames.ExportPendingDialogClosed].Fire(this, EventArgs.Empty, Presenter.WorkItem, PublicationScope.Global);
        }

        /// <summary>
        /// Whether an empty recordable disc is the preferred destination.
        /// </summary>
        public bool IsCDDefaultExpPath
        {
            get
            {
                return m_IsCDDefaultExpPath;
            }
            set
            {
                m_IsCDDefaultExpPath = value;
            }
        }

        /// <summary>
        /// The destination folder typed or browsed to.
        /// </summary>
        public string DestinationFolder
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

        /// <summary>
        /// Hides (minimized) or shows the dialog's window.
        /// </summary>
        public void SetViewVisibility(bool value)
        {
            try
            {
                // A view not yet placed in a form has no ParentForm, and the call then does
                // nothing.
                if (this.ParentForm != null)
                {
                    this.ParentForm.Visible = value;
                    // Hiding also minimizes the window, and showing restores its normal state.
                    this.ParentForm.WindowState = value ? FormWindowState.Normal : FormWindowState.Minimized;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the exception is not rethrown, so the presenter's
                // flow goes on.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.Message);
            }
        }

        /// <summary>
        /// Shows or hides the progress text.
        /// </summary>
        public void SetProgressStatus(bool isVisible, string status)
        {
            // The text is set even when the label is hidden, so the next show displays the last
            // status given.
            labelProgress.Text = status;
            labelProgress.Visible = isVisible;
        }

        /// <summary>
        /// Enables or disables the Start button.
        /// </summary>
        public void SetButtonState(bool isEnable)
        {
            xpButtonStart.Enabled = isEnable;
        }

        /// <summary>
        /// Checks or clears the review offline option.
        /// </summary>
        public bool IsExportReview
        {
            set
            {
                checkBoxExportReview.Checked = value;
            }
        }

        /// <summary>
        /// Enables or disables the destination folder box.
        /// </summary>
        public void EnableDestinationFolder(bool enable)
        {
            textBoxExportFolder.Enabled = enable;
        }

        /// <summary>
        /// Enables or disables the Browse button.
        /// </summary>
        public void EnableBrowseButton(bool enable)
        {
            xpButtonBrowse.Enabled = enable;
        }

        /// <summary>
        /// Enables or disables the review offline option.
        /// </summary>
        public void EnableReviewOfflineCheckBox(bool enable)
        {
            checkBoxExportReview.Enabled = enable;
        }

        #endregion IExportPendingMediaView Members

        #region Event handlers

        protected override void OnLoad(EventArgs e)
        {
            // The presenter runs first, so whatever it sets on the view is in place before
            // base.OnLoad raises the Load event.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        private void ExportPendingMediaView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Presenter.HelpRequested();
        }

        private void xpButtonBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The dialog opens at the current folder. A trailing backslash is added to the
                // chosen path, so a browsed folder always ends in one. Example: C:\Exports becomes
                // C:\Exports\, while the drive root C:\ is kept as it is.
                dialog.SelectedPath = DestinationFolder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    DestinationFolder = dialog.SelectedPath.EndsWith("\\") ? dialog.SelectedPath : dialog.SelectedPath + "\\";
                }
            }
        }

        private void xpButtonStart_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty. The user is warned and no export starts.
            if (DestinationFolder.Trim().Length == 0)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Please select an export folder"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A typed folder gets the same trailing backslash as a browsed one before the
            // presenter reads DestinationFolder.
            if (!DestinationFolder.EndsWith("\\"))
            {
                DestinationFolder = DestinationFolder + "\\";
            }
            Presenter.StartPendingExport();
        }

        private void xpButtonCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not close the dialog itself. It publishes a global topic and leaves the
            // response to its subscribers.
            Presenter.WorkItem.EventTopics[EventTopicNames.ExportPendingCanceled].Fire(this, EventArgs.Empty, Presenter.WorkItem, PublicationScope.Global);
        }

        private void checkBoxExportReview_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked through IsExportReview also raises this event when the value
            // changes, so the presenter hears about its own changes too.
            Presenter.UpdateRevieExportSetting(checkBoxExportReview.Checked);
        }

        /// <summary>
        /// Attached only to rdbSyravex, but choosing Standard unchecks rdbSyravex, which raises
        /// this handler as well. That disables both codec boxes.
        /// </summary>
        private void rdbSyravex_CheckedChanged(object sender, EventArgs e)
        {
            // As in the single export dialog, the codec options belong to the Syravex AVI format.
            checkBoxExportAutoRun.Enabled = checkBoxExportCodec.Enabled = rdbSyravex.Checked;
        }

        /// <summary>
        /// Clearing codec also clears autorun. Together with the autorun handler this keeps autorun
        /// from ever being on without codec.
        /// </summary>
        private void checkBoxExportCodec_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxExportCodec.Checked && checkBoxExportAutoRun.Checked)
                checkBoxExportAutoRun.Checked = false;
        }

        private void checkBoxExportAutoRun_CheckedChanged(object sender, EventArgs e)
        {
            // A box is changed only when the two disagree, so the pair of handlers settles after
            // one round instead of bouncing back and forth.
            if (checkBoxExportAutoRun.Checked && !checkBoxExportCodec.Checked)
                checkBoxExportCodec.Checked = true;
        }

        #endregion Event handlers

        #region Dispose

        /// <summary>
        /// Unregisters the workspace and disposes the presenter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Runs only on explicit disposal and only once: the presenter is set to null
                // afterwards, so a repeated Dispose skips the unregistering.
                if (disposing && _presenter != null)
                {
                    // Unregistering needs Presenter.WorkItem, so it has to run before the
                    // presenter is disposed.
                    UnRegisterWorkspace();
                    _presenter.Dispose();
                    _presenter = null;
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged and swallowed, so base.Dispose still runs.
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, ex.ToString());
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Layout

        /// <summary>
        /// Called after InitializeComponent. The ampersands in the texts mark keyboard access keys.
        /// </summary>
        private void GlobalizeText()
        {
            labelExportFolder.Text = ReviewLocalizationManager.Instance.LocalizeString("&Export Folder:");
            xpButtonBrowse.Text = ReviewLocalizationManager.Instance.LocalizeString("&Browse");
            groupBoxOptions.Text = ReviewLocalizationManager.Instance.LocalizeString("Options");
            rdbSyravex.Text = ReviewLocalizationManager.Instance.LocalizeString("Syravex AVI");
            rdbStandard.Text = ReviewLocalizationManager.Instance.LocalizeString("Standard AVI");
            checkBoxExportCodec.Text = ReviewLocalizationManager.Instance.LocalizeString("Exp&ort Codec Installation");
            checkBoxExportAutoRun.Text = ReviewLocalizationManager.Instance.LocalizeString("Expor&t AutoRun Functionality For Codec");
            checkBoxExportIncludeSiteName.Text = ReviewLocalizationManager.Instance.LocalizeString("Expo&rt Site Name");
            checkBoxExportReview.Text = ReviewLocalizationManager.Instance.LocalizeString("Export Review Offline");
            xpButtonStart.Text = ReviewLocalizationManager.Instance.LocalizeString("&Start");
            xpButtonCancel.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
        }

        /// <summary>
        /// Places the controls at fixed positions and wires their events. rdbSyravex starts checked
        /// before its handler is attached, so the codec boxes keep their default enabled state, and
        /// labelProgress starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.zoneWorkspace1 = new Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace();
            this.panelServerSide = new Panel();
            this.labelExportFolder = new Label();
            this.textBoxExportFolder = new TextBox();
            this.xpButtonBrowse = new XPButton();
            this.groupBoxOptions = new GroupBox();
            this.rdbSyravex = new RadioButton();
            this.rdbStandard = new RadioButton();
            this.checkBoxExportCodec = new CheckBox();
            this.checkBoxExportAutoRun = new CheckBox();
            this.checkBoxExportIncludeSiteName = new CheckBox();
            this.checkBoxExportReview = new CheckBox();
            this.labelProgress = new Label();
            this.xpButtonStart = new XPButton();
            this.xpButtonCancel = new XPButton();
            this.SuspendLayout();

            this.labelExportFolder.Location = new Point(8, 12);
            this.labelExportFolder.Size = new Size(90, 18);
            this.labelExportFolder.Name = "labelExportFolder";

            this.textBoxExportFolder.Location = new Point(100, 9);
            this.textBoxExportFolder.Size = new Size(300, 20);
            this.textBoxExportFolder.Name = "textBoxExportFolderPending";

            this.xpButtonBrowse.Location = new Point(408, 7);
            this.xpButtonBrowse.Size = new Size(85, 24);
            this.xpButtonBrowse.Name = "xpButtonBrowsePending";
            this.xpButtonBrowse.Click += new EventHandler(this.xpButtonBrowse_Click);

            this.rdbSyravex.Location = new Point(10, 18);
            this.rdbSyravex.Size = new Size(200, 20);
            this.rdbSyravex.Name = "rdbSyravex";
            this.rdbSyravex.Checked = true;
            this.rdbSyravex.CheckedChanged += new EventHandler(this.rdbSyravex_CheckedChanged);

            this.rdbStandard.Location = new Point(220, 18);
            this.rdbStandard.Size = new Size(200, 20);
            this.rdbStandard.Name = "rdbStandard";

            this.checkBoxExportCodec.Location = new Point(10, 42);
            this.checkBoxExportCodec.Size = new Size(460, 20);
            this.checkBoxExportCodec.Name = "checkBoxExportCodec";
            this.checkBoxExportCodec.CheckedChanged += new EventHandler(this.checkBoxExportCodec_CheckedChanged);

            this.checkBoxExportAutoRun.Location = new Point(10, 64);
            this.checkBoxExportAutoRun.Size = new Size(460, 20);
            this.checkBoxExportAutoRun.Name = "checkBoxExportAutoRun";
            this.checkBoxExportAutoRun.CheckedChanged += new EventHandler(this.checkBoxExportAutoRun_CheckedChanged);

            this.checkBoxExportIncludeSiteName.Location = new Point(10, 86);
            this.checkBoxExportIncludeSiteName.Size = new Size(460, 20);
            this.checkBoxExportIncludeSiteName.Name = "checkBoxExportIncludeSiteName";

            this.checkBoxExportReview.Location = new Point(10, 108);
            this.checkBoxExportReview.Size = new Size(460, 20);
            this.checkBoxExportReview.Name = "checkBoxExportReview";
            this.checkBoxExportReview.CheckedChanged += new EventHandler(this.checkBoxExportReview_CheckedChanged);

            this.groupBoxOptions.Location = new Point(8, 38);
            this.groupBoxOptions.Size = new Size(485, 136);
            this.groupBoxOptions.Name = "groupBoxOptions";
            this.groupBoxOptions.Controls.AddRange(new Control[] { rdbSyravex, rdbStandard, checkBoxExportCodec, checkBoxExportAutoRun, checkBoxExportIncludeSiteName, checkBoxExportReview });

            this.panelServerSide.Location = new Point(0, 0);
            this.panelServerSide.Size = new Size(485, 28);
            this.panelServerSide.Name = "panelServerSide";

            this.zoneWorkspace1.Location = new Point(8, 178);
            this.zoneWorkspace1.Size = new Size(485, 28);
            this.zoneWorkspace1.Name = "zoneWorkspace1";
            this.zoneWorkspace1.Controls.Add(this.panelServerSide);

            this.labelProgress.Location = new Point(8, 212);
            this.labelProgress.Size = new Size(485, 18);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Visible = false;

            this.xpButtonStart.Location = new Point(316, 236);
            this.xpButtonStart.Size = new Size(85, 24);
            this.xpButtonStart.Name = "xpButtonStart";
            this.xpButtonStart.Click += new EventHandler(this.xpButtonStart_Click);

            this.xpButtonCancel.Location = new Point(408, 236);
            this.xpButtonCancel.Size = new Size(85, 24);
            this.xpButtonCancel.Name = "xpButtonCancel";
            this.xpButtonCancel.Click += new EventHandler(this.xpButtonCancel_Click);

            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(220, 220, 221);
            this.Controls.AddRange(new Control[] { labelExportFolder, textBoxExportFolder, xpButtonBrowse, groupBoxOptions, zoneWorkspace1, labelProgress, xpButtonStart, xpButtonCancel });
            this.Name = "ExportPendingMediaView";
            this.Size = new Size(503, 268);
            this.ResumeLayout(false);
        }

        #endregion Layout
    }
}

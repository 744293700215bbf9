/*
 * Editor panel for the system video standard: a single tab hosts a VideoStandardsPage, and the
 * editor's validate, save and cancel hooks drive that page. Validation refuses a pending standard
 * change while the camera or monitor cache holds any non-group item. Saving pushes the chosen
 * standard through the settings manager and then rebinds, so the page shows what is now stored.
 * Cancelling rebinds to discard the edit. Failures reach the caller as thrown exceptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


using Syravex.VideoSolutions.Business.Services.Common;

using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;

using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.Workspaces;


namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    public class VideoQualityStandardsTabs : ControlCenterEditor
    {
        #region Private Members
        private VideoStandardsPage m_videoStandardsPage;

        private ControlCenterEditorTabControlAdv editorTabControl;
        private ControlCenterEditorTabPage tabProperties;

        System.ComponentModel.Container components = null;
        private GlobalSettingsManager m_GlobalSettingsManager;
        #endregion
        /// <summary>
        /// The order matters: InitializeComponent creates tabProperties, LoadTabs fills it, and
        /// FinalizeInitialization runs only once the page is in place.
        /// </summary>
        public VideoQualityStandardsTabs(GlobalSettingsManager gsm)
            : base()
        {
            m_GlobalSettingsManager = gsm;
            InitializeComponent();

            LoadTabs();

            this.CmdCancelVisible = true;

            FinalizeInitialization(true);
        }

        protected override void InitializeLabels()
        {
            SetPanelTitle(AssemblyStrings.UserInterface.General);
        }

        private void LoadTabs()
        {
            tabProperties.SuspendLayout();

            // The page receives the same manager that was passed to the constructor and fills the
            // whole tab.
            m_videoStandardsPage = new VideoStandardsPage(m_GlobalSettingsManager);
            m_videoStandardsPage.Dock = DockStyle.Fill;
            tabProperties.Controls.Add(m_videoStandardsPage);

            tabProperties.ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoQualityStandardsTabs));
            this.editorTabControl = new global::Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv();
            this.tabProperties = new global::Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).BeginInit();
            this.editorTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientLabel1
            // 
            resources.ApplyResources(this.gradientLabel1, "gradientLabel1");
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // editorTabControl
            // 
            this.editorTabControl.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.editorTabControl, "editorTabControl");
            this.editorTabControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.editorTabControl.Controls.Add(this.tabProperties);
            this.editorTabControl.FocusOnTabClick = false;
            this.editorTabControl.InactiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(210)))), ((int)(((byte)(244)))));
            this.editorTabControl.Name = "editorTabControl";
            this.editorTabControl.TabPanelBackColor = System.Drawing.Color.LightGray;
            this.editorTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.editorTabControl.ThemesEnabled = true;
            // 
            // tabProperties
            // 
            this.tabProperties.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabProperties.HelpID = null;
            resources.ApplyResources(this.tabProperties, "tabProperties");
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.ThemesEnabled = true;
            // 
            // VideoQualityStandardsTabs
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.editorTabControl);
            this.Name = "VideoQualityStandardsTabs";
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.editorTabControl, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.editorTabControl)).EndInit();
            this.editorTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Public Members
        /// <summary>
        /// Replaces the manager this editor holds and immediately reloads the page; the page itself
        /// keeps the manager it was built with.
        /// </summary>
        public GlobalSettingsManager GlobalSettingsManager
        {
            set
            {
                m_GlobalSettingsManager = value;
                GetAndBindData();
            }
        }
        #endregion

        #region Override Members

        public override ISubject Subject
        {
            set
            {
            }
        }

        /// <summary>
        /// This method will get the relevant data from the configuration model
        /// </summary>
        private void GetAndBindData()
        {
            // Saves and restores the previous EditorUpdating value rather than forcing it to
            // false, so a call made during an outer update leaves that outer state intact.
            bool preUpdateState = EditorUpdating;
            EditorUpdating = true;

            m_videoStandardsPage.GetAndBindData();

            EditorUpdating = preUpdateState;
        }

        public override void ValidateData(object sender, CancelEventArgs e)
        {
            // Only a pending change is checked; if either cache is null, the check is skipped and
            // validation passes.
            if (m_videoStandardsPage.ShouldUpdateVideoStandard)
            {
                CacheSystem monitorCache = ServicesManager.GetInstance().MonitorCache;
                CacheSystem cameraCache = ServicesManager.GetInstance().CameraCache;

                if (monitorCache != null && cameraCache != null)
                {
                    // A single non-group item in either cache is enough: the message is shown
                    // first, and the thrown CancelEditorPageException then stops the save.
                    if (monitorCache.GetNonGroupItemCount() > 0 || cameraCache.GetNonGroupItemCount() > 0)
                    {
                        string message = AssemblyStrings.UserInterface.UnallowedVideoStandardChange;
                        NonFocusMsgBox.Show(this, message, MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        throw new CancelEditorPageException("You cannot change the Video Standard value while there are cameras or monitors in the system.");
                    }
                }
            }
        }

        public override void SaveData(object sender, CancelEventArgs e)
        {
            string detailedMessage = string.Format(AssemblyStrings.General.DetailedMessage,
                                                AssemblyStrings.UserInterface.HealthCheck,
                                                AssemblyStrings.UserInterface.SystemLogs,
                                                AssemblyStrings.UserInterface.GlobalSettings);

            string errorMessage = string.Empty;

            // Starts as success, so a save with no pending standard change counts as success and
            // only rebinds.
            SetSystemVideoStandardResults result = SetSystemVideoStandardResults.ServiceSucceeded;
            if (m_videoStandardsPage.Save())
            {
                if (m_videoStandardsPage.ShouldUpdateVideoStandard)
                {
                    string m_currentVideoStandard = m_videoStandardsPage.SelectedVideoStandard;

                    // The standard is applied through the shared manager instance; any result
                    // other than ServiceSucceeded builds the error text that is thrown below.
                    result = GlobalSettingsManager.GetInstance().SetSytemVideoStandard(m_currentVideoStandard);
                    if (result != SetSystemVideoStandardResults.ServiceSucceeded)
                    {
                        errorMessage = Environment.NewLine + AssemblyStrings.Error.UnableToSaveOnAtLeastOneDevice + " " + detailedMessage;
                    }
                }
            }
            else
            {
                errorMessage = Environment.NewLine + AssemblyStrings.UserInterface.FailedToChangeVideoStandard + " " + detailedMessage;
            }

            if (result == SetSystemVideoStandardResults.ServiceSucceeded)
            {

                // Clearing the flag and then rebinding, which resets the page's current and
                // original standard, marks the new value as stored.
                m_videoStandardsPage.ShouldUpdateVideoStandard = false;
                GetAndBindData();
            }
            else
            {
                // On failure the page's pending flag is left set, so the edit stays pending.
                throw new SyravexException(errorMessage);
            }
        }

        /// <summary>
        /// Rebinding reloads the stored standard into the combo box and clears the pending flag.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
            GetAndBindData();
        }

        public override void RegisterToChangedEvents()
        {
            // Passes the tab pages to the base implementation for change registration.
            base.RegisterToChangedEvents(editorTabControl.TabPages);
        }

        protected override void BindHelpID()
        {
        }
        #endregion        
    }

}

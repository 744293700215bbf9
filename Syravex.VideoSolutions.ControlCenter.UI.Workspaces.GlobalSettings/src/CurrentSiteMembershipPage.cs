using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using Syravex.Logging;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers.Networking;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Framework;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Contains all of the fields required to create a Multi-Site Server Membership
    /// </summary>
    public partial class CurrentSiteMembershipPage : ControlCenterEditorPage
    {
        #region Static And Constant Fields

        /// <summary>The substitute password will appear in the text box used to modify the password</summary>
        private const string m_substitutePassword = "***************";

        #endregion

        #region Fields

        private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>Site entity related to the editor</summary>
        private SiteEntity m_siteEntity;

        /// <summary>The minimum allowed synchronization period from the application configuration</summary>
        private int m_minPeriod = 5;

        /// <summary>The maximum allowed synchronization period from the application configuration</summary>
        private int m_maxPeriod = 12 * 60;

        /// <summary>Indicates whether the last synchronization has made modifications</summary>
        private bool m_changesWereApplied;

        #endregion

        #region Ctor
        /// <summary>
        /// Creates an instance of CurrentSiteMembershipPage
        /// </summary>
        public CurrentSiteMembershipPage()
        {
            InitializeComponent();

            // The sync limits are read once per page instance, so configuration changes take
            // effect only for new pages.
            LoadAppSettings();
            // m_siteEntity is still null here, so the sync button also starts disabled.
            EnableControls(false);
            FinalizeInitialization(true);
        }

        /// <summary>
        /// Loads the application settings
        /// </summary>
        private void LoadAppSettings()
        {
            // Both limits are in minutes and end up with 1 <= min <= max <= 1440. The max checks
            // run after the min checks so the max can be raised to meet a min that was already
            // clamped.
            const int biggestSyncPeriod = 24 * 60; // minutes

            // MssMinSyncPeriod
            const string mssMinSyncPeriodKey = "MssMinSyncPeriod";
            string mssMinSyncPeriodAppSetting = ConfigurationManager.AppSettings[mssMinSyncPeriodKey];
            // TryParse sets m_minPeriod to 0 when it fails, so the field initializer's default is
            // lost and has to be assigned again here.
            if (!Int32.TryParse(mssMinSyncPeriodAppSetting, out m_minPeriod))
            {
                m_minPeriod = 5;
                m_logger.Debug("There was no value configured for MssMinSyncPeriod. Using default.");
            }
            if (m_minPeriod <= 1)
            {
                m_minPeriod = 1; // minutes
                m_logger.Debug("The value configured for MssMinSyncPeriod is too small. Using smallest possible value.");
            }
            if (m_minPeriod > biggestSyncPeriod)
            {
                m_minPeriod = biggestSyncPeriod;
                m_logger.Debug("The value configured for MssMinSyncPeriod is too big. Using biggest possible value.");
            }

            // MssMaxSyncPeriod
            const string mssMaxSyncPeriodKey = "MssMaxSyncPeriod";
            string mssMaxSyncPeriodAppSetting = ConfigurationManager.AppSettings[mssMaxSyncPeriodKey];
            // As with the minimum, a failed parse leaves 0 here, so the default of 720 minutes (12
            // hours) is restored.
            if (!Int32.TryParse(mssMaxSyncPeriodAppSetting, out m_maxPeriod))
            {
                m_maxPeriod = 12 * 60;
                m_logger.Debug("There was no value configured for MssMaxSyncPeriod. Using default.");
            }
            if (m_maxPeriod >= biggestSyncPeriod)
            {
                m_maxPeriod = biggestSyncPeriod;
                m_logger.Debug("The value configured for MssMaxSyncPeriod is too big. Using biggest possible value.");
            }
            // For example, a minimum of 30 and a configured maximum of 10 gives a range of exactly
            // 30..30.
            if (m_maxPeriod < m_minPeriod)
            {
                m_maxPeriod = m_minPeriod;
                m_logger.Debug("The value configured for MssMaxSyncPeriod is too small. Using minimum value.");
            }

            m_logger.Info(string.Format("Using the following application setting values: MssMinSyncPeriod={0}, MssMaxSyncPeriod={1}",
                m_minPeriod, m_maxPeriod));
        }

        /// <summary>
        /// Updates the Page with the DateTime of ther last synchronization
        /// </summary>
        /// <param name="when">The last synchronization DateTime</param>
        public void UpdateMssDataSyncTime(DateTime when, bool changesApplied, MultiSiteError error)
        {
            // The flag is stored before UpdateLastSynchro, which reads it.
            m_changesWereApplied = changesApplied;

            UpdateLastSynchro();
        }
        #endregion

        #region Base class overrides
        /// <summary>
        /// Enables or disables the page's controls
        /// </summary>
        /// <param name="enabled"></param>
        private void EnableControls(bool enabled)
        {
            m_synchroGroupBox.Enabled = enabled;

            // The sync button follows the entity's effective membership rather than the enabled
            // flag, so it stays off while membership is only checked and not yet saved, and also
            // when there is no entity.
            bool allowedToManuallyChange = m_siteEntity != null ?
                m_siteEntity.MultiSiteMembership.IsMemberEffective :
                false;
            m_syncNowButton.Enabled = allowedToManuallyChange;

            m_passkeyLabel.Enabled = enabled;
            m_passkeyTextBox.Enabled = enabled;

            m_multiSiteServerLabel.Enabled = enabled;
            m_multiSiteServerTextBox.Enabled = enabled;

            m_serverPortLabel.Enabled = enabled;
            m_serverPortTextBox.Enabled = enabled;

            m_siteIDLabel.Enabled = enabled;
            m_siteIDTextBox.Enabled = enabled;

            m_optionalLabel.Enabled = enabled;
            // The "optional" hint is visible only while manual sync is not allowed.
            m_optionalLabel.Visible = !allowedToManuallyChange;
        }

        /// <summary>
        /// Registrer to change evenets of controls on the page.
        /// Use Page_Changed event to signal that the page was modified.
        /// </summary>
        public override void RegisterToChangedEvents()
        {
            // A single handler is shared so that any field edit marks the page as modified.
            EventHandler changedHandler = new EventHandler(Page_Changed);

            m_multiSiteServerTextBox.TextChanged += changedHandler;
            m_serverPortTextBox.TextChanged += changedHandler;
            m_passkeyTextBox.TextChanged += changedHandler;
            m_synchronizePeriodTextBox.TextChanged += changedHandler;
            m_multiSiteCheckBox.CheckedChanged += changedHandler;
            m_minutesRadioButton.CheckedChanged += changedHandler;
            m_hoursRadioButton.CheckedChanged += changedHandler;
            m_siteIDTextBox.TextChanged += changedHandler;
        }

        /// <summary>
        /// Update the description by the data
        /// </summary>
        /// <param name="data">entity data to update</param>
        public override void UpdateData(object data)
        {
            bool isMember = false;
            // A null or non-SiteEntity argument leaves m_siteEntity null.
            m_siteEntity = data as SiteEntity;

            if (m_siteEntity != null)
            {
                isMember = m_siteEntity.MultiSiteMembership.IsMember;

                if (isMember)
                {
                    m_multiSiteServerTextBox.Text = m_siteEntity.MultiSiteMembership.ServerAddress;
                    m_serverPortTextBox.Text = m_siteEntity.MultiSiteMembership.ServerPort.ToString();
                    m_passkeyTextBox.Text = m_substitutePassword;
                    // A negative VMSiteId stands for no site number and is shown as empty.
                    m_siteIDTextBox.Text = m_siteEntity.VMSiteId < 0 ? string.Empty : m_siteIDTextBox.Text = m_siteEntity.VMSiteId.ToString();

                    PopulateSyncInterval(m_siteEntity.MultiSiteMembership.SyncInterval);

                    UpdateLastSynchro();
                }
            }

            // This also runs when data is not a SiteEntity, leaving the page blank with minutes
            // selected.
            if (!isMember)
            {
                // Set initial values to controls if we just cleared the check-box
                m_multiSiteServerTextBox.Text = string.Empty;
                m_serverPortTextBox.Text = string.Empty;
                m_passkeyTextBox.Text = string.Empty;
                m_synchronizePeriodTextBox.Text = string.Empty;
                m_minutesRadioButton.Checked = true;
                m_siteIDTextBox.Text = string.Empty;
                m_lastSynchroLabel.Text = string.Empty;
                m_syncStatusLabel.ImageIndex = -1;
                m_syncStatusText.Text = string.Empty;
            }

            // We have to set the check-box at the end since it causes the controls to be cleared if set from false to true
            m_multiSiteCheckBox.Checked = isMember;

            // Runs after the check box is set, so the final enable state matches isMember no
            // matter what the CheckedChanged handler did.
            EnableControls(isMember);
        }

        private void UpdateLastSynchro()
        {
            // Reads m_siteEntity without a null check, so callers must have loaded an entity
            // first.
            DateTime lastSynchroLocalTime = m_siteEntity.MultiSiteMembership.LastSync.ToLocalTime();
            // Any time before that year is treated as never synchronized.
            if (lastSynchroLocalTime.Year < 1964)
            {
                m_lastSynchroLabel.Text = AssemblyStrings.UserInterface.Never;
            }
            else
            {
                m_lastSynchroLabel.Text = lastSynchroLocalTime.ToLongDateString() + " " + lastSynchroLocalTime.ToLongTimeString();
            }

            if (m_siteEntity.MultiSiteMembership.SyncError == MultiSiteError.NoError)
            {
                m_syncStatusLabel.ImageIndex = 0;
                if (m_changesWereApplied)
                {
                    m_syncStatusText.Text = string.Empty;
                }
                else
                {
                    m_syncStatusText.Text = string.Empty;
                }
            }
            else
            {
                m_syncStatusLabel.ImageIndex = 2;
                switch (m_siteEntity.MultiSiteMembership.SyncError)
                {
                    case MultiSiteError.ConnectionFailed:
                        m_syncStatusText.Text = AssemblyStrings.UserInterface.MultiSiteError_ConnectionFailed;
                        break;
                    case MultiSiteError.WrongPasskey:
                        m_syncStatusText.Text = AssemblyStrings.UserInterface.MultiSiteError_WrongPasskey;
                        break;
                    case MultiSiteError.IncompatibleVersions:
                        m_syncStatusText.Text = AssemblyStrings.UserInterface.MultiSiteError_IncompatibleVersions;
                        break;
                    case MultiSiteError.MonitorIdAboveBaseSiteId:
                        m_syncStatusText.Text = AssemblyStrings.UserInterface.MultiSiteError_MonitorIdAboveBaseSiteId;
                        break;
                    case MultiSiteError.MssNotFound:
                        m_syncStatusText.Text = AssemblyStrings.UserInterface.MultiSiteError_MssNotFound;
                        break;
                    case MultiSiteError.XmlConfigurationError:
                    case MultiSiteError.SynchronizationStillInProgress:
                    case MultiSiteError.VxcErrorPreviousOperationInProgress:
                    case MultiSiteError.GenericError:
                    case MultiSiteError.InvalidResponseFromMultiSiteServer:
                    case MultiSiteError.CannotConnectSomeSlaveSitesInCluster:
                    case MultiSiteError.DuplicateSiteId:
                        // The message gets the numeric code and the enum name joined by a hyphen,
                        // so a single generic text covers all of these errors.
                        m_syncStatusText.Text = string.Format(AssemblyStrings.UserInterface.MultiSiteError_GenericError, ((int)m_siteEntity.MultiSiteMembership.SyncError) + "-" + m_siteEntity.MultiSiteMembership.SyncError);
                        break;
                }
            }
        }

        /// <summary>
        /// Populates sycnhronization period with the given delay 
        /// </summary>
        /// <param name="delay"></param>
        private void PopulateSyncInterval(TimeSpan delay)
        {
            // The cast drops seconds, so 90.5 minutes shows as 90.
            int totalDelay = (int)delay.TotalMinutes;
            // A whole number of hours is shown in hours, anything else in minutes: 120 shows "2"
            // hours and 90 shows "90" minutes. A zero interval also takes the hours branch.
            if (totalDelay % 60 == 0)
            {
                m_synchronizePeriodTextBox.Text = (totalDelay / 60).ToString();
                m_hoursRadioButton.Checked = true;
            }
            else
            {
                m_synchronizePeriodTextBox.Text = totalDelay.ToString();
                m_minutesRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Builds a time span for the synchronization interval 
        /// according to the user input
        /// </summary>
        /// <returns></returns>
        private TimeSpan GetSyncInterval()
        {
            int syncValue;
            // Any text that cannot be parsed gives a zero interval. ValidateData rejects that case
            // before SaveData runs.
            if (Int32.TryParse(m_synchronizePeriodTextBox.Text, out syncValue))
            {
                if (m_hoursRadioButton.Checked)
                {
                    // For example, "3" with hours selected becomes 180 minutes.
                    syncValue *= 60;
                }
            }
            else
            {
                syncValue = 0;
            }

            return TimeSpan.FromMinutes(syncValue);
        }

        /// <summary>
        /// Validate the data before saving it
        /// </summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">event parameters</param>
        public override void ValidateData(object sender, CancelEventArgs e)
        {
            // If membership is not checked, there is nothing to validate here
            if (!m_multiSiteCheckBox.Checked)
            {
                return;
            }

            string serverAddress = m_multiSiteServerTextBox.Text.Trim();
            if (serverAddress.Length == 0)
            {
                EditorHelper.DeclareError(this, m_multiSiteServerTextBox, AssemblyStrings.UserInterface.MssServerNameNotEmpty, e);
                // Each check declares one error and returns, so only the first invalid field is
                // reported.
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }

            string serverPort = m_serverPortTextBox.Text.Trim();
            if (serverPort.Length == 0)
            {
                EditorHelper.DeclareError(this, m_serverPortTextBox, AssemblyStrings.UserInterface.MssPortNotEmpty, e);
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }
            int serverPortValue;
            // Only the integer format and reserved ports are checked here; the numeric range is
            // not.
            if (Int32.TryParse(serverPort, out serverPortValue)) // does not validate the range now
            {
                if (PortValidator.IsReservedPort(serverPortValue))
                {
                    EditorHelper.DeclareError(this, m_serverPortTextBox, AssemblyStrings.UserInterface.InvalidPortRange, e);
                    return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
                }
            }
            else
            {
                EditorHelper.DeclareError(this, m_serverPortTextBox, AssemblyStrings.UserInterface.PortNotInteger, e);
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }

            string passkey = m_passkeyTextBox.Text.Trim();
            if (passkey.Length == 0)
            {
                EditorHelper.DeclareError(this, m_passkeyTextBox, AssemblyStrings.UserInterface.PasskeyNotEmpty, e);
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }

            string syncDuration = m_synchronizePeriodTextBox.Text.Trim();
            if (syncDuration.Length == 0)
            {
                EditorHelper.DeclareError(this, m_synchronizePeriodTextBox, AssemblyStrings.UserInterface.SyncPeriodNotEmpty, e);
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }
            int syncDurationValue;
            if (!Int32.TryParse(syncDuration, out syncDurationValue))
            {
                EditorHelper.DeclareError(this, m_synchronizePeriodTextBox, AssemblyStrings.UserInterface.SyncPeriodNotInteger, e);
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }
            TimeSpan syncDelay = GetSyncInterval();
            // The text can be parsed and still be in hours, so the value is taken again from
            // GetSyncInterval so that it is in minutes.
            syncDurationValue = (int)syncDelay.TotalMinutes; // must be calculated again for the check
            // The range check is done in minutes after any hours-to-minutes conversion. With the
            // defaults 5..720, "2" in hours (120) passes and "13" in hours (780) fails.
            if (syncDurationValue < m_minPeriod || syncDurationValue > m_maxPeriod) // Error #20400
            {
                // The maximum is shown in whole hours, so 720 appears as "12".
                string syncMessage = AssemblyStrings.UserInterface.MinMaxSyncPeriod.Format(m_minPeriod, (m_maxPeriod / 60).ToString());
                EditorHelper.DeclareError(this, m_synchronizePeriodTextBox, syncMessage, e);
                return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
            }

            // The ID in the slave site is validated in a method provided by the business layer.
            // This method must not be used in here since it has side effects that cannot be used in the editor.

            string siteIDStr = m_siteIDTextBox.Text.Trim();
            // An empty site number is allowed and is saved as -1.
            if (siteIDStr != string.Empty)
            {
                // Negative values and text that cannot be parsed share the same error message.
                if(!Int32.TryParse(siteIDStr,out int siteIDHex) || siteIDHex < 0)
                {
                    string cannotHaveNagativeID = AssemblyStrings.UserInterface.MssNotIntegerSiteId;
                    EditorHelper.DeclareError(this, m_siteIDTextBox, cannotHaveNagativeID, e); // is a user error, and the MssId is not correct
                    return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
                }
                // Values at or below this limit are rejected, so the accepted site numbers start
                // at 1.
                int idNumericLimit = 0;
                if (siteIDHex <= idNumericLimit)
                {
                    string cannotHaveNagativeID = AssemblyStrings.UserInterface.MssSiteIdSmallerThanMonitor.Format(idNumericLimit); // Error #23840
                    EditorHelper.DeclareError(this, m_siteIDTextBox, cannotHaveNagativeID, e); // is a user error, and the MssId is not correct
                    return; // This is a valid way to stop validation. Cancel is okay, it is going to ignore this page only.
                }
            }
        }

        /// <summary>Save the data before creating new description</summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">event parameters</param>
        public override void SaveData(object sender, CancelEventArgs e) // always at the correct state at this point
        {
            // NOTE:    These changes will not be submitted to the service configurator until the site is changed and saved
            //          to the database.

            m_siteEntity.MultiSiteMembership.IsMember = m_multiSiteCheckBox.Checked;
            // Reads m_siteEntity directly, so UpdateData must have supplied a SiteEntity since the
            // last CancelData.
            m_siteEntity.MultiSiteMembership.ServerAddress = m_multiSiteServerTextBox.Text.Trim();

            int port;
            if (Int32.TryParse(m_serverPortTextBox.Text.Trim(), out port))
            {
                m_siteEntity.MultiSiteMembership.ServerPort = port;
            }

            // The placeholder is shown in place of the stored passkey. If it comes back unchanged,
            // an empty passkey is written, which keeps the stored one.
            string passkey = m_passkeyTextBox.Text.Trim();
            if (passkey != m_substitutePassword)
            {
                m_siteEntity.MultiSiteMembership.Passkey = passkey;
            }
            else
            {
                m_siteEntity.MultiSiteMembership.Passkey = string.Empty; // Empty means do not update the password.
            }

            // An empty or unparsable site number is saved as -1. UpdateData shows any negative
            // value as an empty box, so the two stay consistent.
            if (Int32.TryParse(m_siteIDTextBox.Text.Trim(), out int siteIDField))
            {
                m_siteEntity.VMSiteId = siteIDField;
            }
            else
            {
                m_siteEntity.VMSiteId = -1;
            }

            m_siteEntity.MultiSiteMembership.SyncInterval = GetSyncInterval();
        }

        /// <summary>undo current selection, if exists</summary>
        /// <param name="sender">sender of event</param>
        /// <param name="e">event parameters</param>
        public override void CancelData(object sender, EventArgs e)
        {
            // Dropping the entity means UpdateData must run again before SaveData or
            // UpdateLastSynchro.
            this.m_siteEntity = null;
        }

        /// <summary>Apply info data</summary>
        /// <param name="data">entity data to update</param>
        public override void SyncData(object data)
        {
        }

        private void m_multiSiteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_multiSiteCheckBox.Checked)
            {
                EnableControls(true);

                // Set initial values to controls if we just clicked the check-box and it is still empty
                if (m_serverPortTextBox.Text == string.Empty)
                {
                    // The default port is applied when membership is switched on from the check
                    // box with no port shown yet; a member site's stored port stays.
                    m_serverPortTextBox.Text = MultiSiteMembership.DefaultPort.ToString();
                }
                if (m_synchronizePeriodTextBox.Text == string.Empty)
                {
                    // The interval is filled with the default only if the user has not typed one
                    // yet.
                    PopulateSyncInterval(MultiSiteMembership.DefaultSyncInterval);
                }
                if (m_lastSynchroLabel.Text == string.Empty)
                {
                    m_lastSynchroLabel.Text = AssemblyStrings.UserInterface.Never;
                }
            }
            else
            {
                EnableControls(false);
            }
        }

        private void m_syncNowButton_Click(object sender, EventArgs e)
        {
            // Any result other than All means no executer handled the command, so the user is
            // warned.
            ExecutedResults res = CommandExecuter.ExecuteCommand(m_syncNowButton, "SyncMultiSite");
            if (res != ExecutedResults.All)
            {
                m_logger.Error("The command 'SyncMultiSite' was not executed. No Executer processed it.");
                NonFocusMsgBox.Show(this, AssemblyStrings.UserInterface.MssSyncUnknownError, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the image list created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}

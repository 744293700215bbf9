using System;
using System.ComponentModel;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>
    /// Displays the synchronization state and version of a site.
    /// </summary>
    public partial class SiteSynchroPage : ControlCenterEditorPage
    {
        #region Constructors / Initialization

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SiteSynchroPage()
        {
            // Call Designer generated code
            InitializeComponent();
            FinalizeInitialization(true);
        }

        #endregion

        #region IControlCenterEditorPage Members

        /// <summary>
        /// Initializes the strings
        /// </summary>
        protected override void InitializeLabels()
        {
        }

        /// <summary>
        /// Binds the relevant controls to their help topics.
        /// </summary>
        protected override void BindHelpID()
        {
        }

        /// <summary>
        /// Registers to relevant controls changed events
        /// </summary>
        public override void RegisterToChangedEvents()
        {
        }

        /// <summary>
        /// Updates the page controls to display the site synchronization data.
        /// </summary>
        /// <param name="data">Expected a <c>BasicSiteEntity</c> type object.</param>
        public override void UpdateData(object data)
        {
            // Null data or data that is not a BasicSiteEntity leaves every control as it was.
            BasicSiteEntity site = data as BasicSiteEntity;
            if (site != null)
            {
                // -1 selects the first icon and blanks the time. Any other value is decoded as
                // DateTime binary form and shown with the second icon.
                if (site.LastSyncTime == -1L)
                {
                    m_lastSynchroLabel.ImageIndex = 0;
                    m_lastSynchroLabel.Text = " ";
                    m_lastSyncTimeLabel.Text = string.Empty;
                }
                else
                {
                    m_lastSynchroLabel.ImageIndex = 1;
                    m_lastSynchroLabel.Text = " ";
                    // ToLocalTime converts a UTC or unspecified kind to local time and leaves a
                    // local kind unchanged. The result fills the last-sync message.
                    m_lastSyncTimeLabel.Text = string.Format(ControlCenter.Workspaces.AssemblyStrings.UserInterface.MultiSiteError_LastSync, DateTime.FromBinary(site.LastSyncTime).ToLocalTime().ToString());
                }

                // The version is shown exactly as received. Only an empty string switches to the
                // placeholder text and puts an error icon beside the label.
                m_nextivaVersionLabel.Text = site.NextivaVersion;
                if (site.NextivaVersion == string.Empty)
                {
                    m_nextivaVersionLabel.Text = ControlCenter.Workspaces.AssemblyStrings.UserInterface.NoMssVersion;
                    m_nextivaVersionErrorProvider.SetError(m_nextivaVersionLabel, ControlCenter.Workspaces.AssemblyStrings.UserInterface.CantDetermineSiteVersionCompatibility);
                }
            }
        }

        /// <summary>
        /// Validates the page controls.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        public override void ValidateData(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Updates the parent object with the page data.
        /// </summary>
        public override void SaveData(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Handles page cancel event.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        public override void CancelData(object sender, EventArgs e)
        {
        }

        public override void SyncData(object data)
        {
        }

        #endregion
    }
}

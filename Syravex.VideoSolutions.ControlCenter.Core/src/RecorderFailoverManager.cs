/*
 * Drives the recorder failover group editor. It caches the failover groups and the default pool
 * from the data layer, tracks which group is selected, and reports changes to the views through
 * three events. Adding a group only proposes a free name under the NO_FAILOVER id. UpdateFailover
 * then creates or renames the pool, assigns recorders, notifies the recorder adaptors, reloads the
 * cache and selects the group again. RemoveFailover deletes the selected pool unless it is the
 * default one, then refreshes. Errors raised while the views are being notified are published to
 * the UI rather than thrown.
 */
using System;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using CCGlobals = Syravex.VideoSolutions.ControlCenter.Shared.CCGlobals;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Summary description for RecorderFailoverManager.
    /// </summary>
    public class RecorderFailoverManager : Subject
    {

        #region Constants

        /// <summary>
        /// Marker id meaning no group is selected, or the selected group is new and not yet saved.
        /// UpdateFailover treats it as a request to create a pool.
        /// </summary>
        private const int NO_FAILOVER = -999;

        #endregion

        #region Delegates

        public delegate void InitializePanelsEventHandler(Syravex.Video.Data.TypedDataSet.MatrixSwitchersDS switchers);
        public event InitializePanelsEventHandler InitializePanelsEvent;

        public delegate void FailoverGroupSelectedEventHandler(int FailoverId, string FailoverName, Syravex.Video.Data.TypedDataSet.MatrixSwitchersDS switchers);
        public event FailoverGroupSelectedEventHandler FailoverGroupSelectedEvent;

        public delegate void TaskButtonEnableEventHandler(bool AddButtonEnabled, bool RemoveButtonEnabled, bool RefreshButtonEnabled);
        public event TaskButtonEnableEventHandler TaskButtonEnableEvent;

        #endregion

        #region Private Members

        private Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetLogger(typeof(RecorderFailoverManager));

        private ServicesManager m_servicesManager = null;
        /// <summary>
        /// Cached dataset of failover groups. IsNameUnique and the events read this copy, so it is
        /// only as current as the last Initialize or Refresh.
        /// </summary>
        private Syravex.Video.Data.TypedDataSet.MatrixSwitchersDS m_failoverGroups = null;

        private int m_selectedFailoverId = NO_FAILOVER;
        string m_selectedFailoverName = string.Empty;
        /// <summary>
        /// Id of the default recorder pool. RemoveFailover will not delete it, and its remove
        /// button is disabled.
        /// </summary>
        private int m_defaultFailoverGroup = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize runs before m_servicesManager is assigned, so Initialize must not rely on the
        /// services manager.
        /// </summary>
        public RecorderFailoverManager(ServicesManager serviceManager)
        {
            //Initialize
            this.Initialize();

            //set the service manager
            m_servicesManager = serviceManager;
        }

        #endregion

        #region Public Methods

        public void Initialize()
        {
            m_selectedFailoverId = NO_FAILOVER;
            // Loaded here but not in Refresh, so a change to the default pool is only picked up
            // when Initialize is called again.
            m_defaultFailoverGroup = VulcanSdkDalManager.Instance.GetDefaultRecorderPool();

            //retrieve the failover groups
            m_failoverGroups = VulcanSdkDalManager.Instance.GetFailoverSwitchers();
        }

        public ServicesManager ServicesManager
        {
            get
            {
                return m_servicesManager;
            }
        }

        /// <summary>
        /// Compares exact, case-sensitive text against each group's trimmed description. The row
        /// whose id equals groupId is skipped, so a group being renamed does not clash with its own
        /// name.
        /// </summary>
        public bool IsNameUnique(int groupId, string groupName)
        {
            foreach (Syravex.Video.Data.TypedDataSet.MatrixSwitchersDS.MatrixSwitchersRow row in m_failoverGroups.MatrixSwitchers)
            {
                if (row.MatrixSwitcherId != groupId)
                {
                    string name = row.Description.Trim();
                    if (groupName == name)
                        return false;
                }
            }

            return true;
        }

        public void AddFailover()
        {
            string failoverName = string.Empty;
            int i = 1;
            string failoverGroup = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.FailoverGroup;
            // For languages that need double-byte characters, the English default name is used
            // instead of the localized string.
            if (Localization.IsLanguageRequireDoubleBytes())
            {
                failoverGroup = "Failover Group";
            }

            // Tries numbered names until one is free. If "#1" and "#2" already exist, the loop
            // builds #1, then #2, and stops at #3. Gaps are filled, so if only #2 exists the
            // result is #1.
            do
            {
                failoverName = failoverGroup + " #" + i.ToString();
                i++;
            }
            while (IsNameUnique(NO_FAILOVER, failoverName) == false);

            // Only selects the proposed name under the NO_FAILOVER id. Nothing is stored until
            // UpdateFailover is called.
            FailoverGroupSelected(NO_FAILOVER, failoverName);
        }

        public void CancelAdd()
        {
            // Drops the unsaved new group and redraws the panels from the cached list.
            m_selectedFailoverId = NO_FAILOVER;
            InitializePanels();
        }

        public void RemoveFailover()
        {
            // The default pool is never deleted here. After a delete, the recorder adaptors are
            // notified, the selection is cleared, and Refresh reloads the list and sets up the
            // panels again.
            if (m_selectedFailoverId != m_defaultFailoverGroup)
            {
                VulcanSdkDalManager.Instance.DeleteRecorderPool(m_selectedFailoverId);

                NotifyRecorderAdaptorsOfConfigurationChange();

                m_selectedFailoverId = NO_FAILOVER;
                this.Refresh();
            }
        }

        public void Refresh()
        {
            //retrieve the failover groups
            m_failoverGroups = VulcanSdkDalManager.Instance.GetFailoverSwitchers();

            // Raises InitializePanelsEvent with the newly loaded dataset.
            InitializePanels();
        }

        public void SelectProfileView()
        {
            try
            {
                //Set the Profile View
                if (InitializePanelsEvent != null)
                {
                    // Handlers receive the whole cached group dataset. Any exception they throw is
                    // published here and does not reach the caller.
                    InitializePanelsEvent(m_failoverGroups);
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Error.ErrorRetrievingAuditFilter);
            }
        }


        public void InitializePanels()
        {
            try
            {
                //Set the Profile View
                SelectProfileView();
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Error.ErrorRetrievingAuditFilter);
            }
        }

        public string GetRecorderName(int recorderId)
        {
            // Fills the localized recorder name template with the numeric id.
            return String.Format(Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.RecorderName, recorderId.ToString());
        }

        public bool CanFailoverToThisRecorder(int recorderId)
        {
            return VulcanSdkDalManager.Instance.RecorderAllowsFailOver(recorderId);
        }

        /// <summary>
        /// Properties
        /// </summary>
        public int FailoverGroupId
        {
            get
            {
                return m_selectedFailoverId;
            }
        }

        public void FailoverGroupSelected(int failoverId, string failoverName)
        {
            try
            {
                // Set before the events are raised, so handlers that read FailoverGroupId see the
                // new selection.
                m_selectedFailoverId = failoverId;
                m_selectedFailoverName = failoverName;

                //Update the Detail View
                if (FailoverGroupSelectedEvent != null)
                {
                    FailoverGroupSelectedEvent(failoverId, failoverName, m_failoverGroups);
                }

                if (TaskButtonEnableEvent != null)
                {
                    // An id of zero or less, including NO_FAILOVER, disables both add and remove.
                    // Remove is also disabled for the default pool, and refresh always stays
                    // enabled. For example, with default pool 1, id 5 enables all three buttons
                    // and id 1 disables only remove.
                    bool AddButtonEnabled = failoverId > 0;
                    bool RemoveButtonEnabled = (failoverId > 0 && (failoverId != m_defaultFailoverGroup));
                    this.TaskButtonEnableEvent(AddButtonEnabled, RemoveButtonEnabled, true);
                }

            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Error.ErrorRetrievingAuditFilter);
            }
        }

        /// <summary>
        /// A new group gets its real id from CreateRecorderPool first. The description update, the
        /// recorder assignments and the final selection then all use that id instead of -999. For
        /// example, if the pool is created as 12, the group ends up selected as 12. The loop below
        /// only changes recorders listed in the array.
        /// </summary>
        public void UpdateFailover(string failoverName, int failoverId, int[] recorderList)
        {
            // add/change
            if (failoverId == NO_FAILOVER)
                failoverId = VulcanSdkDalManager.Instance.CreateRecorderPool(failoverName);

            //update the name
            VulcanSdkDalManager.Instance.UpdateRecorderPoolDescription(failoverId, failoverName);

            //update the recorders
            foreach (int recordId in recorderList)
            {
                VulcanSdkDalManager.Instance.UpdateFailOverGroupID(recordId, failoverId);
            }

            //notify all recorders to reload their configuration
            NotifyRecorderAdaptorsOfConfigurationChange();

            //reload the controls
            Refresh();

            //select the edited component.
            FailoverGroupSelected(failoverId, failoverName);
        }

        /// <summary>
        ///  Noitfy all recorder adaptors, via the vulcan EdgeConnector Configuration Change Notifier Service
        /// </summary>
        private void NotifyRecorderAdaptorsOfConfigurationChange()
        {
            // Calls the static method on the ServicesManager type, not the instance held in
            // m_servicesManager.
            Core.ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
        }

        #endregion
    }
}

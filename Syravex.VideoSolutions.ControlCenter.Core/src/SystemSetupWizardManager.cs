/*
 * Turns the wizard's offline device, location, recorder and ESM trees into a single
 * SystemSetupInfoSlim change set, and then applies that set. BuildSystemSetupInfo compares each
 * offline tree held by DeviceManager with initial snapshots, either passed in as arguments or
 * stored earlier through InitializeInitialLocationBuffers. For each difference it registers an
 * action with SystemSetupWizardActionManager and files a matching info object, carrying that
 * action id, into one of the change set's lists. ExecuteWizard hands a change set to
 * ServicesManager.ProcessSystemSetup and then reloads caches and trees through
 * RefreshAllConfiguredViews. Location updates are found only when the location buffers were stored
 * before building, and the dual recording flag set while building is consumed by that refresh. Two
 * static helpers produce localized summary lines and pick the most frequent recorder for a device.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Services.Common;
using DataObject = Syravex.VideoSolutions.Business.Services.Common.DataObject;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using System.Windows.Forms;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Keeps one change set per build in instance state, so BuildSystemSetupInfo and the private
    /// Get*Changes methods it calls must run on the same instance. Each of those methods appends to
    /// lists of m_systemSetupInfoToProcess, so none of them may run before BuildSystemSetupInfo has
    /// created that object. Several of them read ServicesManager caches and DeviceManager offline
    /// trees at the moment they run, so the result reflects whatever state those managers hold
    /// during the build.
    /// </summary>
    public class SystemSetupWizardManager
    {
        #region Private Members

        /// <summary>
        /// Created on the first read of Instance and never reset afterwards, so every caller shares
        /// the same instance-level change set and buffers.
        /// </summary>
        private static SystemSetupWizardManager m_instance = null;
        /// <summary>
        /// Guards only the creation of the singleton. The build and execute methods take no lock,
        /// so two callers running them at once would share and overwrite the same fields.
        /// </summary>
        private static object m_lock = new object();
        /// <summary>
        /// Shared by the static helpers and the instance methods; warnings from summary formatting
        /// and errors from the tree walks both go here.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        /// <summary>
        /// Filled once in the static constructor and only read afterwards. GetLocalizedSummary
        /// passes each value to String.Format as a template, so the number of placeholders in a
        /// template has to match the parameters supplied for that section.
        /// </summary>
        private static Dictionary<SystemSetupInfoSlim.SummarySectionKeysEnum, String> m_localizedSummaryStrings = null;

        /// <summary>
        /// Replaced by a new object at the start of every BuildSystemSetupInfo call. ExecuteWizard
        /// does not read it; it works on whatever change set the caller passes in.
        /// </summary>
        private SystemSetupInfoSlim m_systemSetupInfoToProcess = null;
        /// <summary>
        /// Set to true when a dual recording group appears or disappears between the live manager
        /// and the wizard copy. RefreshAllConfiguredViews reads it and clears it, so the events go
        /// out at most once per build.
        /// </summary>
        private bool m_dualRecordingChanged = false;
        /// <summary>
        /// Keyed by location id. It holds the reference given to InitializeInitialLocationBuffers
        /// and is not a copy. While it is null, existing locations are never reported as updated.
        /// </summary>
        private Dictionary<int, BusinessObjectRecorderLocation> m_initialLocations = null;
        /// <summary>
        /// Maps recorder id to the id of the location it belonged to initially.
        /// GetRecorderLocationsChanges uses it to notice recorders that moved into a location from
        /// elsewhere.
        /// </summary>
        private Dictionary<int, int> m_initialRecToLocAssociations = null;

        #endregion

        #region Constructor, Static Constructor, Destructor, Singleton

        /// <summary>
        /// Static constructor. 
        /// </summary>
        static SystemSetupWizardManager()
        {
            // Summary section keys mapped to localized templates. Each key may appear only once,
            // because Dictionary.Add throws on duplicates and would make the type initializer
            // fail.
            m_localizedSummaryStrings = new Dictionary<SystemSetupInfoSlim.SummarySectionKeysEnum, string>();
            // Each value is read from AssemblyStrings when the type is initialized, so the stored
            // text is whatever those properties return at that moment. A later change of UI
            // language does not change these entries.
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesPhysicalModify, AssemblyStrings.UserInterface.SswSummaryPhysicalViewModify);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesGroupsOnlyModify, AssemblyStrings.UserInterface.SswSummaryGroupsModified);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesAddNew, AssemblyStrings.UserInterface.SswSummaryPhysicalViewAddNewDevices);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesAddToGroups, AssemblyStrings.UserInterface.SswSummaryPhysicalViewAddDevicesToGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesRemoveFromGroups, AssemblyStrings.UserInterface.SswSummaryPhysicalViewRemoveDevicesFromGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesRemoveExisting, AssemblyStrings.UserInterface.SswSummaryPhysicalViewRemoveExistingDevices);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.DevicesModify, AssemblyStrings.UserInterface.SswSummaryPhysicalViewModifyDevices);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.ScreensAddNew, AssemblyStrings.UserInterface.SswSummaryPhysicalViewAddNewScreens);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.ScreensRemoveExisting, AssemblyStrings.UserInterface.SswSummaryPhysicalViewRemoveExistingScreens);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.ScreensModify, AssemblyStrings.UserInterface.SswSummaryPhysicalViewModifyScreens);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.FunctionalDevicesModify, AssemblyStrings.UserInterface.SswSummaryLogicalViewModify);
            // Camera and monitor group-only entries are built by concatenating a category label,
            // ": " and the shared groups-modified text. The concatenation is done once here, not
            // each time a summary is built.
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.CamerasGroupsOnlyModify, AssemblyStrings.UserInterface.Cameras + ": " + AssemblyStrings.UserInterface.SswSummaryGroupsModified);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.CamerasAddNew, AssemblyStrings.UserInterface.SswSummaryLogicalViewAddNewCameras);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.CamerasAddToGroups, AssemblyStrings.UserInterface.SswSummaryLogicalViewAddCamerasToGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.CamerasRemoveFromGroups, AssemblyStrings.UserInterface.SswSummaryLogicalViewRemoveCamerasFromGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.CamerasRemoveExisting, AssemblyStrings.UserInterface.SswSummaryLogicalViewRemoveExistingCameras);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.CamerasModify, AssemblyStrings.UserInterface.SswSummaryLogicalViewModifyCamerasMonitors);
            // Same composition as the camera entry above. A template placeholder in the shared
            // groups-modified text would still be filled by String.Format after the label is
            // prefixed.
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.MonitorsGroupsOnlyModify, AssemblyStrings.UserInterface.Monitors + ": " + AssemblyStrings.UserInterface.SswSummaryGroupsModified);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.MonitorsAddNew, AssemblyStrings.UserInterface.SswSummaryLogicalViewAddNewMonitors);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.MonitorsAddToGroups, AssemblyStrings.UserInterface.SswSummaryLogicalViewAddMonitorsToGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.MonitorsRemoveFromGroups, AssemblyStrings.UserInterface.SswSummaryLogicalViewRemoveMonitorsFromGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.MonitorsRemoveExisting, AssemblyStrings.UserInterface.SswSummaryLogicalViewRemoveExistingMonitors);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersModify, AssemblyStrings.UserInterface.SswSummaryRecorderViewModify);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersNumCamerasToReassign, AssemblyStrings.UserInterface.SswSummaryRecorderNumCamerasToReassign);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersCreateGroups, AssemblyStrings.UserInterface.SswSummaryRecorderViewCreateRecorderGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersSplitGroups, AssemblyStrings.UserInterface.SswSummaryRecorderViewSplitRecorderGroups);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersAddNewLocations, AssemblyStrings.UserInterface.SswSummaryRecorderViewLocationsToAdd);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersRemoveExistingLocations, AssemblyStrings.UserInterface.SswSummaryRecorderViewLocationsToRemove);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.RecordersUpdateLocations, AssemblyStrings.UserInterface.SswSummaryRecorderViewLocationsToUpdate);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.EsmAddNewRecorders, AssemblyStrings.UserInterface.SswSummaryEsmAddNewRecorders);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.EsmRemoveExistingRecorders, AssemblyStrings.UserInterface.SswSummaryEsmViewRemoveExistingRecorders);
            m_localizedSummaryStrings.Add(SystemSetupInfoSlim.SummarySectionKeysEnum.EsmModifyRecorderAssociations, AssemblyStrings.UserInterface.SswSummaryEsmViewModify);
        }

        /// <summary>
        /// Private, so Instance is the only way to get an object. This makes `Instance` and `this`
        /// the same object inside instance methods.
        /// </summary>
        private SystemSetupWizardManager()
        {

        }

        /// <summary>
        /// A lazily created singleton that is guarded by m_lock.
        /// </summary>
        public static SystemSetupWizardManager Instance
        {
            // Each read enters the lock, even after creation, so two threads racing on the first
            // access cannot create two instances.
            get
            {
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        // Runs at most once, because the field is never set back to null.
                        m_instance = new SystemSetupWizardManager();
                    }
                }
                // Read after the lock is released. This is safe to rely on here because the field,
                // once assigned, does not change again.
                return m_instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns, as a string, the recorder id that occurs most often in the list, or null when
        /// the list is null or empty. Ties go to whichever id the dictionary enumerates first, so
        /// the result is not guaranteed for ties. For example, [5, 7, 5] gives "5".
        /// </summary>
        public static string GetBestRecorder(List<int> cameraToRecorderAssignmentPerDeviceList)
        {
            // Stays null for a null or empty list, and callers pass that null straight into the
            // DeviceInformationSlim constructors as the primary recorder.
            string bestRecorder = null;
            if (cameraToRecorderAssignmentPerDeviceList != null && cameraToRecorderAssignmentPerDeviceList.Count > 0)
            {
                // Counts occurrences per recorder id. An id of -1 or 0 is counted like any other
                // id.
                Dictionary<int, int> recorderCountsPerDevice = new Dictionary<int, int>();
                foreach (int recorder in cameraToRecorderAssignmentPerDeviceList)
                {
                    // The first sighting adds a zero, and the increment below raises it to one. As
                    // a result, every stored count is at least one.
                    if (!recorderCountsPerDevice.ContainsKey(recorder))
                    {
                        recorderCountsPerDevice.Add(recorder, 0);
                    }
                    recorderCountsPerDevice[recorder] = recorderCountsPerDevice[recorder] + 1;
                }

                // The comparison is strict and counts start at 1, so the first key always sets a
                // value.
                int maxNumber = 0;
                // Scans the distinct ids once; the list's original order matters only insofar as
                // it shapes the dictionary's enumeration order.
                foreach (int recorder in recorderCountsPerDevice.Keys)
                {
                    if (recorderCountsPerDevice[recorder] > maxNumber)
                    {
                        maxNumber = recorderCountsPerDevice[recorder];
                        // Converted with int.ToString, so negative ids come back with a leading
                        // minus, for example "-1".
                        bestRecorder = recorder.ToString();
                    }
                }
            }

            return bestRecorder;
        }

        /// <summary>
        /// Maps each summary section to its localized template and fills in the section's
        /// parameters. Returns null when there is nothing to summarize. Keys with no template show
        /// "Unknown". A section whose parameters do not fit its template is logged and left out.
        /// </summary>
        public static Dictionary<SystemSetupInfoSlim.SummaryCategoryKeysEnum, List<String>> GetLocalizedSummary(SystemSetupInfoSlim info)
        {
            // Null signals "nothing to show", both for a null info and for an empty summary.
            // Callers have to handle null rather than an empty dictionary.
            Dictionary<SystemSetupInfoSlim.SummaryCategoryKeysEnum, List<String>> summaryToDisplay = null;

            if (info != null)
            {
                // Each category maps to an ordered list of (section key, format parameters) pairs
                // produced by SystemSetupInfoSlim.
                Dictionary<SystemSetupInfoSlim.SummaryCategoryKeysEnum, List<KeyValuePair<SystemSetupInfoSlim.SummarySectionKeysEnum, String[]>>> summary = info.GetSummary();

                if (summary != null && summary.Count > 0)
                {
                    summaryToDisplay = new Dictionary<SystemSetupInfoSlim.SummaryCategoryKeysEnum, List<String>>();

                    foreach (SystemSetupInfoSlim.SummaryCategoryKeysEnum category in summary.Keys)
                    {
                        List<KeyValuePair<SystemSetupInfoSlim.SummarySectionKeysEnum, String[]>> sectionList = summary[category];
                        // A category whose section list is null or empty gets no entry in the
                        // result. The result can therefore lack categories that GetSummary
                        // returned.
                        if (sectionList != null && sectionList.Count > 0)
                        {
                            List<String> displaySectionList = null;
                            // Each category key occurs once in the source dictionary, so every
                            // category gets exactly one display list.
                            if (summaryToDisplay.ContainsKey(category))
                            {
                                displaySectionList = summaryToDisplay[category];
                            }
                            else
                            {
                                displaySectionList = new List<String>();
                                summaryToDisplay.Add(category, displaySectionList);
                            }

                            foreach (KeyValuePair<SystemSetupInfoSlim.SummarySectionKeysEnum, String[]> section in sectionList)
                            {
                                try
                                {
                                    // Keys without a template end up as the plain Unknown text,
                                    // with their parameters ignored.
                                    string sectionString = AssemblyStrings.UserInterface.Unknown;
                                    if (m_localizedSummaryStrings.ContainsKey(section.Key))
                                    {
                                        sectionString = m_localizedSummaryStrings[section.Key];
                                        String[] parameters = section.Value;
                                        // With null or zero parameters, the template is used
                                        // unformatted. Any braces in it would then appear
                                        // literally in the summary.
                                        if (parameters != null && parameters.Length > 0)
                                        {
                                            // The template's placeholders must match the number of
                                            // parameters. A template with {0} and {1} but only one
                                            // value throws a FormatException, which is caught
                                            // below.
                                            sectionString = String.Format(sectionString, parameters);
                                        }
                                    }

                                    // Lines keep the order of the section list, so the display
                                    // order follows GetSummary's order.
                                    displaySectionList.Add(sectionString);
                                }
                                catch (Exception e)
                                {
                                    // The failing section is dropped and the loop continues, so
                                    // one bad section does not hide the rest of the category.
                                    m_logger.Warn("GetLocalizedSummary: Invalid parameters detected for summary section KEY : " + section.Key, e);
                                }

                            }
                        }
                    }
                }
            }

            return summaryToDisplay;
        }

        /// <summary>
        /// With initOfflineTree true, the services cache is reloaded before DeviceManager sets up
        /// the wizard trees, so the trees are built from refreshed data.
        /// </summary>
        public void InitializeWizard(bool initOfflineTree)
        {
            if (initOfflineTree)
            {
                ServicesManager.GetInstance().InitializeCache();
            }

            // Runs in both modes. The flag is passed on so that DeviceManager can decide how to
            // prepare the wizard trees.
            DeviceManager.Instance.InitializeSsw(initOfflineTree);
        }

        /// <summary>
        /// Stores the caller's dictionaries by reference, so later changes the caller makes to them
        /// are visible to GetRecorderLocationsChanges. Null for either one turns off detection of
        /// updated locations.
        /// </summary>
        public void InitializeInitialLocationBuffers(Dictionary<int, BusinessObjectRecorderLocation> locations, Dictionary<int, int> recToLocAssociations)
        {
            m_initialLocations = locations;
            m_initialRecToLocAssociations = recToLocAssociations;
        }

        /// <summary>
        /// Rebuilds the change set from the offline trees and replaces any previous result. Actions
        /// are cleared before anything is recorded. Physical changes must come before the
        /// reassignment comparison, and the comparison must come before the logical pass, which
        /// consumes entries from the current assignment table.
        /// </summary>
        public SystemSetupInfoSlim BuildSystemSetupInfo(Hashtable initialCam2recAssignments, Dictionary<int, int> initialRecorderToEsmAssignments)
        {
            // A fresh object each time, so nothing from an earlier build leaks into this one.
            // Holders of the previous result keep their own reference to it.
            m_systemSetupInfoToProcess = new SystemSetupInfoSlim();

            // Filled by GetCamera2Recorder. Its keys are matched against physical node GUIDs, and
            // each list holds the recorder ids used by the cameras of one device, which
            // GetBestRecorder reduces to one value.
            Dictionary<string, List<int>> cameraToRecorderAssignmentPerDevice = new Dictionary<string, List<int>>();
            #region GetPhysicalViewChanges

            // Both trees are the offline copies that the wizard edits. The live trees are reloaded
            // later in RefreshAllConfiguredViews.
            DataNode physicalTree = DeviceManager.Instance.GetTreeNode(DeviceManager.PHYSICAL_OFFLINE);
            DataNode logicalTree = DeviceManager.Instance.GetTreeNode(DeviceManager.LOGICAL_OFFLINE);

            //Buffer = Hashtable camera GUID as key with camera information storing recorder assignments as value (primaryRecorder and backupRecorder).
            Hashtable currentCam2recAssignments = DeviceManager.Instance.GetCamera2Recorder(DeviceManager.RECORDER_OFFLINE, cameraToRecorderAssignmentPerDevice);
            // The actions queued from earlier runs are dropped, so the action ids refer only to
            // this change set.
            SystemSetupWizardActionManager.Instance.ClearActions();

            // Group actions and per-device actions for the physical view are recorded first.
            // Action ids are therefore assigned in this order: physical, logical, then recorder
            // view.
            GetPhysicalViewChanges(physicalTree, cameraToRecorderAssignmentPerDevice);
            GetCameraToRecorderAssignmentChanges(currentCam2recAssignments, initialCam2recAssignments);
            GetLogicalViewChanges(logicalTree, currentCam2recAssignments);

            #endregion
            #region GetRecorderViewChanges
            // Must run during the build, because it sets m_dualRecordingChanged, which
            // ExecuteWizard later acts on through RefreshAllConfiguredViews.
            GetDualRecordingGroupsChanges();
            // The initial ESM table comes from the caller, and the final table is read from
            // DeviceManager's ESM offline tree inside the method.
            GetRecorderToEsmAssignmentChanges(initialRecorderToEsmAssignments);
            // Depends on InitializeInitialLocationBuffers having run earlier. Without the buffers,
            // only added and deleted locations are found.
            GetRecorderLocationsChanges();
            #endregion

            // Lists every top-level node of the offline recorder tree, whether or not anything
            // changed.
            BuildRecorderFailoverList();

            // Get Intelliview installation flag
            m_systemSetupInfoToProcess.IntelliviewInstalled = IntelliviewManager.GetInstance().IsInstalled();

            // The same object stays in m_systemSetupInfoToProcess until the next build replaces
            // it.
            return m_systemSetupInfoToProcess;
        }

        /// <summary>
        /// Applies a change set. Recovery mode skips event registration, recorder notification and
        /// the view refresh. The final status event and leaving offline mode always run, even when
        /// processing fails.
        /// </summary>
        public void ExecuteWizard(SystemSetupInfoSlim systemSetupInfoToProcess, bool recoveryMode)
        {
            // Stays false in recovery mode, so the physical tree properties are never refreshed
            // there.
            bool addDevices = false;

            // Overwritten by the out argument of ProcessSystemSetup, and set to null in the
            // finally block.
            SystemSetupInfoSlim systemSetupInfoEsmResults = new SystemSetupInfoSlim();
            ServicesManager servicesManager = ServicesManager.GetInstance();

            try
            {
                if (!recoveryMode)
                {
                    // A null change set still reaches ProcessSystemSetup below. Only the
                    // add-devices check is skipped.
                    if (systemSetupInfoToProcess != null)
                    {
                        // Checked before processing starts, because the physical tree properties
                        // are refreshed afterwards only when devices were added.
                        addDevices = systemSetupInfoToProcess.DevicesToAddList.Count > 0;
                    }
                    // Registration and the matching unregistration in the finally block run under
                    // the same recovery-mode condition. The two calls stay paired even when
                    // processing throws.
                    SystemSetupWizardActionManager.Instance.RegisterToEvents();
                }

                // Progress starts at 0 of 100 before processing. The finally block always reports
                // 100 of 100.
                servicesManager.OnStatusEvent(new ServicesManager.StatusEventArgs(100, 0, AssemblyStrings.UserInterface.ServicesManagerBeginningUpdate));

                // Processing happens inside the try block, so any exception it throws ends up in
                // the handler below and not with the caller.
                servicesManager.ProcessSystemSetup(systemSetupInfoToProcess, out systemSetupInfoEsmResults);
            }
            catch (Exception ex)
            {
                // The exception is published to the UI and logged but not rethrown. ExecuteWizard
                // returns normally either way, and the caller cannot tell from it whether
                // processing succeeded.
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.FailedToRefreshData);
                m_logger.Info("Finish processing data encountered an error");
            }
            finally
            {
                // Update the wizard progress bar to set the status to 100% completed
                servicesManager.OnStatusEvent(new ServicesManager.StatusEventArgs(100, 100, AssemblyStrings.UserInterface.ServicesManagerFinishedUpdate));
              
                // Offline mode ends whether or not processing succeeded.
                DeviceManager.Instance.OfflineMode = false;
                // Everything after offline mode ends is skipped in recovery mode, including the
                // view refresh. Recovery callers have to reload views themselves if they need
                // them.
                if (!recoveryMode)
                {
                    // Unregistered before the notification and refresh below, so events raised
                    // during the refresh do not reach the action manager's handlers.
                    SystemSetupWizardActionManager.Instance.UnregisterFromEvents();

                    // inform recorders that configuration data has changed.
                    if (SystemSetupWizardActionManager.Instance.NotifyRecorderAdaptorsRequired)
                    {
                        // The flag is read from the action manager after processing, so
                        // notification happens only when that manager reported a need for it.
                        ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
                    }

                    // Reloads caches and trees, and sends dual recording events if the last build
                    // on this instance flagged a change.
                    Instance.RefreshAllConfiguredViews();

                    if (addDevices)
                    {
                        // Runs after the full reload above, so the property update works on the
                        // freshly loaded live physical tree.
                        DeviceManager.Instance.UpdateTreeProperties(DeviceManager.PHYSICAL);
                    }
                }

                // dispose of local variables
                systemSetupInfoEsmResults = null;

            }
        }

        /// <summary>
        /// Reloads the caches and trees after a change set has been applied. Dual recording events
        /// are sent only once per change, because the flag is reset before they are sent.
        /// </summary>
        public void RefreshAllConfiguredViews()
        {
            // update the data
            ServicesManager servicesManager = ServicesManager.GetInstance();
            // Both managers are singletons, so these locals are only shorthand for the repeated
            // calls below.
            DeviceManager deviceManager = DeviceManager.Instance;

            // The group links and the equipment data are refreshed before the camera, monitor and
            // physical trees are reloaded.
            servicesManager.UpdateCacheGroupsLinks();
            servicesManager.RefreshEquipmentData();

            deviceManager.LoadCameraTree(DeviceManager.LOGICAL);
            deviceManager.LoadMonitorTree(DeviceManager.LOGICAL);
            // Reloads the live physical tree. The offline trees edited by the wizard are not
            // touched here.
            deviceManager.LoadPhysicalTree(DeviceManager.PHYSICAL, true);
            // Called directly as an event handler, with this object as the sender and an empty
            // EventArgs.
            DeviceDiscoveryManager.Instance.RefreshNewDevices(this, new EventArgs());

            m_logger.Info("Wizard Start Fetch Recorders Task");
            // Starts the fetch and continues. Log lines before each start mark the point at which
            // the task was requested.
            RecorderController.Instance.StartFetchRecordersTask();

            m_logger.Info("Wizard Start Fetch UnAssigned Recorders Task");
            RecorderController.Instance.StartFetchUnAssignedRecordersTask();

            // Unassigned recorder data and recorder names are refreshed after the fetch tasks are
            // started.
            servicesManager.RefreshUnassignedRecorderData();
            servicesManager.RefreshRecorderNamesFromCameraAssignment();
            servicesManager.UpdateLoadData();
            servicesManager.LoadBusinessLogicServiceStatusListFromServerCache(true);
            VirtualMatrixManager.GetInstance().RefreshVMConfiguration();

            // Refresh Intelliview Fields and Lables
            IntelliviewManager.GetInstance().RefreshUsedCameraList();

            // Refresh Video Quality Configuration
            VideoQualityManager.GetInstance().RefreshConfiguration();
            // Camera data is initialized after video quality is refreshed and before the dual
            // recording manager.
            CameraManager.Instance.Initialize();

            // Refresh Dual recording Manager
            DualRecordingManager.Instance.Initialize();
            // The dual recording manager is initialized first, so the events go out from freshly
            // loaded group data.
            if (m_dualRecordingChanged)
            {
                m_dualRecordingChanged = false;
                DualRecordingManager.Instance.SendDualRecordingEvents();
            }

            // Load data is refreshed last, after every other manager has reloaded.
            servicesManager.RefreshLoadData(true);
        }

        #endregion

        #region private version info Methods

        #region Recorder perspective methods

        /// <summary>
        /// Compares each offline location, except the undefined one, against the initial buffers.
        /// Deleted and added locations become remove or add actions. Any other location is an
        /// update when its name differs, when a recorder has joined from another location or from
        /// none, or when an initial recorder is gone.
        /// </summary>
        private void GetRecorderLocationsChanges()
        {
            // Every action registered here uses null parameters. The info objects below carry the
            // location data instead.
            SystemSetupWizardActionManager systemSetupWizardActionManager = SystemSetupWizardActionManager.Instance;

            // Only the direct children of the location root are examined. Each child is expected
            // to be a location whose own children are recorders.
            DataNode locationTree = DeviceManager.Instance.GetTree(DeviceManager.LOCATION_OFFLINE);
            DataNode[] locations = locationTree.Childs;
            foreach (DataNode location in locations)
            {
                int locationId;
                // A location whose NodeID is not an integer is skipped entirely, as is the
                // undefined location.
                if (Int32.TryParse(location.NodeID, out locationId) && locationId != BusinessLogicDalManager.UNDEFINED_LOCATION_ID)
                {
                    if (location.DataNodeState == DataNode.StateType.DELETED)
                    {
                        // The action id links the queued RecorderLocationInfo to its action in
                        // SystemSetupWizardActionManager.
                        long actionId = systemSetupWizardActionManager.AddAction("RemoveObjectGroup", null);
                        RecorderLocationInfo info = new RecorderLocationInfo();
                        info.Id = locationId;
                        info.LocationName = location.NodeName;
                        info.ActionType = "RemoveObjectGroup";
                        info.ActionID = actionId;
                        m_systemSetupInfoToProcess.RecorderViewLocationsToRemoveList.Add(info);
                    }
                    else if (location.DataNodeState == DataNode.StateType.ADDED)
                    {
                        long actionId = systemSetupWizardActionManager.AddAction("AddGroup", null);
                        RecorderLocationInfo info = new RecorderLocationInfo();
                        // New locations carry id -1 until they are stored.
                        info.Id = -1;
                        info.LocationName = location.NodeName;
                        info.ActionType = "AddGroup";
                        info.ActionID = actionId;
                        // The array is sized from location.Count and filled by walking
                        // location.Childs.
                        int recorderCount = location.Count;
                        info.Recorders = new RecorderLocationRecorderInfo[recorderCount];
                        if (recorderCount > 0)
                        {
                            DataNode[] recorders = location.Childs;
                            for (int ii = 0; ii < recorders.Length; ii++)
                            {
                                DataNode recorder = recorders[ii];
                                RecorderLocationRecorderInfo recorderInfo = new RecorderLocationRecorderInfo();
                                int recorderId = 0;
                                // A recorder whose NodeID is not numeric keeps Id 0 but still has
                                // its name recorded.
                                if (Int32.TryParse(recorder.NodeID, out recorderId))
                                {
                                    recorderInfo.Id = recorderId;
                                }
                                recorderInfo.RecorderName = recorder.NodeName;
                                info.Recorders[ii] = recorderInfo;
                            }
                        }

                        // Every recorder under a new location is listed, regardless of its own
                        // node state.
                        m_systemSetupInfoToProcess.RecorderViewLocationsToAddList.Add(info);
                    }
                    else if (m_initialLocations != null && m_initialRecToLocAssociations != null && m_initialLocations.ContainsKey(locationId))
                    {
                        //MODIFIED or UNCHANGED.
                        BusinessObjectRecorderLocation initialLocationBO = m_initialLocations[locationId];
                        // The comparison is case-sensitive, so changing only the letter case still
                        // counts as a rename.
                        bool isModified = (String.Compare(location.NodeName, initialLocationBO.Name, false) != 0);
                        // Keyed by recorder id, so a recorder listed twice under the same location
                        // appears once in the update.
                        Dictionary<int, RecorderLocationRecorderInfo> updatedRecorderAssociationsForLocation = new Dictionary<int, RecorderLocationRecorderInfo>();
                        DataNode[] recorders = location.Childs;
                        foreach (DataNode recorder in recorders)
                        {
                            // Recorders marked deleted are left out of the current membership. If
                            // they were there initially, the check over the initial recorders
                            // below marks the location as modified.
                            if (recorder.DataNodeState != DataNode.StateType.DELETED)
                            {
                                int recorderId;
                                if (Int32.TryParse(recorder.NodeID, out recorderId))
                                {
                                    if (!updatedRecorderAssociationsForLocation.ContainsKey(recorderId))
                                    {
                                        RecorderLocationRecorderInfo recorderInfo = new RecorderLocationRecorderInfo();
                                        recorderInfo.Id = recorderId;
                                        recorderInfo.RecorderName = recorder.NodeName;
                                        updatedRecorderAssociationsForLocation.Add(recorderId, recorderInfo);
                                    }

                                    // Example: recorder 7 was initially in location 2 and now sits
                                    // under location 3. Processing location 3 finds 2 != 3 and
                                    // marks it modified. Processing location 2 finds 7 missing
                                    // from its current set and marks that one modified too, so
                                    // both locations get updates.
                                    if (m_initialRecToLocAssociations.ContainsKey(recorderId))
                                    {
                                        int initialRecorderLocationId = m_initialRecToLocAssociations[recorderId];
                                        if (initialRecorderLocationId != locationId)
                                        {
                                            isModified = true;
                                        }
                                    }
                                    else
                                    {
                                        // A recorder that had no initial location, such as one
                                        // newly assigned, also marks the location as modified.
                                        isModified = true;
                                    }
                                }
                            }
                        }

                        // Stops at the first initial recorder that is no longer present, because
                        // one is enough to require an update.
                        foreach (int recorderId in initialLocationBO.Recorders.Keys)
                        {
                            if (!updatedRecorderAssociationsForLocation.ContainsKey(recorderId))
                            {
                                isModified = true;
                                break;
                            }
                        }

                        // A location with the same name and the same recorders produces no action
                        // at all.
                        if (isModified)
                        {
                            long actionId = systemSetupWizardActionManager.AddAction("UpdateObject", null);
                            RecorderLocationInfo info = new RecorderLocationInfo();
                            info.Id = locationId;
                            info.LocationName = location.NodeName;
                            info.ActionType = "UpdateObject";
                            info.ActionID = actionId;
                            // The update carries the full current membership, not only the
                            // recorders that changed.
                            info.Recorders = new RecorderLocationRecorderInfo[updatedRecorderAssociationsForLocation.Count];
                            updatedRecorderAssociationsForLocation.Values.CopyTo(info.Recorders, 0);
                            m_systemSetupInfoToProcess.RecorderViewLocationsToUpdateList.Add(info);
                        }
                    }
                }
            }
        }

        #region dual recording
        /// <summary>
        /// Groups present only now are combined, and groups present only initially are split. Each
        /// group needs exactly cNumRecordersPerGroup ids. Otherwise its recorder ids stay -1 and
        /// its names stay empty.
        /// </summary>
        private void GetDualRecordingGroupsChanges()
        {
            // Initial groups come from the live DualRecordingManager, and current groups come from
            // the wizard's own copy in SystemSetupWizardDualRecordingManager.
            DualRecordingManager dualRecordingManager = DualRecordingManager.Instance;
            SystemSetupWizardDualRecordingManager systemSetupWizardDualRecordingManager = SystemSetupWizardDualRecordingManager.Instance;

            Dictionary<int, int[]> initialDualRecordingGroups = dualRecordingManager.DualRecordingGroups;
            Dictionary<int, int[]> currentDualRecordingGroups = systemSetupWizardDualRecordingManager.DualRecordingGroups;

            // Cleared on every build, so a build that finds no group change leaves the flag false
            // even after an earlier build set it.
            m_dualRecordingChanged = false;

            // If either group table is null, no group actions are produced and the flag stays
            // false.
            if (initialDualRecordingGroups != null && currentDualRecordingGroups != null)
            {
                SystemSetupWizardActionManager systemSetupWizardActionManager = SystemSetupWizardActionManager.Instance;

                // Groups are matched only by id. A group that keeps its id but changes its
                // recorders produces no action here.
                foreach (int dualGroupId in currentDualRecordingGroups.Keys)
                {
                    if (!initialDualRecordingGroups.ContainsKey(dualGroupId))
                    {
                        // New Dual recording group was created
                        m_dualRecordingChanged = true;

                        int recorderId1 = -1;
                        int recorderId2 = -1;
                        string recorderName1 = String.Empty;
                        string recorderName2 = String.Empty;
                        int[] recorderIds = currentDualRecordingGroups[dualGroupId];
                        // Only the first two ids are read, even though the length is compared with
                        // the manager's constant.
                        if (recorderIds != null && recorderIds.Length == DualRecordingManager.cNumRecordersPerGroup)
                        {
                            recorderId1 = recorderIds[0];
                            recorderId2 = recorderIds[1];
                            // Names for new groups come from the wizard's copy, while names for
                            // removed groups come from the live manager.
                            recorderName1 = systemSetupWizardDualRecordingManager.GetRecorderName(recorderId1);
                            recorderName2 = systemSetupWizardDualRecordingManager.GetRecorderName(recorderId2);
                        }

                        // The action parameters list both ids before both names. The
                        // RecorderGroupInformation constructor below takes them as id and name
                        // pairs, so the two orders differ.
                        object[] parameters = { dualGroupId, recorderId1, recorderId2, recorderName1, recorderName2 };
                        long actionId = systemSetupWizardActionManager.AddAction("CombineObject", parameters);
                        RecorderGroupInformation info = new RecorderGroupInformation(dualGroupId, recorderId1, recorderName1, recorderId2, recorderName2, actionId, "CombineObject");
                        // New groups go to the create list, which is separate from the removal
                        // list used further down.
                        m_systemSetupInfoToProcess.RecorderCreateRecorderGroupList.Add(info);
                    }
                }

                // Next, check for combined (dual) recording groups that were removed.

                foreach (int dualGroupId in initialDualRecordingGroups.Keys)
                {
                    // A group missing from the wizard copy is treated as split, and its names come
                    // from the live manager.
                    if (!currentDualRecordingGroups.ContainsKey(dualGroupId))
                    {
                        // Dual recording group was removed
                        m_dualRecordingChanged = true;

                        int recorderId1 = -1;
                        int recorderId2 = -1;
                        string recorderName1 = String.Empty;
                        string recorderName2 = String.Empty;
                        int[] recorderIds = initialDualRecordingGroups[dualGroupId];
                        if (recorderIds != null && recorderIds.Length == DualRecordingManager.cNumRecordersPerGroup)
                        {
                            recorderId1 = recorderIds[0];
                            recorderId2 = recorderIds[1];
                            recorderName1 = dualRecordingManager.GetRecorderName(recorderId1);
                            recorderName2 = dualRecordingManager.GetRecorderName(recorderId2);
                        }

                        object[] parameters = { dualGroupId, recorderId1, recorderId2, recorderName1, recorderName2 };
                        long actionId = systemSetupWizardActionManager.AddAction("SplitObject", parameters);
                        RecorderGroupInformation info = new RecorderGroupInformation(dualGroupId, recorderId1, recorderName1, recorderId2, recorderName2, actionId, "SplitObject");
                        // Removed groups are filed in RecorderRemoveRecorderGroupList with the
                        // action type SplitObject.
                        m_systemSetupInfoToProcess.RecorderRemoveRecorderGroupList.Add(info);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Physical perspective methods

        /// <summary>
        /// The tree walk records group actions and collects leaves along the way. This method then
        /// turns each collected leaf into a device-level action according to its node state.
        /// </summary>
        private void GetPhysicalViewChanges(DataNode physicalTree, Dictionary<string, List<int>> cameraToRecorderAssignmentPerDevice)
        {
            // The list of nodes (objects) that were changed and should be included in the setup
            ArrayList nodeList = new ArrayList();
            // Maps a device GUID to every leaf node that has that GUID. This table is what tells a
            // removal from one group apart from a removal of the device itself.
            Dictionary<string, List<DataNode>> mappingTable = new Dictionary<string, List<DataNode>>();

            SystemSetupWizardActionManager systemSetupWizardActionManager = SystemSetupWizardActionManager.Instance;
            // Taken from DeviceManager. Its equipment and screen caches are passed to each action
            // as the first parameter.
            ServicesManager servicesManager = DeviceManager.Instance.ServicesManager;

            // read the physical tree and compile the nodes changed
            GetNodeChangesFromTree(physicalTree, nodeList, mappingTable);

            foreach (DataNode node in nodeList)
            {
                String primaryRecorder = null;
                DeviceMetaDataSlim deviceInfo = null;

                // Metadata of any other type yields null here, and the device is then queued
                // without device info.
                BusinessObjectMetaData deviceMetaData = node.MetaData as BusinessObjectMetaData;
                if (deviceMetaData != null)
                {
                    deviceInfo = deviceMetaData.MetaData;
                }

                // A primary recorder is looked up only when the device has metadata and appears in
                // the per-device recorder table. Otherwise it stays null.
                if (deviceInfo != null && cameraToRecorderAssignmentPerDevice.ContainsKey(node.NodeGUID))
                {
                    // Example: cameras on this device recorded to [5, 7, 5] give the primary
                    // recorder "5".
                    primaryRecorder = GetBestRecorder(cameraToRecorderAssignmentPerDevice[node.NodeGUID]);
                }

                if (node.DataNodeState == DataNode.StateType.DELETED)
                {
                    string deviceGuid = node.NodeGUID;
                    // Leaves with an empty GUID are never put into the mapping table, so deleting
                    // one ends in the error log branch below.
                    if (mappingTable.ContainsKey(deviceGuid))
                    {
                        bool hasStaleMapping = false;
                        List<DataNode> deviceNodes = mappingTable[deviceGuid];
                        foreach (DataNode deviceNode in deviceNodes)
                        {
                            // Another node in the tree that has this device's GUID and is not
                            // deleted means the device still exists elsewhere. In that case only
                            // this group membership is removed. Otherwise the device itself is
                            // removed, together with its screens.
                            if (deviceNode.NodeGUID == node.NodeGUID && deviceNode.DataNodeState != DataNode.StateType.DELETED) // If there are any non-deleted nodes left
                            {
                                hasStaleMapping = true;
                                break;
                            }
                        }

                        // Both removal branches pass the equipment cache and the node itself as
                        // the action parameters.
                        object[] parameters = { servicesManager.EquipmentCacheList, node };

                        if (hasStaleMapping)
                        {
                            long actionId = systemSetupWizardActionManager.AddAction("RemoveObjectFromGroup", parameters);
                            // The info takes the parent group's NodeID as its id and the node's
                            // NodeID as its key. Int64.Parse throws on a non-numeric NodeID, and
                            // nothing in this method catches that.
                            DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, node.Parent.NodeID, Int64.Parse(node.NodeID),
                                                                                          actionId, "RemoveObjectFromGroup", deviceInfo, primaryRecorder);
                            m_systemSetupInfoToProcess.DevicesToRemoveFromGroupList.Add(info);
                        }
                        else
                        {
                            long actionId = systemSetupWizardActionManager.AddAction("RemoveObject", parameters);
                            // A full removal uses the device's own NodeID as the id and -1 as the
                            // key.
                            DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, node.NodeID, -1,
                                        actionId, "RemoveObject", deviceInfo, primaryRecorder);
                            m_systemSetupInfoToProcess.DevicesToRemoveList.Add(info);

                            // Screens are found two levels down: ENDPOINT children of the device,
                            // which themselves have SCREEN children.
                            if (node.Childs != null)
                            {
                                foreach (DataNode child in node.Childs)
                                {
                                    if (child.Type == (int)DeviceType.ENDPOINT)
                                    {
                                        foreach (DataNode endpoint in child.Childs)
                                        {
                                            // Example: an endpoint with two SCREEN children. The
                                            // first SCREEN queues the endpoint for removal, and
                                            // the second finds the endpoint's NodeID already in
                                            // ScreensToRemoveList and queues nothing.
                                            if (endpoint.Type == (int)DeviceType.SCREEN)
                                            {
                                                int screenId;
                                                // The screen id is parsed from the ENDPOINT node,
                                                // not from the SCREEN child. The ENDPOINT node is
                                                // what gets removed.
                                                bool screenIdAvailable = Int32.TryParse(child.NodeID, out screenId);
                                                // An endpoint whose NodeID is not an int is never
                                                // queued for removal.
                                                if (screenIdAvailable)
                                                {
                                                    bool screenIdNotPreviouslyAdded = true;
                                                    // The same screen can be reached from several device
                                                    // nodes. A linear scan on ServiceID keeps it from
                                                    // being queued for removal twice.
                                                    foreach (ScreenInformation screenInfo in m_systemSetupInfoToProcess.ScreensToRemoveList)
                                                    {
                                                        if (screenInfo.ServiceID == child.NodeID)
                                                        {
                                                            screenIdNotPreviouslyAdded = false;
                                                            break;
                                                        }
                                                    }
                                                    if (screenIdNotPreviouslyAdded)
                                                    {
                                                        object[] screenParameters = { servicesManager.ScreenCacheList, child };
                                                        long screenActionId = systemSetupWizardActionManager.AddAction("RemoveObject", screenParameters);
                                                        ScreenInformation screenInfo = new ScreenInformation(child.NodeName, child.NodeID, -1,
                                                                screenActionId, "RemoveObject", node.NodeGUID, -1);
                                                        m_systemSetupInfoToProcess.ScreensToRemoveList.Add(screenInfo);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Logged only. The deleted device produces no action and the loop moves on
                        // to the next node.
                        m_logger.Error("Node Guid not found in equipment mapping table: " + deviceGuid);
                    }
                }
                else if (node.DataNodeState == DataNode.StateType.ADDED)
                {
                    object[] parameters = { servicesManager.EquipmentCacheList, node };

                    long actionId = systemSetupWizardActionManager.AddAction("AddObject", parameters);
                    // An added device uses its GUID as the id and its parsed NodeID as the key. A
                    // non-numeric NodeID throws out of this method.
                    DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, node.NodeGUID, long.Parse(node.NodeID),
                                                                                  actionId, "AddObject", deviceInfo, primaryRecorder);
                    m_systemSetupInfoToProcess.DevicesToAddList.Add(info);
                }
                else if (node.DataNodeState == DataNode.StateType.MOVED)
                {
                    object[] parameters = { servicesManager.EquipmentCacheList, node };
                    long actionId = systemSetupWizardActionManager.AddAction("MoveObject", parameters);
                    // A moved device uses its NodeID as the id and -1 as the key. Its new group
                    // membership is recorded during the tree walk.
                    DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, node.NodeID, -1,
                                                                                  actionId, "MoveObject", deviceInfo, primaryRecorder);

                    m_systemSetupInfoToProcess.DevicesToMoveList.Add(info);
                }
                else
                {
                    // Nodes in any other state are renamed only when marked dirty. Their endpoint
                    // children are checked for renames regardless of that.
                    if (node.Dirty)
                    {
                        object[] parameters = { servicesManager.EquipmentCacheList, node };

                        long actionId = systemSetupWizardActionManager.AddAction("RenameObject", parameters);
                        DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, node.NodeGUID, long.Parse(node.NodeID),
                                                                                      actionId, "RenameObject", deviceInfo, primaryRecorder);

                        m_systemSetupInfoToProcess.DevicesToRenameList.Add(info);
                    }

                    if (node.Childs != null)
                    {
                        foreach (DataNode child in node.Childs)
                        {
                            int screenId;
                            // Only whether the NodeID parses matters below. A dirty ENDPOINT child
                            // with a non-numeric NodeID is not renamed.
                            bool screenIdAvailable = Int32.TryParse(child.NodeID, out screenId);

                            if (child.Type == (int)DeviceType.ENDPOINT)
                            {
                                if (child.Dirty)
                                {
                                    if (screenIdAvailable)
                                    {
                                        bool screenIdNotPreviouslyAdded = true;
                                        // Avoids a second rename of the same endpoint when several
                                        // device nodes share it.
                                        foreach (ScreenInformation screenInfo in m_systemSetupInfoToProcess.ScreensToRenameList)
                                        {
                                            if (screenInfo.ServiceID == child.NodeID)
                                            {
                                                screenIdNotPreviouslyAdded = false;
                                                break;
                                            }
                                        }
                                        if (screenIdNotPreviouslyAdded)
                                        {
                                            object[] screenParameters = { servicesManager.ScreenCacheList, child };
                                            long screenActionId = systemSetupWizardActionManager.AddAction("RenameObject", screenParameters);
                                            ScreenInformation screenInfo = new ScreenInformation(child.NodeName, child.NodeID, -1,
                                                    screenActionId, "RenameObject", node.NodeGUID, -1);
                                            m_systemSetupInfoToProcess.ScreensToRenameList.Add(screenInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// reads a nodes tree recursively, records the group changes and collects
        /// the non-group nodes in the node list and in the mapping table
        /// </summary>
        /// <param name="tree">  the tree to read</param>
        /// <param name="nodeList"> the list of collected nodes</param>
        private void GetNodeChangesFromTree(DataNode tree, ArrayList nodeList, Dictionary<string, List<DataNode>> mappingTable)
        {
            // The tree is walked depth-first. Group changes are recorded before the children, and
            // deletions after them. Non-group leaves are collected into nodeList and indexed by
            // GUID, so one device found in several groups has one list with several entries.
            if (nodeList != null && mappingTable != null)
            {
                // Examine groups and create add/rename/move/remove group changes as needed.
                GetAddedOrMovedGroupChanges(tree);
                // Both checks run on every node, not only on groups. The added-or-moved check also
                // queues AddObjectToGroup for leaves, so leaf membership actions are recorded
                // during the walk, before the caller's per-leaf pass.
                GetRenamedGroupChanges(tree);

                // The root passed in goes through the same checks, so a root that is an added,
                // dirty or deleted group produces group actions too.
                if (tree.IsGroup)
                {
                    foreach (DataNode childNode in tree.Childs)
                    {
                        GetNodeChangesFromTree(childNode, nodeList, mappingTable);
                    }
                }
                else
                {
                    // Every non-group node is collected, whatever its state. Callers decide from
                    // the state what to do with it.
                    nodeList.Add(tree);

                    String deviceGuid = tree.NodeGUID;
                    // Nodes with an empty GUID are collected but not indexed, so they can never be
                    // matched against other copies.
                    if (deviceGuid != null && deviceGuid != String.Empty)
                    {
                        List<DataNode> deviceNodes = null;
                        if (mappingTable.ContainsKey(deviceGuid))
                        {
                            deviceNodes = mappingTable[deviceGuid];
                        }
                        else
                        {
                            deviceNodes = new List<DataNode>();
                            mappingTable.Add(deviceGuid, deviceNodes);
                        }
                        // Example: a camera placed in groups A and B adds two nodes under one GUID
                        // key, so deleting it from A finds the live copy in B.
                        deviceNodes.Add(tree);
                    }
                }
                // Deleted groups are recorded after the subtree is visited, so actions on the
                // children come before the removal of the group.
                GetDeletedGroupChanges(tree);
            }
        }

        private void GetAddedOrMovedGroupChanges(DataNode node)
        {
            try
            {
                // A moved group is recorded as AddGroup with its existing id, the same as a new
                // group.
                if (node.DataNodeState == DataNode.StateType.ADDED || node.DataNodeState == DataNode.StateType.MOVED)
                {
                    if (node.IsGroup)
                    {
                        DeviceType deviceType = (DeviceType)node.Type;
                        string groupName = node.NodeName;
                        // A non-numeric NodeID throws here. The handler below publishes the
                        // exception and the walk continues without an action for this node.
                        long existingGroupId = long.Parse(node.NodeID);

                        switch (deviceType)
                        {
                            case DeviceType.CAMERA:
                                {
                                    object[] parameters = { ServicesManager.GetInstance().CameraCache, node };
                                    long actionId = SystemSetupWizardActionManager.Instance.AddAction("AddGroup", parameters);
                                    // The new group is filed under its parent's NodeID as id, with
                                    // the parsed group NodeID as key.
                                    CameraInformation info = new CameraInformation(groupName, node.Parent.NodeID, 0, existingGroupId, actionId, "AddGroup");
                                    m_systemSetupInfoToProcess.CamerasGroupsToAddList.Add(info);
                                }
                                break;
                            case DeviceType.MONITOR:
                                {
                                    object[] parameters = { ServicesManager.GetInstance().MonitorCache, node };
                                    long actionId = SystemSetupWizardActionManager.Instance.AddAction("AddGroup", parameters);
                                    MonitorInformation info = new MonitorInformation(groupName, node.Parent.NodeID, existingGroupId, actionId, "AddGroup");
                                    m_systemSetupInfoToProcess.MonitorsGroupsToAddList.Add(info);
                                }
                                break;
                            // Every type other than CAMERA and MONITOR is treated as equipment and
                            // filed in the device group list.
                            default:    // EQUIPMENT
                                {
                                    object[] parameters = { ServicesManager.GetInstance().EquipmentCacheList, node };
                                    long actionId = SystemSetupWizardActionManager.Instance.AddAction("AddGroup", parameters);
                                    DeviceInformationSlim info = new DeviceInformationSlim(groupName, node.Parent.NodeID, existingGroupId, actionId, "AddGroup");
                                    m_systemSetupInfoToProcess.DevicesGroupsToAddList.Add(info);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // A negative or missing id means the object has no stored id yet. For
                        // cameras and monitors, the id is then looked up in the cache by GUID. If
                        // it is still not found, the value stays -1.
                        long nodeId = -1;
                        // A null NodeID leaves -1. Any other value must parse as a long, or the
                        // handler below catches the exception.
                        if (node.NodeID != null) nodeId = long.Parse(node.NodeID);
                        if (nodeId < 0)
                        {
                            DataObject bo = null;

                            if (node.Type == (int)DeviceType.CAMERA)
                            {
                                // The lookup is by GUID, so a camera already stored under that
                                // GUID supplies its stored id.
                                bo = ServicesManager.GetInstance().CameraCache.GetDataObject(node.NodeGUID);
                            }
                            else if (node.Type == (int)DeviceType.MONITOR)
                            {
                                bo = ServicesManager.GetInstance().MonitorCache.GetDataObject(node.NodeGUID);
                            }
                            // If the cached object's ID is not a number, long.Parse throws and the
                            // node gets no action.
                            if (bo != null && bo.ID != null)
                            {
                                nodeId = long.Parse(bo.ID);
                            }
                        }

                        // Equipment leaves with a negative id get no cache lookup and keep that
                        // negative id.
                        GetAddedOrMovedObjectToGroupChanges(node, nodeId);
                    }
                }
            }
            catch (Exception exc)
            {
                // Publishing the exception and returning lets the tree walk carry on with the
                // remaining nodes.
                UIExceptionManager.PublishNow(this, exc);
            }
        }

        private void GetRenamedGroupChanges(DataNode node)
        {
            try
            {
                // Any dirty group is renamed, whatever its state. An added or moved group that is
                // also dirty therefore gets both AddGroup and RenameObjectGroup.
                if (node.IsGroup && node.Dirty)
                {
                    DeviceType deviceType = (DeviceType)node.Type;
                    long existingGroupId = long.Parse(node.NodeID);
                    string groupName = node.NodeName;
                    // Parsed from the same NodeID as the line above, so both values are equal. A
                    // non-numeric id throws into the handler below.
                    long groupId = long.Parse(node.NodeID);

                    switch (deviceType)
                    {
                        case DeviceType.CAMERA:
                            {
                                object[] parameters = { ServicesManager.GetInstance().CameraCache, node };
                                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RenameObjectGroup", parameters);
                                // Unlike the add case, the group's own NodeID is the id here, not
                                // its parent's.
                                CameraInformation info = new CameraInformation(groupName, node.NodeID, 0, groupId, actionId, "RenameObjectGroup");
                                m_systemSetupInfoToProcess.CamerasGroupsToRenameList.Add(info);
                                break;
                            }

                        case DeviceType.MONITOR:
                            {
                                object[] parameters = { ServicesManager.GetInstance().MonitorCache, node };
                                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RenameObjectGroup", parameters);
                                MonitorInformation info = new MonitorInformation(groupName, node.NodeID, groupId, actionId, "RenameObjectGroup");
                                m_systemSetupInfoToProcess.MonitorsGroupsToRenameList.Add(info);
                                break;
                            }
                        case DeviceType.UNIT:
                        case DeviceType.EQUIPMENT:
                        // UNIT, EQUIPMENT and every other type share this branch, so unknown group
                        // types are still renamed as equipment.
                        default:
                            {
                                object[] parameters = { ServicesManager.GetInstance().EquipmentCacheList, node };
                                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RenameObjectGroup", parameters);
                                DeviceInformationSlim info = new DeviceInformationSlim(groupName, node.NodeID, groupId, actionId, "RenameObjectGroup");
                                m_systemSetupInfoToProcess.DevicesGroupsToRenameList.Add(info);
                                break;
                            }
                    }
                }
            }
            catch (Exception exc)
            {
                UIExceptionManager.PublishNow(this, exc);
            }
        }

        private void GetDeletedGroupChanges(DataNode node)
        {
            try
            {
                // Runs after the children have been visited, so this group's removal comes after
                // the actions for its members.
                if (node.IsGroup && node.DataNodeState == DataNode.StateType.DELETED)
                {
                    // Parsed before the type switch, so even a group of an unexpected type with a
                    // non-numeric id throws into the handler.
                    long existingGroupId = long.Parse(node.NodeID);

                    DeviceType deviceType = (DeviceType)node.Type;
                    switch (deviceType)
                    {
                        case DeviceType.CAMERA:
                            {
                                object[] parameters = { ServicesManager.GetInstance().CameraCache, node };
                                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RemoveObjectGroup", parameters);
                                // Removed groups are filed under their own NodeID as id, with -1
                                // as key.
                                CameraInformation info = new CameraInformation(node.NodeName, node.NodeID, 0, -1, actionId, "RemoveObjectGroup");
                                m_systemSetupInfoToProcess.CamerasGroupsToRemoveList.Add(info);
                                break;
                            }
                        case DeviceType.MONITOR:
                            {
                                object[] parameters = { ServicesManager.GetInstance().MonitorCache, node };
                                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RemoveObjectGroup", parameters);
                                MonitorInformation info = new MonitorInformation(node.NodeName, node.NodeID, -1, actionId, "RemoveObjectGroup");
                                m_systemSetupInfoToProcess.MonitorsGroupsToRemoveList.Add(info);
                                break;
                            }
                        case DeviceType.UNIT:
                        case DeviceType.EQUIPMENT:
                            {
                                object[] parameters = { ServicesManager.GetInstance().EquipmentCacheList, node };
                                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RemoveObjectGroup", parameters);
                                DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, node.NodeID, -1, actionId, "RemoveObjectGroup");
                                m_systemSetupInfoToProcess.DevicesGroupsToRemoveList.Add(info);
                                break;
                            }
                        default:
                            // Group types outside the four handled ones produce a warning and no
                            // action.
                            m_logger.Warn("GetDeleteGroupsChanges: Unexpected Device type : " + ((DeviceType)node.Type).ToString());
                            break;
                    }
                }
            }
            catch (Exception exc)
            {
                UIExceptionManager.PublishNow(this, exc);
            }
        }

        private void GetAddedOrMovedObjectToGroupChanges(DataNode node, long nodeId)
        {
            DeviceType deviceType = (DeviceType)node.Type;
            // The parent's NodeID must parse as a long. If it does not, the exception is thrown
            // before the try block and reaches the caller's handler.
            long groupId = long.Parse(node.Parent.NodeID);
            // The node id logged here may still be -1 when no stored id was found.
            m_logger.Debug(String.Format("GetAddedNodeToGroup(nodeName = {0}, nodeId = {1}, groupId = {2})", node.NodeName, nodeId, groupId));
            try
            {
                #region endpoints
                DeviceMetaDataSlim deviceInfo = null;
                string deviceId = null;

                if (deviceType == DeviceType.CAMERA || deviceType == DeviceType.MONITOR)
                {
                    // For cameras and monitors, Tag is expected to hold another DataNode whose
                    // parent carries the device metadata. When any link is missing, deviceId stays
                    // null.
                    DataNode objectNode = node.Tag as DataNode;
                    DataNode deviceNode = (objectNode != null) ? objectNode.Parent : null;
                    if (deviceNode != null && deviceNode.MetaData != null)
                    {
                        BusinessObjectMetaData metaData = deviceNode.MetaData as BusinessObjectMetaData;
                        deviceInfo = (metaData != null) ? metaData.MetaData : null;
                        // Reads the discovery unique id through Device and DeviceDiscoveryInfo. A
                        // null in that chain throws into the handler below.
                        deviceId = (deviceInfo != null) ? deviceInfo.Device.DeviceDiscoveryInfo.DiscoveryUniqueID : null;
                    }
                }
                #endregion

                switch (deviceType)
                {
                    case DeviceType.CAMERA:
                        {
                            // The target group id is passed as a third action parameter, after the
                            // cache and the node.
                            object[] parameters = { ServicesManager.GetInstance().CameraCache, node, groupId };
                            long actionId = SystemSetupWizardActionManager.Instance.AddAction("AddObjectToGroup", parameters);
                            // The group id in string form becomes the id, and the node id,
                            // possibly -1, becomes the key.
                            CameraInformation info = new CameraInformation(node.NodeName, groupId.ToString(), 0, nodeId, actionId, "AddObjectToGroup", deviceId, node.VideoIndex);
                            m_systemSetupInfoToProcess.CamerasToAddToGroupList.Add(info);
                            break;
                        }
                    case DeviceType.MONITOR:
                        {
                            object[] parameters = { ServicesManager.GetInstance().MonitorCache, node, groupId };
                            long actionId = SystemSetupWizardActionManager.Instance.AddAction("AddObjectToGroup", parameters);
                            MonitorInformation info = new MonitorInformation(node.NodeName, groupId.ToString(), nodeId, actionId, "AddObjectToGroup", deviceId, node.VideoIndex);
                            m_systemSetupInfoToProcess.MonitorsToAddToGroupList.Add(info);
                            break;
                        }
                    default:    // EQUIPMENT
                        {
                            object[] parameters = { ServicesManager.GetInstance().EquipmentCacheList, node, groupId };
                            long actionId = SystemSetupWizardActionManager.Instance.AddAction("AddObjectToGroup", parameters);
                            // Equipment does not use the Tag lookup above and takes device info
                            // from its own metadata.
                            deviceInfo = null;
                            BusinessObjectMetaData deviceMetaData = node.MetaData as BusinessObjectMetaData;
                            if (deviceMetaData != null)
                            {
                                deviceInfo = deviceMetaData.MetaData;
                            }
                            DeviceInformationSlim info = new DeviceInformationSlim(node.NodeName, groupId.ToString(), nodeId, actionId, "AddObjectToGroup", deviceInfo);
                            m_systemSetupInfoToProcess.DevicesToAddToGroupList.Add(info);
                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                UIExceptionManager.PublishNow(this, exc);
            }
        }

        /// <summary>
        /// A camera is queued for reassignment when it is missing from the initial table or when
        /// its primary or backup recorder differs. When there is no initial table, nothing is
        /// queued.
        /// </summary>
        private void GetCameraToRecorderAssignmentChanges(Hashtable cameraToRecorderList, Hashtable initialCam2recAssignments)
        {
            // With no initial table there is nothing to compare against, so no camera is queued
            // for reassignment.
            if (initialCam2recAssignments != null)
            {
                // Each value is cast to CameraInformation by the foreach. A value of another type
                // throws, and this method does not catch it.
                foreach (CameraInformation iter in cameraToRecorderList.Values)
                {
                    // The initial table is indexed with the current entry's ServiceID. An entry
                    // found under that key but carrying a different ServiceID also counts as
                    // changed.
                    CameraInformation camRecInfo = initialCam2recAssignments[iter.ServiceID] as CameraInformation;
                    // Example: initially recorder 3 with backup -1, now recorder 3 with backup 4.
                    // The backup differs, so the camera is queued.
                    if ((camRecInfo == null) || camRecInfo.ServiceID != iter.ServiceID || camRecInfo.RecorderID != iter.RecorderID || camRecInfo.Recorder2ID != iter.Recorder2ID)
                    {
                        // The current entry object itself is queued, which is the same instance
                        // held in the table that the logical pass later removes entries from.
                        m_systemSetupInfoToProcess.RecorderCamerasToReassignList.Add(iter);
                    }
                }
            }
        }

        /// <summary>
        /// Public, but called from BuildSystemSetupInfo after the reassignment comparison. It
        /// removes entries from cameraToRecorderList and can overwrite NodeID and NodeGUID on
        /// logical tree nodes.
        /// </summary>
        public void GetLogicalViewChanges(DataNode logicalTree, Hashtable cameraToRecorderList)
        {
            // The list of nodes (objects) that were changed and should be included in the setup
            ArrayList nodeList = new ArrayList();
            Dictionary<string, List<DataNode>> mappingTable = new Dictionary<string, List<DataNode>>();

            SystemSetupWizardActionManager systemSetupWizardActionManager = SystemSetupWizardActionManager.Instance;
            ServicesManager servicesManager = DeviceManager.Instance.ServicesManager;

            // read the logical tree and compile the nodes changed
            GetNodeChangesFromTree(logicalTree, nodeList, mappingTable);

            // Reused across iterations as scratch variables. Each queued info object is a separate
            // instance.
            CameraInformation cameraInfo = null;
            MonitorInformation monitorInfo = null;
            // Holds the GUIDs of cameras and monitors already queued with AddObject in this pass.
            // It is emptied at the end of the method.
            ArrayList AddedLogicalItems = new ArrayList();

            foreach (DataNode logicalItem in nodeList)
            {
                // Each item has its own handler, so an exception for one item is published and the
                // rest are still processed.
                try
                {
                    DeviceMetaDataSlim deviceInfo = null;
                    // When the tagged node is a SCREEN, the code steps up to its parent, so
                    // deviceNode is always two levels above the screen.
                    DataNode endpoint = logicalItem.Tag as DataNode;
                    if (endpoint != null && endpoint.Type == (int)DeviceType.SCREEN)
                    {
                        endpoint = endpoint.Parent;
                    }
                    DataNode deviceNode = (endpoint != null) ? endpoint.Parent : null;
                    String endpointDeviceId = null;
                    if (deviceNode != null)
                    {
                        // With metadata, the device id is the discovery unique id. Without
                        // metadata, it falls back to the device node's GUID. Metadata of another
                        // type gives a null id.
                        if (deviceNode.MetaData != null)
                        {
                            BusinessObjectMetaData metaData = deviceNode.MetaData as BusinessObjectMetaData;
                            deviceInfo = (metaData != null) ? metaData.MetaData : null;
                            endpointDeviceId = (deviceInfo != null) ? deviceInfo.Device.DeviceDiscoveryInfo.DiscoveryUniqueID : null;
                        }
                        else
                        {
                            endpointDeviceId = deviceNode.NodeGUID;
                        }
                    }

                    if (logicalItem.DataNodeState == DataNode.StateType.DELETED)
                    {
                        bool operationAlreadyInProgress = false;
                        bool moveObject = false;
                        string logicalItemGuid = logicalItem.NodeGUID;
                        // Every collected item with a non-empty GUID is indexed, so only items
                        // without a GUID reach the error log below.
                        if (mappingTable.ContainsKey(logicalItemGuid))
                        {
                            List<DataNode> logicalItems = mappingTable[logicalItemGuid];
                            foreach (DataNode physicalItem in logicalItems)
                            {
                                if (logicalItem.Type == (int)DeviceType.MONITOR)
                                {
                                    // Monitors are matched to their surviving copies by NodeLink,
                                    // compared case-insensitively. Cameras are matched by GUID. A
                                    // match with a node that is not deleted means the item still
                                    // exists elsewhere, so only its group membership changes.
                                    if (!String.IsNullOrEmpty(physicalItem.NodeLink) && !String.IsNullOrEmpty(logicalItem.NodeLink)
                                                && physicalItem.DataNodeState != DataNode.StateType.DELETED)
                                    {
                                        // Both links are upper-cased before comparison, so links
                                        // differing only in case match.
                                        if (physicalItem.NodeLink.ToUpper() == logicalItem.NodeLink.ToUpper())
                                        {
                                            operationAlreadyInProgress = true;
                                            if (physicalItem.DataNodeState == DataNode.StateType.MOVED)
                                            {
                                                moveObject = true;
                                            }
                                            break;
                                        }
                                    }
                                }
                                else if (physicalItem.NodeGUID == logicalItem.NodeGUID && physicalItem.DataNodeState != DataNode.StateType.DELETED) // If there are any non-deleted nodes left
                                {
                                    operationAlreadyInProgress = true;
                                    if (physicalItem.DataNodeState == DataNode.StateType.MOVED)
                                    {
                                        moveObject = true;
                                    }
                                    break;
                                }
                            }

                            if (operationAlreadyInProgress)
                            {
                                // Upper-cased so that the "all" group names below match whatever
                                // case the tree uses.
                                string groupName = logicalItem.Parent.NodeName.ToUpper();
                                if (moveObject)
                                {
                                    // A moved item still listed under one of the "all" groups is
                                    // not removed from that group. A copy with an "_old" suffix is
                                    // renamed instead, with removeFromParent set to true.
                                    if (groupName == "ALL CAMERAS" || groupName == "ALL MONITORS")
                                    {
                                        //Create duplicate node and rename it
                                        DataNode node = new DataNode(logicalItem);
                                        // Only the copy gets the suffix. Example: a camera "Lobby"
                                        // moved while still listed under All Cameras produces a
                                        // rename action for "Lobby_old", filed in the move list.
                                        node.NodeName = logicalItem.NodeName + "_old";
                                        GetMovedOrRenamedObject(node, true, true, endpointDeviceId);
                                        // Skips the group removal below, so the item is not
                                        // removed from the "all" group.
                                        continue;
                                    }
                                }

                                // Items under the per-recorder camera grouping get no
                                // RemoveObjectFromGroup action. Only items in other groups are
                                // removed from their parent group.
                                if (logicalItem.Parent.Parent == null || logicalItem.Parent.Parent.NodeName.ToUpper() != "CAMERA GROUPS BY RECORDER")
                                {
                                    object[] parameters;

                                    if (logicalItem.Type == (int)DeviceType.CAMERA)
                                    {
                                        parameters = new object[] { servicesManager.CameraCache, logicalItem };
                                        long actionId = systemSetupWizardActionManager.AddAction("RemoveObjectFromGroup", parameters);
                                        // The id is the parent group's NodeID and the key is the
                                        // item's parsed NodeID. Types other than camera and
                                        // monitor get no action.
                                        cameraInfo = new CameraInformation(logicalItem.NodeName, logicalItem.Parent.NodeID, 0, long.Parse(logicalItem.NodeID),
                                                actionId, "RemoveObjectFromGroup", endpointDeviceId, logicalItem.VideoIndex);
                                        m_systemSetupInfoToProcess.CamerasToRemoveFromGroupList.Add(cameraInfo);
                                    }
                                    else if (logicalItem.Type == (int)DeviceType.MONITOR)
                                    {
                                        parameters = new object[] { servicesManager.MonitorCache, logicalItem };
                                        long actionId = systemSetupWizardActionManager.AddAction("RemoveObjectFromGroup", parameters);
                                        monitorInfo = new MonitorInformation(logicalItem.NodeName, logicalItem.Parent.NodeID, long.Parse(logicalItem.NodeID),
                                                actionId, "RemoveObjectFromGroup");
                                        m_systemSetupInfoToProcess.MonitorsToRemoveFromGroupList.Add(monitorInfo);
                                    }
                                }
                            }
                            else
                            {
                                // When no live copy of the item remains, it is deleted outright,
                                // but only if the camera cache or the monitor cache still holds
                                // its GUID. An item that was added and then deleted within the
                                // session therefore produces nothing.
                                if (servicesManager.CameraCache.Contains(logicalItem.NodeGUID) || servicesManager.MonitorCache.Contains(logicalItem.NodeGUID))
                                {
                                    if (logicalItem.Type == (int)DeviceType.CAMERA)
                                    {
                                        // A non-numeric NodeID throws here, and the per-item
                                        // handler publishes it.
                                        long cameraId = long.Parse(logicalItem.NodeID);
                                        bool deletionNotAlreadyScheduled = true;
                                        // Cameras are compared by DBKey, while monitors below are
                                        // compared by ServiceID, which is their NodeID.
                                        foreach (CameraInformation camInfo in m_systemSetupInfoToProcess.CamerasToRemoveList)
                                        {
                                            if (camInfo.DBKey == cameraId)
                                            {
                                                deletionNotAlreadyScheduled = false;
                                                break;
                                            }
                                        }
                                        if (deletionNotAlreadyScheduled)
                                        {
                                            object[] parameters = { servicesManager.CameraCache, logicalItem };
                                            long actionId = systemSetupWizardActionManager.AddAction("RemoveObject", parameters);
                                            cameraInfo = new CameraInformation(logicalItem.NodeName, logicalItem.NodeGUID, 0, cameraId,
                                                    actionId, "RemoveObject", endpointDeviceId, logicalItem.VideoIndex);
                                            m_systemSetupInfoToProcess.CamerasToRemoveList.Add(cameraInfo);
                                        }
                                    }
                                    else if (logicalItem.Type == (int)DeviceType.MONITOR)
                                    {
                                        bool deletionNotAlreadyScheduled = true;
                                        foreach (MonitorInformation monInfo in m_systemSetupInfoToProcess.MonitorsToRemoveList)
                                        {
                                            if (monInfo.ServiceID == logicalItem.NodeID)
                                            {
                                                deletionNotAlreadyScheduled = false;
                                                break;
                                            }
                                        }
                                        if (deletionNotAlreadyScheduled)
                                        {
                                            object[] parameters = { servicesManager.MonitorCache, logicalItem };
                                            long actionId = systemSetupWizardActionManager.AddAction("RemoveObject", parameters);
                                            // The screen id is looked up through the monitor's
                                            // GUID and stored with the removal.
                                            long screenId = DeviceManager.Instance.GetScreenIdByGuid(logicalItem.NodeGUID);
                                            monitorInfo = new MonitorInformation(logicalItem.NodeName, logicalItem.NodeID, -1,
                                                    actionId, "RemoveObject", endpointDeviceId, logicalItem.VideoIndex, null, screenId);
                                            m_systemSetupInfoToProcess.MonitorsToRemoveList.Add(monitorInfo);

                                            // In this branch Tag is read as the screen node, and
                                            // its children are the monitors shown on that screen.
                                            DataNode scrNode = logicalItem.Tag as DataNode;
                                            if (scrNode != null)
                                            {
                                                // The screen is removed only when every cascading
                                                // monitor that has an alias is already queued for
                                                // removal, and the screen itself is not already
                                                // queued. Otherwise the screen would lose monitors
                                                // it still needs.
                                                bool allCascadingMonitorsAlreadyScheduled = true;
                                                // Example: a screen has cascading monitors with
                                                // aliases A and B. Deleting A first finds B not
                                                // queued, so the screen stays. Deleting B later
                                                // finds both queued, since A was added just before,
                                                // and the screen is removed.
                                                foreach (DataNode cascadingMonitorDataNode in scrNode.Childs)
                                                {
                                                    if (!String.IsNullOrEmpty(cascadingMonitorDataNode.NodeAlias))
                                                    {
                                                        bool monitorAlreadyScheduled = false;
                                                        foreach (MonitorInformation tempMonitorInfo in m_systemSetupInfoToProcess.MonitorsToRemoveList)
                                                        {
                                                            if (tempMonitorInfo.Name == cascadingMonitorDataNode.NodeAlias)
                                                            {
                                                                monitorAlreadyScheduled = true;
                                                                break;
                                                            }
                                                        }
                                                        if (!monitorAlreadyScheduled)
                                                        {
                                                            allCascadingMonitorsAlreadyScheduled = false;
                                                            break;
                                                        }
                                                    }
                                                }

                                                if (allCascadingMonitorsAlreadyScheduled)
                                                {
                                                    // The second check reuses the same flag, so a screen
                                                    // already in the removal list is not queued twice.
                                                    foreach (ScreenInformation screenInfo in m_systemSetupInfoToProcess.ScreensToRemoveList)
                                                    {
                                                        if (screenInfo.ServiceID == scrNode.NodeID)
                                                        {
                                                            allCascadingMonitorsAlreadyScheduled = false;
                                                            break;
                                                        }
                                                    }

                                                    if (allCascadingMonitorsAlreadyScheduled)
                                                    {
                                                        object[] screenParameters = { servicesManager.ScreenCacheList, scrNode };
                                                        long screenActionId = systemSetupWizardActionManager.AddAction("RemoveObject", screenParameters);
                                                        // The screen removal carries the same device id as
                                                        // the monitor that triggered it.
                                                        ScreenInformation screenInfo = new ScreenInformation(scrNode.NodeName, scrNode.NodeID, -1,
                                                                screenActionId, "RemoveObject", endpointDeviceId, -1);
                                                        m_systemSetupInfoToProcess.ScreensToRemoveList.Add(screenInfo);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_logger.Error("Node Guid not found in logical item mapping table: " + logicalItemGuid);
                        }
                    }
                    else if (logicalItem.DataNodeState == DataNode.StateType.ADDED)
                    {
                        switch ((DeviceType)logicalItem.Type)
                        {
                            case DeviceType.CAMERA:
                                // An added camera whose GUID is already cached is treated as
                                // existing and takes the branch that copies the stored identity.
                                if (!servicesManager.CameraCache.Contains(logicalItem.NodeGUID))
                                {
                                    // The same GUID can occur in several groups of the logical
                                    // tree. AddedLogicalItems makes sure each new camera or
                                    // monitor produces only one AddObject action.
                                    if (AddedLogicalItems.Contains(logicalItem.NodeGUID))
                                    {
                                        // A repeat copy of a camera already queued is skipped, so
                                        // neither its recorders nor its count are processed twice.
                                        continue;
                                    }
                                    // Defaults used when the assignment table has no entry:
                                    // recorder 0 and no backup, which is -1.
                                    int primaryRecorder = 0;
                                    int secondaryRecorder = -1;
                                    if (cameraToRecorderList.ContainsKey(logicalItem.NodeGUID))
                                    {
                                        cameraInfo = cameraToRecorderList[logicalItem.NodeGUID] as CameraInformation;
                                        // The camera's entry is removed from the shared assignment
                                        // table. This table is the currentCam2recAssignments
                                        // object owned by BuildSystemSetupInfo, which ran the
                                        // reassignment comparison before this method. That order
                                        // matters, because the comparison needs the entries
                                        // removed here.
                                        cameraToRecorderList.Remove(logicalItem.NodeGUID);

                                        primaryRecorder = cameraInfo.RecorderID;
                                        secondaryRecorder = cameraInfo.Recorder2ID;
                                    }
                                    else
                                    {
                                        m_logger.Warn("ADDED camera - could not find camera GUID: " + logicalItem.NodeGUID + " in cameraToRecorderList for camera " + logicalItem.NodeName + ". Recorder ID will be 0!!!");
                                    }

                                    object[] parameters = { servicesManager.CameraCache, logicalItem };
                                    long actionId = systemSetupWizardActionManager.AddAction("AddObject", parameters);
                                    // A non-numeric NodeID throws here. The per-item handler then
                                    // publishes it and the camera is not queued.
                                    cameraInfo = new CameraInformation(logicalItem.NodeName, logicalItem.NodeGUID, primaryRecorder, secondaryRecorder, long.Parse(logicalItem.NodeID),
                                            actionId, "AddObject", endpointDeviceId, logicalItem.VideoIndex);

                                    // Metadata found on the device node decides directly whether
                                    // the camera is counted as the in-house manufacturer, by an
                                    // exact string comparison.
                                    if (deviceInfo != null && deviceInfo.Device != null)
                                    {
                                        // Cameras are counted by device and split by whether the
                                        // manufacturer matches "Syravex". When there is no
                                        // metadata, the device metadata is looked up from the DAL
                                        // instead.
                                        m_systemSetupInfoToProcess.AddCameraToCount(endpointDeviceId, deviceInfo.Device.Manufacturer == "Syravex", cameraInfo);
                                    }
                                    else
                                    {
                                        // The DAL lookup uses the device node's GUID, so it
                                        // depends on deviceNode being present.
                                        BusinessObjectMetaData deviceMetaData = Syravex.VideoSolutions.ControlCenter.DataAccesslayer.BusinessLogicDalManager.Instance.GetDeviceMetaDataFromDeviceGuid(deviceNode.NodeGUID);
                                        deviceInfo = (deviceMetaData != null) ? deviceMetaData.MetaData : null;

                                        if (deviceInfo != null)
                                        {
                                            if (deviceInfo.Device.Manufacturer == "Syravex")
                                            {
                                                m_systemSetupInfoToProcess.AddCameraToCount(endpointDeviceId, true, cameraInfo);
                                            }
                                            else
                                            {
                                                DataNode[] childs = deviceNode.Childs;
                                                // For other manufacturers, the camera is counted
                                                // only when none of the device's source nodes has a
                                                // first element with a positive NodeID.
                                                bool activeSourceFound = childs.Where(node => node.Type == (int)DeviceType.SOURCE
                                                                                && node.Elements != null
                                                                                && node.Elements.Count > 0)
                                                                            .Any(node => Convert.ToInt32((node.Elements[0] as DataNode).NodeID) > 0);
                                                if (!activeSourceFound)
                                                {
                                                    m_systemSetupInfoToProcess.AddCameraToCount(endpointDeviceId, false, cameraInfo);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // With no metadata anywhere, the camera is counted as
                                            // another manufacturer's.
                                            m_systemSetupInfoToProcess.AddCameraToCount(endpointDeviceId, false, cameraInfo);
                                        }
                                    }

                                    m_systemSetupInfoToProcess.CamerasToAddList.Add(cameraInfo);
                                    // Recorded only after the camera is queued, so a later copy
                                    // with the same GUID is skipped at the check above.
                                    AddedLogicalItems.Add(logicalItem.NodeGUID);
                                }
                                else
                                {
                                    // The camera is already in the cache, so the node takes on its
                                    // stored ID and GUID. Later steps then see the persisted
                                    // identity instead of the offline one.
                                    DataObject camera = servicesManager.CameraCache.GetDataObject(logicalItem.NodeGUID);
                                    // logicalItem is the node in the offline tree, so the stored
                                    // ID and GUID become visible to every other holder of that
                                    // tree.
                                    logicalItem.NodeID = camera.ID;
                                    logicalItem.NodeGUID = camera.GUID;
                                }
                                break;
                            case DeviceType.MONITOR:
                                int monitorId;
                                // Example: NodeID "-4" with a GUID not in the cache makes a new
                                // monitor. NodeID "15", or any cached GUID, takes the
                                // existing-monitor branch.
                                bool monitorIdAvailable = Int32.TryParse(logicalItem.NodeID, out monitorId);
                                if ((!monitorIdAvailable || monitorId < 0) && !servicesManager.MonitorCache.Contains(logicalItem.NodeGUID))
                                {
                                    if (AddedLogicalItems.Contains(logicalItem.NodeGUID))
                                    {
                                        continue;
                                    }
                                    // The monitor's GUID is passed again as a third action
                                    // parameter.
                                    object[] parameters = { servicesManager.MonitorCache, logicalItem, logicalItem.NodeGUID };
                                    long actionId = systemSetupWizardActionManager.AddAction("AddObject", parameters);

                                    // This is the endpoint found above, already moved up from a
                                    // SCREEN node when the tag pointed at one.
                                    DataNode monitorDataNode = endpoint;
                                    long screenId = DeviceManager.Instance.GetScreenIdByGuid(monitorDataNode.NodeGUID);
                                    // A monitor whose device node is missing or has no children is
                                    // skipped, even though its AddObject action was already
                                    // registered above. Skipping it means no screen is queued
                                    // without a matching monitor.
                                    if (deviceNode == null || deviceNode.Count <= 0) // Got to ensure that AddMonitor call succeeds to AddScreen going, if the AddScreen call fails, then AddMonitor fails and we are left with a screen without a monitor
                                    {
                                        continue;
                                    }
                                    // A negative id means the screen is not yet stored. It may
                                    // have been queued for adding earlier in this same pass, so
                                    // its temporary id is reused instead of queuing the screen
                                    // again.
                                    if (screenId < 0)
                                    {
                                        // Screen might have also just been added, in the same wizard session, that means no screenid, but a screenguid available
                                        foreach (ScreenInformation screenInformation in m_systemSetupInfoToProcess.ScreensToAddList)
                                        {
                                            // Queued screens store the endpoint GUID as ServiceID,
                                            // which is what makes this lookup by GUID work.
                                            if (screenInformation.ServiceID == monitorDataNode.NodeGUID)
                                            {
                                                screenId = screenInformation.DBKey;
                                                break;
                                            }
                                        }
                                    }
                                    if (monitorDataNode != null && screenId < 0) // If not added up till this point, then we should also add it
                                    {
                                        bool alreadyScheduled = false;
                                        // If the entry found above still holds a negative key,
                                        // screenId is still negative here. This scan then finds
                                        // the entry already scheduled, so the screen is not queued
                                        // again and the copied id is kept.
                                        foreach (ScreenInformation screenInformation in m_systemSetupInfoToProcess.ScreensToAddList) // prevents adding duplicate nodes
                                        {
                                            if (screenInformation.ServiceID == monitorDataNode.NodeGUID)
                                            {
                                                alreadyScheduled = true;
                                                break;
                                            }
                                        }

                                        if (!alreadyScheduled)
                                        {
                                            object[] screenParameters = { servicesManager.ScreenCacheList, monitorDataNode };
                                            long screenActionId = systemSetupWizardActionManager.AddAction("AddObject", screenParameters);
                                            // Screens not yet in the database get a negative
                                            // temporary id, unique within this change set, so a
                                            // monitor can refer to its new screen before either
                                            // exists. With two screens already queued, the next
                                            // screen gets -3. The first queued screen gets -1,
                                            // which lies outside the ids that a stored screen
                                            // would have.
                                            screenId = - (m_systemSetupInfoToProcess.ScreensToAddList.Count+ 1);
                                            ScreenInformation screenInfo = new ScreenInformation(monitorDataNode.NodeName, monitorDataNode.NodeGUID, screenId,
                                                    screenActionId, "AddObject", endpointDeviceId, logicalItem.VideoIndex);
                                            m_systemSetupInfoToProcess.ScreensToAddList.Add(screenInfo);
                                        }
                                    }
                                    // The monitor is linked to its screen through screenId, which
                                    // is either the stored id or the temporary negative id
                                    // assigned above.
                                    monitorInfo = new MonitorInformation(logicalItem.NodeName, monitorDataNode.NodeGUID, long.Parse(logicalItem.NodeID),
                                            actionId, "AddObject", endpointDeviceId, monitorDataNode.VideoIndex, logicalItem.NodeGUID, screenId, logicalItem.VideoIndex+1);

                                    m_systemSetupInfoToProcess.MonitorsToAddList.Add(monitorInfo);
                                    // Added only after the monitor is queued, so repeated GUIDs
                                    // later in the list are skipped.
                                    AddedLogicalItems.Add(logicalItem.NodeGUID);
                                }
                                else
                                {
                                    // Unlike the camera branch, a monitor missing from the cache
                                    // leaves the node's NodeID and NodeGUID unchanged.
                                    DataObject monitor = servicesManager.MonitorCache.GetDataObject(logicalItem.NodeGUID);
                                    if (monitor != null)
                                    {
                                        logicalItem.NodeID = monitor.ID;
                                        logicalItem.NodeGUID = monitor.GUID;
                                    }
                                }
                                break;
                            // Added items of any other type produce no action in the logical pass.
                            default:
                                break;
                        }
                    }
                    else if (logicalItem.DataNodeState == DataNode.StateType.MOVED)
                    {
                        // A moved item is queued as a rename action in the move list, with
                        // removeFromParent false.
                        GetMovedOrRenamedObject(logicalItem, false, true, endpointDeviceId);
                    }
                    else if (logicalItem.Dirty)
                    {
                        // A dirty item in any other state goes to the rename list.
                        GetMovedOrRenamedObject(logicalItem, false, false, endpointDeviceId);
                    }
                }
                catch (Exception exc)
                {
                    UIExceptionManager.PublishNow(this, exc);
                }
            }
            // Emptied before the method returns, since its contents only matter during this pass.
            AddedLogicalItems.Clear();
            AddedLogicalItems = null;
        }

        private void GetMovedOrRenamedObject(DataNode logicalItem, bool removeFromParent, bool moveObject, string deviceId)
        {
            if (logicalItem.Type == (int)DeviceType.CAMERA)
            {
                // removeFromParent goes to the action as a third parameter. The info object
                // records the NodeID as id and -1 as key.
                object[] parameters = { ServicesManager.GetInstance().CameraCache, logicalItem, removeFromParent };
                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RenameObject", parameters);
                CameraInformation cameraInfo = new CameraInformation(logicalItem.NodeName, logicalItem.NodeID, 0, -1, actionId,
                        "RenameObject", deviceId, logicalItem.VideoIndex);
                // Move entries are not checked for duplicates, so every call adds one.
                if (moveObject)
                {
                    m_systemSetupInfoToProcess.CamerasToMoveList.Add(cameraInfo);
                }
                else
                {
                    // The scan continues after a match, but the only effect is that a camera with
                    // the same ServiceID is never renamed twice.
                    bool alreadyAdded = false;
                    // Only the camera rename list is checked for duplicates. Monitor renames below
                    // are added on every call.
                    foreach (CameraInformation tempCam in m_systemSetupInfoToProcess.CamerasToRenameList)
                    {
                        if (tempCam.ServiceID == cameraInfo.ServiceID)
                        {
                            alreadyAdded = true;
                        }
                    }

                    if (!alreadyAdded)
                    {
                        m_systemSetupInfoToProcess.CamerasToRenameList.Add(cameraInfo);
                    }
                }
            }
            else if (logicalItem.Type == (int)DeviceType.MONITOR)
            {
                object[] parameters = { ServicesManager.GetInstance().MonitorCache, logicalItem, removeFromParent };
                long actionId = SystemSetupWizardActionManager.Instance.AddAction("RenameObject", parameters);
                MonitorInformation monitorInfo = new MonitorInformation(logicalItem.NodeName, logicalItem.NodeID, -1, actionId,
                        "RenameObject", deviceId, logicalItem.VideoIndex);
                if (moveObject)
                {
                    m_systemSetupInfoToProcess.MonitorsToMoveList.Add(monitorInfo);
                }
                else
                {
                    m_systemSetupInfoToProcess.MonitorsToRenameList.Add(monitorInfo);
                }
            }
        }

        /// <summary>
        /// A recorder that is only in the final table is added, one whose assignment differs is
        /// moved, and one that is only in the initial table is removed. Nothing is produced unless
        /// both tables exist.
        /// </summary>
        private void GetRecorderToEsmAssignmentChanges(Dictionary<int, int> initialRecorderToEsmAssignments)
        {
            // Read from DeviceManager's ESM offline tree at the time of the build.
            Dictionary<int, int> finalRecorderToEsmAssignments = DeviceManager.Instance.GetRecorderToEsmAssignments(DeviceManager.ESM_OFFLINE);

            if (finalRecorderToEsmAssignments != null && initialRecorderToEsmAssignments != null)
            {
                // This is a copy, so removing matched recorders leaves the caller's dictionary
                // unchanged.
                Dictionary<int, int> tempRecorderAssignments = new Dictionary<int, int>(initialRecorderToEsmAssignments);

                // Example: initial {1:10, 2:10, 3:11} and final {1:10, 2:12, 4:11}. Recorder 2 is
                // moved to 12, recorder 4 is added to 11, recorder 3 is removed from 11, and
                // recorder 1 produces nothing.
                foreach (int recorderId in finalRecorderToEsmAssignments.Keys)
                {
                    int esmId = finalRecorderToEsmAssignments[recorderId];
                    if (initialRecorderToEsmAssignments.ContainsKey(recorderId))
                    {
                        int originalEsmId = initialRecorderToEsmAssignments[recorderId];
                        if (esmId != originalEsmId)
                        {
                            // ESM entries are created with an empty name and, unlike the other
                            // lists, no action is registered for them here.
                            m_systemSetupInfoToProcess.EsmRecorderAssignmentsToMoveList.Add(new EsmInformation(String.Empty, esmId, recorderId));
                        }
                        // A matched recorder is removed from the copy whether or not its ESM
                        // changed, so only the vanished recorders are left over.
                        tempRecorderAssignments.Remove(recorderId);
                    }
                    else
                    {
                        m_systemSetupInfoToProcess.EsmRecorderAssignmentsToAddList.Add(new EsmInformation(String.Empty, esmId, recorderId));
                    }
                }

                // Any remaining recorders in temp have been removed
                foreach (int recorderId in tempRecorderAssignments.Keys)
                {
                    int esmId = tempRecorderAssignments[recorderId];
                    // The removal records the ESM the recorder was initially assigned to.
                    m_systemSetupInfoToProcess.EsmRecorderAssignmentsToRemoveList.Add(new EsmInformation(String.Empty, esmId, recorderId));
                }
            }
        }

        #endregion

        private void BuildRecorderFailoverList()
        {
            // Guards against calls before any build, when there is no change set yet.
            if (m_systemSetupInfoToProcess != null)
            {
                // The offline recorder tree's direct children are taken as the recorders.
                DataNode recorderNode = DeviceManager.GetInstance().GetTree(DeviceManager.RECORDER_OFFLINE);
                if (recorderNode != null)
                {
                    // The list is appended to, not replaced, so each build fills it once on its
                    // fresh change set.
                    foreach (DataNode node in recorderNode.Childs)
                    {
                        // NodeID must convert to an int. A null id converts to 0.
                        m_systemSetupInfoToProcess.RecorderFailoverList.Add(new RecorderInformation(node.NodeName, Convert.ToInt32(node.NodeID)));
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Serves screen and monitor records from the data layer as nested PropertyBags, and keeps the
 * virtual matrix's screen configuration in step with the screens table. Each public operation
 * creates a fresh data-access object with the current authentication token, logs any exception and
 * returns false or null instead of throwing. A successful add or delete calls UpdateVMScreens,
 * which reads the matrix configuration, rebuilds its ScreensBag through
 * UpdateVMConfigurationScreens and writes it back. A static batch flag shared by every instance
 * suppresses that push between BeginUpdateVMScreens and EndUpdateVMScreens, so a series of changes
 * causes one reconfiguration. GetMonitorsForScreen fills an instance dictionary that
 * GetMonitorRankFromMonitorId then reads, so rank lookup depends on that call order.
 */
using System;
using System.Collections.Generic;

using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.VirtualMatrix.Services.Common;
using Syravex.VideoSolutions.Helpers;

namespace Syravex.VideoSolutions.Business.Services
{
    public class Screens : IScreen
    {
        #region Fields

        /// <summary>
        /// Static, so one BeginUpdateVMScreens on any instance makes UpdateVMScreens do nothing for
        /// every Screens instance in the process until EndUpdateVMScreens clears it.
        /// </summary>
        private static bool m_batchVMUpdate = false;
        private static Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetLogger(typeof(BusinessLogic));
        
        #endregion // Fields
        #region Local member fields

        /// <summary>
        /// Maps monitor UniqueID to decoder GUID text. It is rebuilt on each GetMonitorsForScreen
        /// call and read by GetMonitorRankFromMonitorId, so it holds only the most recent call's
        /// monitor table and is null before the first call.
        /// </summary>
        private Dictionary<int, string> m_monitorsDictionary;
        private Utilities m_utilities;
        /// <summary>
        /// Both services are resolved once in the constructor and may stay null: with either one
        /// null CreateNewVmScreen builds no new screen bags, and with the profile manager null
        /// every rank lookup yields -1.
        /// </summary>
        private IProfileManager m_profileManager;
        IAutoDiscoveryBusinessManager m_autoDiscoveryManager;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Screens()
        {
            // Supplies the authentication token for every data-access object and the directory
            // service used to find the matrix.
            m_utilities = Utilities.GetInstance();

            // Looked up by service name; a failed lookup or a service of another type becomes null
            // through the as cast, which is logged rather than thrown, so construction still
            // succeeds.
            m_autoDiscoveryManager = ServiceFactory.GetService(typeof(Syravex.VideoSolutions.IService), "AutoDiscoveryManager") as IAutoDiscoveryBusinessManager;
            if (m_autoDiscoveryManager == null)
            {
                m_logger.SystemLogger.Error("AutoDiscoveryManager is NULL. VM update for screens will not work.");
            }
            // Read from AppDomain data under a fixed key; the as cast yields null if nothing of
            // that type was stored there.
            m_profileManager = System.AppDomain.CurrentDomain.GetData("profile.manager") as IProfileManager;
            if (m_profileManager == null)
            {
                m_logger.SystemLogger.Error("ProfileManager is NULL. VM update for screens will not work.");
            }

        }

        /// <summary>
        /// Delete screen
        /// </summary>
        /// <param name="screenId">Screen id</param>
        /// <returns></returns>
        public bool DeleteScreen(int screenId)
        {
            // Stays false when the data layer reports failure or throws, so the caller gets false
            // either way.
            bool isDeleted = false;
            try
            {
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                isDeleted = screenDM.DeleteScreen(screenId);
                if (isDeleted)
                {
                    // The matrix is refreshed only after a confirmed delete; during a batch this
                    // call does nothing and EndUpdateVMScreens pushes later. UpdateVMScreens
                    // catches its own exceptions, so a failed refresh still returns true.
                    UpdateVMScreens();
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Cannot DeleteScreen ID : " + screenId, ex);
            }
            return isDeleted;
        }

        /// <summary>
        /// Get all screen 
        /// </summary>
        /// <returns></returns>
        public PropertyBag GetScreensList()
        {
            // Null is returned when the data layer returns null or throws before the bag is
            // created; an empty screen list gives an empty bag.
            PropertyBag ScreensList = null;

            try
            {
                ScreensDM screenDbAccess = new ScreensDM(m_utilities.GetAuthenticationToken());

                List<ScreenDTO> screensItem = screenDbAccess.GetScreensList();
                if (screensItem != null)
                {
                    ScreensList = new PropertyBag();
                    foreach (ScreenDTO screen in screensItem)
                    {
                        PropertyBag screenInfo = new PropertyBag();
                        screenInfo["ScreenID"] = screen.ID;
                        screenInfo["ScreenName"] = screen.ScreenName;
                        screenInfo["VideoOutputGuid"] = screen.VideoOutputGuid;
                        //Get all monitors list for the selected screen
                        screenInfo["Monitors"] = GetMonitorsForScreen(screen.ID);
                        // Keyed by the screen ID as text, so screen 7 is stored under "7". Each
                        // screen's GetMonitorsForScreen call reloads the full monitor list and
                        // rebuilds the shared dictionary.
                        ScreensList.Add(screen.ID.ToString(), screenInfo);
                    }
                }

            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Failed to GetScreensList.", ex);
            }
            return ScreensList;
        }

        /// <summary>
        /// Get monitors selected for a screen
        /// </summary>
        /// <param name="screenId">Screen id</param>
        /// <returns>Monitor list</returns>
        public PropertyBag GetMonitorsForScreen(int screenId)
        {
            PropertyBag monitorList = null;
            try
            {
                // Both data-access objects are created with the same token.
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                MonitorsDM monitorsDM = new MonitorsDM(m_utilities.GetAuthenticationToken());
                // A null assignment list leaves the result null; an empty one gives an empty bag.
                List<ScreensMonitorsDTO> monitor = screenDM.GetMonitorsForScreenList(screenId);
                if (monitor != null)
                {
                    monitorList = new PropertyBag();
                    List<MonitorsDTO> allMonitor = monitorsDM.GetAllMonitorsList();
                    // Rebuilt before the loop below so rank lookups see the current monitor table.
                    // Dictionary.Add throws on a duplicate UniqueID; the catch then logs and the
                    // empty bag created above is returned.
                    m_monitorsDictionary = new Dictionary<int, string>();
                    foreach (MonitorsDTO monDto in allMonitor)
                    {
                        // The stored decoder GUID text doubles as the profile unique ID used by
                        // the rank lookup.
                        m_monitorsDictionary.Add(monDto.UniqueID, monDto.DecoderGuid.ToString());
                    }
                    foreach (ScreensMonitorsDTO monitorDto in monitor)
                    {
                        PropertyBag monitorListProperty = new PropertyBag();
                        monitorListProperty["MonitorID"] = monitorDto.MonitorId;
                        // Must run after the dictionary is filled; gives -1 when the monitor has
                        // no entry, no profile or no MonitorRank parameter.
                        monitorListProperty["Rank"] = GetMonitorRankFromMonitorId(monitorDto.MonitorId);
                        // A monitor assigned to the screen but absent from the monitor table gets
                        // no VideoDecoderGuid key at all rather than a null value.
                        if (m_monitorsDictionary.ContainsKey(monitorDto.MonitorId))
                        {
                            monitorListProperty["VideoDecoderGuid"] = m_monitorsDictionary[monitorDto.MonitorId];
                        }
                        // Keyed by monitor ID text, so monitor 12 is stored under "12".
                        monitorList.Add(monitorDto.MonitorId.ToString(), monitorListProperty);
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Failed to GetMonitorsForScreen. Screen ID = " + screenId, ex);
            }
            return monitorList;
        }

        /// <summary>
        /// Get monitor rank from cached monitor info
        /// </summary>
        /// <param name="monitorId">monitor Id</param>
        /// <returns>Rank or -1 if not found</returns>
        private int GetMonitorRankFromMonitorId(int monitorId)
        {
            try
            {
                // Reads the dictionary filled by GetMonitorsForScreen; if it was never filled, the
                // null reference is caught below and -1 is returned.
                if (m_profileManager != null && m_monitorsDictionary.ContainsKey(monitorId))
                {
                    string monitorProfileUniqueId = m_monitorsDictionary[monitorId];
                    Profile monitorProfile = m_profileManager.GetProfile(monitorProfileUniqueId);
                    // The profile must report exactly the upper-case form of the stored ID; a null
                    // profile throws here and ends in the catch, giving -1.
                    if (monitorProfile.UniqueId == monitorProfileUniqueId.ToUpperInvariant())
                    {
                        Param rankParameter = monitorProfile.Initialization.GetParam("MonitorRank") as Param;
                        if (rankParameter != null)
                        {
                            // A Value of "3" gives rank 3; a value Convert.ToInt32 cannot parse
                            // throws and falls through to -1.
                            return Convert.ToInt32(rankParameter.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Failed to get rank for monitor ID = " + monitorId, ex);
            }
            // -1 is the single result for every miss or failure, so callers cannot tell a missing
            // rank from an error.
            return -1;
        }

        /// <summary>
        /// Rename a screen
        /// </summary>
        /// <param name="screenId">screen id</param>
        /// <param name="screenName">new screen name</param>
        /// <returns></returns>
        public bool RenameScreen(int screenId, string screenName)
        {
            bool isRenamed = false;
            try
            {
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                // Unlike add and delete, a rename does not call UpdateVMScreens, so the matrix
                // configuration is not refreshed here.
                isRenamed = screenDM.ModifyScreen(screenId, screenName);
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error("Cannot RenameScreen ID : " + screenId + " to : " + screenName, ex);
            }
            return isRenamed;
        }

        /// <summary>
        /// Assigns a monitor to a screen (screens - monitor relation is stored in the DB)
        /// </summary>
        /// <param name="screenId">screen uniqueId</param>
        /// <param name="monitorID">Monitor ID</param>
        /// <returns></returns>
        public bool AssignMonitorToScreen(int screenId, int monitorID)
        {
            bool isSucceeded = false;
            try
            {
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                // Only the screen-monitor relation in the database changes; the matrix
                // configuration is not refreshed.
                isSucceeded = screenDM.AssignMonitorToScreen(screenId, monitorID);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Failed to AssignMonitorToScreen: {0}, {1}.", screenId, monitorID);
                m_logger.SystemLogger.Error(errorMessage, ex);
            }
            return isSucceeded;
        }

        /// <summary>
        /// Unassign all monitors from a screen (screens - all monitors)
        /// </summary>
        /// <param name="screenId">screen uniqueId</param>
        /// <returns></returns>
        public bool UnassignAllMonitorFromScreen(int screenId)
        {
            bool isSucceeded = false;
            try
            {
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                // Removes every monitor relation for the screen in one data-layer call; the screen
                // row itself stays.
                isSucceeded = screenDM.UnassignAllMonitorFromScreen(screenId);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Failed to UnassignAllMonitorFromScreen: {0}", screenId);
                m_logger.SystemLogger.Error(errorMessage, ex);
            }
            return isSucceeded;
        }

        /// <summary>
        /// Unassign monitor from a screen (screens - monitor)
        /// </summary>
        /// <param name="screenId">screen id</param>
        /// <param name="monitorId">monitor id</param>
        /// <returns></returns>
        public bool UnassignMonitorFromScreen(int screenId, int monitorId)
        {
            bool isSucceeded = false;
            try
            {
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                // Same pattern as the other writes: false on a data-layer failure or an exception,
                // with no matrix refresh.
                isSucceeded = screenDM.UnassignMonitorFromScreen(screenId, monitorId);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format("Failed to UnassignMonitorFromScreen: {0}, {1}", screenId, monitorId);
                m_logger.SystemLogger.Error(errorMessage, ex);
            }
            return isSucceeded;
        }

        /// <summary>
        /// When adding/deleting many screens we do not want to trigger the VMM reconfiguration for every operation
        /// Once all the database operations have been executed an EndUpdateVMScreens() needs to be called
        /// </summary>
        public void BeginUpdateVMScreens()
        {
            // Only sets the flag; nothing reaches the matrix until EndUpdateVMScreens. Nested
            // Begin calls are not counted, so the first End ends the batch.
            m_batchVMUpdate = true;
        }

        /// <summary>
        /// Clears the flag before calling UpdateVMScreens, which would otherwise skip its work; End
        /// without a preceding Begin does nothing.
        /// </summary>
        public void EndUpdateVMScreens()
        {
            if (m_batchVMUpdate)
            {
                m_batchVMUpdate = false;
                UpdateVMScreens();
            }
        }

        /// <summary>
        /// Update the VMM configuration with the info stored in the database
        /// </summary>
        public void UpdateVMConfigurationScreens(PropertyBag vmmConfigurationPropertyBag, List<long> screenIDsToDelete)
        {
            try
            {
                m_logger.SystemLogger.Info(String.Format("Entering UpdateVMConfigurationScreens"));
                // When the configuration has no ScreensBag this is null, and every database screen
                // is then created fresh below.
                PropertyBag vmConfigurationScreenBag = vmmConfigurationPropertyBag["ScreensBag"] as PropertyBag;

                // Read all screenbags from the DB
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                // The screens table is the source of truth; the existing matrix bags are only
                // reused when they match a row here.
                List<ScreenDTO> screenDTOs = screenDM.GetScreensList();
                m_logger.SystemLogger.Info(String.Format("UpdateVMConfigurationScreens: got {0} screens", screenDTOs.Count));

                // Build a dictionary
                Dictionary<string, ScreenDTO> guidToScreenDictionary = new Dictionary<string, ScreenDTO>();
                // Keys are upper-cased output GUIDs so they match the upper-cased GUIDs read from
                // existing bags; a later screen with the same GUID overwrites an earlier one
                // through the indexer.
                if (screenDTOs != null)
                {
                    foreach (ScreenDTO screen in screenDTOs)
                    {
                        // Check if the screen is about to be removed and skip if that is the case
                        if ((screenIDsToDelete != null) && (screenIDsToDelete.Contains(screen.ID)))
                        {
                            // A listed ID is kept out of the dictionary, so its existing bag is
                            // dropped and no new bag is made; passing [5] removes screen 5's bag
                            // even though its row is still in the table.
                            m_logger.SystemLogger.Info(String.Format("Screen GUID [{0}] will be removed from Intellistream because " +
                                "screen ID, Name [{1}, {2}] is about to be removed from the system.", screen.VideoOutputGuid.ToString().ToUpperInvariant(), screen.ID, screen.ScreenName));
                        }
                        else
                        {
                           guidToScreenDictionary[screen.VideoOutputGuid.ToString().ToUpperInvariant()] = screen;
                        }
                    }
                }

                // Iterate over the existing bags that where send to BM
                PropertyBag newVmConfigurationScreenBag = new PropertyBag();
                if (vmConfigurationScreenBag != null)
                {
                    // Walks the old bag's entries; values that are not PropertyBags are skipped
                    // and so do not appear in the new configuration.
                    System.Collections.IDictionaryEnumerator bagsEnumerator = vmConfigurationScreenBag.GetEnumerator();
                    while (bagsEnumerator.MoveNext())
                    {
                        PropertyBag bag = bagsEnumerator.Value as PropertyBag;
                        if (bag != null)
                        {
                            string screenGuid = null;
                            if (bag.ContainsKey("VideoOutputServiceGUID"))
                            {
                                // The cast expects string text; any other type throws into the
                                // outer catch, leaving the caller's configuration unchanged.
                                screenGuid = ((string)bag["VideoOutputServiceGUID"]).ToUpperInvariant();

                                // If screen still in database
                                if ((screenGuid != null) && (guidToScreenDictionary.ContainsKey(screenGuid)))
                                { 
                                    // A matching old bag is reused as is, with its existing
                                    // settings, under the same "ScreenBag" key used for created
                                    // bags.
                                    newVmConfigurationScreenBag.Add("ScreenBag", bag);
                                } 
                                else
                                {
                                    m_logger.SystemLogger.Info(String.Format("Screen GUID [{0}] will be removed from Intellistream because it is not longer in DB", screenGuid));
                                }
                                if (screenGuid != null)
                                {
                                    // Removing each seen GUID leaves only database screens with no
                                    // bag in the matrix, which the loop below creates.
                                    guidToScreenDictionary.Remove(screenGuid);
                                }
                            }
                            else
                            {
                                // A bag without the GUID key is dropped from the new
                                // configuration.
                                m_logger.SystemLogger.Info(String.Format("Video Output Guid missing in PropertyBag"));
                            }
                        }
                    }
                }

                // Create the rest of the Screens (hey... these do not exist in the VM configuration, so they are not changes)
                foreach (string screenGuidToCreate in guidToScreenDictionary.Keys)
                {
                    // Null means the output could not be resolved to device metadata; that screen
                    // is left out of this configuration.
                    PropertyBag newBag = CreateNewVmScreen(guidToScreenDictionary, screenGuidToCreate);
                    if (newBag != null)
                    {
                        newVmConfigurationScreenBag.Add("ScreenBag", newBag);
                        m_logger.SystemLogger.Info(String.Format("Screen GUID [{0}] will be added to Intellistream", screenGuidToCreate));
                    }
                }

                // Replaced only after a complete rebuild; an exception anywhere above leaves the
                // old ScreensBag, which UpdateVMScreens then writes back unchanged.
                vmmConfigurationPropertyBag["ScreensBag"] = newVmConfigurationScreenBag;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without the stack trace.
                m_logger.SystemLogger.Error(ex.Message);
            }
            m_logger.SystemLogger.Info(String.Format("Leaving UpdateVMConfigurationScreens"));
        }

        /// <summary>
        /// Update the VMM configuration with the info stored in the database
        /// </summary>
        public void UpdateVMScreens()
        {
            try
            {
                // During a batch the whole refresh is skipped; EndUpdateVMScreens repeats it once
                // the flag is cleared.
                if (!m_batchVMUpdate)
                {
                    // Get VM properties
                    string queryVM = String.Format(Syravex.VideoSolutions.ProfileQuery.QueryAgentInterface, typeof(IVirtualMatrix).Name);
                    // Queries the directory for agents exposing IVirtualMatrix; the first returned
                    // profile is taken as the matrix to update.
                    Syravex.VideoSolutions.Collections.LinkedList vmProfiles = m_utilities.DirectoryService.Query(queryVM);
                    Profile vmProfile = (Profile)vmProfiles[0];
                    IVirtualMatrix vm = (IVirtualMatrix)ServiceFactory.GetService(typeof(IVirtualMatrix), vmProfile);
                    PropertyBag vmProperties = vm.GetProperties(null);
                    // The configuration bag is modified in place by UpdateVMConfigurationScreens
                    // before being sent back.
                    PropertyBag vmmConfigurationPropertyBag = (PropertyBag)vmProperties[PropertyBagConstants.VirtualMatrixConfiguration];

                    // Update the VMM configuration
                    UpdateVMConfigurationScreens(vmmConfigurationPropertyBag, null);

                    // Tell BM about the updates
                    StringList errorList = new StringList();
                    // Puts the same bag back under the configuration key so SetProperties sends
                    // the rebuilt ScreensBag.
                    vmProperties[PropertyBagConstants.VirtualMatrixConfiguration] = vmmConfigurationPropertyBag;
                    // An empty error list counts as success; the outcome is only logged, and only
                    // when info logging is enabled, so callers never see failures.
                    vm.SetProperties(vmProperties, out errorList);
                    if (m_logger.SystemLogger.IsInfoEnabled)
                    {
                        if ((errorList != null) && (errorList.Count == 0))
                        {
                            m_logger.SystemLogger.Info(String.Format("New screen configuration has successfully been applied to Intellistream"));
                        }
                        else
                        {
                            m_logger.SystemLogger.Info(String.Format("Errors occurred while applying screen configuration to Intellistream :\n\r"));
                            foreach (string Description in errorList)
                            {
			                    m_logger.SystemLogger.Info("  " + Description + "\n\r");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Create a new VmScreen bag
        /// </summary>
        /// <param name="dbScreenTable"></param>
        /// <param name="videoOutputGuid"></param>
        /// <returns></returns>
        private PropertyBag CreateNewVmScreen(Dictionary<string, ScreenDTO> dbScreenTable, string videoOutputGuid)
        {
            PropertyBag propertyBag = null;
            // With either service missing no bag can be built, so every screen not already in the
            // matrix is skipped.
            if ((m_autoDiscoveryManager != null) && (m_profileManager != null))
            {
                // The key always exists because the caller passes keys taken from this same
                // dictionary.
                ScreenDTO dbScreen = dbScreenTable[videoOutputGuid];

                // Fetch output profile 
                Profile outputProfile = m_profileManager.GetProfile(videoOutputGuid, true);
                // Resolution goes output profile, then parent device profile, then device record,
                // then discovery metadata; a miss at a profile step logs a warning and returns
                // null.
                if (outputProfile != null)
                {
                    // Fetch parent profile
                    string parentUniqueId = outputProfile.Parent;
                    // The output profile's Parent holds the device's unique ID, used both for this
                    // profile and for the device record below.
                    Profile deviceProfile = m_profileManager.GetProfile(parentUniqueId, true);
                    if (deviceProfile != null)
                    {
                        // Discovery meta data is retrieved through the device's discovery id
                        DeviceMetaData deviceMetaData = null;
                        if (!String.IsNullOrEmpty(outputProfile.Parent))
                        {
                            // Parent must be GUID text; new Guid throws otherwise, and with no
                            // catch in this method the exception ends the whole rebuild in
                            // UpdateVMConfigurationScreens.
                            Devices deviceDM = new Devices(Helpers.Security.GetAuthenticationToken());
                            DeviceDTO deviceDto = deviceDM.GetDeviceByGuid(new Guid(outputProfile.Parent));
                            if (deviceDto != null)
                                deviceMetaData = m_autoDiscoveryManager.GetDeviceMetaData(Syravex.VideoSolutions.Enterprise.Services.Common.Helpers.SyravexGuidExtensions.SafeParse(deviceDto.DiscoveryUniqueId));
                        }
                        if (deviceMetaData != null)
                        {
                            // Fetch metadata for Video output
                            List<VideoOutputData> videoOutputs = deviceMetaData.GetVideoOutputs();
                            if (videoOutputs != null)
                            {
                                foreach (VideoOutputData videoOutput in videoOutputs)
                                {
                                    // The metadata ID is upper-cased to match the upper-cased key;
                                    // the first match builds the bag and stops the loop, while no
                                    // match returns null without a warning.
                                    if (videoOutput.UniqueId.ToUpper() == videoOutputGuid)
                                    {
                                        // Found it! Now create the SupportedLayout objects
                                        List<SupportedLayout> supportedLayouts = new List<SupportedLayout>();
                                        foreach (LayoutType layoutType in videoOutput.SupportedLayouts)
                                        {
                                            SupportedLayout supportedLayout = new SupportedLayout();
                                            supportedLayout.Layout = layoutType;
                                            // Every layout the output reports is marked as used,
                                            // so a newly created screen starts with all its
                                            // layouts enabled.
                                            supportedLayout.ConfiguredToBeUsed = true;
                                            supportedLayouts.Add(supportedLayout);
                                        }

                                        // Now create the output bag
                                        propertyBag = new PropertyBag();
                                        // Only newly created bags are marked dirty here; reused
                                        // bags keep whatever flags they already had.
                                        propertyBag.Add("ScreenDirty", true);
                                        propertyBag.Add("VideoOutputServiceGUID", videoOutputGuid);
                                        propertyBag.Add("SupportedLayouts", supportedLayouts);
                                        propertyBag.Add("DefaultLayout", videoOutput.DefaultLayout);

                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_logger.SystemLogger.Warn(String.Format("Device MetaData is NULL for Screen GUID [{0}]. VM screen update is ignored for that screen.", videoOutputGuid));
                        }
                    }
                    else
                    {
                        m_logger.SystemLogger.Warn(String.Format("Device Profile is NULL for Screen GUID [{0}]. VM screen update is ignored for that screen.", videoOutputGuid));
                    }
                }
                else
                {
                    m_logger.SystemLogger.Warn(String.Format("Video Output Profile is NULL for Screen GUID [{0}]. VM screen update is ignored for that screen.", videoOutputGuid));
                }
            }
            return propertyBag;
        }

        /// <summary>
        /// Add a new screen to the database
        /// </summary>
        /// <param name="screenInfo"></param>
        /// <param name="msg"></param>
        /// <returns>True if the screen was added</returns>
        public bool AddScreen(ScreenInformation screenInfo, out string msg)
        {
            bool result = false;
            msg = null;

            // These fallbacks serve only the log message; a null screenInfo still throws when
            // ServiceID is read below and ends in the catch.
            String screenName = (screenInfo != null) ? screenInfo.Name : "Unknown name";
            String screenID = (screenInfo != null) ? screenInfo.ServiceID : "Unknown ServiceID";
            // Create a new entry in the Screens table and assign a guid
            try
            {
                ScreensDM screenDM = new ScreensDM(m_utilities.GetAuthenticationToken());
                // ServiceID must be GUID text; otherwise a FormatException goes to the catch, msg
                // is set and false is returned.
                Guid videoOutputGuid = new Guid(screenInfo.ServiceID);
                m_logger.SystemLogger.Info(String.Format("AddScreen: {0} - {1}", screenName, videoOutputGuid));
                screenInfo.DBKey = screenDM.AddScreen(screenInfo.Name, videoOutputGuid);
                // A negative DBKey from the data layer means the insert failed. A successful add
                // refreshes the matrix, except during a batch.
                result = (screenInfo.DBKey >= 0);
                if (result)
                {
                    // UpdateVMScreens catches its own exceptions, so a failed matrix refresh still
                    // leaves the result true.
                    UpdateVMScreens();
                }
            }
            catch (Exception ex)
            {
                // msg is set only when an exception occurs; a negative DBKey returns false with
                // msg still null.
                msg = string.Format("Failed to AddScreen: {0}, {1}.", screenName, screenID);
                m_logger.SystemLogger.Error(msg, ex);
            }
            return result;
        }
    }
}

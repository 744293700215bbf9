using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.ControlCenter.Workspaces
{
    /// <summary>The texts of the control center's workspaces.</summary>
    public static class AssemblyStrings
    {
        /// <summary>The entries written to the audit trail.</summary>
        public static readonly IAuditStrings Audit = MessageInterface.Implement<IAuditStrings>();
        /// <summary>The error messages.</summary>
        public static readonly IErrorStrings Error = MessageInterface.Implement<IErrorStrings>();
        /// <summary>The general names.</summary>
        public static readonly IGeneralStrings General = MessageInterface.Implement<IGeneralStrings>();
        /// <summary>The information messages.</summary>
        public static readonly IInfoStrings Info = MessageInterface.Implement<IInfoStrings>();
        /// <summary>The texts the control center shows.</summary>
        public static readonly IUserInterfaceStrings UserInterface = MessageInterface.Implement<IUserInterfaceStrings>();
        /// <summary>The warnings.</summary>
        public static readonly IWarningStrings Warning = MessageInterface.Implement<IWarningStrings>();
    }

    /// <summary>The entries written to the audit trail.</summary>
    [MessageInterfaceInternal]
    public interface IAuditStrings
    {
        /// <summary>Reporter properties modified</summary>
        [DefaultMessage("Reporter properties modified")]
        MessageString ReporterPropertiesModified { get; }
    }

    /// <summary>The error messages.</summary>
    [MessageInterfaceInternal]
    public interface IErrorStrings
    {
        /// <summary>Cant find analytics server service representative</summary>
        [DefaultMessage("Cant find analytics server service representative")]
        MessageString CantFindAnalyticsServerServiceRepresentative { get; }

        /// <summary>Clearing camera sequences failed</summary>
        [DefaultMessage("Clearing camera sequences failed")]
        MessageString ClearingCameraSequencesFailed { get; }

        /// <summary>Could not reach server</summary>
        [DefaultMessage("Could not reach server")]
        MessageString CouldNotReachServer { get; }

        /// <summary>Could not renew session</summary>
        [DefaultMessage("Could not renew session")]
        MessageString CouldNotRenewSession { get; }

        /// <summary>Directory service discovery failed</summary>
        [DefaultMessage("Directory service discovery failed")]
        MessageString DirectoryServiceDiscoveryFailed { get; }

        /// <summary>Discovery of directory service failed</summary>
        [DefaultMessage("Discovery of directory service failed")]
        MessageString DiscoveryOfDirectoryServiceFailed { get; }

        /// <summary>Discovery of ptz translator service failed</summary>
        [DefaultMessage("Discovery of ptz translator service failed")]
        MessageString DiscoveryOfPtzTranslatorServiceFailed { get; }

        /// <summary>Discovery of reporter service failed</summary>
        [DefaultMessage("Discovery of reporter service failed")]
        MessageString DiscoveryOfReporterServiceFailed { get; }

        /// <summary>Discovery of virtual matrix service failed 61</summary>
        [DefaultMessage("Discovery of virtual matrix service failed 61")]
        MessageString DiscoveryOfVirtualMatrixServiceFailed_61 { get; }

        /// <summary>Discovery site management service failed</summary>
        [DefaultMessage("Discovery site management service failed")]
        MessageString DiscoverySiteManagementServiceFailed { get; }

        /// <summary>Error adding schedule</summary>
        [DefaultMessage("Error adding schedule")]
        MessageString ErrorAddingSchedule { get; }

        /// <summary>Error assigning ESM</summary>
        [DefaultMessage("Error assigning ESM")]
        MessageString ErrorAssigningESM { get; }

        /// <summary>Error deleting schedule</summary>
        [DefaultMessage("Error deleting schedule")]
        MessageString ErrorDeletingSchedule { get; }

        /// <summary>Error refreshing schedule</summary>
        [DefaultMessage("Error refreshing schedule")]
        MessageString ErrorRefreshingSchedule { get; }

        /// <summary>Error retrieving audit filter</summary>
        [DefaultMessage("Error retrieving audit filter")]
        MessageString ErrorRetrievingAuditFilter { get; }

        /// <summary>Error retrieving ESM video disk information</summary>
        [DefaultMessage("Error retrieving ESM video disk information")]
        MessageString ErrorRetrievingESMVideoDiskInformation { get; }

        /// <summary>Error retrieving schedule</summary>
        [DefaultMessage("Error retrieving schedule")]
        MessageString ErrorRetrievingSchedule { get; }

        /// <summary>Error saving ESM video disks</summary>
        [DefaultMessage("Error saving ESM video disks")]
        MessageString ErrorSavingESMVideoDisks { get; }

        /// <summary>Error updating schedule</summary>
        [DefaultMessage("Error updating schedule")]
        MessageString ErrorUpdatingSchedule { get; }

        /// <summary>Failed to refresh data</summary>
        [DefaultMessage("Failed to refresh data")]
        MessageString FailedToRefreshData { get; }

        /// <summary>Get sequences infofailed</summary>
        [DefaultMessage("Get sequences infofailed")]
        MessageString GetSequencesInfofailed { get; }

        /// <summary>Getting parent service failed</summary>
        [DefaultMessage("Getting parent service failed")]
        MessageString GettingParentServiceFailed { get; }

        /// <summary>Getting reporter properties failed</summary>
        [DefaultMessage("Getting reporter properties failed")]
        MessageString GettingReporterPropertiesFailed { get; }

        /// <summary>Getting video standard from db failed</summary>
        [DefaultMessage("Getting video standard from db failed")]
        MessageString GettingVideoStandardFromDbFailed { get; }

        /// <summary>The {0} list could not be loaded.</summary>
        [DefaultMessage("The {0} list could not be loaded.")]
        MessageString ListCouldNotBeLoaded { get; }

        /// <summary>Networking business logic services discovery failed</summary>
        [DefaultMessage("Networking business logic services discovery failed")]
        MessageString NetworkingBusinessLogicServicesDiscoveryFailed { get; }

        /// <summary>Retreiving services by category failed</summary>
        [DefaultMessage("Retreiving services by category failed")]
        MessageString RetreivingServicesByCategoryFailed { get; }

        /// <summary>Setting reporter properties failed</summary>
        [DefaultMessage("Setting reporter properties failed")]
        MessageString SettingReporterPropertiesFailed { get; }

        /// <summary>Setting video standard failed</summary>
        [DefaultMessage("Setting video standard failed")]
        MessageString SettingVideoStandardFailed { get; }

        /// <summary>Unable communicate with ESM</summary>
        [DefaultMessage("Unable communicate with ESM")]
        MessageString UnableCommunicateWithESM { get; }

        /// <summary>Unable delete recorder</summary>
        [DefaultMessage("Unable delete recorder")]
        MessageString UnableDeleteRecorder { get; }

        /// <summary>Unable to save properties</summary>
        [DefaultMessage("Unable to save properties")]
        MessageString UnableToSaveProperties { get; }

        /// <summary>Unexpected error</summary>
        [DefaultMessage("Unexpected error")]
        MessageString UnexpectedError { get; }
    }

    /// <summary>The general names.</summary>
    [MessageInterfaceInternal]
    public interface IGeneralStrings
    {
        /// <summary>Camera</summary>
        [DefaultMessage("Camera")]
        MessageString Camera { get; }

        /// <summary>Monitor</summary>
        [DefaultMessage("Monitor")]
        MessageString Monitor { get; }
    }

    /// <summary>The information messages.</summary>
    [MessageInterfaceInternal]
    public interface IInfoStrings
    {
        /// <summary>Wait virtual matrix restarting 61</summary>
        [DefaultMessage("Wait virtual matrix restarting 61")]
        MessageString WaitVirtualMatrixRestarting_61 { get; }
    }

    /// <summary>The texts the control center shows.</summary>
    [MessageInterfaceInternal]
    public interface IUserInterfaceStrings
    {
        /// <summary>Adaptors</summary>
        [DefaultMessage("Adaptors")]
        MessageString Adaptors { get; }

        /// <summary>Alarm monitor group</summary>
        [DefaultMessage("Alarm monitor group")]
        MessageString AlarmMonitorGroup { get; }

        /// <summary>All keyboards node 61</summary>
        [DefaultMessage("All keyboards node 61")]
        MessageString AllKeyboardsNode_61 { get; }

        /// <summary>All output relays node</summary>
        [DefaultMessage("All output relays node")]
        MessageString AllOutputRelaysNode { get; }

        /// <summary>All salvos node</summary>
        [DefaultMessage("All salvos node")]
        MessageString AllSalvosNode { get; }

        /// <summary>All tours node</summary>
        [DefaultMessage("All tours node")]
        MessageString AllToursNode { get; }

        /// <summary>All users node</summary>
        [DefaultMessage("All users node")]
        MessageString AllUsersNode { get; }

        /// <summary>All video</summary>
        [DefaultMessage("All video")]
        MessageString AllVideo { get; }

        /// <summary>Audit trail</summary>
        [DefaultMessage("Audit trail")]
        MessageString AuditTrail { get; }

        /// <summary>Browser</summary>
        [DefaultMessage("Browser")]
        MessageString Browser { get; }

        /// <summary>Browser node</summary>
        [DefaultMessage("Browser node")]
        MessageString BrowserNode { get; }

        /// <summary>Cam profile no recording coverage</summary>
        [DefaultMessage("Cam profile no recording coverage")]
        MessageString CamProfileNoRecordingCoverage { get; }

        /// <summary>Camera</summary>
        [DefaultMessage("Camera")]
        MessageString Camera { get; }

        /// <summary>Camera profile header</summary>
        [DefaultMessage("Camera profile header")]
        MessageString CameraProfileHeader { get; }

        /// <summary>Camera sequence</summary>
        [DefaultMessage("Camera sequence")]
        MessageString CameraSequence { get; }

        /// <summary>Camera tampering default type</summary>
        [DefaultMessage("Camera tampering default type")]
        MessageString CameraTamperingDefaultType { get; }

        /// <summary>Camera tampering type</summary>
        [DefaultMessage("Camera tampering type")]
        MessageString CameraTamperingType { get; }

        /// <summary>Cameras</summary>
        [DefaultMessage("Cameras")]
        MessageString Cameras { get; }

        /// <summary>Cannot delete master recorder</summary>
        [DefaultMessage("Cannot delete master recorder")]
        MessageString CannotDeleteMasterRecorder { get; }

        /// <summary>Cannot remove live recorder</summary>
        [DefaultMessage("Cannot remove live recorder")]
        MessageString CannotRemoveLiveRecorder { get; }

        /// <summary>Cannot validate group mapping</summary>
        [DefaultMessage("Cannot validate group mapping")]
        MessageString CannotValidateGroupMapping { get; }

        /// <summary>Circular tour reference</summary>
        [DefaultMessage("Circular tour reference")]
        MessageString CircularTourReference { get; }

        /// <summary>Computer</summary>
        [DefaultMessage("Computer")]
        MessageString Computer { get; }

        /// <summary>Connection parameters invalid</summary>
        [DefaultMessage("Connection parameters invalid")]
        MessageString ConnectionParametersInvalid { get; }

        /// <summary>Control center not ready</summary>
        [DefaultMessage("Control center not ready")]
        MessageString ControlCenterNotReady { get; }

        /// <summary>Created</summary>
        [DefaultMessage("Created")]
        MessageString Created { get; }

        /// <summary>Credentials error</summary>
        [DefaultMessage("Credentials error")]
        MessageString CredentialsError { get; }

        /// <summary>Group #{0}</summary>
        [DefaultMessage("Group #{0}")]
        MessageString DefaultGroupName { get; }

        /// <summary>Filter #{0}</summary>
        [DefaultMessage("Filter #{0}")]
        MessageString DefaultRecipientGroupFilterName { get; }

        /// <summary>Recipient Group #{0}</summary>
        [DefaultMessage("Recipient Group #{0}")]
        MessageString DefaultRecipientGroupName { get; }

        /// <summary>User #{0}</summary>
        [DefaultMessage("User #{0}")]
        MessageString DefaultUserName { get; }

        /// <summary>Workstation #{0}</summary>
        [DefaultMessage("Workstation #{0}")]
        MessageString DefaultWorkstationName { get; }

        /// <summary>Device</summary>
        [DefaultMessage("Device")]
        MessageString Device { get; }

        /// <summary>Device belongs to foreign site</summary>
        [DefaultMessage("Device belongs to foreign site")]
        MessageString DeviceBelongsToForeignSite { get; }

        /// <summary>Discovery unsafe</summary>
        [DefaultMessage("Discovery unsafe")]
        MessageString DiscoveryUnsafe { get; }

        /// <summary>Dual screen first not DVI</summary>
        [DefaultMessage("Dual screen first not DVI")]
        MessageString DualScreenFirstNotDVI { get; }

        /// <summary>Duplicate connectors</summary>
        [DefaultMessage("Duplicate connectors")]
        MessageString DuplicateConnectors { get; }

        /// <summary>ESM servers</summary>
        [DefaultMessage("ESM servers")]
        MessageString ESMServers { get; }

        /// <summary>ESM servers node</summary>
        [DefaultMessage("ESM servers node")]
        MessageString ESMServersNode { get; }

        /// <summary>ESM video disks</summary>
        [DefaultMessage("ESM video disks")]
        MessageString ESMVideoDisks { get; }

        /// <summary>ESM view node</summary>
        [DefaultMessage("ESM view node")]
        MessageString ESMViewNode { get; }

        /// <summary>Error</summary>
        [DefaultMessage("Error")]
        MessageString Error { get; }

        /// <summary>Event manager custom descriptions</summary>
        [DefaultMessage("Event manager custom descriptions")]
        MessageString EventManagerCustomDescriptions { get; }

        /// <summary>Event manager custom event types</summary>
        [DefaultMessage("Event manager custom event types")]
        MessageString EventManagerCustomEventTypes { get; }

        /// <summary>Event manager procedures</summary>
        [DefaultMessage("Event manager procedures")]
        MessageString EventManagerProcedures { get; }

        /// <summary>Event manager scenario</summary>
        [DefaultMessage("Event manager scenario")]
        MessageString EventManagerScenario { get; }

        /// <summary>Event manager scenarios</summary>
        [DefaultMessage("Event manager scenarios")]
        MessageString EventManagerScenarios { get; }

        /// <summary>Event output</summary>
        [DefaultMessage("Event output")]
        MessageString EventOutput { get; }

        /// <summary>Event video only</summary>
        [DefaultMessage("Event video only")]
        MessageString EventVideoOnly { get; }

        /// <summary>Explorer</summary>
        [DefaultMessage("Explorer")]
        MessageString Explorer { get; }

        /// <summary>Explorer current site</summary>
        [DefaultMessage("Explorer current site")]
        MessageString ExplorerCurrentSite { get; }

        /// <summary>Explorer site groups</summary>
        [DefaultMessage("Explorer site groups")]
        MessageString ExplorerSiteGroups { get; }

        /// <summary>Explorer sites management</summary>
        [DefaultMessage("Explorer sites management")]
        MessageString ExplorerSitesManagement { get; }

        /// <summary>Explorer user groups</summary>
        [DefaultMessage("Explorer user groups")]
        MessageString ExplorerUserGroups { get; }

        /// <summary>Failover group</summary>
        [DefaultMessage("Failover group")]
        MessageString FailoverGroup { get; }

        /// <summary>File output</summary>
        [DefaultMessage("File output")]
        MessageString FileOutput { get; }

        /// <summary>Fully discovered</summary>
        [DefaultMessage("Fully discovered")]
        MessageString FullyDiscovered { get; }

        /// <summary>General settings</summary>
        [DefaultMessage("General settings")]
        MessageString GeneralSettings { get; }

        /// <summary>Global settings</summary>
        [DefaultMessage("Global settings")]
        MessageString GlobalSettings { get; }

        /// <summary>In progress</summary>
        [DefaultMessage("In progress")]
        MessageString InProgress { get; }

        /// <summary>In use</summary>
        [DefaultMessage("In use")]
        MessageString InUse { get; }

        /// <summary>Infrastructure</summary>
        [DefaultMessage("Infrastructure")]
        MessageString Infrastructure { get; }

        /// <summary>Initial connection</summary>
        [DefaultMessage("Initial connection")]
        MessageString InitialConnection { get; }

        /// <summary>Invalid decoder discovery mode</summary>
        [DefaultMessage("Invalid decoder discovery mode")]
        MessageString InvalidDecoderDiscoveryMode { get; }

        /// <summary>Invalid ip address apipa</summary>
        [DefaultMessage("Invalid ip address apipa")]
        MessageString InvalidIpAddressApipa { get; }

        /// <summary>Invalid parameters error</summary>
        [DefaultMessage("Invalid parameters error")]
        MessageString InvalidParametersError { get; }

        /// <summary>Invalid receiver mode</summary>
        [DefaultMessage("Invalid receiver mode")]
        MessageString InvalidReceiverMode { get; }

        /// <summary>Invalid vsip port</summary>
        [DefaultMessage("Invalid vsip port")]
        MessageString InvalidVsipPort { get; }

        /// <summary>Keyboard</summary>
        [DefaultMessage("Keyboard")]
        MessageString Keyboard { get; }

        /// <summary>Keyboard protocol</summary>
        [DefaultMessage("Keyboard protocol")]
        MessageString KeyboardProtocol { get; }

        /// <summary>Locations</summary>
        [DefaultMessage("Locations")]
        MessageString Locations { get; }

        /// <summary>Logical</summary>
        [DefaultMessage("Logical")]
        MessageString Logical { get; }

        /// <summary>Logical view node</summary>
        [DefaultMessage("Logical view node")]
        MessageString LogicalViewNode { get; }

        /// <summary>Logs</summary>
        [DefaultMessage("Logs")]
        MessageString Logs { get; }

        /// <summary>Mail server</summary>
        [DefaultMessage("Mail server")]
        MessageString MailServer { get; }

        /// <summary>Media disks</summary>
        [DefaultMessage("Media disks")]
        MessageString MediaDisks { get; }

        /// <summary>Missing parameters error</summary>
        [DefaultMessage("Missing parameters error")]
        MessageString MissingParametersError { get; }

        /// <summary>Monitor</summary>
        [DefaultMessage("Monitor")]
        MessageString Monitor { get; }

        /// <summary>Monitors</summary>
        [DefaultMessage("Monitors")]
        MessageString Monitors { get; }

        /// <summary>Name already used</summary>
        [DefaultMessage("Name already used")]
        MessageString NameAlreadyUsed { get; }

        /// <summary>Name too long</summary>
        [DefaultMessage("Name too long")]
        MessageString NameTooLong { get; }

        /// <summary>Nat firewalls</summary>
        [DefaultMessage("Nat firewalls")]
        MessageString NatFirewalls { get; }

        /// <summary>Networking settings</summary>
        [DefaultMessage("Networking settings")]
        MessageString NetworkingSettings { get; }

        /// <summary>New devices</summary>
        [DefaultMessage("New devices")]
        MessageString NewDevices { get; }

        /// <summary>New global group</summary>
        [DefaultMessage("New global group")]
        MessageString NewGlobalGroup { get; }

        /// <summary>New global user</summary>
        [DefaultMessage("New global user")]
        MessageString NewGlobalUser { get; }

        /// <summary>New monitor group</summary>
        [DefaultMessage("New monitor group")]
        MessageString NewMonitorGroup { get; }

        /// <summary>New site group</summary>
        [DefaultMessage("New site group")]
        MessageString NewSiteGroup { get; }

        /// <summary>Nextiva site</summary>
        [DefaultMessage("Nextiva site")]
        MessageString NextivaSite { get; }

        /// <summary>No help file was found: {0}</summary>
        [DefaultMessage("No help file was found: {0}")]
        MessageString NoHelpFileFound { get; }

        /// <summary>No video sent to ESM</summary>
        [DefaultMessage("No video sent to ESM")]
        MessageString NoVideoSentToESM { get; }

        /// <summary>Not supported</summary>
        [DefaultMessage("Not supported")]
        MessageString NotSupported { get; }

        /// <summary>OSD</summary>
        [DefaultMessage("OSD")]
        MessageString OSD { get; }

        /// <summary>Partially discovered</summary>
        [DefaultMessage("Partially discovered")]
        MessageString PartiallyDiscovered { get; }

        /// <summary>Physical</summary>
        [DefaultMessage("Physical")]
        MessageString Physical { get; }

        /// <summary>Physical view node</summary>
        [DefaultMessage("Physical view node")]
        MessageString PhysicalViewNode { get; }

        /// <summary>Ping</summary>
        [DefaultMessage("Ping")]
        MessageString Ping { get; }

        /// <summary>Ptz protocol</summary>
        [DefaultMessage("Ptz protocol")]
        MessageString PtzProtocol { get; }

        /// <summary>Qo s settings</summary>
        [DefaultMessage("Qo s settings")]
        MessageString QoSSettings { get; }

        /// <summary>Ready</summary>
        [DefaultMessage("Ready")]
        MessageString Ready { get; }

        /// <summary>The device runs firmware {0}; the recommended firmware is {1}.</summary>
        [DefaultMessage("The device runs firmware {0}; the recommended firmware is {1}.")]
        MessageString RecommendedFirmwareVersionMessage { get; }

        /// <summary>Recorder failover2</summary>
        [DefaultMessage("Recorder failover2")]
        MessageString RecorderFailover2 { get; }

        /// <summary>Recorder {0}</summary>
        [DefaultMessage("Recorder {0}")]
        MessageString RecorderName { get; }

        /// <summary>Recorder node</summary>
        [DefaultMessage("Recorder node")]
        MessageString RecorderNode { get; }

        /// <summary>Recorder view node</summary>
        [DefaultMessage("Recorder view node")]
        MessageString RecorderViewNode { get; }

        /// <summary>Recorders</summary>
        [DefaultMessage("Recorders")]
        MessageString Recorders { get; }

        /// <summary>Recording profiel saved conflict all cameras</summary>
        [DefaultMessage("Recording profiel saved conflict all cameras")]
        MessageString RecordingProfielSavedConflictAllCameras { get; }

        /// <summary>Recording profile not saved error</summary>
        [DefaultMessage("Recording profile not saved error")]
        MessageString RecordingProfileNotSavedError { get; }

        /// <summary>Recording profile saved coverage reverted</summary>
        [DefaultMessage("Recording profile saved coverage reverted")]
        MessageString RecordingProfileSavedCoverageReverted { get; }

        /// <summary>Recording profile successfully saved</summary>
        [DefaultMessage("Recording profile successfully saved")]
        MessageString RecordingProfileSuccessfullySaved { get; }

        /// <summary>Recording profiles</summary>
        [DefaultMessage("Recording profiles")]
        MessageString RecordingProfiles { get; }

        /// <summary>Recording type continuous</summary>
        [DefaultMessage("Recording type continuous")]
        MessageString RecordingTypeContinuous { get; }

        /// <summary>Recording type event</summary>
        [DefaultMessage("Recording type event")]
        MessageString RecordingTypeEvent { get; }

        /// <summary>Remote connections</summary>
        [DefaultMessage("Remote connections")]
        MessageString RemoteConnections { get; }

        /// <summary>Reporting settings</summary>
        [DefaultMessage("Reporting settings")]
        MessageString ReportingSettings { get; }

        /// <summary>Salvo</summary>
        [DefaultMessage("Salvo")]
        MessageString Salvo { get; }

        /// <summary>Schedule profile saved conflict recording schedule</summary>
        [DefaultMessage("Schedule profile saved conflict recording schedule")]
        MessageString ScheduleProfileSavedConflictRecordingSchedule { get; }

        /// <summary>Screen</summary>
        [DefaultMessage("Screen")]
        MessageString Screen { get; }

        /// <summary>Screens</summary>
        [DefaultMessage("Screens")]
        MessageString Screens { get; }

        /// <summary>Serial port</summary>
        [DefaultMessage("Serial port")]
        MessageString SerialPort { get; }

        /// <summary>Services manager beginning update</summary>
        [DefaultMessage("Services manager beginning update")]
        MessageString ServicesManagerBeginningUpdate { get; }

        /// <summary>Services manager finished update</summary>
        [DefaultMessage("Services manager finished update")]
        MessageString ServicesManagerFinishedUpdate { get; }

        /// <summary>Show all discovered devices</summary>
        [DefaultMessage("Show all discovered devices")]
        MessageString ShowAllDiscoveredDevices { get; }

        /// <summary>Ssw summary esm add new recorders</summary>
        [DefaultMessage("Ssw summary esm add new recorders")]
        MessageString SswSummaryEsmAddNewRecorders { get; }

        /// <summary>Ssw summary esm view modify</summary>
        [DefaultMessage("Ssw summary esm view modify")]
        MessageString SswSummaryEsmViewModify { get; }

        /// <summary>Ssw summary esm view remove existing recorders</summary>
        [DefaultMessage("Ssw summary esm view remove existing recorders")]
        MessageString SswSummaryEsmViewRemoveExistingRecorders { get; }

        /// <summary>Ssw summary groups modified</summary>
        [DefaultMessage("Ssw summary groups modified")]
        MessageString SswSummaryGroupsModified { get; }

        /// <summary>Ssw summary logical view add cameras to groups</summary>
        [DefaultMessage("Ssw summary logical view add cameras to groups")]
        MessageString SswSummaryLogicalViewAddCamerasToGroups { get; }

        /// <summary>Ssw summary logical view add monitors to groups</summary>
        [DefaultMessage("Ssw summary logical view add monitors to groups")]
        MessageString SswSummaryLogicalViewAddMonitorsToGroups { get; }

        /// <summary>Ssw summary logical view add new cameras</summary>
        [DefaultMessage("Ssw summary logical view add new cameras")]
        MessageString SswSummaryLogicalViewAddNewCameras { get; }

        /// <summary>Ssw summary logical view add new monitors</summary>
        [DefaultMessage("Ssw summary logical view add new monitors")]
        MessageString SswSummaryLogicalViewAddNewMonitors { get; }

        /// <summary>Ssw summary logical view modify</summary>
        [DefaultMessage("Ssw summary logical view modify")]
        MessageString SswSummaryLogicalViewModify { get; }

        /// <summary>Ssw summary logical view modify cameras monitors</summary>
        [DefaultMessage("Ssw summary logical view modify cameras monitors")]
        MessageString SswSummaryLogicalViewModifyCamerasMonitors { get; }

        /// <summary>Ssw summary logical view remove cameras from groups</summary>
        [DefaultMessage("Ssw summary logical view remove cameras from groups")]
        MessageString SswSummaryLogicalViewRemoveCamerasFromGroups { get; }

        /// <summary>Ssw summary logical view remove existing cameras</summary>
        [DefaultMessage("Ssw summary logical view remove existing cameras")]
        MessageString SswSummaryLogicalViewRemoveExistingCameras { get; }

        /// <summary>Ssw summary logical view remove existing monitors</summary>
        [DefaultMessage("Ssw summary logical view remove existing monitors")]
        MessageString SswSummaryLogicalViewRemoveExistingMonitors { get; }

        /// <summary>Ssw summary logical view remove monitors from groups</summary>
        [DefaultMessage("Ssw summary logical view remove monitors from groups")]
        MessageString SswSummaryLogicalViewRemoveMonitorsFromGroups { get; }

        /// <summary>Ssw summary physical view add devices to groups</summary>
        [DefaultMessage("Ssw summary physical view add devices to groups")]
        MessageString SswSummaryPhysicalViewAddDevicesToGroups { get; }

        /// <summary>Ssw summary physical view add new devices</summary>
        [DefaultMessage("Ssw summary physical view add new devices")]
        MessageString SswSummaryPhysicalViewAddNewDevices { get; }

        /// <summary>Ssw summary physical view add new screens</summary>
        [DefaultMessage("Ssw summary physical view add new screens")]
        MessageString SswSummaryPhysicalViewAddNewScreens { get; }

        /// <summary>Ssw summary physical view modify</summary>
        [DefaultMessage("Ssw summary physical view modify")]
        MessageString SswSummaryPhysicalViewModify { get; }

        /// <summary>Ssw summary physical view modify devices</summary>
        [DefaultMessage("Ssw summary physical view modify devices")]
        MessageString SswSummaryPhysicalViewModifyDevices { get; }

        /// <summary>Ssw summary physical view modify screens</summary>
        [DefaultMessage("Ssw summary physical view modify screens")]
        MessageString SswSummaryPhysicalViewModifyScreens { get; }

        /// <summary>Ssw summary physical view remove devices from groups</summary>
        [DefaultMessage("Ssw summary physical view remove devices from groups")]
        MessageString SswSummaryPhysicalViewRemoveDevicesFromGroups { get; }

        /// <summary>Ssw summary physical view remove existing devices</summary>
        [DefaultMessage("Ssw summary physical view remove existing devices")]
        MessageString SswSummaryPhysicalViewRemoveExistingDevices { get; }

        /// <summary>Ssw summary physical view remove existing screens</summary>
        [DefaultMessage("Ssw summary physical view remove existing screens")]
        MessageString SswSummaryPhysicalViewRemoveExistingScreens { get; }

        /// <summary>Ssw summary recorder num cameras to reassign</summary>
        [DefaultMessage("Ssw summary recorder num cameras to reassign")]
        MessageString SswSummaryRecorderNumCamerasToReassign { get; }

        /// <summary>Ssw summary recorder view create recorder groups</summary>
        [DefaultMessage("Ssw summary recorder view create recorder groups")]
        MessageString SswSummaryRecorderViewCreateRecorderGroups { get; }

        /// <summary>Ssw summary recorder view locations to add</summary>
        [DefaultMessage("Ssw summary recorder view locations to add")]
        MessageString SswSummaryRecorderViewLocationsToAdd { get; }

        /// <summary>Ssw summary recorder view locations to remove</summary>
        [DefaultMessage("Ssw summary recorder view locations to remove")]
        MessageString SswSummaryRecorderViewLocationsToRemove { get; }

        /// <summary>Ssw summary recorder view locations to update</summary>
        [DefaultMessage("Ssw summary recorder view locations to update")]
        MessageString SswSummaryRecorderViewLocationsToUpdate { get; }

        /// <summary>Ssw summary recorder view modify</summary>
        [DefaultMessage("Ssw summary recorder view modify")]
        MessageString SswSummaryRecorderViewModify { get; }

        /// <summary>Ssw summary recorder view split recorder groups</summary>
        [DefaultMessage("Ssw summary recorder view split recorder groups")]
        MessageString SswSummaryRecorderViewSplitRecorderGroups { get; }

        /// <summary>Sub level maps</summary>
        [DefaultMessage("Sub level maps")]
        MessageString SubLevelMaps { get; }

        /// <summary>Tampered</summary>
        [DefaultMessage("Tampered")]
        MessageString Tampered { get; }

        /// <summary>Time synchronization</summary>
        [DefaultMessage("Time synchronization")]
        MessageString TimeSynchronization { get; }

        /// <summary>Top level maps</summary>
        [DefaultMessage("Top level maps")]
        MessageString TopLevelMaps { get; }

        /// <summary>Tour</summary>
        [DefaultMessage("Tour")]
        MessageString Tour { get; }

        /// <summary>Tree multisite</summary>
        [DefaultMessage("Tree multisite")]
        MessageString TreeMultisite { get; }

        /// <summary>Unassigned recorders node</summary>
        [DefaultMessage("Unassigned recorders node")]
        MessageString UnassignedRecordersNode { get; }

        /// <summary>Unavailable</summary>
        [DefaultMessage("Unavailable")]
        MessageString Unavailable { get; }

        /// <summary>Undefined</summary>
        [DefaultMessage("Undefined")]
        MessageString Undefined { get; }

        /// <summary>Unit not found or unreachable</summary>
        [DefaultMessage("Unit not found or unreachable")]
        MessageString UnitNotFoundOrUnreachable { get; }

        /// <summary>Unknown</summary>
        [DefaultMessage("Unknown")]
        MessageString Unknown { get; }

        /// <summary>VSIP</summary>
        [DefaultMessage("VSIP")]
        MessageString VSIP { get; }

        /// <summary>Video output</summary>
        [DefaultMessage("Video output")]
        MessageString VideoOutput { get; }

        /// <summary>Video source</summary>
        [DefaultMessage("Video source")]
        MessageString VideoSource { get; }

        /// <summary>Vm cannot update video outputs</summary>
        [DefaultMessage("Vm cannot update video outputs")]
        MessageString VmCannotUpdateVideoOutputs { get; }

        /// <summary>Vm settings 61</summary>
        [DefaultMessage("Vm settings 61")]
        MessageString VmSettings_61 { get; }

        /// <summary>Warning</summary>
        [DefaultMessage("Warning")]
        MessageString Warning { get; }
    }

    /// <summary>The warnings.</summary>
    [MessageInterfaceInternal]
    public interface IWarningStrings
    {
        /// <summary>{0} cannot be renamed.</summary>
        [DefaultMessage("{0} cannot be renamed.")]
        MessageString CannotRenameSelectedItem { get; }

        /// <summary>This custom event is used by these scenarios: {0}</summary>
        [DefaultMessage("This custom event is used by these scenarios:\n{0}")]
        MessageString CustomEventImpactManyScenarios { get; }

        /// <summary>This custom event is used by the scenario {0}.</summary>
        [DefaultMessage("This custom event is used by the scenario {0}.")]
        MessageString CustomEventImpactOneScenario { get; }

        /// <summary>No configured recorder</summary>
        [DefaultMessage("No configured recorder")]
        MessageString NoConfiguredRecorder { get; }

        /// <summary>Recorder cannot be removed</summary>
        [DefaultMessage("Recorder cannot be removed")]
        MessageString RecorderCannotBeRemoved { get; }

        /// <summary>Recorder not found</summary>
        [DefaultMessage("Recorder not found")]
        MessageString RecorderNotFound { get; }

        /// <summary>Recorder property bag null</summary>
        [DefaultMessage("Recorder property bag null")]
        MessageString RecorderPropertyBagNull { get; }

        /// <summary>The serial port of keyboard {0} is already used by camera {1}.</summary>
        [DefaultMessage("The serial port of keyboard {0} is already used by camera {1}.")]
        MessageString SerialPortOnKeyboardAlreadyUsedByCamera { get; }
    }
}

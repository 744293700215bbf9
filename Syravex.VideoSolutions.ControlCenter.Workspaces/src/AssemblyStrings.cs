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
        /// <summary>The value of this field is not valid.</summary>
        [DefaultMessage("The value of this field is not valid.")]
        MessageString InvalidValueInField { get; }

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

        /// <summary>The settings could not be saved on at least one device.</summary>
        [DefaultMessage("The settings could not be saved on at least one device.")]
        MessageString UnableToSaveOnAtLeastOneDevice { get; }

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
        /// <summary>See {0} and {1} in {2} for details.</summary>
        [DefaultMessage("See {0} and {1} in {2} for details.")]
        MessageString DetailedMessage { get; }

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
        /// <summary>Cameras above this resolution use the high resolution settings.</summary>
        [DefaultMessage("Cameras above this resolution use the high resolution settings.")]
        MessageString AboveResolutionThreshold { get; }

        /// <summary>adaptor(s)</summary>
        [DefaultMessage("adaptor(s)")]
        MessageString Adaptor { get; }

        /// <summary>Add</summary>
        [DefaultMessage("Add")]
        MessageString AddButton { get; }

        /// <summary>Advanced</summary>
        [DefaultMessage("Advanced")]
        MessageString Advanced { get; }

        /// <summary>Alarm Options</summary>
        [DefaultMessage("Alarm Options")]
        MessageString AlarmOptions { get; }

        /// <summary>All Recipient Groups</summary>
        [DefaultMessage("All Recipient Groups")]
        MessageString AllRecipientGroupsNode { get; }

        /// <summary>All Workstations</summary>
        [DefaultMessage("All Workstations")]
        MessageString AllWorkstationsNode { get; }

        /// <summary>Application</summary>
        [DefaultMessage("Application")]
        MessageString Application { get; }

        /// <summary>Changing the mapping changes the rights of the directory users of this group. Continue?</summary>
        [DefaultMessage("Changing the mapping changes the rights of the directory users of this group. Continue?")]
        MessageString AskChangeGroupMapping { get; }

        /// <summary>Delete the selected coverage?</summary>
        [DefaultMessage("Delete the selected coverage?")]
        MessageString AskDeleteCoverage { get; }

        /// <summary>The changes have not been applied and will be lost. Synchronize anyway?</summary>
        [DefaultMessage("The changes have not been applied and will be lost.\nSynchronize anyway?")]
        MessageString AskProceedMss { get; }

        /// <summary>The changes have not been applied. Apply them now?</summary>
        [DefaultMessage("The changes have not been applied. Apply them now?")]
        MessageString AskToSaveChanges { get; }

        /// <summary>Assignment</summary>
        [DefaultMessage("Assignment")]
        MessageString Assignment { get; }

        /// <summary>Keyboards</summary>
        [DefaultMessage("Keyboards")]
        MessageString AssignmentPage_KeyboardsName { get; }

        /// <summary>Users</summary>
        [DefaultMessage("Users")]
        MessageString AssignmentPage_UsersName { get; }

        /// <summary>A site must belong to at least one site group.</summary>
        [DefaultMessage("A site must belong to at least one site group.")]
        MessageString AtLeasetOneSiteGroup { get; }

        /// <summary>The camera tampering settings of all the cameras will be changed. Continue?</summary>
        [DefaultMessage("The camera tampering settings of all the cameras will be changed. Continue?")]
        MessageString BeforeApplyingCTGlobalSettings { get; }

        /// <summary>Blank</summary>
        [DefaultMessage("Blank")]
        MessageString BlankTemplate { get; }

        /// <summary>Cancel</summary>
        [DefaultMessage("Cancel")]
        MessageString Cancel { get; }

        /// <summary>Apply</summary>
        [DefaultMessage("Apply")]
        MessageString Apply { get; }

        /// <summary>Adaptors</summary>
        [DefaultMessage("Adaptors")]
        MessageString Adaptors { get; }

        /// <summary>Alarm monitor group</summary>
        [DefaultMessage("Alarm monitor group")]
        MessageString AlarmMonitorGroup { get; }

        /// <summary>All Keyboards</summary>
        [DefaultMessage("All Keyboards")]
        MessageString AllKeyboardsNode_61 { get; }

        /// <summary>All Output Relays</summary>
        [DefaultMessage("All Output Relays")]
        MessageString AllOutputRelaysNode { get; }

        /// <summary>All Salvos</summary>
        [DefaultMessage("All Salvos")]
        MessageString AllSalvosNode { get; }

        /// <summary>All Tours</summary>
        [DefaultMessage("All Tours")]
        MessageString AllToursNode { get; }

        /// <summary>All Users</summary>
        [DefaultMessage("All Users")]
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

        /// <summary>This group cannot be deleted.</summary>
        [DefaultMessage("This group cannot be deleted.")]
        MessageString CannotDeleteThatGroup { get; }

        /// <summary>This recipient group cannot be deleted.</summary>
        [DefaultMessage("This recipient group cannot be deleted.")]
        MessageString CannotDeleteThatRecipientGroup { get; }

        /// <summary>This workstation cannot be deleted.</summary>
        [DefaultMessage("This workstation cannot be deleted.")]
        MessageString CannotDeleteThatWorkstation { get; }

        /// <summary>The user could not be deleted.</summary>
        [DefaultMessage("The user could not be deleted.")]
        MessageString CannotDeleteUser { get; }

        /// <summary>This keyboard cannot be taken out of this group.</summary>
        [DefaultMessage("This keyboard cannot be taken out of this group.")]
        MessageString CannotDetachThatKeyboard { get; }

        /// <summary>A global group cannot be dissociated from its site group.</summary>
        [DefaultMessage("A global group cannot be dissociated from its site group.")]
        MessageString CannotDissociateGlobalGroup { get; }

        /// <summary>Items of different kinds cannot be edited together.</summary>
        [DefaultMessage("Items of different kinds cannot be edited together.")]
        MessageString CannotEditDifferentItems { get; }

        /// <summary>This item cannot be edited.</summary>
        [DefaultMessage("This item cannot be edited.")]
        MessageString CannotEditItem { get; }

        /// <summary>Several items cannot be edited at once.</summary>
        [DefaultMessage("Several items cannot be edited at once.")]
        MessageString CannotEditManyItems { get; }

        /// <summary>This group cannot be edited.</summary>
        [DefaultMessage("This group cannot be edited.")]
        MessageString CannotEditThatGroup { get; }

        /// <summary>The privileges of a user come from its groups; change them on the groups.</summary>
        [DefaultMessage("The privileges of a user come from its groups; change them on the groups.")]
        MessageString CannotModifyMemberPrivileges { get; }

        /// <summary>Cannot remove live recorder</summary>
        [DefaultMessage("Cannot remove live recorder")]
        MessageString CannotRemoveLiveRecorder { get; }

        /// <summary>The user {0} cannot be removed from the group {1}.</summary>
        [DefaultMessage("The user {0} cannot be removed from the group {1}.")]
        MessageString CannotRemoveThatUserFromThatGroup { get; }

        /// <summary>The user could not be removed from the group.</summary>
        [DefaultMessage("The user could not be removed from the group.")]
        MessageString CannotRemoveUserFromGroup { get; }

        /// <summary>The data could not be saved.</summary>
        [DefaultMessage("The data could not be saved.")]
        MessageString CannotSaveData { get; }

        /// <summary>The permission {0} is inherited and cannot be cleared here.</summary>
        [DefaultMessage("The permission {0} is inherited and cannot be cleared here.")]
        MessageString CannotUncheckSiteGroupPermission { get; }

        /// <summary>Cannot validate group mapping</summary>
        [DefaultMessage("Cannot validate group mapping")]
        MessageString CannotValidateGroupMapping { get; }

        /// <summary>The compatibility of the site versions cannot be determined.</summary>
        [DefaultMessage("The compatibility of the site versions cannot be determined.")]
        MessageString CantDetermineSiteVersionCompatibility { get; }

        /// <summary>Enter both the latitude and the longitude, or neither.</summary>
        [DefaultMessage("Enter both the latitude and the longitude, or neither.")]
        MessageString CantHaveOnlyOneLogLat { get; }

        /// <summary>Circular tour reference</summary>
        [DefaultMessage("Circular tour reference")]
        MessageString CircularTourReference { get; }

        /// <summary>Clear all days</summary>
        [DefaultMessage("Clear all days")]
        MessageString ClearAllDays { get; }

        /// <summary>Clear all weekdays</summary>
        [DefaultMessage("Clear all weekdays")]
        MessageString ClearAllWeekdays { get; }

        /// <summary>Clear highlighted day</summary>
        [DefaultMessage("Clear highlighted day")]
        MessageString ClearHighlightedDay { get; }

        /// <summary>Computer</summary>
        [DefaultMessage("Computer")]
        MessageString Computer { get; }

        /// <summary>Changing where motion is detected restarts the detection on every camera. Continue?</summary>
        [DefaultMessage("Changing where motion is detected restarts the detection on every camera.\nContinue?")]
        MessageString ConfirmActivityDetectionChange { get; }

        /// <summary>Delete the {0} selected global group(s)?</summary>
        [DefaultMessage("Delete the {0} selected global group(s)?")]
        MessageString ConfirmDeleteGlobalGroup { get; }

        /// <summary>Delete the {0} selected item(s)?</summary>
        [DefaultMessage("Delete the {0} selected item(s)?")]
        MessageString ConfirmDeleteItem { get; }

        /// <summary>Delete the site {0}?</summary>
        [DefaultMessage("Delete the site {0}?")]
        MessageString ConfirmDeleteSite { get; }

        /// <summary>Delete the {0} selected site group(s)?</summary>
        [DefaultMessage("Delete the {0} selected site group(s)?")]
        MessageString ConfirmDeleteSiteGroup { get; }

        /// <summary>Delete the group {0}?</summary>
        [DefaultMessage("Delete the group {0}?")]
        MessageString ConfirmGroupRemoval { get; }

        /// <summary>Remove the keyboard {0} from the group {1}?</summary>
        [DefaultMessage("Remove the keyboard {0} from the group {1}?")]
        MessageString ConfirmKeyboardRemoval { get; }

        /// <summary>Delete the recipient group {0}?</summary>
        [DefaultMessage("Delete the recipient group {0}?")]
        MessageString ConfirmRecipientGroupRemoval { get; }

        /// <summary>Remove the notifications of the selected devices?</summary>
        [DefaultMessage("Remove the notifications of the selected devices?")]
        MessageString ConfirmRemoveNotificationSubscriber { get; }

        /// <summary>Close the selected sessions?</summary>
        [DefaultMessage("Close the selected sessions?")]
        MessageString ConfirmRemoveSession { get; }

        /// <summary>Turn the push notification service off?</summary>
        [DefaultMessage("Turn the push notification service off?")]
        MessageString ConfirmTurnOffPushNotificationService { get; }

        /// <summary>Delete the workstation {0}?</summary>
        [DefaultMessage("Delete the workstation {0}?")]
        MessageString ConfirmWorkstationRemoval { get; }

        /// <summary>Connection parameters invalid</summary>
        [DefaultMessage("Connection parameters invalid")]
        MessageString ConnectionParametersInvalid { get; }

        /// <summary>Connection type</summary>
        [DefaultMessage("Connection type")]
        MessageString ConnectionType { get; }

        /// <summary>Control Center</summary>
        [DefaultMessage("Control Center")]
        MessageString ControlCenter { get; }

        /// <summary>Control center not ready</summary>
        [DefaultMessage("Control center not ready")]
        MessageString ControlCenterNotReady { get; }

        /// <summary>The multi-site data could not be loaded.</summary>
        [DefaultMessage("The multi-site data could not be loaded.")]
        MessageString CouldNotLoadMssData { get; }

        /// <summary>Coverage</summary>
        [DefaultMessage("Coverage")]
        MessageString Coverage { get; }

        /// <summary>The coverage overlaps another one.</summary>
        [DefaultMessage("The coverage overlaps another one.")]
        MessageString CoverageConflict { get; }

        /// <summary>Name:</summary>
        [DefaultMessage("Name:")]
        MessageString CoverageName { get; }

        /// <summary>The end of a coverage must come after its start.</summary>
        [DefaultMessage("The end of a coverage must come after its start.")]
        MessageString CoverageOrderedTimes { get; }

        /// <summary>Coverages</summary>
        [DefaultMessage("Coverages")]
        MessageString Coverages { get; }

        /// <summary>Start from:</summary>
        [DefaultMessage("Start from:")]
        MessageString CoverageTemplate { get; }

        /// <summary>Created</summary>
        [DefaultMessage("Created")]
        MessageString Created { get; }

        /// <summary>Credentials error</summary>
        [DefaultMessage("Credentials error")]
        MessageString CredentialsError { get; }

        /// <summary>The current site has been removed from the multi-site system.</summary>
        [DefaultMessage("The current site has been removed from the multi-site system.")]
        MessageString CurrentSiteHasBeenRemoved { get; }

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

        /// <summary>Dependencies</summary>
        [DefaultMessage("Dependencies")]
        MessageString Dependencies { get; }

        /// <summary>Device</summary>
        [DefaultMessage("Device")]
        MessageString Device { get; }

        /// <summary>Device belongs to foreign site</summary>
        [DefaultMessage("Device belongs to foreign site")]
        MessageString DeviceBelongsToForeignSite { get; }

        /// <summary>Disabling camera tampering on all cameras...</summary>
        [DefaultMessage("Disabling camera tampering on all cameras...")]
        MessageString DisablingCTOnAllCameras { get; }

        /// <summary>Discovery unsafe</summary>
        [DefaultMessage("Discovery unsafe")]
        MessageString DiscoveryUnsafe { get; }

        /// <summary>Dual screen first not DVI</summary>
        [DefaultMessage("Dual screen first not DVI")]
        MessageString DualScreenFirstNotDVI { get; }

        /// <summary>Duplicate connectors</summary>
        [DefaultMessage("Duplicate connectors")]
        MessageString DuplicateConnectors { get; }

        /// <summary>The e-mail address is not valid.</summary>
        [DefaultMessage("The e-mail address is not valid.")]
        MessageString EmailInvalid { get; }

        /// <summary>Enabling camera tampering on all cameras...</summary>
        [DefaultMessage("Enabling camera tampering on all cameras...")]
        MessageString EnablingCTOnAllCameras { get; }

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

        /// <summary>must be an even number.</summary>
        [DefaultMessage("must be an even number.")]
        MessageString EvenValueExpected { get; }

        /// <summary>Explorer</summary>
        [DefaultMessage("Explorer")]
        MessageString Explorer { get; }

        /// <summary>Current Site</summary>
        [DefaultMessage("Current Site")]
        MessageString ExplorerCurrentSite { get; }

        /// <summary>Site Groups</summary>
        [DefaultMessage("Site Groups")]
        MessageString ExplorerSiteGroups { get; }

        /// <summary>Sites Management</summary>
        [DefaultMessage("Sites Management")]
        MessageString ExplorerSitesManagement { get; }

        /// <summary>User Groups</summary>
        [DefaultMessage("User Groups")]
        MessageString ExplorerUserGroups { get; }

        /// <summary>The camera tampering settings could not be applied on these services:</summary>
        [DefaultMessage("The camera tampering settings could not be applied on these services:")]
        MessageString FailedToApplyCTSettingsOnServices { get; }

        /// <summary>The video standard could not be changed.</summary>
        [DefaultMessage("The video standard could not be changed.")]
        MessageString FailedToChangeVideoStandard { get; }

        /// <summary>Failover group</summary>
        [DefaultMessage("Failover group")]
        MessageString FailoverGroup { get; }

        /// <summary>File output</summary>
        [DefaultMessage("File output")]
        MessageString FileOutput { get; }

        /// <summary>Full time</summary>
        [DefaultMessage("Full time")]
        MessageString FullTimeTemplate { get; }

        /// <summary>Fully discovered</summary>
        [DefaultMessage("Fully discovered")]
        MessageString FullyDiscovered { get; }

        /// <summary>General</summary>
        [DefaultMessage("General")]
        MessageString General { get; }

        /// <summary>General settings</summary>
        [DefaultMessage("General settings")]
        MessageString GeneralSettings { get; }

        /// <summary>Global settings</summary>
        [DefaultMessage("Global settings")]
        MessageString GlobalSettings { get; }

        /// <summary>Global user</summary>
        [DefaultMessage("Global user")]
        MessageString GlobalUserType { get; }

        /// <summary>Group {0}</summary>
        [DefaultMessage("Group {0}")]
        MessageString GroupEditorTitle { get; }

        /// <summary>The directory group {0} does not exist.</summary>
        [DefaultMessage("The directory group {0} does not exist.")]
        MessageString GroupMappingDoesNotExist { get; }

        /// <summary>The directory group {0} was found.</summary>
        [DefaultMessage("The directory group {0} was found.")]
        MessageString GroupMappingExists { get; }

        /// <summary>Health Check</summary>
        [DefaultMessage("Health Check")]
        MessageString HealthCheck { get; }

        /// <summary>Important</summary>
        [DefaultMessage("Important")]
        MessageString ImportantWarningTitle { get; }

        /// <summary>In progress</summary>
        [DefaultMessage("In progress")]
        MessageString InProgress { get; }

        /// <summary>You do not have the privileges for this operation.</summary>
        [DefaultMessage("You do not have the privileges for this operation.")]
        MessageString InsufficientPrivilegesOperation { get; }

        /// <summary>In use</summary>
        [DefaultMessage("In use")]
        MessageString InUse { get; }

        /// <summary>Infrastructure</summary>
        [DefaultMessage("Infrastructure")]
        MessageString Infrastructure { get; }

        /// <summary>Initial connection</summary>
        [DefaultMessage("Initial connection")]
        MessageString InitialConnection { get; }

        /// <summary>The name holds characters that are not allowed.</summary>
        [DefaultMessage("The name holds characters that are not allowed.")]
        MessageString InvalidCharacters { get; }

        /// <summary>Invalid decoder discovery mode</summary>
        [DefaultMessage("Invalid decoder discovery mode")]
        MessageString InvalidDecoderDiscoveryMode { get; }

        /// <summary>Invalid ip address apipa</summary>
        [DefaultMessage("Invalid ip address apipa")]
        MessageString InvalidIpAddressApipa { get; }

        /// <summary>The latitude must be a number from -90 to 90.</summary>
        [DefaultMessage("The latitude must be a number from -90 to 90.")]
        MessageString InvalidLatitude { get; }

        /// <summary>The longitude must be a number from -180 to 180.</summary>
        [DefaultMessage("The longitude must be a number from -180 to 180.")]
        MessageString InvalidLongitude { get; }

        /// <summary>The bandwidth cannot exceed the total bandwidth of {0}.</summary>
        [DefaultMessage("The bandwidth cannot exceed the total bandwidth of {0}.")]
        MessageString InvalidMaxBandwidthGreaterThanTotalBandwidth { get; }

        /// <summary>The bandwidth must be from {0} to {1}.</summary>
        [DefaultMessage("The bandwidth must be from {0} to {1}.")]
        MessageString InvalidMaxBandwidthValue { get; }

        /// <summary>Invalid parameters error</summary>
        [DefaultMessage("Invalid parameters error")]
        MessageString InvalidParametersError { get; }

        /// <summary>The port is reserved; choose a port above 1023.</summary>
        [DefaultMessage("The port is reserved; choose a port above 1023.")]
        MessageString InvalidPortRange { get; }

        /// <summary>Invalid receiver mode</summary>
        [DefaultMessage("Invalid receiver mode")]
        MessageString InvalidReceiverMode { get; }

        /// <summary>Invalid vsip port</summary>
        [DefaultMessage("Invalid vsip port")]
        MessageString InvalidVsipPort { get; }

        /// <summary>Keyboard</summary>
        [DefaultMessage("Keyboard")]
        MessageString Keyboard { get; }

        /// <summary>Keyboard {0}</summary>
        [DefaultMessage("Keyboard {0}")]
        MessageString KeyboardEditorTitle { get; }

        /// <summary>The keyboard needs a name.</summary>
        [DefaultMessage("The keyboard needs a name.")]
        MessageString KeyboardNameEmpty { get; }

        /// <summary>Keyboard protocol</summary>
        [DefaultMessage("Keyboard protocol")]
        MessageString KeyboardProtocol { get; }

        /// <summary>Loading...</summary>
        [DefaultMessage("Loading...")]
        MessageString Loading { get; }

        /// <summary>Locations</summary>
        [DefaultMessage("Locations")]
        MessageString Locations { get; }

        /// <summary>Logical</summary>
        [DefaultMessage("Logical")]
        MessageString Logical { get; }

        /// <summary>Logical view node</summary>
        [DefaultMessage("Logical view node")]
        MessageString LogicalViewNode { get; }

        /// <summary>The user name or the password is not valid.</summary>
        [DefaultMessage("The user name or the password is not valid.")]
        MessageString LoginRefused { get; }

        /// <summary>Login time</summary>
        [DefaultMessage("Login time")]
        MessageString LoginTime { get; }

        /// <summary>Control Center - Log in</summary>
        [DefaultMessage("Control Center - Log in")]
        MessageString LoginTitle { get; }

        /// <summary>Logs</summary>
        [DefaultMessage("Logs")]
        MessageString Logs { get; }

        /// <summary>Mail server</summary>
        [DefaultMessage("Mail server")]
        MessageString MailServer { get; }

        /// <summary>IP address</summary>
        [DefaultMessage("IP address")]
        MessageString MailServerIPAddress { get; }

        /// <summary>A recipient group cannot have more filters.</summary>
        [DefaultMessage("A recipient group cannot have more filters.")]
        MessageString MaxFiltersPerRecipientGroupReached { get; }

        /// <summary>The system cannot have more groups.</summary>
        [DefaultMessage("The system cannot have more groups.")]
        MessageString MaxGroupsReached { get; }

        /// <summary>The system cannot have more recipient groups.</summary>
        [DefaultMessage("The system cannot have more recipient groups.")]
        MessageString MaxRecipientGroupsReached { get; }

        /// <summary>The system cannot have more users.</summary>
        [DefaultMessage("The system cannot have more users.")]
        MessageString MaxUsersReached { get; }

        /// <summary>The system cannot have more workstations.</summary>
        [DefaultMessage("The system cannot have more workstations.")]
        MessageString MaxWorkstationsReached { get; }

        /// <summary>Media disks</summary>
        [DefaultMessage("Media disks")]
        MessageString MediaDisks { get; }

        /// <summary>MB/s</summary>
        [DefaultMessage("MB/s")]
        MessageString MegabytePerSecond { get; }

        /// <summary>Members</summary>
        [DefaultMessage("Members")]
        MessageString Members { get; }

        /// <summary>The period must be from {0} minutes to {1} hours.</summary>
        [DefaultMessage("The period must be from {0} minutes to {1} hours.")]
        MessageString MinMaxSyncPeriod { get; }

        /// <summary>(minutes:seconds)</summary>
        [DefaultMessage("(minutes:seconds)")]
        MessageString MinutesSeconds { get; }

        /// <summary>(at least 00:30)</summary>
        [DefaultMessage("(at least 00:30)")]
        MessageString MinValuePTZLeaseTime { get; }

        /// <summary>Missing parameters error</summary>
        [DefaultMessage("Missing parameters error")]
        MessageString MissingParametersError { get; }

        /// <summary>Monitor</summary>
        [DefaultMessage("Monitor")]
        MessageString Monitor { get; }

        /// <summary>Monitors</summary>
        [DefaultMessage("Monitors")]
        MessageString Monitors { get; }

        /// <summary>Motion Detection</summary>
        [DefaultMessage("Motion Detection")]
        MessageString MotionDetectionTab { get; }

        /// <summary>The multi-site server cannot update its database.</summary>
        [DefaultMessage("The multi-site server cannot update its database.")]
        MessageString MssCannotUpdateDatabase { get; }

        /// <summary>This site will leave the multi-site server. Continue?</summary>
        [DefaultMessage("This site will leave the multi-site server.\nContinue?")]
        MessageString MssConfirmLeave { get; }

        /// <summary>The multi-site server {0}:{1} could not be reached.</summary>
        [DefaultMessage("The multi-site server {0}:{1} could not be reached.")]
        MessageString MssConnectionFailed { get; }

        /// <summary>The version of the multi-site server {0}:{1} is not compatible with this site.</summary>
        [DefaultMessage("The version of the multi-site server {0}:{1} is not compatible with this site.")]
        MessageString MssIncompatibleVersions { get; }

        /// <summary>The multi-site settings are not valid.</summary>
        [DefaultMessage("The multi-site settings are not valid.")]
        MessageString MssInvalidParameters { get; }

        /// <summary>The site ID is not valid.</summary>
        [DefaultMessage("The site ID is not valid.")]
        MessageString MssInvalidSiteId { get; }

        /// <summary>The site joined the multi-site server. Log in again to see its data.</summary>
        [DefaultMessage("The site joined the multi-site server.\nLog in again to see its data.")]
        MessageString MssLoginBack { get; }

        /// <summary>A monitor ID of this site is above the site base ID.</summary>
        [DefaultMessage("A monitor ID of this site is above the site base ID.")]
        MessageString MssMonitorIdClash { get; }

        /// <summary>The multi-site server was not found.</summary>
        [DefaultMessage("The multi-site server was not found.")]
        MessageString MssNotFound { get; }

        /// <summary>The site ID must be a whole number.</summary>
        [DefaultMessage("The site ID must be a whole number.")]
        MessageString MssNotIntegerSiteId { get; }

        /// <summary>This site is not a member of the multi-site server {0}:{1}.</summary>
        [DefaultMessage("This site is not a member of the multi-site server {0}:{1}.")]
        MessageString MssNotMssMember { get; }

        /// <summary>The multi-site server port is needed.</summary>
        [DefaultMessage("The multi-site server port is needed.")]
        MessageString MssPortNotEmpty { get; }

        /// <summary>The multi-site server refused the operation.</summary>
        [DefaultMessage("The multi-site server refused the operation.")]
        MessageString MssRefusedOperation { get; }

        /// <summary>The multi-site server name is needed.</summary>
        [DefaultMessage("The multi-site server name is needed.")]
        MessageString MssServerNameNotEmpty { get; }

        /// <summary>The site ID is already in use.</summary>
        [DefaultMessage("The site ID is already in use.")]
        MessageString MssSiteIdAlreadyInUse { get; }

        /// <summary>The site ID must be at least {0}.</summary>
        [DefaultMessage("The site ID must be at least {0}.")]
        MessageString MssSiteIdSmallerThanMonitor { get; }

        /// <summary>The synchronization could not be started.</summary>
        [DefaultMessage("The synchronization could not be started.")]
        MessageString MssSyncUnknownError { get; }

        /// <summary>The multi-site server reported an error.</summary>
        [DefaultMessage("The multi-site server reported an error.")]
        MessageString MssUnknownError { get; }

        /// <summary>The passkey of the multi-site server {0}:{1} is wrong.</summary>
        [DefaultMessage("The passkey of the multi-site server {0}:{1} is wrong.")]
        MessageString MssWrongPasskey { get; }

        /// <summary>The start address {0} leaves few addresses for the streams. Continue?</summary>
        [DefaultMessage("The start address {0} leaves few addresses for the streams.\nContinue?")]
        MessageString MulticastStartAddressWarningBelow { get; }

        /// <summary>Multicast start address</summary>
        [DefaultMessage("Multicast start address")]
        MessageString MulticastStartAddressWarningDialogTitle { get; }

        /// <summary>Only {0} streams can be sent from this start address.</summary>
        [DefaultMessage("Only {0} streams can be sent from this start address.")]
        MessageString MulticastStartAddressWarningNumberOfStreams { get; }

        /// <summary>Changing multicast needs the servers to restart. Continue?</summary>
        [DefaultMessage("Changing multicast needs the servers to restart.\nContinue?")]
        MessageString MulticastStateChange63 { get; }

        /// <summary>The multicast address must be from {0} to {1}.</summary>
        [DefaultMessage("The multicast address must be from {0} to {1}.")]
        MessageString MulticastValidIPAddressRange { get; }

        /// <summary>Connection failed</summary>
        [DefaultMessage("Connection failed")]
        MessageString MultiSiteError_ConnectionFailed { get; }

        /// <summary>Error {0}</summary>
        [DefaultMessage("Error {0}")]
        MessageString MultiSiteError_GenericError { get; }

        /// <summary>Incompatible versions</summary>
        [DefaultMessage("Incompatible versions")]
        MessageString MultiSiteError_IncompatibleVersions { get; }

        /// <summary>Last synchronization: {0}</summary>
        [DefaultMessage("Last synchronization: {0}")]
        MessageString MultiSiteError_LastSync { get; }

        /// <summary>Monitor ID above the site base ID</summary>
        [DefaultMessage("Monitor ID above the site base ID")]
        MessageString MultiSiteError_MonitorIdAboveBaseSiteId { get; }

        /// <summary>Multi-site server not found</summary>
        [DefaultMessage("Multi-site server not found")]
        MessageString MultiSiteError_MssNotFound { get; }

        /// <summary>Not synchronized since {0}</summary>
        [DefaultMessage("Not synchronized since {0}")]
        MessageString MultiSiteError_SiteNotSynchronized { get; }

        /// <summary>Wrong passkey</summary>
        [DefaultMessage("Wrong passkey")]
        MessageString MultiSiteError_WrongPasskey { get; }

        /// <summary>Enter the name of the computer.</summary>
        [DefaultMessage("Enter the name of the computer.")]
        MessageString MustEnterComputerName { get; }

        /// <summary>Enter a password.</summary>
        [DefaultMessage("Enter a password.")]
        MessageString MustProvideAPassword { get; }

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

        /// <summary>Never</summary>
        [DefaultMessage("Never")]
        MessageString Never { get; }

        /// <summary>New coverage</summary>
        [DefaultMessage("New coverage")]
        MessageString NewCoverage { get; }

        /// <summary>New devices</summary>
        [DefaultMessage("New devices")]
        MessageString NewDevices { get; }

        /// <summary>New</summary>
        [DefaultMessage("New")]
        MessageString NewEntity { get; }

        /// <summary>New global group {0}</summary>
        [DefaultMessage("New global group {0}")]
        MessageString NewGlobalGroup { get; }

        /// <summary>New global user {0}</summary>
        [DefaultMessage("New global user {0}")]
        MessageString NewGlobalUser { get; }

        /// <summary>New group {0}</summary>
        [DefaultMessage("New group {0}")]
        MessageString NewGroup { get; }

        /// <summary>New monitor group</summary>
        [DefaultMessage("New monitor group")]
        MessageString NewMonitorGroup { get; }

        /// <summary>New recipient group {0}</summary>
        [DefaultMessage("New recipient group {0}")]
        MessageString NewRecipientGroup { get; }

        /// <summary>New site group {0}</summary>
        [DefaultMessage("New site group {0}")]
        MessageString NewSiteGroup { get; }

        /// <summary>New user {0}</summary>
        [DefaultMessage("New user {0}")]
        MessageString NewUser { get; }

        /// <summary>New workstation {0}</summary>
        [DefaultMessage("New workstation {0}")]
        MessageString NewWorkstation { get; }

        /// <summary>Control Center</summary>
        [DefaultMessage("Control Center")]
        MessageString Nextiva { get; }

        /// <summary>Nextiva site</summary>
        [DefaultMessage("Nextiva site")]
        MessageString NextivaSite { get; }

        /// <summary>Nothing to edit.</summary>
        [DefaultMessage("Nothing to edit.")]
        MessageString NoEntityToEdit { get; }

        /// <summary>No help file was found: {0}</summary>
        [DefaultMessage("No help file was found: {0}")]
        MessageString NoHelpFileFound { get; }

        /// <summary>Select an item to edit it.</summary>
        [DefaultMessage("Select an item to edit it.")]
        MessageString NoItemToEdit { get; }

        /// <summary>Unknown</summary>
        [DefaultMessage("Unknown")]
        MessageString NoMssVersion { get; }

        /// <summary>Several items cannot be edited at once.</summary>
        [DefaultMessage("Several items cannot be edited at once.")]
        MessageString NoMultipleEdit { get; }

        /// <summary>Notifications</summary>
        [DefaultMessage("Notifications")]
        MessageString NotificationCount { get; }

        /// <summary>Type</summary>
        [DefaultMessage("Type")]
        MessageString NotificationType { get; }

        /// <summary>No video sent to ESM</summary>
        [DefaultMessage("No video sent to ESM")]
        MessageString NoVideoSentToESM { get; }

        /// <summary>Not supported</summary>
        [DefaultMessage("Not supported")]
        MessageString NotSupported { get; }

        /// <summary>The recipient group needs a name.</summary>
        [DefaultMessage("The recipient group needs a name.")]
        MessageString NullRecipientGroupName { get; }

        /// <summary>OK</summary>
        [DefaultMessage("OK")]
        MessageString Ok { get; }

        /// <summary>OSD</summary>
        [DefaultMessage("OSD")]
        MessageString OSD { get; }

        /// <summary>Partially discovered</summary>
        [DefaultMessage("Partially discovered")]
        MessageString PartiallyDiscovered { get; }

        /// <summary>Some users could not be loaded; the list is partial.</summary>
        [DefaultMessage("Some users could not be loaded; the list is partial.")]
        MessageString PartialUsersView { get; }

        /// <summary>The passkey is needed.</summary>
        [DefaultMessage("The passkey is needed.")]
        MessageString PasskeyNotEmpty { get; }

        /// <summary>The password cannot be empty.</summary>
        [DefaultMessage("The password cannot be empty.")]
        MessageString PasswordCannotBeEmpty { get; }

        /// <summary>Password:</summary>
        [DefaultMessage("Password:")]
        MessageString PasswordLabel { get; }

        /// <summary>The passwords do not match.</summary>
        [DefaultMessage("The passwords do not match.")]
        MessageString PasswordMismatch { get; }

        /// <summary>Physical</summary>
        [DefaultMessage("Physical")]
        MessageString Physical { get; }

        /// <summary>Physical view node</summary>
        [DefaultMessage("Physical view node")]
        MessageString PhysicalViewNode { get; }

        /// <summary>Ping</summary>
        [DefaultMessage("Ping")]
        MessageString Ping { get; }

        /// <summary>Playback Options</summary>
        [DefaultMessage("Playback Options")]
        MessageString PlaybackOptions { get; }

        /// <summary>Above this speed only key frames are played.</summary>
        [DefaultMessage("Above this speed only key frames are played.")]
        MessageString PlaybackStridingOnlyKeyFramesHighRes { get; }

        /// <summary>The port must be a whole number.</summary>
        [DefaultMessage("The port must be a whole number.")]
        MessageString PortNotInteger { get; }

        /// <summary>Privileges</summary>
        [DefaultMessage("Privileges")]
        MessageString Privileges { get; }

        /// <summary>PTZ</summary>
        [DefaultMessage("PTZ")]
        MessageString Ptz { get; }

        /// <summary>PTZ control lease time</summary>
        [DefaultMessage("PTZ control lease time")]
        MessageString PTZControlLeaseTime { get; }

        /// <summary>The PTZ lease time must be from 00:30 to 59:59.</summary>
        [DefaultMessage("The PTZ lease time must be from 00:30 to 59:59.")]
        MessageString PTZLeaseTimeMustBeBetweenSet { get; }

        /// <summary>Ptz protocol</summary>
        [DefaultMessage("Ptz protocol")]
        MessageString PtzProtocol { get; }

        /// <summary>The push notification service is running</summary>
        [DefaultMessage("The push notification service is running")]
        MessageString PushNotificationRunning { get; }

        /// <summary>The push notification service is stopped</summary>
        [DefaultMessage("The push notification service is stopped")]
        MessageString PushNotificationStopped { get; }

        /// <summary>Qo s settings</summary>
        [DefaultMessage("Qo s settings")]
        MessageString QoSSettings { get; }

        /// <summary>The multicast port must be from {0} to {1}.</summary>
        [DefaultMessage("The multicast port must be from {0} to {1}.")]
        MessageString RangeOfValidMulticastPort { get; }

        /// <summary>The time server address must be from {0} to {1}.</summary>
        [DefaultMessage("The time server address must be from {0} to {1}.")]
        MessageString RangeOfValidNtpServerIPAddress { get; }

        /// <summary>The time server port must be from {0} to {1}.</summary>
        [DefaultMessage("The time server port must be from {0} to {1}.")]
        MessageString RangeOfValidNtpServerPort { get; }

        /// <summary>This privilege is read only.</summary>
        [DefaultMessage("This privilege is read only.")]
        MessageString ReadOnlyPrivilege { get; }

        /// <summary>The privileges of this group are read only.</summary>
        [DefaultMessage("The privileges of this group are read only.")]
        MessageString ReadOnlyPrivileges { get; }

        /// <summary>Ready</summary>
        [DefaultMessage("Ready")]
        MessageString Ready { get; }

        /// <summary>Recipient group {0}</summary>
        [DefaultMessage("Recipient group {0}")]
        MessageString RecipientGroupEditorTitle { get; }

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

        /// <summary>Recorder Throughput</summary>
        [DefaultMessage("Recorder Throughput")]
        MessageString RecorderThroughput { get; }

        /// <summary>Recorder view node</summary>
        [DefaultMessage("Recorder view node")]
        MessageString RecorderViewNode { get; }

        /// <summary>Recorders</summary>
        [DefaultMessage("Recorders")]
        MessageString Recorders { get; }

        /// <summary>Recording Options</summary>
        [DefaultMessage("Recording Options")]
        MessageString RecordingOptions { get; }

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

        /// <summary>Remove</summary>
        [DefaultMessage("Remove")]
        MessageString RemoveButton { get; }

        /// <summary>Remove notifications</summary>
        [DefaultMessage("Remove notifications")]
        MessageString RemoveNotifications { get; }

        /// <summary>Close session</summary>
        [DefaultMessage("Close session")]
        MessageString RemoveSession { get; }

        /// <summary>The item could not be renamed.</summary>
        [DefaultMessage("The item could not be renamed.")]
        MessageString RenameEntityError { get; }

        /// <summary>The group could not be renamed.</summary>
        [DefaultMessage("The group could not be renamed.")]
        MessageString RenameGroupError { get; }

        /// <summary>The keyboard could not be renamed.</summary>
        [DefaultMessage("The keyboard could not be renamed.")]
        MessageString RenameKeyboardError { get; }

        /// <summary>The user could not be renamed.</summary>
        [DefaultMessage("The user could not be renamed.")]
        MessageString RenameUserError { get; }

        /// <summary>Reporting settings</summary>
        [DefaultMessage("Reporting settings")]
        MessageString ReportingSettings { get; }

        /// <summary>Resetting the camera tampering state of all cameras...</summary>
        [DefaultMessage("Resetting the camera tampering state of all cameras...")]
        MessageString ResettingCTStateOnAllCameras { get; }

        /// <summary>The servers must be restarted for this change. Continue?</summary>
        [DefaultMessage("The servers must be restarted for this change.\nContinue?")]
        MessageString RestartNextivaServers { get; }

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

        /// <summary>Select a global group.</summary>
        [DefaultMessage("Select a global group.")]
        MessageString SelectGlobalGroup { get; }

        /// <summary>Serial port</summary>
        [DefaultMessage("Serial port")]
        MessageString SerialPort { get; }

        /// <summary>Services manager beginning update</summary>
        [DefaultMessage("Services manager beginning update")]
        MessageString ServicesManagerBeginningUpdate { get; }

        /// <summary>Services manager finished update</summary>
        [DefaultMessage("Services manager finished update")]
        MessageString ServicesManagerFinishedUpdate { get; }

        /// <summary>Sessions</summary>
        [DefaultMessage("Sessions")]
        MessageString Sessions { get; }

        /// <summary>Show all discovered devices</summary>
        [DefaultMessage("Show all discovered devices")]
        MessageString ShowAllDiscoveredDevices { get; }

        /// <summary>The site needs a name.</summary>
        [DefaultMessage("The site needs a name.")]
        MessageString SiteNameNotEmpty { get; }

        /// <summary>The version of this site is above that of the multi-site server.</summary>
        [DefaultMessage("The version of this site is above that of the multi-site server.")]
        MessageString SiteVersionAboveMSSVersion { get; }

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

        /// <summary>The synchronization period is needed.</summary>
        [DefaultMessage("The synchronization period is needed.")]
        MessageString SyncPeriodNotEmpty { get; }

        /// <summary>The synchronization period must be a whole number.</summary>
        [DefaultMessage("The synchronization period must be a whole number.")]
        MessageString SyncPeriodNotInteger { get; }

        /// <summary>System Logs</summary>
        [DefaultMessage("System Logs")]
        MessageString SystemLogs { get; }

        /// <summary>Tampered</summary>
        [DefaultMessage("Tampered")]
        MessageString Tampered { get; }

        /// <summary>Tampering Detection</summary>
        [DefaultMessage("Tampering Detection")]
        MessageString TamperingDetectionTab { get; }

        /// <summary>Throughput</summary>
        [DefaultMessage("Throughput")]
        MessageString ThroughputValue { get; }

        /// <summary>Time synchronization</summary>
        [DefaultMessage("Time synchronization")]
        MessageString TimeSynchronization { get; }

        /// <summary>Choose the time zone of the site.</summary>
        [DefaultMessage("Choose the time zone of the site.")]
        MessageString TimezoneNotEmpty { get; }

        /// <summary>Top level maps</summary>
        [DefaultMessage("Top level maps")]
        MessageString TopLevelMaps { get; }

        /// <summary>Total</summary>
        [DefaultMessage("Total")]
        MessageString Total { get; }

        /// <summary>{0} session(s)</summary>
        [DefaultMessage("{0} session(s)")]
        MessageString TotalSessions { get; }

        /// <summary>Tour</summary>
        [DefaultMessage("Tour")]
        MessageString Tour { get; }

        /// <summary>Multi-Site</summary>
        [DefaultMessage("Multi-Site")]
        MessageString TreeMultisite { get; }

        /// <summary>Turn off the push notification service</summary>
        [DefaultMessage("Turn off the push notification service")]
        MessageString TurnOffPushNotificationService { get; }

        /// <summary>The video standard cannot be changed while devices are connected.</summary>
        [DefaultMessage("The video standard cannot be changed while devices are connected.")]
        MessageString UnallowedVideoStandardChange { get; }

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

        /// <summary>Unused Coverages</summary>
        [DefaultMessage("Unused Coverages")]
        MessageString UnusedCoverages { get; }

        /// <summary>Used Coverages</summary>
        [DefaultMessage("Used Coverages")]
        MessageString UsedCoverages { get; }

        /// <summary>User</summary>
        [DefaultMessage("User")]
        MessageString User { get; }

        /// <summary>User {0}</summary>
        [DefaultMessage("User {0}")]
        MessageString UserEditorTitle { get; }

        /// <summary>User name:</summary>
        [DefaultMessage("User name:")]
        MessageString UserNameLabel { get; }

        /// <summary>The user {0} could not be removed from {1}.</summary>
        [DefaultMessage("The user {0} could not be removed from {1}.")]
        MessageString UserNotDeleted { get; }

        /// <summary>User Sessions</summary>
        [DefaultMessage("User Sessions")]
        MessageString UserSessions { get; }

        /// <summary>The value must be from {0} to {1}.</summary>
        [DefaultMessage("The value must be from {0} to {1}.")]
        MessageString ValueMustBeBetweenXAndY { get; }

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
        /// <summary>Please wait...</summary>
        [DefaultMessage("Please wait...")]
        MessageString Waiting { get; }

        /// <summary>Weekday peak hours</summary>
        [DefaultMessage("Weekday peak hours")]
        MessageString WeekdayPeakTemplate { get; }

        /// <summary>Weekday after peak hours</summary>
        [DefaultMessage("Weekday after peak hours")]
        MessageString WeekdayPostPeakTemplate { get; }

        /// <summary>Weekday before peak hours</summary>
        [DefaultMessage("Weekday before peak hours")]
        MessageString WeekdayPrePeakTemplate { get; }

        /// <summary>{0} is not a directory group (DOMAIN\group).</summary>
        [DefaultMessage("{0} is not a directory group (DOMAIN\\group).")]
        MessageString WindowsGroupSyntaxError { get; }

        /// <summary>Workstation {0}</summary>
        [DefaultMessage("Workstation {0}")]
        MessageString WorkstationEditorTitle { get; }

    }

    /// <summary>The warnings.</summary>
    [MessageInterfaceInternal]
    public interface IWarningStrings
    {
        /// <summary>The auto discovery frequency is below its minimum.</summary>
        [DefaultMessage("The auto discovery frequency is below its minimum.")]
        MessageString AutoDiscoveryFrequencyInSecTooLow { get; }

        /// <summary>Enter a name for the coverage.</summary>
        [DefaultMessage("Enter a name for the coverage.")]
        MessageString EnterACoverageName { get; }

        /// <summary>The group needs a name.</summary>
        [DefaultMessage("The group needs a name.")]
        MessageString NullGroup { get; }

        /// <summary>The user needs a name.</summary>
        [DefaultMessage("The user needs a name.")]
        MessageString NullUser { get; }

        /// <summary>{0} cannot be empty.</summary>
        [DefaultMessage("{0} cannot be empty.")]
        MessageString TheFieldCanNotBeEmpty { get; }

        /// <summary>You need to enter a value.</summary>
        [DefaultMessage("You need to enter a value.")]
        MessageString YouNeedToEnterAValue { get; }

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

/*
 * Collects string constants that name actions, privilege checks and requests. Every value is
 * spelled exactly like its member name. Being const, each one is copied into the assemblies that
 * use it, so changing its text requires rebuilding them.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Renaming a member does not change its string value; edit both together to keep the
    /// name-equals-value pattern.
    /// </summary>
    public class ActionNames
    {
        public const string DeleteWorkSpaceAction = "DeleteWorkSpaceAction";
        public const string ChangeApplicationMode = "ChangeApplicationMode";
        public const string OverrideWorkSpaceAction = "OverrideWorkSpaceAction";
        public const string ComponentAuthorization = "ComponentAuthorization";
        /// <summary>
        /// The Privilige group runs to PriviligeRenameCamera. That spelling is part of each value,
        /// so any matching text needs the same spelling.
        /// </summary>
        public const string PriviligeInvestigationManagement = "PriviligeInvestigationManagement";
        public const string PriviligeExportVideo = "PriviligeExportVideo";
        public const string PriviligeExportVideoInvestigation = "PriviligeExportVideoInvestigation";
        public const string PriviligeExportPOSEntity = "PriviligeExportPOSEntity";
        public const string PriviligePtzLock = "PriviligePtzLock";
        public const string PriviligePtzUnLock = "PriviligePtzUnLock";
        public const string PriviligePtzControl = "PriviligePtzControl";
        public const string PriviligePtzCameraConfiguration = "PriviligePtzCameraConfiguration";
        public const string ExportInvestigationAction = "ExportInvestigationAction";
        public const string PriviligeImageToolKit = "PriviligeImageToolKit";
        public const string PriviligeBookmarks = "PriviligeBookmarks";
        public const string PriviligeLive = "PriviligeLive";
        public const string PriviligeRecorded = "PriviligeRecorded";
        public const string PriviligeAlarms = "PriviligeAlarms";
        public const string PriviligeFaceFinder = "PriviligeFaceFinder";
        public const string PriviligeVideoAlarms = "PriviligeVideoAlarms";
        public const string PriviligeImageAlarms = "PriviligeImageAlarms";
        public const string PriviligeCameraManagement = "PriviligeCameraManagement";
        public const string PriviligeCameraGroupManagement = "PriviligeCameraGroupManagement";
        public const string PriviligeRenameCamera = "PriviligeRenameCamera";


        public const string HelpRequestedMessage = "HelpRequestedMessage";
        public const string LogMessageBoxRequested = "LogMessageBoxRequested";
        
        /// <summary>
        /// The Enable group runs to EnableTearOffMenuItems. The values are names only and carry no
        /// on or off state.
        /// </summary>
        public const string EnableTabChangeControl = "EnableTabChangeControl";
        public const string EnableWorkspaceMenuItems = "EnableWorkspaceMenuItems";
        public const string EnableShellMenuItems = "EnableShellMenuItems";
        public const string EnableGuardToursMenuItems = "EnableGuardToursMenuItems";
        public const string EnableQuickQueryItem = "EnableQuickQueryItem";
        public const string EnableQuickForwardItem = "EnableQuickForwardItem";
        public const string EnableQuickBackwardItem = "EnableQuickBackwardItem";
        public const string EnableToolsItem = "EnableToolsItem";
        public const string EnableSyncItems = "EnableSyncItems";
        public const string EnablePTZMenuItems = "EnablePTZMenuItems";
        public const string EnableDigitalPTZMenuItems = "EnableDigitalPTZMenuItems";
        public const string EnableTearOffPlayerMenuItems = "EnableTearOffPlayerMenuItems";
        public const string EnableTearOffMenuItems = "EnableTearOffMenuItems";
        public const string AllowAutoLogoff = "AllowAutoLogoff";
        public const string RemoveSiteRequested = "RemoveSiteRequested";

        public const string PendingExportValidationRequested = "PendingExportValidationRequested";
        /// <summary>
        /// AutoExportValidationRequested and AutoExportInvestigationValidationRequested differ only
        /// by the word Investigation.
        /// </summary>
        public const string AutoExportValidationRequested = "AutoExportValidationRequested";
        public const string AutoExportInvestigationValidationRequested = "AutoExportInvestigationValidationRequested";
    }
}

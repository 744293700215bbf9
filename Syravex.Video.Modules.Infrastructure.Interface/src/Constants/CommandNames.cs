/*
 * Defines one class of public string constants, one per command name, grouped into workspace,
 * monitor, investigation, toolbar, site and tracking areas. The class has no state and no methods;
 * it only gives every caller one shared spelling for each name. These are const fields, so the
 * compiler copies each value into every assembly that uses it. A changed value therefore reaches
 * other assemblies only after they are rebuilt. No two constants here share a value.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Holds only const members, so nothing needs an instance; each value is read as CommandNames
    /// followed by the constant's name.
    /// </summary>
    public class CommandNames
    {
        //WorkSpaceToolbar
        public const string SaveWorkSpaces = "Save WorkSpaces";
        /// <summary>
        /// This value and its workspace and keyboard neighbours contain spaces and mixed case,
        /// unlike the later values. String equality in C# is case-sensitive by default, so any
        /// match against them must use this exact text.
        /// </summary>
        public const string LoadWorkSpace = "Load WorkSpace";
        public const string DeleteWorkSpace = "Delete WorkSpace";
        public const string GuardTours = "Guard Tours";
        public const string AddNewKeyboard = "Add new keyboard";
        public const string ConfigureKeyboard = "Configure keyboard";
        public const string DeleteKeyboard = "Delete keyboard";
        /// <summary>
        /// From here on the values carry no spaces, and most of them equal the constant's own name.
        /// </summary>
        public const string RecentWorkspaceClick = "RecentWorkspaceClick";
        public const string LayoutWorkSpaceChanged = "LayoutWorkSpaceChanged";
        public const string SlaveLayoutWorkSpaceChanged = "SlaveLayoutWorkSpaceChanged";
        public const string OpenMediaFile = "OpenMediaFile";
        public const string FullScreenCommand = "FullScreenCommand";
        public const string ToggleCameraListCommand = "ToggleCameraListCommand";
        public const string ToggleVideoToolbarCommand = "ToggleVideoToolbarCommand";
        public const string MaintainAspectRatioCommand = "MaintainAspectRatioCommand";
        public const string SwitchToLiveView = "SwitchToLiveView";
        public const string SwitchToRecordedView = "SwitchToRecordedView";
        public const string SwitchToAlarmView = "SwitchToAlarmView";
        public const string ToggleAcknowledgeAlarmCommand = "ToggleAcknowledgeAlarmCommand";
        public const string CloseAllTiles = "CloseAllTiles";
        public const string CloseAllMonitorTiles = "CloseAllMonitorTiles";
        public const string LayoutEditorCommand = "LayoutEditorCommand";
        public const string TestAddNewWorkspace = "TestAddNewWorkspace";
        public const string CloseTile = "CloseTile";
        /// <summary>
        /// Each SetFrameAdvance value ends with the same number as its name. Only six steps have
        /// constants: 0, 1, 2, 5, 15 and 60.
        /// </summary>
        public const string SetFrameAdvance0 = "SetFrameAdvance0";
        public const string SetFrameAdvance1 = "SetFrameAdvance1";
        public const string SetFrameAdvance2 = "SetFrameAdvance2";
        public const string SetFrameAdvance5 = "SetFrameAdvance5";
        public const string SetFrameAdvance15 = "SetFrameAdvance15";
        public const string SetFrameAdvance60 = "SetFrameAdvance60";
        public const string PlayLive = "PlayLive";
        public const string LoopVideo = "LoopVideo";
        public const string AuthenticateVideoFile = "AuthenticateVideoFile";
        public const string ToogleTileToolbar = "ToogleTileToolbar";

        public const string LiveSimpleSearchCommand = "LiveSimpleSearchCommand";
        public const string RecordedSimpleSearchCommand = "RecordedSimpleSearchCommand";
        // Monitors
        public const string ShowListMonitorsCommand = "ShowListMonitorsCommand";
        public const string ClearMonitorCommand = "ClearMonitorCommand";
        public const string MonitorSearchCommand = "MonitorSearchCommand";
        /// <summary>
        /// A separate name for the cancelled case, distinct from MonitorSearchCommand.
        /// </summary>
        public const string MonitorSearchCancelledCommand = "MonitorSearchCancelledCommand";

        public const string SwitchToFaceFinderView = "SwitchToFaceFinderView";

        public const string SwitchToInvestigationView = "SwitchToInvestigationView";
        public const string ShowInvestigationViewPane = "ShowInvestigationViewPane";
        public const string ShowInvestigationSearchPane = "ShowInvestigationSearchPane";
        public const string InvestigationHistoryCommand = "InvestigationHistoryCommand";
        public const string InvestigationAddAttachmentCommand = "InvestigationAddAttachmentCommand";
        public const string InvestigationDeleteAttachmentCommand = "InvestigationDeleteAttachmentCommand";
        public const string NewInvestigationCommand = "NewInvestigationCommand";
        public const string SaveInvestigationCommand = "SaveInvestigationCommand";
		public const string InvestigationDeleteCommand = "InvestigationDeleteCommand";

        public const string OpenExternalApplication = "OpenExternalApplication";

        #region Toolbar Commands

        /// <summary>
        /// Several constants in this region drop the Command suffix in their value: ShowTileCommand
        /// holds "ShowTile" and ExportCommand holds "Export". The constant's name is therefore not
        /// a reliable guide to its string.
        /// </summary>
        public const string ShowTileCommand = "ShowTile";
        public const string ExportCommand = "Export";

        /// <summary>
        /// Unlike the two above, this constant keeps the suffix in its value.
        /// </summary>
        public const string ExportAllTilesCommand = "ExportAllTilesCommand";
        public const string QuickQueryCommand = "QuickQuery";
        public const string QuickForwardCommand = "QuickForward";
        public const string QuickBackwardCommand = "QuickBackward";
        public const string ImageToolkitCommand = "ImageToolkit";
        public const string DigitalPTZCommand = "DigitalPTZCommand";
        public const string AddBookmarkCommand = "AddBookmarkCommand";

        public const string PreferencesCommand = "PreferencesCommand";
        public const string ChangePasswordCommand = "ChangePasswordCommand";
        public const string SkinChange = "SkinChange";

        public const string ExportBinderCommand = "ExportBinder";

        /// <summary>
        /// Logout, Exit and TearOff hold values identical to their names.
        /// </summary>
        public const string Logout = "Logout";
        public const string Exit = "Exit";
        public const string TearOff = "TearOff";

        public const string GetBookmarksCommand = "GetBookmarksCommand";
        public const string DeleteBookmarkCommand = "DeleteBookmarkCommand";
        public const string DeleteMediaDownloadCommand = "DeleteMediaDownloadCommand";
        public const string UpdateMediaDownloadCommand = "UpdateMediaDownloadCommand";
        public const string StartRecordingCommand = "StartRecordingCommand";
        public const string StopRecordingCommand = "StopRecordingCommand";
        public const string HelpCommand = "HelpCommand";
        public const string AboutCommand = "AboutCommand";
        public const string CancelActiviyDetectionCommand = "CancelActiviyDetectionCommand";
        public const string StartActivityDetectionCommand = "StartActivityDetectionCommand";

        public const string AddSiteCommand = "AddSiteCommand";
        public const string RemoveSiteCommand = "RemoveSiteCommand";
        public const string RemoveAllSites = "RemoveAllSites";
        public const string RefreshSite = "RefreshSite";

        #endregion Toolbar Commands

        public const string SwitchToDesignationView = "SwitchToDesignationView";
        public const string SwitchToTrackingTab = "SwitchToTrackingTab";

        /// <summary>
        /// The three tracking constants differ from their names. StopTrackingCommand and
        /// ResumeTrackingCommand hold values ending in Requested, and TrackingObjectLostCommand
        /// holds TrackingObjectLost.
        /// </summary>
        public const string StopTrackingCommand = "StopTrackingRequested";
        public const string ResumeTrackingCommand = "ResumeTrackingRequested";
        public const string TrackingObjectLostCommand = "TrackingObjectLost";

        public const string SwitchToExportedMediaView = "SwitchToExportedMediaView";
    }
}

/*
 * Supplies fixed string identifiers for the application's named events as public const fields of
 * one partial class, whose many partial declarations in this namespace the compiler merges into a
 * single type. Code that names a field such as EventTopicNames.ApplicationStart, instead of typing
 * the literal, gets the identical string wherever it is used. There is no state and no call order:
 * each member is a compile-time constant that is copied into every assembly referencing it, so a
 * changed value reaches another assembly only after that assembly is rebuilt. Most values repeat
 * their member name, but a few differ, and in those cases the value is what any string comparison
 * sees.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.Constants
{
    public partial class EventTopicNames
    {
        #region Application

        /// <summary>
        /// Because the field is const rather than static readonly, it can serve as a switch case
        /// label or as an attribute argument, since both require a compile-time constant.
        /// </summary>
        public const string ApplicationStart = "ApplicationStart";

        /// <summary>
        /// Topic to change the font size in the Video Controls
        /// </summary>
        public const string FontSizeChanged = "FontSizeChanged";

        /// <summary>
        /// Like every field here, it is implicitly static, so it is read as EventTopicNames.Test
        /// and no instance of the class is needed.
        /// </summary>
        public const string Test = "Test";
        #endregion

        #region Live
        /// <summary>
        /// The Live region above only groups lines in the editor. A second, separate Live region
        /// appears in a later partial part, and the members of both end up in the same class.
        /// </summary>
        public const string DisplayRecentPlayback = "DisplayRecentPlayback";

        /// <summary>
        /// Represents an event that published signals to create new sync groups
        /// </summary>
        public const string CreateSyncGroupClicked = "CreateSyncGroupClicked";
        #endregion

        #region AuthenticationEvent
        /// <summary>
        /// Regions have no effect on the compiled type. This constant is reached the same way as
        /// every other member, whatever region it sits in.
        /// </summary>
        public const string SiteAuthenticationFailed = "SiteAuthenticationFailed";
        #endregion

        #region Status Update
        /// <summary>
        /// Where these values are compared with C# string equality, the comparison is ordinal and
        /// case-sensitive, so "StatusUpdate" and "statusupdate" count as two different identifiers.
        /// </summary>
        public const string StatusUpdate = "StatusUpdate";
        #endregion

        #region Module Loaded

        /// <summary>
        /// This value differs from ModuleLoadCompleted and ModuleLoadProgressChanged, which are
        /// declared in a later part. The three strings are therefore three separate identifiers,
        /// even though they share the "ModuleLoad" start.
        /// </summary>
        public const string ModuleLoaded = "ModuleLoaded";
        #endregion

        #region ThreeSixty
        /// <summary>
        /// The value does not repeat the member name. Code that names
        /// ThreeSixtyDewarpingOptionClicked gets "PanamorphicOptionClicked", and any literal
        /// comparison has to use that text.
        /// </summary>
        public const string ThreeSixtyDewarpingOptionClicked = "PanamorphicOptionClicked";

        #endregion

        #region ApplicationController

        /// <summary>
        /// Exit, logging out and closing are three distinct strings, so anything keyed on one of
        /// them is not reached by the other two.
        /// </summary>
        public const string ApplicationExit = "ApplicationExit";
        public const string ApplicationLoggingOut = "ApplicationLoggingOut";
        public const string ApplicationClosing = "ApplicationClosing";

        /// <summary>
        /// Here the Event suffix is part of the value as well as the name, unlike ApplicationExit
        /// above, so a literal match must include it.
        /// </summary>
        public const string RestoreShellWindowStateEvent = "RestoreShellWindowStateEvent";

        /// <summary>
        /// Window state and window location changes have separate values, even though both start
        /// with "ChangeWindow".
        /// </summary>
        public const string ChangeWindowStateEvent = "ChangeWindowStateEvent";

        public const string ChangeWindowLocationEvent = "ChangeWindowLocationEvent";

        public const string ApplicationStateChangedEvent = "ApplicationStateChangedEvent";

        /// <summary>
        /// HotKeyRequestedEvent and KeyRequestedEvent are different strings, but a test such as
        /// EndsWith("KeyRequestedEvent") would match both of them.
        /// </summary>
        public const string HotKeyRequestedEvent = "HotKeyRequestedEvent";
        public const string KeyRequestedEvent = "KeyRequestedEvent";

        #endregion

        #region Tile

        /// <summary>
        /// This value is separate from TileItemChanged in the Tile Container region, even though
        /// both begin with "TileItem".
        /// </summary>
        public const string TileItemStatusChanged = "TileItemStatusChanged";
        public const string DigitalPTZButtonPressedChanged = "DigitalPTZButtonPressedChanged";
        public const string ManualRecordedMenuItemsEvent = "ManualRecordedMenuItemsEvent";

        #endregion Tile

        #region Video Surface

        /// <summary>
        /// Since the value is inlined when referencing code is compiled, a module built against an
        /// older copy of this class keeps the old string after the value here changes.
        /// </summary>
        public const string UseOverlay = "UseOverlay";
        public const string PlaybarAutohide = "PlaybarAutohide";
        public const string AlwaysDisplayDateTime = "AlwaysDisplayDateTime";


        #endregion Video Surface

        #region drag and drop events
        /// <summary>
        /// This field is declared directly inside the drag and drop region, before the nested
        /// LiveListView, RecordedListView and Treeview regions. The preprocessor allows this
        /// because regions may nest.
        /// </summary>
        public const string CameraDraggedToMonitor = "CameraDraggedToMonitor";

        #region LiveListView

        /// <summary>
        /// Each list has its own Over and Drop values, and the two differ only in their last word:
        /// "LiveListDragOver" versus "LiveListDragDrop".
        /// </summary>
        public const string LiveListDragOver = "LiveListDragOver";
        public const string LiveListDragDrop = "LiveListDragDrop";

        #endregion

        #region RecordedListView

        /// <summary>
        /// These mirror the live list pair with a Recorded prefix, so no live value is equal to a
        /// recorded one.
        /// </summary>
        public const string RecordedListDragOver = "RecordedListDragOver";
        public const string RecordedListDragDrop = "RecordedListDragDrop";
        #endregion

        #region Treeview

        /// <summary>
        /// LiveTreeNodeExpandingEvent and LiveTreeNodeSelected, declared later, also start with
        /// "LiveTree", so a StartsWith("LiveTree") test would match all three values.
        /// </summary>
        public const string LiveTreeDragOver = "LiveTreeDragOver";

        #endregion

        #region Alarm
        /// <summary>
        /// These three alarm values all begin with "Alarm", as do AlarmTreeNodeSelectedEvent and
        /// AlarmSearchRequested further down. A prefix test on "Alarm" alone cannot tell them
        /// apart.
        /// </summary>
        public const string AlarmAdded = "AlarmAdded";
        public const string AlarmUpdated = "AlarmUpdated";
        public const string AlarmSelectedChanged = "AlarmSelectedChanged";
        #endregion

        #region bookmark
        /// <summary>
        /// The value text equals the member name, so a plain text search for BookmarkAdded finds
        /// both this declaration and any literal uses of it.
        /// </summary>
        public const string BookmarkAdded = "BookmarkAdded";
        public const string BookmarkDeleted = "BookmarkDeleted";
        #endregion bookmark

        #region workspace

        /// <summary>
        /// The value repeats the member name letter for letter, so any literal match has to use
        /// exactly this text.
        /// </summary>
        public const string SeletectedTileChangedEvent = "SeletectedTileChangedEvent";
        /// <summary>
        /// This value differs from WorkSpaceLayoutChanged in the Workspaces part, so the two are
        /// separate identifiers despite their similar meaning.
        /// </summary>
        public const string LayoutChangedEvent = "LayoutChangedEvent";
        #endregion workspace

        #region tree view

        /// <summary>
        /// This value is distinct from LiveTreeNodeExpandingEvent and
        /// RecordedTreeNodeExpandingEvent in the Tree Navigation Controls part. All three end in
        /// "TreeNodeExpandingEvent".
        /// </summary>
        public const string LoadTreeNodeExpandingEvent = "LoadTreeNodeExpandingEvent";

        /// <summary>
        /// The value carries the Event suffix, like the other tree view values in this region.
        /// </summary>
        public const string ErrorLoadTreeResourceEvent = "ErrorLoadTreeResourceEvent";

        public const string AlarmTreeNodeSelectedEvent = "AlarmTreeNodeSelectedEvent";

        /// <summary>
        /// Move, enter and leave are three separate strings that differ only in the word after
        /// "TreeNodeMouse".
        /// </summary>
        public const string TreeNodeMouseMoveEvent = "TreeNodeMouseMoveEvent";
        public const string TreeNodeMouseEnterEvent = "TreeNodeMouseEnterEvent";
        public const string TreeNodeMouseLeaveEvent = "TreeNodeMouseLeaveEvent";
        #endregion tree view

        #region search

        public const string AlarmSearchRequested = "AlarmSearchRequested";

        /// <summary>
        /// The value ends in "Command" while the member name ends in "Event".
        /// "PreferencesClickCommand" is the text any literal comparison sees.
        /// </summary>
        public const string PreferencesClickEvent = "PreferencesClickCommand";

        #endregion search

        #region ShortCuts

        public const string DisplayDebugInfoShortcut = "DisplayDebugInfoShortcut";
        #endregion Shortcuts

        #region Deinterlacing
        /// <summary>
        /// Live and playback interlacing changes have separate values. Note the capital B in
        /// "PlayBack" here, which matters under case-sensitive comparison.
        /// </summary>
        public const string LiveInterlacingModeChangedEvent = "LiveInterlacingModeChangedEvent";
        public const string PlayBackInterlacingModeChangedEvent = "PlayBackInterlacingModeChangedEvent";
        #endregion
        #region xVariance
        /// <summary>
        /// The value repeats the member name exactly as written.
        /// </summary>
        public const string ConvertExceptionOccured = "ConvertExceptionOccured";
        public const string AutoPlayAlarmChangedEvent = "AutoPlayAlarmChangedEvent";
        /// <summary>
        /// Object type, height and height unit each get their own value. All three start with
        /// "DefaultObject" and end in "ChangedEvent".
        /// </summary>
        public const string DefaultObjectTypeForTrackingChangedEvent = "DefaultObjectTypeForTrackingChangedEvent";
        public const string DefaultObjectHeightForTrackingChangedEvent = "DefaultObjectHeightForTrackingChangedEvent";
        public const string DefaultObjectHeightForTrackingUnitMeasurementTypeChangedEvent = "DefaultObjectHeightForTrackingUnitMeasurementTypeChangedEvent";

        #endregion

        #region media downloaded
        /// <summary>
        /// All 24 values in this region begin with "Display". For example, DisplayLiveCamera and
        /// DisplayRecordedCamera differ only in "Live" versus "Recorded", and both also differ from
        /// DisplayTrackingLiveCamera, which is declared later.
        /// </summary>
        public const string DisplayLiveCamera = "DisplayLiveCamera";
        public const string DisplayURL = "DisplayURL";
        public const string DisplayRecordedCamera = "DisplayRecordedCamera";
        public const string DisplayCameraGroup = "DisplayCameraGroup";
        public const string DisplayTour = "DisplayTour";
        public const string DisplayMap = "DisplayMap";
        public const string DisplayBookmark = "DisplayBookmark";
        public const string DisplayMediaDownload = "DisplayMediaDownload";
        public const string DisplayAlarm = "DisplayAlarm";
        public const string DisplayFile = "DisplayFile";
        /// <summary>
        /// Alarm attachments come in three values (video, image and file), and investigation
        /// attachments below come in five (image, video, file, face and receipt). Each is its own
        /// string.
        /// </summary>
        public const string DisplayAlarmVideoAttachment = "DisplayAlarmVideoAttachment";
        public const string DisplayAlarmImageAttachment = "DisplayAlarmImageAttachment";
        public const string DisplayAlarmFileAttachment = "DisplayAlarmFileAttachment";
        public const string DisplayInvestigationImageAttachment = "DisplayInvestigationImageAttachment";
        public const string DisplayInvestigationVideoAttachment = "DisplayInvestigationVideoAttachment";
        public const string DisplayInvestigationFileAttachment = "DisplayInvestigationFileAttachment";
        public const string DisplayInvestigationFaceAttachment = "DisplayInvestigationFaceAttachment";
        public const string DisplayInvestigationReceiptAttachment = "DisplayInvestigationReceiptAttachment";
        /// <summary>
        /// This value is distinct from DisplayFaceCrop and from DisplayInvestigationFaceAttachment,
        /// although all three relate by name to faces.
        /// </summary>
        public const string DisplayFaceCropVideoAttachment = "DisplayFaceCropVideoAttachment";
        public const string DisplayInvestigation = "DisplayInvestigation";
        public const string DisplayReceipt = "DisplayReceipt";
        public const string DisplayFaceCrop = "DisplayFaceCrop";
        public const string DisplayLiveDigitalPreset = "DisplayLiveDigitalPreset";
        public const string DisplayRecordedDigitalPreset = "DisplayRecordedDigitalPreset";

        #endregion

        #region Recorded
        /// <summary>
        /// Opened, Closing and Closed are three values, so code keyed on Closing is not reached by
        /// Closed. ShowRecordedDialog is a fourth, separate value.
        /// </summary>
        public const string RecordedDialogOpened = "RecordedDialogOpened";
        public const string RecordedDialogClosing = "RecordedDialogClosing";
        public const string RecordedDialogClosed = "RecordedDialogClosed";
        public const string ShowRecordedDialog = "ShowRecordedDialog";
        #endregion

        #region Dialog
        /// <summary>
        /// This value stays separate from the four Recorded dialog values above, although it is
        /// grouped under its own Dialog region.
        /// </summary>
        public const string PerformRecordedDialogEvent = "PerformRecordedDialogEvent";
        #endregion

        #region Investigation
        public const string InvestigationSiteTreeNodeSelectedEvent = "InvestigationSiteTreeNodeSelectedEvent";
        public const string InvestigationSaveFailedEvent = "InvestigationSaveFailedEvent";
        /// <summary>
        /// The value puts "Search" first ("SearchTopInvestigationTreeNodeSelectedEvent") while the
        /// member name starts with "Investigation". The Bottom constant below follows the same
        /// pattern, but the double-clicked one keeps its member name as its value.
        /// </summary>
        public const string InvestigationSearchTopTreeNodeSelectedEvent = "SearchTopInvestigationTreeNodeSelectedEvent";
        public const string InvestigationSearchBottomTreeNodeSelectedEvent = "SearchBottomInvestigationTreeNodeSelectedEvent";
        public const string InvestigationSearchBottomTreeNodeDoubleClickedEvent = "InvestigationSearchBottomTreeNodeDoubleClickedEvent";
        /// <summary>
        /// The value "ListViewInvestigationNodeDoubleClicked" reorders the member name. It shares
        /// the prefix "ListViewInvestigationNode" with ListViewInvestigationNodeSelected below.
        /// </summary>
        public const string InvestigationListViewNodeDoubleClicked = "ListViewInvestigationNodeDoubleClicked";
        public const string ListViewInvestigationNodeSelected = "ListViewInvestigationNodeSelected";

        public const string InvestigationGoToSearchClicked = "InvestigationGoToSearchClicked";
        public const string InvestigationSearchRequestEvent = "InvestigationSearchRequestEvent";
        /// <summary>
        /// The save request, InvestigationSaveCompletedEvent and InvestigationSaveFailedEvent are
        /// three distinct strings. Only the completion value has a Before-logout variant in the
        /// next region.
        /// </summary>
        public const string InvestigationSaveRequestEvent = "InvestigationSaveRequestEvent";
        /// <summary>
        /// "CurrentInvestigationChangedEvent" and "CurrentInvestigationDataChangedEvent" differ
        /// only by the word "Data".
        /// </summary>
        public const string CurrentInvestigationChangedEvent = "CurrentInvestigationChangedEvent";
        public const string CurrentInvestigationDataChangedEvent = "CurrentInvestigationDataChangedEvent";
        public const string InvestigationAttachmentsAddedEvent = "InvestigationAttachmentsAddedEvent";
        public const string InvestigationChildrenAddedEvent = "InvestigationChildrenAddedEvent";
        /// <summary>
        /// A Contains("InvestigationSaveCompletedEvent") test would also match
        /// ExportInvestigationSaveCompletedEvent declared below, because the export value contains
        /// this whole string.
        /// </summary>
        public const string InvestigationSaveCompletedEvent = "InvestigationSaveCompletedEvent";
        /// <summary>
        /// Added carries the Event suffix while Deleted and Updated do not, so literal matches must
        /// follow each value exactly.
        /// </summary>
        public const string InvestigationAddedEvent = "InvestigationAddedEvent";
        public const string InvestigationDeleted = "InvestigationDeleted";
        public const string InvestigationUpdated = "InvestigationUpdated";
        public const string InvestigationOpenPlayerDragDrop = "InvestigationOpenPlayerDragDrop";
        /// <summary>
        /// CollapseExpandInvestigationView, declared at the end of this part, is a prefix of this
        /// value, so StartsWith on the shorter string matches both.
        /// </summary>
        public const string CollapseExpandInvestigationViewPaneView = "CollapseExpandInvestigationViewPaneView";
        public const string InvestigationAttachmentsViewOpened = "InvestigationAttachmentsViewOpened";
        public const string POSAttachmentRadioButtonCheckedChanged = "POSAttachmentRadioButtonCheckedChanged";


        #endregion Investigation

        #region InvestigationAttachmentCompleted
        /// <summary>
        /// File, image, receipt and face-crop completions each have their own value, all ending in
        /// "LoadCompleted".
        /// </summary>
        public const string InvestigationFileLoadCompleted = "InvestigationFileLoadCompleted";
        public const string InvestigationImageLoadCompleted = "InvestigationImageLoadCompleted";
        public const string InvestigationReceiptLoadCompleted = "InvestigationReceiptLoadCompleted";
        public const string InvestigationFaceCropLoadCompleted = "InvestigationFaceCropLoadCompleted";
        /// <summary>
        /// This value begins with InvestigationSaveCompleted but lacks the Event suffix, so it is
        /// not equal to InvestigationSaveCompletedEvent.
        /// </summary>
        public const string InvestigationSaveCompletedBeforeLogout = "InvestigationSaveCompletedBeforeLogout";
        public const string InvestigationVideoFilesSearched = "InvestigationVideoFilesSearched";
        #endregion InvestigationAttachmentCompleted

        #region ExportInvestigation

        /// <summary>
        /// ExportInvestigationSaveCompletedEvent and ExportInvestigationSaveCompleted differ only
        /// by the Event suffix. They are two distinct strings, and code keyed on one does not see
        /// the other.
        /// </summary>
        public const string ExportInvestigationSaveCompletedEvent = "ExportInvestigationSaveCompletedEvent";
        public const string ExportInvestigationSaveTaskCreated = "ExportInvestigationSaveTaskCreated";
        public const string ExportInvestigationSaveCompleted = "ExportInvestigationSaveCompleted";

        #endregion ExportInvestigation

        #region Export File
        /// <summary>
        /// ExportFileLoadCompleted starts with the value of ExportFileLoad, so a
        /// StartsWith("ExportFileLoad") test would match both.
        /// </summary>
        public const string ExportFileLoadCompleted = "ExportFileLoadCompleted";
        public const string ExportFileLoad = "ExportFileLoad";
        public const string ExportFileCompleted = "ExportFileCompleted";
        /// <summary>
        /// This value is separate from ExportFailed in the Export Events part, because
        /// "ExportFileFailed" has "File" in the middle.
        /// </summary>
        public const string ExportFileFailed = "ExportFileFailed";
        public const string ExportFileCanceled = "ExportFileCanceled";
        public const string ExportViewFinished = "ExportViewFinished";
        public const string ExportViewPartiallyFinished = "ExportViewPartiallyFinished";
        public const string ExportViewFailedRetry = "ExportViewFailedRetry";

        /// <summary>
        /// Queue cleared, canceled and pending canceled are three values. "ExportCanceled" is not a
        /// prefix of "ExportPendingCanceled".
        /// </summary>
        public const string ExportQueueCleared = "ExportQueueCleared";
        public const string ExportCanceled = "ExportCanceled";
        public const string ExportPendingCanceled = "ExportPendingCanceled";
        public const string GeneralExportDialogOpened = "GeneralExportDialogOpened";

        /// <summary>
        /// Image attach, video attach and incident creation are three independent values that are
        /// grouped here with the export names.
        /// </summary>
        public const string AttachPlayerImageRequested = "AttachPlayerImageRequested";
        public const string AttachVideoRequested = "AttachVideoRequested";
        public const string CreateIncidentRequested = "CreateIncidentRequested";
        #endregion Export File

        #region CameraState Changes
        /// <summary>
        /// These six values all start with "Camera". CameraChanged is the shortest, and it is not a
        /// prefix of the others, since each of them inserts a word before "Changed".
        /// </summary>
        public const string CameraChanged = "CameraChanged";
        public const string CameraGroupChanged = "CameraGroupChanged";
        public const string CameraRecordingStatusChanged = "CameraRecordingStatusChanged";
        public const string CameraConnectionStateChanged = "CameraConnectionStateChanged";
        public const string CameraPtzStateChanged = "CameraPtzStateChanged";
        public const string CameraAudioAssociationChanged = "CameraAudioAssociationChanged";
        #endregion
        #region Disc Write
        /// <summary>
        /// The canceled and status values for disc writing share only the "DiscWrite" prefix.
        /// </summary>
        public const string DiscWriteTaskCanceled = "DiscWriteTaskCanceled";
        public const string DiscWriteStatusChanged = "DiscWriteStatusChanged";
        #endregion

        #region Header
        /// <summary>
        /// Each header kind has its own PropertyChanged value, and the three differ only in their
        /// first word.
        /// </summary>
        public const string ApplicationHeaderPropertyChanged = "ApplicationHeaderPropertyChanged";
        public const string AlarmHeaderPropertyChanged = "AlarmHeaderPropertyChanged";
        public const string TrackingHeaderPropertyChanged = "TrackingHeaderPropertyChanged";
        #endregion

        #region Tile Container
        /// <summary>
        /// WorkspaceTileTearOff is a prefix of WorkspaceTileTearOffReturned, so StartsWith on the
        /// shorter value matches both.
        /// </summary>
        public const string TileItemOpen = "TileItemOpen";
        public const string TileItemClose = "TileItemClose";
        public const string TileItemChanged = "TileItemChanged";
        public const string SiteGroupsChanged = "SiteGroupsChanged";
        public const string WorkspaceTileAdded = "WorkspaceTileAdded";
        public const string WorkspaceTileRemoved = "WorkspaceTileRemoved";
        public const string WorkspaceTileTearOff = "WorkspaceTileTearOff";
        public const string WorkspaceTileTearOffReturned = "WorkspaceTileTearOffReturned";
        /// <summary>
        /// RefreshWorkspaces is separate from WorkSpaceChanged and the other workspace values
        /// declared later.
        /// </summary>
        public const string RefreshWorkspaces = "RefreshWorkspaces";

        #endregion

        #region Tile View
        /// <summary>
        /// PlayerOpened and PlayerClose use different tense forms, so "PlayerClosed" is not a value
        /// in this class.
        /// </summary>
        public const string PlayerOpened = "PlayerOpened";
        public const string PlayerClose = "PlayerClose";
        public const string TileClosed = "TileClosed";
        public const string TileClosing = "TileClosing";
        public const string TileOpened = "TileOpened";
        public const string WorkspaceTileClosed = "WorkspaceTileClosed";
        /// <summary>
        /// PlayerTileClosing and NonTilePlayerClosing are distinct. "NonTilePlayerClosing" contains
        /// "PlayerClosing" but not "PlayerTileClosing".
        /// </summary>
        public const string PlayerTileClosing = "PlayerTileClosing";
        public const string NonTilePlayerClosing = "NonTilePlayerClosing";
        /// <summary>
        /// This value differs from AllTilesClosed in the Player Instance part, because the word
        /// order and tense differ.
        /// </summary>
        public const string CloseAllTilesEvent = "CloseAllTilesEvent";
        public const string ExitReview = "ExitReview";

        #endregion

        #region TearOff Window
        /// <summary>
        /// The displayed and closing values are the only tear-off window names. They are separate
        /// from WorkspaceTileTearOff above.
        /// </summary>
        public const string TearOffDisplayed = "TearOffDisplayed";
        public const string TearOffClosing = "TearOffClosing";
        #endregion

        #region Investigation collapse
        /// <summary>
        /// This value is a prefix of CollapseExpandInvestigationViewPaneView, declared above, so a
        /// StartsWith test on it matches both.
        /// </summary>
        public const string CollapseExpandInvestigationView = "CollapseExpandInvestigationView";
        #endregion

    }

    #region Export Events
    public partial class EventTopicNames
    {
        #region Export Events

        /// <summary>
        /// This is another partial declaration of the same class, and its members merge with those
        /// above. Reusing a member name from any part here would fail to compile, while an equal
        /// value would not.
        /// </summary>
        public const string ImageAttachmentExportStatusChanged = "ImageAttachmentExportStatusChanged";

        public const string FileAttachmentExportStatusChanged = "FileAttachmentExportStatusChanged";

        /// <summary>
        /// Task status here is separate from UpdateExportTaskInQueue below, although both concern
        /// export tasks.
        /// </summary>
        public const string ExportTaskStatusChanged = "ExportTaskStatusChanged";

        public const string ExportInvestigationStatusChanged = "ExportInvestigationStatusChanged";

        /// <summary>
        /// Export and burn investigation status use different values that differ only in their
        /// first word.
        /// </summary>
        public const string BurnInvestigationStatusChanged = "BurnInvestigationStatusChanged";

        public const string ExportTileRequested = "ExportTileRequested";

        /// <summary>
        /// Each of four export dialogs has an Opened value here and a matching Closed value below.
        /// GeneralExportDialogOpened and BeforeExportPendingDialogOpened are further, separate
        /// values.
        /// </summary>
        public const string ExportPendingDialogOpened = "ExportPendingDialogOpened";

        public const string ExportDialogOpened = "ExportDialogOpened";

        public const string InvestigationExportDialogOpened = "InvestigationExportDialogOpened";

        public const string ExportReceiptDialogOpened = "ExportReceiptDialogOpened";

        public const string ExportDialogClosed = "ExportDialogClosed";

        public const string ExportPendingDialogClosed = "ExportPendingDialogClosed";

        public const string InvestigationExportDialogClosed = "InvestigationExportDialogClosed";

        public const string ExportReceiptDialogClosed = "ExportReceiptDialogClosed";

        public const string UpdateExportTaskInQueue = "UpdateExportTaskInQueue";

        /// <summary>
        /// Plain, investigation and POS export starts are three distinct request values.
        /// </summary>
        public const string ExportStartRequested = "ExportStartRequested";

        public const string ExportStatusTextChanged = "ExportStatusTextChanged";

        public const string ExportCDReady = "ExportCDReady";

        /// <summary>
        /// This value is distinct from ExportFileFailed, although both report failure.
        /// </summary>
        public const string ExportFailed = "ExportFailed";

        public const string InvestigationExportStartRequested = "InvestigationExportStartRequested";

        public const string ExportPOSStartRequested = "ExportPOSStartRequested";


        #endregion
    }
    #endregion Export Events

    #region MediaDownload
    public partial class EventTopicNames
    {
        #region MediaDownload Events
        /// <summary>
        /// Added and removed both carry the Event suffix, unlike the media download preference
        /// value that follows.
        /// </summary>
        public const string MediaDownloadAddedEvent = "MediaDownloadAddedEvent";

        public const string MediaDownloadRemovedEvent = "MediaDownloadRemovedEvent";
        #endregion
    }
    #endregion

    #region user preference event names
    public partial class EventTopicNames
    {
        /// <summary>
        /// This preference value is unrelated by string to MediaDownloadAddedEvent and
        /// MediaDownloadRemovedEvent, even though all three start with "MediaDownload".
        /// </summary>
        public const string MediaDownloadStatePreferenceChanged = "MediaDownloadStatePreferenceChanged";
        /// <summary>
        /// The value keeps the member name's letters exactly, so any literal comparison must use
        /// this text as written. DateTimeFormatUpdate is a separate value.
        /// </summary>
        public const string DateTimeFormatPrefernceChanged = "DateTimeFormatPrefernceChanged";
        public const string DateTimeFormatUpdate = "DateTimeFormatUpdate";
        #endregion
    }
    #region Workspaces
    public partial class EventTopicNames
    {
        #region Workspaces Events
        /// <summary>
        /// These two names sit under their own Workspaces region, which is separate from the
        /// Workspaces Commands region later.
        /// </summary>
        public const string TileClicked = "TileClicked";
        /// <summary>
        /// This value differs from LayoutChangedEvent in the first part, despite the overlap in
        /// their names.
        /// </summary>
        public const string WorkSpaceLayoutChanged = "WorkSpaceLayoutChanged";
        #endregion Workspaces Events
    }

    public partial class EventTopicNames
    {
        #region user preference event names
        /// <summary>
        /// Playback and live quality have separate values that differ only in the word after
        /// "Remote".
        /// </summary>
        public const string RemotePlayBackVideoQualityPrefernceChanged = "RemotePlayBackVideoQualityPrefernceChanged";
        public const string RemoteLiveVideoQualityPrefernceChanged = "RemoteLiveVideoQualityPrefernceChanged";

        #endregion
    }
    #endregion
    #endregion

    #region Mission Control

    public partial class EventTopicNames
    {
        #region Mission Control Events

        public const string HelpRequestedEvent = "HelpRequestedEvent ";

        /// <summary>
        /// Replay and jump time frames are two distinct values.
        /// </summary>
        public const string InstantReplayTimeFrameChanged = "InstantReplayTimeFrameChanged";
        public const string InstantJumpTimeFrameChanged = "InstantJumpTimeFrameChanged";

        #endregion Mission Control Events

        #region Mission Control Player Events

        /// <summary>
        /// This is the only member under the Mission Control Player Events region.
        /// </summary>
        public const string ActivityDetectionPlayerMessage = "ActivityDetectionPlayerMessage";

        #endregion

        #region Media Task Events

        /// <summary>
        /// StartTracking is a prefix of StartTrackingSession, so a StartsWith test on the shorter
        /// value matches both.
        /// </summary>
        public const string DisplayTrackingLiveCamera = "DisplayTrackingLiveCamera";
        public const string DisplayTrackingRecordedCamera = "DisplayTrackingRecordedCamera";
        public const string ApplyTrackingOperation = "ApplyTrackingOperation";
        public const string TrackingStateChange = "TrackingStateChange";
        public const string StartTracking = "StartTracking";
        public const string StartTrackingSession = "StartTrackingSession";

        #endregion

        #region Investigation Events

        /// <summary>
        /// Sits under an Investigation Events region inside this part, apart from the Investigation
        /// region in the first part.
        /// </summary>
        public const string FileAuthenticationStatusChanged = "FileAuthenticationStatusChanged";

        #endregion
    }

    public partial class EventTopicNames
    {

        #region NavigationManager

        /// <summary>
        /// This value differs from CollapseExpandInvestigationView only in its middle word.
        /// </summary>
        public const string CollapseExpandTrackingView = "CollapseExpandTrackingView";

        #endregion
    }

    #endregion

    #region Workspaces Commands and Navigation Manager

    public partial class EventTopicNames
    {
        /// <summary>
        /// SynchronizationChanged is unrelated by string to CreateSyncGroupClicked in the Live
        /// region.
        /// </summary>
        public const string SynchronizationChanged = "SynchronizationChanged";

        /// <summary>
        /// This value is separate from ApplicationLoggingOut and from SiteLoggedOut.
        /// </summary>
        public const string BeforeSiteLogout = "BeforeSiteLogout";

        /// <summary>
        /// "WorkSpace" here has a capital S, while values such as WorkspaceViewChanged use a
        /// lowercase s. Under case-sensitive comparison only exact casing matches.
        /// </summary>
        public const string WorkSpaceChanged = "WorkSpaceChanged";

        public const string WorkSpaceClosed = "WorkSpaceClosed";

        public const string AspectRatioChanged = "AspectRatioChanged";

        /// <summary>
        /// DisplayGroup and DisplayItem are distinct from DisplayCameraGroup, which contains
        /// "Group" later in the string.
        /// </summary>
        public const string DisplayGroup = "DisplayGroup";

        public const string DisplayItem = "DisplayItem";

        public const string GuardTourSaved = "GuardTourSaved";

        public const string PtzPermissionLockFailedEvent = "PtzPermissionLockFailedEvent ";

        /// <summary>
        /// The value repeats the member name letter for letter.
        /// </summary>
        public const string ToogleTileToolBarEvent = "ToogleTileToolBarEvent";

        #region Module Loading
        /// <summary>
        /// ModuleLoadCompleted and ModuleLoadProgressChanged are both distinct from ModuleLoaded in
        /// the first part.
        /// </summary>
        public const string ModuleLoadCompleted = "ModuleLoadCompleted";
        public const string ModuleLoadProgressChanged = "ModuleLoadProgressChanged";
        #endregion
    }

    #endregion

    #region user preference event names

    public partial class EventTopicNames
    {
        #region user preference event names

        /// <summary>
        /// Tree and map preview images have separate values, and the preview delay is a third.
        /// </summary>
        public const string ShowTreeCameraPreviewImage = "ShowTreeCameraPreviewImage";
        public const string ShowaMapCameraPreviewImage = "ShowaMapCameraPreviewImage";
        public const string CameraPreviewDelayChanged = "CameraPreviewDelayChanged";
        public const string ShowKeyboardShortcutsChanged = "ShowKeyboardShortcutsChanged";

        #endregion
    }

    #endregion

    #region Workspaces Map control

    public partial class EventTopicNames
    {
        #region Workspaces Map control

        /// <summary>
        /// Camera enter and leave on the map, and the viewer's mouse down, are three distinct
        /// values.
        /// </summary>
        public const string MapCameraEnter = "MapCameraEnter";

        public const string MapCameraLeave = "MapCameraLeave";

        public const string MapViewerMouseDown = "MapViewerMouseDown";

        #endregion Workspaces Map control
    }

    #endregion

    #region Player Instance Events

    public partial class EventTopicNames
    {
        #region Player Instance Events

        /// <summary>
        /// The run start and end values for guard tours differ only in their final word.
        /// </summary>
        public const string GuardToursRunStarted = "GuardToursRunStarted";

        public const string GuardToursRunEnded = "GuardToursRunEnded";

        /// <summary>
        /// This value is not equal to CloseAllTilesEvent, because the words are ordered
        /// differently.
        /// </summary>
        public const string AllTilesClosed = "AllTilesClosed";

        #endregion
    }

    #endregion

    #region LiveListView
    public partial class EventTopicNames
    {
        #region LiveListView
        /// <summary>
        /// The live tree selection and the live list group double-click are two distinct values.
        /// </summary>
        public const string LiveTreeNodeSelected = "LiveTreeNodeSelected";
        public const string LiveContentListGroupItemDoubleClicked = "LiveContentListGroupItemDoubleClicked";
        #endregion
    }

    #endregion
    #region RecordedListView
    public partial class EventTopicNames
    {
        #region RecordedListView
        /// <summary>
        /// These mirror the live pair above with a Recorded prefix.
        /// </summary>
        public const string RecordedTreeNodeSelected = "RecordedTreeNodeSelected";
        public const string RecordedContentListGroupItemDoubleClicked = "RecordedContentListGroupItemDoubleClicked";
        #endregion
    }

    #endregion
    #region TileViewer
    public partial class EventTopicNames
    {
        #region TileViewer
        /// <summary>
        /// PlayLiveDoneEvent and PlayLiveEvent both start with "PlayLive", so
        /// StartsWith("PlayLive") matches both.
        /// </summary>
        public const string PlayLiveDoneEvent = "PlayLiveDoneEvent";
        #endregion
    }

    #region ToolBar

    public partial class EventTopicNames
    {
        #region ToolBar events

        /// <summary>
        /// The PTZ bar, digital zoom bar and recorded search each have their own value.
        /// </summary>
        public const string DisplayPTZBar = "DisplayPTZBar";
        public const string DisplayDigitalZoomBar = "DisplayDigitalZoomBar";
        public const string DisplayRecordedSearch = "DisplayRecordedSearch";

        #endregion ToolBar events
    }

    #region Log Error Review
    public partial class EventTopicNames
    {
        #region Live

        /// <summary>
        /// The live and recorded initialization values differ only in their first word.
        /// </summary>
        public const string LiveInitialized = "LiveInitialized";

        #endregion

        #region Recorded

        public const string RecordedInitialized = "RecordedInitialized";

        #endregion

        #region Player
        /// <summary>
        /// This is the single member under the Player region of this part.
        /// </summary>
        public const string ChangePlayerLogLevel = "ChangePlayerLogLevel";
        #endregion
    }
    #endregion Log Error Review
    #endregion
    #endregion

    #region Tree Navigation Controls

    public partial class EventTopicNames
    {
        #region Tree Navigation Control Events

        /// <summary>
        /// Live and recorded tree expanding are separate values. Both are also distinct from
        /// LoadTreeNodeExpandingEvent in the first part.
        /// </summary>
        public const string LiveTreeNodeExpandingEvent = "LiveTreeNodeExpandingEvent";

        public const string RecordedTreeNodeExpandingEvent = "RecordedTreeNodeExpandingEvent";

        /// <summary>
        /// The value repeats the member name exactly as written.
        /// </summary>
        public const string LiveSiteExpaned = "LiveSiteExpaned";

        public const string RecordedSiteExpaned = "RecordedSiteExpaned";

        /// <summary>
        /// Login and logout for a site are two separate values.
        /// </summary>
        public const string SiteLoggedIn = "SiteLoggedIn";

        public const string SiteLoggedOut = "SiteLoggedOut";

        public const string AddSiteRequested = "AddSiteRequested";

        /// <summary>
        /// SiteRemoved, BeforeSiteRemoved and RemoveSiteRequested are three distinct strings for
        /// site removal.
        /// </summary>
        public const string SiteRemoved = "SiteRemoved";
        public const string FaceFinderSiteRefresh = "FaceFinderSiteRefresh";

        public const string BeforeSiteRemoved = "BeforeSiteRemoved";

        public const string RemoveSiteRequested = "RemoveSiteRequested";

        /// <summary>
        /// SiteAdded is a prefix of SiteAddedFailed, so a StartsWith test on "SiteAdded" matches
        /// both.
        /// </summary>
        public const string SiteAdded = "SiteAdded";

        public const string SiteAddedFailed = "SiteAddedFailed";

        public const string SiteStatusChanged = "SiteStatusChanged";

        public const string UserPrivilegePermissionsChanged = "UserPrivilegePermissionsChanged";

        /// <summary>
        /// All 13 values from here to the end of this region end in "ContextMenuOpening".
        /// "TreeContextMenuOpening" is itself a suffix of four others (LiveTree, RecordedTree,
        /// AlarmTree and RealTimeAlarmTree), so an EndsWith test on it matches five values.
        /// </summary>
        public const string TreeContextMenuOpening = "TreeContextMenuOpening";

        public const string LiveTreeContextMenuOpening = "LiveTreeContextMenuOpening";

        public const string LiveListContextMenuOpening = "LiveListContextMenuOpening";

        public const string LiveListResultsContextMenuOpening = "LiveListResultsContextMenuOpening";
        public const string FaceFinderContextMenuOpening = "FaceFinderContextMenuOpening";
        public const string RecordedTreeContextMenuOpening = "RecordedTreeContextMenuOpening";

        public const string RecordedListContextMenuOpening = "RecordedListContextMenuOpening";

        public const string RecordedListResultsContextMenuOpening = "RecordedListResultsContextMenuOpening";

        /// <summary>
        /// AlarmTreeContextMenuOpening is a suffix of RealTimeAlarmTreeContextMenuOpening.
        /// </summary>
        public const string AlarmTreeContextMenuOpening = "AlarmTreeContextMenuOpening";
        public const string RealTimeAlarmTreeContextMenuOpening = "RealTimeAlarmTreeContextMenuOpening";

        public const string AlarmListContextMenuOpening = "AlarmListContextMenuOpening";

        public const string AlarmResultsListContextMenuOpening = "AlarmResultsListContextMenuOpening";

        public const string AlarmAttachmentsResultsListContextMenuOpening = "AlarmAttachmentsResultsListContextMenuOpening";

        #endregion Tree Navigation Control Events
    }
    #endregion

    #region Live Time Zone Change
    public partial class EventTopicNames
    {
        #region Live Time Zone Change "Events"

        /// <summary>
        /// The time zone preference value and TimeZoneChanged are separate values.
        /// </summary>
        public const string TimeZonePrefernceChanged = "TimeZonePrefernceChanged";

        public const string TimeZoneChanged = "TimeZoneChanged";

        /// <summary>
        /// OnInitSiteRefresh and OnSitesRefreshed are distinct from FaceFinderSiteRefresh.
        /// </summary>
        public const string OnInitSiteRefresh = "OnInitSiteRefresh";

        public const string OnSitesRefreshed = "OnSitesRefreshed";

        #endregion Live Time Zone Change "Events"
    }
    #endregion

    #region Video Versioning
    public partial class EventTopicNames
    {
        #region Video Versioning Events

        /// <summary>
        /// The lower version launch and the two export check changes are independent values.
        /// </summary>
        public const string LaunchReviewLowerVersionEvent = "LaunchReviewLowerVersionEvent";

        public const string ServerSideExportCheckedChanged = "ServerSideExportCheckedChanged";

        public const string ReviewExportCheckedChanged = "ReviewExportCheckedChanged";

        #endregion
    }
    #endregion

    #region Mouse Clicked
    public partial class EventTopicNames
    {
        #region Mouse Events

        /// <summary>
        /// PlayerMouseClicked is a suffix of PTZPlayerMouseClicked, so an EndsWith test on it
        /// matches both.
        /// </summary>
        public const string PlayerMouseClicked = "PlayerMouseClicked";

        public const string PTZPlayerMouseClicked = "PTZPlayerMouseClicked";

        public const string PlayerMouseDown = "PlayerMouseDown";

        public const string PlayerDoubleClick = "PlayerDoubleClick";

        #endregion
    }
    #endregion

    #region Video Playing

    public partial class EventTopicNames
    {
        #region Video Playing Events

        /// <summary>
        /// The started and failed values share the "VideoPlaying" prefix.
        /// </summary>
        public const string VideoPlayingStarted = "VideoPlayingStarted";

        public const string VideoPlayingFailed = "VideoPlayingFailed";
        /// <summary>
        /// Live, recorded and video display task changes are three distinct values.
        /// </summary>
        public const string LiveTaskChanged = "LiveTaskChanged";
        public const string RecordedTaskChanged = "RecordedTaskChanged";
        public const string VideoDisplayTaskChanged = "VideoDisplayTaskChanged";
        public const string SystemStandbyChanged = "SystemStandbyChanged";
        #endregion
    }

    #endregion
    #region Execption Notification
    public partial class EventTopicNames
    {
        #region Permanent Application Error
        /// <summary>
        /// ShowPermanentErrorLogWindow and ShowErrorLogWindow both start with "Show" and end with
        /// "ErrorLogWindow", but neither contains the other.
        /// </summary>
        public const string ShowPermanentErrorLogWindow = "ShowPermanentErrorLogWindow";
        #endregion Permanent Application Error

        #region Error Log Window
        public const string ShowErrorLogWindow = "ShowErrorLogWindow";

        #endregion Error Log Window

        #region Seeking Change Position
        /// <summary>
        /// Each value in this part sits in its own region, and regions do not change the compiled
        /// type.
        /// </summary>
        public const string SeekWhileChangingPosition = "SeekWhileChangingPosition";
        #endregion Seeking Change Position

        #region Fixed Frame Rate on High Speed Playback

        public const string FixedFrameRateOnHighSpeedPlayback = "FixedFrameRateOnHighSpeedPlayback";
        #endregion Fixed Frame Rate on High Speed Playback

        #region Video Quality mode

        public const string VideoQualityMode = "VideoQualityMode";
        #endregion Video Quality mode

        #region Continuous Range

        public const string ContinuousRangeValueChanged = "ContinuousRangeValueChanged";

        #endregion Continuous Range
    }

    #endregion

    #region Designation
    public partial class EventTopicNames
    {
        #region Designation Events

        /// <summary>
        /// The leave and enter values for the main workspace differ only in their first word.
        /// </summary>
        public const string LeaveMainWorkSpace = "LeaveMainWorkSpace";
        public const string EnterMainWorkSpace = "EnterMainWorkSpace";

        public const string StartLiveDesignationOperation = "StartLiveDesignationOperation";

        /// <summary>
        /// Changed and Changing are two distinct values for the workspace view.
        /// </summary>
        public const string WorkspaceViewChanged = "WorkspaceViewChanged";

        public const string WorkspaceViewChanging = "WorkspaceViewChanging";

        public const string PreviewSeletionChange = "PreviewSeletionChange";

        /// <summary>
        /// The hide and show values for the designated workspace differ only in their first word.
        /// </summary>
        public const string HideDesignatedWorkspace = "HideDesignatedWorkspace";

        public const string ShowDesignatedWorkspace = "ShowDesignatedWorkspace";

        /// <summary>
        /// This value is separate from StartLiveDesignationOperation, as the spelling of each value
        /// shows.
        /// </summary>
        public const string StartDesignatation = "StartDesignatation";

        #endregion Designation Events
    }
    #endregion

    #region USB KeyBoard PTZ

    public partial class EventTopicNames
    {
        #region USB KeyBoard PTZ Events

        /// <summary>
        /// The preset, axis and quick query values from the USB keyboard are three distinct
        /// strings.
        /// </summary>
        public const string UsbKeyboardPresetRequested = "UsbKeyboardPresetRequested";

        public const string UsbAxisValueChanged = "UsbAxisValueChanged";

        public const string UsbKeyboardQuickQueryPressed = "UsbKeyboardQuickQueryPressed";

        #endregion USB KeyBoard PTZ Events
    }

    #endregion

    #region Play Live

    public partial class EventTopicNames
    {
        #region Play Live Events

        /// <summary>
        /// This value is separate from PlayLiveDoneEvent and DisplayLiveCamera.
        /// </summary>
        public const string PlayLiveEvent = "PlayLiveEvent";

        #endregion Play Live Events
    }

    #endregion
    #region Play Recorded
    public partial class EventTopicNames
    {
        #region Play Recorded Events

        /// <summary>
        /// This is the only member under the Play Recorded region.
        /// </summary>
        public const string SwitchToRecorded = "SwitchToRecorded";

        #endregion Play Recorded Events
    }

    #endregion

    #region Export Service
    public partial class EventTopicNames
    {
        #region Automatic Export events

        /// <summary>
        /// AutomaticExportPreferenceValueChanged differs from
        /// AutomaticServerSideExportPreferenceValueChanged in the Server Side Export part, although
        /// both end in "PreferenceValueChanged".
        /// </summary>
        public const string AutomaticExportPreferenceValueChanged = "AutomaticExportPreferenceValueChanged";

        public const string AutomaticExportFolderPreferenceValueChanged = "AutomaticExportFolderPreferenceValueChanged";

        public const string AutomaticExportDefaultPreviousMinutesToExportChanged = "AutomaticExportDefaultPreviousMinutesToExportChanged";

        public const string ExportFileFormatsPropertyChanged = "ExportFileFormatsPropertyChanged";

        public const string AutomaticExportTypePropertyChanged = "AutomaticExportTypePropertyChanged";

        /// <summary>
        /// ExportAllTiles is unrelated by string to the UI site name "Export All" in
        /// UIExtensionSiteNames.
        /// </summary>
        public const string ExportAllTiles = "ExportAllTiles";

        public const string BeforeExportPendingDialogOpened = "BeforeExportPendingDialogOpened";

        public const string OnApplicationPromptCanceled = "OnApplicationPromptCanceled";

        #endregion Automatic Export events
    }
    #endregion

    #region Master Detail View
    public partial class EventTopicNames
    {
        #region Master Detail Events

        /// <summary>
        /// All 9 values in this region start with "MasterDetail". The first three use
        /// "MasterDetail" and the rest use "MasterDetails", so StartsWith("MasterDetailView")
        /// matches only 866 and 868 of them.
        /// </summary>
        public const string MasterDetailViewSelectionChanged = "MasterDetailViewSelectionChanged";

        public const string MasterDetailViewCreateAdaptor = "MasterDetailViewCreateAdaptor";

        public const string MasterDetailSelectedSiteChanged = "MasterDetailSelectedSiteChanged";

        public const string MasterDetailsViewTreeSingleItemDoubleClick = "MasterDetailsViewTreeSingleItemDoubleClick";

        public const string MasterDetailsViewTreeGroupItemDoubleClick = "MasterDetailsViewTreeGroupItemDoubleClick";

        public const string MasterDetailsViewTreeItemDrag = "MasterDetailsViewTreeItemDrag";

        public const string MasterDetailsViewListSingleItemDoubleClick = "MasterDetailsViewListSingleItemDoubleClick";

        public const string MasterDetailsViewListGroupItemDoubleClick = "MasterDetailsViewListGroupItemDoubleClick";

        public const string MasterDetailsViewListItemDrag = "MasterDetailsViewListItemDrag";

        #endregion Master Details Events
    }
    #endregion

    #region Server Side Export
    public partial class EventTopicNames
    {
        #region Server Side Export events

        /// <summary>
        /// The server-side and review automatic export values are separate.
        /// </summary>
        public const string AutomaticServerSideExportPreferenceValueChanged = "AutomaticServerSideExportPreferenceValueChanged";

        public const string AutomaticReviewExportPropertyChanged = "AutomaticReviewExportPropertyChanged";

        public const string ExportViewValidationCompleted = "ExportViewValidationCompleted";

        public const string ExportViewStartMainExportCompleted = "ExportViewStartMainExportCompleted";

        public const string AutoExportTileExportInformationRequested = "AutoExportTileExportInformationRequested";

        public const string AutoExportTileExportViewRequested = "AutoExportTileExportViewRequested";

        /// <summary>
        /// ExportTileRequested in the Export Events part is a suffix of this value, so
        /// EndsWith("ExportTileRequested") matches both.
        /// </summary>
        public const string AutoExportTileRequested = "AutoExportTileRequested";

        #endregion Server Side Export events
    }
    #endregion
    #region TimeLine
    public partial class EventTopicNames
    {
        #region  Events

        /// <summary>
        /// ShowActivityTimeline and OnTimeLineContextMenuOpening are distinct. Note that "TimeLine"
        /// and "Timeline" differ in casing.
        /// </summary>
        public const string ShowActivityTimeline = "ShowActivityTimeline";
        public const string OnTimeLineContextMenuOpening = "OnTimeLineContextMenuOpening";

        #endregion
    }
    #endregion
    #region Player Content Control
    public partial class EventTopicNames
    {
        #region Player Content Events

        /// <summary>
        /// This is the single member of the Player Content region.
        /// </summary>
        public const string PlayerContentOverriden = "PlayerContentOverriden";
        #endregion
    }
    #endregion
}

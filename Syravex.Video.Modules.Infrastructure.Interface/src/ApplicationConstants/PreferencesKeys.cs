/*
 * Defines string keys and values for user preferences in three parallel classes. PreferencesKeys
 * holds readable text with spaces and units, PreferencesKeysNames holds compact PascalCase names
 * for mostly the same settings, and PreferencesKeysValues holds choice and default text such as
 * "On", "High" or "300". The first two share member names, not text: PreferencesKeys.TimeZone is
 * "Time Zone" and PreferencesKeysNames.TimeZone is "TimeZone". The classes do not mirror each
 * other completely. All members but one are const, so their text is compiled into callers.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants
{
    /// <summary>
    /// Some text carries a unit in brackets, like "(sec)", "(%)" or "(minutes)". The bracketed part
    /// belongs to the string, so any exact comparison has to include it.
    /// </summary>
    public class PreferencesKeys
    {
        // General
        public const string AlarmActionThreshold = "Alarm Priority Threshold";
        public const string TimeFormat = "Time";
        public const string TimeZone = "Time Zone";
        public const string NewAlarmFlashSeconds = "Alarm Icon Flash Duration";
        public const string TaskBarNotification = "Task Bar Notification";
        public const string PlayAlertOnNewAlarm = "Play Alert on New Alarm";

        // Display
        public const string LiveDeInterLaceMode = "Live De-Interlacing Mode";
        public const string RemoteLiveQuality = "Remote Live Video Quality";
        public const string AutoPlayAudio = "Auto Play Audio";
        public const string MouseWheelControlsVideoPlayback = "Mouse Wheel Controls Video Playback";
        public const string SpinningMouseWheelScale = "Spinning Mouse Wheel Scale";
        public const string RemotePlaybackQuality = "Remote Playback Video Quality";
        public const string PlayBackDeInterLaceMode = "Playback De-Interlacing Mode";

        // Alarms
        public const string NumberOfAlarmsToRetrieve = "Number of alarms to retrieve";
        public const string PlayRecordedOnNewAlarm = "Play Recorded Video On New Alarm";
        public const string PlayLiveOnNewAlarm = "Play Live Video On New Alarm";

        // Tracking
        public const string InstantReplayTimeFrame = "Quick query time frame (sec)";
        public const string InstantJumpTimeFrame = "Quick jump time frame (sec)";
        public const string ScheduledRestores = "Scheduled Restores";
        public const string RestoreOnNewAlarm = "Restore Application Window On Alarm";

        // Headers for Preferences Dialog
        public const string AlarmsHeader = "Alarms";
        public const string TrackingHeader = "Tracking";
        public const string ApplicationHeader = "Application";
        public const string DisplayHeader = "Display";
        public const string TimeLineHeader = "Timeline";
        public const string VideoQualityHeader = "Video Quality";

        //Timeline
        public const string UseOverlay = "Use Overlay";
        public const string PlaybarAutohide = "Playbar Autohide";
        public const string ShowActivityTimeline = "Show Activity Timeline";
        public const string ShowCameraPreview = "Show Camera Preview";
        public const string CameraPreviewDelay = "Camera Preview Delay";

        // POS
        public const string POSHeader = "POS";
        /// <summary>
        /// This one is static string, not const. It is read at run time, can be reassigned while
        /// the program runs, and cannot serve as a case label or attribute argument the way the
        /// others can.
        /// </summary>
        public static string ClearWorkspaceForNewPOSEntity = "Clear workspace when receipt selected";
        /// <summary>
        /// The apostrophe and the full stop at the end are part of the value.
        /// </summary>
        public const string AutoSyncPOSVideo = "Synchronize Receipt's video tiles automatically.";
        public const string ShowKeyboardShortcuts = "Show keyboard shortcuts";
        public const string SystemStandby = "System standby";
        public const string AlwaysDisplayDateTime = "Always display date and time";
        public const string DefaultObjectTypeForTracking = "Default object type for tracking";
        public const string DefaultObjectHeightForTracking = "Default object height for tracking";
        public const string DefaultObjectHeightForTrackingUnitMeasurementType = "Default object height for tracking unit measurement type";
        /// <summary>
        /// This text and FaceFinderGroupingTime start in lower case. .NET string comparison is
        /// case-sensitive unless asked otherwise, so the case matters.
        /// </summary>
        public const string ContinuousRange = "continuous range (%)";
        /// <summary>
        /// The seek while changing position application setting key
        /// </summary>
        public const string SeekWhileChangingPosition = "Seek While Changing Position";

        /// <summary>
        /// The video quality mode application setting key
        /// </summary>
        public const string VideoQualityMode = "Video Quality Mode";

        // Export 
        public const string ExportHeader = "Export";
        public const string AutomaticExportEnabled = "Automatic export enabled";
        public const string AutomaticExportFolder = "Automatic export folder";
        public const string AutomaticExportType = "Automatic export type";
        public const string AutomaticExportCodecInstallation = "Automatic export codec installation";
        public const string AutomaticExportAutorunFunctionality = "Automatic export autorun functionality";
        public const string AutomaticExportSiteName = "Automatic export site name";
        /// <summary>
        /// Unlike the other export keys, this text has no "Automatic export" prefix, although the
        /// member name does.
        /// </summary>
        public const string AutomaticExportDefaultPreviousMinutesToExport = "Default previous minutes to export";
        public const string AutomaticExportDefaultFileNamePrefix = "Automatic export default file name prefix";
        public const string AutomaticReviewExport = "Automatic export Review Offline";
        public const string AutomaticServerSideExport = "Automatic Server Side Export";

        //Bookmarks
        public const string QuickBookmarkNameTemplate = "Quick Bookmark Name Template";

        // Face Finder
        public const string FaceFinderHeader = "Face Finder";
        /// <summary>
        /// The three Face Finder texts do not say Face Finder, only the duration and its unit; only
        /// the member names carry the grouping.
        /// </summary>
        public const string FaceFinderPrerollDuration = "Preroll duration (seconds)";
        public const string FaceFinderPlaybackDuration = "Playback duration (seconds)";
        public const string FaceFinderGroupingTime = "grouping duration (minutes)";


        /// <summary>
        /// Sits after all section comments and belongs to none of them.
        /// </summary>
        public const string ShowCameraInDigitalPreset = "Show Camera In Digital Preset Tree";
    }

    /// <summary>
    /// Choice and default text for preferences. Numbers are stored as strings ("300", "60", "20"),
    /// so a reader has to parse them. The names hint at which key each goes with, but nothing in
    /// the class links them.
    /// </summary>
    public class PreferencesKeysValues
    {
        // General
        public const string Low = "Low";
        public const string High = "High";
        public const string Critical = "Critical";
        public const string Medium = "Medium";
        public const string On = "On";
        public const string Off = "Off";
        public const string Enabled = "Enabled";
        /// <summary>
        /// Read against InstantReplayTimeFrame, whose text ends "(sec)", "300" is 300 seconds,
        /// which is five minutes; InstantJump's "60" would be one minute.
        /// </summary>
        public const string InstantReplay = "300";
        public const string InstantJump = "60";
        public const string Disabled = "Disabled";
        /// <summary>
        /// The leading underscore is there because a C# identifier cannot begin with a digit; the
        /// stored text is "24H" with no underscore. The same holds for _2s, _5s and _10s.
        /// </summary>
        public const string _24H = "24H";
        public const string LocalTime = "Local Time";

        // Display
        public const string Fast = "Fast";
        public const string None = "None";
        public const string Full = "Full";
        public const string Normal = "Normal";

        // POS
        public const string WorkstationTimeZone = "Workstation";
        public const string SiteTimeZone = "Site";


        // Bookmark
        public const string QuickBookmarkTitle = "[CameraName]";

        /// <summary>
        /// ContinuousRange also exists in PreferencesKeys and PreferencesKeysNames, with different
        /// text each time, so spell out the class name wherever more than one is in scope.
        /// </summary>
        public const string ContinuousRange = "20";

        /// <summary>
        /// No member marks which of these two choices is the default.
        /// </summary>
        public const string BestPerformance = "Best Performance";
        public const string BestQuality = "Best Quality";

        /// <summary>
        /// Five duration choices from Never to Infinite. The middle three are text with a unit ("2
        /// sec"), not numbers of seconds.
        /// </summary>
        public const string Never = "Never";
        public const string _2s = "2 sec";
        public const string _5s = "5 sec";
        public const string _10s = "10 sec";
        public const string Infinite = "Infinite";
    }

    /// <summary>
    /// Compact names with no spaces, which for most settings equal the member name itself.
    /// TimeLineHeader, ExportHeader and FaceFinderHeader from PreferencesKeys have no match here,
    /// and FrameAdvenced has no match there.
    /// </summary>
    public class PreferencesKeysNames
    {
        // General
        public const string AlarmActionThreshold = "AlarmActionThreshold";
        public const string TimeFormat = "TimeFormat";
        public const string TimeZone = "TimeZone";
        public const string PlayAlertOnNewAlarm = "PlayAlertOnNewAlarm";
        public const string NewAlarmFlashSeconds = "NewAlarmFlashSeconds";
        public const string TaskBarNotification = "TaskBarNotification";

        // Display
        public const string LiveDeInterLaceMode = "LiveDeInterLaceMode";
        public const string RemoteLiveQuality = "RemoteLiveQuality";
        public const string AutoPlayAudio = "AutoPlayAudio";
        public const string MouseWheelControlsVideoPlayback = "MouseWheelControlsVideoPlayback";
        public const string SpinningMouseWheelScale = "SpinningMouseWheelScale";
        public const string RemotePlaybackQuality = "RemotePlaybackQuality";
        public const string PlayBackDeInterLaceMode = "PlayBackDeInterLaceMode";

        // Alarms
        public const string NumberOfAlarmsToRetrieve = "NumberOfAlarmsToRetrieve";
        public const string PlayLiveOnNewAlarm = "PlayLiveOnNewAlarm";

        // Tracking
        public const string InstantReplayTimeFrame = "InstantReplayTimeFrame";
        public const string InstantJumpTimeFrame = "InstantJumpTimeFrame";
        public const string ScheduledRestores = "ScheduledRestores";
        /// <summary>
        /// PlayRecordedOnNewAlarm sits under the Tracking comment here but under Alarms in
        /// PreferencesKeys. The section comments differ between the classes and mean nothing to the
        /// code.
        /// </summary>
        public const string PlayRecordedOnNewAlarm = "PlayRecordedOnNewAlarm";
        public const string RestoreOnNewAlarm = "RestoreOnNewAlarm";

        // Headers for Preferences Dialog
        public const string AlarmsHeader = "Alarms";
        /// <summary>
        /// Header values keep their spaces and equal the PreferencesKeys header text; for example,
        /// VideoQualityHeader is "Video Quality" in both.
        /// </summary>
        public const string TrackingHeader = "Tracking";
        public const string ApplicationHeader = "Application";
        public const string DisplayHeader = "Display";
        public const string VideoQualityHeader = "Video Quality";

        //Timeline
        public const string UseOverlay = "UseOverlay";
        public const string PlaybarAutohide = "PlaybarAutohide";
        public const string ShowActivityTimeline = "ShowActivityTimeline";
        public const string ShowCameraPreview = "ShowCameraPreview";
        public const string CameraPreviewDelay = "CameraPreviewDelay";
        public const string ShowKeyboardShortcuts = "ShowKeyboardShortcuts";
        public const string SystemStandby = "SystemStandby";
        public const string AlwaysDisplayDateTime = "AlwaysDisplayDateTime";
        public const string QuickBookmarkNameTemplate = "QuickBookmarkNameTemplate";
        public const string ContinuousRange = "ContinuousRange";


        // POS
        public const string POSHeader = "POS";
        public const string ClearWorkspaceForNewPOSEntity = "ClearWorkspaceForNewPOSEntity";
        public const string AutoSyncPOSVideo = "AutoSyncPOSVideo";
        public const string DefaultObjectTypeForTracking = "DefaultObjectTypeForTracking";
        public const string DefaultObjectHeightForTracking = "DefaultObjectHeightForTracking";
        public const string DefaultObjectHeightForTrackingUnitMeasurementType = "DefaultObjectHeightForTrackingUnitMeasurementType";
        /// <summary>
        /// The seek while changing position application setting key name
        /// </summary>
        public const string SeekWhileChangingPosition = "SeekWhileChangingPosition";

        /// <summary>
        /// The video quality mode application setting key name 
        /// </summary>
        public const string VideoQualityMode = "VideoQualityMode";
        /// <summary>The frame advance step the player starts with ("1", "15 seconds"...).</summary>
        public const string FrameAdvenced = "FrameAdvanced";

        // Export

        public const string AutomaticExportEnabled = "AutomaticExportEnabled";
        /// <summary>
        /// The export names repeat the member names exactly, unlike their PreferencesKeys texts,
        /// which use sentence case with spaces.
        /// </summary>
        public const string AutomaticExportFolder = "AutomaticExportFolder";
        public const string AutomaticExportType = "AutomaticExportType";
        public const string AutomaticExportCodecInstallation = "AutomaticExportCodecInstallation";
        public const string AutomaticExportAutorunFunctionality = "AutomaticExportAutorunFunctionality";
        public const string AutomaticExportSiteName = "AutomaticExportSiteName";
        public const string AutomaticExportDefaultPreviousMinutesToExport = "AutomaticExportDefaultPreviousMinutesToExport";
        public const string AutomaticExportDefaultFileNamePrefix = "AutomaticExportDefaultFileNamePrefix";
        public const string AutomaticReviewExport = "AutomaticReviewExport";
        public const string AutomaticServerSideExport = "AutomaticServerSideExport";

        // Face Finder
        public const string FaceFinderPrerollDuration = "FaceFinderPrerollDuration";
        public const string FaceFinderPlaybackDuration = "FaceFinderPlaybackDuration";
        public const string FaceFinderGroupingTime = "FaceFinderGroupingTime";

        public const string ShowCameraInDigitalPreset = "ShowCameraInDigitalPreset";
    }
}

/*
 * Holds two sets of fixed display strings: MenuNames for menu item text and OperationName for
 * operation labels. Every member is a compile-time const, so its text is copied into each assembly
 * that reads it, and changing a value means rebuilding those assemblies too. Neither class has
 * state or behaviour.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants
{
    /// <summary>
    /// Member names do not always match their text: Ptz is "Hide Ptz Bar", AllMonitors is
    /// "Monitors..." and ThreeSixty is "Panomorph View", so search by member name rather than by
    /// the visible text.
    /// </summary>
    public class MenuNames
    {
        public const string QuickQuery = "Quick Query";
        public const string QuickForward = "Quick Forward";
        public const string QuickBackward = "Quick Backward";
        public const string Export = "Export";
        public const string ImageToolKit = "ImageToolKit";
        public const string Ptz = "Hide Ptz Bar";
        public const string AuthenticateVideo = "Authenticate Video";
        public const string SetFrameAdvance = "Set Frame Advance";
        public const string LoopVideo = "Loop Video";
        public const string PlayLive = "Play Live";
        public const string CameraProperties = "Camera Properties";
        public const string GetBookmarks = "Get Bookmarks";
        public const string Bookmarks = "Bookmarks";
        public const string QuickBookmark = "Quick Bookmark";
        public const string StartRecording = "Start Recording";
        public const string StopRecording = "Stop Recording";
        public const string Tools = "Tools";
        public const string CloseTile = "Close Tile";
        public const string DigitalPTZ = "Digital PTZ";
        public const string TearOffTile = "Tear Off Tile";
        public const string TearOff = "TearOff";
        public const string SyncWith = "Sync With...";
        /// <summary>
        /// The step labels are text only, and the number in "15 Seconds" is not available as a
        /// number from this class.
        /// </summary>
        public const string SingleFrame = "Single Frame";
        public const string Seconds1 = "1 Second";
        public const string Seconds2 = "2 Seconds";
        public const string Seconds5 = "5 Seconds";
        public const string Seconds15 = "15 Seconds";
        public const string Seconds60 = "60 Seconds";
        public const string Refresh = "Refresh";
        public const string Delete = "Delete";
        public const string AcknowledgeAlarm = "Acknowledge Alarm";
        public const string UnAcknowledgeAlarm = "UnAcknowledge Alarm";
        public const string AllMonitors = "Monitors...";
        public const string SendToMonitor="Send to Monitor";
        /// <summary>
        /// Unlike its neighbours, this is a full sentence with trailing dots rather than a short
        /// label.
        /// </summary>
        public const string LoadingMonitors = "Loading monitors, please try again in a moment ...";
        public const string ThreeSixty = "Panomorph View";
        public const string CreateSyncGroup = "Create Sync Group";
        public const string Remove = "Remove";
        public const string StartTracking = "Start Tracking";
        public const string AttachSnapshot = "Attach Snapshot To Incident";
        public const string AttachVideo = "Attach Video To Incident";
        public const string CreateIncident = "Create Incident";
        public const string StartTrackingSession = "Start Tracking Session";
    }

    /// <summary>
    /// Eight operation labels; ExportVideo is "Export Video" while MenuNames.Export is just
    /// "Export", so similar wording is not the same value.
    /// </summary>
    public class OperationName
    {
        public const string LiveVideo = "Live Video";
        public const string RecordedVideo = "Recorded Video";
        public const string PtzControl = "Ptz Control";
        public const string PtzLock = "Ptz Lock";
        public const string PtzCameraConfiguration = "Ptz Camera Configuration";
        public const string ExportVideo = "Export Video";
        public const string InvestigationManagement = "Investigation Management";
        public const string AlarmsHistory = "Alarms History";
    }
}

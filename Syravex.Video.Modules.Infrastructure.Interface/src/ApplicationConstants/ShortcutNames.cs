/*
 * Holds fixed shortcut identifiers for video functions and the text that wraps a key in a tooltip,
 * so every caller uses the same spelling for each action.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface.ApplicationConstants
{
    /// <summary>
    /// Represents the regiter shortcut names that can be used for all functions throughout application.
    /// </summary>
    public class ShortcutNames
    {
        /// <summary>
        /// Placing a key between the prefix and the suffix gives tooltip text such as " (Ctrl+K)",
        /// ready to append after an action caption; the leading space keeps it apart from that
        /// caption.
        /// </summary>
        public const string TooltipPrefix = " (Ctrl+";
        public const string TooltipSuffix = ")";

        #region Video

        /// <summary>
        /// The identifiers are compared as plain strings, so changing one breaks any lookup that
        /// still uses the old text; QUICKBOOKMARKS, for example, holds the singular
        /// "QuickBookmark".
        /// </summary>
        public const string PLAYPAUSE = "PlayPause";
        public const string TOOLMENU = "ToolMenu";
        public const string IMAGETOOLKIT = "ImageToolkit";
        public const string VIDEOEXPORT = "VideoExport";
        public const string BOOKMARKS = "Bookmarks";
        public const string QUICKBOOKMARKS = "QuickBookmark";
        public const string QUICKQUERY = "QuickQuery";
        public const string TEAROFF = "TearOff";
        public const string FULLSCREEN = "FullScreen";
        public const string LIVEVIDEO = "LiveVideo";
        public const string ACKNOWLEDGEALARM = "Acknowledge";
        public const string UNACKNOWLEDGEALARM = "Unacknowledge";
        public const string STARTTRACKING = "StartTracking";
        public const string ATTACH_VIDEO_TO_INCIDENT = "AttachVideoToIncident";
        public const string ATTACH_IMAGE_TO_INCIDENT = "AttachImageToIncident";
        public const string CREATE_INCIDENT = "CreateIncident";
        public const string OUTPUTRELAYS = "OutputRelays";       
        public const string START_TRACKING_SESSION = "StartTrackingSession";
        #endregion
    }
}

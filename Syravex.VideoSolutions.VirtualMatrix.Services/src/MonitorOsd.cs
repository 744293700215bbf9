namespace Syravex.VideoSolutions.VirtualMatrix.Services
{
    /// <summary>
    /// The on-screen display of the matrix's monitors: whether it shows and the date and time
    /// formats the user configured (the defaults while none is).
    /// </summary>
    public static class MonitorOsd
    {
        /// <summary>The date format shown when the user set none.</summary>
        public const string DefaultDateFormat = "yyyy-MM-dd";

        /// <summary>The time format shown when the user set none.</summary>
        public const string DefaultTimeFormat = "HH:mm:ss";

        /// <summary>Whether the display is shown.</summary>
        public static bool OsdEnabled { get; set; }

        /// <summary>The date format the user configured; empty for the default.</summary>
        public static string UserConfiguredOSDDateFormat { get; set; }

        /// <summary>The time format the user configured; empty for the default.</summary>
        public static string UserConfiguredOSDTimeFormat { get; set; }

        /// <summary>The date format shown: the user's, else the default.</summary>
        public static string GetDefaultOrProfileDateFormat()
        {
            return string.IsNullOrEmpty(UserConfiguredOSDDateFormat) ? DefaultDateFormat : UserConfiguredOSDDateFormat;
        }

        /// <summary>The time format shown: the user's, else the default.</summary>
        public static string GetDefaultOrProfileTimeFormat()
        {
            return string.IsNullOrEmpty(UserConfiguredOSDTimeFormat) ? DefaultTimeFormat : UserConfiguredOSDTimeFormat;
        }
    }

    /// <summary>
    /// Where the display's elements (camera name, date, time...) go over live video: "element=position"
    /// pairs separated by ';'.
    /// </summary>
    public static class LiveMonitorOsd
    {
        /// <summary>The positions used when the user set none.</summary>
        public const string DefaultPositions = "CameraName=TopLeft;Date=BottomLeft;Time=BottomRight";

        /// <summary>The positions the user configured; empty for the default.</summary>
        public static string UserLiveOsdElementPositions { get; set; }

        /// <summary>The positions in force.</summary>
        public static string CurrentPositions { get; private set; }

        /// <summary>The positions shown: the user's, else the default.</summary>
        public static string GetDefaultOrProfileLiveConfiguration()
        {
            return string.IsNullOrEmpty(UserLiveOsdElementPositions) ? DefaultPositions : UserLiveOsdElementPositions;
        }

        /// <summary>Puts the positions shown in force.</summary>
        public static void SetOsdPositions()
        {
            CurrentPositions = GetDefaultOrProfileLiveConfiguration();
        }
    }

    /// <summary>
    /// Where the display's elements go over recorded video (as <see cref="LiveMonitorOsd"/>).
    /// </summary>
    public static class RecordedMonitorOsd
    {
        /// <summary>The positions used when the user set none.</summary>
        public const string DefaultPositions = "CameraName=TopLeft;Date=BottomLeft;Time=BottomRight;Playback=TopRight";

        /// <summary>The positions the user configured; empty for the default.</summary>
        public static string UserPlaybackOsdElementPositions { get; set; }

        /// <summary>The positions in force.</summary>
        public static string CurrentPositions { get; private set; }

        /// <summary>The positions shown: the user's, else the default.</summary>
        public static string GetDefaultOrProfileLiveConfiguration()
        {
            return string.IsNullOrEmpty(UserPlaybackOsdElementPositions) ? DefaultPositions : UserPlaybackOsdElementPositions;
        }

        /// <summary>Puts the positions shown in force.</summary>
        public static void SetOsdPositions()
        {
            CurrentPositions = GetDefaultOrProfileLiveConfiguration();
        }
    }
}

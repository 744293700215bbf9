namespace Syravex.Diagnostics
{
    /// <summary>The sources the media services name in their <see cref="EtwLogger"/> traces.</summary>
    public enum EtwModules : ushort
    {
        /// <summary>A component of the media services (the media clock...).</summary>
        MediaComponent = 1,
    }

    /// <summary>The events the media services name in their <see cref="EtwLogger"/> traces.</summary>
    public enum EtwEvents : ushort
    {
        /// <summary>One measurement of the difference between this clock and the server's.</summary>
        MediaClockSyncMeasurment = 1,
        /// <summary>The media clock was corrected.</summary>
        MediaClockFix = 2,
        /// <summary>The server's time could not be read.</summary>
        MediaClockSyncError = 3,
        /// <summary>When the clock is synchronized next.</summary>
        MediaClockSyncNextRun = 4,
    }
}

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>Markers the site's services put in the values they report.</summary>
    public static class Constants
    {
        /// <summary>
        /// Appended to the firmware version a device reports when its firmware is older than the
        /// system requires (the device must be updated to the system's version).
        /// </summary>
        public const string HDROutdatedFirmwareVersion = " (outdated)";
    }
}

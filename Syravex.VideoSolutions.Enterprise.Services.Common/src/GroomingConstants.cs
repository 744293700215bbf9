namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Names shared by the grooming service and its groomer plug-ins.
    /// </summary>
    public static class GroomingConstants
    {
        /// <summary>The plug-in type every groomer registers under.</summary>
        public const string GroomerType = "Groomer";
    }
}

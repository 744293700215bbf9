namespace Syravex.Vms.ServiceSDK.Common.SdkHelpers
{
    using Syravex.VideoSolutions.Diagnostics.Logging;
    using Syravex.Vms.ServiceSDK.Common.Loggers;

    /// <summary>
    /// The adaptors' shared trace logger: the "CameraAdaptors" log of the streaming host.
    /// </summary>
    public static class AdaptorLogHelper
    {
        private static readonly IAdaptorLogger s_traceLog = new AdaptorLogger(GlobalLogManager.GetLogger("CameraAdaptors"));

        /// <summary>The logger adaptors write to when they have no logger of their own.</summary>
        public static IAdaptorLogger TraceLog
        {
            get { return s_traceLog; }
        }
    }
}

using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.Vms.CommonBusinessLayer
{
    /// <summary>
    /// What the business layer's classes share.
    /// </summary>
    public static class BusinessLayer
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(BusinessLayer));
        private static readonly IExtendedLog s_statistics = GlobalLogManager.GetLogger("Statistics");

        /// <summary>
        /// The business layer's system log.
        /// </summary>
        public static ISystemLog SystemLogger
        {
            get { return s_logger.SystemLogger; }
        }

        /// <summary>
        /// The business layer's statistics log (the performance counters logged periodically).
        /// </summary>
        public static ISystemLog StatisticsLogger
        {
            get { return s_statistics.SystemLogger; }
        }
    }
}

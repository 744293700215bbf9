namespace Syravex.Vms.ServiceSDK.Common.Loggers
{
    using Syravex.Logging.spi;

    /// <summary>
    /// The level a service logger writes from: each level writes its own messages and those of
    /// the levels above it.
    /// </summary>
    public enum LogLevel
    {
        Off = 0,
        Fatal,
        Error,
        Warning,
        Audit,
        Info,
        Debug,
        All,
    }

    /// <summary>
    /// Maps a LogLevel onto the logging library's Level.
    /// </summary>
    public static class LogLevelHelper
    {
        /// <summary>
        /// The logging library's level for the given service log level.
        /// </summary>
        public static Level ConvertLogLevelToLevel(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Off: return Level.OFF;
                case LogLevel.Fatal: return Level.FATAL;
                case LogLevel.Error: return Level.ERROR;
                case LogLevel.Warning: return Level.WARN;
                case LogLevel.Audit: return Level.AUDIT;
                case LogLevel.Info: return Level.INFO;
                case LogLevel.Debug: return Level.DEBUG;
                default: return Level.ALL;
            }
        }
    }
}

namespace Syravex.Vms.ServiceSDK.Common.Loggers
{
    using System;
    using Syravex.Logging;

    /// <summary>
    /// The logger an adaptor writes through; each message names the adaptor and is built only
    /// when it is written.
    /// </summary>
    public interface IAdaptorLogger
    {
        /// <summary>Writes a debug message.</summary>
        void LogDebug(string adaptorName, Func<string> message);
        /// <summary>Writes a debug message given as text.</summary>
        void LogDebug(string adaptorName, string message);
        /// <summary>Writes an info message.</summary>
        void LogInfo(string adaptorName, Func<string> message);
        /// <summary>Writes an audit message.</summary>
        void LogAudit(string adaptorName, Func<string> message);
        /// <summary>Writes a warning.</summary>
        void LogWarning(string adaptorName, Func<string> message);
        /// <summary>Writes an error.</summary>
        void LogError(string adaptorName, Func<string> message);
        /// <summary>Writes a fatal message.</summary>
        void LogFatal(string adaptorName, Func<string> message);
    }

    /// <summary>
    /// An adaptor logger writing to a log, each line prefixed with the adaptor's name.
    /// </summary>
    public class AdaptorLogger : IAdaptorLogger
    {
        private readonly ILog m_log;

        /// <summary>Creates an adaptor logger writing to the given log.</summary>
        public AdaptorLogger(ILog log)
        {
            m_log = log;
        }

        public void LogDebug(string adaptorName, Func<string> message) { m_log.Debug(Build(adaptorName, message)); }
        public void LogDebug(string adaptorName, string message) { m_log.Debug(Build(adaptorName, () => message)); }
        public void LogInfo(string adaptorName, Func<string> message) { m_log.Info(Build(adaptorName, message)); }
        public void LogAudit(string adaptorName, Func<string> message) { m_log.Audit(Build(adaptorName, message)); }
        public void LogWarning(string adaptorName, Func<string> message) { m_log.Warn(Build(adaptorName, message)); }
        public void LogError(string adaptorName, Func<string> message) { m_log.Error(Build(adaptorName, message)); }
        public void LogFatal(string adaptorName, Func<string> message) { m_log.Fatal(Build(adaptorName, message)); }

        private static MessageDelegate Build(string adaptorName, Func<string> message)
        {
            return () => "[" + adaptorName + "] " + message();
        }
    }
}

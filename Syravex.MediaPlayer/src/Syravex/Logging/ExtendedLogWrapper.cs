using System;
using System.Diagnostics;
using Logging = Syravex.Logging;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Logging.spi;

namespace Syravex.Logging
{
    /// <summary>
    /// Logging wrapper that adds a prefix to each log message
    /// </summary>
    public class ExtendedLogWrapper : LogImpl

    {
        /// <summary>
        /// Wrapper for the utilities logger
        /// </summary>
        public static ExtendedLogWrapper s_UtilsLogger;

        /// <summary>
        /// Wrapper for the diagnostics logger
        /// </summary>
        public static ExtendedLogWrapper s_diagnosticsLogger;

        /// <summary>
        /// Runs once before the first use of any member, so both shared loggers exist before any
        /// caller can reach them and the external logger is set up after them.
        /// </summary>
        static ExtendedLogWrapper()
        {
            // Both shared wrappers start with an empty prefix, so their messages pass through
            // unchanged until Prefix is set.
            s_UtilsLogger = new ExtendedLogWrapper("NMI_Utilities", string.Empty);
            s_diagnosticsLogger = new ExtendedLogWrapper("NMI_Diagnostics", string.Empty);

            // Called after the two loggers are assigned, so anything it logs through them finds
            // them ready.
            Syravex.MediaPlayer.Utils.ExternalLogger.Init();
        }

        /// <summary>
        /// Every call is forwarded to this logger; the base class is built from the logger it
        /// wraps, so the passed logger must implement ILoggerWrapper or the constructor throws an
        /// invalid cast exception.
        /// </summary>
        private readonly ILog m_log;

        /// <summary>
        /// Not readonly, because Prefix can be changed at any time; later messages pick up the new
        /// value.
        /// </summary>
        private string m_prefix;

        /// <summary>
        /// Protected constructor
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="prefix"></param>
        protected ExtendedLogWrapper(ILog logger, string prefix)
            : base(((ILoggerWrapper)logger).Logger)
        {
            m_log = logger;
            m_prefix = prefix;
        }

        /// <summary>
        /// Create a wrapper for internal use inside the media
        /// </summary>
        /// <param name="logName">Log name (e.g. NMI_SessionLog)</param>
        /// <param name="prefix">Prefix for logged message</param>
        public ExtendedLogWrapper(string logName, string prefix)
            : this(GetLogger(logName), prefix)
        {
        }

        /// <summary>
        /// Returns the system logger of the named log, so wrappers made with the same name write to
        /// the same place.
        /// </summary>
        private static ILog GetLogger(string logName)
        {
            return GlobalLogManager.GetLogger(logName).SystemLogger;
        }

        /// <summary>
        /// The prefix for logged messages
        /// </summary>
        public string Prefix
        {
            get { return m_prefix; }
            set { m_prefix = value; }
        }

        /// <summary>
        /// Log a debug message
        /// </summary>
        public override void Debug(object message, Exception t)
        {
            // The level is checked first so the prefix is only concatenated when the message will
            // really be written.
            if( m_log.IsDebugEnabled )
            {
                // String concatenation turns a null prefix or message into an empty string, so
                // neither throws; the message object is converted with ToString.
                m_log.Debug(Prefix + message, t);
            }
        }

        /// <summary>
        /// Log a debug message
        /// </summary>
        public override void Debug(object message)
        {
            if( m_log.IsDebugEnabled )
            {
                m_log.Debug(Prefix + message);
            }
        }

        /// <summary>
        /// Log a debug message
        /// </summary>
        public void Debug(string message, params object[] args)
        {
            // The check also skips string.Format, so arguments are only formatted when debug is
            // on.
            if (m_log.IsDebugEnabled)
            {
                // The prefix becomes part of the format string, so a brace in the prefix is read
                // as a placeholder. For example, a prefix of "[{0}] " with args ("x") yields "[x]
                // " before the message.
                m_log.Debug(args != null && args.Length == 0 ? Prefix + message : string.Format(Prefix + message, args));
            }
        }

        /// <summary>
        /// Log a warning message
        /// </summary>
        public override void Warn(object message, Exception t)
        {
            if( m_log.IsWarnEnabled )
            {
                m_log.Warn(Prefix + message, t);
            }
        }

        /// <summary>
        /// Log a warning message
        /// </summary>
        public void Warn(string message, params object[] args)
        {
            if (m_log.IsWarnEnabled)
            {
                // Formats like the other params overloads; a format error throws here instead of
                // being logged.
                m_log.Warn(args != null && args.Length == 0 ? Prefix + message : string.Format(Prefix + message, args));
            }
        }

        /// <summary>
        /// Log a warning message
        /// </summary>
        public override void Warn(object message)
        {
            if( m_log.IsWarnEnabled )
            {
                m_log.Warn(Prefix + message);
            }
        }

        /// <summary>
        /// Log an info message
        /// </summary>
        public override void Info(object message, Exception t)
        {
            if( m_log.IsInfoEnabled )
            {
                m_log.Info(Prefix + message, t);
            }
        }

        /// <summary>
        /// Log an info message
        /// </summary>
        public void Info(string message, params object[] args)
        {
            if (m_log.IsInfoEnabled)
            {
                m_log.Info(args != null && args.Length == 0 ? Prefix + message : string.Format(Prefix + message, args));
            }
        }

        /// <summary>
        /// Log an info message
        /// </summary>
        public override void Info(object message)
        {
            if( m_log.IsInfoEnabled )
            {
                m_log.Info(Prefix + message);
            }
        }

        /// <summary>
        /// Log an error message
        /// </summary>
        public override void Error(object message, Exception t)
        {
            if( m_log.IsErrorEnabled )
            {
                m_log.Error(Prefix + message, t);
            }
        }

        /// <summary>
        /// Log an error message
        /// </summary>
        public override void Error(object message)
        {
            if( m_log.IsErrorEnabled )
            {
                m_log.Error(Prefix + message);
            }
        }

        /// <summary>
        /// Log an error message
        /// </summary>
        public void Error(string message, params object[] args)
        {
            if (m_log.IsErrorEnabled)
            {
                m_log.Error(args != null && args.Length == 0 ? Prefix + message : string.Format(Prefix + message, args));
            }
        }

        /// <summary>
        /// Log a critical message
        /// </summary>
        public override void Fatal(object message, Exception t)
        {
            if( m_log.IsFatalEnabled )
            {
                m_log.Fatal(Prefix + message, t);
            }
        }

        /// <summary>
        /// Log a critical message
        /// </summary>
        public void Fatal(string message, params object[] args)
        {
            if (m_log.IsFatalEnabled)
            {
                m_log.Fatal(args != null && args.Length == 0 ? Prefix + message : string.Format(Prefix + message, args));
            }
        }

        /// <summary>
        /// Log a critical message
        /// </summary>
        public override void Fatal(object message)
        {
            if( m_log.IsFatalEnabled )
            {
                m_log.Fatal(Prefix + message);
            }
        }

        /// <summary>
        /// Returns true if debug logging is enabled
        /// </summary>
        public override bool IsDebugEnabled
        {
            // The level flags come from the wrapped logger, so callers can test them before
            // building expensive messages.
            get { return m_log.IsDebugEnabled; }
        }

        /// <summary>
        /// Returns true if info logging is enabled
        /// </summary>
        public override bool IsInfoEnabled
        {
            get { return m_log.IsInfoEnabled; }
        }

        /// <summary>
        /// Returns true if warning logging is enabled
        /// </summary>
        public override bool IsWarnEnabled
        {
            get { return m_log.IsWarnEnabled; }
        }

        /// <summary>
        /// Returns true if error logging is enabled
        /// </summary>
        public override bool IsErrorEnabled
        {
            get { return m_log.IsErrorEnabled; }
        }

        /// <summary>
        /// Returns true if critical logging is enabled
        /// </summary>
        public override bool IsFatalEnabled
        {
            get { return m_log.IsFatalEnabled; }
        }
    }
}

using System;
using Syravex.Logging.spi;

namespace Syravex.Logging
{
    /// <summary>
    /// The plain <see cref="ILog"/>: every call goes to its <see cref="ILogger"/> at the call's
    /// level; the logger drops what its level does not let through.
    /// </summary>
    public class LogImpl : ILog
    {
        private readonly ILogger m_logger;

        /// <summary>
        /// Wraps <paramref name="logger"/>.
        /// </summary>
        public LogImpl(ILogger logger)
        {
            if (logger == null) throw new ArgumentNullException("logger");
            m_logger = logger;
        }

        /// <summary>The wrapped logger.</summary>
        public virtual ILogger Logger { get { return m_logger; } }

        private void Write(Level level, MessageDelegate message, Exception t)
        {
            if (m_logger.IsEnabledFor(level))
                m_logger.Log(level, message == null ? null : message(), t);
        }

        /// <summary>Writes a debug message.</summary>
        public virtual void Debug(object message) { m_logger.Log(Level.DEBUG, message, null); }
        /// <summary>Writes a debug message with an exception.</summary>
        public virtual void Debug(object message, Exception t) { m_logger.Log(Level.DEBUG, message, t); }
        /// <summary>Writes a debug message built only when debug is on.</summary>
        public virtual void Debug(MessageDelegate message) { Write(Level.DEBUG, message, null); }
        /// <summary>Writes a debug message built only when debug is on, with an exception.</summary>
        public virtual void Debug(MessageDelegate message, Exception t) { Write(Level.DEBUG, message, t); }

        /// <summary>Writes an info message.</summary>
        public virtual void Info(object message) { m_logger.Log(Level.INFO, message, null); }
        /// <summary>Writes an info message with an exception.</summary>
        public virtual void Info(object message, Exception t) { m_logger.Log(Level.INFO, message, t); }
        /// <summary>Writes an info message built only when info is on.</summary>
        public virtual void Info(MessageDelegate message) { Write(Level.INFO, message, null); }
        /// <summary>Writes an info message built only when info is on, with an exception.</summary>
        public virtual void Info(MessageDelegate message, Exception t) { Write(Level.INFO, message, t); }

        /// <summary>Writes a warning.</summary>
        public virtual void Warn(object message) { m_logger.Log(Level.WARN, message, null); }
        /// <summary>Writes a warning with an exception.</summary>
        public virtual void Warn(object message, Exception t) { m_logger.Log(Level.WARN, message, t); }
        /// <summary>Writes a warning built only when warnings are on.</summary>
        public virtual void Warn(MessageDelegate message) { Write(Level.WARN, message, null); }
        /// <summary>Writes a warning built only when warnings are on, with an exception.</summary>
        public virtual void Warn(MessageDelegate message, Exception t) { Write(Level.WARN, message, t); }

        /// <summary>Writes an error.</summary>
        public virtual void Error(object message) { m_logger.Log(Level.ERROR, message, null); }
        /// <summary>Writes an error with an exception.</summary>
        public virtual void Error(object message, Exception t) { m_logger.Log(Level.ERROR, message, t); }
        /// <summary>Writes an error built only when errors are on.</summary>
        public virtual void Error(MessageDelegate message) { Write(Level.ERROR, message, null); }
        /// <summary>Writes an error built only when errors are on, with an exception.</summary>
        public virtual void Error(MessageDelegate message, Exception t) { Write(Level.ERROR, message, t); }

        /// <summary>Writes a fatal message.</summary>
        public virtual void Fatal(object message) { m_logger.Log(Level.FATAL, message, null); }
        /// <summary>Writes a fatal message with an exception.</summary>
        public virtual void Fatal(object message, Exception t) { m_logger.Log(Level.FATAL, message, t); }
        /// <summary>Writes a fatal message built only when fatal is on.</summary>
        public virtual void Fatal(MessageDelegate message) { Write(Level.FATAL, message, null); }
        /// <summary>Writes a fatal message built only when fatal is on, with an exception.</summary>
        public virtual void Fatal(MessageDelegate message, Exception t) { Write(Level.FATAL, message, t); }

        /// <summary>Writes an audit message.</summary>
        public virtual void Audit(object message) { m_logger.Log(Level.AUDIT, message, null); }
        /// <summary>Writes an audit message with an exception.</summary>
        public virtual void Audit(object message, Exception t) { m_logger.Log(Level.AUDIT, message, t); }
        /// <summary>Writes an audit message built only when audit is on.</summary>
        public virtual void Audit(MessageDelegate message) { Write(Level.AUDIT, message, null); }
        /// <summary>Writes an audit message built only when audit is on, with an exception.</summary>
        public virtual void Audit(MessageDelegate message, Exception t) { Write(Level.AUDIT, message, t); }

        /// <summary>True when debug messages are written.</summary>
        public virtual bool IsDebugEnabled { get { return m_logger.IsEnabledFor(Level.DEBUG); } }
        /// <summary>True when info messages are written.</summary>
        public virtual bool IsInfoEnabled { get { return m_logger.IsEnabledFor(Level.INFO); } }
        /// <summary>True when warnings are written.</summary>
        public virtual bool IsWarnEnabled { get { return m_logger.IsEnabledFor(Level.WARN); } }
        /// <summary>True when errors are written.</summary>
        public virtual bool IsErrorEnabled { get { return m_logger.IsEnabledFor(Level.ERROR); } }
        /// <summary>True when fatal messages are written.</summary>
        public virtual bool IsFatalEnabled { get { return m_logger.IsEnabledFor(Level.FATAL); } }
        /// <summary>True when audit messages are written.</summary>
        public virtual bool IsAuditEnabled { get { return m_logger.IsEnabledFor(Level.AUDIT); } }
    }
}

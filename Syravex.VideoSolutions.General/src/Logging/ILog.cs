using System;
using Syravex.Logging.spi;

namespace Syravex.Logging
{
    /// <summary>
    /// Builds a message only when it will be written.
    /// </summary>
    public delegate object MessageDelegate();

    /// <summary>
    /// Gives access to the logger an <see cref="ILog"/> writes through.
    /// </summary>
    public interface ILoggerWrapper
    {
        /// <summary>The wrapped logger.</summary>
        ILogger Logger { get; }
    }

    /// <summary>
    /// The logging calls code makes: one method per level, each with an optional exception, and
    /// a test per level so costly messages can be skipped.
    /// </summary>
    public interface ILog : ILoggerWrapper
    {
        /// <summary>Writes a debug message.</summary>
        void Debug(object message);
        /// <summary>Writes a debug message with an exception.</summary>
        void Debug(object message, Exception t);
        /// <summary>Writes a debug message built only when debug is on.</summary>
        void Debug(MessageDelegate message);
        /// <summary>Writes a debug message built only when debug is on, with an exception.</summary>
        void Debug(MessageDelegate message, Exception t);

        /// <summary>Writes an info message.</summary>
        void Info(object message);
        /// <summary>Writes an info message with an exception.</summary>
        void Info(object message, Exception t);
        /// <summary>Writes an info message built only when info is on.</summary>
        void Info(MessageDelegate message);
        /// <summary>Writes an info message built only when info is on, with an exception.</summary>
        void Info(MessageDelegate message, Exception t);

        /// <summary>Writes a warning.</summary>
        void Warn(object message);
        /// <summary>Writes a warning with an exception.</summary>
        void Warn(object message, Exception t);
        /// <summary>Writes a warning built only when warnings are on.</summary>
        void Warn(MessageDelegate message);
        /// <summary>Writes a warning built only when warnings are on, with an exception.</summary>
        void Warn(MessageDelegate message, Exception t);

        /// <summary>Writes an error.</summary>
        void Error(object message);
        /// <summary>Writes an error with an exception.</summary>
        void Error(object message, Exception t);
        /// <summary>Writes an error built only when errors are on.</summary>
        void Error(MessageDelegate message);
        /// <summary>Writes an error built only when errors are on, with an exception.</summary>
        void Error(MessageDelegate message, Exception t);

        /// <summary>Writes a fatal message.</summary>
        void Fatal(object message);
        /// <summary>Writes a fatal message with an exception.</summary>
        void Fatal(object message, Exception t);
        /// <summary>Writes a fatal message built only when fatal is on.</summary>
        void Fatal(MessageDelegate message);
        /// <summary>Writes a fatal message built only when fatal is on, with an exception.</summary>
        void Fatal(MessageDelegate message, Exception t);

        /// <summary>Writes an audit message.</summary>
        void Audit(object message);
        /// <summary>Writes an audit message with an exception.</summary>
        void Audit(object message, Exception t);
        /// <summary>Writes an audit message built only when audit is on.</summary>
        void Audit(MessageDelegate message);
        /// <summary>Writes an audit message built only when audit is on, with an exception.</summary>
        void Audit(MessageDelegate message, Exception t);

        /// <summary>True when debug messages are written.</summary>
        bool IsDebugEnabled { get; }
        /// <summary>True when info messages are written.</summary>
        bool IsInfoEnabled { get; }
        /// <summary>True when warnings are written.</summary>
        bool IsWarnEnabled { get; }
        /// <summary>True when errors are written.</summary>
        bool IsErrorEnabled { get; }
        /// <summary>True when fatal messages are written.</summary>
        bool IsFatalEnabled { get; }
        /// <summary>True when audit messages are written.</summary>
        bool IsAuditEnabled { get; }
    }
}

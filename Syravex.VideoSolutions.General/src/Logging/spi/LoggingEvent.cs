using System;
using System.Threading;

namespace Syravex.Logging.spi
{
    /// <summary>
    /// One message handed to the appenders: who wrote it, when, at which level, and the
    /// exception that came with it. Serializable, so events can be sent to another process.
    /// </summary>
    [Serializable]
    public class LoggingEvent
    {
        /// <summary>
        /// Captures the time and the calling thread's name now.
        /// </summary>
        public LoggingEvent(string loggerName, Level level, object message, Exception exception)
        {
            LoggerName = loggerName;
            Level = level;
            RenderedMessage = message == null ? "(null)" : message.ToString();
            ExceptionString = exception == null ? string.Empty : exception.ToString();
            TimeStamp = DateTime.Now;
            Thread current = Thread.CurrentThread;
            ThreadName = string.IsNullOrEmpty(current.Name) ? current.ManagedThreadId.ToString() : current.Name;
        }

        /// <summary>Name of the logger that wrote the event.</summary>
        public string LoggerName { get; private set; }

        /// <summary>Level of the event.</summary>
        public Level Level { get; private set; }

        /// <summary>The message as text.</summary>
        public string RenderedMessage { get; private set; }

        /// <summary>The exception as text, or empty.</summary>
        public string ExceptionString { get; private set; }

        /// <summary>Local time the event was made.</summary>
        public DateTime TimeStamp { get; private set; }

        /// <summary>Name (or id) of the thread that wrote it.</summary>
        public string ThreadName { get; private set; }
    }
}

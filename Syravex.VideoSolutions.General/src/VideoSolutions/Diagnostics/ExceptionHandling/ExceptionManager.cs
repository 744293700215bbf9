using System;
using Syravex.Logging.spi;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Diagnostics.ExceptionHandling
{
    /// <summary>
    /// Reports caught exceptions to the log named "ExceptionManager": Publish at ERROR, PublishNow
    /// at ERROR or at the level asked for. The exception is written with its stack trace.
    /// </summary>
    public static class ExceptionManager
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger("ExceptionManager");

        /// <summary>Writes the exception at ERROR.</summary>
        public static void Publish(Exception exception)
        {
            Write(exception, null, Level.ERROR);
        }

        /// <summary>Writes the message and the exception at ERROR.</summary>
        public static void Publish(Exception exception, string message)
        {
            Write(exception, message, Level.ERROR);
        }

        /// <summary>Writes the exception at ERROR, at once.</summary>
        public static void PublishNow(Exception exception)
        {
            Write(exception, null, Level.ERROR);
        }

        /// <summary>Writes the message and the exception at ERROR, at once.</summary>
        public static void PublishNow(Exception exception, string message)
        {
            Write(exception, message, Level.ERROR);
        }

        /// <summary>Writes the message and the exception at <paramref name="level"/>, at once.</summary>
        public static void PublishNow(Exception exception, string message, Level level)
        {
            Write(exception, message, level ?? Level.ERROR);
        }

        private static void Write(Exception exception, string message, Level level)
        {
            if (exception == null) throw new ArgumentNullException("exception");
            s_logger.SystemLogger.Logger.Log(level, message ?? exception.Message, exception);
        }
    }
}

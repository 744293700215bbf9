using System;
using System.Globalization;
using System.Threading;

namespace MivoVik
{
    /// <summary>
    /// The product's log: each entry goes, with its time, thread and level, to the standard error
    /// stream, so the console tools keep their standard output for their results.
    /// </summary>
    public static class Logger
    {
        /// <summary>Logs a tracing message.</summary>
        public static void Debug(string message)
        {
            Write("DEBUG", message, null);
        }

        /// <summary>Logs a progress message.</summary>
        public static void Info(string message)
        {
            Write("INFO", message, null);
        }

        /// <summary>Logs a problem the caller goes on after.</summary>
        public static void Warn(string message)
        {
            Write("WARN", message, null);
        }

        /// <summary>Logs a problem the caller goes on after, with its exception.</summary>
        public static void Warn(string message, Exception ex)
        {
            Write("WARN", message, ex);
        }

        /// <summary>Logs a failure with its exception.</summary>
        public static void Error(string message, Exception ex)
        {
            Write("ERROR", message, ex);
        }

        private static void Write(string level, string message, Exception ex)
        {
            string line = String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}",
                DateTime.Now, Thread.CurrentThread.ManagedThreadId, level, message);
            if (ex != null)
                line += Environment.NewLine + ex;
            // Console.Error is synchronised, so entries from worker threads do not interleave.
            Console.Error.WriteLine(line);
        }
    }
}

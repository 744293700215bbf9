using System;
using System.Globalization;
using System.IO;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>
    /// Appends time-stamped lines to a named file beside the program (and to
    /// System.Diagnostics.Trace), for code that runs before or outside the logging configuration,
    /// such as assembly resolution.
    /// </summary>
    public static class GeneralLogger
    {
        private static readonly object s_lock = new object();

        /// <summary>
        /// Appends <paramref name="message"/> to <paramref name="fileName"/> in the program's folder.
        /// </summary>
        public static void Log(string fileName, string message)
        {
            string line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss,fff} [{1}] {2}{3}",
                DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, message, Environment.NewLine);
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            lock (s_lock)
            {
                File.AppendAllText(path, line);
            }
            System.Diagnostics.Trace.Write(fileName + ": " + line);
        }

        /// <summary>
        /// Appends <paramref name="exception"/> (with its stack trace) to <paramref name="fileName"/>.
        /// </summary>
        public static void LogException(string fileName, Exception exception)
        {
            Log(fileName, "Exception: " + exception);
        }
    }
}

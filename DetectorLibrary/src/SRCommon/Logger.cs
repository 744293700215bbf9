using System;

namespace SRCommon
{
    /// <summary>
    /// The common library's log, as its handlers call it; entries go to the product's log
    /// (<see cref="MivoVik.Logger"/>).
    /// </summary>
    public static class Logger
    {
        /// <summary>Logs a tracing message.</summary>
        public static void Debug(string message)
        {
            MivoVik.Logger.Debug(message);
        }

        /// <summary>Logs a problem the caller goes on after.</summary>
        public static void Warn(string message)
        {
            MivoVik.Logger.Warn(message);
        }

        /// <summary>Logs a failure with its exception.</summary>
        public static void Error(string message, Exception ex)
        {
            MivoVik.Logger.Error(message, ex);
        }
    }
}

using System;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="ILoggerService"/> the shell registers in the root WorkItem: ReviewHelper
    /// writes each message to its own log file and hands it on here, to the application's trace
    /// listeners (the exe's configuration chooses them), at the message's level.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        /// <summary>Traces a message of the review log.</summary>
        public void LogMessage(string message, TraceLevel level)
        {
            Write(message, level);
        }

        /// <summary>Traces a message of the client log.</summary>
        public void LogClientMessage(string message, TraceLevel level)
        {
            Write(message, level);
        }

        /// <summary>Not called by the modules.</summary>
        public void OpenReviewLogFile()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void OpenPlayerLogFile()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void OpenPlayerDiagLogFile()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void DeleteLogFiles()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void ZipLogFiles()
        {
            throw new NotSupportedException();
        }

        /// <summary>Not called by the modules.</summary>
        public void SaveDxdiag()
        {
            throw new NotSupportedException();
        }

        private static void Write(string message, TraceLevel level)
        {
            switch (level)
            {
                case TraceLevel.Off:
                    break;
                case TraceLevel.Error:
                    Trace.TraceError(message);
                    break;
                case TraceLevel.Warning:
                    Trace.TraceWarning(message);
                    break;
                default:
                    Trace.TraceInformation(message);
                    break;
            }
        }
    }
}

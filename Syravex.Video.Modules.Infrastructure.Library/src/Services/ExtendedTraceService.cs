using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IExtendedTraceService"/> the shell registers in the root WorkItem: the
    /// modules' extended traces (which workspace was asked for, and the like) go to the client
    /// log at the verbose level while the "ExtendedTracing" setting of the program's
    /// configuration is true.
    /// </summary>
    public class ExtendedTraceService : IExtendedTraceService
    {
        /// <summary>Writes <paramref name="message"/> to the log when extended tracing is on.</summary>
        public void Trace(string message)
        {
            if (IsExtendedTracingEnabled)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, message);
            }
        }

        /// <summary>Whether the "ExtendedTracing" setting is true.</summary>
        public bool IsExtendedTracingEnabled
        {
            get { return ReviewHelper.Instance.Settings.GetBoolean("ExtendedTracing"); }
        }
    }
}

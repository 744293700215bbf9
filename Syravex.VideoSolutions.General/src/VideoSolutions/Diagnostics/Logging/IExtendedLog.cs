using Syravex.Logging;
using Syravex.Logging.spi;

namespace Syravex.VideoSolutions.Diagnostics.Logging
{
    /// <summary>
    /// The log a class gets from <see cref="GlobalLogManager"/>: an <see cref="ILog"/> that also
    /// gives the system log it writes to.
    /// </summary>
    public interface IExtendedLog : ILog
    {
        /// <summary>The system log of the same name.</summary>
        ISystemLog SystemLogger { get; }
    }

    /// <summary>
    /// The log that system-level messages (service start, listening endpoints, timings) go to.
    /// </summary>
    public interface ISystemLog : ILog
    {
    }

    /// <summary>
    /// The <see cref="IExtendedLog"/> handed out by <see cref="GlobalLogManager"/>.
    /// </summary>
    internal sealed class ExtendedLog : LogImpl, IExtendedLog, ISystemLog
    {
        internal ExtendedLog(ILogger logger) : base(logger) { }

        /// <summary>Writes through the same logger.</summary>
        public ISystemLog SystemLogger { get { return this; } }
    }
}

using System;
using Syravex.Logging.Repository;

namespace Syravex.VideoSolutions.Repository
{
    /// <summary>
    /// Raised by a logger repository after its configuration (levels, appenders) changed.
    /// </summary>
    public class RepositoryConfigurationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Names the repository that changed.
        /// </summary>
        public RepositoryConfigurationChangedEventArgs(ILoggerRepository repository)
        {
            Repository = repository;
        }

        /// <summary>The repository that changed.</summary>
        public ILoggerRepository Repository { get; private set; }
    }
}

using System;
using Syravex.Logging.Appender;
using Syravex.VideoSolutions.Repository;

namespace Syravex.Logging.Repository
{
    /// <summary>
    /// Holds a set of loggers with their levels and appenders.
    /// </summary>
    public interface ILoggerRepository
    {
        /// <summary>True once a configuration was applied.</summary>
        bool Configured { get; set; }

        /// <summary>Every appender attached to a logger of the repository.</summary>
        IAppender[] GetAppenders();

        /// <summary>Raised after the configuration changed.</summary>
        event EventHandler<RepositoryConfigurationChangedEventArgs> ConfigurationChangeEvent;
    }
}

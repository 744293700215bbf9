using System;

namespace Syravex.Logging.spi
{
    /// <summary>
    /// The logger behind an <see cref="ILog"/>: decides by level whether a message is written and
    /// hands it to its appenders.
    /// </summary>
    public interface ILogger
    {
        /// <summary>The logger's name.</summary>
        string Name { get; }

        /// <summary>Writes the message when <paramref name="level"/> is enabled.</summary>
        void Log(Level level, object message, Exception exception);

        /// <summary>True when messages of <paramref name="level"/> are written.</summary>
        bool IsEnabledFor(Level level);
    }
}

using System;
using System.Collections.Generic;
using Syravex.Logging.Appender;
using Syravex.Logging.spi;
using Syravex.VideoSolutions.Repository;

namespace Syravex.Logging.Repository.Hierarchy
{
    /// <summary>
    /// A repository whose loggers form a tree by their dotted names: a logger with no level of its
    /// own takes the level of its nearest named ancestor, then the root's; an event goes to the
    /// logger's appenders and then up the tree to the root's.
    /// </summary>
    public class Hierarchy : ILoggerRepository
    {
        private readonly Dictionary<string, Logger> m_loggers = new Dictionary<string, Logger>();
        private readonly RootLogger m_root;

        /// <summary>
        /// An empty hierarchy whose root is at DEBUG with no appender.
        /// </summary>
        public Hierarchy()
        {
            m_root = new RootLogger(Level.DEBUG);
            m_root.Hierarchy = this;
        }

        /// <summary>The root logger.</summary>
        public Logger Root { get { return m_root; } }

        /// <summary>True once a configuration was applied.</summary>
        public bool Configured { get; set; }

        /// <summary>Raised after the configuration changed.</summary>
        public event EventHandler<RepositoryConfigurationChangedEventArgs> ConfigurationChangeEvent;

        /// <summary>
        /// Returns the logger of that name, making it on first use.
        /// </summary>
        public Logger GetLogger(string name)
        {
            lock (m_loggers)
            {
                Logger logger;
                if (!m_loggers.TryGetValue(name, out logger))
                {
                    logger = new DefaultLogger(name);
                    logger.Hierarchy = this;
                    logger.Parent = m_root;
                    m_loggers.Add(name, logger);
                }
                return logger;
            }
        }

        /// <summary>Every logger made so far, the root excluded.</summary>
        public Logger[] GetCurrentLoggers()
        {
            lock (m_loggers)
            {
                return new List<Logger>(m_loggers.Values).ToArray();
            }
        }

        /// <summary>Every appender attached to the root or to a logger.</summary>
        public IAppender[] GetAppenders()
        {
            List<IAppender> result = new List<IAppender>(m_root.Appenders);
            foreach (Logger logger in GetCurrentLoggers())
            {
                foreach (IAppender appender in logger.Appenders)
                    if (!result.Contains(appender)) result.Add(appender);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Closes and removes every appender and clears every level but the root's.
        /// </summary>
        public void ResetConfiguration()
        {
            foreach (IAppender appender in GetAppenders()) appender.Close();
            m_root.RemoveAllAppenders();
            foreach (Logger logger in GetCurrentLoggers())
            {
                logger.RemoveAllAppenders();
                logger.Level = null;
            }
            Configured = false;
        }

        /// <summary>Raises <see cref="ConfigurationChangeEvent"/>.</summary>
        public void OnConfigurationChanged()
        {
            EventHandler<RepositoryConfigurationChangedEventArgs> handler = ConfigurationChangeEvent;
            if (handler != null) handler(this, new RepositoryConfigurationChangedEventArgs(this));
        }

        /// <summary>
        /// The level in force for <paramref name="logger"/>: its own, else its nearest ancestor's
        /// by name, else the root's.
        /// </summary>
        internal Level GetEffectiveLevel(Logger logger)
        {
            if (logger.Level != null) return logger.Level;
            string name = logger.Name ?? string.Empty;
            lock (m_loggers)
            {
                int dot;
                while ((dot = name.LastIndexOf('.')) > 0)
                {
                    name = name.Substring(0, dot);
                    Logger ancestor;
                    if (m_loggers.TryGetValue(name, out ancestor) && ancestor.Level != null)
                        return ancestor.Level;
                }
            }
            return m_root.Level ?? Level.DEBUG;
        }

        /// <summary>
        /// The appenders an event of <paramref name="logger"/> goes to: its own, its named
        /// ancestors', then the root's.
        /// </summary>
        internal List<IAppender> CollectAppenders(Logger logger)
        {
            List<IAppender> result = new List<IAppender>(logger.Appenders);
            if (!logger.Additivity || logger == m_root) return result;
            string name = logger.Name ?? string.Empty;
            lock (m_loggers)
            {
                int dot;
                while ((dot = name.LastIndexOf('.')) > 0)
                {
                    name = name.Substring(0, dot);
                    Logger ancestor;
                    if (m_loggers.TryGetValue(name, out ancestor))
                    {
                        foreach (IAppender appender in ancestor.Appenders)
                            if (!result.Contains(appender)) result.Add(appender);
                        if (!ancestor.Additivity) return result;
                    }
                }
            }
            foreach (IAppender appender in m_root.Appenders)
                if (!result.Contains(appender)) result.Add(appender);
            return result;
        }

        private sealed class DefaultLogger : Logger
        {
            internal DefaultLogger(string name) : base(name) { }
        }

        private sealed class RootLogger : Logger
        {
            internal RootLogger(Level level) : base("root") { Level = level; }
        }
    }
}

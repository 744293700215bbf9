using System;
using System.Collections.Generic;
using Syravex.Logging.Appender;
using Syravex.Logging.spi;

namespace Syravex.Logging.Repository.Hierarchy
{
    /// <summary>
    /// A named logger of a <see cref="Hierarchy"/>: writes an event when its level lets it
    /// through, to its own appenders and (with <see cref="Additivity"/>) its ancestors'. A logger
    /// outside any hierarchy uses its own level (DEBUG when none) and appenders only.
    /// </summary>
    public abstract class Logger : ILogger
    {
        private readonly string m_name;
        private readonly List<IAppender> m_appenders = new List<IAppender>();

        /// <summary>
        /// Makes a logger of that name.
        /// </summary>
        protected Logger(string name)
        {
            m_name = name;
            Additivity = true;
        }

        /// <summary>The logger's name.</summary>
        public string Name { get { return m_name; } }

        /// <summary>The logger's own level; null takes it from the hierarchy.</summary>
        public Level Level { get; set; }

        /// <summary>The hierarchy the logger belongs to.</summary>
        public Hierarchy Hierarchy { get; set; }

        /// <summary>The parent logger (the root for loggers of a hierarchy).</summary>
        public Logger Parent { get; set; }

        /// <summary>False keeps events away from the ancestors' appenders.</summary>
        public bool Additivity { get; set; }

        /// <summary>The logger's own appenders.</summary>
        public IAppender[] Appenders
        {
            get { lock (m_appenders) return m_appenders.ToArray(); }
        }

        /// <summary>The level in force for this logger.</summary>
        public Level EffectiveLevel
        {
            get
            {
                if (Hierarchy != null) return Hierarchy.GetEffectiveLevel(this);
                return Level ?? Level.DEBUG;
            }
        }

        /// <summary>Adds an appender (once).</summary>
        public void AddAppender(IAppender appender)
        {
            if (appender == null) throw new ArgumentNullException("appender");
            lock (m_appenders)
            {
                if (!m_appenders.Contains(appender)) m_appenders.Add(appender);
            }
        }

        /// <summary>Removes every appender of this logger.</summary>
        public void RemoveAllAppenders()
        {
            lock (m_appenders) m_appenders.Clear();
        }

        /// <summary>True when <paramref name="level"/> ranks at or above the level in force.</summary>
        public bool IsEnabledFor(Level level)
        {
            return level >= EffectiveLevel;
        }

        /// <summary>
        /// Writes the message when its level is enabled.
        /// </summary>
        public void Log(Level level, object message, Exception exception)
        {
            if (!IsEnabledFor(level)) return;

            LoggingEvent loggingEvent = new LoggingEvent(m_name, level, message, exception);
            IEnumerable<IAppender> appenders = Hierarchy != null ? (IEnumerable<IAppender>)Hierarchy.CollectAppenders(this) : Appenders;
            foreach (IAppender appender in appenders)
            {
                try
                {
                    appender.DoAppend(loggingEvent);
                }
                catch (Exception ex)
                {
                    // A failing appender must not break the caller; the failure goes to the trace.
                    System.Diagnostics.Trace.WriteLine("Logging: appender '" + appender.Name + "' failed: " + ex.Message);
                }
            }
        }
    }
}

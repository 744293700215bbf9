using System.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Services.Common.Diagnostics.Logging
{
    /// <summary>
    /// Times an operation and writes how long it took to a log, with the operation's name and its
    /// log category.
    /// </summary>
    public class PerfWrapper
    {
        private readonly IExtendedLog m_logger;
        private readonly LogCategory m_category;
        private readonly Stopwatch m_watch = new Stopwatch();
        private string m_name;

        /// <summary>A timer that starts with <see cref="Start"/>.</summary>
        public PerfWrapper(IExtendedLog logger)
            : this(logger, null, LogCategory.Performance)
        {
        }

        /// <summary>A timer of the operation <paramref name="name"/>, started now.</summary>
        public PerfWrapper(IExtendedLog logger, string name)
            : this(logger, name, LogCategory.Performance)
        {
        }

        /// <summary>A timer of the operation <paramref name="name"/> of the category, started now (when named).</summary>
        public PerfWrapper(IExtendedLog logger, string name, LogCategory category)
        {
            m_logger = logger;
            m_category = category;
            if (name != null)
            {
                Start(name);
            }
        }

        /// <summary>The time measured so far, in milliseconds.</summary>
        public long ElapsedMilliseconds
        {
            get { return m_watch.ElapsedMilliseconds; }
        }

        /// <summary>Starts timing the operation <paramref name="name"/> anew.</summary>
        public void Start(string name)
        {
            m_name = name;
            m_watch.Reset();
            m_watch.Start();
        }

        /// <summary>Stops timing and writes the time taken (at debug level).</summary>
        public void Stop()
        {
            Stop(m_name);
        }

        /// <summary>Stops timing and writes the time taken (at debug level) under <paramref name="name"/>.</summary>
        public void Stop(string name)
        {
            m_name = name;
            m_watch.Stop();
            if (m_logger != null && m_logger.IsDebugEnabled)
            {
                m_logger.Debug(string.Format("[{0}] {1}: {2} ms", m_category, m_name, m_watch.ElapsedMilliseconds));
            }
        }
    }
}

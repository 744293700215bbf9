using System;
using System.Diagnostics;

namespace Syravex.VideoSolutions.Diagnostics.Logging.Helpers
{
    /// <summary>
    /// Writes how long an operation took, at a level picked by thresholds: error at or above the
    /// error threshold, warning at or above the warning one, info at or above the info one, debug
    /// below.
    /// </summary>
    public class ElapsedTimeLogger
    {
        private readonly ISystemLog m_logger;
        private readonly TimeSpan m_errorThreshold;
        private readonly TimeSpan m_warningThreshold;
        private readonly TimeSpan m_infoThreshold;

        /// <summary>A logger writing to <paramref name="logger"/> with the given thresholds.</summary>
        public ElapsedTimeLogger(ISystemLog logger, TimeSpan errorThreshold, TimeSpan warningThreshold, TimeSpan infoThreshold)
        {
            if (logger == null) throw new ArgumentNullException("logger");
            m_logger = logger;
            m_errorThreshold = errorThreshold;
            m_warningThreshold = warningThreshold;
            m_infoThreshold = infoThreshold;
        }

        /// <summary>The log written to.</summary>
        public ISystemLog Logger
        {
            get { return m_logger; }
        }

        /// <summary>Writes "<paramref name="operationDesc"/> took N ms" at the level its time reaches.</summary>
        public void Log(TimeSpan elapsed, string operationDesc)
        {
            string message = string.Format("{0} took {1} ms", operationDesc, (long)elapsed.TotalMilliseconds);
            if (elapsed >= m_errorThreshold) m_logger.Error(message);
            else if (elapsed >= m_warningThreshold) m_logger.Warn(message);
            else if (elapsed >= m_infoThreshold) m_logger.Info(message);
            else m_logger.Debug(message);
        }
    }

    /// <summary>
    /// Times the span from its creation to its disposal (a using block) and writes it through an
    /// <see cref="ElapsedTimeLogger"/>. The description is built only then.
    /// </summary>
    public sealed class AutoElapsedTimeLogger : IDisposable
    {
        /// <summary>Builds a value on demand.</summary>
        public delegate T Func<T>();

        private readonly ElapsedTimeLogger m_logger;
        private readonly Func<string> m_getOperationDesc;
        private readonly Stopwatch m_watch = Stopwatch.StartNew();
        private bool m_disposed;

        /// <summary>Starts timing an operation described by <paramref name="getOperationDesc"/>.</summary>
        public AutoElapsedTimeLogger(ElapsedTimeLogger logger, Func<string> getOperationDesc)
        {
            if (logger == null) throw new ArgumentNullException("logger");
            m_logger = logger;
            m_getOperationDesc = getOperationDesc;
        }

        /// <summary>Stops timing and writes the time taken (once).</summary>
        public void Dispose()
        {
            if (m_disposed) return;
            m_disposed = true;
            m_watch.Stop();
            string desc;
            try
            {
                desc = m_getOperationDesc == null ? "Operation" : m_getOperationDesc();
            }
            catch (Exception ex)
            {
                desc = "Not able to get operation description. Ex:" + ex.Message;
            }
            m_logger.Log(m_watch.Elapsed, desc);
        }
    }
}

using System;
using System.Diagnostics;
using System.Threading;

namespace Syravex.Diagnostics
{
    /// <summary>Tells when a watched process has stopped.</summary>
    public interface IProcessExitWatcher
    {
        /// <summary>Raised once, when the process is found stopped.</summary>
        event EventHandler ProcessStopped;
    }

    /// <summary>
    /// Watches a process by its id, checking on a timer (every <see cref="PollInterval"/>) whether
    /// it still runs, and raises <see cref="ProcessStopped"/> once when it does not. Disposing stops
    /// the watch: no event follows.
    /// </summary>
    public sealed class ProcessExitWatcher : IProcessExitWatcher, IDisposable
    {
        /// <summary>How often the process is checked.</summary>
        public static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

        private readonly int m_processId;
        private readonly object m_lock = new object();
        private Timer m_timer;

        /// <summary>Starts watching the process of that id.</summary>
        public ProcessExitWatcher(int processId)
        {
            m_processId = processId;
            m_timer = new Timer(Check, null, PollInterval, PollInterval);
        }

        /// <inheritdoc />
        public event EventHandler ProcessStopped;

        private void Check(object state)
        {
            lock (m_lock)
            {
                if (m_timer == null || IsRunning()) return;
                m_timer.Dispose();
                m_timer = null;
            }
            EventHandler handler = ProcessStopped;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private bool IsRunning()
        {
            try
            {
                using (Process process = Process.GetProcessById(m_processId))
                    return !process.HasExited;
            }
            catch (ArgumentException)
            {
                // no process of that id any more
                return false;
            }
        }

        /// <summary>Stops watching.</summary>
        public void Dispose()
        {
            lock (m_lock)
            {
                if (m_timer == null) return;
                m_timer.Dispose();
                m_timer = null;
            }
        }
    }
}

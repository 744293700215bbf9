using System;
using System.Collections;
using System.Threading;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Shared
{
    /// <summary>
    /// Work the control center runs in the background: <see cref="StartTask"/> runs on a worker
    /// thread and puts its results in a map; <see cref="EndTask"/> then reads them, with the
    /// exception StartTask threw (null when it did not). One run at a time.
    /// </summary>
    public abstract class Task
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
        private readonly object m_lock = new object();
        private bool m_running;
        private int m_run;

        /// <summary>Runs the work and stores its results in <paramref name="map"/>.</summary>
        public abstract void StartTask(ref Hashtable map);

        /// <summary>Uses the results of the work; <paramref name="e"/> is what it threw, or null.</summary>
        public abstract void EndTask(ref Hashtable map, Exception e);

        /// <summary>True while a run is going on.</summary>
        public bool IsRunning
        {
            get { lock (m_lock) { return m_running; } }
        }

        /// <summary>Starts a run on a worker thread; ignored while one is going on.</summary>
        public void Start()
        {
            int run;
            lock (m_lock)
            {
                if (m_running)
                {
                    s_logger.Debug(GetType().Name + " is already running; the new start is ignored.");
                    return;
                }
                m_running = true;
                run = ++m_run;
            }
            ThreadPool.QueueUserWorkItem(state => Run(run));
        }

        /// <summary>Stops waiting for the current run: its results are dropped.</summary>
        public void Stop()
        {
            lock (m_lock)
            {
                m_run++;
                m_running = false;
            }
        }

        private void Run(int run)
        {
            Hashtable map = new Hashtable();
            Exception error = null;
            try
            {
                StartTask(ref map);
            }
            catch (Exception ex)
            {
                error = ex;
                s_logger.Warn(GetType().Name + " failed.", ex);
            }
            lock (m_lock)
            {
                if (run != m_run)
                {
                    return;
                }
                m_running = false;
            }
            try
            {
                EndTask(ref map, error);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }
    }
}

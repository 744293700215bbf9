using System;
using System.Threading;
using STP.Threading;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>
    /// A named timer over <see cref="System.Threading.Timer"/> that remembers its due time (so code
    /// can tell a stopped timer, <see cref="DueTime"/> == <see cref="Timeout.Infinite"/>), can run
    /// its callback at once, and can run the callback on a given work-items group.
    /// A <see cref="TimeSpan.MaxValue"/> due time or period means never (infinite).
    /// </summary>
    public sealed class SyravexTimer : IDisposable
    {
        [ThreadStatic]
        private static SyravexTimer t_running;

        private readonly TimerCallback m_callback;
        private readonly object m_state;
        private readonly string m_name;
        private readonly ISmartThreadPool m_threadPool;
        private readonly Timer m_timer;
        private readonly object m_lock = new object();
        private int m_dueTime;
        private bool m_disposed;

        /// <summary>A timer due in <paramref name="dueTime"/> ms, then every <paramref name="period"/> ms.</summary>
        public SyravexTimer(TimerCallback callback, object state, int dueTime, int period, string name)
            : this(callback, state, dueTime, period, name, null)
        {
        }

        /// <summary>A timer due after <paramref name="dueTime"/>, then every <paramref name="period"/>.</summary>
        public SyravexTimer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period, string name)
            : this(callback, state, ToMilliseconds(dueTime), ToMilliseconds(period), name, null)
        {
        }

        /// <summary>Like the other constructors; the callback runs on <paramref name="threadPool"/>.</summary>
        public SyravexTimer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period, string name, ISmartThreadPool threadPool)
            : this(callback, state, ToMilliseconds(dueTime), ToMilliseconds(period), name, threadPool)
        {
        }

        private SyravexTimer(TimerCallback callback, object state, int dueTime, int period, string name, ISmartThreadPool threadPool)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            m_callback = callback;
            m_state = state;
            m_name = name;
            m_threadPool = threadPool;
            m_dueTime = dueTime;
            m_timer = new Timer(OnTick, null, dueTime, period);
        }

        /// <summary>The timer's name.</summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>The due time last set, in ms (<see cref="Timeout.Infinite"/> when stopped).</summary>
        public int DueTime
        {
            get { lock (m_lock) return m_dueTime; }
        }

        /// <summary>Sets a new due time and period, in ms; false once disposed.</summary>
        public bool Change(int dueTime, int period)
        {
            lock (m_lock)
            {
                if (m_disposed) return false;
                m_dueTime = dueTime;
                return m_timer.Change(dueTime, period);
            }
        }

        /// <summary>Sets a new due time and period.</summary>
        public bool Change(TimeSpan dueTime, TimeSpan period)
        {
            return Change(ToMilliseconds(dueTime), ToMilliseconds(period));
        }

        /// <summary>Runs the callback now, once, on another thread; the schedule is unchanged.</summary>
        public void Run()
        {
            if (m_threadPool != null)
                m_threadPool.QueueWorkItem(delegate { Invoke(); return null; });
            else
                System.Threading.ThreadPool.QueueUserWorkItem(delegate { Invoke(); });
        }

        /// <summary>
        /// Stops the timer and waits for a running callback to end (unless called from that
        /// callback).
        /// </summary>
        public void Dispose()
        {
            if (!MarkDisposed()) return;
            if (t_running == this)
            {
                m_timer.Dispose();
                return;
            }
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                if (m_timer.Dispose(done)) done.WaitOne();
            }
        }

        /// <summary>Stops the timer without waiting for a running callback.</summary>
        public void DisposeWithoutWaiting()
        {
            if (MarkDisposed()) m_timer.Dispose();
        }

        private bool MarkDisposed()
        {
            lock (m_lock)
            {
                if (m_disposed) return false;
                m_disposed = true;
                m_dueTime = Timeout.Infinite;
                return true;
            }
        }

        private void OnTick(object ignored)
        {
            if (m_threadPool != null)
                m_threadPool.QueueWorkItem(delegate { Invoke(); return null; });
            else
                Invoke();
        }

        private void Invoke()
        {
            SyravexTimer previous = t_running;
            t_running = this;
            try
            {
                m_callback(m_state);
            }
            finally
            {
                t_running = previous;
            }
        }

        private static int ToMilliseconds(TimeSpan value)
        {
            if (value == TimeSpan.MaxValue || value == Timeout.InfiniteTimeSpan) return Timeout.Infinite;
            return (int)Math.Min(int.MaxValue - 1, Math.Max(0, (long)value.TotalMilliseconds));
        }
    }
}

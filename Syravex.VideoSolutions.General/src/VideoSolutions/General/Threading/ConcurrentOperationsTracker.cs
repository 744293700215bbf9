using System;
using System.Threading;
using Syravex.VideoSolutions.General.Exceptions;

namespace Syravex.VideoSolutions.General.Threading
{
    /// <summary>
    /// Counts the operations a server runs at once: each <see cref="StartOperation"/> takes a slot
    /// until its result is disposed, and past the limit the server answers busy. Before shutting
    /// down, <see cref="WaitAndBlockFurtherOperations"/> waits for the running ones to end and
    /// refuses new ones.
    /// </summary>
    public class ConcurrentOperationsTracker
    {
        private readonly int m_maxOperations;
        private readonly object m_lock = new object();
        private int m_running;
        private Exception m_blockedBy;

        /// <summary>A tracker with no limit.</summary>
        public ConcurrentOperationsTracker() : this(int.MaxValue)
        {
        }

        /// <summary>A tracker allowing <paramref name="maxOperations"/> operations at once.</summary>
        public ConcurrentOperationsTracker(int maxOperations)
        {
            if (maxOperations < 1) throw new ArgumentOutOfRangeException("maxOperations");
            m_maxOperations = maxOperations;
        }

        /// <summary>The operations running now.</summary>
        public int RunningOperations
        {
            get { lock (m_lock) return m_running; }
        }

        /// <summary>
        /// Starts an operation; dispose the result when it ends. Throws
        /// <see cref="ServerBusyException"/> when the limit is reached, or the exception given to
        /// <see cref="WaitAndBlockFurtherOperations"/> while operations are blocked.
        /// </summary>
        public IDisposable StartOperation()
        {
            lock (m_lock)
            {
                if (m_blockedBy != null) throw m_blockedBy;
                if (m_running >= m_maxOperations)
                    throw new ServerBusyException(string.Format("{0} operations already running.", m_running));
                m_running++;
                return new Release(this, false);
            }
        }

        /// <summary>
        /// Refuses new operations with <paramref name="blockingException"/>, then waits for the
        /// running ones to end. Disposing the result lets operations start again.
        /// </summary>
        public IDisposable WaitAndBlockFurtherOperations(Exception blockingException)
        {
            if (blockingException == null) throw new ArgumentNullException("blockingException");
            lock (m_lock)
            {
                m_blockedBy = blockingException;
                while (m_running > 0) Monitor.Wait(m_lock);
                return new Release(this, true);
            }
        }

        private void End(bool unblock)
        {
            lock (m_lock)
            {
                if (unblock) m_blockedBy = null;
                else m_running--;
                Monitor.PulseAll(m_lock);
            }
        }

        private sealed class Release : IDisposable
        {
            private ConcurrentOperationsTracker m_owner;
            private readonly bool m_unblock;

            public Release(ConcurrentOperationsTracker owner, bool unblock)
            {
                m_owner = owner;
                m_unblock = unblock;
            }

            public void Dispose()
            {
                ConcurrentOperationsTracker owner = Interlocked.Exchange(ref m_owner, null);
                if (owner != null) owner.End(m_unblock);
            }
        }
    }
}

using System.Threading;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// The breaker of a media control: abort() releases every wait of the control's operations
    /// (a state change waiting for its sources), reset() arms the waits again.
    /// </summary>
    public class StopCondition
    {
        private readonly ManualResetEvent m_aborted = new ManualResetEvent(false);
        private readonly int m_videoControlId;

        /// <summary>
        /// Creates an armed (not aborted) condition for the given video control.
        /// </summary>
        public StopCondition(int videoControlId)
        {
            m_videoControlId = videoControlId;
        }

        /// <summary>
        /// Releases every wait made through this condition, now and until reset() is called.
        /// </summary>
        public void abort()
        {
            m_aborted.Set();
        }

        /// <summary>
        /// Arms the condition again.
        /// </summary>
        public void reset()
        {
            m_aborted.Reset();
        }

        /// <summary>
        /// True between abort() and reset().
        /// </summary>
        public bool IsAborted
        {
            get { return m_aborted.WaitOne(0); }
        }

        /// <summary>
        /// Waits for the handle to be signalled. Returns false when the condition is aborted or the
        /// timeout passes first.
        /// </summary>
        public bool Wait(WaitHandle handle, int timeout)
        {
            return WaitHandle.WaitAny(new WaitHandle[] { handle, m_aborted }, timeout) == 0;
        }
    }
}

/*
 * Runs one pending delegate once, after a delay, on a System.Threading.Timer, and lets callers
 * suspend that countdown and later resume it with the remaining time. ExecuteAction replaces any
 * pending action and arms the timer; OnAction takes and clears the pending action under
 * m_syncObject and then invokes it. Pause and Resume keep a nesting count, so the timer stays
 * stopped until every Pause has a matching Resume. SwitchingToNextOrPrev lets actions be armed and
 * run despite that pause. DeferPreroll ties a pause to a media control that isn't stopped and
 * releases it when that control stops or raises Error.
 */
using System;
using System.Threading;
using Syravex.Logging;
using Syravex.Diagnostics;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer
{
    class OnShotTimer
    {
        const ushort c_etwSourceId = 5;
        const uint c_etwPauseEventId = 727;
        const uint c_etwResumeEventId = 726;

        /// <summary>
        /// Created disarmed, and every Change call passes a period of 0 or Infinite, so each arming
        /// fires the callback at most once.
        /// </summary>
        readonly Timer m_timer;
        /// <summary>
        /// Moment the current countdown counts from; Pause measures elapsed time against it and
        /// Resume backdates it by the time already spent.
        /// </summary>
        DateTime m_lastRequest = DateTime.MinValue;
        /// <summary>
        /// Full delay asked for by the last ExecuteAction, kept so Resume can work out the
        /// remaining wait.
        /// </summary>
        long m_actionWaitTime = Timeout.Infinite;
        int m_timePassedBeforePause = 0;
        object m_syncObject = new object();

        bool m_bSwitchingToNextOrPrev = false;

        /// <summary>
        /// Count of Pause calls not yet matched by Resume; the timer counts as paused while it is
        /// above zero.
        /// </summary>
        int m_pausedCount = 0;
        bool IsPaused
        {
            get
            {
                return m_pausedCount > 0;
            }
        }
        /// <summary>
        /// When the timer is activated for switching to next or previous item, we need to rech it even though the paused count is greater then 0.
        /// We set this flag in order to work on next item / prev item. 
        /// </summary>
        public bool SwitchingToNextOrPrev
        {
            get { return m_bSwitchingToNextOrPrev; }
            set { m_bSwitchingToNextOrPrev = value; }
        }
        bool m_bDisposed = false;
        readonly ExtendedLogWrapper m_logger; 

        public OnShotTimer()
        {
            // OnAction ignores the state argument; the timer does nothing until ExecuteAction or
            // ExecuteQueuedAction arms it.
            m_timer = new Timer(OnAction, this, Timeout.Infinite, Timeout.Infinite);
            m_logger = new ExtendedLogWrapper("NMI_ToursMediaSource", string.Empty);
        }

        public OnShotTimer(ExtendedLogWrapper logWrapper)
        {
            m_timer = new Timer(OnAction, this, Timeout.Infinite, Timeout.Infinite);
            m_logger = logWrapper;
        }

        public void Dispose()
        {
            m_timer.Dispose();
            m_bDisposed = true;
        }

        /// <summary>
        /// Action waiting to run; null means nothing is scheduled. A new ExecuteAction overwrites
        /// it, so only the latest request runs.
        /// </summary>
        private ActionDelegate m_nextAction;

        public void ExecuteAction(ActionDelegate action, long dueTime)
        {
            lock (m_syncObject)
            {
                m_lastRequest = DateTime.Now;
                m_nextAction = action;

                m_actionWaitTime = dueTime;

                // While paused the countdown isn't started, and resetting the elapsed time makes
                // Resume wait the full dueTime: a 3000 ms action queued while paused fires 3000 ms
                // after the final Resume.
                if (IsPaused && !m_bSwitchingToNextOrPrev)
                    m_timePassedBeforePause = 0;
                else
                    m_timer.Change(dueTime, 0);
            }
        }

        public bool Scheduled
        {
            get
            {
                lock (m_syncObject)
                    return m_nextAction != null;
            }
        }

        void OnAction(object obj)
        {
            try
            {
                ActionDelegate action;

                lock (m_syncObject)
                {
                    // Disarmed first, so a callback that returns early leaves no timer running;
                    // Resume or a later ExecuteAction arms it again.
                    m_timer.Change(Timeout.Infinite, Timeout.Infinite);

                    if (m_bDisposed)
                        return;

                    // The action stays queued and runs after Resume arms the timer again.
                    if (IsPaused && !m_bSwitchingToNextOrPrev)
                        return;

                    action = m_nextAction;
                    m_nextAction = null;
                }

                // Invoked outside the lock, so while the action runs, other threads can still call
                // ExecuteAction, Pause or Resume.
                if (!m_bDisposed)
                    action?.Invoke();
            }
            catch (ObjectDisposedException)
            {
                // Change on a disposed Timer throws ObjectDisposedException, so a callback that
                // overlaps Dispose ends here.
                m_logger.Warn("Disposing the timer, cancelling timer task");
            }
            catch (Exception e)
            {
                // this should never happen
                m_logger.Fatal($"Timer exception {e}");
                Syravex.MediaPlayer.MediaFramework.Helper.ExamineException(e);
            }
        }

        public void ExecuteQueuedAction()
        {
            lock (m_syncObject)
            {
                // Fires the callback at once; if paused and not switching, OnAction leaves the
                // action queued instead of running it.
                m_timer.Change(0, 0);
            }
        }


        public void Pause()
        {
            lock (m_syncObject)
            {
                ++m_pausedCount;
                // Only the first Pause stops the timer and records the time elapsed since
                // m_lastRequest; nested Pauses just raise the count.
                if (m_pausedCount == 1 && m_nextAction != null)
                {
                    m_timePassedBeforePause = (int)(DateTime.Now - m_lastRequest).TotalMilliseconds;
                    EtwLogger.EtwLog(c_etwSourceId, c_etwPauseEventId, -1, (uint)GetHashCode(), 0L, 0L);
                    m_timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
        }


        public void Resume()
        {
            lock (m_syncObject)
            {
                // An unmatched Resume leaves the count at zero and only logs a warning.
                if (m_pausedCount > 0)
                    --m_pausedCount;
                else
                    m_logger.Warn("pausedCount does not match the resumed count");

                if (m_pausedCount == 0 && m_nextAction != null)
                {
                    // Example: a 5000 ms wait paused after 2000 ms resumes with 3000; if more time
                    // than the wait had passed, Math.Max gives 0 and the action fires at once.
                    // Backdating m_lastRequest by 2000 lets a later Pause measure the full elapsed
                    // time.
                    long delayToResume = Math.Max(0, m_actionWaitTime - m_timePassedBeforePause);
                    m_lastRequest = DateTime.Now.AddMilliseconds(-m_timePassedBeforePause);
                    EtwLogger.EtwLog(c_etwSourceId, c_etwResumeEventId, -1, (uint)GetHashCode(), delayToResume, 0L);
                    m_timer.Change(delayToResume, 0);
                }
            }
        }


        public void DeferPreroll(IMediaControl control)
        {
            BaseMediaControl mc = control as BaseMediaControl;
            // Controls that aren't a BaseMediaControl with a SyncRoot are ignored and take no
            // pause.
            if (mc?.SyncRoot == null)
                return;

            lock (mc.SyncRoot)
            {
                // Each deferral adds one pause count. Through this subscription, whichever of
                // control_StateChanged or control_Error fires first releases it, since both
                // unsubscribe before resuming.
                if (control.State != VMPControlState.Stopped)
                {
                    control.StateChanged += control_StateChanged;
                    control.Error += control_Error;
                    Pause();
                }
            }
        }


        public void control_StateChanged(IMediaControl sender)
        {
            // Other state changes are ignored; the pause is held until the control reaches
            // Stopped.
            if (sender != null && sender.State == VMPControlState.Stopped)
            {
                Unregister(sender);
                Resume();
            }
        }


        public void control_Error(IMediaControl sender, IMediaSource source, Exception e)
        {
            // An error unsubscribes and releases the pause taken in DeferPreroll.
            if (sender != null)
            {
                Unregister(sender);
                Resume();
            }
        }


        void Unregister(IMediaControl sender)
        {
            sender.StateChanged -= control_StateChanged;
            sender.Error -= control_Error;
        }
    }
}

/*
 * Wraps a System.Threading.Timer as a one-shot timer with an Enabled flag: Start and Update arm
 * one firing with no period, Stop disarms it, and each firing clears the flag before calling the
 * stored callback.
 */
using System;
using System.Threading;

namespace Syravex.Video.Modules.Infrastructure.Interface.Extensions
{
    // There is no way to check if timer is active
    public sealed class ExtenedTimer
    {
        private System.Threading.Timer m_InternalTimer;
        private System.Threading.TimerCallback m_Callback;
        private bool m_Enabled;

        public ExtenedTimer(System.Threading.TimerCallback _callback)
        {
            m_Callback = _callback;
            m_InternalTimer = new System.Threading.Timer(OnCallback);
            m_Enabled = false;
        }

        private void OnCallback(Object obj)
        {
            // Cleared before the user callback so that the callback can call Start to re-arm the
            // timer.
            m_Enabled = false;
            m_Callback(obj);
        }

        public void Start(TimeSpan _span)
        {
            Update(_span);
        }
        public void Stop()
        {
            m_InternalTimer.Change(Timeout.Infinite, Timeout.Infinite);
            m_Enabled = false;
        }
        public void Update(TimeSpan _span)
        {
            if (m_InternalTimer == null)
                return;

            // The cast truncates fractional milliseconds, so a span of 1.9 ms fires after 1 ms.
            m_InternalTimer.Change((int)_span.TotalMilliseconds, Timeout.Infinite);
            m_Enabled = true;
        }

        public bool Enabled
        {
            get { return m_Enabled; }
        }
    }
}

/*
 * Estimates a rate per second. AddSamples scales counts by 1000 so that dividing by milliseconds
 * gives per-second values. The first period spans the whole window and yields a plain average;
 * each later one-second period is blended into an exponential moving average. Avg, Min, Max and
 * Reset all use a lock supplied by the caller.
 */
using System;
using System.Linq;

using Syravex.Logging;

namespace Syravex.MediaPlayer.Utils
{
    public class RateCalculator
    {
        /// <summary>
        /// Supplied by the caller, so several calculators can share one lock with other state.
        /// </summary>
        private object m_locker;
        private long m_samples;
        private long m_min;
        private long m_max;
        private uint m_windowSizeMsec;
        private bool m_bIsAccumulating;

        private uint m_periodStart;
        private uint m_periodEnd;

        private float m_ema;

        private string m_name;

        private const float windowConvergenceFactor = 4.6f;

        /// <summary>
        /// TickCount truncated to uint; elapsed times come from unsigned subtraction, which stays
        /// correct across wraparound.
        /// </summary>
        private uint Now
        {
            get { return (uint)System.Environment.TickCount; }
        }

        private void Update()
        {
            AddSamples(0);
        }

        private float CalculateRate(uint when)
        {
            if (m_periodEnd == uint.MaxValue)
                BeginTimer(when, m_windowSizeMsec);

            // Example: 30 samples over 1500 ms are stored as 30000, giving a current rate of 20
            // per second; Max keeps the period at least 1 ms, which avoids division by zero.
            uint period = Math.Max(1, when - m_periodStart);
            float alpha = CalculateAgingFactor(period);
            float current = (float)m_samples / period;
            float result = (alpha * m_ema) + ((1f - alpha) * current );
            if (result > 0)
                m_min = Math.Min((long)current, m_min);
            m_max = Math.Max((long)Math.Ceiling(current), m_max);
            ExtendedLogWrapper.s_UtilsLogger.Debug("CalculateRate({0}). alpha=\t{1}\tprev=\t{2}\tcurrent=\t{3}\tresult=\t{4}\tperiod=\t{5}\tmsec.", m_name, alpha, m_ema, current, result, period);
            return result;
        }

        private void BeginTimer(uint when, uint periodMsec)
        {
            m_periodStart = when;
            m_periodEnd = m_periodStart + periodMsec;
        }

        /// <summary>
        /// Zero while accumulating, so the first window yields a plain average. Afterwards it is
        /// exp(-4.6 * period / window): a 1000 ms period in a 15000 ms window gives the old average
        /// a weight of about 0.74.
        /// </summary>
        private float CalculateAgingFactor(uint period)
        {
            if (!m_bIsAccumulating)
                return (float)Math.Exp(windowConvergenceFactor * (-(float)period / (float)m_windowSizeMsec));

            return 0.0f;
        }

        public RateCalculator(object locker, string name, uint windowSizeSec)
        {
            m_locker = locker;
            m_windowSizeMsec = windowSizeSec * 1000;
            m_name = name;
            Reset();
        }

        public RateCalculator(object locker, string name)
            : this(locker, name, 15)
        {
        }

        public void AddSamples(int samples)
        {
            lock (m_locker)
            {
                samples = samples * 1000;

                uint now = Now;

                if (m_periodEnd == uint.MaxValue)
                    BeginTimer(now, m_windowSizeMsec);

                m_samples += samples;

                // The unsigned difference is below int.MaxValue once now has reached m_periodEnd,
                // and wraps to a huge value while the end is still ahead.
                uint delta = now - m_periodEnd;

                if (delta >= 0 && delta < int.MaxValue)
                {
                    m_ema = CalculateRate(now);
                    m_bIsAccumulating = false;
                    m_samples = 0;
                    // Every period after the first is one second long.
                    BeginTimer(now, 1000);
                }
            }
        }

        /// <summary>
        /// Update may close a finished period first; during the first window, a provisional rate is
        /// returned without changing m_ema.
        /// </summary>
        public float Avg
        {
            get 
            {
                lock (m_locker)
                {
                    Update();

                    if (m_bIsAccumulating)
                        return CalculateRate(Now);

                    return m_ema;
                }
            }
        }

        public long Min
        {
            get
            {
                lock (m_locker)
                {
                    return m_min == long.MaxValue ? 0 : m_min;
                }
            }
        }

        public long Max
        {
            get
            {
                lock (m_locker)
                {
                    return m_max == long.MinValue ? 0 : m_max;
                }
            }
        }

        /// <summary>
        /// m_periodEnd at uint.MaxValue marks that no timer is running; the next AddSamples or
        /// CalculateRate starts one.
        /// </summary>
        public void Reset()
        {
            lock (m_locker)
            {
                m_bIsAccumulating = true;
                m_samples = 0;
                m_min = long.MaxValue;
                m_max = long.MinValue;
                m_periodEnd = uint.MaxValue;
                m_ema = 0;
            }
        }
    }
}

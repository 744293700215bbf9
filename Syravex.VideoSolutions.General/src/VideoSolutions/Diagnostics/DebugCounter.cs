using System.Diagnostics;

namespace Syravex.VideoSolutions.Diagnostics
{
    /// <summary>
    /// The high-resolution counter used to time operations: read <see cref="NowTicks"/> before and
    /// after, and convert the difference; or make one, <see cref="Start"/> and <see cref="Stop"/>
    /// it and read <see cref="TotalSeconds"/>.
    /// </summary>
    public sealed class DebugCounter
    {
        private long m_start;
        private long m_elapsed;

        /// <summary>The counter's current value.</summary>
        public static long NowTicks
        {
            get { return Stopwatch.GetTimestamp(); }
        }

        /// <summary>A number of counter ticks in milliseconds.</summary>
        public static double ConvertTicksToMilliseconds(long ticks)
        {
            return ticks * 1000.0 / Stopwatch.Frequency;
        }

        /// <summary>Starts timing.</summary>
        public void Start()
        {
            m_start = NowTicks;
        }

        /// <summary>Stops timing; <see cref="TotalSeconds"/> gives the time since <see cref="Start"/>.</summary>
        public void Stop()
        {
            m_elapsed = NowTicks - m_start;
        }

        /// <summary>The seconds between the last <see cref="Start"/> and <see cref="Stop"/>.</summary>
        public double TotalSeconds
        {
            get { return (double)m_elapsed / Stopwatch.Frequency; }
        }
    }
}

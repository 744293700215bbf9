using System.Diagnostics;

namespace Syravex.VideoSolutions.Diagnostics
{
    /// <summary>
    /// The high-resolution counter used to time operations: read <see cref="NowTicks"/> before and
    /// after, and convert the difference.
    /// </summary>
    public static class DebugCounter
    {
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
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.Business.Server.WCF
{
    /// <summary>
    /// Counts the client SDK server's calls per operation, with their total and longest time.
    /// </summary>
    internal static class PerformanceMonitoring
    {
        private class Entry
        {
            public long Calls;
            public long TotalTicks;
            public long MaxTicks;
        }

        private static readonly ConcurrentDictionary<string, Entry> s_entries = new ConcurrentDictionary<string, Entry>();

        /// <summary>
        /// Runs <paramref name="_call"/> as the operation <paramref name="_operation"/>, counting it.
        /// </summary>
        public static T Measure<T>(string _operation, Func<T> _call)
        {
            Stopwatch watch = Stopwatch.StartNew();
            try
            {
                return _call();
            }
            finally
            {
                Entry entry = s_entries.GetOrAdd(_operation, _key => new Entry());
                lock (entry)
                {
                    entry.Calls++;
                    entry.TotalTicks += watch.ElapsedTicks;
                    entry.MaxTicks = Math.Max(entry.MaxTicks, watch.ElapsedTicks);
                }
            }
        }

        /// <summary>
        /// Each operation called so far, with its count, average and longest time (ms).
        /// </summary>
        public static PropertyBag GetMetrics()
        {
            PropertyBag bag = new PropertyBag();
            foreach (KeyValuePair<string, Entry> pair in s_entries)
            {
                PropertyBag operation = new PropertyBag();
                lock (pair.Value)
                {
                    operation.SetDiagnosticValue("Calls", pair.Value.Calls, "Number of calls");
                    operation.SetDiagnosticValue("Average (ms)", pair.Value.TotalTicks * 1000.0 / Stopwatch.Frequency / pair.Value.Calls, "Average time of a call");
                    operation.SetDiagnosticValue("Maximum (ms)", pair.Value.MaxTicks * 1000.0 / Stopwatch.Frequency, "Longest call");
                }
                bag.Add(pair.Key, operation);
            }
            return bag;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Threading;

namespace Syravex.VideoSolutions.Business.Server.Metrics
{
    /// <summary>
    /// A named performance value of the server.
    /// </summary>
    internal interface IMetric
    {
        /// <summary>The metric's name.</summary>
        string Name { get; }

        /// <summary>The metric's current value.</summary>
        object GetValue();
    }

    /// <summary>
    /// A count that goes up and down.
    /// </summary>
    internal class CountMetric : IMetric
    {
        private long m_count;

        /// <summary>A count named <paramref name="_name"/>, starting at 0.</summary>
        public CountMetric(string _name)
        {
            Name = _name;
        }

        /// <inheritdoc/>
        public string Name { get; private set; }

        /// <summary>Adds one.</summary>
        public long Increment()
        {
            return Interlocked.Increment(ref m_count);
        }

        /// <summary>Takes one away.</summary>
        public long Decrement()
        {
            return Interlocked.Decrement(ref m_count);
        }

        /// <inheritdoc/>
        public object GetValue()
        {
            return Interlocked.Read(ref m_count);
        }
    }

    /// <summary>
    /// The largest value seen.
    /// </summary>
    internal class MaximumMetric : IMetric
    {
        private long m_maximum;

        /// <summary>A maximum named <paramref name="_name"/>, starting at 0.</summary>
        public MaximumMetric(string _name)
        {
            Name = _name;
        }

        /// <inheritdoc/>
        public string Name { get; private set; }

        /// <summary>Keeps <paramref name="_value"/> when it is the largest so far.</summary>
        public void Update(long _value)
        {
            long current;
            while (_value > (current = Interlocked.Read(ref m_maximum)) && Interlocked.CompareExchange(ref m_maximum, _value, current) != current)
            {
            }
        }

        /// <inheritdoc/>
        public object GetValue()
        {
            return Interlocked.Read(ref m_maximum);
        }
    }

    /// <summary>
    /// Events per second over a sliding window.
    /// </summary>
    internal class RateMetric : IMetric
    {
        private readonly Queue<DateTime> m_events = new Queue<DateTime>();
        private readonly TimeSpan m_window;

        /// <summary>A rate named <paramref name="_name"/> over the last second.</summary>
        public RateMetric(string _name)
            : this(_name, 1)
        {
        }

        /// <summary>A rate named <paramref name="_name"/> over the last <paramref name="_windowSeconds"/> seconds.</summary>
        public RateMetric(string _name, int _windowSeconds)
        {
            Name = _name;
            m_window = TimeSpan.FromSeconds(_windowSeconds);
        }

        /// <inheritdoc/>
        public string Name { get; private set; }

        /// <summary>Counts one event now.</summary>
        public void Mark()
        {
            lock (m_events)
            {
                m_events.Enqueue(DateTime.UtcNow);
            }
        }

        /// <summary>The events of the window, per second.</summary>
        public object GetValue()
        {
            DateTime start = DateTime.UtcNow - m_window;
            lock (m_events)
            {
                while (m_events.Count > 0 && m_events.Peek() < start)
                {
                    m_events.Dequeue();
                }
                return m_events.Count / m_window.TotalSeconds;
            }
        }
    }
}

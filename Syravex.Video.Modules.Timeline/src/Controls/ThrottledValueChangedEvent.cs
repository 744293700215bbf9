/*
 * Rate-limits a RangeBase's ValueChanged into a ThrottledValueChanged event that carries the
 * latest change. A change arms a 10 ms background DispatcherTimer. A tick raises only once more
 * than 100 ms have passed since the previous raise, then drops the timer so the next change arms a
 * new one. BlockEvents suppresses both arming and raising.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Syravex.Video.Modules.Timeline.Controls
{
    public class ThrottledValueChangedEvent
    {
        /// <summary>
        /// Non-null only while a delivery is pending; the ValueChanged handler treats it as the
        /// "already scheduled" flag.
        /// </summary>
        DispatcherTimer m_throttelerTimer = null;
        RangeBase m_element = null;
        public ThrottledValueChangedEvent(RangeBase element)
        {
            m_element = element;
            element.ValueChanged += new RoutedPropertyChangedEventHandler<double>(element_ValueChanged);
            element.IsEnabledChanged += new DependencyPropertyChangedEventHandler(element_IsVisibleChanged);
            element.IsVisibleChanged += new DependencyPropertyChangedEventHandler(element_IsVisibleChanged);
        }

        /// <summary>
        /// Handles both IsEnabledChanged and IsVisibleChanged: dropping the timer discards the
        /// pending value, so a change made just before hiding or disabling is never raised.
        /// </summary>
        void element_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (m_throttelerTimer != null)
            {
                m_throttelerTimer.Stop();
                m_throttelerTimer = null;
            }
        }

        public bool BlockEvents { get; set; }
        DateTime m_lastChanged = DateTime.MinValue;
        readonly TimeSpan ThresholdTime = TimeSpan.FromMilliseconds(100);
        RoutedPropertyChangedEventArgs<double> m_lastArgs = null;
        void element_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Stored before the BlockEvents check, so a tick already pending delivers the value
            // that arrived last, even one set while blocking was on.
            m_lastArgs = e;
            if (BlockEvents)
                return;

            if (m_throttelerTimer != null)
                return;

            m_throttelerTimer = new DispatcherTimer(DispatcherPriority.Background);
            m_throttelerTimer.Interval = TimeSpan.FromMilliseconds(10);
            m_throttelerTimer.Tick += new EventHandler(m_throttelerTimer_Tick);
            m_throttelerTimer.Start();
            e.Handled = true;
        }

        void m_throttelerTimer_Tick(object sender, EventArgs e)
        {
            // m_lastChanged is the time of the last raise, not of the last change, so this limits
            // the rate rather than waiting for quiet. For example, a raise at 10 ms followed by a
            // change at 50 ms is delivered on the first tick after 110 ms. The very first raise
            // happens on the first tick, because MinValue is far in the past.
            if (DateTime.UtcNow - m_lastChanged > ThresholdTime)
            {
                OnThrottledValue(m_lastArgs);
                if (m_throttelerTimer != null)
                {
                    m_throttelerTimer.Stop();
                    m_throttelerTimer = null;
                }
            }
        }

        public event EventHandler<RoutedPropertyChangedEventArgs<double>> ThrottledValueChanged;
        protected void OnThrottledValue(RoutedPropertyChangedEventArgs<double> args)
        {
            if (BlockEvents)
                return;
            if (ThrottledValueChanged != null && m_element.IsEnabled && m_element.IsVisible)
                ThrottledValueChanged(m_element, args);

            m_lastChanged = DateTime.UtcNow;
        }
    }
}

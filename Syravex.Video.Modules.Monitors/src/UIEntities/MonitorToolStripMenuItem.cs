/*
 * A menu item that carries a value of type T and, optionally, the monitor it applies to, so a
 * click handler can read both back from the item. The two-argument constructor leaves Monitor
 * null.
 */
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Monitors.UIEntities
{
    public class MonitorToolStripMenuItem<T> : ExtendedToolStripMenuItem
    {
        private IReviewMonitor m_Monitor;
        private T m_Item;

        /// <summary>
        /// Chains to the two-argument constructor, which sets the text and the item, and then
        /// records the monitor.
        /// </summary>
        public MonitorToolStripMenuItem(string text, IReviewMonitor monitor, T item)
            : this(text, item)
        {
            m_Monitor = monitor;
        }
        public MonitorToolStripMenuItem(string text, T item)
            : base(text)
        {
            m_Item = item;
        }

        public IReviewMonitor Monitor
        {
            get { return m_Monitor; }
        }
        public T Item
        {
            get { return m_Item; }
        }
    }
}

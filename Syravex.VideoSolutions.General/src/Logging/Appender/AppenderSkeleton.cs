using System;
using Syravex.Logging.Layout;
using Syravex.Logging.spi;

namespace Syravex.Logging.Appender
{
    /// <summary>
    /// Where events end up (a file, the trace listeners...).
    /// </summary>
    public interface IAppender
    {
        /// <summary>The appender's name, as configuration refers to it.</summary>
        string Name { get; set; }

        /// <summary>Writes <paramref name="loggingEvent"/>.</summary>
        void DoAppend(LoggingEvent loggingEvent);

        /// <summary>Releases what the appender holds.</summary>
        void Close();
    }

    /// <summary>
    /// Base of the appenders: drops events under <see cref="Threshold"/>, renders the rest with
    /// <see cref="Layout"/> and serialises the writes.
    /// </summary>
    public abstract class AppenderSkeleton : IAppender
    {
        private readonly object m_lock = new object();

        /// <summary>The appender's name.</summary>
        public string Name { get; set; }

        /// <summary>The layout; a <see cref="PatternLayout"/> with its default pattern when not set.</summary>
        public ILayout Layout { get; set; }

        /// <summary>Events under this level are dropped; null lets every event through.</summary>
        public Level Threshold { get; set; }

        /// <summary>Applies the properties set so far; call it after setting them.</summary>
        public virtual void ActivateOptions()
        {
        }

        /// <summary>Writes the event unless it is under the threshold.</summary>
        public void DoAppend(LoggingEvent loggingEvent)
        {
            if (Threshold != null && loggingEvent.Level < Threshold)
                return;

            ILayout layout = Layout ?? (Layout = new PatternLayout());
            string text = layout.Format(loggingEvent);
            lock (m_lock)
            {
                Append(text);
            }
        }

        /// <summary>Writes rendered text; calls are serialised.</summary>
        protected abstract void Append(string renderedEvent);

        /// <summary>Releases what the appender holds.</summary>
        public virtual void Close()
        {
        }
    }

    /// <summary>
    /// Writes events to System.Diagnostics.Trace.
    /// </summary>
    public class TraceAppender : AppenderSkeleton
    {
        /// <summary>Writes the text to the trace listeners.</summary>
        protected override void Append(string renderedEvent)
        {
            System.Diagnostics.Trace.Write(renderedEvent);
            System.Diagnostics.Trace.Flush();
        }
    }
}

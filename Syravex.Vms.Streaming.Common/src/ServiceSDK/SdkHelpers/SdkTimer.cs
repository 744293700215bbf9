namespace Syravex.Vms.ServiceSDK.Common.SdkHelpers
{
    using System;
    using System.Threading;
    using Syravex.Vms.ServiceSDK.Common.Loggers;

    /// <summary>
    /// A one-shot timer of an adaptor: it runs its callback once after its due time, and again
    /// each time it is changed to a new due time; an exception of the callback is logged.
    /// </summary>
    public sealed class SdkTimer : IDisposable
    {
        private readonly IAdaptorLogger m_logger;
        private readonly string m_adaptorName;
        private readonly TimerCallback m_callback;
        private readonly Timer m_timer;

        /// <summary>A timer named for messages, running the callback with that state after dueTimeInMs.</summary>
        public SdkTimer(IAdaptorLogger logger, string adaptorName, string name, int dueTimeInMs, TimerCallback callback, object state)
        {
            if (callback == null) throw new ArgumentNullException("callback");
            m_logger = logger;
            m_adaptorName = adaptorName;
            m_callback = callback;
            Name = name;
            m_timer = new Timer(Run, state, dueTimeInMs, Timeout.Infinite);
        }

        /// <summary>The timer's name.</summary>
        public string Name { get; private set; }

        /// <summary>Runs the callback once after dueTimeInMs (Timeout.Infinite: not again).</summary>
        public bool Change(int dueTimeInMs)
        {
            return m_timer.Change(dueTimeInMs, Timeout.Infinite);
        }

        /// <summary>Stops the timer.</summary>
        public void Dispose()
        {
            m_timer.Dispose();
        }

        private void Run(object state)
        {
            try
            {
                m_callback(state);
            }
            catch (Exception e)
            {
                m_logger.LogError(m_adaptorName, () => string.Format("Timer {0} failed: {1}", Name, e));
            }
        }
    }

    /// <summary>The network interfaces of this machine as the adaptors need them.</summary>
    public static class SdkIpHelper
    {
        /// <summary>The address of this machine's interface that reaches the device (its route's source address).</summary>
        public static string FindBestNIC(string deviceIpAddress)
        {
            return Syravex.VideoSolutions.Helpers.Networking.IPHelper.FindBestNIC(deviceIpAddress);
        }
    }
}

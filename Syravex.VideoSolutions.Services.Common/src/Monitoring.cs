namespace Syravex.VideoSolutions.Services.Common
{
    /// <summary>The state a monitored object reports to its monitoring manager.</summary>
    public enum MonitoringState
    {
        /// <summary>It works and is ready.</summary>
        Ready,
        /// <summary>It stopped.</summary>
        Stopped,
    }

    /// <summary>What a monitored object and its monitoring manager share: the lease that keeps the monitoring alive and the text of the last report.</summary>
    public class MonitoringContext
    {
        /// <summary>The monitoring's lease.</summary>
        public Lease Lease { get; set; }

        /// <summary>The text that goes with the next report.</summary>
        public string AdditionalInformation { get; set; }
    }

    /// <summary>How an object is monitored: by which manager, under which id, with which context.</summary>
    public interface IMonitoringInformation
    {
        /// <summary>The id the monitoring is known by.</summary>
        string UniqueID { get; }

        /// <summary>The manager the object reports to.</summary>
        IMonitoringManager MonitoringManager { get; }

        /// <summary>The monitoring's context.</summary>
        MonitoringContext MonitoringContext { get; }
    }

    /// <summary>Receives the states monitored objects report.</summary>
    public interface IMonitoringManager
    {
        /// <summary>An object reports its state.</summary>
        void Notify(MonitoringState state, IMonitoringInformation monitoringInformation);
    }

    /// <summary>An object that can be monitored: it reports its state to the managers that monitor it.</summary>
    public interface IMonitoringPublisher
    {
        /// <summary>Starts reporting to a monitoring.</summary>
        void Initialize(IMonitoringInformation monitoringInformation);

        /// <summary>Stops reporting to a monitoring.</summary>
        void Shutdown(IMonitoringInformation monitoringInformation);
    }
}

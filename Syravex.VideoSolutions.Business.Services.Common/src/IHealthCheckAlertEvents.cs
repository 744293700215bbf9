#region using

using System.Collections.Generic;
using Syravex.VideoSolutions.Services.Common;

#endregion

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Interface for SystemAlerts related events
    /// </summary>
    [EventInterface]
    public interface IHealthCheckAlertEvents
    {
        /// <summary>
        /// Triggers when a new alert is added to the system.
        /// </summary>
        /// <param name="alert">Added alert information</param>
        [Topic(DisplayName = "Healthcheck alert added",
            Description = "A Healthcheck alert was added.")]
        void OnAlertAdded([TopicParam(Name = "Alert")] SystemAlert alert);

        /// <summary>
        /// Triggers when alert(s) are acknowledged or unacknowledged.
        /// </summary>
        /// <param name="alerts">Acknowledged state of alerts updated</param>
        /// <param name="acknowledge">Updated state</param>
        [Topic(DisplayName = "Healthcheck alerts acknowledged state changed",
            Description = "Healthcheck alerts acknowledged state was changed.")]
        void OnAlertAcknowledgedStateUpdated([TopicParam(Name = "Alerts")] List<SystemAlert> alerts, [TopicParam(Name = "Acknowledge")] bool acknowledge);

        /// <summary>
        /// Triggers when alert(s) are closed or opened.
        /// </summary>
        /// <param name="alerts">Closed state of alerts updated</param>
        /// <param name="close">Updated state</param>
        /// <param name="manual">Flag to indicate if this is a manual operation (closed manually or automatically)</param>
        [Topic(DisplayName = "Healthcheck alert closed state changed",
            Description = "A Healthcheck alert closed state was changed.")]
        void OnAlertClosedStateUpdated([TopicParam(Name = "Alerts")] List<SystemAlert> alerts, [TopicParam(Name = "Close")] bool close, [TopicParam(Name = "Manual")] bool manual);

        /// <summary>
        /// Triggers when alert(s) are automatically deleted from the system.
        /// </summary>
        /// <param name="deletedAlerts">alerts that were deleted</param>
        [Topic(DisplayName = "Healthcheck alerts groomed",
            Description = "A Number of alerts were groomed.")]
        void OnAlertDeleted([TopicParam(Name = "Alerts")] List<SystemAlert> deletedAlerts);
    }
}

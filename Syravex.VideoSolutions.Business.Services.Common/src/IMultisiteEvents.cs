using System;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Business.Services.Common
{    
    /// <summary>
    /// Events for the multisite feature.
    /// </summary>
    [EventInterface]
    public interface IMultisiteEvents
    {
        /// <summary>
        /// This event is triggered by the system whenever the multisite synchronization failed.
        /// </summary>
        /// <param name="reason">The reason for failure.</param>
        /// <param name="eventTime">The time when the event was sent.</param>
        [Topic(DisplayName = "Multisite: Synchronization failed",
            Description = "This event is triggered by the system whenever the multisite synchronization failed.",
            WorkflowEnabled = true)]
        void MultisiteSynchronizationFailed(
            [TopicParam(Description = "The reason for failure.")]
                string reason,
            [TopicParam(Description = "The time when the event was sent.")]
                DateTime eventTime);
    }
}

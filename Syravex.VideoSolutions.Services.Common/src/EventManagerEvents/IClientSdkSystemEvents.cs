using System;
using System.Collections.Generic;
using System.Linq;

using Syravex.VideoSolutions.Services.Common.EventManagerEvents;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// Mirrors the operational interface but publishes on the system custom-event topic path.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IClientSdkSystemEvents
    {
        /// <summary> Used for publishing system events from 3rd party application through
        /// IVsipSystemEventsProvider::PublishCustomSystemEvent interface.
        /// </summary>
        /// <param name="eventId"> The ID of the event. </param>
        /// <param name="srcid"> Source of the event, usually some camera id or image id </param>
        /// <param name="timestamp"> Timestamp of the event (if empty, current time will be assigned)</param>
        /// <param name="advancedParams"> Addition specific event parameters</param>
        /// <param name="attachments"> Evemt attachments </param>
        [TopicAttribute(Path = "/Syravex/Vms/EventManager/System/CustomEvent",
                        Description = "Nextiva Client SDK custom system event.")]
        void PublishCustomSystemEvent(int eventId, String srcid, DateTime timestamp, List<GenericParameter> advancedParams, List<EventAttachment> attachments);
    }
}

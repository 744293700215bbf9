using System;
using System.Collections.Generic;
using System.Linq;

using Syravex.VideoSolutions.Services.Common.EventManagerEvents;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// The topic path is part of the wire contract, so subscribers break if it is renamed.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IClientSdkOperationalEvents
    {
        /// <summary> Used for publishing operational events from 3rd party application through
        /// IVsipOperationalEventsProvider::PublishCustomOperationalEvent interface.
        /// </summary>
        /// <param name="eventId"> The ID of the event. </param>
        /// <param name="srcid"> Source of the event, usually some camera id or image id </param>
        /// <param name="timestamp"> Timestamp of the event (if empty, current time will be assigned)</param>
        /// <param name="advancedParams"> Addition specific event parameters</param>
        /// <param name="attachments"> Evemt attachments </param>
        [TopicAttribute(Path = "/Syravex/Vms/EventManager/Operational/CustomEvent",
                        Description = "Nextiva Client SDK custom operational event.")]
        void PublishCustomOperationalEvent(int eventId, String srcid, DateTime timestamp, List<GenericParameter> advancedParams, List<EventAttachment> attachments);
    }
}

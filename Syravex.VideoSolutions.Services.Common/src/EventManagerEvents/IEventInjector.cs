/*
 * Declares one event that injects an event into the event manager by numeric type, source type,
 * state and parameters.
 */
using System;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    [EventInterfaceAttribute()]
    public interface IEventInjector
    {
        /// <summary>
        /// advParams defaults to null, so callers may leave it out.
        /// </summary>
        [TopicAttribute(Path = "/Syravex/Vms/EventManager/InjectEvent",
                        Description = "Private event injector helper")]
        void InjectEvent(int eventType, int eventSourceType, string eventSource, int eventState,
                    Dictionary<String, Object> eventParams,
                    List<GenericParameter> advParams = null);
    }
}

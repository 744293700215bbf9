using System;

using Syravex.VideoSolutions.Services.Common.EventManagerEvents;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// The state arrives as a free-form string, so handlers compare its text.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IDryContactInputEvents
    {
        /// <summary>
        /// Used to notify whether the state of an input device changed
        /// </summary>
        [TopicAttribute(Path = "/Vsip/IOInputDeviceStateChange")]
        void IOInputDeviceStateChange(Guid Source, DateTime Timestamp, String State, String SourceName);
    }
}

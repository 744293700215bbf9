using System;

using Syravex.VideoSolutions.Services.Common.EventManagerEvents;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// Critical and high temperature publish on separate topic paths with the same argument type.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IEdgeDeviceSystemEvents
    {

        /// <summary> 
        /// Used notifying temperature of an edge device is in critical level
        /// </summary>
        [TopicAttribute(Path = "/Vsip/TemperatureAlertChange")]
        void DeviceTemperatureCritical(NotifyEventArgs args);

        /// <summary> 
        /// Used notifying temperature of an edge device is in high level
        /// </summary>
        [TopicAttribute(Path = "/Vsip/MiddleTemperatureAlertChange")]
        void DeviceTemperatureHigh(NotifyEventArgs args);

        /// <summary> Used notifying that an edge device storage raises a communication problem
        /// </summary>
        [TopicAttribute(Path = "/Syravex/Vms/EventManager/System/EdgeStorageNotRecording")]
        void EdgeStorageNotRecording(bool isInTrouble, int recorderId, int cameraId, DateTime timestamp);
    }
}

using System;

using Syravex.VideoSolutions.Services.Common.EventManagerEvents;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// Both events are stamped with the id of the reporting machine and the time the event was
    /// created.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IMasterServerSystemEvents
    {
        /// <summary>
        /// Used for notifying that a client failed to login a master server
        /// </summary>
        [TopicAttribute(Path = "/Syravex/Vms/EventManager/System/AuthenticationFailed")]
        void AuthenticationFailed(int machineId, string userName, string applicationName, string computerName, string authenticationInfo, DateTime timestamp);

        /// <summary>
        /// Used for notifying that the backup of a system is aborted.
        /// </summary>
        [TopicAttribute(Path = "/Syravex/Vms/EventManager/System/BackupAborted")]
        void BackupAborted(int machineId, string errorMsg, DateTime timestamp);
    }
}

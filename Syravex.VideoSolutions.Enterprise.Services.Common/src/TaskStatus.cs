using System;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// Identifies one file transfer or firmware update task of the firmware update service; the
    /// caller passes it back to poll that task.
    /// </summary>
    [Serializable]
    public class TaskCookie
    {
        /// <summary>A cookie for a new task.</summary>
        public TaskCookie()
        {
            Value = Guid.NewGuid();
        }

        /// <summary>The task's identifier.</summary>
        public Guid Value { get; set; }
    }

    /// <summary>
    /// The progress of a file transfer or firmware update task, as polled from the firmware update
    /// service and kept in its history. The updated service fills it in as it goes.
    /// </summary>
    [Serializable]
    public class TaskStatus
    {
        /// <summary>The task this status is for.</summary>
        public TaskCookie Cookie { get; set; }

        /// <summary>The task's current step.</summary>
        public string Status { get; set; }

        /// <summary>How far the task is, from 0 to 100.</summary>
        public int Percent { get; set; }

        /// <summary>The outcome, once the task is over.</summary>
        public string Result { get; set; }

        /// <summary>The name of the service being updated.</summary>
        public string ServiceName { get; set; }

        /// <summary>The firmware file the task works with.</summary>
        public string FirmwareFilename { get; set; }

        /// <summary>Details on the current step or the outcome.</summary>
        public string Description { get; set; }
    }
}

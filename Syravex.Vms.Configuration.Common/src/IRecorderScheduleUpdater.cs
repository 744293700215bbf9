/*
 * Declares an event interface with one parameterless topic, published when database record
 * schedules change and kept out of workflows.
 */
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Vms.Configuration.Common
{
    [EventInterface]
    public interface IRecorderScheduleUpdater
    {
        [Topic(Description = "This is published when the database schedules have been updated.", DisplayName = "Record Schedule Update", WorkflowEnabled = false)]
        void OnRecorderScheduleUpdated();
    }
}

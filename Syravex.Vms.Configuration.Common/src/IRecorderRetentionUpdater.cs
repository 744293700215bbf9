/*
 * Declares an event interface with one topic that publishes updated per-camera retention as a map
 * from an integer key to a list of integers.
 */
using System.Collections.Generic;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Vms.Configuration.Common
{
    [EventInterface]
    public interface IRecorderRetentionUpdater
    {
        [Topic(Description = "This is published when the database per camera retention have been updated.", DisplayName = "Camera Retention Update", WorkflowEnabled = false)]
        void OnRecorderCameraRetentionUpdated(Dictionary<int, List<int>> values);
    }
}

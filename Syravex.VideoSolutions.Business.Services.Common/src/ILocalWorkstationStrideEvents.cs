#region using

using Syravex.VideoSolutions.Services.Common;

#endregion

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Interface for linking BusinessService to WorkflowService.
    /// </summary>
    [EventInterface]
    public interface ILocalWorkstationStrideEvents
    {
        /// <summary>
        /// Triggers the topic with a given value.
        /// </summary>
        /// <param name="strideThreshold">The stride threshold which represent the change in time or space during playback.</param>
        /// <param name="strideModeMaxFPS">The maximum FPS during stride playback.</param>
        [Topic(DisplayName = "Stride Parameter Change",
               Description = "Triggered whenever the local workstation stride parameter have changed.",
               WorkflowEnabled = false)]
        void OnLocalWorkstationStrideChange(
            [TopicParam(Description = "A stride parameter has changed.")] int strideThreshold,
                        int strideModeMaxFPS);
    }
}

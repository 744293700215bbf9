using Syravex.VideoSolutions.Services.Common;


namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// This event is triggered whenever any of the user's live or as-recorded video changed
    /// because of a user privilege or device configuration change.
    /// </summary>
    [EventInterface]
    public interface IVideoEncoderChangeEvents
    {
        /// <summary>
        /// This event is triggered whenever the live as recorded recorded video changed.
        /// </summary>
        [Topic(DisplayName = "Live Recorded Video Quality Change",
            Description = "This event is triggered whenever the live as recorded recorded video changed.",
            WorkflowEnabled = false)]
        void OnVideoEncoderChange();
    }
}

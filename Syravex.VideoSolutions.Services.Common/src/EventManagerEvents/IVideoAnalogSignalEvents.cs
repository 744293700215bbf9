using Syravex.VideoSolutions.Services.Common.EventManagerEvents;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// All details of the signal change travel inside NotifyEventArgs.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IVideoAnalogSignalEvents
    {
        /// <summary>
        /// A video input device signal state change
        /// </summary>
        [TopicAttribute(Path = "/Vsip/VideoInputStateChange")]
        void VideoAnalogSignalStateChanged(NotifyEventArgs args);
    }
}

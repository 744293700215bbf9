using System;

using Syravex.VideoSolutions.Services.Common.EventManagerEvents;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    /// <summary>
    /// motionState is a string that marks either the start or the stop of motion.
    /// </summary>
    [EventInterfaceAttribute()]
    public interface IVideoMotionDetectionEvents
    {
        /// <summary> This event is triggered whenever a camera detects any motion 
        /// or the motion stops in the selected camera area.
        /// </summary>
        [TopicAttribute(Path="/Lvm/MotionEvent")]
        void OnCameraMotionEvent(DateTime motionTime, String motionState, int cameraId);
    }
}

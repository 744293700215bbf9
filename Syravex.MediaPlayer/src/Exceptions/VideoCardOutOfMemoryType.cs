/*
 * Serializable exception for reaching the video card memory limit, wrapping the original failure.
 */
using System;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class VideoCardOutOfMemoryType : ExceptionBase
    {
        public VideoCardOutOfMemoryType(Exception reason)
            : base("Video card memory limit reached.", reason)
        {
        }
    }
}

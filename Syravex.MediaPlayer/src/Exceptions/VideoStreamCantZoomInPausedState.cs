/*
 * Exception with a fixed message for a zoom request that is refused because streaming is paused.
 */
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class VideoStreamCantZoomInPausedState : ExceptionBase
    {
        public VideoStreamCantZoomInPausedState()
            : base("Video Media Stream could Not Zoom Since Streaming Was Paused")
        {
        }
    }
}

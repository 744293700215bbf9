/*
 * Exception with a fixed message for media source buffering that was cancelled by a state change.
 */
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class MediaSourceBufferingCancelled : ExceptionBase
    {
        public MediaSourceBufferingCancelled()
            : base("Media Source buffering was cancelled due to state change")
        {
        }
    }
}

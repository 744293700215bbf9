/*
 * Exception with a fixed message for a media source that holds no streams.
 */
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class MediaSourceNoStreamsException : ExceptionBase
    {
        public MediaSourceNoStreamsException()
            : base("Media Source doesn't contain any streams")
        {
        }
    }
}

/*
 * Exception for a media source that failed to send a message, keeping the failure as
 * InnerException.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class MediaSourceCouldntSendMessage : ExceptionBase
    {
        public MediaSourceCouldntSendMessage(Exception ex)
            : base("Media Source Could'nt SendMessage", ex)
        {
        }
    }
}

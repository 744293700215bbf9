/*
 * Exception for a media source without message support, keeping the triggering exception as
 * InnerException.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class MediaSourceDoesntSupportMessages : ExceptionBase
    {
        public MediaSourceDoesntSupportMessages(Exception ex)
            : base("Media source doesn't support messages",ex)
        {
        }
    }
}

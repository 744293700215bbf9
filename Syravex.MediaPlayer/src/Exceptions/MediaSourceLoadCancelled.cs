/*
 * Exception for a cancelled media source load, created with or without a causing exception.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class MediaSourceLoadCancelled : ExceptionBase
    {
        /// <summary>
        /// Chains with null, so the message stays the same and InnerException stays null.
        /// </summary>
        public MediaSourceLoadCancelled()
            : this(null)
        {
        }
        public MediaSourceLoadCancelled(Exception ex)
            : base("Media Source load was cancelled", ex)
        {
        }
    }
}

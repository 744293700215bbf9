/*
 * Exception whose message embeds the given error code; no inner exception is set, so the inherited
 * ErrorCode returns 0.
 */
using System;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class GraphAborted : ExceptionBase
    {
        public GraphAborted(int ErrorCode)
            : base("GraphAborted error=" + ErrorCode) 
        {
        }
    }
}

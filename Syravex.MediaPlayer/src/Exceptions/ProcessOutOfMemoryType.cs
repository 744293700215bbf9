/*
 * Serializable exception for reaching the process memory limit, wrapping the original failure.
 */
using System;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class ProcessOutOfMemoryType : ExceptionBase
    {
        public ProcessOutOfMemoryType(Exception reason)
            : base("Process memory limit reached.", reason)
        {
        }
    }
}

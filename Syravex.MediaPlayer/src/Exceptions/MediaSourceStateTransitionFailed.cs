/*
 * Exception whose message names the source and target VMPControlState of a timed-out transition;
 * the two states themselves are not stored.
 */
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer.Exceptions
{
    public class MediaSourceStateTransitionFailed : ExceptionBase
    {
        public MediaSourceStateTransitionFailed(VMPControlState from, VMPControlState to)
            : base(string.Format("MediaSource state transition from {0} to {1} timed out", from.ToString(), to.ToString()))
        {
        }
    }
}

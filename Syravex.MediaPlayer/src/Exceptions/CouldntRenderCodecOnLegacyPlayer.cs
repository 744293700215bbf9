/*
 * Serializable exception for a stream the legacy player path could not display, with the cause
 * kept as InnerException.
 */
using System;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntRenderCodecOnLegacyPlayer : ExceptionBase
    {
        public CouldntRenderCodecOnLegacyPlayer(Exception reason)
            : base("Video control is unable to display the stream using Legacy Player", reason)
        {
        }
    }
}

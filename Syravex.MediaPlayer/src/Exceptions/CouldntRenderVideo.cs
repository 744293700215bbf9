/*
 * Serializable exception for video that could not be rendered on the video card, with the cause
 * kept as InnerException.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntRenderVideo : ExceptionBase
    {
        public CouldntRenderVideo(Exception reason)
            : base("Couldn't render video on video card", reason)
        {
        }
    }
}

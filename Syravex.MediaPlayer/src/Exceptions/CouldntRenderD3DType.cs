/*
 * Serializable exception for a video stream that could not be rendered on the video card, wrapping
 * the cause.
 */
using System;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntRenderD3DType : ExceptionBase
    {
        public CouldntRenderD3DType(Exception reason)
            : base("Couldn't render video stream on video card", reason)
        {
        }
    }
}

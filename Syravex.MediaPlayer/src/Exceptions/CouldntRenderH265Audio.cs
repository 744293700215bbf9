/*
 * Serializable exception whose message tells the user how to avoid unsupported H.265 audio, with
 * the underlying failure kept as InnerException.
 */
using System;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntRenderH265Audio:ExceptionBase
    {
        public CouldntRenderH265Audio(Exception reason)
            : base("Video control does not support audio for H.265 streaming. In the administrator application, either disable the audio channel associated " +
            "with the camera or modify the video stream codec for the camera.", reason)
        {
        }
    }
}

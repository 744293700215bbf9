/*
 * Serializable exception for a missing audio board, keeping the failure that revealed it as
 * InnerException.
 */
using System;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class NoAudioRenderer : ExceptionBase
    {
        #region Constructor
        public NoAudioRenderer(Exception reason)
            : base("No audio board exists", reason)
        {
        }
        #endregion Constructor
    }
}

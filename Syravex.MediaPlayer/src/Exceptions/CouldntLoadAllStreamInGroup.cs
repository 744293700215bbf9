/*
 * Serializable exception for a group of streams that could not all be loaded, keeping the causing
 * failure as InnerException.
 */
using System;
using Syravex.MediaPlayer.MediaFramework;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntLoadAllStreamInGroup : ExceptionBase
    {
        #region Constructor
        public CouldntLoadAllStreamInGroup(Exception reason)
            : base("Couldn't load all stream in group", reason)
        {
        }
        #endregion Constructor
    }
}

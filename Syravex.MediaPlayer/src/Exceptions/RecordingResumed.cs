/*
 * Serializable informational exception with a fixed message reporting that recording has resumed.
 */
using System;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class RecordingResumed : Informational
    {
        #region Constructor
        public RecordingResumed()
            : base("Recording Resumed")
        {
        }
        #endregion // Constructor
    }
}

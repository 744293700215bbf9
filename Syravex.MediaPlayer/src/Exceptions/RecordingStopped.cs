using System;

namespace Syravex.MediaPlayer.Exceptions
{
    /// <summary>
    /// This exception is thrown when the recording has stopped.
    /// </summary>
    [Serializable()]
    public class RecordingStopped : Informational
    {
        #region Constructor
        /// <summary>
        /// A notice that recording ended. It is not an error.
        /// </summary>
        public RecordingStopped()
            : base("Recording Stopped")
        {
        }
        #endregion // Constructor
    }
}

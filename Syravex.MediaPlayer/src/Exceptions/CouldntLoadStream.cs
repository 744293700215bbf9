/*
 * Serializable wrapper for a stream load failure, keeping the cause as InnerException so
 * ExceptionBase can report a COM error code.
 */
using System;
using Syravex.MediaPlayer.Exceptions;
using System.Runtime.InteropServices;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class CouldntLoadStream : ExceptionBase
    {
        #region Constructor
        /// <summary>
        /// Overload resolution picks this constructor when the argument is typed as COMException;
        /// it differs from the next one only in its message text.
        /// </summary>
        public CouldntLoadStream(COMException reason)
            : base("Couldn't load stream: ({0})", reason)
        {
        }
        public CouldntLoadStream(Exception reason)
            : base("Couldn't load stream", reason)
        {
        }
        #endregion Constructor

        #region Serialization
        public CouldntLoadStream(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }
        #endregion
    }
}

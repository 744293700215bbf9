/*
 * Serializable exception type with no message, data or inner exception, so its ErrorCode is 0; it
 * also has a constructor for deserialization.
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class Source_Stream_Not_Opened : ExceptionBase
    {
        public Source_Stream_Not_Opened()
        {
        }
        #region Serialization

        public Source_Stream_Not_Opened(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
    }
}

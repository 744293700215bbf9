/*
 * Serializable exception type with no message, data or inner exception, so its ErrorCode is 0; it
 * also has a constructor for deserialization.
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class Source_Disconnected : ExceptionBase
    {
        public Source_Disconnected()
        { 
        }
        #region Serialization

        public Source_Disconnected(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
    }
}

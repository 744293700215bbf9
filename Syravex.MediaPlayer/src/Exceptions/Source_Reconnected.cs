/*
 * Serializable informational exception with no message or data, deriving from Informational rather
 * than ExceptionBase, with a deserialization constructor.
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class Source_Reconnected : Informational
    {
        public Source_Reconnected()
        {
        }
        #region Serialization

        public Source_Reconnected(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
    }
}

/*
 * Serializable exception with a fixed message for using a media source before it is loaded, plus
 * the constructor needed to deserialize it.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class MediaSourceNotLoaded : ExceptionBase
    {
        #region Constructor
        public MediaSourceNotLoaded() : base("MediaSource not loaded") { }
        #endregion Constructor

        #region Serialization
        public MediaSourceNotLoaded(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }
        #endregion
    }
}

/*
 * Base for exceptions that report an event, such as a codec, resolution or recording change,
 * rather than a failure. Its constructors are internal, so only types in this assembly can derive
 * from it.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class Informational : ExceptionBase
    {
        #region Constructor
        internal Informational() { }
        internal Informational(string msg) : base(msg) { }
        internal Informational(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }
        #endregion
    }
}

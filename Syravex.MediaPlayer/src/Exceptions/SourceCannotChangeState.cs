/*
 * Serializable exception for a refused state change that keeps the requested VMPControlState,
 * available through ReqState, together with the cause, and also writes the state into the message.
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;
using Syravex.VideoSolutions.Diagnostics;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class SourceCannotChangeState : ExceptionBase
    { 
        /// <summary>
        /// Holds the enum's default value on a deserialized instance, because the serialization
        /// constructor does not restore it.
        /// </summary>
        private VMPControlState m_reqState;
        public SourceCannotChangeState(VMPControlState reqState, Exception ex)
            : base("Source couldn't change to state: "+ reqState, ex)
        {
            m_reqState = reqState;
        }
        #region Serialization

        public SourceCannotChangeState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
        public VMPControlState ReqState { get { return m_reqState; } }
    }
}

/*
 * Serializable exception for a failed position change that keeps both the requested position and
 * the cause. The position is also appended to the message using default DateTime formatting.
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class SourceCannotChangePosition : ExceptionBase
    { 
        /// <summary>
        /// Left at DateTime.MinValue on a deserialized instance, because the serialization
        /// constructor restores only base data.
        /// </summary>
        private DateTime m_reqPosition;
        public SourceCannotChangePosition(DateTime reqPosition, Exception ex)
            : base("Source couldn't change position to: " + reqPosition, ex)
        {
            m_reqPosition = reqPosition;
        }

        #region Serialization

        public SourceCannotChangePosition(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
        public DateTime RequestedPosition { get { return m_reqPosition; } }
    }
}

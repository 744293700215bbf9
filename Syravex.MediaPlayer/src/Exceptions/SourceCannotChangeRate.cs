/*
 * Serializable exception for a rate change the source refused, keeping the requested rate and the
 * cause; for example, a rate of -2 gives a message ending in "rate to: -2".
 */
using System;
using System.Runtime.Serialization;
using Syravex.MediaPlayer.Exceptions;
using Syravex.MediaPlayer.MediaFramework;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class SourceCannotChangeRate : ExceptionBase
    { 
        /// <summary>
        /// Stays 0 after deserialization, because the serialization constructor sets only base
        /// data.
        /// </summary>
        private double m_reqRate;
        public SourceCannotChangeRate(double reqRate, Exception ex)
            : base("Source couldn't change rate to: " + reqRate, ex)
        {
            m_reqRate = reqRate;
        }

        #region Serialization

        public SourceCannotChangeRate(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        #endregion
        public double RequestedRate { get { return m_reqRate; } }
    }
}

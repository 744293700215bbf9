/*
 * Serializable exception for a media source error. It is built either from an exception, which is
 * kept as InnerException, or from an arbitrary object, which is kept in InternalObject.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class SourceError:ExceptionBase
    {
        /// <summary>
        /// Null when the instance is built from an exception or deserialized.
        /// </summary>
        private object m_obj;
        public SourceError(Exception ex)
            :base("Error in media source",ex)
        {
        }
        public SourceError(object obj)
            :base("Error in media source")
        {
            m_obj = obj;
        }
        #region Serialization

        public SourceError(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
        #endregion
        public object InternalObject { get { return m_obj; } }
    }
}

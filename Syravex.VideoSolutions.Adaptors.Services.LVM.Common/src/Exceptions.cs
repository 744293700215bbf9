/*
 * Defines two exception types that add no state or behaviour of their own. Each constructor only
 * passes its arguments on to SyravexException, which handles the message, the inner exception and
 * the serialized data. Callers can therefore catch either type separately, or both through the
 * shared base.
 */
using System;
using System.Runtime.Serialization;
using Syravex.VideoSolutions;


namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    /// <summary>
    /// The attribute works together with the protected SerializationInfo constructor below, and
    /// both are needed for this exception to be serialized and restored.
    /// </summary>
    [Serializable]
    public class WindowsServiceNotFoundException : SyravexException
    {
        #region Constructors

        /// <summary>
        /// With no message given, the text comes from the base class default.
        /// </summary>
        public WindowsServiceNotFoundException()
        {
        }

        public WindowsServiceNotFoundException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes the caught exception on as the inner exception, so its original stack trace
        /// travels with this one.
        /// </summary>
        public WindowsServiceNotFoundException(string message, Exception ex)
            : base(message, ex)
        {
        }

        /// <summary>
        /// This constructor is required by the serialization mechanism
        /// </summary>
        protected WindowsServiceNotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
        #endregion
    }


    /// <summary>
    /// Has the same shape as the class above, and only the type differs, which is what a catch
    /// block filters on.
    /// </summary>
    [Serializable]
    public class LVMPtzSvcException : SyravexException
    {
        #region Constructors

        public LVMPtzSvcException()
        {
        }

        public LVMPtzSvcException(string message)
            : base(message)
        {
        }

        public LVMPtzSvcException(string message, Exception ex)
            : base(message, ex)
        {
        }

        /// <summary>
        /// This constructor is required by the serialization mechanism
        /// </summary>
        protected LVMPtzSvcException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
        #endregion
    }
}

/*
 * Common base for the player's exceptions that adds COM-aware text and error codes to
 * System.Exception. When the inner exception is a COMException, ToString and ErrorCode report on
 * that exception rather than on the outer one.
 */
using System;
using Syravex.VideoSolutions.Diagnostics;
using System.Runtime.InteropServices;
using Syravex.MediaPlayer.MediaFramework;

namespace Syravex.MediaPlayer.Exceptions
{
    [Serializable()]
    public class ExceptionBase : Exception
    {
        #region Constructor
        public ExceptionBase()
        {
        }
        public ExceptionBase(string msg)
            : base(msg)
        {
        }
        public ExceptionBase(string msg, Exception ex)
            : base(msg, ex)
        {
        }
        #endregion Constructor

        #region Serialization
        public ExceptionBase(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
        #endregion

        /// <summary>
        /// Prefers the text Helper.GetErrorText returns for the COM HRESULT; if it returns null,
        /// falls back to the inner exception's own ToString, so the outer message and stack are
        /// left out.
        /// </summary>
        public override string ToString()
        {
            if (InnerException is COMException)
            {
                string str = Helper.GetErrorText((InnerException as COMException).ErrorCode);
                if (str != null)
                    return str;
                return InnerException.ToString();
            }
            return base.ToString();
        }

        /// <summary>
        /// The inner COMException's HRESULT, or 0 when there is no inner exception or the inner
        /// exception is of another type.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                if (InnerException is COMException)
                    return (InnerException as COMException).ErrorCode;
                return 0;
            }
        }
    }
}

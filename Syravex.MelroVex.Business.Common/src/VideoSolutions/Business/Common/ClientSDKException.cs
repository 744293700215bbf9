using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Common
{
    /// <summary>
    /// An error of the client SDK as COM clients see it: its code (one of
    /// <see cref="ClientSDKErrors"/>) and its text.
    /// </summary>
    [ComVisible(true)]
    [Guid("6C1D9A52-8E43-4B70-9F1A-3B52E0C7D481")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IClientSDKException
    {
        /// <summary>The error code, one of <see cref="ClientSDKErrors"/>.</summary>
        int HResult { get; }

        /// <summary>The error's text.</summary>
        string Message { get; }
    }

    /// <summary>
    /// Base of every error the client SDK raises. Its HResult is the error's code in
    /// <see cref="ClientSDKErrors"/>, which callers use to pick the localized text.
    /// </summary>
    [Serializable]
    public class ClientSDKException : Exception, IClientSDKException
    {
        /// <summary>
        /// A general error.
        /// </summary>
        public ClientSDKException()
            : this(ClientSDKErrors.GeneralError, "A general error occurred.", null)
        {
        }

        /// <summary>
        /// An error with the given code and text, caused by <paramref name="innerException"/>
        /// (may be null).
        /// </summary>
        public ClientSDKException(int errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            HResult = errorCode;
        }

        /// <summary>
        /// Rebuilds an error sent across a remoting or WCF boundary.
        /// </summary>
        protected ClientSDKException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The error code, one of <see cref="ClientSDKErrors"/>.</summary>
        public int ErrorCode
        {
            get { return HResult; }
        }
    }
}

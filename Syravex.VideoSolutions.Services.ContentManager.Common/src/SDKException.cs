using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Services.ContentManager.Common
{
    /// <summary>
    /// The errors the content manager reports with an <see cref="SDKException"/>.
    /// </summary>
    public enum EErrorCodes
    {
        /// <summary>The media was found, but the recorders that held its clips were removed.</summary>
        RecordersRemoved = 1,
    }

    /// <summary>
    /// An error the content manager reports to its callers, with its code.
    /// </summary>
    [Serializable]
    public class SDKException : Exception
    {
        /// <summary>The error <paramref name="errorCode"/> with that message.</summary>
        public SDKException(EErrorCodes errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <summary>Rebuilds an error sent across a remoting boundary.</summary>
        protected SDKException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ErrorCode = (EErrorCodes)info.GetInt32("ErrorCode");
        }

        /// <summary>The error's code.</summary>
        public EErrorCodes ErrorCode { get; private set; }

        /// <inheritdoc/>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", (int)ErrorCode);
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Business.Common.Exceptions.Extended
{
    /// <summary>
    /// A security group with this name already exists. Its HResult is
    /// <see cref="ClientSDKErrors.ValidationAlreadyExists"/>.
    /// </summary>
    [Serializable]
    public class SecurityGroupNameAlreadyExistsException : ClientSDKException
    {
        /// <summary>The error, caused by <paramref name="innerException"/> (may be null).</summary>
        public SecurityGroupNameAlreadyExistsException(Exception innerException)
            : base(ClientSDKErrors.ValidationAlreadyExists, "A security group with this name already exists.", innerException)
        {
        }

        /// <summary>Rebuilds the error sent across a remoting or WCF boundary.</summary>
        protected SecurityGroupNameAlreadyExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

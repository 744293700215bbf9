using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.General.Exceptions
{
    /// <summary>Thrown when a server already runs as many operations as it allows.</summary>
    [Serializable]
    public class ServerBusyException : Exception
    {
        /// <summary>A server-busy error with that message.</summary>
        public ServerBusyException(string message) : base(message)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ServerBusyException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

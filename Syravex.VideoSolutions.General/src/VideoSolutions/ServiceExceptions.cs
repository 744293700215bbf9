using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions
{
    /// <summary>Thrown when a service cannot be found, reached or run.</summary>
    [Serializable]
    public class ServiceException : Exception
    {
        /// <summary>A service error with that message.</summary>
        public ServiceException(string message) : base(message)
        {
        }

        /// <summary>A service error with that message, caused by another error.</summary>
        public ServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>Thrown when a service's profile is missing or cannot be registered.</summary>
    [Serializable]
    public class ProfileException : ServiceException
    {
        /// <summary>A profile error with that message.</summary>
        public ProfileException(string message) : base(message)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ProfileException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions
{
    /// <summary>An error of the product's own code that has no more particular exception type.</summary>
    [Serializable]
    public class SyravexException : Exception
    {
        /// <summary>An error with the default message.</summary>
        public SyravexException()
        {
        }

        /// <summary>An error with that message, caused by <paramref name="innerException"/>.</summary>
        public SyravexException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>An error with that message.</summary>
        public SyravexException(string message) : base(message)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected SyravexException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

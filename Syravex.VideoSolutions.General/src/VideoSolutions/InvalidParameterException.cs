using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions
{
    /// <summary>Thrown when an argument's value cannot be used; the message names the argument.</summary>
    [Serializable]
    public class InvalidParameterException : SyravexException
    {
        /// <summary>An invalid argument, named (with what is wrong) by <paramref name="message"/>.</summary>
        public InvalidParameterException(string message) : base(message)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected InvalidParameterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

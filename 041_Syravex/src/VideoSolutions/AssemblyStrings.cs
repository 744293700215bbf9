using System;
using System.Runtime.Serialization;
using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions
{
    /// <summary>The messages of the services' common layer.</summary>
    public static partial class AssemblyStrings
    {
        /// <summary>The error messages.</summary>
        public static readonly IErrorStrings Error = MessageInterface.Implement<IErrorStrings>();
    }

    /// <summary>Error messages of the services' common layer.</summary>
    [MessageInterfaceInternal]
    public interface IErrorStrings
    {
        /// <summary>Could not retrieve the requested service: {0}</summary>
        [DefaultMessage("Could not retrieve the requested service: {0}")]
        MessageString ServiceNotFound { get; }
    }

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

using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions
{
    // The services' common messages that the generator names by their full name. Internal to the
    // adaptor: a public Syravex.VideoSolutions.AssemblyStrings would hide, in every part below that
    // namespace, the AssemblyStrings classes their own using lines name.
    /// <summary>The messages of the services' common layer.</summary>
    internal static class AssemblyStrings
    {
        /// <summary>The error messages.</summary>
        internal static readonly IErrorStrings Error = MessageInterface.Implement<IErrorStrings>();
    }

    /// <summary>Error messages of the services' common layer.</summary>
    [MessageInterfaceInternal]
    internal interface IErrorStrings
    {
        /// <summary>Could not retrieve the requested service: {0}</summary>
        [DefaultMessage("Could not retrieve the requested service: {0}")]
        MessageString ServiceNotFound { get; }
    }
}

using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Adaptors.Services.LVM.Common
{
    /// <summary>The messages of this assembly.</summary>
    internal static class AssemblyStrings
    {
        /// <summary>The errors.</summary>
        public static readonly IErrorStrings Error = MessageInterface.Implement<IErrorStrings>();
    }

    /// <summary>Errors the LVM functions report to their callers.</summary>
    [MessageInterfaceInternal]
    internal interface IErrorStrings
    {
        /// <summary>The system cannot be reached.</summary>
        [DefaultMessage("The system cannot be reached: its master site could not be created.")]
        MessageString NextivaSystemCannotBeReached { get; }

        /// <summary>The service cannot be reached.</summary>
        [DefaultMessage("The service cannot be reached: the site's directory does not know it.")]
        MessageString NextivaServiceCannotBeReached { get; }
    }
}

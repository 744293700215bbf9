using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Services
{
    /// <summary>The messages of the services layer.</summary>
    public static class AssemblyStrings
    {
        /// <summary>The warnings.</summary>
        public static readonly IWarningStrings Warning = MessageInterface.Implement<IWarningStrings>();
    }

    /// <summary>Warnings of the services layer.</summary>
    [MessageInterfaceInternal]
    public interface IWarningStrings
    {
        /// <summary>The database connection was restored: {0}</summary>
        [DefaultMessage("The database connection was restored: {0}")]
        MessageString DatabaseConnectionRestored { get; }
    }
}

using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.VirtualMatrix.Services.AssemblyStrings
{
    /// <summary>The texts the virtual matrix shows.</summary>
    public static class UserInterface
    {
        private static readonly IUserInterfaceStrings s_strings = MessageInterface.Implement<IUserInterfaceStrings>();

        /// <summary>Shown where a device has not reported its data yet.</summary>
        public static MessageString VideoDataMissingMessage
        {
            get { return s_strings.VideoDataMissingMessage; }
        }
    }

    /// <summary>The entries the virtual matrix's changes write to the audit trail.</summary>
    public static class Audit
    {
        private static readonly IAuditStrings s_strings = MessageInterface.Implement<IAuditStrings>();

        /// <summary>Keyboard modified: {0}.</summary>
        public static MessageString KeyboardModified
        {
            get { return s_strings.KeyboardModified; }
        }
    }

    /// <summary>The texts the virtual matrix shows.</summary>
    [MessageInterfaceInternal]
    public interface IUserInterfaceStrings
    {
        /// <summary>Shown where a device has not reported its data yet.</summary>
        [DefaultMessage("Waiting for data")]
        MessageString VideoDataMissingMessage { get; }
    }

    /// <summary>The entries the virtual matrix's changes write to the audit trail.</summary>
    [MessageInterfaceInternal]
    public interface IAuditStrings
    {
        /// <summary>Keyboard modified: {0}.</summary>
        [DefaultMessage("Keyboard modified: {0}.")]
        MessageString KeyboardModified { get; }
    }
}

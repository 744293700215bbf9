using Syravex.VideoSolutions.Resources;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>The messages of the data access layer.</summary>
    public static class AssemblyStrings
    {
        /// <summary>The entries written to the audit trail.</summary>
        public static readonly IAuditStrings Audit = MessageInterface.Implement<IAuditStrings>();
    }

    /// <summary>Entries the security data changes write to the audit trail.</summary>
    [MessageInterfaceInternal]
    public interface IAuditStrings
    {
        /// <summary>User modified: {0}.</summary>
        [DefaultMessage("User modified: {0}.")]
        MessageString UserModified { get; }

        /// <summary>User group modified: {0}.</summary>
        [DefaultMessage("User group modified: {0}.")]
        MessageString UserGroupModified { get; }

        /// <summary>Group association modified: {0}.</summary>
        [DefaultMessage("Group association modified: {0}.")]
        MessageString GroupAssociationModified { get; }
    }
}

using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.Diagnostics.Auditing
{
    /// <summary>The messages of this assembly.</summary>
    internal static class AssemblyStrings
    {
        /// <summary>The audit trail's entries.</summary>
        public static readonly IAuditStrings Audit = MessageInterface.Implement<IAuditStrings>();
    }

    /// <summary>Entries this assembly writes to the audit trail.</summary>
    [MessageInterfaceInternal]
    internal interface IAuditStrings
    {
        /// <summary>Audit retention time modified: {0} days.</summary>
        [DefaultMessage("Audit retention time modified: {0} days.")]
        MessageString RetentionTimeModified { get; }

        /// <summary>Auditing disabled.</summary>
        [DefaultMessage("Auditing disabled.")]
        MessageString AuditDisabled { get; }

        /// <summary>Auditing enabled.</summary>
        [DefaultMessage("Auditing enabled.")]
        MessageString AuditEnabled { get; }
    }
}

namespace Syravex.Logging.spi
{
    /// <summary>
    /// The site's master reporter: the service that keeps the system's logs and audit trail
    /// (where they are written, how long they are kept, whether auditing is on).
    /// </summary>
    public interface IMasterReporter : Syravex.VideoSolutions.IService
    {
        /// <summary>The folder the reports are written to.</summary>
        string FileOutputDirectory { get; set; }

        /// <summary>How long (days) the logs are kept.</summary>
        int LoggingRetentionTime { get; set; }

        /// <summary>How long (days) the audit trail is kept.</summary>
        int AuditRetentionTime { get; set; }

        /// <summary>True when the changes are audited.</summary>
        bool AuditEnabled { get; set; }

        /// <summary>True when the caller may change these settings.</summary>
        bool IsAdministrator { get; }
    }
}

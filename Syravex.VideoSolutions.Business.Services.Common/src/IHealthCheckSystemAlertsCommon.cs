namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// Retention setting for system alerts.
    /// </summary>
    public interface IHealthCheckSystemAlertsCommon
    {
        // Settings that determine how long to hold the system alert data; this contains expired alerts as well
        int SystemAlertRetentionTime { get; set; }
    }
}

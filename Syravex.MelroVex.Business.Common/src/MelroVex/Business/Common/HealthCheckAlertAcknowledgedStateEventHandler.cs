/*
 * Declares a handler taking sender and HealthCheckAlertsAcknowledgedEventArgs; note the plural
 * args type name.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void HealthCheckAlertAcknowledgedStateEventHandler(object sender, HealthCheckAlertsAcknowledgedEventArgs e);
}

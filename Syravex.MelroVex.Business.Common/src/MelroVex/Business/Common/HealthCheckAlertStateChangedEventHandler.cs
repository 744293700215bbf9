/*
 * Declares a handler taking sender and HealthCheckAlertsStateChangedEventArgs; note the plural
 * args type name.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void HealthCheckAlertStateChangedEventHandler(object sender, HealthCheckAlertsStateChangedEventArgs e);
}

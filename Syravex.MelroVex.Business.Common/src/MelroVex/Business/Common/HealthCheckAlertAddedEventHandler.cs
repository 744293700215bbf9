/*
 * Declares a handler signature receiving the raising object and a HealthCheckAlertEventArgs
 * payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void HealthCheckAlertAddedEventHandler(object sender, HealthCheckAlertEventArgs e);
}

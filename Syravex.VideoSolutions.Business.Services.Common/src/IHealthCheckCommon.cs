/*
 * Exposes two read-only integer health-check settings: the refresh rate and the log limit.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
    public interface IHealthCheckCommon
    {
        int HealthCheckAutoRefreshRate { get; }
        int HealthCheckMaximumLogCount { get; }
    }
}

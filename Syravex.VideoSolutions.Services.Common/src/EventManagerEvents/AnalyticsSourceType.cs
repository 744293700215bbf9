/*
 * Origin of an analytics alert. Values start at 1, so zero is unnamed.
 */
namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    public enum AnalyticsSourceType
    {
        OnBoard = 1,
        VideoAnalyticsAServer,
    }
}

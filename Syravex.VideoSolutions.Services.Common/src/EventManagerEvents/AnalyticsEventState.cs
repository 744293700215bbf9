/*
 * State an analytics event reports, either normal or triggered.
 */
namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    public enum AnalyticsEventState
    {
        Normal,
        Triggered
    }
}

/*
 * Kinds of analytics problem. ViewUnknown is zero and BadSignal is one.
 */
namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
    public enum ProblemType
    {
        ViewUnknown = 0,
        BadSignal
    }
}

/*
 * Declares a handler signature receiving the raising object and an ActivitySummaryEventArgs
 * payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void ActivitySummaryEventHandler(object sender, ActivitySummaryEventArgs e);
}

/*
 * Declares a handler signature receiving the raising object and an AsyncCallCompletedEventArgs
 * payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void AsyncCallCompletedEventHandler(object sender, AsyncCallCompletedEventArgs e);
}

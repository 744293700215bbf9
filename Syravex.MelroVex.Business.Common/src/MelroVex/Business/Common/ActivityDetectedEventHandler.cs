/*
 * Declares a handler signature receiving the raising object and an ActivityDetectedEventArgs
 * payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void ActivityDetectedEventHandler(object sender, ActivityDetectedEventArgs e);
}

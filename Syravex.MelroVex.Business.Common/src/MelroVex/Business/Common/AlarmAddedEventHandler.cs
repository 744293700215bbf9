/*
 * Declares a handler taking sender and AlarmEventArgs, the same payload AlarmUpdatedEventHandler
 * uses.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void AlarmAddedEventHandler(object sender, AlarmEventArgs e);
}

/*
 * Declares a handler taking sender and AlarmEventArgs, matching AlarmAddedEventHandler's parameter
 * list exactly.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void AlarmUpdatedEventHandler(object sender, AlarmEventArgs e);
}

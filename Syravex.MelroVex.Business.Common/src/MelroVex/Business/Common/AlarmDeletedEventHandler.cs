/*
 * Declares a handler signature receiving the raising object and an AlarmDeletedEventArgs payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void AlarmDeletedEventHandler(object sender, AlarmDeletedEventArgs e);
}

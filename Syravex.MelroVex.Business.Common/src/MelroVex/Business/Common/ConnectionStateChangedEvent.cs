/*
 * Declares a handler signature receiving the raising object and ConnectionStateChangedEventArgs.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs e);
}

/*
 * Declares a handler signature receiving the raising object and a ClientSDKEventArgs payload.
 */
namespace Syravex.VideoSolutions.Business.Common
{
    public delegate void ClientSDKEventHandler(object sender, ClientSDKEventArgs e);
}

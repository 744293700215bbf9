/*
 * Declares the handler delegate that receives a sender and AuthenticationFailedEventArgs.
 */
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    public delegate void AuthenticationFailedEventHandler(object sender, AuthenticationFailedEventArgs e);
}

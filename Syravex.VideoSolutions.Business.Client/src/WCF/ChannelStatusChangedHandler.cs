using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Client.WCF;

namespace Syravex.VideoSolutions.Business.Client.WCF
{
    /// <summary>
    /// Handles events that are fired when the status of an IProxyWrapper changes.
    /// </summary>
    /// <param name="oldStatus">Status before the change.</param>
    /// <param name="newStatus">Status after the change.</param>
    internal delegate void ChannelStatusChangedHandler(ChannelStatus oldStatus, ChannelStatus newStatus);
}

using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Raised once every site's dispatched call has finished.
    /// </summary>
    public delegate void OperationCompletedEventHandler(object sender, OperationCompletedEventArgs e);
}

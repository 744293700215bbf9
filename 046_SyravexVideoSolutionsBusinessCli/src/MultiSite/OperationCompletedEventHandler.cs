using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.VideoSolutions.Business.Client.MultiSite
{
    /// <summary>
    /// Raised once per site as each dispatched call finishes, to report progress.
    /// </summary>
    public delegate void OperationCompletedEventHandler(object sender, OperationCompletedEventArgs e);
}

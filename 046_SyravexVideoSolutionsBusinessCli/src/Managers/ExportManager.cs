using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// The export jobs of a site. Its status event is raised from the site's eventing channel,
    /// which this SDK does not open yet, so the event has no source here.
    /// </summary>
    [SDKCreatable]
    [Guid("09855D50-247A-43fd-919E-F1B70D97E3B8")]
    internal class ExportManager : ManagerSkeleton, IExportManager
    {
        /// <inheritdoc/>
        public event ExportJobStatusEventHandler ExportJobStatus;
    }
}

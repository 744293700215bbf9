/*
 * Starts a tour on a monitor: both resource IDs are parsed as integers and sent to the site's tour
 * service in a single call.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Client.WCF.Interfaces.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    /// <summary>
    /// Runs a site's tours on its monitors through the site's tour service.
    /// </summary>
    [SDKCreatable]
    [Guid("F6510A57-F556-40ba-91E1-BA39D6C7E5EA")]
    internal class TourManager : ManagerSkeleton, ITourManager
    {
        internal const string ServiceName = "TourManager";

        /// <inheritdoc/>
        public void Start(ITour tour, IMonitor monitor)
        {
            // Parsed with the invariant culture; a non-numeric ID throws FormatException before
            // the service is called.
            int tourID = int.Parse(tour.ResourceID, CultureInfo.InvariantCulture);
            int monitorID = int.Parse(monitor.ResourceID, CultureInfo.InvariantCulture);
            // Call needs a result type, so the lambda returns null.
            Call<ITourManagerService, object>(ServiceName, s => { s.StartTour(tourID, monitorID); return null; });
        }
    }
}

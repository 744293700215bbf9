using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.Providers
{
    /// <summary>
    /// Provider of raw data
    /// </summary>
    public interface ITimeLineDataProvider
    {
        /// <summary>
        /// Visible time range
        /// </summary>
        DateTimeRange VisibleRange { get; set; }
        /// <summary>
        /// Available data range
        /// </summary>
        DateTimeRange AvailableRange { get; }
        /// <summary>
        /// Selected camera
        /// </summary>
        IReviewCamera SelectedCamera { get; }
        /// <summary>
        /// Convert to universal
        /// </summary>
        /// <param name="local">Local time</param>
        /// <returns>Universal time</returns>
        System.DateTime ToUtc(System.DateTime local);
        /// <summary>
        /// Convert to local
        /// </summary>
        /// <param name="utc">Universal time</param>
        /// <returns>Local time</returns>
        System.DateTime ToLocal(System.DateTime utc);

        
    }
}

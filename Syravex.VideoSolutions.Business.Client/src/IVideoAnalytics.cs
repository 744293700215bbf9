using Syravex.VideoSolutions.Business.Client.WCF;
namespace Syravex.VideoSolutions.Business.Client
{
    /// <summary>
    /// Provides common Video Analytics properties
    /// </summary>
    public interface IVideoAnalytics
    {
        /// <summary>
        /// Gets or sets a value that specifies whether Video Analytics drawing is enabled.
        /// </summary>
        bool EnableVideoAnalyticsDrawing { get; set; }
    }
}

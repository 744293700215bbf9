using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Defines the parameters required to request a video to be exported.
    /// </summary>
    public interface IReviewVideoExportTask : IReviewExportTask
    {
        /// <summary>
        /// Camera to export video from.
        /// </summary>
        IReviewCamera Camera { get; }
        /// <summary>
        /// End date/time
        /// </summary>
        System.DateTime End { get; }
        /// <summary>
        /// Start date/time
        /// </summary>
        System.DateTime Start { get; }
        /// <summary>
        /// Digital PTZ position
        /// </summary>
        IReviewDigitalPtzPosition DigitalPtzPosition { get; }
        /// <summary>
        /// Name of the digital PTZ preset.
        /// </summary>
        string DigitalPresetName { get; }
        /// <summary>
        /// Is investigation
        /// </summary>
        bool IsInvestigation { get; set; }
    }
}

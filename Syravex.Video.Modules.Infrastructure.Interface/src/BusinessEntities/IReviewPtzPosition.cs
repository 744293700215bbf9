namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Pan, tilt and zoom as doubles; their units and ranges are set by the implementation.
    /// </summary>
    public interface IReviewPtzPosition
    {
        /// <summary>
        /// Pan position
        /// </summary>
        double Pan { get; set; }
        /// <summary>
        /// Tilt
        /// </summary>
        double Tilt { get; set; }
        /// <summary>
        /// Zoom
        /// </summary>
        double Zoom { get; set; }
    }
}

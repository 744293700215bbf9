using System.Drawing;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing raster map item holding one indvidual camera
    /// Inherits from <see cref="IReviewMapItem"/>
    /// </summary>
    public interface IReviewRasterCameraMapItem : IReviewMapItem
    {
        /// <summary>
        /// Associated camera
        /// </summary>
        IReviewCamera Camera { get; }
        /// <summary>
        /// Angle
        /// </summary>
        int Angle { get; }
        /// <summary>
        /// Icon size
        /// </summary>
        Size IconSize { get; }
        /// <summary>
        /// Location
        /// </summary>
        Point Location { get; }
        /// <summary>
        /// Flip state for icon presented on map
        /// </summary>
        ImageFlipState FlipState { get; }
    }
}

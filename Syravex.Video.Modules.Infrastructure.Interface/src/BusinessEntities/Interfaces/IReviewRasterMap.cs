using System.Drawing;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing raster map. Inherits from <see cref="IReviewMap"/> and featuring
    /// specific raster image.
    /// </summary>
    public interface IReviewRasterMap : IReviewMap
    {
        /// <summary>
        /// Raster Image
        /// </summary>
        Image Image { get; set; }
    }
}

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Interface representing raster map item holding one indvidual polygon
    /// Inherits from <see cref="IReviewMapItem"/>
    /// </summary>
    public interface IReviewRasterPolygonMapItem : IReviewMapItem
    {
        /// <summary>
        /// Map, high level object this polygon is associated with
        /// </summary>
        IReviewMap AssociatedMap { get; }
        /// <summary>
        /// Polygon background color
        /// </summary>
        Color BackgroundColor { get; }
        /// <summary>
        /// Polygon foreground color
        /// </summary>
        Color ForegroundColor { get; }
        /// <summary>
        /// Polygon line style
        /// </summary>
        DashStyle LineStyle { get; }
        /// <summary>
        /// Line thickness
        /// </summary>
        int LineThickness { get; }
        /// <summary>
        /// Points making up this polygon
        /// </summary>
        IList<Point> Points { get; }
    }
}

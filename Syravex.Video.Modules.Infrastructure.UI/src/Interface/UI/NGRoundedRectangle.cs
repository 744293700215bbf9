using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    /// <summary>
    /// Builds the rounded outlines the NG controls fill and stroke.
    /// </summary>
    public static class NGRoundedRectangle
    {
        /// <summary>
        /// The corners to round; the others stay square.
        /// </summary>
        [Flags]
        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            All = TopLeft | TopRight | BottomLeft | BottomRight
        }

        private const int DEFAULT_RADIUS = 5;

        /// <summary>
        /// All four corners rounded with the default radius.
        /// </summary>
        public static GraphicsPath Create(Rectangle rect)
        {
            return Create((RectangleF)rect, DEFAULT_RADIUS, RectangleCorners.All);
        }

        /// <summary>
        /// All four corners rounded with the default radius.
        /// </summary>
        public static GraphicsPath Create(RectangleF rect)
        {
            return Create(rect, DEFAULT_RADIUS, RectangleCorners.All);
        }

        /// <summary>
        /// All four corners rounded with the given radius.
        /// </summary>
        public static GraphicsPath Create(Rectangle rect, int radius)
        {
            return Create((RectangleF)rect, radius, RectangleCorners.All);
        }

        /// <summary>
        /// The given corners rounded with the given radius.
        /// </summary>
        public static GraphicsPath Create(Rectangle rect, int radius, RectangleCorners corners)
        {
            return Create((RectangleF)rect, radius, corners);
        }

        /// <summary>
        /// The given corners rounded with the given radius; the radius is cut down to half the
        /// shorter side so a small rectangle still gives a closed outline.
        /// </summary>
        public static GraphicsPath Create(RectangleF rect, float radius, RectangleCorners corners)
        {
            GraphicsPath path = new GraphicsPath();
            float r = Math.Max(0f, Math.Min(radius, Math.Min(rect.Width, rect.Height) / 2f));
            float d = r * 2f;
            if (d <= 0f)
            {
                path.AddRectangle(rect);
                return path;
            }

            if ((corners & RectangleCorners.TopLeft) != 0)
                path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            else
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);

            if ((corners & RectangleCorners.TopRight) != 0)
                path.AddArc(rect.Right - d, rect.Y, d, d, 270, 90);
            else
                path.AddLine(rect.Right, rect.Y, rect.Right, rect.Y);

            if ((corners & RectangleCorners.BottomRight) != 0)
                path.AddArc(rect.Right - d, rect.Bottom - d, d, d, 0, 90);
            else
                path.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);

            if ((corners & RectangleCorners.BottomLeft) != 0)
                path.AddArc(rect.X, rect.Bottom - d, d, d, 90, 90);
            else
                path.AddLine(rect.X, rect.Bottom, rect.X, rect.Bottom);

            path.CloseFigure();
            return path;
        }
    }
}

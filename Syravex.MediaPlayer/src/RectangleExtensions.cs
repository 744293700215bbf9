using System.Drawing;

namespace Syravex.MediaPlayer
{
    /// <summary>
    /// Tests on rectangles the presenters are given.
    /// </summary>
    internal static class RectangleExtensions
    {
        /// <summary>
        /// Whether the rectangle covers no area (no width or no height).
        /// </summary>
        public static bool IsNullOrEmpty(this Rectangle rectangle)
        {
            return rectangle.Width <= 0 || rectangle.Height <= 0;
        }
    }
}

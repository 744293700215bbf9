// Part of the SharpLibrary stand-in, written from 019's ToggleToolStripButton and
// ExtendedToolStripImageButton: they pick an image-strip frame by DrawState (the value is the
// frame index) and shape themselves with a region cut from a bitmap's non-transparent pixels.
using System;
using System.Drawing;

namespace SharpLibrary.General
{
    /// <summary>
    /// Visual state of an image button; the value is the frame index in its image strip. Both
    /// spellings used by callers name the same four frames.
    /// </summary>
    public enum DrawState
    {
        /// <summary>Frame 0: normal.</summary>
        Normal = 0,
        /// <summary>Frame 1: mouse over.</summary>
        Hover = 1,
        /// <summary>Frame 2: pressed.</summary>
        Pressed = 2,
        /// <summary>Frame 3: disabled.</summary>
        Disabled = 3,
        /// <summary>Same frame as <see cref="Normal"/>.</summary>
        NORMAL = Normal,
        /// <summary>Same frame as <see cref="Hover"/>.</summary>
        HOT = Hover,
        /// <summary>Same frame as <see cref="Pressed"/>.</summary>
        CLICKED = Pressed,
        /// <summary>Same frame as <see cref="Disabled"/>.</summary>
        DISABLE = Disabled,
    }

    /// <summary>
    /// Drawing helpers.
    /// </summary>
    public static class DrawUtil
    {
        /// <summary>
        /// Builds a region covering every non-clear pixel of the bitmap whose colour differs from
        /// <paramref name="transparentColor"/> by more than <paramref name="tolerance"/> in any of
        /// red, green or blue. The caller frees the returned handle with WindowsAPI.DeleteObject.
        /// </summary>
        /// <param name="hBitmap">Handle of the bitmap (from Bitmap.GetHbitmap).</param>
        /// <param name="transparentColor">Colour of the pixels left out.</param>
        /// <param name="tolerance">Largest per-channel difference still counted as transparent.</param>
        public static IntPtr GetRegionFromBitmap(IntPtr hBitmap, Color transparentColor, Color tolerance)
        {
            using (Bitmap bitmap = Image.FromHbitmap(hBitmap))
            {
                return GdiHandles.Register(CreateRegion(bitmap, transparentColor, tolerance));
            }
        }

        /// <summary>
        /// Builds the region of the bitmap's non-transparent pixels, row by row in runs.
        /// </summary>
        internal static Region CreateRegion(Bitmap bitmap, Color transparentColor, Color tolerance)
        {
            Region region = new Region(Rectangle.Empty);
            for (int y = 0; y < bitmap.Height; y++)
            {
                int runStart = -1;
                for (int x = 0; x <= bitmap.Width; x++)
                {
                    bool opaque = x < bitmap.Width && !IsTransparent(bitmap.GetPixel(x, y), transparentColor, tolerance);
                    if (opaque && runStart < 0)
                    {
                        runStart = x;
                    }
                    else if (!opaque && runStart >= 0)
                    {
                        region.Union(new Rectangle(runStart, y, x - runStart, 1));
                        runStart = -1;
                    }
                }
            }
            return region;
        }

        private static bool IsTransparent(Color pixel, Color transparentColor, Color tolerance)
        {
            return pixel.A == 0
                || (Math.Abs(pixel.R - transparentColor.R) <= tolerance.R
                    && Math.Abs(pixel.G - transparentColor.G) <= tolerance.G
                    && Math.Abs(pixel.B - transparentColor.B) <= tolerance.B);
        }
    }
}

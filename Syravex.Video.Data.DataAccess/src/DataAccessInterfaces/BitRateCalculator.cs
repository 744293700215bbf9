using System;

namespace Syravex.Video.Data.DataAccessInterfaces
{
    /// <summary>The estimate of the bit rate a stream needs, from its picture size and frame rate.</summary>
    public static class BitRateCalculator
    {
        /// <summary>The bits a compressed pixel takes on average (an inter-frame codec at a good quality).</summary>
        public const double BitsPerPixel = 0.1;

        /// <summary>
        /// The bit rate (bits per second) of a stream of that compression, width and height
        /// (pixels) and frame rate (frames per second).
        /// </summary>
        public static long Calculate(int compressionId, int width, int height, float frameRate)
        {
            return (long)Math.Round(width * (double)height * frameRate * BitsPerPixel);
        }
    }
}

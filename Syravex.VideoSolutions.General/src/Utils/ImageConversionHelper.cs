using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Syravex.Utils
{
    /// <summary>
    /// Converts images between the formats System.Drawing reads and writes.
    /// </summary>
    public static class ImageConversionHelper
    {
        /// <summary>
        /// The image held in <paramref name="image"/> (any format System.Drawing reads) encoded in
        /// <paramref name="format"/>.
        /// </summary>
        public static byte[] ConvertImage(byte[] image, ImageFormat format)
        {
            using (MemoryStream input = new MemoryStream(image))
            using (Image source = Image.FromStream(input))
            using (MemoryStream output = new MemoryStream())
            {
                source.Save(output, format);
                return output.ToArray();
            }
        }
    }
}

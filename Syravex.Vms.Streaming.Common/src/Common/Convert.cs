namespace Syravex.Vms.Streaming.Common
{
    using System;
    using Syravex.CommonFoundation.MediaCommon;

    /// <summary>
    /// Conversions between the codes the media layer carries and the streaming types.
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// Maps a FourCC code (its four characters packed little-endian, first character in the
        /// low byte) to the stream's compression; an unknown code gives ECompression.Unknown.
        /// </summary>
        public static ECompression FourCCToECompression(uint fourCC)
        {
            char[] chars = new char[4];
            for (int i = 0; i < 4; i++)
            {
                chars[i] = (char)((fourCC >> (8 * i)) & 0xFF);
            }

            switch (new string(chars).ToUpperInvariant())
            {
                case "V264":
                case "H264":
                case "X264":
                case "AVC1":
                    return ECompression.H264;
                case "VRM4":
                case "MP4V":
                case "XVID":
                case "DIVX":
                    return ECompression.Mpeg4;
                case "ZJPG":
                case "MJPG":
                case "JPEG":
                    return ECompression.Mjpeg;
                default:
                    return ECompression.Unknown;
            }
        }
    }
}

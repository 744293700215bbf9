/*
 * Informational exception that turns a 32-bit codec identifier into a readable compression name
 * and a media type. Values from 1 to 65535 are treated as audio format tags, and anything else is
 * treated as a video subtype or a four-character code.
 */
using System;
using Syravex.MediaPlayer.Exceptions;

namespace Syravex.MediaPlayer.Exceptions
{
    public class CodecChanged : Informational
    {
        /// <summary>
        /// The constructor always sets Audio or Video, so Unknown appears only as the enum's
        /// default value.
        /// </summary>
        public enum MediaTypes
        {
            Unknown,
            Audio,
            Video
        }
        public string Compression { get; private set; }
        public MediaTypes MediaType { get; private set; }
        public CodecChanged(UInt32 data1)
            : base("VideoResolutionChanged in media source")
        {
            // Starts as lowercase hex so that an audio tag missing from the switch below still has
            // a readable value; for example, 85 stays "55".
            Compression = data1.ToString("x");
            if ((data1 == 0) || (data1 > UInt16.MaxValue))
            {
                Compression = FromFourCC(data1);
                MediaType = MediaTypes.Video;
            }
            else // (data1 <= UInt16.MaxValue), 353 means WMA8
            {
                switch (data1)
                {
                    case 1: Compression = "PCM"; break;
                    case 6: Compression = "ALAW"; break;
                    case 7: Compression = "MULAW"; break;
                    case 49: Compression = "GSM"; break;
                    case 353: Compression = "WMA8"; break;
                }
                MediaType = MediaTypes.Audio;
            }
        }
        /// <summary>
        /// Known values map to fixed names; any other value is read as four bytes, lowest byte
        /// first, each becoming one character.
        /// </summary>
        private static string FromFourCC(UInt32 data1)
        {
            switch (data1)
            {
                case 0xe436eb78:
                    return "RGB1";
                case 0xe436eb79:
                    return "RGB4";
                case 0xe436eb7a:
                    return "RGB8";
                case 0xe436eb7b:
                    return "RGB565";
                case 0xe436eb7c:
                    return "RGB555";
                case 0xe436eb7d:
                    return "RGB24";
                case 0xe436eb7e:
                    return "RGB32";
                case 0x773c9ac0:
                    return "ARGB32";

                default:
                    // For example, 0x34363248 gives 0x48, 0x32, 0x36 and 0x34 in that order, which
                    // is "H264".
                    char[] chars = new char[4];
                    chars[0] = (char)(data1 & 0xff);
                    chars[1] = (char)((data1 >> 8) & 0xff);
                    chars[2] = (char)((data1 >> 16) & 0xff);
                    chars[3] = (char)((data1 >> 24) & 0xff);
                    return new string(chars);
            }
        }

    }
}

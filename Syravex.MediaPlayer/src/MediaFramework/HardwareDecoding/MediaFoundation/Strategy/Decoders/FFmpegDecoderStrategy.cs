/*
 * Scans the offered decoders and chooses one whose name starts with "FFmpeg". Every entry is
 * logged at debug level, and the loop has no break, so the last matching entry in enumeration
 * order wins. With no match or a null dictionary, the result keeps Guid.Empty and an empty name,
 * which both managers treat as failure and answer with their first-entry fallback.
 */
using System;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;

namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoders
{
    using System.Collections.Generic;
    using Diagnostics;

    /// <summary>
    /// FFmpegDecoderStrategy
    /// </summary>
    public class FFmpegDecoderStrategy : IDecoderStrategy
    {
        /// <summary>
        /// Strategy Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// ContextId
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// FFmpegDecoderStrategy
        /// </summary>
        public FFmpegDecoderStrategy()
        {
            ContextId = ContextIdGenerator.New;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public DecodingOutputInfo Execute(DecodingActivityInfo info)
        {
            var result = new DecodingOutputInfo {Id = info.Id};

            Dictionary<Guid, string> availableDecoders = info.AvailableDecoders;
            if (availableDecoders != null)
            {
                foreach (var d in availableDecoders)
                {
                    EtwLogger.EtwDebug(25, 25105, Id, ContextId,
                        $"Available Decoder: Id={d.Key}, Name={d.Value}");

                    // StartsWith is case-sensitive, so a name beginning "ffmpeg" in lower case
                    // does not match; for entries "FFmpeg H264" then "FFmpeg HEVC", the HEVC one
                    // is kept.
                    if (d.Value.StartsWith("FFmpeg"))
                    {
                        result.DecoderId = d.Key;
                        result.DecoderName = d.Value;
                    }
                }
            }

            EtwLogger.EtwDebug(25, 25106, Id, ContextId,
                $"Output Decoder: Id={result.DecoderId}, Name={result.DecoderName}");

            return result;
        }
    }
}

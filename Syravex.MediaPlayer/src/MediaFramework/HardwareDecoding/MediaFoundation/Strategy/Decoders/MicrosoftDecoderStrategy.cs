/*
 * Scans the offered decoders and chooses one whose name starts with "Microsoft". Every entry is
 * logged at debug level before it is tested, and the final choice is logged after the loop. With
 * no match or a null AvailableDecoders, the result keeps Guid.Empty and an empty name, which the
 * managers read as failure and answer with their first-entry fallback.
 */
using System;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;

namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoders
{
    using System.Collections.Generic;
    using Diagnostics;

    /// <summary>
    /// MicrosoftDecoderStrategy
    /// </summary>
    public class MicrosoftDecoderStrategy : IDecoderStrategy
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
        /// MicrosoftDecoderStrategy
        /// </summary>
        public MicrosoftDecoderStrategy()
        {
            ContextId = ContextIdGenerator.New;
        }        

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public DecodingOutputInfo Execute(DecodingActivityInfo info)
        {
            var result = new DecodingOutputInfo{Id = info.Id};

            Dictionary<Guid, string> availableDecoders = info.AvailableDecoders;
            if(availableDecoders != null)
            {
                foreach (var d in availableDecoders)
                {
                    EtwLogger.EtwDebug(25, 25101, Id, ContextId,
                        $"Available Decoder: Id={d.Key}, Name={d.Value}");

                    // There is no break, so a later match replaces an earlier one; for "Microsoft
                    // A" then "Microsoft B", B is returned. The match is case-sensitive.
                    if (d.Value.StartsWith("Microsoft"))
                    {
                        result.DecoderId = d.Key;
                        result.DecoderName = d.Value;
                    }
                }
            }

            EtwLogger.EtwDebug(25, 25103, Id, ContextId,
                $"Output Decoder: Id={result.DecoderId}, Name={result.DecoderName}");

            return result;
        }
    }
}

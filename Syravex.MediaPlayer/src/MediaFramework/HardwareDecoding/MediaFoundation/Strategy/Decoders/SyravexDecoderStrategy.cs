/*
 * Looks for an offered decoder whose name starts with "Syravex" and returns it, so that the
 * managers can use it ahead of any other strategy. Unlike the other decoder strategies, it logs
 * only the outcome, not each entry. When nothing matches or AvailableDecoders is null, DecoderId
 * stays Guid.Empty, DecoderName stays empty and DecodingType is never set, so the managers move on
 * to their next strategy.
 */
using System;
using Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager;

namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Strategy.Decoders
{
    using System.Collections.Generic;
    using Diagnostics;

    /// <summary>
    /// SyravexDecoderStrategy
    /// </summary>
    public class SyravexDecoderStrategy : IDecoderStrategy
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
        /// SyravexDecoderStrategy
        /// </summary>
        public SyravexDecoderStrategy()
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
                    // Unlike the other decoder strategies this stops at the first match, so the
                    // earliest "Syravex" entry wins.
                    if (d.Value.StartsWith("Syravex"))
                    {
                        result.DecoderId = d.Key;
                        result.DecoderName = d.Value;
                        break;
                    }
                }
            }

            // Success is judged by DecoderId alone: a matching entry whose key is Guid.Empty is
            // logged as not found, and the managers reject it too.
            if(result.DecoderId == Guid.Empty)
            {                
                EtwLogger.EtwDebug(25, 25104, Id, ContextId,
                    "No Syravex Decoder was found");
            }
            else
            {
                EtwLogger.EtwInfo(25, 25109, Id, ContextId,
                    $"Syravex Output Decoder: Id={result.DecoderId}, Name={result.DecoderName}");
            }

            return result;
        }
    }
}

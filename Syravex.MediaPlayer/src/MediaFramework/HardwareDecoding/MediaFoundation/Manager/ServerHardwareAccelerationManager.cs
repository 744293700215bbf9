/*
 * Picks a decoder for one stream in the same order as HardwareDecodingManager, but it never
 * chooses a decoding type. DecodingInfo tries the Syravex decoder strategy first and returns its
 * result when that names a decoder. Otherwise it asks the Microsoft strategy and, if that fails,
 * falls back to the first listed decoder. The returned DecodingType is always the default, and
 * MaxAllowedPercantage is only set and logged in this class.
 */
namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager
{
    using System;
    using Diagnostics;

    /// <summary>
    /// ServerHardwareAccelerationManager
    /// </summary>
    public sealed class ServerHardwareAccelerationManager
    {
        private readonly Strategy.Decoders.SyravexDecoderStrategy m_syravexDecoderStrategy;
        /// <summary>
        /// The decoder strategy here is fixed to Microsoft; no registry setting selects FFmpeg as
        /// it can in HardwareDecodingManager.
        /// </summary>
        private readonly Strategy.Decoders.MicrosoftDecoderStrategy m_decoderStrategy;

        /// <summary>
        /// ContextId
        /// </summary>
        public uint ContextId { get; }

        /// <summary>
        /// ServerHardwareAccelerationManager
        /// </summary>
        public ServerHardwareAccelerationManager(int id)
        {
            Id = id;
            ContextId = ContextIdGenerator.New;

            m_syravexDecoderStrategy = new Strategy.Decoders.SyravexDecoderStrategy {Id = Id};
            m_decoderStrategy = new Strategy.Decoders.MicrosoftDecoderStrategy {Id = Id};

            MaxAllowedPercantage = 100;

            EtwLogger.EtwInfo(5, 536, Id, ContextId,
                $"ServerHardwareAccelerationManager --> MaxAllowedPercantage: {MaxAllowedPercantage}");
        }

        /// <summary>
        /// Manager Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// MaxAllowedPercantage
        /// </summary>
        public int MaxAllowedPercantage { get; set; }

        /// <summary>
        /// DecodingInfo - Decoder and Decoding type info
        /// </summary>
        /// <returns></returns>
        public DecodingOutputInfo DecodingInfo(DecodingActivityInfo activityInfo)
        {
            var result = new DecodingOutputInfo {Id = activityInfo.Id };

            //Syravex Decoder Strategy 
            var info = m_syravexDecoderStrategy?.Execute(activityInfo);
                
            // The null-conditional call above yields null if the strategy field is null, and this
            // check treats that like a miss.
            if(info != null 
                && info.DecoderId != Guid.Empty
                && !string.IsNullOrEmpty(info.DecoderName))
            {
                // Returns the strategy's own object rather than result; both carry
                // activityInfo.Id.
                return info;
            }

            //Decoder Strategy 
            if (m_decoderStrategy == null)
            {
                EtwLogger.EtwWarning(5, 537, Id, ContextId,
                    $"No Decoder Strategy. Decoding type: {result.DecodingType}");
            }
            else
            {
                var decInfo = m_decoderStrategy.Execute(activityInfo);
                // When no decoder name starts with "Microsoft", DecoderId stays Guid.Empty, and
                // that triggers the fallback.
                if(decInfo.DecoderId == Guid.Empty)
                {
                    EtwLogger.EtwWarning(5, 538, Id, ContextId,
                        $"Decoder Strategy FAILED. Decoding type: {result.DecodingType}");

                    // Take the first one
                    if(activityInfo.AvailableDecoders != null && activityInfo.AvailableDecoders.Count > 0)
                    {
                        // Takes the first entry the dictionary enumerates and breaks; with a null
                        // or empty dictionary, result keeps Guid.Empty and an empty name.
                        foreach (var availableDecoder in activityInfo.AvailableDecoders)
                        {
                            result.DecoderId = availableDecoder.Key;
                            result.DecoderName = availableDecoder.Value;
                            EtwLogger.EtwInfo(5, 539, Id, ContextId,
                                $"Setting the first available decoder: {result.DecoderName}-{result.DecoderId}");
                            break;
                        }
                    }

                }
                else
                {
                    result.DecoderId = decInfo.DecoderId;
                    result.DecoderName = decInfo.DecoderName; 
                    EtwLogger.EtwInfo(5, 540, Id, ContextId,
                        $"Decoder: Id={result.DecoderId}, Name={result.DecoderName}");
                }
            }

            // nothing to do here     
            EtwLogger.EtwInfo(5, 541, Id, ContextId,
                "No Decoding Strategy");

            // When no decoders were offered, DecoderId is still Guid.Empty at this point, and
            // callers receive it that way.
            return result;
        }


        /// <summary>
        /// UnregisterActivity
        /// </summary>
        /// <param name="deodingActivityInfo"></param>
        public void UnregisterActivity(DecodingActivityInfo deodingActivityInfo)
        {
            EtwLogger.EtwLog(5, 543, Id, 0, 0, 0);
        }
    }
}

using System;

namespace Syravex.VideoSolutions.Media.Common
{
    /// <summary>
    /// Common base of the stream quality descriptions (predefined profile or audio format) that
    /// a stream is requested with.
    /// </summary>
    public interface IStreamQuality
    {
    }

    /// <summary>
    /// The quality profiles a stream can be asked for by name. Names and values are those the
    /// NextivaWS contract's MediaStreamQuality carries on the wire, so a value maps across as is.
    /// </summary>
    public enum PredefinedQualityProfiles
    {
        Low = 0,
        Full = 1,
        Best = 2,
        LowEnhanced = 3,
        Reduced = 4,
        Lowest = 5
    }

    /// <summary>
    /// Encoding of an audio stream.
    /// </summary>
    public enum AudioFormat
    {
        /// <summary>Raw PCM samples, sized by channels, sample rate and bits per sample.</summary>
        Pcm,
        /// <summary>G.711 mu-law, 8 bits per sample.</summary>
        G711ULaw
    }
}

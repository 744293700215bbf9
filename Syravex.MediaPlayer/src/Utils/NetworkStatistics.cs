/*
 * Holds string keys for network and playback statistics: packet counts, sample counts, bitrate,
 * allocator sample counts and jitter. All keys share the "Network.Stats." prefix. Because they are
 * constants, code that uses them compiles the text in directly.
 */
namespace Syravex.MediaPlayer.Utils
{
    public class NetworkStatistics
    {
        // Network Packets
        public const string PacketsMissing = "Network.Stats.Packets.Missing";
        public const string PacketsCaptured = "Network.Stats.Packets.Captured";

        // Playback
        public const string SamplesDropped = "Network.Stats.Samples.Dropped";
        public const string SamplesDelivered = "Network.Stats.Samples.Delivered";
        public const string Bitrate = "Network.Stats.Bitrate";
        /// <summary>
        /// These three keys differ only after the "Samples.Allocator" part.
        /// </summary>
        public const string SamplesAllocatorCurrentSamples = "Network.Stats.Samples.AllocatorCurrentSamples";
        public const string SamplesAllocatorMaxSamples = "Network.Stats.Samples.AllocatorMaxSamples";
        public const string SamplesAllocatorSamplesThreshold = "Network.Stats.Samples.AllocatorSamplesThreshold";
        public const string SamplesJitter = "Network.Stats.Samples.Jitter";
        public const string SamplesSkipped = "Network.Stats.Samples.Skipped";
    }
}

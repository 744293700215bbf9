namespace Syravex.Vms.CameraAdaptors.Samsung.StreamConsumer
{
    /// <summary>
    /// The Samsung cameras' series and bit-rate tables. The firmware's tables (the bit rate of each
    /// index per resolution index, and the bit-rate limits per picture size) are not in the
    /// code: they are empty, so no bit-rate index is found and bit rates pass unlimited.
    /// </summary>
    public static class SamsungConstants
    {
        /// <summary>The camera series, which differ in their HTTP parameters.</summary>
        public enum CamSeries
        {
            M,
            T,
        }

        /// <summary>The bit-rate limits of one picture size.</summary>
        public struct BitRateLimit
        {
            public int Width;
            public int Height;
            public uint MinBitRate;
            public uint MaxBitRate;
        }

        /// <summary>The H.264 bit rate (kbit/s at full frame rate) of each bit-rate index, per resolution index.</summary>
        public static readonly uint[][] INDEXED_H264_BITRATES = new uint[0][];

        /// <summary>The MPEG-4 bit rate of each bit-rate index, per resolution index.</summary>
        public static readonly uint[][] INDEXED_MPEG4_BITRATES = new uint[0][];

        /// <summary>The bit-rate limits per picture size.</summary>
        public static readonly BitRateLimit[] BitRateLimitTable = new BitRateLimit[0];
    }
}

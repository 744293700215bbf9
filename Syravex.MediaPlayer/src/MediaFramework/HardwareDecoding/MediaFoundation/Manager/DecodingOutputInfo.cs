namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager
{
    using System;
    using Strategy.Decoding;

    /// <summary>
    /// DecodingOutputInfo
    /// </summary>
    public class DecodingOutputInfo
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// DecodingType
        /// </summary>
        public DecodingType DecodingType { get; set; }

        /// <summary>
        /// DecoderId
        /// </summary>
        public Guid DecoderId { get; set; } = Guid.Empty;

        /// <summary>
        /// DecoderName
        /// </summary>
        public string DecoderName { get; set; } = string.Empty;

        /// <summary>
        /// ActivityRegistered
        /// </summary>
        public bool ActivityRegistered { get; set; }
    }
}

namespace Syravex.MediaPlayer.MediaFramework.HardwareDecoding.MediaFoundation.Manager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// IDecodingActivityInfo
    /// </summary>
    public class DecodingActivityInfo
    {
        /// <summary>
        /// Bitrate
        /// </summary>
        public int Bitrate { get; set; }

        /// <summary>
        /// Codec
        /// </summary>
        public string Codec { get; set; }

        /// <summary>
        /// AvailableDecoders
        /// Decoder's GUID, DecoderName pairs
        /// </summary>
        public Dictionary<Guid, string> AvailableDecoders { get; set; }

        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// WindowHandle
        /// </summary>
        public IntPtr WindowHandle { get; set; }

        /// <summary>
        /// ScreenDisplayName
        /// </summary>
        public string ScreenDisplayName { get; set; }     
    }
}

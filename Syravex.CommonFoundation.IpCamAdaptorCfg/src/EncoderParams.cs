using System;
using System.Text;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// Encoder compression mode input parameters
    /// </summary>
    public struct EncoderParams
    {
        /// <summary>
        /// Encoder Id
        /// </summary>
        public uint EncoderId { get; private set; }

        /// <summary>
        /// Compression mode type to use.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public VideoCompressionMode CompressionMode { get { return Helpers.ConvertStringToVideoCompressionMode(CompressionModeAsString); } private set { CompressionModeAsString = Helpers.ConvertVideoCompressionModeToString(value); } }
        
        /// <summary>
        /// String equivalent to compression mode type that is used.
        /// </summary>
        public string CompressionModeAsString { get; private set; }

        /// <summary>
        /// Resolution
        /// </summary>
        public Resolution Resolution { get; private set; }

        /// <summary>
        /// fps (null, if don't care)
        /// </summary>
        public float? FrameRate { get; private set; }

        /// <summary>
        /// Marked as an error, so it cannot be called from compiled code.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public EncoderParams(uint id, VideoCompressionMode compressionMode, Resolution resolution, float? frameRate):
            this(id, Helpers.ConvertVideoCompressionModeToString(compressionMode), resolution, frameRate)
        {

        }

        /// <summary>
        /// Calling :this() first zeroes the struct, which is required before its auto-properties
        /// can be assigned.
        /// </summary>
        public EncoderParams(uint id, string compressionModeAsString, Resolution resolution, float? frameRate):this()
        {
            EncoderId = id;
            CompressionModeAsString = compressionModeAsString;
            Resolution = resolution;
            FrameRate = frameRate;
        }
    }
}

/*
 * Records the default stream setup for one encoder: its id, resolution, compression mode and frame
 * rate. The mode is held only as a string, and the legacy enum property and constructor convert to
 * and from it through Helpers.
 */
using System;
using System.Text;
using Syravex.CommonFoundation.VideoCommon;

namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    /// <summary>
    /// Encoder default values. <br />
    /// XML serialization:
    /// <ul>
    /// <li><see cref="VideoCompressionMode.PCM_9_6MSec"/> - PCM96</li>
    /// <li><see cref="VideoCompressionMode.PCM_9_6KBitsSec_Multicast"/> - PCM96M</li>
    /// <li><see cref="VideoCompressionMode.MJPEG"/> - MJPEG</li>
    /// <li><see cref="VideoCompressionMode.MPEG_4"/> - MPEG-4</li>
    /// </ul>
    /// </summary>
    [Serializable]
    public class EncoderDefaultValue
    {


        public uint EncoderId { get; private set; }
        public Resolution ResolutionInfo { get; private set; }

        [Obsolete("This is for using with VMS core prior to 7.6", false)]
        public VideoCompressionMode CompressionMode
        {
            // A string that matches none of the legacy descriptions reads back as PCM_9_6MSec, the
            // fallback of ConvertStringToVideoCompressionMode.
            get { return Helpers.ConvertStringToVideoCompressionMode(CompressionModeAsString); }
            set { CompressionModeAsString = Helpers.ConvertVideoCompressionModeToString(value); }
        }

        /// <summary>
        /// This is the only value that can be changed after construction; the other properties have
        /// private setters.
        /// </summary>
        public string CompressionModeAsString { get; set; }

        public float FrameRate { get; private set; }

        [Obsolete("This is for using with VMS core prior to 7.6", false)]
        public EncoderDefaultValue(uint encoderId, Resolution resolution, VideoCompressionMode compressionMode, float frameRate)
            :this(encoderId, resolution, Helpers.ConvertVideoCompressionModeToString(compressionMode), frameRate)
        {
        }

        public EncoderDefaultValue(uint encoderId, Resolution resolution, string compressionModeAsString, float frameRate)
        {
            // Values are stored as given, with no check for a null resolution or a negative frame
            // rate.
            EncoderId = encoderId;
            ResolutionInfo = resolution;
            CompressionModeAsString = compressionModeAsString;
            FrameRate = frameRate;
        }
    }
}

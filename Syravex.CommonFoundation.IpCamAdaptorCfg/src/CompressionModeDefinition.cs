using System;
using System.Collections.Generic;
using System.Linq;


namespace Syravex.CommonFoundation.IpCamAdaptorCfg
{
    using Syravex.CommonFoundation.VideoCommon;

    /// <summary>
    /// Definition of a compression mode that can be used in revisions before 7.6 - from version 7.6
    /// compression modes are strings. <br />
    /// XML serialization:
    /// <ul>
    /// <li><see cref="VideoCompressionMode.PCM_9_6MSec"/> - PCM96</li>
    /// <li><see cref="VideoCompressionMode.PCM_9_6KBitsSec_Multicast"/> - PCM96M</li>
    /// <li><see cref="VideoCompressionMode.MJPEG"/> - MJPEG</li>
    /// <li><see cref="VideoCompressionMode.MPEG_4"/> - MPEG-4</li>
    /// </ul>
    /// </summary>
    [Serializable]
    public class CompressionModeDefinition
    {
        /// <summary>
        /// Marked as an error for compiled callers. The getter and setter convert through
        /// CompressionModeAsString, which holds the actual state.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", true)]
        public VideoCompressionMode CompressionMode
        {
            // The mapping matches by substring, so a string that is not recognised reads back as
            // PCM_9_6MSec.
            get { return Helpers.ConvertStringToVideoCompressionMode(CompressionModeAsString); }
            set { CompressionModeAsString = Helpers.ConvertVideoCompressionModeToString(value); }
        }
        /// <summary>
        /// Used compression mode string, used for driven implemented in VMSCore releases from 7.6 and afterwards.
        /// </summary>
        public string CompressionModeAsString { get; set; }
        /// <summary>
        /// These ranges are only stored here; nothing in this class checks that the minimum is not
        /// above the maximum.
        /// </summary>
        public Range CompressionQuantizerMin { get; set; }
        public Range CompressionQuantizerMax { get; set; }
        public Range CompressionQuality { get; set; }
        public Range KeyFrameInterval { get; set; }
        public List<TransportProtocol> SupportedTransportProtocol { get; set; }
        public List<string> SupportedVideoEncoderRateControl { get; set; }
        public string DefaultVideoEncoderRateControl { get; set; }
        /// <summary>
        /// Stored exactly as passed, with no check on the length.
        /// </summary>
        public string CodecFourCc { get; set; }

        /// <summary>
        /// Marked obsolete only as a warning, so existing callers still compile. It turns the enum
        /// into its description string and delegates.
        /// </summary>
        [Obsolete("This is for using with VMS core prior to 7.6", false)]
        public CompressionModeDefinition(VideoCompressionMode compressionMode, string codecFourCc, Range compressionQuantizerMin, Range compressionQuantizerMax, Range compressionQuality, Range keyFrameInterval, List<TransportProtocol> supportedTransportProtocol, List<string> supportedRateControl, string defaultVideoEncoderRateControl)
            :this(Helpers.ConvertVideoCompressionModeToString(compressionMode), codecFourCc, compressionQuantizerMin, compressionQuantizerMax, compressionQuality, keyFrameInterval, supportedTransportProtocol, supportedRateControl, defaultVideoEncoderRateControl)
        {
        }
        
        /// <summary>
        /// Lists are kept by reference, not copied.
        /// </summary>
        public CompressionModeDefinition(string compressionModeAsString, string codecFourCc, Range compressionQuantizerMin, Range compressionQuantizerMax, Range compressionQuality, Range keyFrameInterval, List<TransportProtocol> supportedTransportProtocol, List<string> supportedRateControl, string defaultVideoEncoderRateControl)
        {
            this.CompressionModeAsString = compressionModeAsString;
            this.CodecFourCc = codecFourCc;
            this.CompressionQuantizerMin = compressionQuantizerMin;
            this.CompressionQuantizerMax = compressionQuantizerMax;
            this.CompressionQuality = compressionQuality;
            this.KeyFrameInterval = keyFrameInterval;
            this.SupportedTransportProtocol = supportedTransportProtocol;
            this.SupportedVideoEncoderRateControl = supportedRateControl;
            this.DefaultVideoEncoderRateControl = defaultVideoEncoderRateControl;
        }

        /// <summary>
        /// Writes driver retrieved transport protocol that can be directly written to XML file
        /// </summary>
        /// <param name="transportProto">Transport protocol to write in XML file</param>
        /// <returns>Transport protocol string value for XML file</returns>
        public static string TransportProtocolToString(TransportProtocol transportProto)
        {
            string transportProtocol;
            switch (transportProto)
            {
                case TransportProtocol.HttpTcpUnicast:
                    // Verbatim strings: the backslashes are literal separators, not escape
                    // sequences.
                    transportProtocol = @"http\tcp\unicast";
                    break;

                case TransportProtocol.RtpUdpMulticast:
                    transportProtocol = @"rtp\udp\multicast";
                    break;

                case TransportProtocol.RtpUdpUnicast:
                // Any value not handled above, including undefined enum values, is written as RTP
                // over UDP unicast.
                default:
                    transportProtocol = @"rtp\udp\unicast";
                    break;
            }
            return transportProtocol;
        }
    }

}

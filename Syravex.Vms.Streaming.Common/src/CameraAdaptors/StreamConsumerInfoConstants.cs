namespace Syravex.Vms.ServiceSDK.Common
{
    /// <summary>
    /// Keys of the stream consumer info (NextivaStreamConsumer.StreamConsumerInfo).
    /// </summary>
    public static class StreamConsumerInfoConstants
    {
        /// <summary>The RTSP path of the stream on the device.</summary>
        public const string RtspUri = "RtspUri";

        /// <summary>The id of the device's encoder the stream comes from.</summary>
        public const string EncoderId = "EncoderId";

        /// <summary>The id of the device's other encoder (of a dual-encoder device).</summary>
        public const string OtherEncoderId = "OtherEncoderId";

        /// <summary>The device's id of the stream (an RTSP stream or audio channel number).</summary>
        public const string RtspStreamId = "RtspStreamId";

        /// <summary>The device's video input the stream shows.</summary>
        public const string VideoInput = "VideoInput";

        /// <summary>The bit rate asked of the encoder (kbit/s, a uint).</summary>
        public const string BitRate = "BitRate";

        /// <summary>The key frame interval asked of the encoder (a uint).</summary>
        public const string KeyFrameInterval = "KeyFrameInterval";

        /// <summary>The picture size asked of the encoder (a Resolution).</summary>
        public const string ResolutionInfo = "ResolutionInfo";

        /// <summary>The frame rate asked of the encoder (frames per second).</summary>
        public const string FrameRate = "FrameRate";
    }
}

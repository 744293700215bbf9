namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common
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
    }
}

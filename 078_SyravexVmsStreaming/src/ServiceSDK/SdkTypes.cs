namespace Syravex.Vms.ServiceSDK.Common
{
    using System.Collections;

    /// <summary>
    /// The compression an adaptor's stream consumer serves.
    /// </summary>
    public enum CompressionModeEnum
    {
        Mjpeg = 0,
        Mpeg4 = 1,
        H264 = 2,
    }

    /// <summary>
    /// The FourCC codes a stream consumer reports for its media (see FourCCCode).
    /// </summary>
    public static class FourCcConstants
    {
        /// <summary>H.264 video.</summary>
        public const string V264 = "V264";
        /// <summary>MPEG-4 video.</summary>
        public const string VRM4 = "VRM4";
        /// <summary>Motion JPEG video.</summary>
        public const string ZJPG = "ZJPG";
    }

    /// <summary>
    /// What the streaming host tells a stream consumer about the device it streams from.
    /// </summary>
    public class NextivaStreamConsumer
    {
        /// <summary>The device's address.</summary>
        public string IpAddress { get; set; }

        /// <summary>The device's HTTP port; 0 for the default.</summary>
        public int Port { get; set; }

        /// <summary>The user name to log on to the device.</summary>
        public string UserName { get; set; }

        /// <summary>The password to log on to the device.</summary>
        public string Password { get; set; }

        /// <summary>
        /// The adaptor-specific settings, by key; a missing key reads as null.
        /// </summary>
        public Hashtable StreamConsumerInfo { get; set; }
    }

    /// <summary>
    /// What the streaming host tells a media (video/audio) stream consumer: the device and the
    /// transport protocol chosen for the stream.
    /// </summary>
    public class NextivaMediaStreamConsumer : NextivaStreamConsumer
    {
        /// <summary>The transport protocol, e.g. "RTSPGenericH264\rtp\udp\unicast".</summary>
        public string Transport { get; set; }
    }
}

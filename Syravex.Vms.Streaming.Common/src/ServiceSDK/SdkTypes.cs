namespace Syravex.Vms.ServiceSDK.Common
{
    using System.Collections;

    /// <summary>
    /// The compression an adaptor's stream consumer serves; the adaptors name some modes in
    /// several spellings, all of the same value (JPEG is Motion JPEG, Interlace is H.264 of an
    /// interlaced sensor, Ulaw the G.711 u-law audio).
    /// </summary>
    public enum CompressionModeEnum
    {
        Mjpeg = 0,
        MJPEG = Mjpeg,
        MJpeg = Mjpeg,
        JPEG = Mjpeg,
        Mpeg4 = 1,
        MPEG4 = Mpeg4,
        H264 = 2,
        CompressionMode_Video_H264 = H264,
        NCM_H264 = H264,
        Interlace = H264,
        Audio = 3,
        Ulaw = Audio,
        NCM_G711_ULAW = Audio,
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
        /// <summary>G.711 u-law audio.</summary>
        public const string ULAW = "ULAW";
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

        /// <summary>The device's model.</summary>
        public string Model { get; set; }

        /// <summary>
        /// The adaptor-specific settings, by key; a missing key reads as null.
        /// </summary>
        public Hashtable StreamConsumerInfo { get; set; }
    }

    /// <summary>The kind of media a stream consumer's pin carries.</summary>
    public enum PinTypeEnum
    {
        Video = 0,
        Audio = 1,
        Data = 2,
    }

    /// <summary>Where a multicast stream is sent: its group and RTP port (the RTCP port follows it).</summary>
    public class NextivaStreamDestination
    {
        /// <summary>The multicast group.</summary>
        public System.Net.IPAddress IpAddress { get; set; }

        /// <summary>The RTP port, or null when the device chooses it.</summary>
        public int? Port { get; set; }
    }

    /// <summary>
    /// What the streaming host tells a media (video/audio) stream consumer: the device and the
    /// transport protocol chosen for the stream.
    /// </summary>
    public class NextivaMediaStreamConsumer : NextivaStreamConsumer
    {
        /// <summary>The transport protocol, e.g. "RTSPGenericH264\rtp\udp\unicast".</summary>
        public string Transport { get; set; }

        /// <summary>The kind of media (video unless an audio controller made the consumer).</summary>
        public PinTypeEnum PinTypeEnum { get; set; }

        /// <summary>Where a multicast stream goes, or null when the device chooses it.</summary>
        public NextivaStreamDestination Destination { get; set; }
    }

    /// <summary>
    /// What the streaming host tells a serial-port stream consumer: the device, and where the data
    /// read from the port goes.
    /// </summary>
    public class NextivaSerialPortStreamConsumer : NextivaStreamConsumer
    {
        /// <summary>Raised with the data read from the device's serial port.</summary>
        public event System.Action<byte[]> SerialPortDataReceived;

        /// <summary>Hands data read from the device's serial port to the streaming host.</summary>
        public void SendSerialPortDataToNextiva(byte[] data)
        {
            System.Action<byte[]> handler = SerialPortDataReceived;
            if (handler != null) handler(data);
        }
    }
}

namespace Syravex.Vms.ServiceSDK.Common
{
    /// <summary>
    /// The video standard of a device's video input; the adaptors name NTSC in several spellings,
    /// all of the same value.
    /// </summary>
    public enum VideoInputStandardEnum
    {
        NTSC_M = 0,
        NTSC = NTSC_M,
        Ntsc = NTSC_M,
        PAL = 1,
        Pal = PAL,
    }
}

namespace Syravex.Vms.ServiceSDK.Common
{
    /// <summary>
    /// A resolution an adaptor reports for its device; equal when width and height are.
    /// </summary>
    public class ResolutionInfo
    {
        /// <summary>Creates the resolution of the given size.</summary>
        public ResolutionInfo(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>The width in pixels.</summary>
        public int Width { get; private set; }

        /// <summary>The height in pixels.</summary>
        public int Height { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ResolutionInfo;
            return other != null && other.Width == Width && other.Height == Height;
        }

        public override int GetHashCode()
        {
            return (Width * 397) ^ Height;
        }
    }
}

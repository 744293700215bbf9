namespace Syravex.CommonFoundation.VideoCommon
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A picture size in pixels; two resolutions are equal when width and height are.
    /// </summary>
    [Serializable]
    public class Resolution
    {
        /// <summary>Creates an empty resolution (for XML serialization).</summary>
        public Resolution()
        {
        }

        /// <summary>Creates a resolution of the given size.</summary>
        public Resolution(int width, int height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>The width in pixels.</summary>
        public int Width { get; set; }

        /// <summary>The height in pixels.</summary>
        public int Height { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as Resolution;
            return other != null && other.Width == Width && other.Height == Height;
        }

        public override int GetHashCode()
        {
            return (Width * 397) ^ Height;
        }

        public override string ToString()
        {
            return Width + "x" + Height;
        }
    }

    /// <summary>
    /// The named resolutions a device's encoder offers (the CIF family and the common VGA/HD sizes).
    /// </summary>
    public enum ResolutionID
    {
        Undefined = 0,
        QCIF,
        CIF,
        TwoCIF,
        FourCIF,
        QVGA,
        VGA,
        SVGA,
        XGA,
        HD720,
        SXGA,
        UXGA,
        HD1080,
        QXGA,
        FiveMP,
        Custom,
    }

    /// <summary>
    /// The video compression modes; the description is the name written in the adaptors' XML
    /// configuration (PCM_9_6MSec is the legacy name of the H.264 mode and
    /// PCM_9_6KBitsSec_Multicast that of its multicast variant).
    /// </summary>
    public enum VideoCompressionMode
    {
        [Description("PCM96")]
        PCM_9_6MSec = 0,
        [Description("PCM96M")]
        PCM_9_6KBitsSec_Multicast = 1,
        [Description("MJPEG")]
        MJPEG = 2,
        [Description("MPEG-4")]
        MPEG_4 = 3,
        [Description("MPEG-4")]
        MPEG4 = MPEG_4,
        [Description("H264")]
        H264 = 4,
    }

    /// <summary>
    /// How a stream travels from the device.
    /// </summary>
    public enum TransportProtocol
    {
        RtpUdpUnicast = 0,
        RtpUdpMulticast = 1,
        HttpTcpUnicast = 2,
    }

    /// <summary>
    /// The analog video standard of a device's input.
    /// </summary>
    public enum VideoStandard
    {
        NTSC = 0,
        PAL = 1,
    }
}

namespace Syravex.CommonFoundation.VideoCommon
{
    using System;

    /// <summary>
    /// A range of values from Min to Max in steps of Incr; two ranges are equal when the three
    /// values are.
    /// </summary>
    [Serializable]
    public class Range
    {
        /// <summary>Creates the range [min, max] in steps of incr.</summary>
        public Range(float min, float max, float incr)
        {
            Min = min;
            Max = max;
            Incr = incr;
        }

        /// <summary>The lowest value.</summary>
        public float Min { get; set; }

        /// <summary>The highest value.</summary>
        public float Max { get; set; }

        /// <summary>The step between two values.</summary>
        public float Incr { get; set; }

        /// <summary>Whether the other range has the same bounds and step.</summary>
        public virtual bool Equals(Range other)
        {
            return other != null && other.Min == Min && other.Max == Max && other.Incr == Incr;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Range);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Min.GetHashCode() * 397 ^ Max.GetHashCode()) * 397 ^ Incr.GetHashCode();
            }
        }
    }
}

namespace Syravex.CommonFoundation.VideoCommon
{
    using RateControlMode = Syravex.VideoSolutions.Property.StandardPropertyValues.VideoEncoder.VideoRateControlMode;

    /// <summary>
    /// The names of an encoder's rate control modes, as the adaptors compare them: those of the
    /// video encoder's VideoRateControlMode property values.
    /// </summary>
    public static class RateControlModeLitterals
    {
        /// <summary>The frame rate is kept; the bit rate follows.</summary>
        public const string ConstantFrameRate = RateControlMode.ConstantFrameRate;

        /// <summary>The bit rate is kept.</summary>
        public const string ConstantBitRate = RateControlMode.ConstantBitRate;
    }
}

namespace Syravex.CommonFoundation.MediaCommon
{
    /// <summary>
    /// Compression of a stream's video, as a stream controller reports it and as the media
    /// services map it from a FourCC code (see Syravex.Vms.Streaming.Common.Convert).
    /// </summary>
    public enum ECompression
    {
        Unknown = 0,
        Mjpeg = 1,
        Mpeg4 = 2,
        H264 = 3,
        BitRate2048Kbps = 4,
    }
}

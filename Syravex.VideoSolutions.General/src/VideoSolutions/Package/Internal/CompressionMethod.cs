namespace Syravex.VideoSolutions.Package.Internal
{
    /// <summary>
    /// Defines all compression method 
    /// </summary>
    public enum CompressionMethod
    {
        /// <summary>Stored</summary>
        Stored = 0,
        /// <summary>Deflated</summary>
        Deflated = 8,
        /// <summary>Deflate64</summary>
        Deflate64 = 9,
        /// <summary>BZip2</summary>
        BZip2 = 12,
        /// <summary>WinZipAES</summary>
        WinZipAES = 99,
    }
}

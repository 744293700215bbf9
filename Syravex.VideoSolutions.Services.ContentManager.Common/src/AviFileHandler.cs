using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Services.ContentManager.Common
{
    /// <summary>
    /// The Windows AVIFile calls (avifil32.dll) used to read an AVI file's header. Where the
    /// library is missing the calls throw DllNotFoundException.
    /// </summary>
    public static class AviFileHandler
    {
        /// <summary>
        /// The file information AVIFileInfo fills (AVIFILEINFOW).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AVIFILEINFO
        {
            public int dwMaxBytesPerSecond;
            public int dwFlags;
            public int dwCaps;
            public int dwStreams;
            public int dwSuggestedBufferSize;
            public int dwWidth;
            public int dwHeight;
            public int dwScale;
            public int dwRate;
            public int dwLength;
            public int dwEditCount;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string szFileType;
        }

        /// <summary>
        /// The data of the 'avih' chunk of an AVI file (the main header without its chunk id and
        /// size), 56 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct AVIMAINHEADER
        {
            public int dwMicroSecPerFrame;
            public int dwMaxBytesPerSec;
            public int dwPaddingGranularity;
            public int dwFlags;
            public int dwTotalFrames;
            public int dwInitialFrames;
            public int dwStreams;
            public int dwSuggestedBufferSize;
            public int dwWidth;
            public int dwHeight;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] dwReserved;
        }

        /// <summary>
        /// The size of <see cref="AVIFILEINFO"/>, as AVIFileInfo wants it.
        /// </summary>
        public static readonly int AVIFILEINFOStructSize = Marshal.SizeOf(typeof(AVIFILEINFO));

        /// <summary>
        /// Opens an AVI file; 0 on success.
        /// </summary>
        [DllImport("avifil32.dll", EntryPoint = "AVIFileOpenW", CharSet = CharSet.Unicode)]
        public static extern int AVIFileOpen(ref int ppfile, string szFile, int uMode, int pclsidHandler);

        /// <summary>
        /// Reads the information of an open AVI file; 0 on success.
        /// </summary>
        [DllImport("avifil32.dll", EntryPoint = "AVIFileInfoW", CharSet = CharSet.Unicode)]
        public static extern int AVIFileInfo(int pfile, ref AVIFILEINFO pfi, int lSize);

        /// <summary>
        /// Releases an open AVI file.
        /// </summary>
        [DllImport("avifil32.dll")]
        public static extern int AVIFileRelease(int pfile);

        /// <summary>
        /// The four-character code of a string such as "AVI ".
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioStringToFOURCCA", CharSet = CharSet.Ansi)]
        public static extern int mmioStringToFOURCC(string sz, int uFlags);

        /// <summary>
        /// The four-character code of four characters, the first in the lowest byte.
        /// </summary>
        public static int mmioFOURCC(char ch0, char ch1, char ch2, char ch3)
        {
            return (byte)ch0 | ((byte)ch1 << 8) | ((byte)ch2 << 16) | ((byte)ch3 << 24);
        }
    }
}

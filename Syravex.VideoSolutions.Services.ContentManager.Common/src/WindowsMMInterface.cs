using System;
using System.Runtime.InteropServices;

namespace Syravex.VideoSolutions.Services.ContentManager.Common
{
    /// <summary>
    /// The Windows multimedia file I/O calls (winmm.dll) used to walk the chunks of a RIFF file.
    /// Where the library is missing the calls throw DllNotFoundException.
    /// </summary>
    public static class WindowsMMInterface
    {
        /// <summary>Descend into a chunk with the given id.</summary>
        public const int MMIO_FINDCHUNK = 0x0010;

        /// <summary>Descend into a RIFF chunk with the given form type.</summary>
        public const int MMIO_FINDRIFF = 0x0020;

        /// <summary>Descend into a LIST chunk with the given list type.</summary>
        public const int MMIO_FINDLIST = 0x0040;

        /// <summary>
        /// The state of an open multimedia file (MMIOINFO).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MMIOINFO
        {
            public int dwFlags;
            public int fccIOProc;
            public IntPtr pIOProc;
            public int wErrorRet;
            public IntPtr htask;
            public int cchBuffer;
            public IntPtr pchBuffer;
            public IntPtr pchNext;
            public IntPtr pchEndRead;
            public IntPtr pchEndWrite;
            public int lBufOffset;
            public int lDiskOffset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public int[] adwInfo;
            public int dwReserved1;
            public int dwReserved2;
            public IntPtr hmmio;
        }

        /// <summary>
        /// A chunk of a RIFF file (MMCKINFO).
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MMCKINFO
        {
            public int ckid;
            public int ckSize;
            public int fccType;
            public int dwDataOffset;
            public int dwFlags;
        }

        /// <summary>
        /// Opens a file for reading (flags 0); 0 when it cannot be opened.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioOpenW", CharSet = CharSet.Unicode)]
        public static extern int mmioOpen(string szFilename, ref MMIOINFO lpmmioinfo, int dwOpenFlags);

        /// <summary>
        /// Descends into a chunk inside a parent chunk; 0 on success.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioDescend")]
        public static extern int mmioDescend(int hmmio, ref MMCKINFO lpck, ref MMCKINFO lpckParent, int wFlags);

        /// <summary>
        /// Descends into a chunk at the top of the file (no parent, pass IntPtr.Zero); 0 on success.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "mmioDescend")]
        public static extern int mmioDescendParent(int hmmio, ref MMCKINFO lpck, IntPtr lpckParent, int wFlags);

        /// <summary>
        /// Reads bytes from the current chunk; the count read, or -1 on error.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern int mmioRead(int hmmio, byte[] pch, int cch);

        /// <summary>
        /// Closes a file opened with mmioOpen.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern int mmioClose(int hmmio, int wFlags);
    }
}

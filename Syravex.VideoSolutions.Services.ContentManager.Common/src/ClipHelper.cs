/*
 * Resolves Windows share names to local folders by reading the server's share definitions under
 * the lanmanserver registry key, and reads an AVI file's maximum data rate in bits per second. The
 * data rate is read in one of two ways: through the AVIFile API, or by walking the RIFF chunks
 * with the mmio functions and marshaling the raw avih header into a struct. Public methods publish
 * any exception through ExceptionManager and then return an empty string or zero, so callers
 * cannot tell a failure from a missing share or an unknown rate.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Services.ContentManager.Common
{
    public class ClipHelper
    {
        /// <summary>
        /// Matches the share name without regard to case. It then scans that share's multi-string
        /// value for an entry of the form PATH=folder and returns the folder in lower case. An
        /// entry whose folder itself contains '=' splits into more than two parts and is skipped.
        /// </summary>
        public static string GetLocalPathFromShareName(string shareName)
        {
            if (string.IsNullOrEmpty(shareName))
                throw new ArgumentNullException("shareName");

            try
            {
                using (RegistryKey sharesKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\lanmanserver\shares\"))
                {
                    foreach (String value in sharesKey.GetValueNames())
                    {
                        if (value.Equals(shareName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            foreach (String entry in (String[]) sharesKey.GetValue(value))
                            {
                                String[] item = entry.Split(new Char[] {'='});

                                if (item.Length == 2 && item[0].ToUpper() == "PATH")
                                    return item[1].ToLower();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }

            // Reached when no share matches or the share has no usable PATH entry.
            return "";
        }

        /// <summary>
        /// Unlike GetLocalPathFromShareName, this takes a full path that contains a share name. It
        /// picks the first registry share name found inside that path (a case-sensitive match, in
        /// GetValueNames order), and swaps that name and everything before it for the share's local
        /// folder. For example, "\\host\Media\cam1\a.avi" with share Media at "D:\Video" gives
        /// "d:\video\cam1\a.avi". Only the folder part is lower-cased.
        /// </summary>
        public static string GetLocalPathFromShareNameEsm(string shareName)
        {
            if (string.IsNullOrEmpty(shareName))
                throw new ArgumentNullException("shareName");

            try
            {
                using (RegistryKey sharesKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Services\lanmanserver\shares\"))
                {
                    foreach (String value in sharesKey.GetValueNames())
                    {
                        if (shareName.Contains(value))
                        {
                            foreach (String entry in (String[]) sharesKey.GetValue(value))
                            {
                                String[] item = entry.Split(new Char[] {'='});

                                if (item.Length == 2 && item[0].ToUpper() == "PATH")
                                {
                                    return item[1].ToLower() + shareName.Substring(shareName.IndexOf(value,StringComparison.InvariantCulture)+value.Length);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }

            return "";
        }


        /// <summary>
        /// Returns 0 when the file can't be opened or its info can't be read. For example, a header
        /// value of 500000 bytes per second gives 4000000.
        /// </summary>
        public static Int64 GetAviBitsPerSecond(String fileName)
        {
            if (String.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            Int64 bps = 0;

            try
            {
                int pfile = 0;
                if (AviFileHandler.AVIFileOpen(ref pfile, fileName, 256, 0) == 0)
                {
                    AviFileHandler.AVIFILEINFO fileInfo = new AviFileHandler.AVIFILEINFO();
                    if (AviFileHandler.AVIFileInfo(pfile, ref fileInfo, AviFileHandler.AVIFILEINFOStructSize) == 0)
                        bps = fileInfo.dwMaxBytesPerSecond * 8;
                    // Called only after a successful open, and on both the success and failure
                    // paths of AVIFileInfo, so the opened file is released either way.
                    AviFileHandler.AVIFileRelease(pfile);
                }
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }

            return bps;
        }

        /// <summary>
        /// Pins the array so its address stays fixed while PtrToStructure copies the bytes into a
        /// new T. The finally block frees the pin even if marshaling throws. The caller must supply
        /// at least SizeOf(T) bytes.
        /// </summary>
        static T ReadUsingMarshalSafe<T>(byte[] data) where T : struct
        {
            GCHandle pinnedPacket = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                return (T) Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof (T));
            }
            finally
            {
                pinnedPacket.Free();
            }
        }

        /// <summary>
        /// Descends step by step from the RIFF "AVI " form into the hdrl list, then to the chunk
        /// with the given id. It returns null if the open fails, any descent fails, or the chunk's
        /// size differs from the marshaled size of T, so a struct is only built from a chunk of
        /// exactly the expected length.
        /// </summary>
        public static T? ReadChunkUnderHdrl<T>(string filename, uint chunkId)
            where T : struct
        {
            int sz = Marshal.SizeOf(typeof (T));
            byte[] chunk = null;

            WindowsMMInterface.MMIOINFO inf = new WindowsMMInterface.MMIOINFO();
            int handle = WindowsMMInterface.mmioOpen(filename, ref inf, 0);
            if (handle != 0)
            {
                //Find RIFF
                WindowsMMInterface.MMCKINFO riffChunkInfo = new WindowsMMInterface.MMCKINFO();
                riffChunkInfo.fccType = AviFileHandler.mmioStringToFOURCC("AVI ", 0);
                int result = WindowsMMInterface.mmioDescendParent(handle, ref riffChunkInfo, IntPtr.Zero, WindowsMMInterface.MMIO_FINDRIFF);
                if (result == 0)
                {
                    //Find hdrl list
                    WindowsMMInterface.MMCKINFO hdrlListInfo = new WindowsMMInterface.MMCKINFO();
                    hdrlListInfo.fccType = AviFileHandler.mmioStringToFOURCC("hdrl", 0);
                    result = WindowsMMInterface.mmioDescend(handle, ref hdrlListInfo, ref riffChunkInfo, WindowsMMInterface.MMIO_FINDLIST);
                    if (result == 0)
                    {
                        //Find requested chunk under hdrl
                        WindowsMMInterface.MMCKINFO inf2 = new WindowsMMInterface.MMCKINFO();
                        inf2.ckid = (int)chunkId;
                        result = WindowsMMInterface.mmioDescend(handle, ref inf2, ref hdrlListInfo, WindowsMMInterface.MMIO_FINDCHUNK);
                        if ((result == 0) && (inf2.ckSize == sz))
                        {
                            chunk = new byte[Marshal.SizeOf(typeof(T))];
                            WindowsMMInterface.mmioRead(handle, chunk, chunk.GetLength(0));
                        }
                    }
                }
                // Closes the handle whichever step failed, as long as the open succeeded.
                WindowsMMInterface.mmioClose(handle, 0);
            }

            if (chunk == null) return null;

            return ReadUsingMarshalSafe<T>(chunk);
        }

        /// <summary>
        /// Same result as GetAviBitsPerSecond, but read straight from the avih main header instead
        /// of through the AVIFile API. Returns 0 when the chunk is missing or has an unexpected
        /// size.
        /// </summary>
        public static Int64 GetAviBitsPerSecondEx(string fileName)
        {
            Int64 bps = 0;

            try
            {
                var avihChunk = ReadChunkUnderHdrl<AviFileHandler.AVIMAINHEADER>(fileName, (uint)AviFileHandler.mmioFOURCC('a', 'v', 'i', 'h'));
                if(avihChunk != null)
                    bps = avihChunk.Value.dwMaxBytesPerSec * 8;
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }

            return bps;
        }
    }
}

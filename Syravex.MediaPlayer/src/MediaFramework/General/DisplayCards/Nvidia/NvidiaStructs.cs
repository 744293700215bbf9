/*
 * Native structs and handle types for querying a GPU's memory, usage and performance states, each
 * laid out sequentially with 8-byte packing.
 */
using System;

using System.Runtime.InteropServices;

using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards.Nvidia
{
    /// <summary>
    /// Separate wrapper structs stop display handles and physical-GPU handles from being swapped
    /// for one another, because they differ by type.
    /// </summary>
    public struct NvDisplayHandle { public IntPtr ptr; }
    public struct NvPhysicalGpuHandle { public IntPtr ptr; }
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct NvMemoryInfo
    {
        public uint Version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public uint[] Values;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct NvUsages
    {
        public uint Version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public uint[] Usage;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct NvPStates
    {
        public uint Version;
        public uint Flags;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public NvPState[] PStates;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct NvPState
    {
        /// <summary>
        /// Without MarshalAs, a bool field marshals as a 4-byte Win32 BOOL.
        /// </summary>
        public bool Present;
        public int Percentage;
    }

}

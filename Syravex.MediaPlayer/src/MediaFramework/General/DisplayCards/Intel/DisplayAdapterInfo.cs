/*
 * Sequential native record describing a display adapter; the layout attribute fixes its marshaled
 * size at 88 bytes, so field order and widths must match the native side.
 */
using System.Runtime.InteropServices;

using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards.Intel
{
    [StructLayout (LayoutKind.Sequential, Size = 88)]
    public struct DisplayAdapterInfo 
    {
        [MarshalAs (UnmanagedType.U4)]
	    public int    AdapterIdx;
        /// <summary>
        /// Names arrive as raw 32-byte arrays, not strings, so callers must decode them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] VendorName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] DisplayName;
        [MarshalAs(UnmanagedType.Struct)]
        public _GUID GUID;
        [MarshalAs(UnmanagedType.U4)]
        public uint VendorId;
        [MarshalAs(UnmanagedType.U8)]
        public ulong DeviceId;
    }
}

/*
 * Managed mirror of a native adapter description record. C# structs are laid out sequentially by
 * default, so the fields must keep this order and these types for marshaling to match the native
 * record.
 */
using System.Runtime.InteropServices;

using Syravex.MediaCoreLib;

namespace Syravex.MediaPlayer.MediaFramework.General.DisplayCards.Amd
{
    public struct ADLAdapterInfo { 
        public int             Size; 
        public int             AdapterIndex; 
        /// <summary>
        /// ByValTStr with SizeConst 256 embeds a fixed 256-character buffer inline, so at most 255
        /// characters survive, because the last slot holds the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string          UDID; 
        public int             BusNumber; 
        public int             DeviceNumber; 
        public int             FunctionNumber; 
        public int             VendorID; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string          AdapterName; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string          DisplayName; 
        public int             Present; 
        public int             Exist; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string          DriverPath; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string          DriverPathExt; 
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string          PNPString; 
        public int             OSDisplayIndex; 
    } 
}

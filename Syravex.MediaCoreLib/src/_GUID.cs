namespace Syravex.MediaCoreLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The native GUID record, field for field: 16 bytes, Data4 as eight raw bytes. It is used
    /// where a native struct embeds a GUID by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _GUID
    {
        public uint Data1;
        public ushort Data2;
        public ushort Data3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public byte[] Data4;
    }
}

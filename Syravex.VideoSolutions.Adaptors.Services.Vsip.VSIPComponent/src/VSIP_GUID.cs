namespace Syravex.VideoSolutions.Adaptors.Services.Vsip.VSIPComponent
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// A GUID as the VSIP messages carry it (the entity a configuration request is for), in the
    /// native GUID layout: one 32-bit, two 16-bit parts and eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4), ComVisible(true)]
    public struct VSIP_GUID
    {
        /// <summary>The first 32 bits.</summary>
        public int Data1;
        /// <summary>The next 16 bits.</summary>
        public short Data2;
        /// <summary>The next 16 bits.</summary>
        public short Data3;
        /// <summary>The last eight bytes, inline.</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data4;
    }
}

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

/// <summary>
/// Declaration order must match the native vtable; adding or moving members shifts every later
/// slot.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[ComImport()]
[Guid("1B3ED887-9C65-486E-8A21-AC760BCD7D19")]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IVMSMediaSource
{
    [DispId(1610678272)]
    SMediaSourceMetaData MetaData { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Indexed by stream; valid indices run from zero to Streams minus one. Written as the
    /// accessor method of the indexed StreamFormat property, the form its callers use.
    /// </summary>
    [DispId(1610678273)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.Interface)]
    IVMSMediaFormat get_StreamFormat([In] uint StreamIndex);

    [DispId(1610678274)]
    uint Streams { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    
    /// <summary>
    /// TIMESTAMP alias marks a 64-bit time value rather than a plain count.
    /// </summary>
    [DispId(1610678275)]
    [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
    long Duration { [MethodImpl(MethodImplOptions.InternalCall)][return: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] get; }

    [DispId(1610678276)]
    bool IsLive { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    
    [DispId(1610678277)]
    bool Seekable { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    
    [DispId(1610678278)]
    bool Pausable { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Declared as a method, like get_StreamFormat, because C# has no named indexed property.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [return: MarshalAs(UnmanagedType.Interface)]
    IVMSPropertySet get_StreamPropertySet([In] uint StreamIndex);
}
}

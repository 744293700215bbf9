/*
 * Declares the managed view of a native callback interface that reports media streams by stream
 * index. StreamCreated and FormatChange carry an IVMSMediaFormat, DeliverSample carries an
 * IVMSSample, and EndOfStream carries only the index.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

/// <summary>
/// Calls bind by vtable slot in declaration order, so reordering these members breaks every call.
/// </summary>
[ComImport()]
[Guid("ED6D7D1E-B6AA-4ADF-BA2C-F99B4BDF68EE")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[SuppressUnmanagedCodeSecurity]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
public interface IVMSMediaGrabberCB
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    void StreamCreated([In] uint StreamIndex, [In][MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pFormat);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    void FormatChange([In] uint StreamIndex, [In][MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pFormat);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void DeliverSample([In] uint StreamIndex, [In][MarshalAs(UnmanagedType.Interface)]  IVMSSample pSample);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    void EndOfStream([In] uint StreamIndex);
}
}

/*
 * Exposes a receiver's media format and property set as read-write properties, each passing an
 * interface pointer. Because the interface is IUnknown-based, calls go through vtable slots in
 * declaration order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
[SuppressUnmanagedCodeSecurity]
[ComImport()]
[Guid("9CFE0FC1-A550-4978-AC9B-57E5338B6C1D")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IVMSMediaReceiver2
{
    [DispId(1610678272)]
    IVMSMediaFormat MediaFormat { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }

    [DispId(1610678274)]
    IVMSPropertySet Properties { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In, MarshalAs(UnmanagedType.Interface)] set; }
}
}

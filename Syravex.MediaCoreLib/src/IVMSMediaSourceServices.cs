/*
 * Asks the native source for a service object by Guid and returns it marshaled as a bare IUnknown,
 * which the caller then casts to a concrete interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[Guid("4CE2D86F-FFCC-4810-95DE-348F747EAE5B")]
[ComImport()]
[SuppressUnmanagedCodeSecurity]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
public interface IVMSMediaSourceServices
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IUnknown)]
    object GetService([In] Guid Guid);
}
}

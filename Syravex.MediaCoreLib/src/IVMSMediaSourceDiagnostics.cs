/*
 * Exposes one call that returns a property set from the native source; a failed HRESULT is raised
 * as an exception rather than returned.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[Guid("E66F131A-A631-4DDC-89D4-48CF61525A06")]
[SuppressUnmanagedCodeSecurity]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport()]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
public interface IVMSMediaSourceDiagnostics
{
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    IVMSPropertySet GetDiagnostics();
}
}

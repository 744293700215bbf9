/*
 * Hands the native player an int video control id; the call returns nothing and reports failure
 * only through a thrown exception.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComImport()]
[Guid("05BA82AB-D568-4835-9D17-313A462444BB")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[SuppressUnmanagedCodeSecurity]
public interface IVMSPlayerDiagnostics
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetVideoControlId([In] int videoControlId);
}
}

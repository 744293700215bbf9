/*
 * Passes per-stream quality-of-service data to the native source: a stream index plus two
 * TIMESTAMP-aliased 64-bit values, a stream position and a lateness amount.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComImport()]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("4A305A44-60D9-456C-9A20-F6B1D005E560")]
[SuppressUnmanagedCodeSecurity]
public interface IVMSMediaSourceQoS
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    void HandleQoS([In] uint StreamIndex, [In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tsStreamPos, [In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long trLate);
}
}

/*
 * Exposes one read-only counter for processing time; FOleAutomation limits the interface to types
 * that OLE Automation can marshal.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[TypeLibType(TypeLibTypeFlags.FOleAutomation)]
[SuppressUnmanagedCodeSecurity]
[Guid("FE120E9A-26A5-465D-9905-170D1FE1657F")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport()]
public interface IVMSPerformance
{
    [DispId(1610678272)]
    IVMSStatCounter ProcessingTime { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
}
}

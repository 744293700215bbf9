/*
 * Declares a dual interface with process startup and shutdown notifications; since it is reachable
 * through IDispatch, DispIds 1 and 2 identify the methods there and must stay fixed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
[Guid("03241CB0-6A6C-4203-ADDD-9231AAB7EEE1")]
[ComImport()]
[SuppressUnmanagedCodeSecurity]
public interface IVMSModuleEvents
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    void ProcessStartup();

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ProcessShutdown();
}
}

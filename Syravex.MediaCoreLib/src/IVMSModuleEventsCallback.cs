/*
 * Carries the same two process notifications as IVMSModuleEvents, but IUnknown-only, so calls bind
 * by vtable slot order rather than by DispId.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[SuppressUnmanagedCodeSecurity]
[ComImport()]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("F98D2075-00B8-437C-9898-7FC75FB724B9")]
public interface IVMSModuleEventsCallback
{
    [MethodImpl(MethodImplOptions.InternalCall)]
    void OnProcessStartup();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void OnProcessShutdown();
}
}

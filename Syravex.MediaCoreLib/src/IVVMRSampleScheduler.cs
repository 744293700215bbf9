/*
 * Feeds samples to a native scheduler and starts it: UpdateScene accepts any COM object as
 * IUnknown, Run takes a 64-bit start time, and Clock has only a setter, so the clock can be
 * assigned but not read back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("CF980FA0-30BA-4CC3-935F-A3E9445B302E")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVVMRSampleScheduler {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateScene([In] [MarshalAs(UnmanagedType.IUnknown)] object pSample);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Run([In] long tStart);

    [DispId(1610678274)]
    object Clock { [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.IUnknown)] set; }

  }

}

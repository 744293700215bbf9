/*
 * Receives overlay redraw requests through Redraw, which passes the rectangle, row stride, pixel
 * format code and a pointer-sized data address by value, the same kinds of values
 * GetAndLockOverlay returns.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("6ACDD147-8A70-4850-A509-099A94D0F2BA")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVVMRAllocatorPresenterOverlayClient {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Redraw([In] tagRECT rect, [In] uint stride, [In] int format, [In] [ComAliasName("Syravex.MediaCoreLib.ULONG_PTR")] UIntPtr pData);

  }

}

/*
 * Declares a one-method IUnknown-based callback; OnRendered carries no arguments, so the
 * notification says nothing about which sample was rendered or when.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("A2BA3A76-9252-4205-8E67-DFD22768D43B")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSSampleNotify {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void OnRendered();

  }

}

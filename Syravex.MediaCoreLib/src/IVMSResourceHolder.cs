/*
 * Exposes two argument-less calls on a native object, AquireState and ReleaseState, which return
 * nothing; a failing HRESULT from either surfaces as an exception, since neither preserves its
 * signature.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("C04EEBDE-C607-4805-89E7-3000CE5698C5")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSResourceHolder {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AquireState();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ReleaseState();
 
  }

}

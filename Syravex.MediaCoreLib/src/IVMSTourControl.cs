/*
 * Drives a native item sequence with four argument-less commands that step forward or back and
 * pause or resume automatic switching. None of them returns a value, so the current item and the
 * paused state cannot be read through this interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("92C99537-BC27-4A3B-8102-F2165DA81455")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSTourControl {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void NextItem();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PreviousItem();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PauseSwitching();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ResumeSwitching();

  }

}

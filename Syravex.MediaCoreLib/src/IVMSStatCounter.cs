/*
 * Reads summary statistics from a native counter through four read-only properties: a float
 * Average and long Min, Max and Last. Nothing here sets or resets the values, so they change only
 * on the native side. Each getter is its own native call, so reading all four does not guarantee
 * they come from one moment.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("68E350CD-27C7-4433-9728-414329C5D464")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSStatCounter {
    [DispId(1610678272)]
    float Average { [return: MarshalAs(UnmanagedType.R4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1610678273)]
    long Min { [return: MarshalAs(UnmanagedType.I8)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1610678274)]
    long Max { [return: MarshalAs(UnmanagedType.I8)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1610678275)]
    long Last { [return: MarshalAs(UnmanagedType.I8)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

  }

}

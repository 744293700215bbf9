/*
 * Configures a native video decoder through three enum-typed read/write settings (deblocking,
 * deinterlacing and decoding mode) and a motion-vector callback. Each enum crosses as a 4-byte
 * integer, so the managed enum numbering has to match the native values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("BDF8BE39-C0CC-42AB-9656-162AAD80423E")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVVSMediaDecoder {
    [DispId(1610678272)]
    DeblockingFilters DeblockingFilter { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(1610678274)]
    DeinterlacingModes DeinterlacingMode { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// The callback can only be set, so managed code has to keep its own reference to know which
    /// sink is installed.
    /// </summary>
    [DispId(1610678276)]
    IVVSMediaDecoderMotionCallback MotionVectorsCallBack { [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.Interface)] set; }

    [DispId(1610678277)]
    DecodingModes DecodingMode { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

  }

}

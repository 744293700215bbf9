/*
 * Wraps a native media sample behind a COM interface: stream id, start and end timestamps, a
 * key-frame value, used and maximum byte lengths, a raw buffer address, a preroll flag and a
 * control-sample value. Each property get or set is a separate native call, so a read of several
 * properties is not one atomic snapshot. Receivers get these objects through DeliverSample.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("8C8466C2-CDF0-4751-9F9D-893EDE572C0C")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  [ComConversionLoss]
  public interface IVMSSample {
    /// <summary>
    /// Declaration order fixes the vtable layout, with a get/set pair taking two slots and a
    /// read-only property one, so inserting or moving a member shifts every later call.
    /// </summary>
    [DispId(1610678272)]
    uint StreamId { [return: MarshalAs(UnmanagedType.U4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// The TIMESTAMP alias only labels the value; on the managed side StartTime and EndTime marshal
    /// as plain signed 64-bit integers.
    /// </summary>
    [DispId(1610678274)]
    [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
    long StartTime { [return: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(1610678276)]
    [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
    long EndTime { [return: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// KeyFrame is typed int, not bool like Preroll, so the native value passes through unchanged
    /// rather than being converted to true or false.
    /// </summary>
    [DispId(1610678278)]
    int KeyFrame { [return: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.I4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    /// <summary>
    /// Length has a setter but MaxLength has only a getter, so managed code can change how much of
    /// the buffer is marked as used but not the capacity the native side reports.
    /// </summary>
    [DispId(1610678280)]
    uint Length { [return: MarshalAs(UnmanagedType.U4)] [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [param: MarshalAs(UnmanagedType.U4)] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    [DispId(1610678282)]
    uint MaxLength { [return: MarshalAs(UnmanagedType.U4)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// The buffer comes back as a bare native address, so its bytes can be reached only through
    /// Marshal copy calls or unsafe code.
    /// </summary>
    [DispId(1610678283)]
    IntPtr Buffer { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1610678284)]
    bool Preroll { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetBufferAndLength([Out] IntPtr ppBuffer, [MarshalAs(UnmanagedType.U4), Out] out uint pdwLength);

    /// <summary>
    /// IsControlSample is an int like KeyFrame, read-only, and placed last in the layout.
    /// </summary>
    [DispId(1610678287)]
    int IsControlSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }
  }

}

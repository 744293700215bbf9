/*
 * Declares the COM callback interface a receiver implements to get per-stream events: QoS
 * messages, delivered samples, segment start times, end of stream, format changes and new streams.
 * Each event carries a uint stream index, and the interface sits on top of the stream-events and
 * QoS-events chain.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("9793FA3C-33F6-4948-A80F-BB774027EDBF")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSPushMediaReceiverEvents : IVMSPushMediaReceiverStreamEvents {
    /// <summary>
    /// QoS and DeliverSample are declared again before the new members because COM interop builds
    /// the vtable from declaration order alone, so reordering these would send native calls to the
    /// wrong method.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void QoS([In] uint StreamIndex, [In] QoS_Message Message);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void DeliverSample([In] uint StreamIndex, [In] [MarshalAs(UnmanagedType.Interface)] IVMSSample pSample);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void NewSegment([In] uint StreamIndex, [In] [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tTime);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void EndOfStream([In] uint StreamIndex);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void NewFormat([In] uint StreamIndex, [In] [MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pStreamFormat);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void NewStream([In] uint StreamIndex);

  }

}

/*
 * Adds sample delivery to the QoS callback, with native code passing an IVMSSample and its stream
 * index to DeliverSample. QoS is declared first again so that it keeps its base slot and
 * DeliverSample takes the next one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("09282396-4D18-43CC-B968-9A399DB7CCC5")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSPushMediaReceiverStreamEvents : IVMSPushMediaReceiverQoSEvents {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void QoS([In] uint StreamIndex, [In] QoS_Message Message);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void DeliverSample([In] uint StreamIndex, [In] [MarshalAs(UnmanagedType.Interface)] IVMSSample pSample);

  }

}

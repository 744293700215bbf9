/*
 * Declares the root of the receiver callback chain as a single IUnknown-based method that hands
 * over a QoS_Message for one stream index; the interfaces that extend it declare QoS again in the
 * same first slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("A906CE03-3E2F-44A2-85E1-9B4E08C05F8D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVMSPushMediaReceiverQoSEvents {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void QoS([In] uint StreamIndex, [In] QoS_Message Message);

  }

}

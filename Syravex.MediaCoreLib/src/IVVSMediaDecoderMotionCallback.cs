/*
 * Receives per-frame motion data through Add: native resolution, energy and alarm values, vector
 * length, two thresholds and macroblock-in-motion counts for the frame and mask. The vectors
 * arrive as a SAFEARRAY of VT_RECORD that marshals into MotionVector[], so that struct's layout
 * has to match the native record.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("FFC1EEB8-9724-4FD1-A5F1-901391F71F7D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  public interface IVVSMediaDecoderMotionCallback {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Add([In] int NativeResX, [In] int NativeResY, [In] int EnergyVector, [In] int AlarmStatus, [In] short VectorLength, [In] short UpperThreashold, [In] short LowerThreashold, [In] short MBInMotionInFrame, [In] short MBInMotionInMask, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_RECORD)] MotionVector[] motionVectors);
 
  }

}

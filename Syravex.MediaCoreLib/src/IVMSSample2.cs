/*
 * Extends the sample interface with one more native call, GetBufferSetLength. Every inherited
 * member is declared again with new, in the same order and with the same DispId values as in
 * IVMSSample, so the leading vtable slots match the base layout and the added method lands right
 * after them. On some of the restated members the DispId sits on the accessors and on others on
 * the property.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("41EC9E09-C785-4760-9BBB-9C5668C1C305")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  [ComConversionLoss]
  public interface IVMSSample2 : IVMSSample {
    /// <summary>
    /// These restated members hide the IVMSSample ones for calls made through IVMSSample2. Their
    /// count and order must mirror IVMSSample exactly, or GetBufferSetLength and every member after
    /// the change would map to the wrong slot.
    /// </summary>
    new uint StreamId
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678272)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678272)]
        [param: In]
        set;
    }

    [DispId(1610678274)]
    [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
    new long StartTime
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
        set;
    }

    [DispId(1610678276)]
    [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
    new long EndTime
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [param: In]
        [param: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
        set;
    }

    new int KeyFrame
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678278)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678278)]
        [param: In]
        set;
    }

    new uint Length
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678280)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678280)]
        [param: In]
        set;
    }

    new uint MaxLength
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678282)]
        get;
    }

    new IntPtr Buffer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678283)]
        get;
    }

    new bool Preroll
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678284)]
        get;
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610678284)]
        [param: In]
        set;
    }

    /// <summary>
    /// This is declared again here only to hold its base position between IsControlSample's
    /// neighbours, so the slots match IVMSSample.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    new void GetBufferAndLength([Out] IntPtr ppBuffer, [MarshalAs(UnmanagedType.U4), Out] out uint pdwLength);

    [DispId(1610678287)]
    new int IsControlSample
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        get;
    }

    /// <summary>
    /// Sits in the first slot past the restated IVMSSample layout. Unlike GetBufferAndLength, which
    /// hands the length back as an out value, it takes the length as an input.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetBufferSetLength([Out] IntPtr ppBuffer, [In] uint dwLength);
  }

}

/*
 * Lets a consumer pull samples; GetNextSample takes the stream index by reference, so the call may
 * change it and callers should read it afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComConversionLoss()]
[SuppressUnmanagedCodeSecurity]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
[ComImport()]
[Guid("4315A85A-0782-43B5-B47F-A6E956DA9D85")]
public interface IVMSPullMediaReceiver
{
    /// <summary>
    /// Returned as a raw IntPtr, so the marshaler gives it no type or lifetime handling.
    /// </summary>
    [DispId(1610678272)]
    IntPtr SampleReadyEvent { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IVMSSample GetNextSample([In, Out] ref uint StreamIndex);
}
}

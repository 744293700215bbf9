/*
 * Controls a native video presenter: it binds the presenter to a target window, registers a single
 * overlay client, takes snapshots, zooms, repaints and reports position and frame statistics.
 * Overlay drawing runs as a pair of calls, with GetAndLockOverlay handing out a cookie that
 * UpdateAndReleaseOverlay takes back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("A6B71BFF-C034-4600-AFFB-AEA6139DE9D5")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
  [ComConversionLoss]
  public interface IVVMRAllocatorPresenter {
    /// <summary>
    /// The window is passed by reference as a _RemotableHandle, the wire form of an HWND, and
    /// dwUserID is pointer-sized, so its width follows the process bitness.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void InitializeTargetWindow([In] [ComAliasName("Syravex.MediaCoreLib.ULONG_PTR")] UIntPtr dwUserID, [In] [ComAliasName("Syravex.MediaCoreLib.wireHWND")] ref _RemotableHandle window);

    /// <summary>
    /// Registration takes one client, and UnregisterOverlayClient names none, so only one overlay
    /// client can be addressed at a time.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void RegisterOverlayClient([In] [MarshalAs(UnmanagedType.Interface)] IVVMRAllocatorPresenterOverlayClient pOverlayClient);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UnregisterOverlayClient();

    /// <summary>
    /// The snapshot comes back as a raw bitmap handle in an IntPtr rather than as a managed image.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: ComAliasName("Syravex.MediaCoreLib.wireHBITMAP")]
    IntPtr GetSnapshotBitmap();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Zoom([In] float x, [In] float y, [In] float _width, [In] float _height);

    /// <summary>
    /// pRect goes in and comes back, and the stride, pixel format code, data value and cookie come
    /// back as out values. The cookie is what ties this lock to the later UpdateAndReleaseOverlay
    /// call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetAndLockOverlay([In] [Out] ref tagRECT pRect, [MarshalAs(UnmanagedType.U4), Out] out uint pStride, [MarshalAs(UnmanagedType.I4), Out] out int pFormat, [MarshalAs(UnmanagedType.I4), Out] out int ppData, [Out] [ComAliasName("Syravex.MediaCoreLib.ULONG_PTR")] out UIntPtr pCookie);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateAndReleaseOverlay([In] [ComAliasName("Syravex.MediaCoreLib.ULONG_PTR")] UIntPtr cookie);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void RepaintVideo();

    [DispId(1610678280)]
    long RelativePosition { [return: MarshalAs(UnmanagedType.I8)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// All three frame counts come back in one native call, unlike RelativePosition, which has its
    /// own getter.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetPresentStats([MarshalAs(UnmanagedType.I8)] out long pNumOfFramesDropped, [MarshalAs(UnmanagedType.I8)] out long pNumOfFramesShortened, [MarshalAs(UnmanagedType.I8)] out long pNumOfLateFrames);

  }

}

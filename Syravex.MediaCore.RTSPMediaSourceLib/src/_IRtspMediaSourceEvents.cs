/*
 * Describes the COM callback interface for disconnection, tour and quality notifications, with
 * strings passed as BSTRs, plus one delegate per callback with matching parameters for managed
 * event handlers.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

namespace Syravex.MediaCore.RTSPMediaSourceLib {
    /// <summary>
    /// The GUID binds this to its COM definition, and as an IUnknown vtable interface its method
    /// order must match the native one; reordering would send calls to the wrong slot.
    /// </summary>
    [ComImport(), SuppressUnmanagedCodeSecurity(), Guid("8EE47129-42DC-4DCE-9944-3EFDD1F9DC6B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _IRtspMediaSourceEvents {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnDisconnection(RtspDisconnectionReason reason, [MarshalAs(UnmanagedType.BStr)] string param1, [MarshalAs(UnmanagedType.BStr)] string param2);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnTourChanged([MarshalAs(UnmanagedType.BStr)] string resourceId, [MarshalAs(UnmanagedType.BStr)] string cameraName, [MarshalAs(UnmanagedType.BStr)] string virtualMatrixVideoSourceId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnQualityChanged([MarshalAs(UnmanagedType.BStr)] string props);
        /// <summary>
        /// Without a MarshalAs, this bool is marshalled as a COM VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnQualityChanged2(bool isFullQuality);
    }

    /// <summary>
    /// Hidden from COM; each delegate mirrors one interface method's parameters.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IRtspMediaSourceEvents_OnDisconnectionEventHandler(RtspDisconnectionReason reason, [MarshalAs(UnmanagedType.BStr)] string param1, [MarshalAs(UnmanagedType.BStr)] string param2);

    [ComVisible(false)]
    public delegate void _IRtspMediaSourceEvents_OnTourChangedEventHandler([MarshalAs(UnmanagedType.BStr)] string resourceId, [MarshalAs(UnmanagedType.BStr)] string cameraName, [MarshalAs(UnmanagedType.BStr)] string virtualMatrixVideoSourceId);
        
    [ComVisible(false)]
    public delegate void _IRtspMediaSourceEvents_OnQualityChangedEventHandler([MarshalAs(UnmanagedType.BStr)] string props);

    [ComVisible(false)]
    public delegate void _IRtspMediaSourceEvents_OnQualityChanged2EventHandler(bool isFullQuality);
}

/*
 * Configures a panamorphic lens view on the native side. Lens type, view type and camera position
 * can only be written, while quad-view state, supported view names, usable sub-views, border
 * rectangles and positions are read back. Sub-views are chosen by a short index, and absolute
 * positions are set by view name with four PTZPosition entries.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[Guid("26F5E7B2-4156-44E4-9631-56C6CD8A8B83")]
[SuppressUnmanagedCodeSecurity]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComImport()]
public interface IVMSPanamorphicLensSetting
{
    [DispId(1610678272)]
    string LensType { [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
    
    [DispId(1610678273)]
    string ViewType { [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
    
    [DispId(1610678274)]
    VMSPanamorphCameraPosition CameraPosition { [MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    [DispId(1610678275)]
    bool IsQuadView { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Arrives as a SAFEARRAY of BSTRs, which the marshaler turns into a managed string array.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
    string[] GetSupportedViewTypes();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool IsSubViewUsable([In] short view);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetBorderRectangle([In] short view, [In] int imageWidth, [In] int imageHeight, out int pX, out int pY, out int pWidth, out int pHeight);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetPosition([In] short view, [In] float pan, [In] float tilt, [In] float Zoom);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetAbsolutePosition([In][MarshalAs(UnmanagedType.BStr)] string viewName, [In][MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] PTZPosition[] PTZPosition);

    /// <summary>
    /// The caller supplies a four-element array, and [Out] lets the native side fill it in place.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetAbsolutePosition([MarshalAs(UnmanagedType.BStr)] out string pViewName,[Out][MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] PTZPosition[] PTZPosition);
}
}

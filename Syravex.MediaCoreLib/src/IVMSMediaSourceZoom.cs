/*
 * Zoom passes four float edges by reference, so the native side may rewrite any of them and
 * callers should read them back; UpdateTileSize passes a width and height as ints.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
[SuppressUnmanagedCodeSecurity]
[Guid("EA87E797-DAFD-4143-A8AF-583942277825")]
[ComImport()]
public interface IVMSMediaSourceZoom
{   
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Zoom([In, Out] ref float left, [In, Out] ref float top, [In, Out] ref float right, [In, Out] ref float bottom);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateTileSize([In] int _width, [In] int _height);
}
}

/*
 * Stores VARIANT values keyed either by Guid or by BSTR name, with set, get and existence checks
 * for each key form. Enumeration pairs GetPropertyCount with GetPropertyByIndex, which returns the
 * Guid, name and value of one entry per call. CopyTo hands the set another IVMSPropertySet.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[Guid("1E26CB90-9BA9-4E81-80E7-1AB19C824BB4")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[SuppressUnmanagedCodeSecurity]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
[ComImport()]
public interface IVMSPropertySet
{
    /// <summary>
    /// ref passes the Guid by pointer, as the native signature expects, while [In] keeps any change
    /// from being copied back.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetProperty([In] ref Guid guidBufferProperty, [In][MarshalAs(UnmanagedType.Struct)] object varProperty);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetPropertyByName([In][MarshalAs(UnmanagedType.BStr)] string bstrBufferPropertyName, [In][MarshalAs(UnmanagedType.Struct)] object varProperty);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetProperty([In] ref Guid guidBufferProperty);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetPropertyByName([In][MarshalAs(UnmanagedType.BStr)] string bstrBufferPropertyName);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    uint GetPropertyCount();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetPropertyByIndex([In] uint dwBufferPropertyIndex, out Guid pguidBufferProperty, [MarshalAs(UnmanagedType.BStr)] out string bstrBufferPropertyName, [MarshalAs(UnmanagedType.Struct)] out object pvarProperty);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    void CopyTo([In][MarshalAs(UnmanagedType.Interface)] IVMSPropertySet pPropSet);
    
    /// <summary>
    /// A bool return defaults to VARIANT_BOOL under COM interop.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool NamedPropertyExists([In][MarshalAs(UnmanagedType.BStr)] string bstrPropertyName);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    bool GUIDPropertyExists([In] ref Guid guidProperty);
}
}

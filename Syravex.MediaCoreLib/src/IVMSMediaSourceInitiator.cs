/*
 * Creates a media source from creation data and carries three settable values alongside it: a
 * framework type, a text reason tied to that type, and an application mode string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComImport()]
[Guid("79DF2997-B039-4853-9305-35D5E3CF5F61")]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
[SuppressUnmanagedCodeSecurity]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IVMSMediaSourceInitiator
{   
    /// <summary>
    /// The new IVMSMediaSource is the call's result; a failing HRESULT surfaces as a COMException
    /// rather than as a return code.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IVMSMediaSource Init([In, MarshalAs(UnmanagedType.Interface)] IVMSMediaSourceCreationData pCreationData);

    [DispId(1610678273)]
    VmsMediaFrameworkType MediaFrameworkType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In] set; }

    /// <summary>
    /// Strings cross as BSTRs in both directions.
    /// </summary>
    [DispId(1610678275)]
    string MediaFrameworkTypeDecisionReason { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }

    [DispId(1610678277)]
    string ApplicationMode { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
}
}

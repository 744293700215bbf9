/*
 * Wraps a native object that carries a read-only property set, which IVMSMediaSourceInitiator.Init
 * takes as its input when it creates a media source.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComImport()]
[SuppressUnmanagedCodeSecurity]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("8E81F755-4EAB-4AFA-983B-C101034F7F27")]
public interface IVMSMediaSourceCreationData
{
    [DispId(1610678272)]
    IVMSPropertySet PropertiesSet { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)] get; }
}
}

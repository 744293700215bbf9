/*
 * Sends one message object to the native source, marshaled as a VARIANT, so the object must be of
 * a type that converts to one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComImport()]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("32EDC420-4AE6-41C0-BF78-E0DEC58B7358")]
[SuppressUnmanagedCodeSecurity]
[TypeLibType((TypeLibTypeFlags.FNonExtensible))]
public interface IVMSMediaSourceMessages
{   
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SendMessage([In, MarshalAs(UnmanagedType.Struct)] object msg);
}
}

/*
 * Gives a native object a read-write name; the string crosses as a BSTR each way, so every get
 * builds a new managed string.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

[ComImport()]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("6C55CEC9-C707-499C-9E6D-2304E75CA6B4")]
[SuppressUnmanagedCodeSecurity]
public interface IVMSObject
{
    [DispId(1610678272)]
    string Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
}
}

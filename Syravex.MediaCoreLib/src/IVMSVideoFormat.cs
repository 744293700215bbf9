/*
 * Extends the media-format interface with video calls for a codec info blob, buffer allocator
 * requirements, conversion to a VMS_MEDIA_TYPE, comparison, cloning and ApplyChanges; declaration
 * order sets the vtable slots after the base members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib {

  [ComImport]
  [Guid("18CCD39F-3C14-11DB-B54E-0010C6BA3846")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [SuppressUnmanagedCodeSecurity]
  public interface IVMSVideoFormat : IVMSMediaFormat {
    /// <summary>
    /// The ref byte passes the address of the blob's first byte, so callers pass a reference to
    /// element zero of an array and give its length in BlobSize.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetCodecInfo([In] ref byte pbBlob, [In] uint BlobSize);

    /// <summary>
    /// Both arguments are in/out: the caller supplies the first byte of its buffer and a size, and
    /// the native side can write bytes and a new size back through them.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetCodecInfo([In] [Out] ref byte pbBlob, [In] [Out] ref uint pBlobSize);

    /// <summary>
    /// The allocator requirements property is declared as a pair of SpecialName methods, so C#
    /// calls set_ and get_ directly; the setter takes the struct by reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_AllocatorRequirements([In] ref VMSBufferAllocatorRequirements req);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    VMSBufferAllocatorRequirements get_AllocatorRequirements();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void get_AM_MEDIA([In] [Out] [ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);

    [MethodImpl(MethodImplOptions.InternalCall)]
    int Compare([In] [MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pOther);

    /// <summary>
    /// Clone returns the base IVMSMediaFormat type, so callers who need the video members cast the
    /// result back.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    IVMSMediaFormat Clone();

    [MethodImpl(MethodImplOptions.InternalCall)]
    int CompareMediaTypeAndReqs([In] ref VMSBufferAllocatorRequirements pReq, [In] [ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ApplyChanges();

  }

}

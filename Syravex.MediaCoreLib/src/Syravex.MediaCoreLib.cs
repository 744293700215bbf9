/*
 * Declares the managed side of a native media library's COM interop: creatable coclasses, enums
 * for integer codes, and structs whose layouts must match the native ones byte for byte. Managed
 * code creates a coclass with new, which calls CoCreateInstance with the class's Guid. Its extern
 * methods are then forwarded by the runtime to the COM object's interfaces. Structs cross the
 * boundary by value or by ref, so field order, Pack and Size decide every offset. The declarations
 * hold no state of their own; all state lives in the COM objects.
 */
namespace Syravex.MediaCoreLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Four 8-byte fields with Pack=8 give 32 bytes with no padding; reordering fields would shift
    /// the native offsets.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct LeakDetectionOptions
    {
        public long handleCount;
        public long gdiObjects;
        public long usersObjects;
        public long processMem;
    }

    /// <summary>
    /// TotalLogCategories (0x21 = 33) is one past the highest category,
    /// SyravexActiveXPlayerMessages (0x20). This fits a table indexed 0..32. A new category must
    /// take 0x21 and move the total up to stay below it.
    /// </summary>
    public enum LogCategory
    {
        /// <summary>
        /// Members are listed out of numeric order, but among the primary names each value 0
        /// through 0x20 appears exactly once, and default(LogCategory) is 0, UtilitiesMessages.
        /// </summary>
        AsyncMediaControl = 7,
        AudioEnhancmenetFilterMessages = 2,
        AutomationMessages = 15,
        BaseMediaControl = 5,
        DiagnosticsMessages = 0x1f,
        FileMediaSourceMessages = 0x1a,
        GroupMediaSourceMessages = 0x18,
        MediaGrabberFilterMessages = 4,
        MediaReaderMessages = 0x16,
        MediaSource = 8,
        MediaSourceFilterMessages = 1,
        MediaSourceLoader = 9,
        MediaStream = 10,
        NetworkingLibMessages = 12,
        NextivaMediaDecodersMessages = 0x13,
        NextivaMediaEncodersMessages = 20,
        NextivaRTSPLibMessages = 0x1d,
        NextivaRTSPProtocolMessages = 30,
        NextivaRTSPStreamConsumerMessages = 0x1c,
        NextivaSourceFilterMessages = 0x11,
        NextivaStreamConsumerMessages = 0x10,
        NextivaVideoControlMessages = 0x1b,
        ResizerFilterMessages = 0x15,
        RTPMediaReceiverLibMessages = 13,
        SyncMediaControl = 6,
        TimeShifterFilterMessages = 3,
        ToursMediaSourceMessages = 0x17,
        TotalLogCategories = 0x21,
        UtilitiesMessages = 0,
        SyravexActiveXPlayerMessages = 0x20,
        SyravexVideoRenderingMessages = 0x12,
        VideoPostProcessorFilterMessages = 0x19,
        VideoWindow = 11,
        VulcanStreamConsumerMessages = 14,

        // The names the media player's log bridge uses, each equal to the category above.
        Utilities = UtilitiesMessages,
        /// <summary>
        /// Since each alias shares a value, ToString or Enum.GetName may return either name, and
        /// Enum.GetValues yields that value once per name; to visit every category once, loop from
        /// 0 to TotalLogCategories - 1.
        /// </summary>
        MediaSourceFilter = MediaSourceFilterMessages,
        AudioEnhancementFilter = AudioEnhancmenetFilterMessages,
        TimeShifterFilter = TimeShifterFilterMessages,
        MediaGrabberFilter = MediaGrabberFilterMessages,
        NetworkingLib = NetworkingLibMessages,
        RTPMediaReceiver = RTPMediaReceiverLibMessages,
        VulcanStreamConsumer = VulcanStreamConsumerMessages,
        Automation = AutomationMessages,
        NextivaStreamConsumer = NextivaStreamConsumerMessages,
        SourceFilter = NextivaSourceFilterMessages,
        VideoRendering = SyravexVideoRenderingMessages,
        MediaDecoders = NextivaMediaDecodersMessages,
        MediaEncoders = NextivaMediaEncodersMessages,
        ResizerFilter = ResizerFilterMessages,
        MediaReader = MediaReaderMessages,
        ToursMediaSource = ToursMediaSourceMessages,
        GroupMediaSource = GroupMediaSourceMessages,
        VideoPostProcessorFilter = VideoPostProcessorFilterMessages,
        FileMediaSource = FileMediaSourceMessages,
        NextivaVideoControl = NextivaVideoControlMessages,
        NextivaRTSPStreamConsumer = NextivaRTSPStreamConsumerMessages,
        NextivaRTSPLib = NextivaRTSPLibMessages,
        NextivaRTSPProtocol = NextivaRTSPProtocolMessages,
        SyravexActiveXPlayer = SyravexActiveXPlayerMessages,
        DiagnosticMessage = DiagnosticsMessages
    }

    /// <summary>
    /// Numeric order does not follow severity: Info (-2147483646) is lowest, then Warning
    /// (-1073741821), Error (-1073741820), Debug (0) and Verbose (1073741825), so compare
    /// severities only for equality, never with &lt; or &gt;.
    /// </summary>
    public enum LogSeverity
    {
        CAT_DEBUG = 0,
        CAT_ERR = -1073741820,
        CAT_INFO = -2147483646,
        CAT_VRB = 0x40000001,
        CAT_WARN = -1073741821,

        // The names the media player's log bridge uses, each equal to the severity above.
        Error = CAT_ERR,
        Warning = CAT_WARN,
        Info = CAT_INFO,
        Verbose = CAT_VRB,
        /// <summary>
        /// Trace shares 0 with CAT_DEBUG, so default(LogSeverity) and any unset severity field read
        /// as Trace.
        /// </summary>
        Trace = CAT_DEBUG
    }

    /// <summary>
    /// ClassInterfaceType.None exposes no class interface, so callers work through the implemented
    /// interfaces; methods lack PreserveSig, so a failing HRESULT is thrown as an exception instead
    /// of being returned.
    /// </summary>
    [ComImport, SuppressUnmanagedCodeSecurity, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("DBC6D5D3-0714-4904-B02A-3B0C56F88B3E")]
    public class MfVmsSampleAllocatorClass : IVMSBufferAllocator, MfVmsSampleAllocator
    {
        /// <summary>
        /// The sample comes back through the out parameter as a COM interface reference wrapped by
        /// the runtime, not as a managed copy of the buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AllocateSample([In] uint Size, [MarshalAs(UnmanagedType.Interface)] out IVMSSample ppSample);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetVideoControlId([In] int videoControlId);
    }

    /// <summary>
    /// Seven 4-byte ints make a 28-byte struct with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), Guid("6A952B68-94BC-4745-930B-67A641953632")]
    public struct MotionVector
    {
        public int PosX;
        public int PosY;
        public int SizeX;
        public int SizeY;
        public int dX;
        public int dY;
        public int dZ;
    }

    /// <summary>
    /// Three 4-byte floats, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), Guid("DDE62A51-8E86-43F3-ACE4-3BC57FA1E016")]
    public struct PTZPosition
    {
        public float _pan;
        public float _tilt;
        public float _zoom;
    }

    /// <summary>
    /// Every code except Unknown is QoSCodes_Base plus an offset, e.g. FirstSampleArrived =
    /// 0x8004200 + 4 and IFrameDemand = 0x8004200 + 0xC8; Unknown is 0, the enum's default.
    /// </summary>
    public enum QoSCodes
    {
        QoSCode_BufferFlushRequest = 0x8004207,
        QoSCode_Disconnection = 0x8004201,
        QoSCode_FirstSampleArrived = 0x8004204,
        QoSCode_GraphBroke = 0x800420a,
        QoSCode_IFrameDemand = 0x80042c8,
        QoSCode_Message = 0x8004203,
        QoSCode_Recconnected = 0x8004202,
        QoSCode_RecordingStatusChanged = 0x800420b,
        QoSCode_ZoomApplied = 0x8004208,
        QoSCodes_Base = 0x8004200,
        QoSCodes_Unknown = 0
    }

    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct QoS_Message
    {
        /// <summary>
        /// UnmanagedType.Error marshals the int as an HRESULT-style error code.
        /// </summary>
        [MarshalAs(UnmanagedType.Error)] public int QoS_Code;
        /// <summary>
        /// UnmanagedType.Struct on an object field marshals it as a VARIANT, so it may carry any
        /// VARIANT-compatible value; null becomes VT_EMPTY.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)] public object ExtraData;
    }

    /// <summary>
    /// Three uints and a short take 14 bytes, but the struct aligns to 4, so its size is 16 with
    /// two trailing pad bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct SFrameSampleData
    {
        public uint FourCC;
        public uint Width;
        public uint Height;
        public short KeyFrame;
    }

    /// <summary>
    /// Two 8-byte fields, 16 bytes; nothing here enforces tStartTime &lt;= tEndTime.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct SMediaSourceMetaData
    {
        public long tStartTime;
        public long tEndTime;
    }

    /// <summary>
    /// There is no member for 0, so default(ThreadUsageHint) has no name and must be set
    /// explicitly.
    /// </summary>
    public enum ThreadUsageHint
    {
        LegacyThreadUsage = 4,
        MinimizeThreadUsage = 1,
        ThreadLessUsage = 2
    }

    /// <summary>
    /// 12 bytes; passed by ref to set_AllocatorRequirements and returned by value from
    /// get_AllocatorRequirements on the format classes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct VMSBufferAllocatorRequirements
    {
        public uint AvgSize;
        public uint MaxSize;
        public uint TotalSamples;
    }

    /// <summary>
    /// Two uints, 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct VMSBufferAllocatorStatus
    {
        public uint Total;
        public uint Free;
    }

    /// <summary>
    /// Each transitional state is one below its settled state: Stopping 0 and Stopped 1, Pausing 2
    /// and Paused 3, Starting 4 and Started 5; default(VMSControlState) is Stopping, not Stopped.
    /// </summary>
    public enum VMSControlState
    {
        Pausing = 2,
        Paused = 3,
        Starting = 4,
        Started = 5,
        Stopped = 1,
        Stopping = 0,

        // The names the media player's controls use, each equal to the state above.
        vmsControlState_Stopped = Stopped,
        /// <summary>
        /// Value 1 now has three names, so ToString on a stopped state may print any of them;
        /// compare values, not strings.
        /// </summary>
        VMSControlState_Stopped = Stopped,
        vmsControlState_TransitionToStop = Stopping,
        vmsControlState_Paused = Paused,
        vmsControlState_TransitionToPause = Pausing,
        vmsControlState_Played = Started,
        vmsControlState_TransitionToPlay = Starting
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("7E8758D9-DC45-4DA8-8DCB-C96BC4CB4518"), ClassInterface(ClassInterfaceType.None), SuppressUnmanagedCodeSecurity]
    public class VMSFtmAggregatorClass : IVMSFtmAggregator, VMSFtmAggregator
    {
        /// <summary>
        /// The DispId lets late-bound callers reach Aggregate through IDispatch with that dispatch
        /// id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
        public virtual extern void Aggregate([In] Guid clsid);
    }

    [ComImport, SuppressUnmanagedCodeSecurity, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("DE6880F1-4640-45A7-9535-D43BA1ED5D4E")]
    public class VMSGraphClockClass : IVMSMasterClock, VMSGraphClock
    {
        /// <summary>
        /// ComAliasName only records the native type name; managed callers see and pass plain
        /// 64-bit longs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Feedback([In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tClockTime, [In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tLate);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("BFFEEA94-3C32-11DB-B54E-0010C6BA3846"), TypeLibType(TypeLibTypeFlags.FCanCreate), SuppressUnmanagedCodeSecurity]
    public class VMSMediaAudioFormatClass : IVMSAudioFormat, VMSMediaAudioFormat
    {
        /// <summary>
        /// Without PreserveSig the int is the method's return value, not an HRESULT; failures
        /// surface as exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int Compare([In, MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pOther);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int CompareMediaTypeAndReqs([In] ref VMSBufferAllocatorRequirements pReq, [In, ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IVMSMediaFormat Clone();
        /// <summary>
        /// ref byte passes the address of a single byte, so the caller must pass the first element
        /// of a buffer, e.g. ref blob[0], with BlobSize no larger than blob.Length; the callee
        /// cannot see the managed array length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetCodecInfo([In] ref byte pbBlob, [In] uint BlobSize);
        /// <summary>
        /// Both arguments are in/out: the size goes in with the buffer and may be changed by the
        /// callee on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCodecInfo([In, Out] ref byte pbBlob, [In, Out] ref uint pBlobSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_AM_MEDIA([In, Out, ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_AllocatorRequirements([In] ref VMSBufferAllocatorRequirements req);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern VMSBufferAllocatorRequirements get_AllocatorRequirements();
        /// <summary>
        /// Read-only; the getter is forwarded to the COM object like the methods.
        /// </summary>
        public virtual extern Guid Codec { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), SuppressUnmanagedCodeSecurity, Guid("BFFEEA93-3C32-11DB-B54E-0010C6BA3846"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class VMSMediaVideoFormatClass : IVMSVideoFormat, VMSMediaVideoFormat
    {
        /// <summary>
        /// Adds ApplyChanges; the remaining members match the audio format class one for one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ApplyChanges();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int Compare([In, MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pOther);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int CompareMediaTypeAndReqs([In] ref VMSBufferAllocatorRequirements pReq, [In, ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
        [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IVMSMediaFormat Clone();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetCodecInfo([In] ref byte pbBlob, [In] uint BlobSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCodecInfo([In, Out] ref byte pbBlob, [In, Out] ref uint pBlobSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void get_AM_MEDIA([In, Out, ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_AllocatorRequirements([In] ref VMSBufferAllocatorRequirements req);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern VMSBufferAllocatorRequirements get_AllocatorRequirements();
        public virtual extern Guid Codec { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    /// <summary>
    /// ComSourceInterfaces takes a null-separated, null-terminated list of source interface names;
    /// subscribing to an event below attaches a managed sink to the COM object's connection point.
    /// </summary>
    [ComImport, Guid("EC6CC96B-32D9-4693-A44A-CB3374B43C64"), ComSourceInterfaces("Syravex.MediaCoreLib.IVMSModuleEventsCallback\0\0"), SuppressUnmanagedCodeSecurity, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class VMSModuleEventsClass : IVMSModuleEvents, VMSModuleEvents, IVMSModuleEventsCallback_Event
    {
        /// <summary>
        /// Dispatch ids 2 for shutdown and 1 for startup must match the native dispatch table.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void ProcessShutdown();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void ProcessStartup();
        public virtual extern event IVMSModuleEventsCallback_OnProcessStartupEventHandler OnProcessStartup;
        public virtual extern event IVMSModuleEventsCallback_OnProcessShutdownEventHandler OnProcessShutdown;
    }

    /// <summary>
    /// Wall is 0, so default(VMSPanamorphCameraPosition) is Wall.
    /// </summary>
    public enum VMSPanamorphCameraPosition
    {
        VMSPanamorphCameraPosition_Ceiling = 1,
        VMSPanamorphCameraPosition_Ground = 2,
        VMSPanamorphCameraPosition_Wall = 0
    }

    /// <summary>
    /// With Pack=4 the offsets are: majortype 0, subtype 16, the three ints at 32, 36 and 40,
    /// formattype 44, pUnk 60. On 64-bit that makes cbFormat 68, pbFormat 72 and a size of 80; on
    /// 32-bit it makes cbFormat 64, pbFormat 68 and a size of 72.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), Guid("BC823CBA-9F9E-43FB-B6AE-01AD26AB2914"), ComConversionLoss]
    public struct VMS_MEDIA_TYPE
    {
        public Guid majortype;
        public Guid subtype;
        public int bFixedSizeSamples;
        public int bTemporalCompression;
        public uint lSampleSize;
        public Guid formattype;
        /// <summary>
        /// Marshaled as an IUnknown pointer; on the managed side it is a runtime-wrapped COM object
        /// or null.
        /// </summary>
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pUnk;
        public uint cbFormat;
        /// <summary>
        /// A raw pointer to cbFormat bytes; read it with Marshal.Copy into a byte array of that
        /// length, since nothing here owns or frees that memory.
        /// </summary>
        [ComConversionLoss]
        public IntPtr pbFormat;
    }

    /// <summary>
    /// DirectShow is 0, so it is the default value.
    /// </summary>
    public enum VmsMediaFrameworkType
    {
        DirectShow = 0,
        MediaFoundation = 1
    }

    /// <summary>
    /// fContext at 0 and the 4-byte union at 4 give 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _RemotableHandle
    {
        public int fContext;
        public __MIDL_IWinTypes_0009 u;
    }

    /// <summary>
    /// Both fields start at offset 0 and share the same 8 bytes; on little-endian hardware hInproc
    /// reads the low 32 bits of hInproc64.
    /// </summary>
    [ComConversionLoss, StructLayout(LayoutKind.Explicit, Pack=8, Size=8)]
    public struct __MIDL_IWinTypes_0007
    {
        [FieldOffset(0)]
        public int hInproc;
        [FieldOffset(0)]
        public long hInproc64;
    }

    /// <summary>
    /// hInproc and hRemote overlap in the same 4 bytes, so writing one overwrites the other.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack=4, Size=4)]
    public struct __MIDL_IWinTypes_0009
    {
        [FieldOffset(0)]
        public int hInproc;
        [FieldOffset(0)]
        public int hRemote;
    }

    /// <summary>
    /// Four ints take offsets 0 to 15, the two ushorts 16 and 18, cbSize 20 and pBuffer 24. The
    /// size is 28 bytes on 32-bit and 32 on 64-bit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), ComConversionLoss]
    public struct _userBITMAP
    {
        public int bmType;
        public int bmWidth;
        public int bmHeight;
        public int bmWidthBytes;
        public ushort bmPlanes;
        public ushort bmBitsPixel;
        public uint cbSize;
        [ComConversionLoss]
        public IntPtr pBuffer;
    }

    /// <summary>
    /// The union holds a long, so with Pack=8 it lands at offset 8 after fContext, for a total size
    /// of 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _userHBITMAP
    {
        public int fContext;
        public __MIDL_IWinTypes_0007 u;
    }

    /// <summary>
    /// Width is right - left and height is bottom - top, e.g. left 10 and right 110 give 100.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Same fields, order and packing as VMS_MEDIA_TYPE, so a value converts between the two by
    /// copying each field; the layout rules above apply here too.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), ComConversionLoss]
    public struct tag_VMS_MEDIA_TYPE
    {
        public Guid majortype;
        public Guid subtype;
        public int bFixedSizeSamples;
        public int bTemporalCompression;
        public uint lSampleSize;
        public Guid formattype;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pUnk;
        public uint cbFormat;
        [ComConversionLoss]
        public IntPtr pbFormat;
    }
}

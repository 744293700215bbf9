/*
 * Connects a COM media component to .NET. A sink helper receives native process startup and
 * shutdown callbacks and forwards each one to a delegate it holds. An event provider finds a
 * connection point on a COM container the first time a handler is added. It then advises one new
 * sink per added handler and unadvises that sink on removal, releasing the connection point once
 * its last sink goes. Enums and a struct carry the integer values native code expects, and the
 * ComImport interfaces declare the vtable layouts of native logger, buffer, sample, format,
 * allocator, clock and playback objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Syravex.MediaCoreLib
{
	/// <summary>
	/// Sink object handed to IConnectionPoint.Advise. The provider sets only one of the two
	/// delegates on each helper, so a helper created for startup ignores shutdown callbacks and the
	/// reverse. ClassInterfaceType.None exposes only the callback interface to COM.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class IVMSModuleEventsCallback_SinkHelper : IVMSModuleEventsCallback
	{
		/// <summary>
		/// A null delegate means this helper is not subscribed to that event, and the matching
		/// callback does nothing.
		/// </summary>
		public IVMSModuleEventsCallback_OnProcessStartupEventHandler m_OnProcessStartupDelegate;
		public IVMSModuleEventsCallback_OnProcessShutdownEventHandler m_OnProcessShutdownDelegate;
		/// <summary>
		/// Cookie returned by Advise. It stays 0 until the provider assigns it, and remove passes
		/// it to Unadvise to detach exactly this sink.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Called from native code. The null check keeps a shutdown-only helper from throwing when
		/// a startup callback arrives.
		/// </summary>
		public void OnProcessStartup()
		{
			if (null != m_OnProcessStartupDelegate)
			{
				m_OnProcessStartupDelegate();
			}
		}

		public void OnProcessShutdown()
		{
			if (null != m_OnProcessShutdownDelegate)
			{
				m_OnProcessShutdownDelegate();
			}
		}

		/// <summary>
		/// Internal, so only the provider in this assembly creates helpers. It starts with no
		/// cookie and no handlers.
		/// </summary>
		internal IVMSModuleEventsCallback_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnProcessStartupDelegate = null;
			m_OnProcessShutdownDelegate = null;
		}
	}

	internal sealed partial class IVMSModuleEventsCallback_EventProvider : IVMSModuleEventsCallback_Event, IDisposable
	{
		/// <summary>
		/// One helper per successful add. It is null before the first add and again after the last
		/// matching remove, and both remove methods treat null as a no-op.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// The add methods use null here as the signal to run Init. The remove path sets it back to
		/// null after releasing it.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Weak, so the provider does not keep the COM container alive. Init reads Target, so the
		/// container must still be reachable when the first handler is added.
		/// </summary>
		private System.WeakReference m_wkConnectionPointContainer;
		/// <summary>
		/// Runs only under the lock, from an add method, while no connection point is held. It
		/// finds the connection point for the callback interface and starts a fresh helper list,
		/// replacing any earlier list.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPointContainer connectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) m_wkConnectionPointContainer.Target;
			System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
			// Guid's byte-array constructor reads the first three fields little-endian, so this
			// byte order does not match the usual string form and must not be rearranged.
			Guid g = new Guid(new byte[] {(byte)0x75, (byte)0x20, (byte)0x8D, (byte)0xF9, (byte)0xB8, (byte)0x00, (byte)0x7C, (byte)0x43, (byte)0x98, (byte)0x98, (byte)0x7F, (byte)0xC7, (byte)0x5F, (byte)0xB7, (byte)0x24, (byte)0xB9});
			connectionPointContainer.FindConnectionPoint(ref g, out pCP);
			m_ConnectionPoint = pCP;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Every call creates and advises a new helper, even for a handler already added. Adding
		/// the same handler twice therefore makes each native callback invoke it twice, and
		/// removing it once leaves one registration in place.
		/// </summary>
		public void add_OnProcessStartup(IVMSModuleEventsCallback_OnProcessStartupEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				// The ref lockTaken overload lets the finally block release the monitor only if it
				// was actually acquired.
				System.Threading.Monitor.Enter(this, ref lockTaken);

				if (null == m_ConnectionPoint)
				{
					Init();
				}

				IVMSModuleEventsCallback_SinkHelper helper = new IVMSModuleEventsCallback_SinkHelper();
				int cookie = 0;
				// If Advise throws, the helper is never stored, so the list holds only helpers
				// that really hold a cookie.
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;

				helper.m_OnProcessStartupDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Scans from the start for the first helper whose startup delegate equals the handler.
		/// Only that one helper is removed and unadvised. If nothing matches, or the list is null,
		/// nothing changes.
		/// </summary>
		public void remove_OnProcessStartup(IVMSModuleEventsCallback_OnProcessStartupEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);

				if (null != m_aEventSinkHelpers)
				{
					// This count is taken before any removal. The loop breaks right after
					// RemoveAt, so the stale count is never used to index the shortened list.
					int numEventSinkHelpers = m_aEventSinkHelpers.Count;
					int i = 0;
					if (0 < numEventSinkHelpers)
					{
						do
						{
							IVMSModuleEventsCallback_SinkHelper helper = (IVMSModuleEventsCallback_SinkHelper)m_aEventSinkHelpers[i];
							if ((null != helper.m_OnProcessStartupDelegate) && helper.m_OnProcessStartupDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(i);
								// Unadvise comes after RemoveAt. If it throws, the helper is
								// already gone from the list, and the connection point is not
								// released.
								m_ConnectionPoint.Unadvise(helper.m_dwCookie);

								// The count here is still the size before removal. With 2 helpers
								// it gives 1 < 2, so the rest stay advised. With 1 helper the test
								// fails and the connection is torn down.
								if (1 < numEventSinkHelpers)
								{
									break;
								}

								// Releasing the connection point and nulling both fields returns
								// the provider to its initial state, so the next add calls Init
								// again.
								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
								break;
							}

							++i;
						}while (i < numEventSinkHelpers);
					}

				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same sequence as add_OnProcessStartup, but the new helper carries only the shutdown
		/// delegate.
		/// </summary>
		public void add_OnProcessShutdown(IVMSModuleEventsCallback_OnProcessShutdownEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);

				if (null == m_ConnectionPoint)
				{
					Init();
				}

				IVMSModuleEventsCallback_SinkHelper helper = new IVMSModuleEventsCallback_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(helper, out cookie);
				helper.m_dwCookie = cookie;

				helper.m_OnProcessShutdownDelegate = handler;

				m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same algorithm as remove_OnProcessStartup, but it matches only on the shutdown delegate.
		/// The two remove methods share one list and one connection point, so the last removal of
		/// either kind releases the connection.
		/// </summary>
		public void remove_OnProcessShutdown(IVMSModuleEventsCallback_OnProcessShutdownEventHandler handler)
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);

				if (null != m_aEventSinkHelpers)
				{
					int numEventSinkHelpers = m_aEventSinkHelpers.Count;
					int i = 0;
					if (0 < numEventSinkHelpers)
					{
						do
						{
							IVMSModuleEventsCallback_SinkHelper helper = (IVMSModuleEventsCallback_SinkHelper)m_aEventSinkHelpers[i];
							if ((null != helper.m_OnProcessShutdownDelegate) && helper.m_OnProcessShutdownDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(i);
								m_ConnectionPoint.Unadvise(helper.m_dwCookie);

								if (1 < numEventSinkHelpers)
								{
									break;
								}

								Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
								break;
							}

							++i;
						}while (i < numEventSinkHelpers);
					}

				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// The cast throws InvalidCastException if cpc does not implement
		/// IConnectionPointContainer. No COM work happens until the first handler is added.
		/// </summary>
		public IVMSModuleEventsCallback_EventProvider(Object cpc)
		{
			m_wkConnectionPointContainer = new System.WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)cpc, false);
		}
		/// <summary>
		/// SuppressFinalize after the explicit cleanup keeps the finalizer from repeating it.
		/// </summary>
		public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }
	}

	/// <summary>
	/// Values go to native code as plain ints, so they must keep their numeric values.
	/// </summary>
	public enum DeblockingFilters : int
	{
		DeblockingFilter_NoDeblocking = 0,
		DeblockingFilter_Dithering = 1,
		DeblockingFilter_Complex_Deblocking = 2
	}

	/// <summary>
	/// Values start at 1, not 0, so default(DecodingModes) matches no named member.
	/// </summary>
	public enum DecodingModes : int
	{
		DecodingModes_AllSamples = 1,
		DecodingModes_KeyFrameOnly = 2,
		/// <summary>
		/// The media player's name for KeyFrameOnly: decode I-frames only.
		/// </summary>
		VVSKF_I_FRAMES = DecodingModes_KeyFrameOnly
	}

	/// <summary>
	/// The low four bits select the algorithm, and DeinterlacingMode_AlgorithmMask (15) extracts
	/// them. DecodeOneFieldOnly (16) lies outside the mask and can be ORed in. For example, 16 | 8
	/// = 24, and 24 &amp; 15 = 8, which is Advanced.
	/// </summary>
	public enum DeinterlacingModes : int
	{
		DeinterlacingMode_Disabled = 1,
		DeinterlacingMode_Simple = 2,
		DeinterlacingMode_CopyField = 4,
		DeinterlacingMode_Advanced = 8,
		DeinterlacingMode_AlgorithmMask = 15,
		DeinterlacingMode_DecodeOneFieldOnly = 16
	}

	/// <summary>
	/// The bits combine as MiniDump 1, FullDump 2, GenerateReport 4 and Silent 8, and every
	/// combined member is a sum of these. For example, FullDumpAndReportSilent = 2 + 4 + 8 = 14.
	/// The enum has no [Flags] attribute, so ToString of an unnamed combination prints a number.
	/// </summary>
	public enum DumpCreationOptions : int
	{
		NoDump = 0,
		MiniDump = 1,
		FullDump = 2,
		GenerateReport = 4,
		Silent = 8,
		MiniDumpSilent = 9,
		FullDumpSilent = 10,
		FullDumpAndReport = 6,
		MiniDumpAndReport = 5,
		FullDumpAndReportSilent = 14,
		MiniDumpAndReportSilent = 13
	}

	/// <summary>
	/// Two 4-byte ints laid out in order with Pack=4, giving 8 bytes that must match the native
	/// struct.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	public struct HangDetectionOptions
	{
		public int firstTimeout;
		public int secondTimeout;
	}

	/// <summary>
	/// None of these interfaces uses PreserveSig, so a failing HRESULT from native code surfaces as
	/// an exception. The last parameter or return value is the HRESULT's out value. Slot order
	/// follows declaration order after IUnknown's three methods.
	/// </summary>
	[ComImport()]
	[Guid("B1F3303B-2217-4E05-B699-2C7793D2BE4B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SuppressUnmanagedCodeSecurity()]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	public interface IExternalLogger
	{
		/// <summary>
		/// Strings go over as BSTRs. The line number travels as an unsigned 32-bit value.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Print([In] LogCategory nCategory, [In] LogSeverity nSeverity, [In, MarshalAs(UnmanagedType.BStr)] string vSourceFileName, [In] uint vSourceLineNumber, [In, MarshalAs(UnmanagedType.BStr)] string szFormattedText);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void IsPrintable([In] LogCategory nCategory, [In] LogSeverity nSeverity, out bool pRetVal);
	}

	[ComImport()]
	[Guid("045FA593-8799-42B8-BC8D-8968C6453507")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SuppressUnmanagedCodeSecurity()]
	[ComConversionLoss()]
	public interface IMFMediaBuffer
	{
		/// <summary>
		/// Lock must be balanced by Unlock. The current length set through SetCurrentLength is read
		/// back by GetCurrentLength, and GetMaxLength reports the capacity.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Lock([Out] IntPtr ppbBuffer, out uint pcbMaxLength, out uint pcbCurrentLength);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Unlock();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetCurrentLength(out uint pcbCurrentLength);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetCurrentLength([In] uint cbCurrentLength);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetMaxLength(out uint pcbMaxLength);
	}

	[ComImport()]
	[Guid("AD1493E6-EAA8-4F33-9189-38C7D68F1E92")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IMfVmsSample
	{
		/// <summary>
		/// Returns the sample's buffer as a COM interface, or throws on a failing HRESULT.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IMFMediaBuffer GetBuffer();
	}

	/// <summary>
	/// COM interop does not inherit vtable slots from a base interface, so the base methods are
	/// declared again here in the same order. Reordering them would route calls to the wrong native
	/// method.
	/// </summary>
	[ComImport()]
	[Guid("18CCD39D-3C14-11DB-B54E-0010C6BA3846")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSAudioFormat : IVMSMediaFormat
	{
		/// <summary>
		/// Pass the first element of a byte array by ref, with the array length as BlobSize, so the
		/// native side sees a contiguous blob.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetCodecInfo([In] ref byte pbBlob, [In] uint BlobSize);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetCodecInfo([In, Out] ref byte pbBlob, [In, Out] ref uint pBlobSize);
		/// <summary>
		/// Declared as methods rather than a property, so callers call set_ and get_ directly.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		void set_AllocatorRequirements([In] ref VMSBufferAllocatorRequirements req);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		VMSBufferAllocatorRequirements get_AllocatorRequirements();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void get_AM_MEDIA([In, Out] [ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int Compare([In, MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pOther);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IVMSMediaFormat Clone();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int CompareMediaTypeAndReqs([In] ref VMSBufferAllocatorRequirements pReq, [In, ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
	}

	[ComImport()]
	[Guid("643AE722-BA8D-42F7-ADF0-430DD5AD3047")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SuppressUnmanagedCodeSecurity()]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	public interface IVMSBufferAllocator
	{
		/// <summary>
		/// Size is an unsigned byte count, and the new sample comes back through the out parameter.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AllocateSample([In] uint Size, [Out, MarshalAs(UnmanagedType.Interface)] out IVMSSample ppSample);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetVideoControlId([In] int videoControlId);
	}

	[ComImport()]
	[Guid("1427AD1B-1237-4013-8918-448CC704F006")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSBufferAllocatorEvents
	{
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SampleBuffered();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SampleReleased();
	}

	[ComImport()]
	[Guid("10DAAFE4-74B3-4696-B0A2-766E3B6669DD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSCodecDetector
	{
		/// <summary>
		/// The managed array is marshaled as a SAFEARRAY of VT_UI1, so the native side receives its
		/// own bounds and length.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DetectVideo([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=(VarEnum.VT_UI1))] byte[] Buffer, out SFrameSampleData pSampleData);
	}

	[ComImport()]
	[Guid("8A1F3CC1-0B97-4285-BE2E-E6F8D7B6156A")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSFtmAggregator
	{
		/// <summary>
		/// Takes the class id by value and belongs to a dual interface, so it can also be reached
		/// by DispId through IDispatch.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(0x60020000)]
		void Aggregate([In] System.Guid clsid);
	}

	[ComImport()]
	[Guid("09BE86DC-FE21-4F66-93AB-A47A8A86B2C1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSLiveClock
	{
		/// <summary>
		/// tTime is passed by ref, so callers must supply a variable rather than a literal. The
		/// converted value comes back in pNtp.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ConvertTimestampToNtpTime([In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] ref long tTime, [ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] out long pNtp);
	}

	[ComImport()]
	[Guid("03879CE2-1920-42F6-B0BE-F6F329D88E45")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSMasterClock
	{
		/// <summary>
		/// Both timestamps go by value, in the order clock time, then lateness.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Feedback([In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tClockTime, [In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tLate);
	}

	[ComImport()]
	[Guid("6999BFB8-50EB-4CD4-8872-C0D9B3834FFE")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSMediaControl
	{
		/// <summary>
		/// Property accessors take vtable slots in declaration order: get then set of Position, get
		/// then set of Rate, get of State, then Start, Pause and Stop.
		/// </summary>
		[DispId(0x60010000)]
		[ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
		long Position
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
			get;
			[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")]
			set;
		}
		[DispId(0x60010002)]
		double Rate
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}
		[DispId(0x60010004)]
		VMSControlState State
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Start();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Pause();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Stop();
	}

	[ComImport()]
	[Guid("1AF9B2B2-37DD-492E-9241-8B8399D0E5A4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSMediaControlEvents
	{
		/// <summary>
		/// Each pair reports a change before and after it happens: SeekingStarted and SeekedTo,
		/// RateChanging and RateChanged, StateChanging and StateChanged.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SeekingStarted([In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tTime);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SeekedTo([In, ComAliasName("Syravex.MediaCoreLib.TIMESTAMP")] long tTime);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RateChanging([In] double dRate);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RateChanged([In] double dRate);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void StateChanging([In] VMSControlState NewState);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void StateChanged([In] VMSControlState NewState);
	}

	[ComImport()]
	[Guid("319B4CEA-AC6C-476A-BE0F-D25081A6BC0C")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible)]
	[SuppressUnmanagedCodeSecurity()]
	public interface IVMSMediaControlFrameStepping
	{
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void StepForward([In] int frameCount);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void StepBackward([In] int frameCount);
		/// <summary>
		/// The pointer-sized cookie returned here identifies the stepping operation and is the
		/// value EndStepFrames expects.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BeginStepFrames([In] int frameCount, [ComAliasName("Syravex.MediaCoreLib.ULONG_PTR")] out UIntPtr pCookie);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EndStepFrames([In, ComAliasName("Syravex.MediaCoreLib.ULONG_PTR")] UIntPtr cookie);
	}

	/// <summary>
	/// ComConversionLoss marks members whose native signature could not be fully described in
	/// managed form.
	/// </summary>
	[ComImport()]
	[Guid("18CCD39C-3C14-11DB-B54E-0010C6BA3846")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[SuppressUnmanagedCodeSecurity()]
	[ComConversionLoss()]
	public interface IVMSMediaFormat
	{
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetCodecInfo([In] ref byte pbBlob, [In] uint BlobSize);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetCodecInfo([In, Out] ref byte pbBlob, [In, Out] ref uint pBlobSize);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		void set_AllocatorRequirements([In] ref VMSBufferAllocatorRequirements req);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[SpecialName]
		VMSBufferAllocatorRequirements get_AllocatorRequirements();
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void get_AM_MEDIA([In, Out] [ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int Compare([In, MarshalAs(UnmanagedType.Interface)] IVMSMediaFormat pOther);
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IVMSMediaFormat Clone();
		/// <summary>
		/// Returns an int result rather than throwing for a mismatch; only a failing HRESULT raises
		/// an exception.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int CompareMediaTypeAndReqs([In] ref VMSBufferAllocatorRequirements pReq, [In, ComAliasName("Syravex.MediaCoreLib.VMS_MEDIA_TYPE")] ref VMS_MEDIA_TYPE pmt);
		/// <summary>
		/// The codec GUID of the format (its media subtype). Last slot, after the members above.
		/// </summary>
		Guid Codec
		{
			[MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
		}
	}
}

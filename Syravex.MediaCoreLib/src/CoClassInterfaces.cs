using System.Runtime.InteropServices;

namespace Syravex.MediaCoreLib
{
	/// <summary>
	/// Coclass interface of VMSFtmAggregatorClass. It carries the IID of its default interface,
	/// IVMSFtmAggregator, so creating it through CoClass yields the class.
	/// </summary>
	[ComImport]
	[Guid("8A1F3CC1-0B97-4285-BE2E-E6F8D7B6156A")]
	[CoClass(typeof(VMSFtmAggregatorClass))]
	public interface VMSFtmAggregator : IVMSFtmAggregator
	{
	}

	/// <summary>
	/// Coclass interface of VMSGraphClockClass, whose default interface is IVMSMasterClock.
	/// </summary>
	[ComImport]
	[Guid("03879CE2-1920-42F6-B0BE-F6F329D88E45")]
	[CoClass(typeof(VMSGraphClockClass))]
	public interface VMSGraphClock : IVMSMasterClock
	{
	}

	/// <summary>
	/// Coclass interface of VMSMediaAudioFormatClass, whose default interface is IVMSAudioFormat.
	/// </summary>
	[ComImport]
	[Guid("18CCD39D-3C14-11DB-B54E-0010C6BA3846")]
	[CoClass(typeof(VMSMediaAudioFormatClass))]
	public interface VMSMediaAudioFormat : IVMSAudioFormat
	{
	}

	/// <summary>
	/// Coclass interface of VMSMediaVideoFormatClass, whose default interface is IVMSVideoFormat.
	/// </summary>
	[ComImport]
	[Guid("18CCD39F-3C14-11DB-B54E-0010C6BA3846")]
	[CoClass(typeof(VMSMediaVideoFormatClass))]
	public interface VMSMediaVideoFormat : IVMSVideoFormat
	{
	}

	/// <summary>
	/// Coclass interface of VMSModuleEventsClass: its default interface IVMSModuleEvents, plus the
	/// managed events of its source interface IVMSModuleEventsCallback.
	/// </summary>
	[ComImport]
	[Guid("03241CB0-6A6C-4203-ADDD-9231AAB7EEE1")]
	[CoClass(typeof(VMSModuleEventsClass))]
	public interface VMSModuleEvents : IVMSModuleEvents, IVMSModuleEventsCallback_Event
	{
	}

	/// <summary>
	/// Coclass interface of MfVmsSampleAllocatorClass, whose default interface is
	/// IVMSBufferAllocator.
	/// </summary>
	[ComImport]
	[Guid("643AE722-BA8D-42F7-ADF0-430DD5AD3047")]
	[CoClass(typeof(MfVmsSampleAllocatorClass))]
	public interface MfVmsSampleAllocator : IVMSBufferAllocator
	{
	}
}

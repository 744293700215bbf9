using System.Runtime.InteropServices;

namespace Syravex.MediaCoreLib
{
	/// <summary>
	/// Managed events of the IVMSModuleEventsCallback source interface. The runtime routes
	/// subscriptions on a COM object to IVMSModuleEventsCallback_EventProvider, which advises one
	/// sink per handler on the object's connection point.
	/// </summary>
	[ComEventInterface(typeof(IVMSModuleEventsCallback), typeof(IVMSModuleEventsCallback_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface IVMSModuleEventsCallback_Event
	{
		/// <summary>
		/// Raised when the media core reports the process start.
		/// </summary>
		event IVMSModuleEventsCallback_OnProcessStartupEventHandler OnProcessStartup;

		/// <summary>
		/// Raised when the media core reports the process shutdown.
		/// </summary>
		event IVMSModuleEventsCallback_OnProcessShutdownEventHandler OnProcessShutdown;
	}
}

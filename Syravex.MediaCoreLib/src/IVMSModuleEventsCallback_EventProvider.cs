using System.Runtime.InteropServices;

namespace Syravex.MediaCoreLib
{
	/// <summary>
	/// The events of IVMSModuleEventsCallback_Event, bound to the add_/remove_ methods of the
	/// provider, and the clean-up that Dispose runs.
	/// </summary>
	internal sealed partial class IVMSModuleEventsCallback_EventProvider
	{
		event IVMSModuleEventsCallback_OnProcessStartupEventHandler IVMSModuleEventsCallback_Event.OnProcessStartup
		{
			add { add_OnProcessStartup(value); }
			remove { remove_OnProcessStartup(value); }
		}

		event IVMSModuleEventsCallback_OnProcessShutdownEventHandler IVMSModuleEventsCallback_Event.OnProcessShutdown
		{
			add { add_OnProcessShutdown(value); }
			remove { remove_OnProcessShutdown(value); }
		}

#pragma warning disable 465 // Dispose calls this by name; it is not the runtime finalizer.
		/// <summary>
		/// Unadvises every sink still registered and releases the connection point, so the next add
		/// runs Init again.
		/// </summary>
		public void Finalize()
#pragma warning restore 465
		{
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this, ref lockTaken);

				if (null != m_ConnectionPoint)
				{
					foreach (IVMSModuleEventsCallback_SinkHelper helper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}

					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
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
	}
}

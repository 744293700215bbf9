/*
 * Fetches the monitor list from the business logic service and stores it on the monitor
 * controller. StartTask simply runs DoTask, which can also be called directly, and EndTask does
 * nothing. A failure is published and swallowed before the assignment, so the controller keeps its
 * earlier list.
 */
using System;
using System.Collections;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using IMonitor = Syravex.VideoSolutions.Business.Services.Common.IMonitor;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
	class FetchMonitorsTask : Task
	{
		#region Keys
		private enum Keys
		{
			Monitors
		}
		#endregion Keys

		public FetchMonitorsTask()
		{
		}

		public override void StartTask(ref Hashtable map)
		{
			DoTask();
		}

		public override void EndTask(ref Hashtable map, Exception e)
		{
		}

		/// <summary>
		/// Fetches all monitors using an empty group filter and replaces the controller's monitor
		/// list. Exceptions are published and never rethrown.
		/// </summary>
		public static void DoTask()
		{
			try
			{
            PerfWrapper perfWrapper = new PerfWrapper(GlobalLogManager.GetClassLogger(), "Fetch Monitors Task");

            // The service object is cast to the monitor interface on the next line, so a service
            // without that interface throws an InvalidCastException, which is caught below.
            IService service = (IService)ServiceFactory.GetService(typeof(IService), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
            DataObject[] monitors = ((IMonitor)service).GetMonitorGroup("");

            MonitorController.Instance.Monitors = monitors;

            // Reached only on success; a thrown call leaves the timer unstopped.
            perfWrapper.Stop();
			}
			catch(Exception e)
			{
				UIExceptionManager.PublishNow(null, e);
			}
		}
	}
}

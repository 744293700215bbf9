/*
 * Loads every camera from the business logic service and stores the array on the camera
 * controller, timing the fetch; the task hooks just call the static routine.
 */
using System;
using System.Collections;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using ICamera = Syravex.VideoSolutions.Business.Services.Common.ICamera;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
	class FetchCamerasTask : Task
	{
        private static IExtendedLog m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetClassLogger();

		
        #region Keys
        private enum Keys
        {
            Cameras
        }
        #endregion Keys

		public FetchCamerasTask()
		{
		}

		/// <summary>
		/// The map is not used; the fetch runs synchronously here.
		/// </summary>
		public override void StartTask(ref Hashtable map)
		{
			DoTask();
		}

		public override void EndTask(ref Hashtable map, Exception e)
		{

		}

		public static void DoTask()
		{
            try
            {
                PerfWrapper perfWrapper = new PerfWrapper(GlobalLogManager.GetClassLogger(), "Fetch Cameras Task");

                IService service = (IService)ServiceFactory.GetService(typeof(IService), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
                DataObject[] cameras = ((ICamera)service).GetCameraGroup("");

                // Replaces the controller's camera array in one assignment, and only after the
                // fetch has succeeded.
                CameraController.Instance.Cameras = cameras;
                perfWrapper.Stop();
            }
            catch (Exception ex)
            {
                // Failures are published and swallowed, so the previous camera array stays in
                // place and the timing is never stopped.
                UIExceptionManager.PublishNow(null, ex);
            }
		}
	}
}

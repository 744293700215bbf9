/*
 * Gives PTZ services a shared, per-camera cache of PTZ managers. The cache lives in the injected
 * WorkItem's State under PtzManagersDictionary, so every service on that work item sees the same
 * managers. GetPtzManagerSync fills it on a miss by asking the camera's site through a multi-site
 * dispatcher, then announces the new manager with a global event. WorkItem and PtzState are both
 * supplied through CompositeUI's ServiceDependency injection.
 */
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Ptz.Interfaces;
using Syravex.Video.Modules.Ptz.Constants;
using Syravex.Video.Modules.Infrastructure.Interface;
using System.Diagnostics;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using System;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.Services
{
	public class PtzServiceBase
	{
		#region Members

		protected WorkItem m_WorkItem;
		protected IPtzStateService m_PtzStateService;

        /// <summary>
        /// PTZ Manager to be used when we configure or interact with PTZ devices
        /// </summary>

        protected Infrastructure.Interface.Helpers.SynchronizedDictionary<IReviewCamera, IPtzManager> PtzManagers
        {
            // Null if the State entry is missing or of another type; the dictionary is only read
            // here, never created.
            get { return WorkItem.State["PtzManagersDictionary"] as Infrastructure.Interface.Helpers.SynchronizedDictionary<IReviewCamera, IPtzManager>; }
        }

        /// <summary>
        /// A cached manager returns at once. On a miss it translates the camera into the SDK camera
        /// type, asks the camera's site for the manager, waits with a limit of 3000 and reads
        /// result 0. Only a non-null manager is cached and announced, so a null outcome is retried
        /// on the next call; any exception is logged and null is returned.
        /// </summary>
        protected IPtzManager GetPtzManagerSync(IReviewCamera camera)
        {
            if (PtzManagers.ContainsKey(camera))
            {
                return PtzManagers[camera];
            }

            try
            {
                // The dispatcher and helper are held in locals, so each call uses its own dispatcher.
                MultiSiteHelper multiSiteManager = m_WorkItem.RootWorkItem.State["MultiSiteManager"] as MultiSiteHelper;
                ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - GetPtzCameraManager");
                ExecutionDispatcher<ICameraManager> dispatcher = multiSiteManager.CreateExecutionDispatcher<ICameraManager>(new string[] { camera.SiteID }, MultiSiteExecutionMode.SingleConnection);

                IEntityTranslatorService svcEntity = ReviewHelper.Instance.WorkItem.Services.Get<IEntityTranslatorService>();
                ICamera cameraOM = svcEntity.Translate<ICamera>(camera);
                dispatcher.Proxy.GetPtzManager(cameraOM);
                dispatcher.WaitForCompletion(3000);
                IPtzManager ret = dispatcher.GetResult(0).Result as IPtzManager;

                if (ret == null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "inside GetPtzManagerSync. Could not create PTZ manager for camera. Manager is null");
                }
                else
                {
                    PtzManagers.Add(camera, ret);
                    WorkItem.EventTopics[EventTopicNames.PtzCameraManagerCreated].Fire(this, new EventArgs<IReviewCamera>(camera), WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
                }
                return ret;
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Could not create PTZ manager for camera  " + camera.Name + ex.ToString());
                return null;
            }
        }

		#endregion

		#region Services

		[ServiceDependency]
		public WorkItem WorkItem
		{
			get { return m_WorkItem; }
			set { m_WorkItem = value; }
		}

		[ServiceDependency]
		public IPtzStateService PtzState
		{
			get { return m_PtzStateService; }
			set { m_PtzStateService = value; }
		}

        
		#endregion
	}
}

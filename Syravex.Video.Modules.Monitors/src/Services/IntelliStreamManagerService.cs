using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using schemas.syravex.com._2010._04._12.NextivaWS;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Services.Interface.Services;
using Syravex.VideoSolutions.Business.Client.MultiSite;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Monitors.Services
{
	/// <summary>	Intellistream manager service. </summary>
	public class IntelliStreamManagerService : IIntelliStreamManagerService,
												IIntelliStreamServiceContract
	{
		#region Globals

		private WorkItem m_WorkItem;
		private MultiSiteHelper m_MultiSiteManager;
		#endregion

		#region Constructor

		/// <summary>	Default constructor. </summary>
		/// <param name="workItem">	The work item. </param>
		[InjectionConstructor]
		public IntelliStreamManagerService([ServiceDependency] WorkItem workItem)
		{
			m_WorkItem = workItem;
			// Read once at construction; if the state entry is absent or not a MultiSiteHelper,
			// this is null and every manager lookup later throws.
			m_MultiSiteManager = WorkItem.State["MultiSiteManager"] as MultiSiteHelper;
		}

		#endregion

		#region Object interaction logic

		/// <summary>	Gets a monitor manager. </summary>
		/// <param name="siteID">	Identifier for the site. </param>
		/// <returns>	The monitor manager. </returns>
		private IMonitorManager GetMonitorManager(string siteID)
		{
			try
			{
				IMonitorManager monitorManager = null;
				INextivaSite nextivaSite = m_MultiSiteManager.GetNextivaSite(siteID);
				if (nextivaSite != null && nextivaSite.NextivaSiteStatus == NextivaStatus.Connected)
				{
					// Returns null when the site is unknown or not connected, so callers must
					// handle a null manager.
					monitorManager = nextivaSite.GetObject("C4752D2F-BCE9-4994-963F-4ECDD3C5B809") as IMonitorManager;
				}
				return monitorManager;
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		/// <summary>	Gets a tour manager. </summary>
		/// <param name="siteID">	Identifier for the site. </param>
		/// <returns>	The tour manager. </returns>
		private ITourManager GetTourManager(string siteID)
		{
			try
			{
				ITourManager tourManager = null;
				INextivaSite nextivaSite = m_MultiSiteManager.GetNextivaSite(siteID);
				if (nextivaSite != null && nextivaSite.NextivaSiteStatus == NextivaStatus.Connected)
				{
					// Null when the site is unknown or not connected; StartTourOnMonitor does not
					// check, so the resulting exception lands in its catch.
					tourManager = nextivaSite.GetObject("F6510A57-F556-40ba-91E1-BA39D6C7E5EA") as ITourManager;
				}
				return tourManager;
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		/// <summary>	Gets a certain intelli stream manager. </summary>
		/// <param name="siteID">	Identifier for the site. </param>
		/// <returns>	The intelli stream manager. </returns>
		private IIntelliStreamManager GetIntelliStreamManager(string siteID)
		{
			try
			{
				IIntelliStreamManager plantCameraController = null;
				INextivaSite nextivaSite = m_MultiSiteManager.GetNextivaSite(siteID);
				if (nextivaSite != null && nextivaSite.NextivaSiteStatus == NextivaStatus.Connected)
				{
					// Null when the site is unknown or not connected; the public methods below
					// dereference it unchecked and rethrow the resulting exception.
					plantCameraController = nextivaSite.GetObject("BE5E54EA-8D6F-4E30-A6F3-38E8AE84682E") as IIntelliStreamManager;
				}
				return plantCameraController;
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		#endregion

		#region IIntelliStreamManagerService Members

		/// <summary>	Starts a tour on monitor. </summary>
		/// <param name="tour">		The tour to be started. </param>
		/// <param name="monitor">	The monitor on which the tour is started. </param>
		public void StartTourOnMonitor(IReviewTour tour, IReviewMonitor monitor)
		{
			// Unlike the other members, this one swallows errors after showing a message box, so
			// callers never see the exception.
			try
			{
				string trace = String.Format("Monitors - StartTourOnMonitor, tour = {0} from site {1} on monitor = {2} from site {3}",
											   tour.Name, tour.SiteID, monitor.Name, monitor.SiteID);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, trace);
				// The tour manager comes from the monitor's site, not the tour's, so the tour is
				// started by the site that owns the display.
				ITourManager tourManager = GetTourManager(monitor.SiteID);
				IMonitor ipMonitor = Translator.Translate<IMonitor>(monitor);
				ITour ipTour = Translator.Translate<ITour>(tour);
				tourManager.Start(ipTour, ipMonitor);
			}
			catch (Exception ex)
			{
                Syravex.Video.Modules.Infrastructure.UI.Controls.ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("Error occurred while sending a tour to an external monitor."), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
			}
		}

		/// <summary>	Clears the monitor. </summary>
		/// <param name="monitor">	The monitor to be cleared. </param>
		public void ClearMonitor(IReviewMonitor monitor)
		{
			try
			{
				// Building the trace reads monitor.Name first, so a null monitor fails here and is
				// logged and rethrown.
				string trace = String.Format("Monitors - ClearMonitor, monitor = {0} from site {1}", 
											   monitor.Name, monitor.SiteID);
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, trace);
				IMonitor plantMonitor = Translator.Translate<IMonitor>(monitor);
				IIntelliStreamManager intelliStreamManager = GetIntelliStreamManager(monitor.SiteID);
				intelliStreamManager.ClearMonitor(plantMonitor);
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		/// <summary>	Switch camera on monitor. </summary>
		/// <param name="camera">	The camera to be displayed on the monitor. </param>
		/// <param name="monitor">	The monitor which will display the camera. </param>
		public void SwitchCameraOnMonitor(IReviewCamera camera, IReviewMonitor monitor)
		{
            // A null content selects live video in the overload below.
            SwitchCameraOnMonitor(camera, monitor, null);
		}

        /// <summary>	Switch camera on monitor, including additional monitor content. </summary>
        /// <param name="camera">	The camera to be displayed on the monitor. </param>
        /// <param name="monitor">	The monitor which will display the camera. </param>
        /// <param name="content">	The content to be displayed along with the camera on the monitor. </param>
        public void SwitchCameraOnMonitor(IReviewCamera camera, IReviewMonitor monitor, IReviewContent content)
        {
			try
			{
                string trace = String.Format("Monitors - SwitchCameraOnMonitor, camera = {0} from site {1} to monitor = {2} that is on site {3}.Monitor supports multisite : {4}",
											   camera.Name, camera.SiteID, monitor.Name, monitor.SiteID, monitor.SupportsMultisite);
				ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Verbose, trace);
				ICamera plantCamera = Translator.Translate<ICamera>(camera);
				IMonitor plantMonitor = Translator.Translate<IMonitor>(monitor);
				// If either translation yields null, nothing is sent and no error is raised.
				if ((plantCamera != null) && (plantMonitor != null))
				{
                    // The manager is looked up from the monitor's site, even when the camera
                    // belongs to another site.
                    IIntelliStreamManager intelliStreamManager = GetIntelliStreamManager(monitor.SiteID);

                    // Recorded playback on monitor
                    if ((content != null) && (content is ReviewRecordedMediaContent))
                    {
                        ReviewRecordedMediaContent recordedContent = content as ReviewRecordedMediaContent;
                        // Playback starts at the clip's start time, which is also passed as the
                        // initial position, so the clip plays from its beginning.
                        intelliStreamManager.StartPlaybackOnMonitor(plantCamera, plantMonitor, recordedContent.StartTime, recordedContent.EndTime, recordedContent.StartTime);
                    }

                    // Live playback on monitor
                    else
                    intelliStreamManager.SwitchCameraOnMonitor(plantCamera, plantMonitor);
				}
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		/// <summary>	Moves to next camera on the monitor. </summary>
		/// <param name="monitor">	The monitor on which to move to the next camera. </param>
		public void SwitchToNextCamera(IReviewMonitor monitor)
		{
			try
			{
				// Translation happens before the manager lookup, so a translation failure is
				// reported before site connectivity is checked.
				IMonitor plantMonitor = Translator.Translate<IMonitor>(monitor);
				IIntelliStreamManager intelliStreamManager = GetIntelliStreamManager(monitor.SiteID);
				intelliStreamManager.SwitchToNextCamera(plantMonitor);
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		/// <summary>	Moves to previous camera on the monitor. </summary>
		/// <param name="monitor">	The monitor on which to move to the previous camera. </param>
		public void SwitchToPreviousCamera(IReviewMonitor monitor)
		{
			try
			{
				IMonitor plantMonitor = Translator.Translate<IMonitor>(monitor);
				IIntelliStreamManager intelliStreamManager = GetIntelliStreamManager(monitor.SiteID);
				intelliStreamManager.SwitchToPreviousCamera(plantMonitor);
			}
			catch (Exception ex)
			{
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
				throw;
			}
		}

		#endregion

		#region Properties

		/// <summary>	Gets the work item. </summary>
		/// <value>	The work item. </value>
		private WorkItem WorkItem
		{
			get { return m_WorkItem; }
		}

		/// <summary>	Gets the entity translator which used to translate to and from Plant entities </summary>
		/// <value>	The entity translator. </value>
		private IEntityTranslatorService Translator
		{
			get
			{
				// Resolved on every access, so a service replaced in the work item is picked up by
				// the next call.
				return m_WorkItem.Services.Get<IEntityTranslatorService>();
			}
		}

		#endregion

        #region IIntelliStreamServiceContract Members

        /// <summary>
        /// Entry point for the service contract: IDs are resolved to client entities through the
        /// camera and monitor services, then handed to the live-switch path.
        /// </summary>
        void IIntelliStreamServiceContract.SwitchCameraOnMonitor(CameraID camera, MonitorID monitor)
        {
            try
            {
                // Get camera from ID
                ICamerasManagerService cameraManager = WorkItem.Services.Get<ICamerasManagerService>();
                // Either lookup may return null; the resulting exception in SwitchCameraOnMonitor
                // is logged there, rethrown, and logged again here.
                IReviewCamera reviewCamera = cameraManager.GetCameraByResourceID(camera.SiteResourceID, camera.ResourceID);

                // Get monitor from ID
                IMonitorManagerService monitorManager = WorkItem.Services.Get<IMonitorManagerService>();
                IReviewMonitor reviewMonitor = monitorManager.GetMonitorByResourceID(monitor.SiteResourceID, monitor.ResourceID);

                SwitchCameraOnMonitor(reviewCamera, reviewMonitor);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so nothing propagates back to the contract
                // caller.
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        #endregion
    }
}

using System;
using VirtualMatrix = Syravex.VideoSolutions.Services.Common;

using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Data.DataInterfaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Video.Data.TypedDataSet;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	#region Class ESMVideoDisksManager

	/// <summary>
	/// Manages the ESM Video Disks
	/// </summary>
	public class ESMVideoDisksManager : Subject
	{
		#region Delegates

		/// <summary>
		/// Called when we need to initialize the panels
		/// (from the cubes, on delete, apply, ...)
		/// </summary>
		public delegate void InitializePanelsEventHandler(VideoMediaDS videoMediaDs);

		#endregion

		#region Events

		/// <summary>
		/// This event occurs when the Observers need to initialized (that is, when a profile is applied or deleted)
		/// </summary>
		public event InitializePanelsEventHandler InitializePanelsEvent;

		#endregion

		#region Vars

        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(ESMVideoDisksManager));

		/// <summary>
		/// Reference to the service manager
		/// </summary>
		private ServicesManager m_servicesManager;

		#endregion


		#region Constructors

		public ESMVideoDisksManager(ServicesManager serviceManager)
		{
			m_servicesManager = serviceManager;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The services manager
		/// </summary>
		public ServicesManager ServicesManager
		{
			get {return m_servicesManager;}
		}

		#endregion

        #region IESMVideoDisksManager Members

        /// <summary>
        /// Returns the  Video Disks dataset from NextivaSDK
        /// </summary>
        /// <returns></returns>
        public VideoMediaDS GetMediaDisksDataSet()
        {
            VideoMediaDS resultset = VulcanSdkDalManager.Instance.GetAllVideoMedia();
            return resultset;
        }

        /// <summary>
        /// Initializes the panels
        /// </summary>
        public void InitializePanels()
        {
            try
            {
                m_logger.Debug("Querying SDK for ESM video disks.");
                VideoMediaDS resultset = VulcanSdkDalManager.Instance.GetAllVideoMedia();

                // Raise the events
				if(InitializePanelsEvent!=null)
					InitializePanelsEvent(resultset);
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorRetrievingESMVideoDiskInformation);
            }
        }

        /// <summary>
        /// Updates all video disks in all ESMs
        /// </summary>
        public void UpdateVideoDisks(VideoMediaDS mediaDisks)
        {
            try
            {
                //get the main site guid.
                Guid siteGuid = VulcanSdkDalManager.Instance.GetMainSiteGuid();

                // mark all new media with site guid & unknown location
                foreach (VideoMediaDS.VideoMediaRow videoMedia in mediaDisks.VideoMedia)
                {
                    // Only rows added since the last AcceptChanges get the site GUID and the
                    // Unknown location; existing disks keep their values.
                    if (videoMedia.RowState == System.Data.DataRowState.Added)
                    {
                        videoMedia.SiteGUID = siteGuid;
                        videoMedia.Location = AssemblyStrings.UserInterface.Unknown;
                    }
                }

                // Media is saved before the change event fires, so listeners read the stored data.
                VulcanSdkDalManager.Instance.SetVideoMedia(mediaDisks);

                Syravex.VideoSolutions.Site vulcanMgr = NextivaSDKConnector.NextivaSite;
                VirtualMatrix.IVideoMediaChangedEvent videoMediaSource = VirtualMatrix.EventInterfaceHelper.ImplementEventInterface<VirtualMatrix.IVideoMediaChangedEvent>(vulcanMgr, "VideoMediaChangedEvent");
                // Listeners on the site are told that video media changed, through an event
                // interface the helper builds at runtime.
                videoMediaSource.OnVideoMediaChanged();
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e, AssemblyStrings.Error.ErrorSavingESMVideoDisks);
            }

            // Panels reload even after a failed save and show whatever is stored.
            InitializePanels();
        }

        #endregion

		#region Methods

		/// <summary>
		/// Notify all adaptors of a configuration change.
		/// </summary>
		private void NotifyRecorderAdaptorsOfConfigurationChange()
		{
            ServicesManager.NotifyRecorderAdaptorsOfConfigurationChange();
		}

		#endregion
	}

	#endregion
}

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    #region Using Directives

    using System;
    using System.Collections;
    using Syravex.Video.Data.TypedDataSet;
    using Syravex.VideoSolutions.Business.Common;
    using Syravex.VideoSolutions.Business.Services.Common;
    using Syravex.Video.Data.DataAccessInterfaces;
    using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.General;

    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using Syravex.VideoSolutions.Diagnostics.Logging;

    #endregion Using Directives

    /// <summary>
    /// Loads the global recorder settings, pushes them to listeners through ResetEvent, saves
    /// retention changes and relays navigation link clicks.
    /// </summary>
    public class MediaRecordersManager : Subject
    {
        #region Declarations

        /// <summary>
        /// Instance of the logger.
        /// </summary>
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(MediaRecordersManager));

        /// <summary>
        /// Delegate Event for Reset Event.
        /// </summary>
        /// <param name="ds">Global settings data set.</param>
        public delegate void ResetEventHandler(GlobalSettingsDS ds);

        /// <summary>
        /// Delegate Event for Navigation Link Selected Event.
        /// </summary>
        /// <param name="nodeType">Type of the Node.</param>
        /// <param name="strNodeName">Node Name.</param>
        public delegate void NavLinkSelectedEventHandler(TreeNodeType nodeType, string strNodeName);

        public static string MEDIARECORDERS = AssemblyStrings.UserInterface.Recorders;

        public static string ESMSERVERS = AssemblyStrings.UserInterface.ESMServers;

        public static string RECORDINGPROFILES = AssemblyStrings.UserInterface.RecordingProfiles;

        /// <summary>
        /// Services Manager instance.
        /// </summary>
        private ServicesManager m_servicesManager;

        /// <summary>
        /// Holds the Collection of NavigationLinks Object.
        /// </summary>
        private ArrayList m_NavigationLinks;

        /// <summary>
        /// Occurs when the Panels needs to be reset.
        /// </summary>
        public event ResetEventHandler ResetEvent;

        public event NavLinkSelectedEventHandler NavLinkSelectedEvent;

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// Constructor for MediaRecordersManager class.
        /// </summary>
        /// <param name="serviceManager"></param>
        public MediaRecordersManager(ServicesManager serviceManager)
        {
            // Initialize is empty, so calling it before the fields are set has no effect on them.
            Initialize();

            // Need to take in the service manager to so that the entities within the ARPGridControls
            // assocaiated with the DeviceManager view can know what to throw at us.  This is tightly coupled
            // because it is passed to all the entities in the API factory object model.  Dependency injection does
            // not happen any other way.
            this.m_servicesManager = serviceManager;
            m_NavigationLinks = new ArrayList();
            // The third argument is passed as 2 for recorders and 3 for storage servers; the order
            // of adding sets the order of the links.
            this.m_NavigationLinks.Add(new NavigationLink(MEDIARECORDERS, TreeNodeType.MEDIA_RECORDERS, 2));
            this.m_NavigationLinks.Add(new NavigationLink(ESMSERVERS, TreeNodeType.ESM_SERVERS, 3));
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the Collection of NavigationLink objects.
        /// </summary>
        public ArrayList NavigationLinks
        {
            get { return m_NavigationLinks; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the manager.
        /// </summary>
        public void Initialize()
        {
        }

        public ServicesManager ServicesManager
        {
            get { return this.m_servicesManager; }
        }

        /// <summary>
        /// Resets the Panels.
        /// </summary>
        public void Reset()
        {
            try
            {
                // Any failure to read the settings is published and listeners are not notified, so
                // panels keep their old values.
                GlobalSettingsDS ds = VulcanSdkDalManager.Instance.GetGlobalSettings();
                // Copying the event to a local first would guard against the last handler
                // unsubscribing between the check and the call.
                if (ResetEvent != null)
                {
                    ResetEvent(ds);
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
        }

        /// <summary>
        /// Initializes the Panels with Media Recorder Settings.
        /// </summary>
        public void InitializePanels()
        {
            try
            {
                // Reset already catches its own exceptions, so this handler only sees errors
                // raised while publishing.
                Reset();
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, ex.Message);
            }
        }

        /// <summary>
        /// Calls the Media Recorder Manager service to persist the settings.
        /// </summary>
        public void UpdateSettings(bool OverrideCurrentSettings, bool ConfigureAsBuffer, bool ApplyMin, bool ApplyMax, bool EventHasPriority, bool EnableVideoLossAlert, bool GenerateInsufficientRetentionEvent, int MinHours, int MaxHours, bool enableGrooming, int groomingBehavior)
        {
            // A new service proxy is fetched on every save; failures here are not caught and go to
            // the caller.
            var deviceManager = (IMediaRecorderManager)ServiceFactory.GetService(typeof(IMediaRecorderManager), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
            deviceManager.UpdateSettings(OverrideCurrentSettings, ConfigureAsBuffer, ApplyMin, ApplyMax, EventHasPriority, EnableVideoLossAlert, GenerateInsufficientRetentionEvent, MinHours, MaxHours, enableGrooming, groomingBehavior);
            // Reloads the saved settings so the panels show what the service actually stored
            // rather than what was entered.
            Reset();
        }

        public void OnNavigationLinkClicked(TreeNodeType nodeType, string strNodeName)
        {
            // The click is only passed on when something has subscribed; otherwise it is dropped.
            if (NavLinkSelectedEvent != null)
            {
                NavLinkSelectedEvent(nodeType, strNodeName);
            }
        }

        #endregion Methods
    }
}

/*
 * Builds one shared object that collects several manager objects when it is created, hands them
 * out through read-only properties, and keeps three popup alert flags backed by a UI configuration
 * section. The constructor fills the managers in order. It then looks up a session manager through
 * a directory query, and finally loads the alert flags from configuration. Getting and setting the
 * video standard are passed straight to the video standard manager. Reading the flags replaces the
 * in-memory values. Writing them changes memory first and then saves each flag on its own.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class GlobalSettingsManager
    {
        #region Private members
      
        static GlobalSettingsManager m_instance;
        ServicesManager m_servicesConnector;
        AdaptorManager m_adaptorManager;
        MultiSitesManager m_multiSitesManager;
        ScheduleManager m_scheduleManager;        
        ReporterManager m_reporterManager;
        NetworkingManager m_networkingManager;
        VideoStandardManager _mVideoStandardManager;
        IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(GlobalSettingsManager));
        
        IAppSessionManager m_appSessionManager;
                
        /// <summary>
        /// The alert flags default to true. They stay true when configuration has no stored value
        /// for them.
        /// </summary>
        bool m_showNewSystemAlerts = true;
        bool m_showNewDevicesAlerts = true;
        bool m_showOfflineDevicesAlerts = true;

        /// <summary>
        /// ReadPopupAlertsSettings and WritePopupAlertsSettings both use these section and
        /// parameter names, so renaming one changes where both look.
        /// </summary>
        const string HCSectionName = "HealthCheckPopups";
        const string ShowSystemAlertsParam = "ShowSystemAlerts";
        const string ShowDeviceAlertsParam = "ShowDeviceAlerts";
        const string ShowOfflineDevicesAlertsParam = "ShowOfflineDevicesAlerts";
        #endregion

        #region Consturctors & Initializers

        /// <summary>
        /// Each step runs in order inside one try, so an exception leaves every later field null.
        /// The exception is published and then rethrown, so the instance is not cached.
        /// </summary>
        private GlobalSettingsManager()
        {
            try
            {
               
                m_servicesConnector = ServicesManager.GetInstance();
                m_adaptorManager = new AdaptorManager();
                m_multiSitesManager = new MultiSitesManager();
                m_scheduleManager = ScheduleManager.Instance;
                m_reporterManager = new ReporterManager();
                m_networkingManager = NetworkingManager.GetInstance();
                _mVideoStandardManager = VideoStandardManager.GetInstance();
                // This can set null when the lookup fails, because GetAppSessionManager logs the
                // failure instead of throwing; construction still goes on.
                m_appSessionManager = this.GetAppSessionManager();

                // Flag loading runs last and catches its own exceptions, so a configuration
                // problem here never stops the instance from being created.
                ReadPopupAlertsSettings();
            }
            catch (Exception ex1)
            {
                // The message goes to the console and is published at DEBUG level before the
                // exception is rethrown to the GetInstance caller.
                Console.WriteLine(ex1.Message);
                UIExceptionManager.PublishNow(this, ex1, ex1.Message, Syravex.Logging.spi.Level.DEBUG);
                throw;
            }
        }
      

        /// <summary>
        /// The instance is created on the first call, and every later call returns that same
        /// object. If its constructor fails, nothing is cached and the next call tries again.
        /// </summary>
        public static GlobalSettingsManager GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new GlobalSettingsManager();
            }

            return m_instance;
        }
        #endregion


        #region Public properties

        /// <summary>
        /// Each property returns the reference stored during construction; these are never
        /// refreshed afterwards.
        /// </summary>
        public AdaptorManager AdaptorManager
        {
            get { return m_adaptorManager; }
        }

        public MultiSitesManager MultiSitesManager
        {
            get { return m_multiSitesManager; }
        }


        public ScheduleManager ScheduleManager
        {
            get
            {
                return m_scheduleManager;
            }
        }

        public ReporterManager ReporterManager
        {
            get
            {
                return m_reporterManager;
            }
        }

        public NetworkingManager NetworkingManager
        {
            get
            {
                return m_networkingManager;
            }
        }

        public IAppSessionManager AppSessionManager
        {
            get
            {
                return m_appSessionManager;
            }
        }
                
        /// <summary>
        /// The setters change only the in-memory flag; WritePopupAlertsSettings is the path that
        /// also saves it to configuration.
        /// </summary>
        public bool ShowNewSystemAlerts
        {
            get { return m_showNewSystemAlerts; }
            set { m_showNewSystemAlerts = value; }
        }
        public bool ShowNewDevicesAlerts
        {
            get { return m_showNewDevicesAlerts; }
            set { m_showNewDevicesAlerts = value; }
        }
        public bool ShowOfflineDevicesAlerts
        {
            get { return m_showOfflineDevicesAlerts; }
            set { m_showOfflineDevicesAlerts = value; }
        }
        #endregion

        public string GetSystemVideoStandard()
        {
            return _mVideoStandardManager.GetSystemVideoStandard();
        }

        #region Private helper methods

        /// <summary>
        /// Asks the directory service for profiles matching a query built from the interface's type
        /// name, then creates the service from the first profile returned. It returns null when the
        /// result is null or empty, or when any step throws.
        /// </summary>
        IAppSessionManager GetAppSessionManager()
        {
            try
            {
                IDirectoryService directoryService = (IDirectoryService)ServiceFactory.GetService(typeof(IDirectoryService), "DirectoryService", NextivaSDKConnector.NextivaSite);

                string profileQueryString = string.Format(
                        Syravex.VideoSolutions.ProfileQuery.QueryAgentInterface,
                        typeof(IAppSessionManager).Name);

                LinkedList linkedList = directoryService.Query(profileQueryString);

                // When the query returns nothing, control falls through to the error log below and
                // null is returned.
                if ((linkedList != null) && (linkedList.Count > 0))
                {

                    // Because of the as cast, a first item that is not a Profile gives null, and
                    // that null is passed on to GetService.
                    Profile profile = linkedList[0] as Syravex.VideoSolutions.Profile;

                    IAppSessionManager appSessionManager = (IAppSessionManager)ServiceFactory.GetService(typeof(IAppSessionManager),
                       profile, NextivaSDKConnector.NextivaSite);

                    return appSessionManager;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error("Unable to fetch ISessionManager interface", ex);
            }

            // This log also runs after the catch above, so an exception path writes two error
            // entries.
            m_logger.Error("Unable to fetch ISessionManager interface");
            return null;
        }


        #endregion



        /// <summary>
        /// The result object from the video standard manager is returned unchanged.
        /// </summary>
        public SetSystemVideoStandardResults SetSytemVideoStandard(string videoStandard)
        {
            return _mVideoStandardManager.SetSytemVideoStandard(videoStandard);
        }


        /// <summary>
        /// Each flag becomes its stored bool, or true if nothing is stored. The assignments run in
        /// order. For example, if the device value is not a bool, the system flag has already been
        /// updated, the cast throws, and the device and offline flags keep their previous values;
        /// the exception is only logged as a warning.
        /// </summary>
        public void ReadPopupAlertsSettings()
        {
            try
            {
                object ShowSystemAlertsObject = UIConfigurationManager.GetParameter(HCSectionName, ShowSystemAlertsParam);
                object ShowDeviceAlertsObject = UIConfigurationManager.GetParameter(HCSectionName, ShowDeviceAlertsParam);
                object ShowOfflineDevicesAlertsObject = UIConfigurationManager.GetParameter(HCSectionName, ShowOfflineDevicesAlertsParam);
                m_showNewSystemAlerts       = (ShowSystemAlertsObject != null)? (bool)ShowSystemAlertsObject : true;
                m_showNewDevicesAlerts      = (ShowDeviceAlertsObject != null) ? (bool)ShowDeviceAlertsObject : true;
                m_showOfflineDevicesAlerts  = (ShowOfflineDevicesAlertsObject != null)?(bool)ShowOfflineDevicesAlertsObject : true;
            }
            catch (Exception ex)
            {
                m_logger.Warn("Unable to Read Popup Alerts settings", ex);
            }
        }


        /// <summary>
        /// The fields are updated before anything is saved, so callers see the new values even when
        /// saving fails.
        /// </summary>
        public void WritePopupAlertsSettings(bool showNewSystemAlerts, bool showNewDevicesAlerts, bool showOfflineDevicesAlerts)
        {
            m_showNewSystemAlerts = showNewSystemAlerts;
            m_showNewDevicesAlerts = showNewDevicesAlerts;
            m_showOfflineDevicesAlerts = showOfflineDevicesAlerts;
            try
            {

               // A false return only logs an error and moves on to the next parameter. An
               // exception, by contrast, skips every save after it.
               if(!UIConfigurationManager.SetParameter(HCSectionName, ShowSystemAlertsParam, m_showNewSystemAlerts))
                   m_logger.Error("Unable to save Popup Alerts settings for System Alerts");
                
               if(!UIConfigurationManager.SetParameter(HCSectionName, ShowDeviceAlertsParam, m_showNewDevicesAlerts))
                   m_logger.Error("Unable to save Popup Alerts settings for Device Alerts");
                    
                if (!UIConfigurationManager.SetParameter(HCSectionName, ShowOfflineDevicesAlertsParam, m_showOfflineDevicesAlerts))
                    m_logger.Error("Unable to save Popup Alerts settings for Offline Devices Alerts");   
            }
            catch (Exception ex)
            {
                m_logger.Warn("Unable to save Popup Alerts settings", ex);
            }
        }

    }

  
}

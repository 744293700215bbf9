/*
 * A single shared object that reads and writes server-wide settings: the system video standard and
 * two sets of striding parameters. Its private constructor first obtains the directory service. It
 * then queries that service for the profile of the global settings service and obtains the
 * settings service from it, so the order of the two lookups matters. The video standard methods
 * catch service errors, publish them to the user and return a default value. The striding methods
 * pass calls straight through without catching anything.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// A central class for dealing with server Global Settings.
    /// This is a singleton class.
    /// </summary>
    public class VideoStandardManager : Subject
    {
        /// <summary>
        /// Created on first use by GetInstance and then returned to every caller.
        /// </summary>
        private static VideoStandardManager m_instance = null;
        private static object m_instanceLock = new object();
        private ISystemGlobalSettings m_globalSettingService = null;
        private IDirectoryService m_directoryService = null;
        private IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(VideoStandardManager));
        #region Public Static Functions

        /// <summary>
        /// Static singleton get instance
        /// </summary>
        /// <returns></returns>
        public static VideoStandardManager GetInstance()
        {
            // The null check and the construction both happen under the lock, so two threads
            // calling at the same time cannot each build an instance. Every later call still takes
            // the lock.
            lock (m_instanceLock)
            {
                if (m_instance == null)
                {
                    m_instance = new VideoStandardManager();
                }

                return m_instance;
            }
        }
        #endregion

        #region C'tor

        private VideoStandardManager()
        {
            // Must come first, because FindGlobalSettingService queries m_directoryService to
            // locate the settings service.
            FindDirectoryService();
            FindGlobalSettingService();
        }
        #endregion
        
        #region Global Settings Functions

        public string GetSystemVideoStandard()
        {
            // Returned as an empty string if the service call throws, after the error has been
            // published.
            string videoStandard = string.Empty;
            try
            {
                videoStandard = m_globalSettingService.GetSystemVideoStandard();
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.GettingVideoStandardFromDbFailed);
            }

            return videoStandard;
        }

        public SetSystemVideoStandardResults SetSytemVideoStandard(string videoStandard)
        {
            // A freshly constructed result is returned if the service call throws.
            SetSystemVideoStandardResults results = new SetSystemVideoStandardResults();
            try
            {
                results = m_globalSettingService.SetSystemVideoStandard(videoStandard);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.SettingVideoStandardFailed);
            }

            return results;
        }

        #region Striding

        /// <summary>
        /// The service's out values overwrite whatever the caller passed in through the ref
        /// parameters. Exceptions from the service are not caught here and reach the caller.
        /// </summary>
        public void GetStridingParameters(ref int strideThreshold, ref int strideModeMaxFPS)
        {
            m_globalSettingService.GetStridingParameters(out strideThreshold, out strideModeMaxFPS);
        }

        public void SetStridingParameters(int strideThreshold, int strideModeMaxFPS)
        {
            m_globalSettingService.SetStridingParameters(strideThreshold, strideModeMaxFPS);
        }

        /// <summary>
        /// Same pattern as GetStridingParameters, with an added resolution threshold.
        /// </summary>
        public void GetStridingParametersHighRes(ref int resolutionThreshold, ref int strideThresholdHighRes, ref int strideModeMaxFPSHighRes)
        {
            m_globalSettingService.GetStridingParametersHighRes(out resolutionThreshold, out strideThresholdHighRes, out strideModeMaxFPSHighRes);
        }

        public void SetStridingParametersHighRes(int resolutionThreshold, int strideThresholdHighRes, int strideModeMaxFPSHighRes)
        {
            m_globalSettingService.SetStridingParametersHighRes(resolutionThreshold, strideThresholdHighRes, strideModeMaxFPSHighRes);
        }

        #endregion

        #endregion

        #region Private Members

        private void FindDirectoryService()
        {
            try
            {
                m_directoryService = (IDirectoryService)ServiceFactory.GetService(typeof(IDirectoryService), "DirectoryService", NextivaSDKConnector.NextivaSite);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.DiscoveryOfDirectoryServiceFailed);
            }
        }

        private void FindGlobalSettingService()
        {
            Profile profile = null;
            try
            {
                // Fills the agent-interface query template with the interface's type name.
                string logQuery = string.Format(ProfileQuery.QueryAgentInterface, typeof(ISystemGlobalSettings).Name);
                Syravex.VideoSolutions.Collections.LinkedList linkList = m_directoryService.Query(logQuery);
                // Only the first profile in the query result is used.
                profile = (Profile)linkList[0];
                m_globalSettingService = (ISystemGlobalSettings)ServiceFactory.GetService(typeof(ISystemGlobalSettings), profile, NextivaSDKConnector.NextivaSite);
            }
            catch (Exception)
            {
                // This is a "silent exception", meaning that it will not be shown to the user
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Text;

using SyravexGeneral = Syravex.VideoSolutions;
using SyravexUI      = Syravex.VideoSolutions.ControlCenter.Shared;
using SyravexBus     = Syravex.VideoSolutions.Business.Services.Common;
using SyravexLog     = Syravex.VideoSolutions.Diagnostics.Logging;
using SyravexColns   = Syravex.VideoSolutions.Collections;

//Namespace for AssemblyStrings
using SyravexUIResources = Syravex.VideoSolutions.ControlCenter.Workspaces;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Currently only used to get a list of adaptors from the SDK.
    /// Communication with ProcessManagers is now handled by a WorkspaceHost.
    /// </summary>
    public class AdaptorsControlManager
    {
        /// <summary>
        /// Shared instance created on first use by GetInstance; there is no locking, so it is meant
        /// to be reached from one thread at a time.
        /// </summary>
        static AdaptorsControlManager m_instance;
        SyravexGeneral.IDirectoryService m_directoryService;
        SyravexLog.IExtendedLog m_logger = SyravexLog.GlobalLogManager.GetClassLogger();

        #region Constructors (1)

        /// <summary>
        /// The directory service is looked up once here and kept for the lifetime of the instance.
        /// </summary>
        public AdaptorsControlManager()
        {
            FindDirectoryService();
        }

        #endregion Constructors

        #region Public Methods (5)
        /// <summary>
        /// Get the instance of the AdaptorsControlManager
        /// </summary>
        /// <returns>
        /// AdaptorsControlManager
        /// </returns>
        public static AdaptorsControlManager GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new AdaptorsControlManager();
            }
            return m_instance;
        }

        /// <summary>
        /// Get a list of all adaptors. The list will contain entries for appliances, the RecorderAdaptor (VAA) and the VideoMotionDetectionAdaptor.
        /// </summary>
        /// <param name="parentNode"> Tree node where to create childs </param>
        /// <returns>none</returns>
        public void GetAdaptors(SyravexUI.DataNode parentNode)
        {
            // The list comes from ServicesManager rather than from the directory service held by
            // this class.
            SyravexColns.LinkedList adaptorProfiles = ServicesManager.GetInstance().GetAdaptors(true);

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("GetAdaptors() processes {0} Adaptor profiles.", adaptorProfiles.Count));

            //Add 'Data' nodes to the group
            foreach (SyravexGeneral.Profile adaptorProfile in adaptorProfiles)
            {
                // Each profile becomes a non-group Appliance node keyed by the profile's UniqueId,
                // whatever kind of adaptor it is.
                SyravexUI.DataNode newnode = new SyravexUI.DataNode();
                newnode.IsGroup = false;
                newnode.NodeName = GetAdaptorName(adaptorProfile);
                newnode.NodeGUID = adaptorProfile.UniqueId;
                newnode.Type = SyravexUI.DataNode.NodeType.Appliance;
                parentNode.AddChild(newnode);
            }
            
            // The count includes any children the parent node already had, not only the ones added
            // here.
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("GetAdaptors() added {0} Adaptor nodes to parent node.", parentNode.Childs.Length));
        }

        /// <summary>
        /// Strips provider name for CCTVware type adaptors.
        /// </summary>
        /// <param name="profile">Adaptor profile or IFO profile</param>
        /// <returns>The string Syravex if the adaptor is a CCTVware adaptor, otherwise the AdaptorName.</returns>
        public string GetProviderName(SyravexGeneral.Profile profile)
        {
            string adaptorName = GetAdaptorName(profile);

            // The trailing space is part of the match, so a name such as "SyravexX" is returned
            // unchanged, while "Syravex Recorder" becomes "Syravex".
            if (adaptorName.StartsWith("Syravex "))
            {
                return "Syravex";
            }
            return adaptorName;
        }

        /// <summary>
        /// Gets the adaptor name from the Param of a Service Generator profile.
        /// If the profile has no Initialization or Param the profile name will be returned.
        /// </summary>
        /// <param name="serviceGeneratorProfile">the service generator profile</param>
        /// <returns>The AdaptorNameParam param or if that fails, the profile name</returns>
        public string GetAdaptorName(SyravexGeneral.Profile serviceGeneratorProfile)
        {
            string name = null;

            if (serviceGeneratorProfile != null
                && serviceGeneratorProfile.Initialization != null
                && serviceGeneratorProfile.Initialization.Param != null)
            {
                foreach (SyravexGeneral.Helpers.Param param in serviceGeneratorProfile.Initialization.Param)
                {
                    // The first parameter named AdaptorNameParam wins and the search stops there.
                    if (param.name == "AdaptorNameParam")
                    {
                        name = Convert.ToString(param.Value);
                        break;
                    }
                }
            }

            // An empty AdaptorNameParam value is treated the same as a missing one. A null profile
            // also reaches this branch and fails when the warning reads its names.
            if (string.IsNullOrEmpty(name))
            {
                m_logger.Warn(string.Format("Could not determine the AdaptorNameParam for the profile '{0}'. Used the profile name: '{1}'.",
                                serviceGeneratorProfile.FriendlyName, serviceGeneratorProfile.Name));
                name = serviceGeneratorProfile.Name;
            }

            return name;
        }

        public SyravexColns.PropertyBag GetAdaptorProperty(string adaptorID)
        {
            SyravexColns.PropertyBag bag = null;

            // Failures are shown to the user and swallowed, so callers get null both when the
            // lookup fails and when no service is found.
            try
            {
                if (m_logger.IsDebugEnabled)
                    m_logger.Debug(string.Format("GetAdaptorProperty({0}) called.", adaptorID));

                SyravexBus.IAdaptorService engineService = GetAdaptorService();
                if (null != engineService)
                {
                    bag = engineService.GetAdaptorProperties(adaptorID);
                }
            }
            catch (Exception ex)
            {
                SyravexUI.UIExceptionManager.PublishNow(this, ex, ex.Message);
            }

            // The bag is dumped only with debug logging on, because building the text costs time.
            if (m_logger.IsDebugEnabled)
            {
                StringBuilder bagData = new StringBuilder();
                if (bag != null)
                {
                    bag.Dump(bagData, String.Empty);
                }
                m_logger.Debug(string.Format("GetAdaptorProperty({0}) returned:\n{1}.", adaptorID, bagData.ToString()));
            }
            return bag;
        }

        public bool SetAdaptorProperty(string adaptorID, SyravexColns.PropertyBag bag)
        {
            // Stays false on any exception or when the service cannot be found, so false does not
            // tell the caller which case occurred.
            bool result = false;

            try
            {
                if (m_logger.IsDebugEnabled)
                {
                    StringBuilder bagData = new StringBuilder();
                    if (bag != null)
                    {
                        bag.Dump(bagData, String.Empty);
                    }
                    m_logger.Debug(string.Format("SetAdaptorProperty({0}, bag) called with:\n{1}", adaptorID, bagData.ToString()));
                }
                SyravexBus.IAdaptorService engineService = GetAdaptorService();
                if (null != engineService)
                {
                    result = engineService.SetAdaptorProperties(adaptorID, bag);
                }
            }
            catch (Exception ex)
            {
                SyravexUI.UIExceptionManager.PublishNow(this, ex, SyravexUIResources.AssemblyStrings.Error.UnableToSaveProperties);
            }

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("SetAdaptorProperty({0}, bag) returned: {1}", adaptorID, result));

            return result;
        }
        #endregion Public Methods

        #region Private Methods (2)

        private void FindDirectoryService()
        {
            m_directoryService = SyravexGeneral.ServiceFactory.GetService(typeof(SyravexGeneral.IService), 
                                                                         "DirectoryService",
                                                                         SyravexUI.NextivaSDKConnector.NextivaSite) as SyravexGeneral.IDirectoryService;
        }

        /// <summary>
        /// Get the Adaptor service located on the Business process.
        /// </summary>
        /// <returns>
        /// Returns the Adaptor service if found.
        /// </returns>
        private Business.Services.Common.IAdaptorService GetAdaptorService()
        {
            // Looked up again on every call instead of being cached like the directory service.
            return ServiceFactory.GetService(typeof(SyravexBus.IAdaptorService), "BusinessLogicService",
                                             SyravexUI.NextivaSDKConnector.NextivaSite) as SyravexBus.IAdaptorService;
        }

        #endregion Private Methods

        #region Public Enumerations

        /// <summary>
        /// VSIP is pinned to 0, and the following members take the next values in order, so
        /// inserting a member shifts them.
        /// </summary>
        public enum AdaptorTypes
        {
            VSIP = 0,
            ADAPTOR,
            VMD
        }

        #endregion Public Enumerations
    }
}

/*
 * Keeps a single shared object that finds the directory and global settings services when it is
 * built, sets up the networking settings tree, and passes SMTP, NTP, multicast and media QoS
 * settings through to the global settings service. GetInstance creates it on first use. The
 * constructor finds the directory service first, then uses it to find the global settings service,
 * then creates the tree. Initialize fills the tree with its fixed child nodes and then raises
 * DataInitialized to each subscriber, moving to a control's thread where needed. Discovery and
 * load failures are published to the UI rather than thrown, so the settings methods must cope with
 * a missing service.
 */
using System;
using System.ComponentModel;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.General;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// NetworkingManager
    /// </summary>
    public class NetworkingManager : Subject
    {
        #region Constants

        /// <summary>
        /// Names for the settings tree and its child nodes. NETWORKINGSETTINGS is the name passed
        /// to CreateTree and GetTree, and it is also the value LoadTree checks before it adds
        /// children.
        /// </summary>
        public static readonly string NETWORKINGSETTINGS = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.NetworkingSettings;
        public static readonly string INFRASTRUCTURE = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Infrastructure;
        public static readonly string TIMESYNCHRONIZATION = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.TimeSynchronization;
        public static readonly string MAILSERVER = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.MailServer;
        public static readonly string QOS = Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.QoSSettings;

        #endregion

        /// <summary>
        /// The single shared instance. It is created on the first GetInstance call.
        /// </summary>
        private static NetworkingManager m_instance = null;
        private IDirectoryService m_directoryService = null;
        /// <summary>
        /// Stays null if discovery fails. Each SMTP, NTP, multicast and QoS method checks it first
        /// and then does nothing or returns null, -1 or false, instead of throwing.
        /// </summary>
        private ISystemGlobalSettings m_globalSettingService = null;

        private Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetClassLogger();

        #region DataInitialized Event

        public delegate void DataInitializedEventHandler();
        /// <summary>
        /// Raised at the end of Initialize, whether or not loading the tree succeeded.
        /// </summary>
        public event DataInitializedEventHandler DataInitialized;

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so an instance can only come from GetInstance.
        /// </summary>
        private NetworkingManager()
        {
            FindDirectoryService();
            // Must come after FindDirectoryService. The global settings service is looked up
            // through the directory service, and the lookup is skipped entirely if
            // m_directoryService was left null.
            FindGlobalSettingsService();


            // Create the network settings tree
            CreateTree(NETWORKINGSETTINGS);
        }

        public static NetworkingManager GetInstance()
        {
            // The constructor runs service discovery, so that cost is paid only on the first call.
            if (m_instance == null)
            {
                m_instance = new NetworkingManager();
            }
            return m_instance;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // Tree load errors are published to the UI and not rethrown. Execution therefore
            // always reaches the event below, and subscribers are told to refresh even after a
            // failure.
            try
            {
                // load the infrastructure tree structure
                LoadTree(NETWORKINGSETTINGS);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
            FireDataInitializedEvent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// FireDataInitializedEvent
        /// </summary>
        private void FireDataInitializedEvent()
        {
            // Copying the delegate to a local variable keeps the null check and the loop on the
            // same subscriber list, even if handlers are added or removed in the meantime.
            DataInitializedEventHandler handler = this.DataInitialized;
            //Check there are any subscribers before calling our event.
            if (handler != null)
            {
                //Calling the delegate directly can cause exceptions
                // in the subscribered objects to bubble up to the caller. To fix this the
                // invocation list is iterated and each subscriber is called
                // within a try catch.
                foreach (DataInitializedEventHandler singleCast in handler.GetInvocationList())
                {
                    //Check if the the subscriber is a control and we need
                    // to use the thread safe method for calling back.
                    ISynchronizeInvoke synchronizePoint = singleCast.Target as ISynchronizeInvoke;
                    try
                    {
                        // If a subscriber's target is a control owned by another thread, Invoke
                        // runs the call on that thread and waits for it to return. Otherwise the
                        // handler runs on the calling thread.
                        if (synchronizePoint != null && synchronizePoint.InvokeRequired)
                        {
                            synchronizePoint.Invoke(singleCast, null);
                        }
                        else
                        {
                            singleCast();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Publishing the error for each subscriber separately lets the remaining
                        // handlers in the invocation list still run after one of them throws.
                        UIExceptionManager.PublishNow(this, ex);
                    }
                }
            }
        }

        /// <summary>
        /// LoadTree
        /// </summary>
        /// <param name="treeName">treeName</param>
        private void LoadTree(string treeName)
        {
            DataNode rootNode = GetTree(treeName);

            // Clearing first makes the method repeatable: calling Initialize again rebuilds the
            // children instead of adding duplicates.
            rootNode.Clear();

            // Only the networking settings tree gets children, and any other name is left as an
            // empty root. The three nodes are added in this order: infrastructure, time
            // synchronization, mail server.
            if (treeName == NETWORKINGSETTINGS)
            {
                DataNode node = new DataNode();
                node.NodeName = INFRASTRUCTURE;
                rootNode.AddChild(node);

                node = new DataNode();
                node.NodeName = TIMESYNCHRONIZATION;
                rootNode.AddChild(node);

                node = new DataNode();
                node.NodeName = MAILSERVER;
                rootNode.AddChild(node);
            }
        }

        #endregion

        #region SMTP

        public SMTPSettingsBO GetSMTPSettings()
        {
            // Returns null when no global settings service was found, so callers must handle a
            // missing result.
            if (m_globalSettingService != null)
            {
                return m_globalSettingService.GetSMTPSettings();
            }
            return null;
        }

        public void SetSMTPSettings(SMTPSettingsBO smtpSettingsBo)
        {
            // If the settings object is null or the service is missing, this does nothing, and
            // nothing reports that the save did not happen.
            if ((m_globalSettingService != null) && (smtpSettingsBo != null))
            {
                m_globalSettingService.SetSMTPSettings(smtpSettingsBo);
            }
        }

        #endregion SMTP

        #region NTP

        public NTPSettingsBO GetNTPSettings()
        {
            if (m_globalSettingService != null)
            {
                return m_globalSettingService.GetNTPSettings();
            }
            return null;
        }

        public void SetNTPSettings(NTPSettingsBO ntpSettingsBo)
        {
            if ((m_globalSettingService != null) && (ntpSettingsBo != null))
            {
                m_globalSettingService.SetNTPSettings(ntpSettingsBo);
            }
        }

        #endregion NTP
        #region Multicast

        public MulticastSettingsBO GetMulticastSettings()
        {
            if (m_globalSettingService != null)
            {
                return m_globalSettingService.GetMulticastSettings();
            }
            return null;
        }

        public void SetMulticastSettings(MulticastSettingsBO multicastSettingsBo)
        {
            if ((m_globalSettingService != null) && (multicastSettingsBo != null))
            {
                m_globalSettingService.SetMulticastSettings(multicastSettingsBo);
            }
        }

        #endregion Multicast

        #region QoS

        public int GetMediaPacketQoSTag()
        {
            if (m_globalSettingService != null)
            {
                return m_globalSettingService.GetMediaPacketQoSTag();
            }
            // -1 means no service is available.
            return -1;
        }

        public bool SetMediaPacketQoSTag(int tag)
        {
            if (m_globalSettingService != null)
            {
                m_globalSettingService.SetMediaPacketQoSTag(tag);
                // true only means the call was passed on without throwing. There is no try block
                // here, so any exception from the service reaches the caller.
                return true;
            }
            return false;
        }

        #endregion QoS

        #region Service Discovery

        /// <summary>
        /// Finds the DirectoryService.
        /// Called when the UI Deploys, Sets the NetworkingManager singleton's directory service to the discovered service instance.
        /// </summary>
        private void FindDirectoryService()
        {
            try
            {
                // Looks the service up by interface type and the name "DirectoryService" on the
                // configured site. If this fails, the error is published and the field stays null.
                m_directoryService = (IDirectoryService)ServiceFactory.GetService(typeof(IDirectoryService), "DirectoryService", NextivaSDKConnector.NextivaSite);
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.DirectoryServiceDiscoveryFailed);
            }
        }

        /// <summary>
        /// Finds the Global Setting Service.
        /// Called when the UI Deploys, Sets the NetwokingManager singleton's global setting service to the discovered service instance.
        /// </summary>
        private void FindGlobalSettingsService()
        {
            try
            {
                if (m_directoryService != null)
                {
                    // Fills the query template with the interface's short type name and searches
                    // the directory for matching profiles.
                    string query = String.Format(ProfileQuery.QueryAgentInterface, typeof(ISystemGlobalSettings).Name);
                    Collections.LinkedList list = m_directoryService.Query(query);
                    if (list != null && list.Count > 0)
                    {
                        // Only the first profile returned is used, and any further matches are
                        // ignored.
                        Profile profile = list[0] as Profile;
                        m_globalSettingService = (ISystemGlobalSettings)ServiceFactory.GetService(typeof(ISystemGlobalSettings), profile, NextivaSDKConnector.NextivaSite);
                    }
                    else
                    {
                        // A null or empty result is reported without an exception object, and
                        // m_globalSettingService stays null.
                        UIExceptionManager.PublishNow(this, null, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Error.NetworkingBusinessLogicServicesDiscoveryFailed);
                    }
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.Error.NetworkingBusinessLogicServicesDiscoveryFailed);
            }
        }

        #endregion
    }
}

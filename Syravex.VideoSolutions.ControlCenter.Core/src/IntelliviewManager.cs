/*
 * Keeps one shared manager that owns a "Servers" tree and a list of camera GUIDs marked as in use.
 * It also looks up an IOVReady agent through the directory service. The constructor creates the
 * tree and subscribes to node deletions from DeviceManager. Initialize empties both the tree and
 * the camera list, then raises the tree-changed notification. IsInstalled locates the agent once,
 * asks whether it is active and caches the answer. The OV Ready camera query and enabled-state
 * update pass straight to that agent, or return null or false if it was never found.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core
{
    #region using directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Syravex.Logging;
    using Syravex.VideoSolutions.Business.Extended.Client;
    using Syravex.VideoSolutions.Business.Services.Common;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using Syravex.VideoSolutions.Diagnostics.Logging;
    using Syravex.VideoSolutions.Services.Common;

    #endregion using directives

    public class IntelliviewManager : Subject
    {
        #region Declarations

        public static readonly string SERVERS_TREE_NAME = "Servers";
        public static readonly string OVREADY = "OV Ready";
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private static IntelliviewManager m_intelliviewManager = null;
        private ArrayList m_cameraList = new ArrayList();
        private IDirectoryService m_directoryService;
        private IOVReady m_ovReady;
        private bool? m_isInstalled = null;
        private bool m_ovReadyIsInstalled;

        #endregion Declarations

        #region Constructor & Destructor

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, so every
        /// caller shares one tree and one camera list.
        /// </summary>
        public static IntelliviewManager GetInstance()
        {
            if (m_intelliviewManager == null)
            {
                m_intelliviewManager = new IntelliviewManager();
            }

            return m_intelliviewManager;
        }

        /// <summary>
        /// Private so instances come only from GetInstance; the deletion handler is attached here,
        /// once per instance.
        /// </summary>
        private IntelliviewManager()
        {
            CreateTree(SERVERS_TREE_NAME);
            DeviceManager.Instance.DataNodeDeletedEvent += DataNodeDeletedHandler;
        }

        #endregion Constructor & Destructor

        #region Properties
        public bool OvReadyInstalled => m_ovReadyIsInstalled;

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Exceptions from LoadTree are published to the UI and not rethrown, so callers get no
        /// failure signal.
        /// </summary>
        public void Initialize()
        {
            try
            {
                LoadTree();
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex);
            }
        }

        /// <summary>
        /// Indicates whether the OV Ready service is found and active.
        /// </summary>
        public bool IsInstalled()
        {
            // The first result is cached even when it is false, so a failed lookup or an inactive
            // agent is not checked again by later calls.
            if (m_isInstalled == null)
            {
                m_isInstalled = CalculateIsInstalled();
            }
            return m_isInstalled.Value;
        }

        /// <summary>
        /// Returns false when the agent is not found or the activity check throws, because
        /// m_ovReadyIsInstalled keeps its default value in both cases.
        /// </summary>
        private bool CalculateIsInstalled()
        {
            try
            {
                if (FindOVReadyManager())
                {
                    m_ovReadyIsInstalled = m_ovReady.IsOVReadyActive();
                }
            }
            catch (Exception ex)
            {
                UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.CantFindAnalyticsServerServiceRepresentative);
            }

            return m_ovReadyIsInstalled;
        }

        public DeviceManager DeviceManager => DeviceManager.Instance;

        /// <summary>
        /// Returns the list of the guids of all the cameras that were selected for the camera list
        /// </summary>
        public ArrayList UsedCameras
        {
            get { return m_cameraList; }
            // The setter can replace the list with null; LoadTree copes with that by creating a
            // new list.
            set { m_cameraList = value; }
        }

        /// <summary>
        /// The Contains check keeps each GUID at most once. ArrayList compares with Equals, so two
        /// equal strings count as the same camera.
        /// </summary>
        public void AddUsedCamera(string camGuid)
        {
            if (!m_cameraList.Contains(camGuid))
            {
                m_cameraList.Add(camGuid);
            }
        }

        /// <summary>
        /// ArrayList.Remove drops only the first match, which is enough because AddUsedCamera never
        /// adds duplicates.
        /// </summary>
        public void RemoveUsedCamera(string camGuid)
        {
            if (m_cameraList.Contains(camGuid))
            {
                m_cameraList.Remove(camGuid);
            }
        }

        public void Refresh()
        {
            OnTreeChanged(SERVERS_TREE_NAME);
        }

        /// <summary>
        /// Runs only when the agent is installed, and Initialize empties the used list instead of
        /// filling it again.
        /// </summary>
        public void RefreshUsedCameraList()
        {
            if (IsInstalled())
            {
                Initialize();
            }
        }

        private void LoadTree()
        {
            m_logger.Info("Creating the Intelliview tree");
            DataNode root = this.GetTree(SERVERS_TREE_NAME);
            // The root is cleared and nothing is added back before the change notification, so
            // listeners see an empty tree.
            root.Clear();
            // Clear the list that saves the camera guids in use-
            if (m_cameraList != null)
            {
                m_cameraList.Clear();
            }
            else
            {
                m_cameraList = new ArrayList();
            }
            m_logger.Info("Done creating the Intelliview/IVAP servers tree");
            OnTreeChanged(SERVERS_TREE_NAME);
        }

        public Dictionary<int, OVReadyDeviceEntity> GetOVReadyCameras()
        {
            if (m_ovReady == null)
            {
                return null;
            }
            return m_ovReady.GetOVReadyCameras();
        }

        /// <summary>
        /// Saves the setting of the modified lists (recordings list, analytics list).
        /// </summary>
        public bool SetOVReadyEnabledState(List<OVReadyBaseEntity> modifiedList)
        {
            if (m_ovReady == null)
            {
                return false;
            }
            return m_ovReady.SetOVReadyEnabledState(modifiedList);
        }

        private bool FindOVReadyManager()
        {
            // Once m_ovReady is set, later calls return true without querying the directory again.
            if (m_ovReady == null)
            {
                try
                {
                    m_directoryService =
                        (IDirectoryService)
                        ServiceFactory.GetService(typeof(IDirectoryService), "DirectoryService",
                                                  NextivaSDKConnector.NextivaSite);
                    string query;
                    query = String.Format(ProfileQuery.QueryAgentInterface, typeof(IOVReady).Name);
                    Collections.LinkedList profiles = m_directoryService.Query(query);
                    // When several profiles match, only the first one is used.
                    if (profiles != null && profiles.Count > 0)
                    {
                        var profile = profiles[0] as Profile;
                        m_ovReady = (IOVReady)ServiceFactory.GetService(typeof(IOVReady), profile, NextivaSDKConnector.NextivaSite);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    UIExceptionManager.PublishNow(this, ex, AssemblyStrings.Error.DiscoveryOfDirectoryServiceFailed);
                }
            }
            else
            {
                return true;
            }
            // Reached when no profile matched or discovery threw. m_ovReady then stays null, and
            // the next call tries discovery again.
            return false;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Handles a node deletion event- in such a case we need to clear our list of used cameras if one of them was deleted
        /// </summary>
        /// <param name="sender">the node type being deleted</param>
        /// <param name="e">the data passed to the event</param>
        private void DataNodeDeletedHandler(object sender, DataNodeDeletedEventArgs e)
        {
            // Only reacts when the agent is installed; the first deletion may trigger discovery
            // through IsInstalled.
            if (IsInstalled())
            {
                string nodeType = sender as string;
                // The sender carries the node type as a string, and only logical nodes are treated
                // as cameras.
                if ((nodeType == DeviceManager.LOGICAL) && (m_cameraList != null))
                {
                    // A null event argument or DataNode gives a null GUID, which the next check
                    // skips.
                    string camGuid = e != null && e.DataNode != null ? e.DataNode.NodeGUID : null;
                    if (!string.IsNullOrEmpty(camGuid) && m_cameraList.Contains(camGuid))
                    {
                        this.RemoveUsedCamera(camGuid);
                    }
                }
            }
        }

        #endregion Private Methods
    }
}

/*
 * Keeps the Control Center's device trees as DataNode hierarchies reached through GetTree: the
 * online logical, physical, browser and recorder trees, and the offline copies that the System
 * Setup Wizard path edits. A lazily created shared instance is exposed through Instance. Loaders
 * rebuild a tree from ServicesManager or BusinessLogicDalManager data and raise tree-changed
 * events. Edit methods check m_offlineMode: online they call the server, offline they change only
 * the offline trees, using negative temporary IDs and the NotInDatabase, InMemoryOnly and Deleted
 * node states. Offline logical nodes point to physical nodes through Tag, physical nodes list them
 * in Elements, and m_devicesTable maps each GUID to its nodes. Screen, firmware, tamper and
 * profile caches have their own locks, and a timer refreshes tree columns in the background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Business.Common;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core.Tasks;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
using Syravex.VideoSolutions.ControlCenter.Workspaces;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// Contains all the manager classes that all instances of a Control Center application component 
    /// will use to work with the shared data objects.
    /// </summary>
    public class DeviceManager : Subject
    {
        #region Properties and Variables

        /// <summary>
        /// These names are the keys passed to CreateTree and GetTree and the sender value of the
        /// tree events. Handlers compare them with ==, which for strings compares text, so each
        /// name must resolve to a distinct text for the trees to stay apart.
        /// </summary>
        public static readonly string PHYSICAL = AssemblyStrings.UserInterface.Physical;
        public static readonly string LOGICAL = AssemblyStrings.UserInterface.Logical;
        public static readonly string RECORDER = AssemblyStrings.UserInterface.RecorderNode;
        public static readonly string ESM = AssemblyStrings.UserInterface.ESMServersNode;
        public static readonly string BROWSER = AssemblyStrings.UserInterface.BrowserNode;
        /// <summary>
        /// The *_OFFLINE names key the copies built by SetOfflineTree and LoadLocationTree. Offline
        /// edits (add, move, remove, rename) work on these copies, separate from the online
        /// LOGICAL, PHYSICAL and RECORDER trees.
        /// </summary>
        public static readonly string PHYSICAL_OFFLINE = AssemblyStrings.UserInterface.PhysicalViewNode;
        public static readonly string LOGICAL_OFFLINE = AssemblyStrings.UserInterface.LogicalViewNode;
        public static readonly string RECORDER_OFFLINE = AssemblyStrings.UserInterface.RecorderViewNode;
        public static readonly string UNASSIGNED_RECORDER_OFFLINE = AssemblyStrings.UserInterface.UnassignedRecordersNode;
        public static readonly string ESM_OFFLINE = AssemblyStrings.UserInterface.ESMViewNode;
        public static readonly string LOCATION_OFFLINE = AssemblyStrings.UserInterface.Locations;
        /// <summary>
        /// The constructor creates this tree, but none of the loaders in this class fills it.
        /// </summary>
        public static readonly string NEW_DEVICES = AssemblyStrings.UserInterface.NewDevices;

        /// <summary>
        /// The first delay and the period of the property refresh timer, in milliseconds: 10 * 1000
        /// = 10000 ms. Once the callback has stopped the timer, UpdateTreeProperties restarts it at
        /// 1000 ms instead.
        /// </summary>
        public static readonly int REFRESH_TREE_TIMER_TIMEOUT = 10 * 1000; //10 sec

        /// <summary>
        /// Scratch output of GetElementsListFromTree and GetElementsListFromTree2, which only
        /// append to it. A caller must assign a fresh list before a walk, as
        /// UpdateCameraFromRecorder does, or results from an earlier walk are mixed in.
        /// </summary>
        private ArrayList m_elementsListFromTree;
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        /// <summary>
        /// Backing field of Instance; it is created only under m_lock.
        /// </summary>
        private static DeviceManager m_instance = null;
        private static object m_lock = new object();
        /// <summary>
        /// Maps a device GUID to an ArrayList of every offline node created for that device.
        /// AddNodeInDevicesTable adds to an entry without duplicates, and RemoveNodeInDevicesTable
        /// drops the whole key when its list becomes empty.
        /// </summary>
        private Hashtable m_devicesTable;

        /// <summary>
        /// Static, so it is shared by all instances. It stays true until Initialize reads the real
        /// setting from ServicesManager.
        /// </summary>
        private static bool m_audioEnabled = true;

        /// <summary>
        /// Timing wrapper created by StartOffLineBatch and stopped by EndOffLineBatch.
        /// EndOffLineBatch dereferences it, so a batch must be started before it is ended.
        /// </summary>
        private static PerfWrapper m_perfWrapper = null;

        //DeviceManager == 'Offline Batch' => Replacing device is done without removing camera offline.
        private Hashtable m_devicesTableBak;

        /// <summary>
        /// Snapshots taken by SswBackupBuffers and put back by SswRestoreBuffers. They are null
        /// until the first backup runs.
        /// </summary>
        private ArrayList m_deviceNamesBak;
        private ArrayList m_deviceFreeNamesBak;
        private ArrayList m_oldSelectedBak;
        private Dictionary<string, string> m_screenNamesInUseBak;
        private Dictionary<int, Dictionary<int, string>> m_screensToMonitorsTableBak;
        private Dictionary<int, int> m_monitorToScreenTableBak;

        /// <summary>
        /// Names already given to offline cameras and monitors. GetNewDeviceId numbers past them
        /// and AddNewCamera and AddNewMonitor append to them. Switching offline replaces this list
        /// with ServicesManager.DeviceNames; switching online clears it.
        /// </summary>
        private ArrayList m_deviceNames = new ArrayList();
        /// <summary>
        /// Names released when offline devices are removed from the system. GetNewDeviceId takes
        /// these first, before counting up for a new number.
        /// </summary>
        private ArrayList m_deviceFreeNames = new ArrayList();
        /// <summary>
        /// The selection of the tree that was current before the last switch.
        /// ChangeCurrentSelectedTree keeps it so a later switch back can restore it.
        /// </summary>
        private ArrayList m_oldSelected = new ArrayList();
        private object m_screenNamesInUseLock = new object();
        /// <summary>
        /// Maps a screen name to the upper-case video output GUID. LoadScreensData and
        /// GetNewScreenName fill it, DataNodeChangedHandler re-keys an entry on rename, and
        /// DeleteScreenData prunes it. Every access here is made under m_screenNamesInUseLock.
        /// </summary>
        private Dictionary<string, string> m_screenNamesInUse = new Dictionary<string, string>();
        private object m_screensToMonitorsTableLock = new object();
        /// <summary>
        /// Maps a screen ID to a second table of monitor ID to video decoder GUID text.
        /// LoadScreensData builds it and DeleteScreenData removes a screen's entry.
        /// </summary>
        private Dictionary<int, Dictionary<int, string>> m_screensToMonitorsTable = new Dictionary<int, Dictionary<int, string>>();
        private object m_monitorToScreenTableLock = new object();
        /// <summary>
        /// Reverse map from monitor ID to screen ID. Where code holds more than one screen lock,
        /// they are taken in this order: names, then screens-to-monitors, then monitor-to-screen.
        /// Keep that order to avoid deadlock.
        /// </summary>
        private Dictionary<int, int> m_monitorToScreenTable = new Dictionary<int, int>();

        private ServicesManager m_servicesManager;

        /// <summary>
        /// The last number picked by GetNewDeviceId. AddNewCamera and AddNewMonitor read this field
        /// after the call instead of using its return value.
        /// </summary>
        private int m_newDevId = -1;
        /// <summary>
        /// Next temporary ID for a group created offline. It counts down from -1 (then -2, -3, and
        /// so on), so each offline group gets its own negative ID until the server assigns a real
        /// one.
        /// </summary>
        private long m_newGroupId = -1;
        /// <summary>
        /// The same countdown for offline devices that get no ID from a deleted instance, used by
        /// AddEquipmentOffline.
        /// </summary>
        private long m_nextDeviceId = -1;
        /// <summary>
        /// A bit set of Component flags reported as ready. The ComponentReady setter only ORs bits
        /// in, and nothing in this class clears them.
        /// </summary>
        private int m_componentReady;
        private object m_componentReadyLock = new object();

        private string m_currentSelectedTree;
        private bool m_offlineMode;

        /// <summary>
        /// True while a RemoveNode call is in progress. Nested calls made for child nodes see it
        /// set, so only the outermost call does the final removal and resets it.
        /// </summary>
        private bool m_deleteRecursive;

        /// <summary>
        /// Set between StartOffLineBatch and EndOffLineBatch. While it is set, offline RemoveNode
        /// skips the per-call selection reset and the UpdateCameraFromRecorder rebuild, so a batch
        /// pays for them once at the end.
        /// </summary>
        private bool m_offLineBatch;

        /// <summary>
        /// Default used until Initialize reads the configured value. Initialize falls back to it
        /// again when the configured value is zero or negative.
        /// </summary>
        private int m_maxPortsPerRecorder = 600;
        private int m_maxPortsPerSystem;

        /// <summary>
        /// Maps a device GUID either to a FirmwareInfo or to a plain value whose text is a version
        /// or a marker string. UpdatePhysicalTreeProperties replaces the whole table on each
        /// refresh, and OnDeviceReplacementEnded adds entries.
        /// </summary>
        private Hashtable m_deviceFirmwareVersionTable;
        private object m_deviceFirmwareVersionLock = new object();

        /// <summary>
        /// Maps a camera GUID to its tamper state text. It is replaced on each logical refresh, and
        /// the getter hands out the table object itself.
        /// </summary>
        private Hashtable m_camerasTamperedStateTable;
        public Hashtable CamerasTamperedStateTable
        {
            get { return m_camerasTamperedStateTable; }
        }

        /// <summary>
        /// The flags are ORed into ComponentReady. Example: CAMERA | MONITOR = 0x3, which
        /// VerifyDevicesReady still rejects because EQUIPMENT (0x4) is missing. RECORDER is not one
        /// of the bits that check looks at.
        /// </summary>
        [Flags]
        public enum Component
        {
            CAMERA = 0x1,
            MONITOR = 0x2,
            EQUIPMENT = 0x4,
            RECORDER = 0x8
        };

        /// <summary>
        /// Serialize the tree-property refreshes: m_logicalLock covers the logical-offline refresh
        /// and its events, and m_physicalLock covers the whole physical refresh.
        /// </summary>
        private object m_logicalLock = new object();
        private object m_physicalLock = new object();
        /// <summary>
        /// Created by the first UpdateTreeProperties call. Its callback stops it after each tick,
        /// and the next request restarts it.
        /// </summary>
        private SyravexTimer m_refreshTreeTimer;
        /// <summary>
        /// Tree names waiting for a property refresh. This list is also the timer's state object,
        /// so UpdateTreeProperties and the timer callback both lock this same list.
        /// </summary>
        private StringList m_listTreesToUpdate = new StringList();
        /// <summary>
        /// Maps a profile GUID to its ProfileObject; it is null until LoadProfileObjectCache runs.
        /// GetProfileObject checks for null, but GetProfileObjectFromServer and
        /// AddDeviceProfileObject index the cache directly, so it must be loaded first.
        /// </summary>
        private Dictionary<Guid, ProfileObject> m_profileObjectCache;
        private object m_profileObjectLock = new object();

        public static bool IsAudioEnabled
        {
            get { return m_audioEnabled; }
        }

        public int ComponentReady
        {
            get { return m_componentReady; }
            // Assigning adds flags rather than replacing them. Setting CAMERA and then MONITOR
            // leaves 0x3, and no setter call can remove a flag. The debug text casts the single
            // value passed in, not the combined state.
            set
            {
                lock (m_componentReadyLock)
                {
                    m_componentReady |= value;

                    if (m_logger.IsDebugEnabled)
                        m_logger.Debug(" Component " + ((Component)value).ToString() + " is now ready");
                }
            }
        }
        #endregion

        #region Constructor & Singleton

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceManager"/> class.
        /// </summary>
        public DeviceManager()
        {
            // The device table must exist before any tree is linked. Every tree name except ESM
            // gets a tree here; the root objects are created once and later loaders empty and
            // refill them in place.
            m_devicesTable = new Hashtable();
            m_currentSelectedTree = LOGICAL;
            CreateTree(LOGICAL);
            CreateTree(PHYSICAL);
            CreateTree(BROWSER);
            CreateTree(RECORDER);

            CreateTree(PHYSICAL_OFFLINE);
            CreateTree(LOGICAL_OFFLINE);
            CreateTree(RECORDER_OFFLINE);
            CreateTree(UNASSIGNED_RECORDER_OFFLINE);
            CreateTree(ESM_OFFLINE);
            CreateTree(LOCATION_OFFLINE);
            CreateTree(NEW_DEVICES);
            // Initialize must run before the subscription below, because Initialize is what sets
            // m_servicesManager.
            Initialize();

            // A device-tree change reported by ServicesManager relinks the offline logical nodes
            // to their physical nodes (UpdateDeviceTree calls LinkPhysicalToLogicalTree).
            m_servicesManager.DeviceTreeChangeEvent += UpdateDeviceTree;

            // Both handlers keep this class's own caches in step with events raised through the
            // base events: the previous selection and screen data on deletes, and screen-name keys
            // on renames.
            DataNodeDeletedEvent += DataNodeDeletedHandler;
            DataNodeChangedEvent += DataNodeChangedHandler;
        }

        public void Dispose()
        {
            // Only the two business-services subscriber singletons are disposed; the trees, caches
            // and refresh timer are left as they are.
            BusinessServicesSubscriber.Instance.Dispose();
            BusinessServicesSubscriberSlim.Instance.Dispose();
        }

        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        public static DeviceManager Instance
        {
            get
            {
                // The lock makes sure the first creation happens once, even when several threads
                // ask for Instance at the same time. Later calls still take the lock before
                // returning the field.
                lock (m_lock)
                {
                    if (m_instance == null)
                        m_instance = new DeviceManager();

                    return m_instance;
                }
            }
        }

        /// <summary>
        /// Gets the singleton instance of the device manager. This is the same as accessing the Instance property
        /// directly.
        /// </summary>
        public static DeviceManager GetInstance()
        {
            return Instance;
        }

        public bool OfflineMode
        {
            get { return (m_offlineMode); }
            set
            {
                // Only a real change runs the switch logic, so assigning the current value again
                // has no effect.
                if (m_offlineMode != value)
                {
                    m_offlineMode = value;

                    //automatic session renewal is only necessary when offline
                    RenewSessionTask.Instance.AutomaticSessionRenewal = m_offlineMode;

                    // Going online drops the offline name list. Going offline calls GetTree for
                    // LOGICAL_OFFLINE and then takes the name list from ServicesManager, which
                    // replaces the list object rather than its contents.
                    if (!m_offlineMode)
                    {
                        m_logger.Info("DeviceManager now in ONLINE mode");
                        m_deviceNames.Clear();
                    }
                    else
                    {
                        m_logger.Info("DeviceManager now in OFFLINE mode");
                        GetTree(DeviceManager.LOGICAL_OFFLINE);
                        m_deviceNames = m_servicesManager.DeviceNames;
                    }
                }
            }
        }

        #endregion

        #region Events

        public delegate void TreeViewChangeEventHandler(object sender, EventArgs e);
        public delegate void TreeViewChangeFinishedEventHandler(object sender, EventArgs e);

        private TreeViewChangeEventHandler m_treeViewChangeEventHandlers;
        private TreeViewChangeFinishedEventHandler m_treeViewChangeFinishedEventHandlers;

        /// <summary>
        /// Raised by ChangeCurrentSelectedTree after the current tree has switched and before the
        /// selection is carried over. The sender is this manager and the event args are null.
        /// </summary>
        public event TreeViewChangeEventHandler TreeViewChangeEvent
        {
            add
            {
                TreeViewChangeEventHandler handler = m_treeViewChangeEventHandlers;
                TreeViewChangeEventHandler newHandler;
                do
                {
                    newHandler = (TreeViewChangeEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<TreeViewChangeEventHandler>(
                        ref m_treeViewChangeEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                TreeViewChangeEventHandler handler = m_treeViewChangeEventHandlers;
                TreeViewChangeEventHandler newHandler;
                do
                {
                    newHandler = (TreeViewChangeEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<TreeViewChangeEventHandler>(
                        ref m_treeViewChangeEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        /// <summary>
        /// Raised by ChangeCurrentSelectedTree only when keepCurrentSelected is true, after the
        /// browser selection has been mapped into the new tree. The sender is this manager and the
        /// event args are null.
        /// </summary>
        public event TreeViewChangeFinishedEventHandler TreeViewChangeFinishedEvent
        {
            add
            {
                TreeViewChangeFinishedEventHandler handler = m_treeViewChangeFinishedEventHandlers;
                TreeViewChangeFinishedEventHandler newHandler;
                do
                {
                    newHandler = (TreeViewChangeFinishedEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<TreeViewChangeFinishedEventHandler>(
                        ref m_treeViewChangeFinishedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                TreeViewChangeFinishedEventHandler handler = m_treeViewChangeFinishedEventHandlers;
                TreeViewChangeFinishedEventHandler newHandler;
                do
                {
                    newHandler = (TreeViewChangeFinishedEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<TreeViewChangeFinishedEventHandler>(
                        ref m_treeViewChangeFinishedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        /// <summary>
        /// Raised by UpdateNumberOfOfflineCameras with the number of offline cameras directly under
        /// ALL CAMERAS, or null when that group is not found, so handlers can tell an unknown count
        /// from zero.
        /// </summary>
        public delegate void OfflineCameraCountChangedEventHandler(int? numOfflineCameras);
        private OfflineCameraCountChangedEventHandler m_OfflineCameraCountChangedEventHandlers;

        public event OfflineCameraCountChangedEventHandler OfflineCameraCountChangedEvent
        {
            add
            {
                OfflineCameraCountChangedEventHandler handler = m_OfflineCameraCountChangedEventHandlers;
                OfflineCameraCountChangedEventHandler newHandler;
                do
                {
                    newHandler = (OfflineCameraCountChangedEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<OfflineCameraCountChangedEventHandler>(
                        ref m_OfflineCameraCountChangedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                OfflineCameraCountChangedEventHandler handler = m_OfflineCameraCountChangedEventHandlers;
                OfflineCameraCountChangedEventHandler newHandler;
                do
                {
                    newHandler = (OfflineCameraCountChangedEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<OfflineCameraCountChangedEventHandler>(
                        ref m_OfflineCameraCountChangedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        private void OnOfflineCameraCountChanged(int? numOfflineCameras)
        {
            if (m_OfflineCameraCountChangedEventHandlers != null)
                m_OfflineCameraCountChangedEventHandlers(numOfflineCameras);
        }

        /// <summary>
        /// Raised by UpdateTreeDataNodesStatus once for each updated node array whose first node is
        /// a camera. treeName is the tree the array came from and node is that first node.
        /// </summary>
        public delegate void CameraStatusChangedEventHandler(string treeName, DataNode node);
        private CameraStatusChangedEventHandler m_cameraStatusChangedEventHandlers;

        public event CameraStatusChangedEventHandler CameraStatusChangedEvent
        {
            add
            {
                CameraStatusChangedEventHandler handler = m_cameraStatusChangedEventHandlers;
                CameraStatusChangedEventHandler newHandler;
                do
                {
                    newHandler = (CameraStatusChangedEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<CameraStatusChangedEventHandler>(
                        ref m_cameraStatusChangedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                CameraStatusChangedEventHandler handler = m_cameraStatusChangedEventHandlers;
                CameraStatusChangedEventHandler newHandler;
                do
                {
                    newHandler = (CameraStatusChangedEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<CameraStatusChangedEventHandler>(
                        ref m_cameraStatusChangedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        private void OnCameraStatusChanged(string treeName, DataNode node)
        {
            if (m_cameraStatusChangedEventHandlers != null)
                m_cameraStatusChangedEventHandlers(treeName, node);
        }

        /// <summary>
        /// The monitor counterpart of CameraStatusChangedEvent, raised for arrays whose first node
        /// is a monitor.
        /// </summary>
        public delegate void MonitorStatusChangedEventHandler(string treeName, DataNode node);
        private MonitorStatusChangedEventHandler m_monitorStatusChangedEventHandlers;
        public event MonitorStatusChangedEventHandler MonitorStatusChangedEvent
        {
            add
            {
                MonitorStatusChangedEventHandler handler = m_monitorStatusChangedEventHandlers;
                MonitorStatusChangedEventHandler newHandler;
                do
                {
                    newHandler = (MonitorStatusChangedEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<MonitorStatusChangedEventHandler>(
                        ref m_monitorStatusChangedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                MonitorStatusChangedEventHandler handler = m_monitorStatusChangedEventHandlers;
                MonitorStatusChangedEventHandler newHandler;
                do
                {
                    newHandler = (MonitorStatusChangedEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<MonitorStatusChangedEventHandler>(
                        ref m_monitorStatusChangedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        private void OnMonitorStatusChanged(string treeName, DataNode node)
        {
            if (m_monitorStatusChangedEventHandlers != null)
                m_monitorStatusChangedEventHandlers(treeName, node);
        }
        
        /// <summary>
        /// Raised with a tree name after its tamper or firmware columns were refreshed. The refresh
        /// runs from the timer callback, so handlers run on whatever thread the timer uses.
        /// </summary>
        public delegate void UpdateTreePropertiesEventHandler(string treeName);
        private UpdateTreePropertiesEventHandler m_updateTreePropertiesEventHandlers;

        public event UpdateTreePropertiesEventHandler UpdateTreePropertiesEvent
        {
            add
            {
                UpdateTreePropertiesEventHandler handler = m_updateTreePropertiesEventHandlers;
                UpdateTreePropertiesEventHandler newHandler;
                do
                {
                    newHandler = (UpdateTreePropertiesEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<UpdateTreePropertiesEventHandler>(
                        ref m_updateTreePropertiesEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                UpdateTreePropertiesEventHandler handler = m_updateTreePropertiesEventHandlers;
                UpdateTreePropertiesEventHandler newHandler;
                do
                {
                    newHandler = (UpdateTreePropertiesEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<UpdateTreePropertiesEventHandler>(
                        ref m_updateTreePropertiesEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        private void OnUpdateTreeProperties(string treeName)
        {
            if (m_updateTreePropertiesEventHandlers != null)
                m_updateTreePropertiesEventHandlers(treeName);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize the Device Manager.
        /// </summary>
        public void Initialize()
        {
            // Also called again by InitializeSsw, so the audio flag and port limits are re-read
            // from ServicesManager each time it runs.
            m_logger.Debug("Initialize Device Manager");

            m_servicesManager = ServicesManager.GetInstance();

            m_audioEnabled = m_servicesManager.IsAudioEnabled;

            m_maxPortsPerRecorder = m_servicesManager.GetMaxCamerasForARecorder();
            m_maxPortsPerSystem = m_servicesManager.GetMaxCamerasForThisSystem();

            // A configured value of 0 or less is replaced by 600 and a warning is logged. The
            // per-system limit is kept exactly as returned, with no such check.
            if (m_maxPortsPerRecorder <= 0)
            {
                m_maxPortsPerRecorder = 600;
                m_logger.Warn("Configuration of 'MaxPortsPerRecorder' is either too small or not a number. Resetting to default value." + m_maxPortsPerRecorder);
            }

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("Configuration: MaxPortsPerRecorder = {0}", m_maxPortsPerRecorder));
        }

        public void LoadProfileObjectCache(bool ForceRefresh)
        {
            // Replaces the whole cache with what the DAL returns; ForceRefresh is passed through
            // unchanged.
            lock (m_profileObjectLock)
            {
                m_profileObjectCache = BusinessLogicDalManager.Instance.GetProfileObjectCache(ForceRefresh);
            }
        }
        
        public ProfileObject GetProfileObjectFromServer(string profileObjectGuid)
        {
            ProfileObject po = null;

            // The fetched object and each sub-object returned by GetProfileObjects(null) are
            // written into the cache under their own GUIDs, overwriting older entries. A null
            // result leaves the cache untouched and returns null. GetProfileObject calls this
            // while already holding the same lock, which C# locks allow on one thread.
            lock (m_profileObjectLock)
            {
                po = BusinessLogicDalManager.Instance.GetProfileObject(profileObjectGuid);
                if (po != null)
                {
                    m_profileObjectCache[po.ProfileObjectGuid] = po;
                    
                    ProfileObject[] subs = po.GetProfileObjects(null);
                    if (subs != null)
                    {
                        foreach (ProfileObject sub in subs)
                        {
                            m_profileObjectCache[sub.ProfileObjectGuid] = sub;
                        }
                    }
                }
            }
            return (po);
        }

        public void InitializeSsw(bool initOfflineTree)
        {
            // Order matters. SetOfflineTree builds the offline trees; UpdateCameraFromRecorder
            // needs the recorder and logical offline trees; LoadLocationTree needs
            // RECORDER_OFFLINE. With initOfflineTree false, the trees from an earlier load are
            // used as they are.
            if (initOfflineTree)
                SetOfflineTree();

            Initialize();
            if (initOfflineTree)
                UpdateCameraFromRecorder();

            LoadLocationTree(LOCATION_OFFLINE, RECORDER_OFFLINE);

            //by default, the recorder node is closed at SSW startup
            DataNode tree = GetTree(RECORDER_OFFLINE);

            // Only the top-level recorder nodes are collapsed. An empty recorder tree stops the
            // wizard start with an exception.
            if (tree.Count > 0)
            {
                foreach (DataNode node in tree.Childs)
                    node.Expanded = false;

                UpdateOfflineTrees(RECORDER_OFFLINE);
            }
            else
            {
                throw new SyravexException(AssemblyStrings.Warning.NoConfiguredRecorder);
            }
        }

        public bool VerifyDevicesReady()
        {
            int state = ComponentReady;
            bool isReady = false;

            // The checks run in order and report only the first missing flag, with EQUIPMENT
            // checked last. The method never returns false: when a flag is missing it logs a
            // warning and throws.
            if ((state & (int)Component.CAMERA) == 0)
                m_logger.Warn("System Setup Wizard cannot start because CAMERAs are not set yet in the Device Manager");
            else if ((state & (int)Component.MONITOR) == 0)
                m_logger.Warn("System Setup Wizard cannot start because MONITORs are not set yet in the Device Manager");
            else if ((state & (int)Component.EQUIPMENT) == 0)
                m_logger.Warn("System Setup Wizard cannot start because EQUIPMENTs are not set yet in the Device Manager");
            else
                isReady = true;

            if (!isReady)
                throw new SyravexException(AssemblyStrings.UserInterface.ControlCenterNotReady);

            return (isReady);
        }

        public int MaxPortPerRecorder
        {
            get { return m_maxPortsPerRecorder; }
        }

        public int MaxPortPerSystem
        {
            get { return m_maxPortsPerSystem; }
        }

        public ServicesManager ServicesManager
        {
            get { return m_servicesManager; }
        }

        public string CurrentSelectedTree
        {
            get { return m_currentSelectedTree; }
            // A plain assignment: unlike ChangeCurrentSelectedTree, it neither moves nor clears
            // any selection.
            set { m_currentSelectedTree = value; }
        }

        /// <summary>
        /// Get the given tree.
        /// </summary>
        /// <param name="treeName">the name of the tree to get.</param>
        /// <returns>the tree</returns>
        public DataNode GetTreeNode(string treeName)
        {
            return (GetTree(treeName));
        }

        /// <summary>
        /// Get the logical tree.
        /// </summary>
        /// <returns>the logical tree</returns>
        public DataNode GetLogicalTree()
        {
            return (GetLogicalTree(LOGICAL));
        }

        /// <summary>
        /// Build and return the physical tree.
        /// </summary>
        /// <param name="treeName">tree name</param>
        /// <param name="useThread">use thread or not</param>
        public void LoadPhysicalTree(string treeName, bool useThread)
        {
            // Empties the named tree, rebuilds the equipment root from ServicesManager, and raises
            // a tree change for it.
            m_logger.Info(string.Format("LoadPhysicalTree({0})", treeName));

            PerfWrapper diag = new PerfWrapper(m_logger, "Load physical tree : " + treeName);

            //clean tree
            DataNode physicalTree = GetTree(treeName);
            // The root object is kept and emptied in place. Its GUID index is cleared too, so
            // GetDataNodesByGuid cannot return nodes from the old contents.
            physicalTree.Clear();

            if (physicalTree.DataNodeIndex != null)
                physicalTree.DataNodeIndex.Clear();

            physicalTree.NodeName = treeName;
            physicalTree.NodeID = m_servicesManager.GetEquipmentRootNodeId().ToString();
            physicalTree.Type = (int)DeviceType.Equipment;
            physicalTree.IsGroup = true;
            physicalTree.InitialNode = true;
            physicalTree.CanBeDeleted = false;

            // useThread is passed to ServicesManager unchanged; SetOfflineTree passes false.
            m_servicesManager.GetEquipmentsGroups(physicalTree, useThread);
            OnTreeChanged(treeName);
            diag.Stop();
        }

        public void UpdateDeviceTree()
        {
            // Handler for ServicesManager.DeviceTreeChangeEvent, subscribed in the constructor.
            LinkPhysicalToLogicalTree();
        }

        public void RemapNodeGuidAndIndexes(DataNode node, string newNodeGUID, string newNodeLink, bool notifyRequired)
        {
            // Nothing happens when the node is null or already has the new GUID. Otherwise every
            // node indexed under the old GUID, and the node itself, are moved to the new key; a
            // non-empty newNodeLink also replaces their NodeLink.
            if (node != null && node.NodeGUID != newNodeGUID)
            {
                DataNode[] nodeArray = node.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);

                if (nodeArray != null)
                {
                    foreach (DataNode dn in nodeArray)
                    {
                        // Each node is taken out of the index before its GUID changes and added
                        // back afterwards. The index is keyed by GUID, so changing the GUID in
                        // place would leave the entry under the old key.
                        dn.DataNodeIndex.RemoveDataNodeFromIndex(dn);
                        dn.NodeGUID = newNodeGUID;

                        if (!string.IsNullOrEmpty(newNodeLink))
                            dn.NodeLink = newNodeLink;

                        dn.DataNodeIndex.AddDataNodeToIndex(dn);
                    }
                }

                node.DataNodeIndex.RemoveDataNodeFromIndex(node);
                node.NodeGUID = newNodeGUID;

                if (!string.IsNullOrEmpty(newNodeLink))
                    node.NodeLink = newNodeLink;

                node.DataNodeIndex.AddDataNodeToIndex(node);

                // With notifyRequired, one Replaced change is raised on LOGICAL for the node, plus
                // one on RECORDER when the node is a camera or video channel.
                if (notifyRequired)
                {
                    DataNodeChangedEventArgs args = new DataNodeChangedEventArgs();
                    args.DataNode = node;
                    args.OldValue = string.IsNullOrEmpty(newNodeLink) ? newNodeGUID : newNodeLink;
                    args.ChangeType = DataNode.ChangingType.Replaced;

                    OnDataNodeChanged(LOGICAL, args);

                    if (node.Type == (int)DeviceType.Camera || node.Type == (int)DeviceType.VideoChannel)
                        OnDataNodeChanged(RECORDER, args);
                }
            }
        }

        /// <summary>
        /// RefreshTreeTimerCallback (called by RefreshTreeTimer)
        /// </summary>
        private void RefreshTreeTimerCallback(object state)
        {
            m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("RefreshTreeTimerCallback", state.ToString()));

            try
            {
                //stop all timers during update
                m_refreshTreeTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

                StringList listOfTreesToUpdate = new StringList();

                //take listOfTreesToUpdate content and make a local copy.
                StringList listTreesBuffer = state as StringList;

                if (listTreesBuffer != null)
                {
                    //*** begin of critical section 
                    lock (listTreesBuffer)
                    {
                        listOfTreesToUpdate.AddRange(listTreesBuffer);
                        listTreesBuffer.Clear();
                    }
                    //*** end of critical section 

                    //update logical trees
                    if (listOfTreesToUpdate.Contains(DeviceManager.LOGICAL) || listOfTreesToUpdate.Contains(DeviceManager.LOGICAL_OFFLINE))
                    {
                        UpdateLogicalTreeProperties();
                    }

                    //update physical trees
                    if (listOfTreesToUpdate.Contains(DeviceManager.PHYSICAL))
                    {
                        UpdatePhysicalTreeProperties();
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Error("Exception caught in RefreshTreeTimerCallback.", e);
            }

            m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("RefreshTreeTimerCallback", state.ToString()));
        }

        public void UpdateTreeProperties(string treeName)
        {
            // Queues a tree for the background refresh and makes sure the timer will fire. A null
            // name is not queued, but it still creates or restarts the timer.
            m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("UpdateTreeProperties", treeName));

            //*** begin of critical section 
            lock (m_listTreesToUpdate)
            {
                //add the tree to the list
                if (treeName != null)
                    m_listTreesToUpdate.Add(treeName);

                //If the DeviceManager object is already existing, (ex. not created of the 1st time)
                //Then change the existing Timer To launch only once, 1sec later.
                if (m_refreshTreeTimer == null)
                {
                    //DataNodesStatus has not been updated in over more than 10 seconds.
                    //Launch a timer with a 10 seconds interval, that never stop launching
                    m_refreshTreeTimer = new SyravexTimer(
                        new System.Threading.TimerCallback(RefreshTreeTimerCallback),
                        m_listTreesToUpdate,
                        REFRESH_TREE_TIMER_TIMEOUT,
                        REFRESH_TREE_TIMER_TIMEOUT,
                        "DeviceManager_RefreshTreeTimer");
                }
                else if (m_refreshTreeTimer != null && m_refreshTreeTimer.DueTime == System.Threading.Timeout.Infinite)
                {
                    m_refreshTreeTimer.Change(1 * 1000, 1 * 1000);//1sec later, not every 10 seconds
                }
            }
            //*** end of critical section 
            m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("UpdateTreeProperties", treeName));
        }

        private void UpdateLogicalTreeProperties()
        {
            // The tamper table is fetched once per refresh and shared by both logical trees. The
            // online tree is updated before the lock; the offline tree and both events are handled
            // under m_logicalLock.
            m_camerasTamperedStateTable = ServicesManager.GetInstance().GetCamerasTamperedState();

            //update Camera tamper status every 10 seconds
            UpdateLogicalTreeProperties(GetTree(LOGICAL));

            //Update the Graphical UI with the retrieved status
            lock (m_logicalLock)
            {
                OnUpdateTreeProperties(LOGICAL);

                //do the same with the logical offline tree
                UpdateLogicalTreeProperties(GetTree(LOGICAL_OFFLINE));

                OnUpdateTreeProperties(LOGICAL_OFFLINE);
            }
        }

        private void UpdateLogicalTreeProperties(DataNode node)
        {
            // Walks the whole subtree depth first. When the tamper table is null, nodes keep their
            // current tamper text.
            if (node != null)
            {
                if (m_camerasTamperedStateTable != null)
                {
                    //Update Camera Tamper Properties
                    //Update all the columns for both instances of cameras at the same time
                    //When the user changes the graphical tree, the update will already have been done.
                    //=> avoid repetition when graphical tree switched.
                    string tamperProperty = node.NodeGUID != null ? (string)m_camerasTamperedStateTable[node.NodeGUID] : null;
                    // Example: the table maps a GUID to "Tampered", so the node gets the localized
                    // Tampered text. Any other value, or no entry, gives an empty string, which
                    // clears an earlier mark.
                    tamperProperty = tamperProperty != null && tamperProperty == "Tampered" ? (string)AssemblyStrings.UserInterface.Tampered : String.Empty;
                    node.TamperedState = tamperProperty;
                }

                if (node.Count > 0)
                {
                    foreach (DataNode child in node.Childs)
                        UpdateLogicalTreeProperties(child);
                }
            }
        }

        private void UpdatePhysicalTreeProperties()
        {
            lock (m_physicalLock)
            {
                // The table is swapped under its own lock so the per-node reads below never see a
                // half-replaced reference. Only PHYSICAL is walked; the other physical trees keep
                // their values.
                lock (m_deviceFirmwareVersionLock)
                {
                    m_deviceFirmwareVersionTable = ServicesManager.GetInstance().GetDevicesFirmwareVersions();
                }

                //Update Device Properties
                //Update all the columns for both instances of devices at the same time
                //When the user changes the graphical tree, the update will already have been done.
                //=> avoid repetition when graphical tree switched.
                UpdatePhysicalTreeProperties(GetTree(PHYSICAL));

                OnUpdateTreeProperties(PHYSICAL);
            }
        }

        private void UpdatePhysicalTreeProperties(DataNode node)
        {
            if (node != null)
            {
                // Starts from the node's current values, so a node with no table entry gets them
                // written back unchanged.
                bool isFirmwareUpdatable = node.IsFirmwareUpdatable;
                string firmwareVersion = node.FirmwareVersion;
                string recommendedFirmwareVersion = node.RecommendedFirmwareVersion;

                lock (m_deviceFirmwareVersionLock)
                {
                    if (m_deviceFirmwareVersionTable != null)
                    {
                        if (node.NodeGUID != null && m_deviceFirmwareVersionTable[node.NodeGUID] != null)
                        {
                            object obj = m_deviceFirmwareVersionTable[node.NodeGUID];
                            // A FirmwareInfo entry supplies the version, the updatable flag and
                            // the recommended version. Any other entry supplies only the version,
                            // as its text.
                            if (obj is FirmwareInfo)
                            {
                                FirmwareInfo firmwareInfo = (FirmwareInfo)obj;
                                firmwareVersion = firmwareInfo.FirmwareVersion;

                                FirmwareInfo firmwareStatus = (FirmwareInfo)obj;
                                isFirmwareUpdatable = firmwareStatus.IsUpdatable;
                                recommendedFirmwareVersion = ((FirmwareInfo)obj).RecommendedFirmwareVersion;
                            }
                            else
                            {
                                firmwareVersion = obj.ToString();
                            }
                        }

                        // This also runs for nodes with no entry, so a marker already stored on
                        // the node becomes display text. When the table is missing, the values are
                        // left unlocalized.
                        firmwareVersion = LocalizeDeviceFirmwareMessage(firmwareVersion);
                    }
                    else
                    {
                        m_logger.Warn("Device Firmware Version cache is not set yet. Assuming this device has no firmware update capability.");
                    }
                }

                node.FirmwareVersion = firmwareVersion;
                node.IsFirmwareUpdatable = isFirmwareUpdatable;
                node.RecommendedFirmwareVersion = recommendedFirmwareVersion;

                if (node.Count > 0)
                {
                    foreach (DataNode child in node.Childs)
                        UpdatePhysicalTreeProperties(child);
                }
            }
        }

        /// <summary>
        /// Helper used to grab the 
        /// 1st firmware version from the 1st selected device in the Device Browser
        /// </summary>
        /// <param name="currentFirmwareVersion">empty string if unable to calculate</param>
        /// <returns>the recommended firmware version</returns>
        public string GetNodeRecommendedFirmwareVersion(ref string currentFirmwareVersion)
        {
            // Reads the browser's selection list from the per-tree selection table and treats it
            // as an ArrayList.
            ArrayList selectedNodesInBrowser = (ArrayList)m_selectedNodes[BROWSER];

            // If the outdated-firmware marker occurs after the first character, the ref text is
            // cut where the marker begins and the current application version is returned.
            // Example: "1.2" followed by the marker becomes "1.2". A marker at index 0 does not
            // take this path.
            int resetMsgIndex = currentFirmwareVersion.IndexOf(Constants.HDROutdatedFirmwareVersion);
            if (resetMsgIndex > 0)
            {
                currentFirmwareVersion = currentFirmwareVersion.Substring(0, resetMsgIndex);//truncate at where it begins.

                return (VersionHelper.GetCurrentNextivaVersion().ToString());
            }

            // With zero or several browser selections there is no single device to ask, so the
            // result is empty.
            if (selectedNodesInBrowser.Count == 1)
            {
                return (((DataNode)selectedNodesInBrowser[0]).RecommendedFirmwareVersion);
            }
            else
            {
                return string.Empty;
            }
        }

        public string LocalizeDeviceFirmwareMessage(string deviceFirmwareVersion)
        {
            // Turns the three marker strings into display text: no firmware version gives an empty
            // string, not in cache gives Unavailable, and waiting for data gives the
            // video-data-missing message.
            if (deviceFirmwareVersion == "@DeviceNoFirmwareVersion")
            {
                deviceFirmwareVersion = string.Empty;
            }
            else if (deviceFirmwareVersion == "@DeviceNotInCache")
            {
                deviceFirmwareVersion = AssemblyStrings.UserInterface.Unavailable;
            }
            else if (deviceFirmwareVersion == "@WaitingForData")
            {
                deviceFirmwareVersion = Syravex.VideoSolutions.VirtualMatrix.Services.AssemblyStrings.UserInterface.VideoDataMissingMessage;
            }
            //else it is a device firmware version number, or a custom error line.

            return deviceFirmwareVersion;
        }

        public string LocalizeDeviceFirmwareMessage(string deviceFirmwareVersion, string recommendedFirmwareVersion)
        {
            // Builds tooltip text, checking cases in this order: markers, then a mismatch with the
            // recommended version, then the plain version. Example: "1.2" with "1.3" recommended
            // gives the formatted recommendation message. "1.3" with "1.3" gives "1.3". "" with
            // none recommended gives "". "" with "1.3" recommended also gives the message.
            string tooltipText = string.Empty;

            if (deviceFirmwareVersion == "@DeviceNoFirmwareVersion")
            {
                tooltipText = string.Empty;
            }
            else if (deviceFirmwareVersion == "@DeviceNotInCache")
            {
                tooltipText = AssemblyStrings.UserInterface.Unavailable;
            }
            else if (deviceFirmwareVersion == "@WaitingForData")
            {
                tooltipText = Syravex.VideoSolutions.VirtualMatrix.Services.AssemblyStrings.UserInterface.VideoDataMissingMessage;
            }
            else if (!string.IsNullOrEmpty(recommendedFirmwareVersion) && deviceFirmwareVersion != recommendedFirmwareVersion)
            {
                tooltipText = string.Format(AssemblyStrings.UserInterface.RecommendedFirmwareVersionMessage, deviceFirmwareVersion, recommendedFirmwareVersion);
            }
            else if (deviceFirmwareVersion != string.Empty)
            {
                tooltipText = deviceFirmwareVersion;
            }

            return tooltipText;
        }

        public void LoadLocationTree(string locationTreeName, string recorderTreeName)
        {
            Dictionary<int, BusinessObjectRecorderLocation> allRecorderLocations = BusinessLogicDalManager.Instance.GetAllLocations();
            Dictionary<int, int> recorderToLocationIds = BusinessLogicDalManager.Instance.GetRecorderToLocationAssociations();

            // Only the offline location tree seeds the wizard's location buffers, so they start
            // from the same data the tree is built from.
            if (locationTreeName == LOCATION_OFFLINE)
            {
                SystemSetupWizardManager.Instance.InitializeInitialLocationBuffers(allRecorderLocations, recorderToLocationIds);
            }

            //clean tree
            DataNode locationTree = GetTree(locationTreeName);
            // Unlike LoadPhysicalTree, this clears DataNodeIndex without a null check, so the tree
            // must already have an index.
            locationTree.Clear();
            locationTree.DataNodeIndex.Clear();
            locationTree.NodeName = locationTreeName;
            locationTree.NodeID = null;
            locationTree.Type = (int)DeviceType.NodeLocation;
            locationTree.IsGroup = true;
            locationTree.InitialNode = true;
            locationTree.CanBeDeleted = false;

            //Add "Undefined" Node for all recorders without associations
            DataNode undefinedLocationNode = new DataNode();
            undefinedLocationNode.NodeID = BusinessLogicDalManager.UNDEFINED_LOCATION_ID.ToString();
            undefinedLocationNode.NodeName = AssemblyStrings.UserInterface.Undefined;
            undefinedLocationNode.IsGroup = true;
            undefinedLocationNode.InitialNode = true;
            undefinedLocationNode.Type = (int)DeviceType.NodeLocation;
            locationTree.AddChild(undefinedLocationNode);

            Dictionary<int, DataNode> locationToTreeNodes = new Dictionary<int, DataNode>();
            locationToTreeNodes.Add(BusinessLogicDalManager.UNDEFINED_LOCATION_ID, undefinedLocationNode);

            //foreach constructed all location nodes
            foreach (int locationId in allRecorderLocations.Keys)
            {
                DataNode locationNode = new DataNode();

                BusinessObjectRecorderLocation entry = allRecorderLocations[locationId];
                locationNode.NodeID = locationId.ToString();
                locationNode.NodeName = entry.Name;
                locationNode.InitialNode = true;
                locationNode.IsGroup = true;
                locationNode.Type = (int)DeviceType.NodeLocation;
                locationTree.AddChild(locationNode);
                locationToTreeNodes.Add(locationId, locationNode);
            }

            //at the end, construct the recorder nodes!
            {
                DataNode recorderTreeDataNode = GetTree(recorderTreeName);
                foreach (DataNode rec in recorderTreeDataNode.Childs)
                {
                    // Example: recorder 12 associated with location 4 goes under location 4 if
                    // that location exists. With no association, or with location 4 missing from
                    // allRecorderLocations, it goes under Undefined.
                    int recorderId = Convert.ToInt32(rec.NodeID);
                    int recordingLocationId = BusinessLogicDalManager.UNDEFINED_LOCATION_ID;
                    if (recorderToLocationIds.ContainsKey(recorderId))
                    {
                        recordingLocationId = recorderToLocationIds[recorderId];
                    }

                    DataNode parentNodeToAddRecorder = undefinedLocationNode;
                    if (locationToTreeNodes.ContainsKey(recordingLocationId))
                    {
                        parentNodeToAddRecorder = locationToTreeNodes[recordingLocationId];
                    }

                    //Now clone a node, and add it under the location node.
                    DataNode newNode = new DataNode(rec);
                    newNode.Clear();                                //Do not add any 'virtual' children cameras in the list.
                    newNode.DataNodeIndex = null;
                    parentNodeToAddRecorder.AddChild(newNode);

                    // Tag keeps the original recorder node, so code working on the location tree
                    // can get back to the recorder tree node.
                    newNode.Tag = rec;
                    newNode.InitialNode = true;
                    newNode.Expanded = false;
                    newNode.Clear();

                    //Part2: ADD the associated cameras under this new recorder!
                    bool isDualRecorder = (rec.Tag is DataNode);

                    //which camera to find from the master recorder. (in dual recording, it is allowable to specify a slave-recorder id to retrieve from)
                    DataNode recorderCameras = rec;
                    // For a paired recorder with a non-empty NodeLink, the cameras are taken from
                    // the partner node stored in Tag. Otherwise they are taken from the recorder
                    // itself.
                    if (isDualRecorder && !string.IsNullOrEmpty(recorderCameras.NodeLink))
                    {
                        //use cameras from master recorder.
                        recorderCameras = recorderCameras.Tag as DataNode;
                    }

                    if (recorderCameras != null)
                    {
                        foreach (DataNode cam in recorderCameras.Childs)
                        {
                            DataNode newCamNode = new DataNode(cam);
                            newCamNode.InitialNode = false;//Backup camera node, flag it not Initial node.
                            // Image index 2 marks a dual-recorded camera and 1 a single-recorded
                            // one. InitialNode false makes offline removal detach these copies
                            // rather than mark them Deleted.
                            newCamNode.ImageIndex = new int[] { isDualRecorder ? 2 : 1 };
                            newNode.AddChild(newCamNode);
                        }
                    }
                }

                // An empty Undefined node is marked Deleted instead of being removed, so it stays
                // in the tree but is treated as absent.
                if (undefinedLocationNode.Count == 0)
                {
                    //For performance, do not display the Undefined node if it has no children.
                    undefinedLocationNode.DataNodeState = DataNode.StateType.Deleted;
                }
            }
        }

        /// <summary>
        /// Builds and returns the recorder tree
        /// </summary>
        /// <param name="treeName">the name of the tree to load</param>
        public void LoadRecorderTree(string treeName)
        {
            PerfWrapper diag = new PerfWrapper(m_logger, "Load recorder tree : " + treeName);

            //clean tree
            DataNode recorderNode = GetTree(treeName);
            recorderNode.Clear();
            recorderNode.DataNodeIndex.Clear();
            recorderNode.NodeName = treeName;
            // The root gets a fixed NodeID. Each recorder child is keyed by its computer ID, and
            // its name is built like "REC-A - 12" from the computer name and that ID.
            recorderNode.NodeID = "1";
            recorderNode.Type = (int)DeviceType.RecorderRoot;
            recorderNode.IsGroup = true;
            recorderNode.InitialNode = true;
            recorderNode.CanBeDeleted = false;

            Syravex.Video.Data.TypedDataSet.RecordersDS recorderList = ServicesManager.GetRecorderList();
            Dictionary<int, DataNode> computerIdToDataNode = new Dictionary<int, DataNode>();

            foreach (Syravex.Video.Data.TypedDataSet.RecordersDS.RecordersRow rec in recorderList.Recorders)
            {
                DataNode child = new DataNode();
                int computerId = rec.ComputerId;
                child.NodeID = computerId.ToString();
                child.NodeName = rec.ComputerName + " - " + child.NodeID;
                child.CanBeDeleted = false;
                child.IsGroup = true;
                child.NodeAlias = rec.IPAddress;
                child.Type = (int)DeviceType.Recorder;
                child.ImageIndex = new int[] { 1 };
                recorderNode.AddChild(child);

                // A duplicate ID is still added to the tree, but the map keeps only the first
                // node. Pairing below therefore sees only that first node.
                if (computerIdToDataNode.ContainsKey(computerId))
                {
                    m_logger.Warn("Duplicate recorderID detected: " + computerId + " ... skipping.");
                }
                else
                {
                    computerIdToDataNode.Add(computerId, child);
                }
            }

            //if it is the offline view, combine the recorders for dual recording master-slave pairs.
            if (treeName == RECORDER_OFFLINE)
            {
                SystemSetupWizardDualRecordingManager dualRecMgr = SystemSetupWizardDualRecordingManager.Instance;

                foreach (int recorderId in computerIdToDataNode.Keys)
                {
                    DataNode node = computerIdToDataNode[recorderId];

                    //Only try to combine if this node is not a master node.
                    if (!dualRecMgr.IsRecorderNodeCombined(node))
                    {
                        int? otherRecorderId = dualRecMgr.GetRecorderIdOfOtherRecorderInDualRecordingGroup(recorderId);
                        if (otherRecorderId.HasValue)//may be null if otherRecorder is offline or doesn't exist.
                        {
                            if (computerIdToDataNode.ContainsKey(otherRecorderId.Value))
                            {
                                DataNode otherNode = computerIdToDataNode[otherRecorderId.Value];

                                //check some pre-requisite first: If each recorder already has smart search/failover, then we cannot combine them together.
                                if (dualRecMgr.CanCombineRecorderDataNodes(node, otherNode))
                                {
                                    dualRecMgr.CombineRecorderNodes(treeName, node, otherNode);
                                }
                                else
                                {
                                    m_logger.Warn("Unable to combine recorderID " + recorderId + " to otherRecorderID " + otherRecorderId +
                                        ". An error or a failover conflict was detected.");
                                }
                            }
                            else
                            {
                                m_logger.Warn("Unable to combine recorderID " + recorderId + " to otherRecorderID " + otherRecorderId +
                                    ". Other RecorderID is unknown.");
                            }
                        }//end if 'otherRecorderId' not null
                    }
                }
            }

            OnTreeChanged(treeName);
            diag.Stop();
        }

        /// <summary>
        /// Build and return the unassigned recorder tree.
        /// </summary>
        /// <param name="treeName">tree name used to store the constructed tree.</param>
        public void LoadUnassignedRecorderTree(string treeName)
        {
            PerfWrapper diag =
                new PerfWrapper(m_logger, "Load unassigned recorder tree : " + treeName);

            //clean tree
            DataNode recorderNode = GetTree(treeName);
            // The index is not cleared here. Children are built as leaves (IsGroup false), and
            // SortedList keys enumerate in sorted order, so recorders appear sorted by name; the
            // list value is used as the NodeID.
            recorderNode.Clear();
            recorderNode.NodeName = treeName;
            recorderNode.NodeID = "1";
            recorderNode.Type = (int)DeviceType.RecorderRoot;
            recorderNode.IsGroup = true;
            recorderNode.InitialNode = true;
            recorderNode.CanBeDeleted = false;

            DataNode child;
            SortedList unassignedRecorderList =
                m_servicesManager.GetUnassignedRecorderList();
            foreach (string name in unassignedRecorderList.Keys)
            {
                child = new DataNode();
                child.NodeID = unassignedRecorderList[name].ToString();
                child.NodeName = name + " - " + child.NodeID;
                child.IsGroup = false;
                child.Type = (int)DeviceType.Recorder;
                recorderNode.AddChild(child);
            }

            OnTreeChanged(treeName);
            diag.Stop();
        }

        /// <summary>
        /// Builds and returns the ESM servers tree.
        /// </summary>
        /// <param name="treeName">the name of the tree to load.</param>
        /// <param name="recorderTreeName">the name of the recorder tree to build from.</param>
        private void LoadESMServersTree(string treeName, string recorderTreeName)
        {
            PerfWrapper diag = new PerfWrapper(m_logger, 
                string.Format("Load ESM servers tree : {0} , {1}", treeName, recorderTreeName));

            //clean tree
            DataNode esmTree = GetTree(treeName);
            // The ESM tree uses the recorder-root type and a fixed NodeID. Each ESM becomes a
            // group named like "ESM1 - 3", holding a leaf for each recorder assigned to it.
            esmTree.Clear();
            esmTree.NodeName = treeName;
            esmTree.NodeID = "1";
            esmTree.Type = (int)DeviceType.RecorderRoot;
            esmTree.IsGroup = true;
            esmTree.InitialNode = true;
            esmTree.CanBeDeleted = false;

            SortedList physicalEsmList = m_servicesManager.GetESMList();
            Syravex.Video.Data.TypedDataSet.RecordersDS recorderList = m_servicesManager.GetRecorderList();

            DataNode esmNode;
            DataNode recorderNode;

            foreach (string esm in physicalEsmList.Keys)
            {
                esmNode = new DataNode();
                esmNode.NodeID = physicalEsmList[esm].ToString();
                esmNode.NodeName = esm + " - " + esmNode.NodeID;
                esmNode.NodeAlias = esm.Trim();
                esmNode.IsGroup = true;
                esmNode.CanBeDeleted = false;
                esmNode.Type = (int)DeviceType.Esm;
                esmTree.AddChild(esmNode);

                // Every recorder row is checked against every ESM: with 3 ESMs and 20 recorders
                // that is 60 IsRecorderAssignedToESM calls. A recorder assigned to no ESM appears
                // nowhere in this tree.
                foreach (Syravex.Video.Data.TypedDataSet.RecordersDS.RecordersRow rec in recorderList.Recorders)
                {
                    if (m_servicesManager.IsRecorderAssignedToESM(rec.ComputerId, int.Parse(esmNode.NodeID)))
                    {
                        recorderNode = new DataNode();
                        recorderNode.NodeID = rec.ComputerId.ToString();
                        recorderNode.NodeName = rec.ComputerName + " - " + recorderNode.NodeID;
                        recorderNode.NodeAlias = rec.ComputerName.Trim();
                        recorderNode.IsGroup = false;
                        recorderNode.Type = (int)DeviceType.Recorder;
                        esmNode.AddChild(recorderNode);
                    }
                }
            }

            OnTreeChanged(treeName);
            diag.Stop();
        }

        public void GetTreePropertiesAsync()
        {
            // Only queues the three trees. The refresh itself happens later in the timer callback,
            // and PHYSICAL_OFFLINE is not refreshed by it.
            UpdateTreeProperties(LOGICAL);
            UpdateTreeProperties(LOGICAL_OFFLINE);
            UpdateTreeProperties(PHYSICAL);
        }

        /// <summary>
        /// Builds and returns the top level of the logical tree, optionally populating
        /// its camera and monitor groups.
        /// </summary>
        /// <param name="treeName">the name of the tree</param>
        /// <returns></returns>
        private DataNode ManageLogicalTree(string treeName, bool doPopulateTree)
        {
            PerfWrapper diag = new PerfWrapper(m_logger,
                string.Format("ManageLogicalTree(treeName = {0}, doPopulateTree = {1})", treeName, doPopulateTree));
            DataNode logicalTree = GetTree(treeName);

            // Rebuilds the root in place with two fixed groups, Cameras and Monitors. Any contents
            // and index entries from an earlier load are dropped first.
            logicalTree.Clear();

            if (logicalTree.DataNodeIndex != null)
                logicalTree.DataNodeIndex.Clear();

            logicalTree.NodeName = treeName;
            logicalTree.NodeID = "0";
            logicalTree.IsGroup = true;
            logicalTree.CanBeDeleted = false;

            DataNode cameras = new DataNode();
            cameras.NodeName = "Cameras";
            cameras.NodeID = "2";
            cameras.Type = (int)DeviceType.Camera;
            cameras.IsGroup = true;
            cameras.CanBeDeleted = false;
            logicalTree.AddChild(cameras);

            DataNode monitors = new DataNode();
            monitors.NodeName = "Monitors";
            monitors.NodeID = "3";
            monitors.Type = (int)DeviceType.Monitor;
            monitors.IsGroup = true;
            monitors.CanBeDeleted = false;
            logicalTree.AddChild(monitors);

            if (doPopulateTree)
            {
                // Monitors are filled and protected before cameras, and each Mark call runs right
                // after its group is filled, while the group names are known.
                m_servicesManager.GetMonitorsGroups(monitors);
                MarkReservedMonitorElementsAsNonDeletable(logicalTree);

                m_servicesManager.GetCamerasGroups(cameras);
                MarkReservedCameraElementsAsNonDeletable(logicalTree);

                // The change event is raised only for a populated tree. InitalizeLogicalTree uses
                // the unpopulated form to prepare the skeleton without notifying anyone.
                OnTreeChanged(treeName);
            }

            diag.Stop();
            return (logicalTree);
        }

        /// <summary>
        /// Get Logical Tree
        /// </summary>
        /// <param name="treeName"></param>
        /// <returns></returns>
        private DataNode GetLogicalTree(string treeName)
        {
            return (ManageLogicalTree(treeName, true));
        }

        public void InitalizeLogicalTree(string treeName)
        {
            ManageLogicalTree(treeName, false);
        }

        public void LoadLogicalTree(string treeName)
        {
            GetLogicalTree(treeName);
        }

        /// <summary>
        /// Loads the camera groups of the given tree.
        /// </summary>
        /// <param name="treeName"></param>
        public void LoadCameraTree(string treeName)
        {
            // Fills the camera group of a tree already built by ManageLogicalTree, found with
            // GetChildByName, then protects its reserved groups and raises a tree change.
            string message = string.Format("load {0} camera tree", treeName);
            PerfWrapper diag = new PerfWrapper(m_logger, message);
            DataNode cameraTree = GetTree(treeName);
            DataNode cameras = cameraTree.GetChildByName("CAMERAS", true);
            m_servicesManager.GetCamerasGroups(cameras);
            MarkReservedCameraElementsAsNonDeletable(cameraTree);
            OnTreeChanged(treeName);

            diag.Stop();
        }

        /// <summary>
        /// Marks the special groups under the top level group in the given camera tree as non-deletable.  
        /// This is a hack and should be handled differently.  For example, ALL CAMERAS groups should 
        /// be flaggede as non-deletable when it is built on the server, and CAMERA GROUPS BY RECORDER 
        /// could be deleted at the same time as the Recorder (when that is supported).
        /// </summary>
        /// <param name="tree"></param>
        private void MarkReservedCameraElementsAsNonDeletable(DataNode tree)
        {
            // Acts only on a tree root (a node with no parent). Names are matched with
            // string.Compare ignoring case, or by upper-casing before StartsWith, so "All Cameras"
            // and "ALL CAMERAS" are treated the same.
            if (tree != null && tree.Parent == null)
            {
                tree.CanBeDeleted = false;
                foreach (DataNode child in tree.Childs)
                {
                    if (string.Compare(child.NodeName, "CAMERAS", true) == 0)
                    {
                        child.CanBeDeleted = false;
                        foreach (DataNode camChild in child.Childs)
                        {
                            if (string.Compare(camChild.NodeName, "ALL CAMERAS", true) == 0)
                            {
                                camChild.CanBeDeleted = false;
                            }
                            else if (camChild.NodeName.ToUpper().StartsWith("CAMERA GROUPS BY RECORDER"))
                            {
                                camChild.CanBeDeleted = false;
                                foreach (DataNode recorderCamChild in camChild.Childs)
                                {
                                    if (recorderCamChild.NodeName.ToUpper().StartsWith("CAMERA GROUP"))
                                    {
                                        recorderCamChild.CanBeDeleted = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void LoadMonitorTree(string treeName)
        {
            // The monitor counterpart of LoadCameraTree, working on the MONITORS group.
            string message = string.Format("load {0} monitor tree", treeName);
            PerfWrapper diag = new PerfWrapper(m_logger, message);
            DataNode monitorTree = GetTree(treeName);
            DataNode monitors = monitorTree.GetChildByName("MONITORS", true);
            m_servicesManager.GetMonitorsGroups(monitors);
            MarkReservedMonitorElementsAsNonDeletable(monitorTree);
            OnTreeChanged(treeName);

            diag.Stop();
        }

        /// <summary>
        /// Marks the special groups under the top level group in the given monitor tree as non-deletable.  
        /// This is a hack and should be handled differently.  For example, ALL MONITORS groups should 
        /// be flaggede as non-deletable when it is built on the server.
        /// </summary>
        /// <param name="tree"></param>
        private void MarkReservedMonitorElementsAsNonDeletable(DataNode tree)
        {
            // Only the top-level Monitors group and its ALL MONITORS child are protected; monitor
            // groups have no by-recorder rule.
            if (tree != null && tree.Parent == null)
            {
                tree.CanBeDeleted = false;
                foreach (DataNode child in tree.Childs)
                {
                    if (string.Compare(child.NodeName, "MONITORS", true) == 0)
                    {
                        child.CanBeDeleted = false;
                        foreach (DataNode monChild in child.Childs)
                        {
                            if (string.Compare(monChild.NodeName, "ALL MONITORS", true) == 0)
                            {
                                monChild.CanBeDeleted = false;
                            }
                        }
                    }
                }
            }
        }

        public void SetOfflineTree()
        {
            m_logger.Debug("SetOfflineTree()");
            // Switching to offline mode first sets session renewal and the offline name list
            // before any offline tree is built.
            OfflineMode = true;

            LoadLogicalTree(LOGICAL_OFFLINE);
            LoadPhysicalTree(PHYSICAL_OFFLINE, false);
            // The link step needs both the logical and the physical offline trees loaded. The
            // recorder tree is loaded after it, then the ESM and unassigned trees that depend on
            // recorders.
            LinkPhysicalToLogicalTree();
            LoadRecorderTree(RECORDER_OFFLINE);

            LoadESMServersTree(ESM_OFFLINE, RECORDER_OFFLINE);
            LoadUnassignedRecorderTree(UNASSIGNED_RECORDER_OFFLINE);

            // The three loaders above already raised these events; they are raised again after all
            // trees are in place.
            OnTreeChanged(RECORDER_OFFLINE);
            OnTreeChanged(UNASSIGNED_RECORDER_OFFLINE);
            OnTreeChanged(ESM_OFFLINE);
        }

        public void AddRecorderToESM(string treeName, DataNode ESMNode, DataNode recorderNode, bool updateTrees)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format(
                    "AddRecorderToESM(treeName = {0}, ESMNode = {1}, recorderNode = {2}, updateTrees = {3})",
                    treeName, ESMNode.ToString(), recorderNode.ToString(), updateTrees));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(string.Format("Adding recorder '{0}' to ESM", recorderNode.NodeName));

            // Adds a copy of the recorder node under the ESM, keeping the original in Tag; no
            // server call is made. With updateTrees, both the ESM tree and the unassigned tree are
            // told to refresh.
            DataNode newNode = new DataNode();
            newNode.NodeName = recorderNode.NodeName;
            newNode.NodeID = recorderNode.NodeID;
            newNode.NodeGUID = recorderNode.NodeGUID;
            newNode.Type = recorderNode.Type;
            newNode.InitialNode = recorderNode.InitialNode;
            newNode.Tag = recorderNode;
            ESMNode.AddChild(newNode);

            if (updateTrees)
            {
                OnTreeChanged(treeName);
                OnTreeChanged(UNASSIGNED_RECORDER_OFFLINE);
            }
        }

        public bool MoveRecorderToESM(string treeName, DataNode ESMNode, DataNode recorderNode)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Debug(string.Format("MoveRecorderToESM(treeName = {0}, ESMNode = {1}, recorderNode = {2})",
                    treeName, ESMNode.ToString(), recorderNode.ToString()));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(string.Format("Moving recorder '{0}' to ESM '{1}'", recorderNode.NodeName, ESMNode.NodeName));

            // Offline, the recorder node is attached under the ESM, the selection is reset to that
            // recorder, and the tree is refreshed; the result is true.
            if (m_offlineMode)
            {
                ESMNode.AddChild(recorderNode);
                ClearSelectionNodes(treeName);
                AddSelectionNode(treeName, recorderNode);
                OnTreeChanged(treeName);
                return (true);
            }
            else
            {
                // Online, the NodeIDs are parsed as database IDs and the server does the move. Any
                // exception, including a non-numeric ID, is published and turned into false, and
                // the tree is not touched.
                try
                {
                    // When offline mode is false, recorder and ESM node id are db ids
                    int recorderId = int.Parse(recorderNode.NodeID);
                    int esmId = int.Parse(ESMNode.NodeID);

                    return (m_servicesManager.MoveRecorderToESM(recorderId, esmId));
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                    return (false);
                }

            }
        }

        public Dictionary<int, int> GetRecorderToEsmAssignments(string treeName)
        {
            // Returns null when the tree name is empty or the tree has no children. Otherwise it
            // returns a map from recorder ID to ESM ID, read from the ESM groups and their
            // recorder children.
            Dictionary<int, int> recorderIdToEsmId = null;

            if (!string.IsNullOrEmpty(treeName))
            {
                DataNode recorderTree = GetTree(treeName);
                DataNode[] esmsAndUnassigns = recorderTree == null ? null : recorderTree.Childs;
                if (esmsAndUnassigns != null && esmsAndUnassigns.Length > 0)
                {
                    recorderIdToEsmId = new Dictionary<int, int>();
                    int esmId = -1;

                    foreach (DataNode n in esmsAndUnassigns)
                    {
                        // Only group children are read as ESMs. A non-group child, or an ESM or
                        // recorder ID that is not numeric, is logged and skipped. Example: ESM "5"
                        // with recorders "10" and "11" gives {10: 5, 11: 5}.
                        if (n.IsGroup)//true of esm node.
                        {
                            if (!int.TryParse(n.NodeID, out esmId))
                            {
                                m_logger.Error("Invalid ESM node ID detected : " + n.NodeID);
                            }
                            else
                            {
                                DataNode[] recorders = n.Childs;
                                if (recorders != null)
                                {
                                    foreach (DataNode recorder in recorders)
                                    {
                                        int recorderId;
                                        if (!int.TryParse(recorder.NodeID, out recorderId))
                                        {
                                            m_logger.Error("Invalid Recorder node ID detected : " + recorder.NodeID);
                                        }
                                        else
                                        {
                                            //defensively test for duplicates
                                            if (recorderIdToEsmId.ContainsKey(recorderId))
                                            {
                                                m_logger.Error("Duplicate Recorder ID detected : " + recorderId);
                                            }
                                            else
                                            {
                                                recorderIdToEsmId.Add(recorderId, esmId);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            m_logger.Error("Unexpected ESM node detected : " + n.NodeName);
                        }
                    }
                }
            }

            return (recorderIdToEsmId);
        }

        public void AddCameraToRecorder(string treeName, DataNode recorderNode, DataNode cameraNode, bool updateTrees)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format(
                    "AddCameraToRecorder(treeName = {0}, recorderNode = {1}, cameraNode ={2}, updateTrees = {3})",
                    treeName, recorderNode.ToString(), cameraNode.ToString(), updateTrees));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(
                    string.Format("Adding camera '{0}' to recorder '{1}'", cameraNode.NodeName, recorderNode.NodeName));


            //For dual recording, prevent 'slave' recorders (without NodeLink), to not show in offline trees.
            DataNode masterNode = recorderNode.Tag as DataNode;
            if (masterNode != null && masterNode.NodeLink == null)
            {
                if (m_logger.IsDebugEnabled)
                    m_logger.Debug(string.Format(
                        "AddCameraToRecorder(this is a second recorder of a dual recorder, so just return)"));

                return;//do not add it. Since it is a second recorder in a dual recorder.
            }

            //Or now, make changes to the tree
            DataNode newNode = new DataNode();
            newNode.NodeName = cameraNode.NodeName;
            newNode.NodeID = cameraNode.NodeID;
            newNode.NodeGUID = cameraNode.NodeGUID;
            newNode.Type = cameraNode.Type;
            newNode.InitialNode = cameraNode.InitialNode;
            newNode.Tag = cameraNode;
            newNode.VideoIndex = cameraNode.VideoIndex;
            // The image array is cloned so icon changes on the copy do not change the source
            // node's array.
            newNode.ImageIndex = cameraNode.ImageIndex == null ? null : (int[])cameraNode.ImageIndex.Clone();

            // Marks every live logical-offline node with this camera's GUID as assigned: image 2
            // when the recorder has a partner in Tag, 1 otherwise.
            DisplayAssigmentIcons(DeviceManager.LOGICAL_OFFLINE, newNode, masterNode != null);//needed to update the icon that shows assignment

            recorderNode.AddChild(newNode);

            DataNodeAddedEventArgs args = new DataNodeAddedEventArgs();
            args.DataNodes = new DataNode[] { newNode };
            args.UpdateTrees = updateTrees;
            // updateTrees is passed inside the event args, so handlers decide whether to redraw;
            // UpdateCameraFromRecorder passes false when adding many cameras.
            OnDataNodeAdded(treeName, args);//REFRESH PHYSICAL TREE VIEW

            DataNodeChangedEventArgs args1 = new DataNodeChangedEventArgs();
            args1.DataNode = newNode;
            args1.ChangeType = DataNode.ChangingType.Modified;
            OnDataNodeChanged(DeviceManager.LOGICAL_OFFLINE, args1);//REFRESH LOGICAL TREE VIEW, FORCE THE ASSIGNMENT ICON
        }

        public void UpdateCameraToRecorder(string treeName, DataNode recorderCameraNode, DataNode logicalCameraNode, bool updateTrees)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format(
                    "UpdateCameraToRecorder(treeName = {0}, recorderNode = {1}, cameraNode ={2}, updateTrees = {3})",
                    treeName, recorderCameraNode.ToString(), logicalCameraNode.ToString(), updateTrees));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(
                    string.Format("Updating camera '{0}' to recorder '{1}'", logicalCameraNode.NodeName, recorderCameraNode.NodeName));

            //for dual recording, we give preference to the master node.
            DataNode masterNode = recorderCameraNode.Tag as DataNode;
            // Adds no node. It only updates the assignment icons and raises a Modified change on
            // the logical offline tree and a tree change on treeName.
            bool masterDualRecordingRecorder = (masterNode != null);

            DisplayAssigmentIcons(DeviceManager.LOGICAL_OFFLINE, logicalCameraNode, masterDualRecordingRecorder);//needed to update the icon that shows assignment

            DataNodeChangedEventArgs args = new DataNodeChangedEventArgs();
            args.DataNode = logicalCameraNode;
            args.ChangeType = DataNode.ChangingType.Modified;
            OnDataNodeChanged(DeviceManager.LOGICAL_OFFLINE, args);//REFRESH LOGICAL TREE VIEW, FORCE THE ASSIGNMENT ICON

            OnTreeChanged(treeName);
        }

        public bool MoveCameraToRecorderOffline(string treeName, DataNode recorderNode, DataNode cameraNode)
        {
            string deviceNameInError, recorderNameInError;
            // Fixes both validation flags to false and discards the error names. Whether the
            // offline or the server branch runs is still decided by m_offlineMode inside
            // MoveCameraToRecorder.
            return (MoveCameraToRecorder(treeName, recorderNode, cameraNode, false, false, out deviceNameInError, out recorderNameInError));
        }

        public bool MoveCameraToRecorder(string treeName, DataNode recorderNode, DataNode cameraNode, bool validateDeviceToRecorderCommunication,
            bool resetDeviceToRecorderCommunicationCache, out string deviceNameInError, out string recorderNameInError)
        {
            deviceNameInError = null;
            recorderNameInError = null;

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("MoveCameraToRecorder(treeName = {0}, recorderNode = {1}, cameraNode ={2})",
                                    treeName, recorderNode.ToString(), cameraNode.ToString()));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(string.Format("Moving camera '{0}' to recorder '{1}'", cameraNode.NodeName, recorderNode.NodeName));

            if (m_offlineMode)
            {
                // Offline, the camera node is attached under the recorder, selected, and the tree
                // is refreshed; the result is always true.
                recorderNode.AddChild(cameraNode);
                ClearSelectionNodes(treeName);
                AddSelectionNode(treeName, cameraNode);
                OnTreeChanged(treeName);

                //for the recorder view, adjust the icon of the newly children node.
                //the camera icon above is white, while the one inside the recorder folder should be yellow.
                //The browser will show the icon color normally
                if (treeName == RECORDER_OFFLINE)
                {
                    // Only in RECORDER_OFFLINE does the moved node get a recorder icon: 2 when the
                    // recorder's Tag holds a partner node, 1 otherwise. A Modified change is then
                    // raised so the view redraws it.
                    bool isDualRecorder = recorderNode.Tag is DataNode;

                    //set how it will show up in the tree (must be dual-recorded)
                    cameraNode.ImageIndex = new int[] { isDualRecorder ? 2 : 1 };

                    DataNodeChangedEventArgs args = new DataNodeChangedEventArgs();
                    args.ChangeType = DataNode.ChangingType.Modified;
                    args.DataNode = cameraNode;
                    OnDataNodeChanged(treeName, args);
                }

                return (true);
            }
            else
            {
                try
                {
                    // Camera and recorder node ids are db ids when offline mode is false
                    int cameraId = int.Parse(cameraNode.NodeID);
                    int recorderId = int.Parse(recorderNode.NodeID);

                    return (m_servicesManager.MoveCameraToRecorder(cameraId, recorderId, 
                        validateDeviceToRecorderCommunication, resetDeviceToRecorderCommunicationCache,
                        out deviceNameInError, out recorderNameInError));
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                    return (false);
                }
            }
        }

        public void RemoveCameraFromRecorderOffline(string treeName, DataNode camera)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("RemoveCameraFromRecorder(treeName = {0}, camera = {1})",
                                    treeName, camera.ToString()));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(string.Format("Removing camera '{0}' from recorder '{1}'", camera.NodeName, camera.Parent.NodeName));

            DataNode recorder = camera.Parent;
            // The camera's Tag is the logical camera node, as set by AddCameraToRecorder.
            DataNode logicalCamera = (DataNode)camera.Tag;
            if (recorder != null)
            {
                // In the location tree the camera copy itself is reported deleted, and logical
                // icons are left alone.
                if (treeName == LOCATION_OFFLINE)
                {
                    //Special exclusion where we don't need to refresh the logical tree image index
                    logicalCamera = camera;
                }
                else if (logicalCamera.DataNodeIndex != null)
                {
                    // Elsewhere, every node sharing the logical camera's GUID gets image 0,
                    // meaning unassigned, and a Modified change is raised on LOGICAL_OFFLINE for
                    // each one.
                    DataNode[] dataNodesToRefresh = logicalCamera.DataNodeIndex.GetDataNodesByGuid(logicalCamera.NodeGUID);
                    foreach (DataNode node in dataNodesToRefresh)
                    {
                        node.ImageIndex = new int[] { 0 };
                        DataNodeChangedEventArgs args1 = new DataNodeChangedEventArgs();
                        args1.ChangeType = DataNode.ChangingType.Modified;
                        args1.DataNode = node;
                        OnDataNodeChanged(DeviceManager.LOGICAL_OFFLINE, args1);//REFRESH LOGICAL TREE VIEW, FORCE THE ASSIGNMENT ICON
                    }
                }

                // The delete event goes out before the camera is detached, so handlers still see
                // it under its recorder.
                DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                args.DataNode = logicalCamera;
                OnDataNodeDeleted(treeName, args);//REFRESH LOGICAL TREE VIEW
                recorder.RemoveChild(camera);
            }
        }

        public void RemoveRecorderFromEsm(string treeName, DataNode recorder)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("RemoveRecorderFromEsm(treeName = {0}, recorder = {1})",
                                    treeName, recorder.ToString()));

            if (m_logger.IsInfoEnabled)
                m_logger.Info(string.Format("Removing recorder '{0}' from esm '{1}'",
                    recorder.NodeName, recorder.Parent.NodeName));

            // Same pattern as camera removal: the delete event is raised first, then the recorder
            // is detached from its ESM. A recorder without a parent is left alone.
            DataNode esmNode = recorder.Parent;
            if (esmNode != null)
            {
                DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                args.DataNode = recorder;
                OnDataNodeDeleted(treeName, args);
                esmNode.RemoveChild(recorder);
            }
        }

        private void DisplayAssigmentIcons(string treeName, DataNode nodeToUpdate, bool isDualRecorder)
        {
            DataNode logicalTreeNode = GetTree(treeName);
            // The lookup is by GUID in the named tree's index. Nodes marked Deleted keep their
            // icon.
            DataNode[] logicalTreeNodes = logicalTreeNode.DataNodeIndex.GetDataNodesByGuid(nodeToUpdate.NodeGUID);

            if (logicalTreeNodes != null)
            {
                foreach (DataNode node in logicalTreeNodes)
                {
                    if (node != null && node.DataNodeState != DataNode.StateType.Deleted)
                    {
                        node.ImageIndex = new int[] { isDualRecorder ? 2 : 1 };
                    }
                }
            }
        }

        public Hashtable GetCamera2Recorder(string treeName, Dictionary<string, List<int>> cameraToRecorderAssignmentPerDevice)
        {
            // Builds a table keyed by camera GUID, holding CameraInformation for each camera that
            // sits under a recorder and still has a live node in the logical offline tree.
            PerfWrapper diag = new PerfWrapper(m_logger, "GetCamera2Recorder" + treeName, LogCategory.PerfDiag);
            CameraInformation cameraInformation = null;
            Hashtable camera2Recorder = new Hashtable();
            DataNode recorderTree = GetTree(treeName);
            DataNode logicalTree = GetTree(LOGICAL_OFFLINE);

            foreach (DataNode recorder in recorderTree.Childs)
            {
                foreach (DataNode camera in recorder.Childs)
                {
                    // Cameras marked Deleted under a recorder are skipped.
                    if (camera.DataNodeState != DataNode.StateType.Deleted)
                    {
                        // A camera counts as assigned when at least one logical-offline node with
                        // its GUID is not marked Deleted. If all such nodes are deleted, or there
                        // are none, the camera is left out.
                        DataNode[] dataNodes = logicalTree.DataNodeIndex.GetDataNodesByGuid(camera.NodeGUID);
                        bool isUnAssigned = true;

                        if (dataNodes != null)
                        {
                            foreach (DataNode node in dataNodes)
                            {
                                if (node.DataNodeState != DataNode.StateType.Deleted)
                                {
                                    isUnAssigned = false;
                                    break;
                                }
                            }
                        }

                        // When a GUID appears under two recorders, the first recorder visited
                        // wins.
                        if ((!isUnAssigned) && (!camera2Recorder.Contains(camera.NodeGUID)))
                        {
                            // Following the links set by AddCameraToRecorder and
                            // LinkPhysicalToLogicalTree, this leads from the recorder copy to the
                            // logical camera, then to its physical channel, whose parent gives the
                            // device GUID and, through its metadata, the discovery ID.
                            DataNode masterNode = camera.Tag as DataNode;
                            DataNode logicalNode = masterNode != null ? masterNode.Tag as DataNode : null;
                            string deviceGuid = null;
                            string deviceDiscoveryUniqueId = null;
                            if (logicalNode != null)
                            {
                                DataNode deviceNode = logicalNode.Parent;
                                if (deviceNode != null)
                                {
                                    deviceGuid = deviceNode.NodeGUID;
                                    if (deviceNode.MetaData != null)
                                    {
                                        BusinessObjectMetaData metaData = deviceNode.MetaData as BusinessObjectMetaData;
                                        DeviceMetaDataSlim metaDataSlim = metaData == null ? null : metaData.MetaData;
                                        deviceDiscoveryUniqueId = metaDataSlim == null ? null : metaDataSlim.Device.DeviceDiscoveryInfo.DiscoveryUniqueID;
                                    }
                                }
                            }

                            int recorderId = System.Convert.ToInt32(recorder.NodeID);
                            cameraInformation =
                                new CameraInformation(camera.NodeName, camera.NodeGUID, recorderId, System.Convert.ToInt64(camera.NodeID), 0, string.Empty, deviceDiscoveryUniqueId, camera.VideoIndex);
                            camera2Recorder[camera.NodeGUID] = cameraInformation;

                            // A recorder whose Tag holds its dual-recording partner records the
                            // partner's ID as the second recorder.
                            DataNode recorderNode1 = recorder.Tag as DataNode;
                            if (recorderNode1 != null)
                            {
                                int recorderId1 = System.Convert.ToInt32(recorderNode1.NodeID);
                                cameraInformation.Recorder2ID = recorderId1;
                            }

                            // The per-device list gets one recorder ID for each camera. Example: a
                            // device with two cameras on recorder 7 ends with [7, 7], and with one
                            // on 7 and one on 9 it ends with [7, 9].
                            if (cameraToRecorderAssignmentPerDevice != null && deviceGuid != null)
                            {
                                if (!cameraToRecorderAssignmentPerDevice.ContainsKey(deviceGuid))
                                {
                                    cameraToRecorderAssignmentPerDevice.Add(deviceGuid, new List<int>());
                                }

                                List<int> recorderIds = cameraToRecorderAssignmentPerDevice[deviceGuid];
                                // The value added is the recorder id,
                                // once for each camera of that device.
                                recorderIds.Add(recorderId);
                            }
                        }
                    }
                }
            }

            diag.Stop();
            return (camera2Recorder);
        }

        public void UpdateCameraFromRecorder()
        {
            m_logger.Debug("UpdateCameraFromRecorder()");
            PerfWrapper diag = new PerfWrapper(m_logger, "UpdateCameraFromRecorder");
            ArrayList recorderCameras;
            ArrayList recorderIdsList = new ArrayList();

            m_elementsListFromTree = new ArrayList();
            // The walk adds the direct children of the recorder tree root, which are the recorder
            // nodes.
            GetElementsListFromTree2(GetTree(RECORDER_OFFLINE));
            // A shallow copy, so the loop works on a fixed list even if m_elementsListFromTree is
            // refilled later.
            recorderCameras = (ArrayList)m_elementsListFromTree.Clone();

            foreach (DataNode node in recorderCameras)
            {
                // Recorder NodeIDs must be numeric: a non-numeric ID throws here, before any
                // recorder has been changed.
                recorderIdsList.Add(int.Parse(node.NodeID));
            }

            DataNode logicalTree = GetTree(LOGICAL_OFFLINE);

            Hashtable recorderCamerasTable = m_servicesManager.GetCamerasFromRecorders(recorderIdsList);
            foreach (DataNode node in recorderCameras)
            {
                bool addCamera = false;
                //Get the dual recorder flag
                bool isDualRecorder = node.Tag is DataNode;

                // Recorders missing from the server reply keep their current children. Recorders
                // in the reply are emptied and refilled from their GUID lists.
                StringList guidList = (StringList)recorderCamerasTable[int.Parse(node.NodeID)];
                if (guidList != null)
                {
                    node.Clear();
                    foreach (string nodeGuidString in guidList)
                    {
                        DataNode[] devNodesFromGuid = logicalTree.DataNodeIndex.GetDataNodesByGuid(nodeGuidString);
                        if (devNodesFromGuid != null)
                        {
                            // For each GUID, every live logical node gets the recorder icon, but
                            // only the first one found is added under the recorder, so a camera
                            // shown in several groups appears once per recorder.
                            addCamera = false;

                            foreach (DataNode devNode in devNodesFromGuid)
                            {
                                try
                                {
                                    if (devNode != null && devNode.DataNodeState != DataNode.StateType.Deleted)
                                    {
                                        //Set the image image (including dual recorder flag)
                                        devNode.ImageIndex = new int[] { isDualRecorder ? 2 : 1 };

                                        //add camera to the recorder only for the 1st discovered device node in that group
                                        if (addCamera == false)
                                        {
                                            AddCameraToRecorder(RECORDER_OFFLINE, node, devNode, false);
                                            addCamera = true;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    UIExceptionManager.PublishNow(this, e);
                                }
                            }
                        }
                    }
                }
            }

            diag.Stop();
        }

        public bool ServerCommit()
        {
            return (m_servicesManager.ServerCommit());
        }

        public DataNode AddSubGroupNode(string treeName, DataNode parentNode, string newNodeName)
        {
            DataNode newSubGroupNode = null;

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddSubNode(treeName = {0}, parentNode = {1}, newNodeName = {2})",
                    treeName, parentNode.ToString(), newNodeName));

            if (!m_offlineMode)
            {
                // Online, the server creates the group and returns its ID. The new node and its
                // parent are expanded, the new node becomes the only selection, and an added event
                // is raised.
                long newGrpID = m_servicesManager.AddSubGroup((DeviceType)parentNode.Type,
                    Convert.ToInt32(parentNode.NodeID), newNodeName);

                newSubGroupNode = new DataNode();
                newSubGroupNode.IsGroup = true;
                newSubGroupNode.NodeID = newGrpID.ToString();
                newSubGroupNode.Type = parentNode.Type;
                newSubGroupNode.NodeName = newNodeName;
                newSubGroupNode.Expanded = true;
                parentNode.AddChild(newSubGroupNode);
                parentNode.Expanded = true;

                ClearSelectionNodes(treeName);
                AddSelectionNode(treeName, newSubGroupNode);

                DataNodeAddedEventArgs args = new DataNodeAddedEventArgs();
                args.DataNodes = new DataNode[] { newSubGroupNode };
                OnDataNodeAdded(treeName, args);//REFRESH TREE VIEW
            }
            else
            {
                //Create a subNode
                newSubGroupNode = new DataNode();
                newSubGroupNode.IsGroup = true;
                newSubGroupNode.Type = parentNode.Type;
                newSubGroupNode.NodeName = newNodeName;
                newSubGroupNode.NodeID = m_newGroupId.ToString();
                newSubGroupNode.DataNodeState = DataNode.StateType.NotInDatabase;
                m_newGroupId--;
                parentNode.AddChild(newSubGroupNode);

                //clean and add new node
                ClearSelectionNodes(treeName);
                AddSelectionNode(treeName, newSubGroupNode);

                //REFRESH TREE VIEW
                DataNodeAddedEventArgs args = new DataNodeAddedEventArgs();
                args.DataNodes = new DataNode[] { newSubGroupNode };
                OnDataNodeAdded(treeName, args);
            }

            return newSubGroupNode;
        }

        public DataNode AddSubLeafNode(string treeName, DataNode parentNode, DataNode nodeToCopy)
        {
            DataNode newLeafNode = null;

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddSubLeafNode(treeName = {0}, parentNode = {1}, nodeToCopy = {2})",
                    treeName, parentNode.ToString(), nodeToCopy.NodeName));

            if (m_offlineMode)
            {
                // Only offline mode adds anything: the copy is forced to be a leaf and flagged
                // NotInDatabase. Online the method returns null and changes nothing.
                newLeafNode = new DataNode(nodeToCopy);
                newLeafNode.IsGroup = false;
                newLeafNode.DataNodeState = DataNode.StateType.NotInDatabase;
                parentNode.AddChild(newLeafNode);

                //clean and add new node
                ClearSelectionNodes(treeName);
                AddSelectionNode(treeName, newLeafNode);

                //REFRESH TREE VIEW
                DataNodeAddedEventArgs args = new DataNodeAddedEventArgs();
                args.DataNodes = new DataNode[] { newLeafNode };
                OnDataNodeAdded(treeName, args);
            }

            return newLeafNode;
        }

        public DataNode AddEquipment(string treeName, DataNode destination, string eqName, DataNode node)
        {
            DataNode newNode = null;

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddEquipment(treeName = {0}, destination = {1}, eqName = {2}, node = {3})",
                    treeName, destination.ToString(), eqName, node.ToString()));

            if (m_offlineMode)
            {
                // Only offline mode adds anything; the equipment type is changed to
                // VideoDecoderChannel inside AddEquipmentOffline. Online the result is null.
                newNode = AddEquipmentOffline(treeName, destination, eqName, node, (int)DeviceType.Equipment, null);
            }

            return newNode;
        }

        public void UpdateOfflineTrees(string treeName)
        {
            // Only raises a tree change; nothing is reloaded.
            OnTreeChanged(treeName);
        }

        public bool AddNewScreen(string treeName, DataNode destination, DataNode screenNode)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddNewScreen(treeName = {0}, destination= {1}, node ={2})",
                                treeName, destination.ToString(), screenNode.ToString()));

            bool isSuccessful = true;
            int numOfMons = screenNode.Count;
            int videoIndx = 0;

            // Only VideoDecoder children of the screen node are considered; other children are
            // skipped.
            for (int i = 0; i < numOfMons; i++)
            {
                DataNode node = screenNode.Childs[i];

                if (node.Type == (int)DeviceType.VideoDecoder)
                {
                    // VideoIndex counts decoder children only. Children [decoder, other, decoder]
                    // get 0 and 1.
                    node.VideoIndex = videoIndx++;

                    if (string.IsNullOrEmpty(node.NodeID))
                    {
                        node.NodeID = node.NodeGUID;
                    }

                    // Despite its name, isAssigned is true when no live child of destination has
                    // the same GUID or a name equal to the decoder's alias, that is, when the
                    // monitor still needs to be added.
                    bool isAssigned = true;
                    foreach (DataNode n in destination.Childs)
                    {
                        if ((n.NodeGUID == node.NodeGUID || n.NodeName == node.NodeAlias) &&
                            n.DataNodeState != DataNode.StateType.Deleted)
                        {
                            isAssigned = false;
                            break;
                        }
                    }

                    if (isAssigned)
                    {
                        DataNode newMonitorNode = AddNewMonitor(treeName, destination, node);
                        // Once one AddNewMonitor call returns null the result stays false, but the
                        // loop still tries the remaining decoders. Online every AddNewMonitor
                        // returns null, so the result is false whenever at least one monitor would
                        // be added.
                        if (isSuccessful)
                        {
                            isSuccessful = (newMonitorNode != null);
                        }
                    }
                }
            }

            return (isSuccessful);
        }

        public DataNode AddNewMonitor(string treeName, DataNode destination, DataNode node)
        {
            return (AddNewMonitor(treeName, destination, node, null));
        }

        public DataNode AddNewMonitor(string treeName, DataNode destination, DataNode node, string monitorName)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddNewMonitor(treeName = {0}, destination= {1}, node ={2})",
                                treeName, destination.ToString(), node.ToString()));

            DataNode tree = GetTree(treeName);
            // Looks up nodes sharing the parent's GUID, so node must have a parent.
            DataNode[] links = tree.DataNodeIndex.GetDataNodesByGuid(node.Parent.NodeGUID);
            string id = null;

            // With no such links, or no alias, a name is made up when none was given. Example:
            // with "Monitor 0001" and "Monitor 0002" used and no free names, the new name is
            // "Monitor 0003". The alias is set to the final name.
            if (links == null || links.Length == 0 || string.IsNullOrEmpty(node.NodeAlias))
            {
                if (string.IsNullOrEmpty(monitorName))
                {
                    int newDeviceId = 1;
                    GetNewDeviceId(tree, newDeviceId, "Monitor");
                    newDeviceId = m_newDevId;
                    monitorName = AssemblyStrings.General.Monitor + " " + ConvertToString(newDeviceId);
                }

                node.NodeAlias = monitorName;
            }
            else
            {
                // With links and an alias, the alias becomes the name when none was given. The
                // NodeID of the first linked node named like the alias is reused, so the monitor
                // keeps its ID.
                if (string.IsNullOrEmpty(monitorName))
                {
                    monitorName = node.NodeAlias;
                }

                foreach (DataNode link in links)
                {
                    if (link.NodeName == node.NodeAlias)
                    {
                        id = link.NodeID;
                        break;
                    }
                }
            }

            DataNode newNode = null;
            if (m_offlineMode)
            {
                // Only offline mode creates a node. The name is then recorded as used and taken
                // off the free list. Online the result is null.
                newNode = AddEquipmentOffline(treeName, destination, monitorName, node, (int)DeviceType.Monitor, id);
                m_deviceNames.Add(monitorName);

                if (m_deviceFreeNames.Contains(monitorName))
                {
                    m_deviceFreeNames.Remove(monitorName);
                }
            }

            return (newNode);
        }

        public DataNode AddNewCamera(string treeName, DataNode destination, DataNode node)
        {
            return (AddNewCamera(treeName, destination, node, null));
        }

        public DataNode AddNewCamera(string treeName, DataNode destination, DataNode node, string cameraName)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddNewCamera(treeName = {0}, destination= {1}, node ={2})",
                                treeName, destination.ToString(), node.ToString()));

            // A given name is used as is. Without one, the name of the first indexed node with
            // this GUID is tried, and a generated "Camera 000N" is used when that is empty or
            // already taken.
            if (string.IsNullOrEmpty(cameraName))
            {
                DataNode tree = GetTree(treeName);
                DataNode[] links = tree.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);

                if (links != null && links.Length > 0)
                {
                    cameraName = links[0].NodeName;
                }

                if (string.IsNullOrEmpty(cameraName) || m_deviceNames.Contains(cameraName))
                {
                    int newDeviceId = 1;
                    GetNewDeviceId(tree, newDeviceId, "Camera");
                    newDeviceId = m_newDevId;
                    cameraName = AssemblyStrings.General.Camera + " " + ConvertToString(newDeviceId);
                }
            }

            DataNode newNode = null;
            if (m_offlineMode)
            {
                // Offline only, like AddNewMonitor. The camera name is recorded as used and
                // removed from the free list.
                newNode = AddEquipmentOffline(treeName, destination, cameraName, node, (int)DeviceType.Camera, null);
                m_deviceNames.Add(cameraName);

                if (m_deviceFreeNames.Contains(cameraName))
                {
                    m_deviceFreeNames.Remove(cameraName);
                }
            }

            return (newNode);
        }

        public int GetTotalNumberOfLicensedCamerasInstalled()
        {
            return (Syravex.VideoSolutions.ControlCenter.DataAccesslayer.BusinessLogicDalManager.Instance.GetTotalNumberOfLicensedCamerasInstalled());
        }

        #endregion

        #region Private Methods

        private static string ConvertToString(int num, int length)
        {
            // Left-pads with zeros by taking the last length characters. Example: 42 with length 4
            // gives "0000000042", cut to "0042". A number longer than length loses its leading
            // digits: 12345 with length 4 gives "2345".
            string num1 = "0000000" + num.ToString();
            return num1.Substring(num1.Length - length);
        }

        private static string ConvertToString(int num)
        {
            return ConvertToString(num, 4);
        }

        private int GetNewDeviceId(DataNode tree, int devId, string device)
        {
            // Free names are tried first. A name like "Camera 0007" whose first word equals device
            // yields 7 and is taken off the free list. A second word that is missing or not
            // numeric throws, which is caught, and the loop moves on.
            m_newDevId = devId;
            string newDevName = string.Empty;

            for (int i = 0; i < (m_deviceFreeNames.Count); i++)
            {
                if (((string)m_deviceFreeNames[i]).StartsWith(device))
                {
                    newDevName = (string)m_deviceFreeNames[i];

                    if (newDevName != string.Empty)
                    {
                        // The new id must be a number
                        string[] tokens = newDevName.Split(new char[] { ' ' });

                        if (tokens[0].Trim() == device.Trim())
                        {
                            try
                            {
                                m_newDevId = int.Parse(tokens[1]);

                                m_deviceFreeNames.Remove(newDevName);
                            }
                            catch (Exception)
                            {
                                newDevName = string.Empty;
                                continue;
                            }

                            break;
                        }
                    }
                }
            }

            // With no free name taken, the number counts up from devId until the padded name is
            // unused. Example: "Camera 0001" and "Camera 0002" in use gives 3.
            if (newDevName == string.Empty)
            {
                while (m_deviceNames.Contains(device + " " + ConvertToString(m_newDevId)))
                {
                    m_newDevId = (m_newDevId + 1);
                }
            }

            return m_newDevId;
        }

        public string GetDeviceIpFromGuid(string guid)
        {
            try
            {
                // A malformed GUID string throws in the Guid constructor; any exception is
                // published and the result is null.
                return Syravex.VideoSolutions.ControlCenter.DataAccesslayer.VulcanSdkDalManager.Instance.GetDeviceIPAddress(new Guid(guid));
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }

            return null;
        }

        public string GetDeviceDiscoveryUniqueIdFromDeviceGuid(string deviceGuid)
        {
            try
            {
                // Returns the discovery ID of the first device whose GUID matches, ignoring case.
                // It returns null when nothing matches or the lookup fails.
                var devices = Syravex.VideoSolutions.ControlCenter.DataAccesslayer.VulcanSdkDalManager.Instance.GetDevices();

                foreach (var device in devices)
                {
                    if (!string.IsNullOrEmpty(device.DeviceGUID) && string.Compare(deviceGuid, device.DeviceGUID, true) == 0)
                    {
                        return device.DiscoveryUniqueId;
                    }
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }

            return null;
        }

        public ArrayList GetDevices(DataNode tree, ArrayList devList)
        {
            // Collects the names of non-deleted leaves under tree, without duplicates, into
            // devList, which is both filled and returned.
            if (tree.IsGroup)
            {
                foreach (DataNode node in tree.Childs)
                {
                    devList = GetDevices(node, devList);
                }

                return devList;
            }
            else
            {
                if (!devList.Contains(tree.NodeName) && tree.DataNodeState != DataNode.StateType.Deleted)
                {
                    devList.Add(tree.NodeName);
                }

                return devList;
            }
        }

        public DataNode GetCameraTree()
        {
            DataNode logicalTree = GetTree(LOGICAL);

            // Looks for a CAMERAS group among the children of the online logical tree. Returns
            // null when the tree is empty or the group is not found.
            if (logicalTree.Count > 0)
            {
                DataNode cameraTree = logicalTree.FindNodeByName("CAMERAS", DataNode.FindOptions.Childs | DataNode.FindOptions.IsGroup);

                if (cameraTree != null)
                {
                    return (cameraTree);
                }
            }

            return (null);
        }

        private void CollectCameras(DataNode root, ref Dictionary<string, DataNode> cameras)
        {
            // Descends only through camera-type nodes, so a subtree of another type is ignored.
            // Leaves are keyed by NodeID, and the first node with a given ID wins.
            if (root.Type == (int)DeviceType.Camera)
            {
                if (root.IsGroup)
                {
                    foreach (DataNode node in root.Childs)
                    {
                        CollectCameras(node, ref cameras);
                    }
                }
                else
                {
                    if (!cameras.ContainsKey(root.NodeID))
                    {
                        cameras.Add(root.NodeID, root);
                    }
                }
            }
        }

        public Dictionary<string, DataNode> GetCameraTreeOffline()
        {
            // Returns the offline cameras keyed by NodeID, or null when the offline logical tree
            // is empty or has no CAMERAS group.
            DataNode logicalTree = GetTree(LOGICAL_OFFLINE);

            if (logicalTree.Count > 0)
            {
                DataNode cameraTree = logicalTree.FindNodeByName("CAMERAS", DataNode.FindOptions.Childs | DataNode.FindOptions.IsGroup);

                if (cameraTree != null)
                {
                    Dictionary<string, DataNode> cameras = new Dictionary<string, DataNode>();
                    CollectCameras(cameraTree, ref cameras);

                    return (cameras);
                }
            }

            return (null);
        }

        public DataNode GetDevicesTree()
        {
            DataNode physicalTree = GetTree(PHYSICAL);

            // Looks for the ALL EQUIPMENT group in the online physical tree; returns null when it
            // is not found.
            if (physicalTree.Count > 0)
            {
                DataNode devicesTree = physicalTree.FindNodeByName("ALL EQUIPMENT", DataNode.FindOptions.Childs | DataNode.FindOptions.IsGroup);

                if (devicesTree != null)
                {
                    return (devicesTree);
                }
            }

            return (null);
        }

        private bool CanDelete(DataNode group)
        {
            // Examples: "All Cameras" cannot be deleted. "Cameras By Recorder" cannot be deleted.
            // A group whose parent is named "Cameras By Recorder" cannot be deleted. A null group
            // gives false. Any other group, such as "Lobby", gives true.
            if (group == null)
                return false;
            if (group.NodeName.ToUpper().StartsWith("ALL ".ToUpper()))
                return false;//all recorders/cameras/monitors/equipments
            if (group.Parent != null && group.Parent.NodeName.ToUpper().EndsWith(" BY RECORDER".ToUpper()))
                return false;//can't delete children of "Camera Group By Recorder" fold
            if (group.NodeName.ToUpper().EndsWith(" BY RECORDER".ToUpper()))
                return false;
            return true;
        }

        private string CanRename(string name)
        {
            // Returns null when the rename is allowed, otherwise the message to show. The length
            // check runs last, so a name over 60 characters gets the length message even if it is
            // also a primary group name.
            string cannotRenameMessage = null;

            if (name != null)
            {
                string upperName = name.Trim().ToUpper();
                if (PrimaryGroupIdentificationConstants.IsPrimaryGroup(upperName))
                {
                    cannotRenameMessage = string.Format(AssemblyStrings.Warning.CannotRenameSelectedItem, name);
                }
            }

            if (name.Length > 60)
            {
                cannotRenameMessage = AssemblyStrings.UserInterface.NameTooLong;
            }

            return (cannotRenameMessage);
        }

        private DataNode MoveNode(string treeName, DataNode node, DataNode destination, bool raiseEvent)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("MoveNode(node ={0}, destination ={1})",
                                node.ToString(), destination.ToString()));

            bool result = true;

            DataNode retNode = null;
            // All three NodeIDs must parse as numbers, and the node must have a parent, or this
            // throws before any change is made.
            long nodeOldGroupId = long.Parse(node.NodeID);
            long nodeParentId = long.Parse(node.Parent.NodeID);
            long destId = long.Parse(destination.NodeID);
            DataNode oldParent = node.Parent;

            if (node.IsGroup)//was canMove(node)
            {
                // A deletable group is moved on the server and then re-parented in memory, and a
                // group-moved event carries the old and new parents. If the server refuses,
                // nothing changes and retNode stays null.
                if (CanDelete(node))
                {
                    bool movedGroup = m_servicesManager.MoveGroup((DeviceType)node.Type, nodeOldGroupId, nodeParentId, destId);

                    if (movedGroup)
                    {
                        retNode = node;
                        DataNode dataNodeOldParent = node.Parent;
                        node.Parent.RemoveChild(node);
                        destination.AddChild(node);

                        DataGroupNodeMovedEventArgs args = new DataGroupNodeMovedEventArgs()
                        {
                            Group = node,
                            OldParent = dataNodeOldParent,
                            NewParent = destination
                        };
                        OnDataGroupNodeMoved(treeName, args);
                    }
                }
                else
                {
                    // A reserved group is not moved. A new group with the same name is created
                    // under destination, its children are moved into it one by one, and then the
                    // old group is deleted on the server and removed from its parent.
                    long newGroupID = m_servicesManager.AddSubGroup((DeviceType)node.Type, (int)destId, node.NodeName);

                    //Step1: Add it to the new location
                    DataNode newGroupNode = new DataNode();
                    newGroupNode.IsGroup = true;
                    newGroupNode.NodeID = newGroupID.ToString();
                    newGroupNode.Type = node.Type;
                    newGroupNode.NodeName = node.NodeName;
                    destination.AddChild(newGroupNode);

                    DataNodeAddedEventArgs newArgs = new DataNodeAddedEventArgs();
                    newArgs.DataNodes = new DataNode[] { newGroupNode };
                    OnDataNodeAdded(treeName, newArgs);

                    foreach (DataNode n in node.Childs)
                    {
                        MoveNode(treeName, n, newGroupNode, raiseEvent);
                    }

                    //Step2: Delete it from the old location
                    bool deletedOldGroup = m_servicesManager.DeleteGroup((DeviceType)node.Type,
                        Convert.ToInt32(node.NodeID));

                    if (deletedOldGroup)
                    {
                        oldParent.RemoveChild(node);

                        DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                        args.DataNode = node;
                        args.ParentDataNode = oldParent;
                        OnDataNodeDeleted(treeName, args);
                    }

                    retNode = newGroupNode;
                }
            }
            else
            {     //must move the other into the parent group
                // Leaf: the device is first added to the destination group on the server. Its
                // result and the later removal's result together decide the return value.
                result = m_servicesManager.AddDeviceToGroup((DeviceType)node.Type, nodeOldGroupId, destId);
                DataNodeAddedEventArgs addedArgs = new DataNodeAddedEventArgs();

                // When the old parent allows deletion, the node is moved: it is added to
                // destination, an added event is raised, it is removed from the old group on the
                // server and in memory, and a deleted event is raised.
                if (CanDelete(oldParent))
                {
                    //3.1: add to the new location
                    m_logger.Debug(string.Format("MoveNode: Can delete from parent [{0}] )", oldParent.NodeName));

                    destination.AddChild(node);

                    addedArgs.DataNodes = new DataNode[] { node };
                    OnDataNodeAdded(treeName, addedArgs);

                    //3.2: remove from the old location
                    bool removedDevice = m_servicesManager.RemoveDeviceFromGroup((DeviceType)node.Type, nodeOldGroupId, nodeParentId);

                    oldParent.RemoveChild(node);

                    //Send event to UI that removal is complete
                    DataNodeDeletedEventArgs deletedArgs = new DataNodeDeletedEventArgs();
                    deletedArgs.DataNode = node;
                    deletedArgs.ParentDataNode = oldParent;
                    OnDataNodeDeleted(treeName, deletedArgs);

                    retNode = node;
                    result = (result && removedDevice);
                }
                else
                {
                    // When the old parent is reserved, such as "All Cameras", the device stays
                    // there and a new node with the same fields is added under destination,
                    // sharing the original's index and Tag.
                    m_logger.Debug(string.Format("MoveNode: Cannot delete from parent [{0}] )", oldParent.NodeName));
                    //Step 3.3: Create a shallow clone, add it without linking into the 'destination'.
                    //Since we cannot delete from oldParent and must first replicate to destination.
                    //Note: can't use node.clone() because actually it performs a deep-copy.
                    DataNode newNodeClone = new DataNode();
                    newNodeClone.NodeName = node.NodeName;
                    newNodeClone.NodeID = node.NodeID;
                    newNodeClone.NodeGUID = node.NodeGUID;
                    newNodeClone.NodeAlias = node.NodeAlias;
                    newNodeClone.NodeLink = node.NodeLink;
                    newNodeClone.VideoIndex = node.VideoIndex;
                    newNodeClone.IsGroup = node.IsGroup;
                    newNodeClone.IsPTZ = node.IsPTZ;
                    if (node.ImageIndex != null)
                    {
                        newNodeClone.ImageIndex = (int[])node.ImageIndex.Clone();
                    }
                    newNodeClone.Status = node.Status;
                    newNodeClone.Type = node.Type;
                    newNodeClone.Tag = node.Tag;
                    newNodeClone.DataNodeIndex = node.DataNodeIndex;

                    newNodeClone.DataNodeState = node.DataNodeState;

                    newNodeClone.ProductType = node.ProductType;
                    newNodeClone.FirmwareVersion = node.FirmwareVersion;
                    newNodeClone.RecommendedFirmwareVersion = node.RecommendedFirmwareVersion;

                    newNodeClone.TamperedState = node.TamperedState;

                    destination.AddChild(newNodeClone);

                    addedArgs.DataNodes = new DataNode[] { newNodeClone };
                    OnDataNodeAdded(treeName, addedArgs);
                    retNode = newNodeClone;
                }
            }

            // Returns null when a server step reported failure. The in-memory changes made above
            // stay in place.
            if (!result)
                return null;
            return retNode;
        }

        public DataNode MoveNode(string treeName, DataNode node, DataNode destination)
        {
            DataNode ret = null;

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("Enter MoveNode node:[{0}] to destination:[{1}] in tree:{2})",
                                node.ToString(), destination.ToString(), treeName));

            // Offline moves only touch the offline trees. Online moves go through the server one
            // step at a time, as in the private overload.
            if (m_offlineMode)
            {
                ret = MoveNodeOffline(treeName, node, destination);
            }
            else
            {
                ret = MoveNode(treeName, node, destination, true);
            }

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("Exit MoveNode node:[{0}])", node.ToString()));

            return ret;
        }

        public void StartOffLineBatch()
        {
            // Starts timing and sets the batch flag. Until EndOffLineBatch, offline RemoveNode
            // calls skip their selection reset and recorder rebuild.
            m_perfWrapper = new PerfWrapper(m_logger, "StartOffLineBatch", LogCategory.PerfDiag);
            m_offLineBatch = true;
        }

        public void EndOffLineBatch(string treeName)
        {
            // Clears the selection once for the whole batch. It does not call
            // UpdateCameraFromRecorder, which single removals call.
            ClearSelectionNodes(treeName);
            m_offLineBatch = false;
            m_perfWrapper.Stop();
        }

        public bool RemoveNode(string treeName, DataNode node, bool fromSystem)
        {
            if (m_logger.IsInfoEnabled)
                m_logger.Info(string.Format("RemoveNode(treeName = {0}, node ={1}, fromSystem ={2})",
                                    treeName, node.ToString(), fromSystem));

            bool deleted = true;
            bool startNode = false;

            if (!m_offlineMode)
            {
                // The first call to find m_deleteRecursive false becomes the outermost call. Only
                // it does the final removal and resets the flag, while nested calls for children
                // only cascade into the logical tree.
                if (!m_deleteRecursive)
                {
                    m_deleteRecursive = true;
                    startNode = true;
                }

                try
                {
                    // Removing from the online physical tree first removes each child's logical
                    // counterparts. Children are handled by recursive calls and direct children
                    // below, and the logical tree is indexed by upper-case GUID for the lookups.
                    if (treeName == PHYSICAL)
                    {
                        if (node.IsGroup)
                        {
                            foreach (DataNode ch in node.Childs)
                            {
                                bool success = RemoveNode(treeName, ch, fromSystem);
                                if (!success)
                                {
                                    deleted = false;
                                }
                            }
                        }

                        //WE NEED TO DELETE IN LOGICAL TREE ALSO
                        Hashtable elementList = new Hashtable();
                        // The index is rebuilt on every call, including each nested call for a
                        // child.
                        GetIndexedElementsListFromTree(GetTree(LOGICAL), elementList);

                        if (node.Childs.Length > 0)
                        {
                            foreach (DataNode n in node.Childs)
                            {
                                // Only video channels, decoders and outputs have logical
                                // counterparts. An output is looked up through its decoder
                                // children; channels and decoders are looked up directly.
                                if (n.Type == (int)DeviceType.VideoChannel ||
                                    n.Type == (int)DeviceType.VideoDecoder ||
                                    n.Type == (int)DeviceType.VideoOutput)
                                {
                                    if (n.Type == (int)DeviceType.VideoOutput)
                                    {
                                        foreach (DataNode cam in n.Childs)
                                        {
                                            if (cam.Type == (int)DeviceType.VideoDecoder)
                                            {
                                                DataNode logicalDataNode =
                                                    (DataNode)elementList[cam.NodeGUID.ToUpper()];

                                                if (logicalDataNode != null)
                                                {
                                                    bool deletedFromLogicalTree = RemoveNodeRecursive(LOGICAL, logicalDataNode, true);
                                                    if (!deletedFromLogicalTree)
                                                    {
                                                        m_logger.Error("Failed to delete " +
                                                                     logicalDataNode.NodeName + " [DB id = " + logicalDataNode.NodeID + "]");
                                                        deleted = false;
                                                    }
                                                    else
                                                    {
                                                        m_logger.Info(logicalDataNode.NodeName + " deleted [DB id = " + logicalDataNode.NodeID + "]");
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        DataNode logicalDataNode = (DataNode)elementList[n.NodeGUID.ToUpper()];
                                        if (logicalDataNode != null)
                                        {
                                            bool deletedFromLogicalTree = RemoveNodeRecursive(LOGICAL, logicalDataNode, true);
                                            if (!deletedFromLogicalTree)
                                            {
                                                m_logger.Error("Failed to delete " +
                                                                 logicalDataNode.NodeName + " [DB id = " + logicalDataNode.NodeID + "]");
                                                deleted = false;
                                            }
                                            else
                                            {
                                                m_logger.Info(logicalDataNode.NodeName + " deleted [DB id = " + logicalDataNode.NodeID + "]");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (startNode)
                    {
                        // The outermost call removes the node itself only when every cascade
                        // succeeded. Otherwise it logs a warning and leaves the node in place.
                        if (treeName == PHYSICAL)
                        {
                            ClearSelectionNodes(LOGICAL);
                        }

                        if (deleted)
                        {
                            bool deletedFromPhysicalTree = RemoveNodeRecursive(treeName, node, fromSystem);
                            if (!deletedFromPhysicalTree)
                            {
                                m_logger.Error("Failed to delete " + node.NodeName);
                                deleted = false;
                            }
                            else
                            {
                                m_logger.Info(node.NodeName + " deleted");
                            }
                        }
                        else
                        {
                            m_logger.Warn(node.NodeName + " not deleted. Deleting one of its childrens has failed");
                        }

                        ClearSelectionNodes(treeName);
                    }
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                }

                // The flag is reset after the try block, even when an exception was published, so
                // a failed removal does not block later ones.
                if (startNode)
                {
                    startNode = false;
                    m_deleteRecursive = false;
                }
            }
            else
            {
                if (!m_deleteRecursive)
                {
                    m_deleteRecursive = true;
                    startNode = true;
                }

                try
                {
                    // The offline branch mirrors the online one, using the offline trees and
                    // RemoveNodeRecursiveOffline, which marks or detaches nodes without calling
                    // the server.
                    if (treeName == PHYSICAL_OFFLINE)
                    {
                        if (node.IsGroup)
                        {
                            foreach (DataNode ch in node.Childs)
                            {
                                bool success = RemoveNode(treeName, ch, fromSystem);
                                if (!success)
                                {
                                    deleted = false;
                                }
                            }
                        }

                        //WE NEED TO DELETE IN LOGICAL TREE ALSO
                        Hashtable elementList = new Hashtable();
                        GetIndexedElementsListFromTree(GetTree(LOGICAL_OFFLINE), elementList);

                        if (node.Childs.Length > 0)
                        {
                            foreach (DataNode n in node.Childs)
                            {
                                if (n.Type == (int)DeviceType.VideoChannel ||
                                    n.Type == (int)DeviceType.VideoDecoder ||
                                    n.Type == (int)DeviceType.VideoOutput)
                                {
                                    if (n.Type == (int)DeviceType.VideoOutput)
                                    {
                                        foreach (DataNode cam in n.Childs)
                                        {
                                            if (cam.Type == (int)DeviceType.VideoDecoder)
                                            {
                                                DataNode logicalDataNode = (DataNode)elementList[cam.NodeGUID.ToUpper()];

                                                if (logicalDataNode != null)
                                                {
                                                    bool success = RemoveNodeRecursiveOffline(LOGICAL_OFFLINE, logicalDataNode, true);
                                                    if (!success)
                                                    {
                                                        m_logger.Error("Failed to delete " +
                                                                     logicalDataNode.NodeName + " [DB id = " + logicalDataNode.NodeID + "]");
                                                        deleted = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        DataNode logicalDataNode = (DataNode)elementList[n.NodeGUID.ToUpper()];

                                        if (logicalDataNode != null)
                                        {
                                            bool success = RemoveNodeRecursiveOffline(LOGICAL_OFFLINE, logicalDataNode, true);
                                            if (!success)
                                            {
                                                deleted = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //Remove the camera from other views
                        if (treeName == LOGICAL_OFFLINE)
                        {
                            // Removing a camera leaf from the system in LOGICAL_OFFLINE also marks
                            // its recorder and location copies as Deleted with image 0. The copies
                            // stay in those trees but are treated as absent.
                            if (fromSystem && !node.IsGroup)
                            {
                                string[] offlineTreeNames = new string[] {
                                    DeviceManager.RECORDER_OFFLINE,
                                    DeviceManager.LOCATION_OFFLINE
                                };

                                foreach (string otreeName in offlineTreeNames)
                                {
                                    DataNode treeToCheck = GetTree(otreeName);
                                    DataNode[] nodesToRemove = treeToCheck.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);

                                    if (nodesToRemove != null)
                                    {
                                        foreach (DataNode nodeToRemove in nodesToRemove)
                                        {
                                            nodeToRemove.DataNodeState = DataNode.StateType.Deleted;
                                            nodeToRemove.ImageIndex = new int[] { 0 };
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (startNode)
                    {
                        // The outermost call removes the node. Outside a batch it also clears the
                        // selection and rebuilds the recorder tree's cameras, so assignment icons
                        // follow the removal.
                        bool removed = RemoveNodeRecursiveOffline(treeName, node, fromSystem);
                        if (!removed)
                        {
                            deleted = false;
                        }

                        if (!m_offLineBatch)
                        {
                            ClearSelectionNodes(treeName);
                            UpdateCameraFromRecorder();
                        }
                    }
                }
                catch (Exception e)
                {
                    UIExceptionManager.PublishNow(this, e);
                }

                if (startNode)
                {
                    startNode = false;
                    m_deleteRecursive = false;
                }
            }

            return deleted;
        }

        private bool RemoveNodeRecursive(string treeName, DataNode node, bool fromSystem)
        {
            bool allDeleted = true;
            bool deleted = false;

            try
            {
                // Children are removed first. The group itself is deleted on the server and
                // detached only when all its children went, and its delete event is raised just
                // before that.
                if (node.IsGroup)
                {
                    DataNode[] children = node.Childs;

                    foreach (DataNode child in children)
                    {
                        deleted = RemoveNodeRecursive(treeName, child, fromSystem);
                        if (!deleted)
                        {
                            allDeleted = false;
                        }
                    }

                    if (allDeleted)
                    {
                        DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                        args.DataNode = node;
                        args.ParentDataNode = node.Parent;
                        OnDataNodeDeleted(treeName, args);
                        RemoveNode(node);
                    }
                }
                else
                {
                    DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                    args.DataNode = node;

                    // A leaf removed from the system is deleted on the server together with all
                    // its copies, and its event carries no parent. Otherwise only its group
                    // membership is removed and the event names the parent. The event is raised
                    // after the removal in both cases.
                    if (fromSystem)
                    {
                        allDeleted = RemoveSystemDevice(node);
                    }
                    else
                    {
                        args.ParentDataNode = node.Parent;
                        RemoveNode(node);
                    }

                    OnDataNodeDeleted(treeName, args);
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }

            return (allDeleted);
        }

        private bool RemoveSystemDevice(DataNode node)
        {
            // The device is removed on the server first. Only when that succeeds are the in-memory
            // copies detached from their parents.
            bool deleted = m_servicesManager.RemoveDeviceFromSystem((DeviceType)node.Type, long.Parse(node.NodeID), node.NodeGUID);

            if (deleted && node.DataNodeIndex != null)
            {
                DataNode[] filteredNodes = node.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);

                if (filteredNodes != null)
                {
                    foreach (DataNode filteredNode in filteredNodes)
                    {
                        // Monitors are detached only where NodeLink matches. A monitor bound to an
                        // equipment has a NodeLink, so other bindings of the same GUID stay.
                        if (node.Type != (int)DeviceType.Monitor || filteredNode.NodeLink == node.NodeLink)
                        {
                            filteredNode.Parent.RemoveChild(filteredNode);
                        }
                    }
                }
            }
            return deleted;
        }

        private void RemoveNode(DataNode node)
        {
            // Groups are deleted on the server; leaves are only taken out of their parent group,
            // whose NodeID must be numeric. The node is then detached in memory, whatever the
            // server calls returned.
            if (node.IsGroup)
            {
                m_servicesManager.DeleteGroup((DeviceType)node.Type, Convert.ToInt32(node.NodeID));
            }
            else
            {
                long devId = long.Parse(node.NodeID);
                long groupId = long.Parse(node.Parent.NodeID);
                m_servicesManager.RemoveDeviceFromGroup((DeviceType)node.Type, devId, groupId);
            }
            node.Parent.RemoveChild(node);
        }

        public void UpdatePTZValue(DataNode node, bool ptzValue)
        {
            // Groups have no PTZ value. A device's flag is set on every indexed copy and in the
            // camera cache, then one change is raised on LOGICAL for the node passed in.
            if (node.IsGroup) return;

            //Update node for all instances of a device..
            DataNode[] dnodes = node.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);

            foreach (DataNode dnode in dnodes)
            {
                dnode.IsPTZ = ptzValue;
            }

            //Update network cache too
            DataObject dataObj = m_servicesManager.CameraCache.GetDataObject(node.NodeGUID);
            if (dataObj != null)
                dataObj.IsPTZ = ptzValue;

            //Update UI
            DataNodeChangedEventArgs args = new DataNodeChangedEventArgs();
            args.DataNode = node;
            OnDataNodeChanged(LOGICAL, args);//REFRESH LOGICAL TREE VIEW
        }

        public void RenameAllCamerasPerDeviceType(bool bAutoRename = false)
        {
            //track main node guid and auto-generated name
            Dictionary<string, string> deviceNames = new Dictionary<string, string>();

            // Renames every offline logical camera leaf after its device and input number. A
            // camera whose name cannot be built is logged and skipped, and the loop goes on to the
            // next one.
            Dictionary<string, DataNode> cameras = GetCameraTreeOffline();
            if (cameras != null)
            {
                foreach (DataNode cameraNode in cameras.Values)
                {
                    if (!cameraNode.IsGroup)
                    {
                        try
                        {
                            DataNode childCamNode = cameraNode.Tag as DataNode;
                            DataNode deviceNode = childCamNode.Parent;

                            //get the unique name for this node
                            if (!deviceNames.ContainsKey(deviceNode.NodeName))
                            {
                                deviceNames.Add(deviceNode.NodeName, deviceNode.NodeID);
                            }

                            string clearName = deviceNode.NodeName;
                            string uniqueName = deviceNames[deviceNode.NodeName];

                            int videoInput = ExtractVideoInputNumber(childCamNode.NodeName);

                            // Example: device "Dome XY 200" with NodeID "17" and channel "Input
                            // #2" gives "Dome XY 200_17 i02".
                            string newName = clearName + "_" + uniqueName + " " + "i" + ConvertToString(videoInput, 2);

                            if (bAutoRename)
                            {
                                string type = "Unknown";
                                string model = "Device";

                                // Auto-rename splits the device name at the first space into type
                                // and model. A name without a space becomes type "Unknown" and
                                // model "Device".
                                int index = clearName.IndexOf(' ');
                                if (index >= 0)
                                {
                                    type = clearName.Substring(0, index);
                                    model = clearName.Substring(index + 1);
                                }

                                // While the name is longer than 60, the first word of the model is
                                // dropped: "XY 200" becomes "200". When no space is left, the IP
                                // address form is used.
                                while (newName.Length > 60) // in case of overflow of 60 characters.
                                {
                                    index = model.IndexOf(' ');

                                    if (index >= 0)
                                    {
                                        //remove the manufacturer from the model
                                        model = model.Substring(index + 1);

                                        newName = type + " " + model + "_" + uniqueName + " " + "i" + ConvertToString(videoInput, 2);
                                    }
                                    else
                                    {
                                        //no model in device name, use ip 
                                        string ip = deviceNode.NodeIPAddress;
                                        // Once no model word is left, the IP address is used
                                        // instead. This is the last form tried, so the loop stops
                                        // here even if that form is still longer than 60.
                                        newName = type + " " + "(" + ip + ")" + "_" + uniqueName + " " + "i" + ConvertToString(videoInput, 2);
                                        break;
                                    }
                                }

                                // Slashes become dashes only in auto-rename.
                                newName = newName.Replace('/', '-');
                            }

                            m_logger.Info(string.Format("Auto-renaming node '{0}' as '{1}'.", cameraNode.NodeName, newName));
                            // RenameNode checks the final name again and refuses one over 60
                            // characters. Its returned message is not read here.
                            RenameNode(LOGICAL_OFFLINE, cameraNode, newName);
                        }
                        catch (Exception ex)
                        {
                            m_logger.Error("Exception happened while auto-renaming all cameras." + Environment.NewLine + ex);
                        }
                    }
                }
            }
        }

        private string StripIpAddress(string nodeName)
        {
            //Strip off the IP address information
            int ipPos = nodeName.IndexOf('(');
            // Returns the text before the first '(' trimmed, but only when a ')' follows it.
            // Example: "Dome (x)" gives "Dome", while "Dome (x" is returned unchanged.
            if (ipPos >= 0)
            {
                int iEndPos = nodeName.IndexOf(')', ipPos);
                if (iEndPos > ipPos)
                {
                    return (nodeName.Substring(0, ipPos).Trim());
                }
            }
            return (nodeName);
        }

        private int ExtractVideoInputNumber(string nodeName)
        {
            //Extract the Video Input
            int nPos = nodeName.IndexOf('#');
            // Reads the digits right after the first '#'. Example: "Input #12 A" gives 12. A name
            // with no '#', or with no digit right after it, throws, which
            // RenameAllCamerasPerDeviceType catches per camera.
            if (nPos >= 0)
            {
                nPos++;
                int numLen = 0;
                for (; nPos + numLen < nodeName.Length; numLen++)
                {
                    if (!char.IsDigit(nodeName[nPos + numLen]))
                    {
                        break;
                    }
                }

                if (numLen > 0)
                {
                    string numStr = nodeName.Substring(nPos, numLen);
                    return int.Parse(numStr);
                }
            }

            throw new Exception("Can't parse input number in node name: " + nodeName);
        }


        public string RenameNode(string treeName, DataNode node, string nodeName)
        {
            // Returns null on success, or the refusal message from CanRename without changing
            // anything.
            string cannotRename = CanRename(nodeName);
            if (cannotRename != null)
            {
                return cannotRename;
            }

            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("RenameNode(treeName ={0}, node = {1}, nodeName ={2})",
                                    treeName, node.ToString(false), nodeName));

            string oldName = node.NodeName;
            //Rename In all Instances of a Device/Group
            DataNode[] links;

            // Groups are matched across trees by NodeID, devices by GUID, so every visible copy is
            // renamed together.
            if (node.IsGroup)
            {
                links = node.DataNodeIndex.GetDataNodeGroupsByID(node.NodeID);
            }
            else
            {
                links = node.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);
            }

            if (links != null)
            {
                bool renamed = false;

                foreach (DataNode link in links)
                {
                    //link.NodeLink is only set for Monitors, if assigned to an 'equipment'
                    if (node.Type != (int)DeviceType.Monitor ||
                        link.NodeLink == node.NodeLink)
                    {
                        link.NodeName = nodeName;
                        link.Dirty = true;

                        //Don't need to reset node's name again, if 'node' is in the list of tree components.
                        //Optimization
                        if (node == link)
                        {
                            renamed = true;
                        }

                        //Rename the object in circuit class as well
                        if (!node.IsGroup &&
                            !string.IsNullOrEmpty(node.NodeGUID) &&
                            node.Type == (int)DeviceType.Monitor &&
                            treeName == LOGICAL)
                        {
                            DataNode[] allPhysicalNodesForGuid =
                                GetTree(PHYSICAL).DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);

                            if (allPhysicalNodesForGuid != null)
                            {
                                foreach (DataNode phyLinkNode in allPhysicalNodesForGuid)
                                {
                                    foreach (DataNode phyNode in phyLinkNode.Childs)
                                    {
                                        //for each child under the monitor's device.
                                        if (phyNode.NodeGUID == node.NodeLink)//is binded
                                        {
                                            DataNodeChangedEventArgs args1 = new DataNodeChangedEventArgs();
                                            args1.DataNode = phyNode;
                                            args1.ChangeType = DataNode.ChangingType.Rename;
                                            args1.OldValue = phyNode.NodeAlias;

                                            phyNode.NodeAlias = nodeName;

                                            OnDataNodeChanged(PHYSICAL, args1);//notify Physical tree's Monitors UI.
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The node is named directly only if it was not among the renamed copies, or if
                // the index returned no copies at all.
                if (!renamed)
                {
                    node.NodeName = nodeName;
                }
            }
            else
            {
                node.NodeName = nodeName;
            }

            DataNodeChangedEventArgs args = new DataNodeChangedEventArgs();

            if (!m_offlineMode)
            {
                // Online the name is saved on the server: as a group rename or as a device update
                // with the numeric NodeID.
                if (node.IsGroup)
                {
                    m_servicesManager.RenameGroup(node, nodeName);
                }
                else
                {
                    m_servicesManager.UpdateDevice((DeviceType)node.Type,
                                                    Convert.ToInt32(node.NodeID), nodeName);
                }
            }
            else
            {
                //When the logical camera is renamed, also rename in the physical tree
                if (!node.IsGroup && treeName == LOGICAL_OFFLINE && node.Tag != null)
                {
                    args.DataNode = (DataNode)node.Tag;
                    args.ChangeType = DataNode.ChangingType.Rename;
                    args.OldValue = string.Empty;
                    OnDataNodeChanged(DeviceManager.PHYSICAL_OFFLINE, args);
                }

                node.Dirty = true;
            }

            // The same args object is reused for the final event, so the physical event above is
            // raised before its fields are overwritten here.
            args.DataNode = node;
            args.ChangeType = DataNode.ChangingType.Rename;
            args.OldValue = oldName;
            OnDataNodeChanged(treeName, args);

            return cannotRename;
        }

        public void ChangeCurrentSelectedTree()
        {
            ChangeCurrentSelectedTree(null, false, false);
        }

        public void ChangeCurrentSelectedTree(string desiredTree, bool keepCurrentSelected, bool tryParentNode)
        {
            ArrayList tempSelected = new ArrayList();

            // The current selection is copied before being cleared, so it can become m_oldSelected
            // at the end.
            foreach (DataNode d in SelectedNodes(m_currentSelectedTree))
            {
                tempSelected.Add(d);
            }

            ClearSelectionNodes(m_currentSelectedTree);

            if (desiredTree != null)
                m_currentSelectedTree = desiredTree;
            else
            {
                // With no target given, LOGICAL switches to PHYSICAL, and any other current tree
                // switches to LOGICAL.
                if (m_currentSelectedTree == LOGICAL)
                {
                    m_currentSelectedTree = PHYSICAL;
                }
                else
                {
                    m_currentSelectedTree = LOGICAL;
                }
            }

            DataNode[] selArray = null;

            if (keepCurrentSelected)
            {
                // The browser selection is read before the change event goes out, so handlers of
                // that event cannot alter what gets carried over.
                selArray = SelectedNodes(DeviceManager.BROWSER);
            }

            if (m_treeViewChangeEventHandlers != null)
                m_treeViewChangeEventHandlers(this, null);

            if (keepCurrentSelected)
            {
                DataNode tree = GetTree(m_currentSelectedTree);
                if (tree != null && selArray.Length > 0)
                {
                    // Only the first browser-selected node is carried over, looked up by GUID in
                    // the new tree's index.
                    DataNode[] nodeArray = tree.DataNodeIndex.GetDataNodesByGuid(selArray[0].NodeGUID);

                    //if we selected a "video output" node, we should also try the parent (video channel) node.
                    if (tryParentNode)
                    {
                        // If that GUID is not in the new tree, the parent's GUID is tried. When
                        // several nodes match, the one whose NodeLink equals the selected GUID is
                        // kept; if none does, the whole list stays and the code below picks from
                        // it.
                        if (nodeArray == null || nodeArray.Length == 0)
                        {
                            DataNode parent = selArray[0].Parent;
                            if (parent != null)
                            {
                                nodeArray = tree.DataNodeIndex.GetDataNodesByGuid(parent.NodeGUID);

                                if (nodeArray != null && nodeArray.Length > 1)
                                {
                                    foreach (DataNode possibleMonitorChannel in nodeArray)
                                    {
                                        //We will try to find the video channel with the 'matching' video output id.
                                        //Note: We will fail to the 1st-in-list if we cannot find the matching video output id.
                                        if (!string.IsNullOrEmpty(possibleMonitorChannel.NodeLink) &&
                                            selArray[0].NodeGUID == possibleMonitorChannel.NodeLink)
                                        {
                                            nodeArray = new DataNode[] { possibleMonitorChannel };
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (nodeArray != null && nodeArray.Length > 0)
                    {
                        ClearSelectionNodes(m_currentSelectedTree);

                        // In PHYSICAL, the parent of the first match is selected in both the
                        // physical tree and the browser. In LOGICAL, the last match is selected.
                        if (m_currentSelectedTree == PHYSICAL)
                        {
                            AddSelectionNode(PHYSICAL, nodeArray[0].Parent);

                            ClearSelectionNodes(BROWSER);
                            AddSelectionNode(BROWSER, nodeArray[0].Parent);
                        }
                        else if (m_currentSelectedTree == LOGICAL)
                        {
                            AddSelectionNode(LOGICAL, nodeArray[nodeArray.Length - 1]);
                        }
                    }
                }

                if (m_treeViewChangeFinishedEventHandlers != null)
                    m_treeViewChangeFinishedEventHandlers(this, null);
            }
            else
            {
                // Without keepCurrentSelected, the selection saved at the previous switch is
                // restored. Switching away and back therefore brings the earlier selection back.
                foreach (DataNode d in m_oldSelected)
                {
                    AddSelectionNode(m_currentSelectedTree, d);
                }
            }

            // The snapshot from the start of this call becomes the saved selection for the next
            // switch.
            m_oldSelected.Clear();
            foreach (DataNode d in tempSelected)
            {
                m_oldSelected.Add(d);
            }
        }

        /// <summary>
        /// Names the video outputs of the given device and assigns them screen names.
        /// </summary>
        /// <param name="dataNode">dataNode</param>
        public void LinkVideoOutputsToScreens(DataNode dataNode)
        {
            BusinessObjectMetaData metaDataHolder = dataNode.MetaData as BusinessObjectMetaData;
            DeviceMetaDataSlim videoDecoderMetaData = metaDataHolder != null ? metaDataHolder.MetaData : null;
            //before (VS 5.3 SP5), the VideoInput objects may not be present... so be defensive.
            if (videoDecoderMetaData != null)
            {
                // Outputs in the metadata are matched to VideoOutput children by position.
                // Example: with two output children but one metadata entry, the second child gets
                // the default alias "Video Output #2 on <device name>".
                List<VideoOutputData> videoOutputs = videoDecoderMetaData.GetVideoOutputs();

                if (videoOutputs != null && videoOutputs.Count > 0)
                {
                    int vioIndex = 0;
                    foreach (DataNode child in dataNode.Childs)
                    {
                        if (child.Type == (int)DeviceType.VideoOutput)
                        {
                            VideoOutputData nextivaDevice = vioIndex < videoOutputs.Count ? videoOutputs[vioIndex] : null;
                            string nextivaFriendlyName = null;
                            if (nextivaDevice != null)
                            {
                                nextivaFriendlyName = nextivaDevice.FriendlyName;
                            }
                            if (string.IsNullOrEmpty(nextivaFriendlyName))
                            {
                                nextivaFriendlyName = "Video Output #" + (vioIndex + 1) + " on " + dataNode.NodeName;
                            }

                            child.NodeAlias = nextivaFriendlyName;
                            // Each output also gets the next free screen name, reserved under its
                            // GUID, and is marked not deletable.
                            child.NodeName = GetNewScreenName(child.NodeGUID);
                            child.CanBeDeleted = false;

                            vioIndex++;
                        }
                    }
                }
            }
        }

        public bool IsScreenNameInUse(string newName)
        {
            bool nameInUse = false;
            lock (m_screenNamesInUseLock)
            {
                // An empty or null name counts as in use, so callers cannot accept it as a new
                // screen name.
                nameInUse = (string.IsNullOrEmpty(newName) || m_screenNamesInUse != null && m_screenNamesInUse.ContainsKey(newName));
            }

            return (nameInUse);
        }

        public string GetNewScreenName(string nodeGuid)
        {
            string newName = string.Empty;

            lock (m_screenNamesInUseLock)
            {
                if (m_screenNamesInUse != null)
                {
                    // Tries "Screen 0001", "Screen 0002", and so on until it finds a free name,
                    // then reserves it for nodeGuid. Example: 0001 and 0002 taken gives "Screen
                    // 0003". The dictionary is always present here, but if it were null the result
                    // would be empty.
                    int curSuffx = 1;
                    while (true)
                    {
                        string suffix = string.Format("{0:0000}", curSuffx);
                        newName = AssemblyStrings.UserInterface.Screen + " " + suffix;
                        if (!m_screenNamesInUse.ContainsKey(newName))
                        {
                            break;
                        }
                        curSuffx++;
                    }
                    m_screenNamesInUse.Add(newName, nodeGuid);
                }
            }

            return (newName);
        }

        public void ClearScreenData()
        {
            // Each table is cleared under its own lock, one after the other.
            lock (m_screenNamesInUseLock)
            {
                if (m_screenNamesInUse != null)
                {
                    m_screenNamesInUse.Clear();
                }
            }

            lock (m_screensToMonitorsTableLock)
            {
                if (m_screensToMonitorsTable != null)
                {
                    m_screensToMonitorsTable.Clear();
                }
            }

            lock (m_monitorToScreenTableLock)
            {
                if (m_monitorToScreenTable != null)
                {
                    m_monitorToScreenTable.Clear();
                }
            }
        }

        public long GetScreenIdForMonitor(string monIdStr)
        {
            long screenId = -1;
            int monId;

            // Returns -1 when the text is empty, not numeric, or not mapped to a screen.
            if (!string.IsNullOrEmpty(monIdStr) && int.TryParse(monIdStr, out monId))
            {
                lock (m_monitorToScreenTableLock)
                {
                    if (m_monitorToScreenTable != null && m_monitorToScreenTable.ContainsKey(monId))
                    {
                        screenId = m_monitorToScreenTable[monId];
                    }
                }
            }

            return (screenId);
        }

        public Dictionary<int, string> GetMonitorsBelongingToScreen(int screenId)
        {
            Dictionary<int, string> guidsForMons = null;

            lock (m_screensToMonitorsTableLock)
            {
                // Returns the stored inner dictionary itself, not a copy, so changes made by a
                // caller change the table. It returns null for an unknown screen.
                if (m_screensToMonitorsTable != null && m_screensToMonitorsTable.ContainsKey(screenId))
                {
                    guidsForMons = m_screensToMonitorsTable[screenId];
                }
            }

            return (guidsForMons);
        }

        public long GetScreenIdByGuid(string screenGuid)
        {
            long dbScreenId = -1;

            CacheSystem sl = ServicesManager.GetInstance().ScreenCacheList;

            // Looks the screen up in the ScreenCacheList, not in this class's tables. If the
            // cached ID is not numeric, TryParse leaves 0 in dbScreenId, so the result is 0 rather
            // than -1.
            if (sl != null)
            {
                Syravex.VideoSolutions.Business.Services.Common.DataObject dataObject = sl.GetDataObject(screenGuid);

                if (dataObject != null)
                {
                    string screenId = dataObject.ID;
                    if (!string.IsNullOrEmpty(screenId))
                    {
                        long.TryParse(screenId, out dbScreenId);
                    }
                }
            }
            return (dbScreenId);
        }

        public string GetScreenNameByGuid(string screenGuid)
        {
            string screenName = null;

            lock (m_screenNamesInUseLock)
            {
                if (m_screenNamesInUse != null)
                {
                    // A linear reverse lookup returning the first name whose stored GUID matches
                    // exactly. LoadScreensData stores upper-case GUIDs, so callers should pass the
                    // GUID in that form.
                    foreach (string name in m_screenNamesInUse.Keys)
                    {
                        if (m_screenNamesInUse[name] == screenGuid)
                        {
                            screenName = name;
                            break;
                        }
                    }
                }
            }

            return (screenName);
        }

        /// <summary>
        /// Refresh Screen Data
        /// </summary>
        public void LoadScreensData()
        {
            try
            {
                // Clears the tables and resets the screen cache before reloading, so screens
                // removed on the server do not linger.
                Instance.ClearScreenData();
                CacheSystem sl = ServicesManager.GetInstance().ScreenCacheList;
                sl.ResetList();
                Syravex.VideoSolutions.Collections.PropertyBag bag = Syravex.VideoSolutions.ControlCenter.Core.ServicesManager.GetInstance().GetScreensList();
                if (bag != null)
                {
                    //populate the screen data
                    foreach (string key in bag.Keys)
                    {
                        Syravex.VideoSolutions.Collections.PropertyBag info = bag[key] as Syravex.VideoSolutions.Collections.PropertyBag;
                        if (info != null)
                        {
                            // Missing keys fall back to -1, an empty name, Guid.Empty or no
                            // monitors. A value of the wrong type throws; the catch at the end
                            // logs it and leaves whatever was loaded so far.
                            int screenId = info.ContainsKey("ScreenID") ? (int)info["ScreenID"] : -1;
                            string screenName = info.ContainsKey("ScreenName") ? (string)info["ScreenName"] : string.Empty;
                            Guid vioGuid = info.ContainsKey("VideoOutputGuid") ? (Guid)info["VideoOutputGuid"] : Guid.Empty;
                            Syravex.VideoSolutions.Collections.PropertyBag monitors = info.ContainsKey("Monitors") ? (Syravex.VideoSolutions.Collections.PropertyBag)info["Monitors"] : null;

                            if (monitors != null)
                            {
                                lock (m_screensToMonitorsTableLock)
                                {
                                    Dictionary<int, string> monitorData = new Dictionary<int, string>();
                                    // A screen listed again replaces its monitor table.
                                    m_screensToMonitorsTable[screenId] = monitorData;

                                    foreach (string key2 in monitors.Keys)
                                    {
                                        Syravex.VideoSolutions.Collections.PropertyBag monitor = monitors[key2] as Syravex.VideoSolutions.Collections.PropertyBag;
                                        if (monitor != null)
                                        {
                                            int monitorId = monitor.ContainsKey("MonitorID") ? (int)monitor["MonitorID"] : -1;
                                            // Only real monitor IDs go into the reverse map. An
                                            // entry without MonitorID is still stored in the
                                            // screen's table, under key -1.
                                            if (monitorId != -1)
                                            {
                                                lock (m_monitorToScreenTableLock)
                                                {
                                                    if (m_monitorToScreenTable != null)
                                                    {
                                                        m_monitorToScreenTable[monitorId] = screenId;
                                                    }
                                                }
                                            }

                                            string vdGuidString = null;
                                            if (monitor.ContainsKey("VideoDecoderGuid"))
                                            {
                                                vdGuidString = (string)monitor["VideoDecoderGuid"];
                                            }
                                            monitorData[monitorId] = vdGuidString;
                                        }
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(screenName))
                            {
                                string upperGuid = vioGuid.ToString().ToUpper();

                                //populate the list of taken screen names from the server
                                lock (m_screenNamesInUseLock)
                                {
                                    // When two screens share a name, the first one's GUID is kept,
                                    // but each is still added to the screen cache.
                                    if (!m_screenNamesInUse.ContainsKey(screenName))
                                    {
                                        m_screenNamesInUse.Add(screenName, upperGuid);
                                    }
                                }

                                sl.AddObject(screenName, upperGuid, screenId, null);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.Warn("Failed to RefreshScreensData.", e);
            }
        }

        /// <summary>
        /// Link Physical devices to Logical Tree
        /// </summary>
        public void LinkPhysicalToLogicalTree()
        {
            string message = "Link Physical To Logical tree";
            PerfWrapper diag =
                new PerfWrapper(m_logger, message, LogCategory.PerfDiag);
            try
            {
                SortedList physicalElements = new SortedList();

                ArrayList filter = new ArrayList(3);
                filter.Add((int)DeviceType.VideoChannel);
                filter.Add((int)DeviceType.VideoOutput);
                filter.Add((int)DeviceType.VideoDecoder); //Screen

                // Collects physical offline leaves that are video channels, outputs or decoders,
                // keyed by NodeID. A decoder is represented by its parent node, added once.
                GetSortedElementsListFromTree(GetTree(PHYSICAL_OFFLINE), PHYSICAL_OFFLINE, ref physicalElements, filter);

                DataNode logicalTree = GetTree(LOGICAL_OFFLINE);
                foreach (DataNode element in physicalElements.Values)
                {
                    DataNode[] temp = logicalTree.DataNodeIndex.GetDataNodesByGuid(element.NodeGUID);
                    if (temp != null)
                    {
                        // The physical node's Elements list is rebuilt from scratch. Each logical
                        // node with the same GUID is added to it, gets the physical node as Tag,
                        // and is registered in m_devicesTable.
                        element.Elements.Clear();
                        foreach (DataNode logicalElement in temp)
                        {
                            try
                            {
                                element.AddElement(logicalElement);
                                logicalElement.Tag = element;

                                AddNodeInDevicesTable(logicalElement);

                                if (m_logger.IsInfoEnabled)
                                    m_logger.Info(string.Format("Linking logical node {0} to physical node {1}",
                                                    logicalElement.ToString(), element.ToString()));
                            }
                            catch (Exception e)
                            {
                                // A failure on one link is published and the loop goes on with the
                                // remaining links.
                                UIExceptionManager.PublishNow(this, e);
                            }
                        }
                    }
                }

                // Both offline trees are refreshed once, after all links are made.
                OnTreeChanged(PHYSICAL_OFFLINE);
                OnTreeChanged(LOGICAL_OFFLINE);
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
                diag.Stop(string.Format("{0} : an error has occured : {1}", message, e.Message));
            }

            diag.Stop();
        }

        public ProfileObject AddDeviceProfileObject(DeviceMetaDataSlim metaData)
        {
            ProfileObject ret = null;

            if (metaData != null && metaData.Device != null)
            {
                lock (m_profileObjectLock)
                {
                    try
                    {
                        // Builds a hierarchy of profile objects: the device root, with inputs and
                        // outputs under it and decoders under each output, all cached by GUID.
                        Guid root = new Guid(metaData.Device.UniqueId);

                        ret = new ProfileObject(metaData.Device.FriendlyName, ProfileObject.ProfileObjectType.DeviceRoot, root);
                        m_profileObjectCache[root] = ret;

                        //input
                        List<VideoInputData> videoInputs = metaData.GetVideoInputs();
                        if (videoInputs != null && videoInputs.Count > 0)
                        {
                            foreach (VideoInputData videoInput in videoInputs)
                            {
                                Guid input = new Guid(videoInput.UniqueId);
                                ProfileObject vi = new ProfileObject(videoInput.FriendlyName, ProfileObject.ProfileObjectType.CameraRoot, input, ret, null);
                                m_profileObjectCache[input] = vi;
                            }
                        }

                        //output
                        List<VideoOutputData> videoOutputs = metaData.GetVideoOutputs();
                        if (videoOutputs != null && videoOutputs.Count > 0)
                        {
                            foreach (VideoOutputData videoOutput in videoOutputs)
                            {
                                Guid output = new Guid(videoOutput.UniqueId);
                                ProfileObject vo = new ProfileObject(videoOutput.FriendlyName, ProfileObject.ProfileObjectType.ChannelRoot, output, ret, null);
                                m_profileObjectCache[output] = vo;

                                //view
                                List<VideoDecoderData> views = videoOutput.GetVideoDecoders();
                                if (views != null && views.Count > 0)
                                {
                                    foreach (VideoDecoderData view in views)
                                    {
                                        Guid viewGuid = new Guid(view.UniqueId);
                                        ProfileObject node = new ProfileObject(view.FriendlyName, ProfileObject.ProfileObjectType.ScreenRoot, viewGuid, vo, null);
                                        m_profileObjectCache[viewGuid] = node;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.Warn("CreateProfileObject: failed to add device GUID: " + metaData.Device.UniqueId, e);
                    }
                }
            }
            return (ret);
        }

        public ProfileObject GetProfileObject(Guid profileGuid)
        {
            ProfileObject ret = null;
            lock (m_profileObjectLock)
            {
                // Returns null when the cache is not loaded.
                if (m_profileObjectCache != null)
                {
                    if (m_profileObjectCache.ContainsKey(profileGuid))
                    {
                        ret = m_profileObjectCache[profileGuid];
                    }
                    else
                    {
                        //can't find it. Maybe the profile was just created: try again from the DB.
                        ret = GetProfileObjectFromServer(profileGuid.ToString());

                        if (!m_profileObjectCache.ContainsKey(profileGuid))
                        {
                            m_logger.Warn("GetProfileObject: unknown profile guid detected: " + profileGuid);
                        }
                    }
                }
            }
            return (ret);
        }

        public ProfileObject GetDeviceProfileObject(Guid profileGuid)
        {
            ProfileObject ret = null;
            lock (m_profileObjectLock)
            {
                if (m_profileObjectCache != null)
                {
                    if (m_profileObjectCache.ContainsKey(profileGuid))
                    {
                        ret = m_profileObjectCache[profileGuid];
                        if (ret != null)
                        {
                            // Returns the top-most ancestor, that is, the device that owns the
                            // object. Unlike GetProfileObject, a miss only logs a warning and does
                            // not ask the server.
                            ret = ret.GetTopMostObject();
                        }
                    }
                    else
                        m_logger.Warn("GetDeviceProfileObject: unknown profile guid detected: " + profileGuid);
                }
            }
            return (ret);
        }

        private void GetSortedElementsListFromTree(DataNode tree, string treeType, ref SortedList elements)
        {
            GetSortedElementsListFromTree(tree, treeType, ref elements, null);
        }

        private void GetSortedElementsListFromTree(DataNode tree, string treeType, ref SortedList elements, ArrayList filter)
        {
            try
            {
                // Nodes named "ALL ..." or "... BY RECORDER" are skipped together with their
                // subtrees, so devices listed in those groups are not collected twice.
                if (tree != null && tree.NodeName != null &&
                    !tree.NodeName.Trim().ToUpper().StartsWith("ALL ") &&
                    !tree.NodeName.Trim().ToUpper().EndsWith(" BY RECORDER"))
                {
                    if (tree.IsGroup)
                    {
                        foreach (DataNode child in tree.Childs)
                        {
                            GetSortedElementsListFromTree(child, treeType, ref elements, filter);
                        }
                    }
                    else
                    {
                        // A non-group node with children, such as a device over its channels, is
                        // walked through. Only childless nodes are collected.
                        if (tree.Childs.Length == 0)
                        {
                            if (filter != null)
                            {
                                if (filter.Contains(tree.Type))
                                {
                                    // The physical offline tree is keyed by NodeID. Every other
                                    // tree is keyed by upper-case GUID.
                                    if (treeType == DeviceManager.PHYSICAL_OFFLINE)
                                    {
                                        //When finding a video decoder, add the parent physical (device) node.
                                        if (tree.Type == (int)DeviceType.VideoDecoder)
                                        {
                                            if (!elements.ContainsKey(tree.Parent.NodeID))
                                            {
                                                elements.Add(tree.Parent.NodeID, tree.Parent);
                                            }
                                        }
                                        else
                                        {
                                            elements.Add(tree.NodeID, tree);
                                        }
                                    }
                                    else
                                    {
                                        elements.Add(tree.NodeGUID.ToUpper(), tree);
                                    }
                                }
                            }
                            else
                            {
                                if (treeType == DeviceManager.PHYSICAL_OFFLINE)
                                {
                                    //When finding a video decoder, add the parent physical (device) node.
                                    if (tree.Type == (int)DeviceType.VideoDecoder)
                                    {
                                        if (!elements.ContainsKey(tree.Parent.NodeID))
                                        {
                                            elements.Add(tree.Parent.NodeID, tree.Parent);
                                        }
                                    }
                                    else
                                    {
                                        elements.Add(tree.NodeID, tree);
                                    }
                                }
                                else
                                {
                                    string nguid = tree.NodeGUID.ToUpper();
                                    if (!elements.ContainsKey(nguid))
                                    {
                                        elements.Add(nguid, tree);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (DataNode child in tree.Childs)
                            {
                                GetSortedElementsListFromTree(child, treeType, ref elements, filter);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }
        }

        private void GetIndexedElementsListFromTree(DataNode tree, Hashtable elements)
        {
            // Maps upper-case GUID to the first leaf found with that GUID. The tree's groups and
            // parent nodes are walked through.
            if (tree.IsGroup)
            {
                foreach (DataNode child in tree.Childs)
                {
                    GetIndexedElementsListFromTree(child, elements);
                }
            }
            else
            {
                if (tree.Childs.Length == 0)
                {
                    // A monitor is keyed by the GUID found through the monitor cache by NodeID,
                    // and by its own GUID only when the cache has no entry. A cache entry with an
                    // empty GUID adds nothing.
                    if (tree.Type == (int)DeviceType.Monitor)
                    {
                        DataObject dataObject = m_servicesManager.MonitorCache.GetDataObjectById(tree.NodeID);

                        if (dataObject != null)
                        {
                            string guid = dataObject.DataGUID;
                            if (!string.IsNullOrEmpty(guid) && !elements.Contains(guid.ToUpper()))
                            {
                                elements.Add(guid.ToUpper(), tree);
                                return;
                            }
                        }
                        else if (!elements.Contains(tree.NodeGUID.ToUpper()))
                        {
                            elements.Add(tree.NodeGUID.ToUpper(), tree);
                            return;
                        }
                    }
                    else if (!elements.Contains(tree.NodeGUID.ToUpper()))
                    {
                        elements.Add(tree.NodeGUID.ToUpper(), tree);
                        return;
                    }
                }
                else
                {
                    foreach (DataNode child in tree.Childs)
                    {
                        GetIndexedElementsListFromTree(child, elements);
                    }
                }
            }
        }

        private void GetElementsListFromTree(DataNode tree)
        {
            try
            {
                // Appends to m_elementsListFromTree, skipping "ALL ..." and "... BY RECORDER"
                // subtrees, so each device appears once.
                if (!tree.NodeName.Trim().ToUpper().StartsWith("ALL ") && 
                    !tree.NodeName.Trim().ToUpper().EndsWith(" BY RECORDER"))
                {
                    if (tree.IsGroup)
                    {
                        foreach (DataNode child in tree.Childs)
                        {
                            GetElementsListFromTree(child);
                        }
                    }
                    else
                    {
                        if (tree.Childs.Length == 0)
                        {
                            m_elementsListFromTree.Add(tree);
                        }
                        else
                        {
                            foreach (DataNode child in tree.Childs)
                            {
                                GetElementsListFromTree(child);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }
        }

        /// <summary>
        /// Used to extract the recorders added.
        /// </summary>
        /// <param name="tree">tree is the recorder tree</param>
        private void GetElementsListFromTree2(DataNode tree)
        {
            try
            {
                // Only the root has no parent, so this adds just the root's direct children, the
                // recorders, without descending further.
                if (tree.IsGroup && tree.Parent == null)
                {//skip top level node called "Recorders"
                    foreach (DataNode child in tree.Childs)
                    {
                        GetElementsListFromTree2(child);
                    }
                }
                else
                {
                    m_elementsListFromTree.Add(tree);
                }
            }
            catch (Exception e)
            {
                UIExceptionManager.PublishNow(this, e);
            }
        }

        private void DataNodeChangedHandler(object sender, DataNodeChangedEventArgs e)
        {
            string treeName = sender as string;

            // Renaming a video output in the physical offline tree moves its screen-name entry
            // from the old name to the new one and keeps the GUID. Other renames are ignored.
            if (treeName == PHYSICAL_OFFLINE && e.ChangeType == DataNode.ChangingType.Rename &&
                e.DataNode != null && (e.DataNode.Type == (int)DeviceType.VideoOutput))
            {
                lock (m_screenNamesInUseLock)
                {
                    if (m_screenNamesInUse != null)
                    {
                        string oldName = e.OldValue as string;

                        if (!string.IsNullOrEmpty(oldName) && m_screenNamesInUse.ContainsKey(oldName))
                        {
                            string newName = e.DataNode != null ? e.DataNode.NodeName : null;
                            if (!string.IsNullOrEmpty(newName))
                            {
                                string guid = m_screenNamesInUse[oldName];
                                m_screenNamesInUse.Remove(oldName);
                                m_screenNamesInUse.Add(newName, guid);
                            }
                        }
                    }
                }
            }
        }

        private void DataNodeDeletedHandler(object sender, DataNodeDeletedEventArgs e)
        {
            string treeName = sender as string;

            //Start by checking for any selected nodes that
            //were just deleted that were not removed from the
            //old selected list yet.  Otherwise, it will cause
            //an exception since this list translates into an
            //array used by the selection UI.
            UpdateOldSelectionList(sender, e);
            DeleteScreenData(sender, e);

            // When a camera is deleted from the recorder offline tree, the recorder-tree node
            // found by its GUID (Deleted state included) is also reported deleted on
            // LOCATION_OFFLINE, so the location view drops it too.
            if (treeName == RECORDER_OFFLINE && e.DataNode != null && e.DataNode.Type == (int)DeviceType.Camera)
            {
                DataNode recorderTree = GetTree(RECORDER_OFFLINE);
                DataNode recorderNode = recorderTree.FindNodeByGUID(e.DataNode.NodeGUID, DataNode.FindOptions.Childs | DataNode.FindOptions.DataNodeStates);
                if (recorderNode != null)
                {
                    DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                    args.DataNode = recorderNode;
                    OnDataNodeDeleted(LOCATION_OFFLINE, args);//tell the Location UI to remove this dynamically also.
                }
            }
        }

        private void UpdateOldSelectionList(object sender, DataNodeDeletedEventArgs e)
        {
            if (m_oldSelected.Contains(e.DataNode))
            {
                m_oldSelected.Remove(e.DataNode);
            }
        }

        private DataNode AddEquipmentOffline(string treeName, DataNode destination, string eqName, DataNode physicalNode, int equipmentType, string existingNodeId)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddEquipmentOffline(treeName ={0}, destination ={1}, eqName = {2}, physicalNode ={3}, equipmentType= {4})",
                                    treeName, destination.ToString(false), eqName, physicalNode.ToString(false), equipmentType));

            bool hasVideoOutputChildren = false;

            DataNode newNode = new DataNode();
            //Create a new name to avoid having 'Syravex' in the name
            newNode.NodeName = eqName.Replace("Syravex", "Nextiva");
            newNode.IsGroup = false;
            // The new node's GUID is taken from the physical node's NodeID.
            // FindDeletedNodeInstance and the devices table later work with that value.
            newNode.NodeGUID = physicalNode.NodeID;

            newNode.NodeID = existingNodeId;
            newNode.NodeAlias = physicalNode.NodeAlias;
            newNode.NodeLink = physicalNode.NodeLink;
            newNode.VideoIndex = physicalNode.VideoIndex;
            newNode.Type = equipmentType;
            newNode.Status = (int)ONLINE_STATUS.ONLINE;
            newNode.Tag = physicalNode;
            newNode.Expanded = false;

            newNode.ProductType = physicalNode.ProductType;
            newNode.FirmwareVersion = physicalNode.FirmwareVersion;
            newNode.IsFirmwareUpdatable = physicalNode.IsFirmwareUpdatable;

            newNode.MetaData = physicalNode.MetaData;
            newNode.VideoIndex = physicalNode.VideoIndex;

            // Without a given ID, the ID of a node with the same GUID, Deleted state included, is
            // reused. If there is none, or its ID is not numeric, the next negative temporary ID
            // is used, for example -1 and then -2.
            if (existingNodeId == null)
            {
                DataNode tree = GetTree(treeName);
                if (tree != null)
                {
                    long nodeId;
                    DataNode ele = tree.FindNodeByGUID(physicalNode.NodeID, DataNode.FindOptions.DataNodeStates);//only for newly added nodes are they in Deleted state.
                    if (ele != null && ele.NodeID != null)
                    {
                        if (!long.TryParse(ele.NodeID, out nodeId))
                        {
                            //Handle case where device 'XYZ' is deleted from the physical tree, readded (now with a '-0001' suffix), resulting in a device 'XYZ' in the loval state.
                            //since 'XYZ' doesn't have an ID set, set it to something.
                            nodeId = m_nextDeviceId--;
                            m_logger.Warn("Cannot Parse the NodeID for node :" + ele.NodeName);
                        }
                    }
                    else
                    {
                        //No node found
                        nodeId = m_nextDeviceId--;
                    }

                    newNode.NodeID = nodeId.ToString();
                }
            }

            // An equipment node is stored as VideoDecoderChannel. With metadata, each physical
            // child is copied as a service node, and the i-th copy gets the decoders of the i-th
            // metadata output, matched by position.
            if (equipmentType == (int)DeviceType.Equipment)
            {
                //IMPORANT!: differentiate between monitor-"by-the-equipment" and monitor from v1.5 types.
                newNode.Type = (int)DeviceType.VideoDecoderChannel;//must change back to 'normal'

                //Serve video data for any 'equipment' node dropped in the tree view.
                if (newNode.MetaData != null)
                {
                    //Add screen objects to the match profile!
                    BusinessObjectMetaData metaDataHolder = newNode.MetaData as BusinessObjectMetaData;
                    DeviceMetaDataSlim foundDeviceMetaData = metaDataHolder.MetaData;

                    List<VideoOutputData> videoOutputs = null;
                    if (foundDeviceMetaData != null)
                    {
                        videoOutputs = foundDeviceMetaData.GetVideoOutputs();
                        hasVideoOutputChildren = videoOutputs != null && videoOutputs.Count > 0;
                    }

                    for (int i = 0; i < physicalNode.Count; i++)
                    {
                        DataNode servicelistNode = physicalNode.Childs[i];
                        DataNode serviceNode = new DataNode(servicelistNode);
                        newNode.AddChild(serviceNode);

                        if (videoOutputs != null && i < videoOutputs.Count)
                        {
                            List<VideoDecoderData> videoDecoders = videoOutputs[i].GetVideoDecoders();
                            if (videoDecoders != null)
                            {
                                for (int j = 0; j < videoDecoders.Count; j++)
                                {
                                    DataNode monitorNode = new DataNode();
                                    string defaultName = "Video Decoder #" + (j + 1) + " on " + newNode.NodeName;
                                    monitorNode.NodeName = (videoDecoders[j] != null) ? (videoDecoders[j].FriendlyName).Replace("Syravex", "Nextiva") : defaultName;

                                    monitorNode.Type = (int)DeviceType.VideoDecoder;
                                    monitorNode.IsGroup = false;
                                    monitorNode.NodeGUID = (videoDecoders[j] != null) ? videoDecoders[j].UniqueId : string.Empty;
                                    monitorNode.Expanded = false;
                                    monitorNode.VideoIndex = j;

                                    monitorNode.NodeAlias = null;
                                    monitorNode.NodeLink = null;

                                    serviceNode.AddChild(monitorNode);
                                }
                            }
                        }
                    }

                    // The device's profile objects are cached so later lookups by input, output or
                    // decoder GUID can find them.
                    Instance.AddDeviceProfileObject(foundDeviceMetaData);
                }
                else
                {
                    // Without metadata, the service nodes come from ServicesManager, filtered by
                    // the two fixed identifiers passed here.
                    m_servicesManager.GetServicesForThisUnit(newNode, new string[] { "119A7728-0AAE-4c83-9D06-128AE678CE59", "10336915-1F9E-4dfb-A2DD-4147C0C259BA" });
                }
            }

            newNode = AddEquipmentOffline(treeName, destination, newNode);

            //collapse the video output nodes of devices that have video outputs
            if (hasVideoOutputChildren)
            {
                newNode.Expanded = true;

                foreach (DataNode monitorChild in newNode.Childs)
                {
                    monitorChild.Expanded = false;
                }
            }

            return (newNode);
        }

        private DataNode AddEquipmentOffline(string treeName, DataNode destination, DataNode newNode)
        {
            if (m_logger.IsDebugEnabled)
                m_logger.Debug(string.Format("AddEquipmentOffline(treeName = {0}, destination = {1}, newNode = {2})",
                                    treeName, destination.ToString(false), newNode.ToString(false)));

            DataNode tree = GetTree(treeName);

            // A Deleted instance with the same GUID means the device is coming back. The node
            // becomes InMemoryOnly and takes over that instance's ID; otherwise it is
            // NotInDatabase and, offline, is marked online.
            DataNode foundnode = FindDeletedNodeInstance(tree, newNode);
            if (foundnode != null)
            {
                newNode.DataNodeState = DataNode.StateType.InMemoryOnly;
                newNode.NodeID = foundnode.NodeID;
            }
            else
            {
                newNode.DataNodeState = DataNode.StateType.NotInDatabase;

                //Unlike monitors - def to 'online
                //Although the state is set to online, if we open DM before we set offline the camera still is set to in progress.
                //Because this call is causing a race condition.
                if (OfflineMode && newNode.NodeGUID != string.Empty)
                    m_servicesManager.SetNewOnlineServiceStatus(newNode.NodeGUID, General.EConnectionState.Online);
            }

            if (OfflineMode  && newNode.NodeGUID != string.Empty)
            {
                // The whole camera-to-recorder table is rebuilt for each added node, to find this
                // GUID's recorder.
                Hashtable camera2Recorder = GetCamera2Recorder(RECORDER_OFFLINE, null);

                if (camera2Recorder != null)
                {
                    CameraInformation info = (CameraInformation)camera2Recorder[newNode.NodeGUID];

                    if (info != null)
                    {
                        //Remove the red pencil decorator
                        bool isDualRecorder = info.RecorderID > 0 && info.Recorder2ID > 0;//significantly more lightweight than checking the tags.
                        newNode.ImageIndex = new int[] { isDualRecorder ? 2 : 1 };
                    }

                    DataNode logicalTree = GetTree(LOGICAL_OFFLINE);
                    DataNode[] dataNodes = logicalTree.DataNodeIndex.GetDataNodesByGuid(newNode.NodeGUID);
                    bool isUnassigned = true;

                    if (dataNodes != null)
                    {
                        foreach (DataNode node in dataNodes)
                        {
                            if (node.DataNodeState != DataNode.StateType.Deleted)
                            {
                                isUnassigned = false;
                                break;
                            }
                        }

                        // When the logical offline tree has nodes for this GUID but all are
                        // Deleted, the recorder offline tree is refreshed.
                        if (isUnassigned)
                        {
                            OnTreeChanged(RECORDER_OFFLINE);
                        }
                    }
                }
            }

            // Tag must hold the physical DataNode: the new node is attached, added to its
            // Elements, registered in m_devicesTable, and announced with an added event.
            destination.AddChild(newNode);

            ((DataNode)newNode.Tag).AddElement(newNode);
            AddNodeInDevicesTable(newNode);

            DataNodeAddedEventArgs args = new DataNodeAddedEventArgs();
            args.DataNodes = new DataNode[] { newNode };
            OnDataNodeAdded(treeName, args);

            return newNode;
        }

        private DataNode FindDeletedNodeInstance(DataNode tree, DataNode node)
        {
            DataNode ret = null;

            if (tree.IsGroup)
            {
                // The name test applies to the node being looked for. If its name starts with "ALL
                // " or ends with " BY RECORDER", nothing is searched and the result is null.
                if (!node.NodeName.Trim().ToUpper().StartsWith("ALL ") &&
                    !node.NodeName.Trim().ToUpper().EndsWith(" BY RECORDER"))
                {
                    foreach (DataNode child in tree.Childs)
                    {
                        ret = FindDeletedNodeInstance(child, node);
                        if (ret != null)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // A leaf matches only when its GUID is equal and it is marked Deleted; the first
                // match in depth-first order is returned.
                if (tree.NodeGUID == node.NodeGUID && tree.DataNodeState == DataNode.StateType.Deleted)
                {
                    ret = tree;
                }
            }

            return ret;
        }

        private bool RemoveNodeRecursiveOffline(string treeName, DataNode node, bool fromSystem)
        {
            DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
            DataNodeChangedEventArgs args1 = new DataNodeChangedEventArgs();
            bool deleted = true;

            try
            {
                // When removing from the system the event carries no parent, so handlers can tell
                // it apart from a removal from one group.
                if (fromSystem)
                {
                    args.ParentDataNode = null;
                }
                else
                {
                    args.ParentDataNode = node.Parent;
                }

                args.DataNode = node;
                // The delete event is raised before any change. Removals in LOGICAL_OFFLINE are
                // also reported on RECORDER_OFFLINE.
                OnDataNodeDeleted(treeName, args);

                if (treeName == LOGICAL_OFFLINE)
                {
                    OnDataNodeDeleted(RECORDER_OFFLINE, args);
                }

                if (node.IsGroup)
                {
                    // Children already marked Deleted are skipped, and then the group itself is
                    // marked Deleted or detached.
                    foreach (DataNode ch in node.Childs)
                    {
                        if (ch.DataNodeState != DataNode.StateType.Deleted)
                        {
                            deleted = RemoveNodeRecursiveOffline(treeName, ch, fromSystem);
                        }
                    }

                    RemoveNodeOffline(node);
                }
                else if (fromSystem)
                {
                    // Removing a leaf from the system removes every instance of it in the tree and
                    // moves its name from the used list to the free list, so the next camera or
                    // monitor can reuse it.
                    DataNode tree = GetTree(treeName);
                    RemoveAllNodeInstance(treeName, tree, node);

                    if (m_deviceNames.Contains(node.NodeName))
                    {
                        m_deviceNames.Remove(node.NodeName);
                        m_deviceFreeNames.Add(node.NodeName);
                    }

                    //Set an image image to let the user know which cameras still have to be renamed.
                    if (node.Tag != null)
                    {
                        args1.DataNode = (DataNode)node.Tag;
                        args1.ChangeType = DataNode.ChangingType.Rename;
                        args1.OldValue = string.Empty;

                        if (treeName == LOGICAL_OFFLINE)
                        {
                            OnDataNodeChanged(PHYSICAL_OFFLINE, args1);
                        }
                    }

                    // Image 0 marks the node as unassigned.
                    node.ImageIndex = new int[] { 0 };
                }
                else
                {
                    RemoveNodeOffline(node);
                }
            }
            catch (Exception e)
            {
                deleted = false;
                UIExceptionManager.PublishNow(this, e, e.Message);
            }

            return deleted;
        }

        private void RemoveAllNodeInstance(string treeName, DataNode tree, DataNode node)
        {
            // Walks only through groups. A non-group node is compared and stops the walk.
            if (tree.IsGroup)
            {
                foreach (DataNode child in tree.Childs)
                {
                    RemoveAllNodeInstance(treeName, child, node);
                }
                return;
            }

            bool remove = tree.NodeGUID.ToUpper() == node.NodeGUID.ToUpper();

            // A GUID match is enough, except for two monitors that both have a NodeLink. Their
            // links decide instead, so other bindings of the same monitor survive.
            if (tree.Type == (int)DeviceType.Monitor &&
                node.Type == (int)DeviceType.Monitor &&
                !string.IsNullOrEmpty(tree.NodeLink) &&
                !string.IsNullOrEmpty(node.NodeLink))
            {
                remove = tree.NodeLink.ToUpper() == node.NodeLink.ToUpper();
            }

            if (remove)
            {
                RemoveNodeOffline(tree);

                DataNodeDeletedEventArgs args = new DataNodeDeletedEventArgs();
                args.DataNode = tree;
                OnDataNodeDeleted(treeName, args);                    //REFRESH TREE VIEW
            }
        }

        private bool RemoveNodeOffline(DataNode node)
        {
            bool deleted = true;

            try
            {
                // A leaf is dropped from m_devicesTable. If the physical node's Elements holds it,
                // that whole Elements list is cleared, not only this entry.
                if (!node.IsGroup && node.Tag != null)
                {
                    DataNode parent = (DataNode)node.Tag;
                    if (parent.Elements.Contains(node))
                    {
                        parent.Elements.Clear();
                    }
                    RemoveNodeInDevicesTable(node);
                }

                // A node from the initial load is only marked Deleted and stays in the tree, so
                // FindDeletedNodeInstance can find it and reuse its ID. Added nodes are detached,
                // and a node with no parent reports false.
                if (node.InitialNode)
                {
                    node.DataNodeState = DataNode.StateType.Deleted;
                }
                else if (node.Parent != null)
                {
                    node.Parent.RemoveChild(node);
                }
                else
                {
                    deleted = false;
                }
            }
            catch
            {
                deleted = false;
            }

            return deleted;
        }

        private string GetTopMostParent(DataNode node)
        {
            // Returns the name of the root of the node's tree: for a node directly under the root,
            // the root's own name.
            DataNode parent = node.Parent;
            while (parent != null)
            {
                if (parent.Parent == null)
                {
                    break;
                }
                parent = parent.Parent;
            }
            return parent.NodeName;
        }

        private DataNode MoveNodeOffline(string treeName, DataNode node, DataNode destination)
        {
            DataNode retNode = node;
            DataNodeAddedEventArgs addArgs = new DataNodeAddedEventArgs();
            DataNodeDeletedEventArgs delArgs = new DataNodeDeletedEventArgs();

            delArgs.DataNode = node;
            delArgs.ParentDataNode = node.Parent;

            // Groups are rebuilt: an InMemoryOnly copy with the same ID goes under destination,
            // the old group is marked Deleted or detached, and its live children are moved into
            // the copy one by one.
            if (node.IsGroup)  //was canMove(node)
            {
                //Add it new location
                DataNode newGroupNode = new DataNode();
                newGroupNode.IsGroup = true;
                newGroupNode.NodeID = node.NodeID;
                newGroupNode.Type = node.Type;
                newGroupNode.NodeName = node.NodeName;
                newGroupNode.DataNodeState = DataNode.StateType.InMemoryOnly;

                //Delete from old location
                RemoveNodeOffline(node);
                addArgs.DataNodes = new DataNode[] { node };
                OnDataNodeDeleted(treeName, delArgs);

                destination.AddChild(newGroupNode);
                addArgs.DataNodes = new DataNode[] { newGroupNode };
                OnDataNodeAdded(treeName, addArgs);

                foreach (DataNode n in node.Childs)
                {
                    if (n.DataNodeState != DataNode.StateType.Deleted)
                    {
                        MoveNodeOffline(treeName, n, newGroupNode);
                    }
                }
                retNode = newGroupNode;
            }
            else if (node.DataNodeState != DataNode.StateType.Deleted)
            {
                // The display node is the load node
                if (node.InitialNode)
                {
                    DataNode newNode = new DataNode();
                    newNode.InitialNode = false;
                    newNode.IsGroup = node.IsGroup;
                    newNode.NodeID = node.NodeID;
                    newNode.NodeGUID = node.NodeGUID;
                    newNode.NodeName = node.NodeName;
                    newNode.NodeAlias = node.NodeAlias;
                    newNode.NodeLink = node.NodeLink;
                    newNode.VideoIndex = node.VideoIndex;
                    newNode.Type = node.Type;
                    newNode.Tag = node.Tag;
                    newNode.Elements = node.Elements;
                    newNode.MetaData = node.MetaData;
                    newNode.Childs = node.Childs;
                    newNode.DataNodeState = DataNode.StateType.InMemoryOnly;

                    if (node.ImageIndex != null)
                    {
                        newNode.ImageIndex = (int[])node.ImageIndex.Clone();
                    }

                    node.Elements = new ArrayList();
                    node.Childs = new DataNode[] { };

                    destination.AddChild(newNode);

                    if (newNode.Tag != null)
                        ((DataNode)newNode.Tag).AddElement(newNode);

                    AddNodeInDevicesTable(newNode);

                    addArgs.DataNodes = new DataNode[] { newNode };
                    OnDataNodeAdded(treeName, addArgs);

                    node.DataNodeState = DataNode.StateType.Deleted;

                    if (node.Tag != null)
                        ((DataNode)node.Tag).RemoveElement(node);

                    RemoveNodeInDevicesTable(node);

                    OnDataNodeDeleted(treeName, delArgs);

                    retNode = newNode;
                }
                else
                {
                    // A non-initial leaf is detached. If it is InMemoryOnly it is re-attached as
                    // is; a NotInDatabase node goes through AddEquipmentOffline, which works out
                    // its state, ID and icon again.
                    node.Parent.RemoveChild(node);
                    OnDataNodeDeleted(treeName, delArgs);

                    if (node.DataNodeState == DataNode.StateType.InMemoryOnly)
                    {
                        destination.AddChild(node);

                        addArgs.DataNodes = new DataNode[] { node };
                        OnDataNodeAdded(treeName, addArgs);
                    }
                    else
                    {
                        retNode = AddEquipmentOffline(treeName, destination, node);
                    }
                }
            }

            return retNode;
        }

        private void AddNodeInDevicesTable(DataNode node)
        {
            // Each GUID keeps one list with no duplicate nodes.
            if (!m_devicesTable.ContainsKey(node.NodeGUID))
            {
                // The list of device nodes
                ArrayList nodes = new ArrayList();
                nodes.Add(node);
                m_devicesTable.Add(node.NodeGUID, nodes);
            }
            else
            {
                ArrayList nodes = (ArrayList)m_devicesTable[node.NodeGUID];

                if (!nodes.Contains(node))
                {
                    nodes.Add(node);
                    m_devicesTable[node.NodeGUID] = nodes;
                }
            }
        }

        private void RemoveNodeInDevicesTable(DataNode node)
        {
            if (m_devicesTable.ContainsKey(node.NodeGUID))
            {
                ArrayList nodes = (ArrayList)m_devicesTable[node.NodeGUID];

                if (nodes.Contains(node))
                {
                    nodes.Remove(node);

                    // The key is dropped once its last node goes, so Contains on m_devicesTable
                    // means at least one node is left.
                    if (nodes.Count == 0)
                    {
                        m_devicesTable.Remove(node.NodeGUID);
                        return;
                    }

                    m_devicesTable[node.NodeGUID] = nodes;
                }
            }
        }

        private ArrayList GetAllNodeForThisDevice(DataNode node)
        {
            // Returns the stored list itself when present, so changes made by a caller change the
            // table. Otherwise it returns a new empty list.
            if (m_devicesTable.Contains(node.NodeGUID))
            {
                return (ArrayList)m_devicesTable[node.NodeGUID];
            }
            else
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Handles the end of a device replacement: updates the firmware cache, notifies the physical trees,
        /// caches the new device's profile objects and sets the device online again.
        /// </summary>
        /// <param name="sender">the sender of the notification</param>
        /// <param name="e">the replaced device node; OldValue holds the previous device GUID</param>
        public void OnDeviceReplacementEnded(object sender, DataNodeChangedEventArgs e)
        {
            if (e != null && e.DataNode != null)
            {
                if (!string.IsNullOrEmpty(e.DataNode.NodeGUID))
                {
                    //update the device firmware version
                    lock (m_deviceFirmwareVersionLock)
                    {
                        if (m_deviceFirmwareVersionTable != null)
                        {
                            // The new GUID gets a firmware entry: the version from the node's
                            // metadata, or Unavailable. The updatable flags and recommended
                            // version are copied from the old GUID's entry when that is a
                            // FirmwareInfo. The old entry is not removed.
                            string oldGuid = e.OldValue as string;
                            DeviceMetaDataSlim metadata = e.DataNode.MetaData as DeviceMetaDataSlim;

                            string firmwareVersion = (Syravex.VideoSolutions.ControlCenter.Workspaces.AssemblyStrings.UserInterface.Unavailable).ToString();
                            bool isFirmwareUpdatable = false;
                            bool isFirmwareUpdatableOffline = false;
                            string recFirmwareVersion = string.Empty;

                            if (metadata != null && metadata.Device != null)
                            {
                                firmwareVersion = metadata.Device.FirmwareVersion;
                            }

                            if (!string.IsNullOrEmpty(oldGuid) && m_deviceFirmwareVersionTable.ContainsKey(oldGuid))
                            {
                                object oldFirmwareInfo = m_deviceFirmwareVersionTable[oldGuid];
                                if (oldFirmwareInfo is FirmwareInfo)
                                {
                                    isFirmwareUpdatable = ((FirmwareInfo)oldFirmwareInfo).IsUpdatable;
                                    isFirmwareUpdatableOffline = ((FirmwareInfo)oldFirmwareInfo).IsUpdatableOffline;
                                    recFirmwareVersion = ((FirmwareInfo)oldFirmwareInfo).RecommendedFirmwareVersion;
                                }
                            }

                            m_deviceFirmwareVersionTable[e.DataNode.NodeGUID] = new FirmwareInfo(firmwareVersion,
                                isFirmwareUpdatable, isFirmwareUpdatableOffline, recFirmwareVersion);
                        }
                    }

                    //propagate the changed device node to both physical trees
                    OnDataNodeChanged(DeviceManager.PHYSICAL, e);
                    OnDataNodeChanged(DeviceManager.BROWSER, e);

                    //When a new device was added, it won't be in our 'profile cache'
                    //Make sure the new device's profile objects are also cached.
                    GetProfileObjectFromServer(e.DataNode.NodeGUID);

                    //When device is set online again, also allow updating it's online video status
                    m_servicesManager.SetOnlineServiceStatus(e.DataNode.NodeGUID, General.EConnectionState.Online);
                }
                else
                {
                    m_logger.Warn("Null DataNode GUID detected after device replacement.");
                }

            }
            else
            {
                m_logger.Warn("Null DataNode detected after device replacement.");
            }

            // The new-device reload and the event below run even when the args or node were null.
            DeviceDiscoveryManager.Instance.LoadAllNewDevicesAsync();

            if (m_deviceReplacementEndedEventHandlers != null)
                m_deviceReplacementEndedEventHandlers(sender, e);
        }
        #endregion

        public delegate void DeviceReplacementEndedEventHandler(object sender, DataNodeChangedEventArgs e);
        private DeviceReplacementEndedEventHandler m_deviceReplacementEndedEventHandlers;

        /// <summary>
        /// Raised at the end of OnDeviceReplacementEnded with the same sender and args, after the
        /// caches have been updated.
        /// </summary>
        public event DeviceReplacementEndedEventHandler DeviceReplacementEndedEvent
        {
            add
            {
                DeviceReplacementEndedEventHandler handler = m_deviceReplacementEndedEventHandlers;
                DeviceReplacementEndedEventHandler newHandler;
                do
                {
                    newHandler = (DeviceReplacementEndedEventHandler)Delegate.Combine(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<DeviceReplacementEndedEventHandler>(
                        ref m_deviceReplacementEndedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
            remove
            {
                DeviceReplacementEndedEventHandler handler = m_deviceReplacementEndedEventHandlers;
                DeviceReplacementEndedEventHandler newHandler;
                do
                {
                    newHandler = (DeviceReplacementEndedEventHandler)Delegate.Remove(handler, value);
                    handler = System.Threading.Interlocked.CompareExchange<DeviceReplacementEndedEventHandler>(
                        ref m_deviceReplacementEndedEventHandlers, newHandler, handler);
                }
                while ((object)handler != (object)newHandler);
            }
        }

        private void DeleteScreenData(object sender, DataNodeDeletedEventArgs e)
        {
            string treeName = sender as string;

            // Only deletions in the physical trees of an equipment or decoder-channel node free
            // screen data, by looking at its VideoOutput children.
            if (treeName == PHYSICAL_OFFLINE || treeName == PHYSICAL)
            {
                DataNode node = e.DataNode;

                //see if any screen nodes were deleted and set the guids to be reusable
                if (node.Type == (int)DeviceType.Equipment || node.Type == (int)DeviceType.VideoDecoderChannel)
                {
                    lock (m_screenNamesInUseLock)
                    {
                        if (m_screenNamesInUse != null && node.Childs != null)
                        {
                            foreach (DataNode child in node.Childs)
                            {
                                if (child.Type == (int)DeviceType.VideoOutput)
                                {//search within 'video output' node type.

                                    if (!string.IsNullOrEmpty(child.NodeID))
                                    {
                                        int id;
                                        // An output with a numeric ID loses its screen entry and
                                        // every monitor mapped to it. The lock order (names, then
                                        // screens-to-monitors, then monitor-to-screen) matches
                                        // LoadScreensData's.
                                        if (int.TryParse(child.NodeID, out id))
                                        {
                                            {
                                                lock (m_screensToMonitorsTableLock)
                                                {
                                                    if (m_screensToMonitorsTable != null && m_screensToMonitorsTable.ContainsKey(id))
                                                    {
                                                        m_screensToMonitorsTable.Remove(id);
                                                    }
                                                }
                                            }

                                            {
                                                lock (m_monitorToScreenTableLock)
                                                {
                                                    if (m_monitorToScreenTable != null)
                                                    {
                                                        // Matching monitor IDs are collected first and
                                                        // removed afterwards, because removing entries while
                                                        // enumerating a Dictionary's keys throws.
                                                        List<int> candidates = new List<int>();
                                                        lock (m_monitorToScreenTable)
                                                        {
                                                            foreach (int monId in m_monitorToScreenTable.Keys)
                                                            {
                                                                if (m_monitorToScreenTable[monId] == id)
                                                                {
                                                                    candidates.Add(monId);
                                                                }
                                                            }
                                                        }

                                                        foreach (int monId in candidates)
                                                        {
                                                            m_monitorToScreenTable.Remove(monId);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The output's screen name is freed so GetNewScreenName can
                                    // hand it out again.
                                    string screenName = child.NodeName;
                                    if (!string.IsNullOrEmpty(screenName) && m_screenNamesInUse.ContainsKey(screenName))
                                    {
                                        m_screenNamesInUse.Remove(screenName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //backup buffers used by device manager prior to starting SSW.
        public void SswBackupBuffers()
        {
            //Tbuf3
            m_devicesTableBak = m_devicesTable != null ? (Hashtable)m_devicesTable.Clone() : null;

            //Tbuf4
            m_deviceNamesBak = m_deviceNames != null ? new ArrayList(m_deviceNames) : null;

            //Tbuf5
            m_deviceFreeNamesBak = m_deviceFreeNames != null ? new ArrayList(m_deviceFreeNames) : null;

            //Tbuf7
            m_oldSelectedBak = m_oldSelected != null ? new ArrayList(m_oldSelected) : null;

            //Tbuf13 (Tbuf6 is Tbuf13)
            lock (m_screenNamesInUseLock)
            {
                // Each buffer above and below is copied into a new collection, so later edits to
                // the live collections do not reach the backup. The devices table's Clone is
                // shallow, though, so its per-GUID ArrayLists are shared with the live table.
                m_screenNamesInUseBak = m_screenNamesInUse != null ? new Dictionary<string, string>(m_screenNamesInUse) : null;
            }

            //Tbuf9 (Tbuf11 is Tbuf9)
            lock (m_screensToMonitorsTableLock)
            {
                if (m_screensToMonitorsTable != null)
                {
                    // Each screen's inner monitor table is copied too, so edits to it during the
                    // wizard do not reach the backup.
                    m_screensToMonitorsTableBak = new Dictionary<int, Dictionary<int, string>>();
                    foreach (int screenId in m_screensToMonitorsTable.Keys)
                    {
                        Dictionary<int, string> monitorData = new Dictionary<int, string>(m_screensToMonitorsTable[screenId]);
                        m_screensToMonitorsTableBak.Add(screenId, monitorData);
                    }
                }
                else
                {
                    m_screensToMonitorsTableBak = null;
                }
            }

            //Tbuf12
            lock (m_monitorToScreenTableLock)
            {
                m_monitorToScreenTableBak = m_monitorToScreenTable != null ? new Dictionary<int, int>(m_monitorToScreenTable) : null;
            }
        }

        //restore buffers when exiting ssw.
        public void SswRestoreBuffers()
        {
            //Tbuf3
            m_devicesTable = m_devicesTableBak;

            //Tbuf4
            m_deviceNames = m_deviceNamesBak;

            //Tbuf5
            m_deviceFreeNames = m_deviceFreeNamesBak;

            //Tbuf7
            m_oldSelected = m_oldSelectedBak;

            //Tbuf13
            lock (m_screenNamesInUseLock)
            {
                // Restore puts the backup objects themselves back rather than copies. If
                // SswBackupBuffers was not called first, the backups are null and the live
                // collections become null.
                m_screenNamesInUse = m_screenNamesInUseBak;
            }

            //Tbuf9
            lock (m_screensToMonitorsTableLock)
            {
                m_screensToMonitorsTable = m_screensToMonitorsTableBak;
            }

            //Tbuf12
            lock (m_monitorToScreenTableLock)
            {
                m_monitorToScreenTable = m_monitorToScreenTableBak;
            }

            //Tbuf8/10 are  - routines that read directly off the offline tree, and nothing to reset the state here.
      
            //Tbuf1/2 (sent by server) and re-calculated by DM on reconnect.
            CameraManager.Instance.Initialize();
            DualRecordingManager.Instance.Initialize();
        }

        /// <summary>
        /// Update the status of the nodes in the tree. 
        /// Specifically cameras, monitors.
        /// </summary>
        /// <param name="servicesStateChangedTable">contains a guid to device status mapping.</param>
        public void UpdateDataNodesStatus(Dictionary<string, General.EConnectionState> servicesStateChangedTable)
        {
            // An empty or null table does nothing. Otherwise each GUID's status is set in the
            // online trees, and also in the offline trees while in offline mode.
            if (servicesStateChangedTable != null && servicesStateChangedTable.Count > 0)
            {
                DataNode logicalTree = GetTree(DeviceManager.LOGICAL);
                DataNode physicalTree = GetTree(DeviceManager.PHYSICAL);
                DataNode logicalTreeOffline = GetTree(DeviceManager.LOGICAL_OFFLINE);
                DataNode physicalTreeOffline = GetTree(DeviceManager.PHYSICAL_OFFLINE);
                DataNode recorderTreeOffline = GetTree(DeviceManager.RECORDER_OFFLINE);

                List<DataNode[]> dataNodesProcessed = new List<DataNode[]>();
                List<DataNode[]> physDataNodesProcessed = new List<DataNode[]>();
                List<DataNode[]> logicalTreeOfflineDataNodesProcessed = new List<DataNode[]>();
                List<DataNode[]> physTreeOfflineDataNodesProcessed = new List<DataNode[]>();
                List<DataNode[]> recorderTreeOfflineDataNodesProcessed = new List<DataNode[]>();

                foreach (string guid in servicesStateChangedTable.Keys)
                {
                    try
                    {
                        // A failure on one GUID is published, and the remaining GUIDs are still
                        // processed.
                        General.EConnectionState isOnline = servicesStateChangedTable[guid];

                        DataNode[] dataNodes = logicalTree.DataNodeIndex.GetDataNodesByGuid(guid);
                        if (dataNodes != null && dataNodes.Length > 0)
                        {
                            UpdateTreeDataNodesStatus(dataNodes, isOnline, DeviceManager.LOGICAL);
                            dataNodesProcessed.Add(dataNodes);
                        }
                        dataNodes = physicalTree.DataNodeIndex.GetDataNodesByGuid(guid);
                        if (dataNodes != null && dataNodes.Length > 0)
                        {
                            UpdateTreeDataNodesStatus(dataNodes, isOnline, DeviceManager.PHYSICAL);
                            physDataNodesProcessed.Add(dataNodes);
                        }

                        if (m_offlineMode)
                        {
                            dataNodes = logicalTreeOffline.DataNodeIndex.GetDataNodesByGuid(guid);
                            if (dataNodes != null && dataNodes.Length > 0)
                            {
                                UpdateTreeDataNodesStatus(dataNodes, isOnline, DeviceManager.LOGICAL_OFFLINE);
                                logicalTreeOfflineDataNodesProcessed.Add(dataNodes);
                            }
                            dataNodes = recorderTreeOffline.DataNodeIndex.GetDataNodesByGuid(guid);
                            if (dataNodes != null && dataNodes.Length > 0)
                            {
                                UpdateTreeDataNodesStatus(dataNodes, isOnline, DeviceManager.RECORDER_OFFLINE);
                                recorderTreeOfflineDataNodesProcessed.Add(dataNodes);
                            }
                            dataNodes = physicalTreeOffline.DataNodeIndex.GetDataNodesByGuid(guid);
                            if (dataNodes != null && dataNodes.Length > 0)
                            {
                                UpdateTreeDataNodesStatus(dataNodes, isOnline, DeviceManager.PHYSICAL_OFFLINE);
                                physTreeOfflineDataNodesProcessed.Add(dataNodes);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        UIExceptionManager.PublishNow(this, e);
                    }
                }

                // One list-changed event per tree carries every node array updated in it, so a
                // view can redraw them in one pass.
                OnDataNodeListChanged(DeviceManager.LOGICAL, dataNodesProcessed);
                OnDataNodeListChanged(DeviceManager.PHYSICAL, physDataNodesProcessed);

                if (m_offlineMode)
                {
                    OnDataNodeListChanged(DeviceManager.LOGICAL_OFFLINE, logicalTreeOfflineDataNodesProcessed);
                    OnDataNodeListChanged(DeviceManager.RECORDER_OFFLINE, recorderTreeOfflineDataNodesProcessed);
                    OnDataNodeListChanged(DeviceManager.PHYSICAL_OFFLINE, physTreeOfflineDataNodesProcessed);
                }

                // The offline camera count is taken from the online logical tree, after its
                // statuses were updated.
                UpdateNumberOfOfflineCameras(logicalTree);
            }
        }

        private void UpdateNumberOfOfflineCameras(DataNode logicalTreeRootNode)
        {
            int? numOfflineCameras = null;

            DataNode allCamerasNode = logicalTreeRootNode.FindNodeByName("ALL CAMERAS", DataNode.FindOptions.Childs | DataNode.FindOptions.IsGroup);
            if (allCamerasNode != null)
            {
                // Counts only direct children of ALL CAMERAS with OFFLINE status. Example: five
                // cameras with two offline gives 2.
                numOfflineCameras = 0;

                DataNode[] cameraNodes = allCamerasNode.Childs;
                foreach (DataNode cameraNode in cameraNodes)
                {
                    if (cameraNode.Status == (int)ONLINE_STATUS.OFFLINE)
                        numOfflineCameras++;
                }
            }
            else
            {
                m_logger.Debug("UpdateNumberOfOfflineCameras: cannot find node: ALL CAMERAS");
            }

            OnOfflineCameraCountChanged(numOfflineCameras);
        }

        private void UpdateTreeDataNodesStatus(DataNode[] nodeList, General.EConnectionState isOnline, string treeName)
        {
            if (nodeList != null && nodeList.Length > 0)
            {
                // The status of the node links is a latent.
                foreach (DataNode node in nodeList)
                {
                    // Only Online maps to ONLINE; every other connection state is shown as
                    // OFFLINE.
                    node.Status = isOnline == General.EConnectionState.Online ?
                                (int)ONLINE_STATUS.ONLINE : (int)ONLINE_STATUS.OFFLINE;

                    if (m_logger.IsDebugEnabled)
                        m_logger.Debug(string.Format("NodeStatus changed for {0}, treeName = {1}",
                                            node.ToString(), treeName));
                }

                // One status event is raised per array, chosen by the first node's type; arrays of
                // other types raise none.
                DataNode ref0 = nodeList[0];

                if (ref0.Type == (int)DeviceType.Camera)
                {
                    OnCameraStatusChanged(treeName, ref0);
                }
                else if (ref0.Type == (int)DeviceType.Monitor)
                {
                    OnMonitorStatusChanged(treeName, ref0);
                }
            }
        }
    }
}

using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core.Tasks;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Resources;
using DataObject = Syravex.VideoSolutions.Business.Services.Common.DataObject;
using ICamera = Syravex.VideoSolutions.Business.Services.Common.ICamera;
using IOutputRelay = Syravex.VideoSolutions.Business.Common.IOutputRelay;
using IOutputRelayManager = Syravex.VideoSolutions.Business.Common.IOutputRelayManager;
using IMonitor = Syravex.VideoSolutions.Business.Services.Common.IMonitor;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    /// <summary>
    /// The control center's link to the site's services: it keeps the caches of the cameras,
    /// monitors, equipment, screens and recorders that the controllers fetch, builds the device
    /// trees from them, and hands the trees' changes on to the business logic service, the
    /// directory and the database (which keeps the recorders, the ESMs and the equipment groups).
    /// </summary>
    public class ServicesManager
    {
        /// <summary>The category of the service generators (adaptors) in the directory.</summary>
        public const string ServiceGeneratorCategory = "4C6E2C1B-5C0F-4B8E-9E2A-7D1F0B3A6C55";

        /// <summary>The category of the recorder agents in the directory.</summary>
        public const string RecorderAgentCategory = "D6716BB7-32C3-4923-810E-B42DD035DFB5";

        /// <summary>The category of a unit's video inputs in the directory.</summary>
        public const string VideoInputCategory = "119A7728-0AAE-4c83-9D06-128AE678CE59";

        /// <summary>The category of a unit's video outputs in the directory.</summary>
        public const string VideoOutputCategory = "10336915-1F9E-4dfb-A2DD-4147C0C259BA";

        /// <summary>The client SDK's output relay manager.</summary>
        private const string OutputRelayManagerId = "EAC3113F-A401-42b9-8989-9FF61DF30BC9";

        private const int DeviceConnectionStatePeriod = 10000;

        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        private static readonly object m_instanceLock = new object();
        private static ServicesManager m_instance;

        /// <summary>The cameras and their groups (read directly by the virtual matrix connector).</summary>
        public CacheSystem m_cameraCacheList = new CacheSystem();
        private CacheSystem m_monitorCacheList = new CacheSystem();
        private CacheSystem m_equipmentCacheList = new CacheSystem();
        private CacheSystem m_screenCacheList = new CacheSystem();
        private RecordersDS m_recorderCacheList;
        private SortedList m_unassignedRecorders;
        private SortedList m_esmList = new SortedList();
        private EquipmentGroupsDS m_equipmentGroups;
        private readonly List<string> m_decoders = new List<string>();
        private readonly Dictionary<string, EConnectionState> m_serviceStatus = new Dictionary<string, EConnectionState>();
        private readonly object m_statusLock = new object();
        private ArrayList m_rawLoadData = new ArrayList();
        private Hashtable m_recordersLoad = new Hashtable();
        private Timer m_deviceConnectionStateTimer;
        private LinkedList m_adaptors;

        #region Events

        /// <summary>Raised when the ESM list was read again.</summary>
        public delegate void ESMCacheUpdatedEventHandler();

        /// <summary>Raised when the recorder list was read again.</summary>
        public delegate void RecorderCacheUpdatedEventHandler();

        /// <summary>Raised for the progress and for each result of the setup wizard's processing.</summary>
        public delegate void StatusEventHandler(object sender, StatusEventArgs e);

        /// <summary>The devices of the physical tree changed (their services were read).</summary>
        public event DeviceTreeChangeEventHandler DeviceTreeChangeEvent;

        /// <summary>The ESM list was read again.</summary>
        public event ESMCacheUpdatedEventHandler ESMCacheUpdatedEvent;

        /// <summary>The recorder list was read again.</summary>
        public event RecorderCacheUpdatedEventHandler RecorderCacheUpdatedEvent;

        /// <summary>The progress and the results of the setup wizard's processing.</summary>
        public event StatusEventHandler StatusEvent;

        /// <summary>
        /// The progress of the setup wizard's processing (<see cref="Maximum"/>, <see cref="Value"/>),
        /// or the result of one of its actions (<see cref="ActionID"/> and what the server made of it).
        /// </summary>
        public class StatusEventArgs : EventArgs
        {
            /// <summary>A progress report.</summary>
            public StatusEventArgs(int maximum, int value, string message)
            {
                Maximum = maximum;
                Value = value;
                Message = message;
                ActionID = -1;
                DBKey = -1;
            }

            /// <summary>The result of one action.</summary>
            public StatusEventArgs(SystemSetupResult result)
            {
                ActionID = result.ActionID;
                Success = result.Success;
                DBKey = result.DBKey;
                ServiceID = result.ServiceID;
                Message = result.Message;
            }

            /// <summary>The end of the progress.</summary>
            public int Maximum { get; private set; }

            /// <summary>The progress made.</summary>
            public int Value { get; private set; }

            /// <summary>What is being done, or what became of the action.</summary>
            public string Message { get; private set; }

            /// <summary>The wizard's action; -1 for a progress report.</summary>
            public long ActionID { get; private set; }

            /// <summary>True when the server made the action.</summary>
            public bool Success { get; private set; }

            /// <summary>The database ID the server gave.</summary>
            public long DBKey { get; private set; }

            /// <summary>The service's unique ID the server gave.</summary>
            public string ServiceID { get; private set; }
        }

        /// <summary>Raises <see cref="StatusEvent"/>.</summary>
        public void OnStatusEvent(StatusEventArgs e)
        {
            StatusEventHandler handler = StatusEvent;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        private ServicesManager()
        {
            CameraController.Instance.StateChanged += delegate { SetObjects(m_cameraCacheList, CameraController.Instance.Cameras); };
            MonitorController.Instance.StateChanged += delegate { SetObjects(m_monitorCacheList, MonitorController.Instance.Monitors); };
            EquipmentController.Instance.StateChanged += delegate
            {
                m_equipmentGroups = EquipmentController.Instance.EquipmentGroup;
                SetObjects(m_equipmentCacheList, EquipmentController.Instance.Equipment);
            };
            RecorderController.Instance.StateChanged += RecorderController_StateChanged;
        }

        /// <summary>The one instance, made on first use.</summary>
        public static ServicesManager GetInstance()
        {
            lock (m_instanceLock)
            {
                return m_instance ?? (m_instance = new ServicesManager());
            }
        }

        #region Services

        private static T Service<T>() where T : class
        {
            T service = ServiceFactory.GetService(typeof(T), ServiceNames.BusinessLogicService, NextivaSDKConnector.NextivaSite) as T;
            if (service == null)
                throw new InvalidOperationException("The business logic service cannot be reached.");
            return service;
        }

        private static IDirectoryService Directory
        {
            get
            {
                IDirectoryService directory = ServiceFactory.GetService(typeof(IDirectoryService), ServiceNames.DirectoryService, NextivaSDKConnector.NextivaSite) as IDirectoryService;
                if (directory == null)
                    throw new InvalidOperationException("The directory service cannot be reached.");
                return directory;
            }
        }

        /// <summary>The business logic service's system-wide settings.</summary>
        public ISystemGlobalSettings GlobalSettingsService
        {
            get { return Service<ISystemGlobalSettings>(); }
        }

        /// <summary>Tells the recorders' adaptors that the configuration changed.</summary>
        public static void NotifyRecorderAdaptorsOfConfigurationChange()
        {
            Service<ICamera>().NotifyRecorderAdaptorsOfConfigurationChange();
        }

        /// <summary>Writes the message to the site's audit trail.</summary>
        public void Audit(ExtendedMessageInfo msg)
        {
            Service<IAuditor>().Audit(msg);
        }

        private T GetGeneralSetting<T>(string name, T defaultValue)
        {
            PropertyBag bag = GlobalSettingsService.GetGeneralSettings(new StringList(new string[] { name }));
            return bag != null && bag.ContainsKey(name) && bag[name] is T ? (T)bag[name] : defaultValue;
        }

        /// <summary>True when the system carries audio.</summary>
        public bool IsAudioEnabled
        {
            get { return GetGeneralSetting(SystemLimitsConstants.AudioEnabled, false); }
        }

        /// <summary>The most cameras one recorder records (0 when the site sets none).</summary>
        public int GetMaxCamerasForARecorder()
        {
            return GetGeneralSetting(SystemLimitsConstants.MaxCamerasPerRecorder, 0);
        }

        /// <summary>The most cameras of the system (0 when the site sets none).</summary>
        public int GetMaxCamerasForThisSystem()
        {
            return GetGeneralSetting(SystemLimitsConstants.MaxCamerasPerSystem, 0);
        }

        /// <summary>Tells the services to take the changes of the video sources, outputs and screens.</summary>
        public bool ServerCommit()
        {
            Service<ICamera>().UpdateVMVideoSources();
            Service<IMonitor>().UpdateVMVideoOutputs();
            Service<IScreen>().UpdateVMScreens();
            return true;
        }

        #endregion

        #region Caches

        /// <summary>The cameras and their groups.</summary>
        public CacheSystem CameraCache
        {
            get { return m_cameraCacheList; }
        }

        /// <summary>The monitors and their groups.</summary>
        public CacheSystem MonitorCache
        {
            get { return m_monitorCacheList; }
        }

        /// <summary>The equipment (devices).</summary>
        public CacheSystem EquipmentCacheList
        {
            get { return m_equipmentCacheList; }
        }

        /// <summary>The screens of the decoders.</summary>
        public CacheSystem ScreenCacheList
        {
            get { return m_screenCacheList; }
        }

        /// <summary>The recorders as last read.</summary>
        public RecordersDS RecorderCacheList
        {
            get { return m_recorderCacheList; }
        }

        /// <summary>The names of the cameras and monitors.</summary>
        public ArrayList DeviceNames
        {
            get
            {
                ArrayList names = new ArrayList(m_cameraCacheList.ObjectListNames);
                names.AddRange(m_monitorCacheList.ObjectListNames);
                return names;
            }
        }

        private static void SetObjects(CacheSystem cache, DataObject[] objects)
        {
            lock (cache)
            {
                cache.ObjectList = objects ?? new DataObject[0];
            }
        }

        private void RecorderController_StateChanged(object sender, RecorderController.StateChangedEventArgs e)
        {
            if (e.state == RecorderController.ControllerStates.UnAssignedRecorders)
            {
                m_unassignedRecorders = RecorderController.Instance.UnAssignedRecorders;
            }
            else
            {
                m_recorderCacheList = RecorderController.Instance.Recorders;
                OnRecorderCacheUpdated();
            }
        }

        private void OnRecorderCacheUpdated()
        {
            RecorderCacheUpdatedEventHandler handler = RecorderCacheUpdatedEvent;
            if (handler != null)
                handler();
        }

        /// <summary>Reads every cache again: cameras, monitors, equipment, screens, recorders and ESMs.</summary>
        public void InitializeCache()
        {
            FetchCamerasTask.DoTask();
            FetchMonitorsTask.DoTask();
            FetchEquipmentsTask.DoTask();
            GetScreensList();
            RefreshRecorderData();
            RefreshUnassignedRecorderData();
            RefreshESMData();
        }

        /// <summary>Reads the cameras and monitors again, with the groups they are in.</summary>
        public void UpdateCacheGroupsLinks()
        {
            FetchCamerasTask.DoTask();
            FetchMonitorsTask.DoTask();
        }

        /// <summary>Reads the equipment and its groups again.</summary>
        public void RefreshEquipmentData()
        {
            FetchEquipmentsTask.DoTask();
        }

        /// <summary>Reads the recorders again and tells who listens.</summary>
        public void RefreshRecorderData()
        {
            m_recorderCacheList = GetRecorderList();
            OnRecorderCacheUpdated();
        }

        /// <summary>Reads the recorders again after cameras moved between them.</summary>
        public void RefreshRecorderNamesFromCameraAssignment()
        {
            RefreshRecorderData();
        }

        /// <summary>Reads again the recorders that no ESM archives.</summary>
        public void RefreshUnassignedRecorderData()
        {
            m_unassignedRecorders = ReadUnassignedRecorders();
        }

        /// <summary>Reads the ESMs again and tells who listens.</summary>
        public void RefreshESMData()
        {
            SortedList esms = new SortedList();
            foreach (ArchiversDS.ArchiversRow row in VulcanSdkDalManager.Instance.GetArchiverList().Archivers)
                esms[row.ComputerName] = row.ComputerId;
            m_esmList = esms;

            ESMCacheUpdatedEventHandler handler = ESMCacheUpdatedEvent;
            if (handler != null)
                handler();
        }

        #endregion

        #region Recorders and ESMs

        /// <summary>The recorders, from the database.</summary>
        public RecordersDS GetRecorderList()
        {
            return VulcanSdkDalManager.Instance.GetAllRecorders();
        }

        private static SortedList ReadUnassignedRecorders()
        {
            SortedList recorders = new SortedList();
            foreach (RecordersDS.RecordersRow row in VulcanSdkDalManager.Instance.GetAllRecorders().Recorders)
            {
                if (row.IsServerIdNull())
                    recorders[row.ComputerName] = row.ComputerId;
            }
            return recorders;
        }

        /// <summary>The recorders no ESM archives: their IDs by name.</summary>
        public SortedList GetUnassignedRecorderList()
        {
            return m_unassignedRecorders ?? (m_unassignedRecorders = ReadUnassignedRecorders());
        }

        /// <summary>The ESMs: their IDs by name.</summary>
        public SortedList GetESMList()
        {
            if (m_esmList.Count == 0)
                RefreshESMData();
            return m_esmList;
        }

        /// <summary>True when the site has an ESM.</summary>
        public bool ESMExists()
        {
            return GetESMList().Count > 0;
        }

        /// <summary>True when the ESM archives the recorder.</summary>
        public bool IsRecorderAssignedToESM(int recorderId, int esmId)
        {
            RecordersDS recorders = m_recorderCacheList ?? (m_recorderCacheList = GetRecorderList());
            foreach (RecordersDS.RecordersRow row in recorders.Recorders)
            {
                if (row.ComputerId == recorderId)
                    return !row.IsServerIdNull() && row.ServerId == esmId;
            }
            return false;
        }

        /// <summary>Has the ESM archive the recorder.</summary>
        public bool MoveRecorderToESM(int recorderId, int esmId)
        {
            bool moved = VulcanSdkDalManager.Instance.SetRecorderServer(recorderId, esmId);
            if (moved)
            {
                RefreshRecorderData();
                RefreshUnassignedRecorderData();
            }
            return moved;
        }

        /// <summary>The recorder's disks.</summary>
        public RecorderStorageDS GetRecorderStorage(int recorderId)
        {
            return VulcanSdkDalManager.Instance.GetRecorderStorage(recorderId);
        }

        /// <summary>The settings of the recorder's agent (the newest agent registered for that computer).</summary>
        public PropertyBag GetRecorderProperties(int computerId)
        {
            LinkedList agents = Directory.Query(string.Format("Categories/Category[@name=\"{0}\"] and Initialization/param[@name=\"{1}\"]='{2}'",
                RecorderAgentCategory, "computerId", computerId));
            Profile newest = null;
            foreach (Profile profile in agents)
            {
                if (newest == null || newest.CreationTime < profile.CreationTime)
                    newest = profile;
            }
            if (newest == null)
                return null;

            IService agent = ServiceFactory.GetService(typeof(IService), newest, NextivaSDKConnector.NextivaSite) as IService;
            return agent != null ? agent.GetProperties(null) : null;
        }

        /// <summary>The cameras (their unique IDs) each of the recorders records.</summary>
        public Hashtable GetCamerasFromRecorders(ArrayList recorderIds)
        {
            Hashtable table = new Hashtable();
            foreach (object id in recorderIds)
                table[Convert.ToInt32(id)] = new StringList();

            foreach (KeyValuePair<int, List<int>> association in VulcanSdkDalManager.Instance.GetCameraToRecorderAssociations())
            {
                DataObject camera = m_cameraCacheList.GetDataObjectById(association.Key.ToString());
                if (camera == null)
                    continue;
                foreach (int recorderId in association.Value)
                {
                    StringList cameras = table[recorderId] as StringList;
                    if (cameras != null)
                        cameras.Add(camera.GUID);
                }
            }
            return table;
        }

        /// <summary>Has the recorder record the camera.</summary>
        public bool MoveCameraToRecorder(int cameraId, int recorderId, bool validateDeviceToRecorderCommunication,
            bool resetDeviceToRecorderCommunicationCache, out string deviceNameInError, out string recorderNameInError)
        {
            return Service<IRecorder>().MoveCameraToRecorder(cameraId, recorderId, validateDeviceToRecorderCommunication,
                resetDeviceToRecorderCommunicationCache, out deviceNameInError, out recorderNameInError);
        }

        #endregion

        #region Recorder load

        /// <summary>Reads the recorders' load again when asked or not yet read, and works it out per recorder.</summary>
        public void RefreshLoadData(bool forceRefresh)
        {
            if (forceRefresh || m_rawLoadData.Count == 0)
                m_rawLoadData = Service<IRecorder>().GetRecordersLoadData() ?? new ArrayList();
            UpdateLoadData();
        }

        /// <summary>Works out the load of each recorder from the rows read.</summary>
        public void UpdateLoadData()
        {
            Hashtable rowsByRecorder = new Hashtable();
            foreach (object[] row in m_rawLoadData)
            {
                int recorderId = Convert.ToInt32(row[(int)RecorderLoadEnum.RecorderID]);
                ArrayList rows = rowsByRecorder[recorderId] as ArrayList;
                if (rows == null)
                    rowsByRecorder[recorderId] = rows = new ArrayList();
                rows.Add(row);
            }

            Hashtable load = new Hashtable();
            foreach (DictionaryEntry entry in rowsByRecorder)
                load[entry.Key] = new RecorderLoadData((ArrayList)entry.Value, (int)entry.Key);
            m_recordersLoad = load;
        }

        /// <summary>Counts the camera's load on the recorder (none for -1) from now on.</summary>
        public void MoveCameraForLoadCalculation(DataNode camera, int recorderId)
        {
            int cameraId = int.Parse(camera.NodeID);
            ArrayList rows = new ArrayList();
            foreach (object[] row in m_rawLoadData)
            {
                if (Convert.ToInt32(row[(int)RecorderLoadEnum.CameraID]) != cameraId)
                {
                    rows.Add(row);
                }
                else if (recorderId != -1)
                {
                    object[] moved = (object[])row.Clone();
                    moved[(int)RecorderLoadEnum.RecorderID] = recorderId;
                    rows.Add(moved);
                }
            }
            m_rawLoadData = rows;
            UpdateLoadData();
        }

        #endregion

        #region Trees

        /// <summary>Fills the camera group node with its groups and cameras, from the camera cache.</summary>
        public void GetCamerasGroups(DataNode root)
        {
            if (m_cameraCacheList.ObjectList.Length == 0)
                FetchCamerasTask.DoTask();
            FillGroup(m_cameraCacheList, root, DeviceType.Camera);
        }

        /// <summary>Fills the monitor group node with its groups and monitors, from the monitor cache.</summary>
        public void GetMonitorsGroups(DataNode root)
        {
            if (m_monitorCacheList.ObjectList.Length == 0)
                FetchMonitorsTask.DoTask();
            FillGroup(m_monitorCacheList, root, DeviceType.Monitor);
        }

        private static void FillGroup(CacheSystem cache, DataNode group, DeviceType type)
        {
            DataObject[] objects;
            lock (cache)
            {
                objects = cache.ObjectList;
            }
            FillGroup(objects, group, type);
        }

        private static void FillGroup(DataObject[] objects, DataNode group, DeviceType type)
        {
            foreach (DataObject item in objects)
            {
                if (!item.ParentIDList.Contains(group.NodeID) || item.ID == group.NodeID)
                    continue;

                DataNode node = new DataNode();
                node.NodeID = item.ID;
                node.NodeName = item.Name;
                node.Type = (int)type;
                node.IsGroup = item.IsGroup;
                if (!item.IsGroup)
                {
                    node.NodeGUID = item.GUID;
                    node.NodeLink = item.DataGUID;
                }
                group.AddChild(node);
                if (item.IsGroup)
                    FillGroup(objects, node, type);
            }
        }

        /// <summary>The ID of the top equipment group.</summary>
        public long GetEquipmentRootNodeId()
        {
            foreach (EquipmentGroupsDS.EquipmentGroupsRow row in EquipmentGroups.EquipmentGroups)
            {
                if (row.IsParentIdNull())
                    return row.GroupId;
            }
            throw new InvalidOperationException("The site has no equipment group.");
        }

        private EquipmentGroupsDS EquipmentGroups
        {
            get { return m_equipmentGroups ?? (m_equipmentGroups = VulcanSdkDalManager.Instance.GetEquipmentGroups()); }
        }

        /// <summary>
        /// Fills the equipment root node with the equipment groups and the equipment in them; the
        /// services of each unit are read on a worker thread when asked, and the tree's users are
        /// told when they are in.
        /// </summary>
        public void GetEquipmentsGroups(DataNode root, bool useThread)
        {
            if (m_equipmentCacheList.GetNonGroupItemCount() == 0)
                FetchEquipmentsTask.DoTask();

            DataObject[] equipment;
            lock (m_equipmentCacheList)
            {
                equipment = m_equipmentCacheList.ObjectList;
            }

            List<DataNode> units = new List<DataNode>();
            FillEquipmentGroup(root, equipment, units);

            if (useThread)
            {
                ThreadPool.QueueUserWorkItem(delegate
                {
                    try
                    {
                        foreach (DataNode unit in units)
                            GetServicesForThisUnit(unit, new string[] { VideoInputCategory, VideoOutputCategory });

                        DeviceTreeChangeEventHandler handler = DeviceTreeChangeEvent;
                        if (handler != null)
                            handler();
                    }
                    catch (Exception e)
                    {
                        UIExceptionManager.PublishNow(this, e);
                    }
                });
            }
            else
            {
                foreach (DataNode unit in units)
                    GetServicesForThisUnit(unit, new string[] { VideoInputCategory, VideoOutputCategory });
            }
        }

        private void FillEquipmentGroup(DataNode group, DataObject[] equipment, List<DataNode> units)
        {
            foreach (EquipmentGroupsDS.EquipmentGroupsRow row in EquipmentGroups.EquipmentGroups)
            {
                if (row.IsParentIdNull() || row.ParentId.ToString() != group.NodeID)
                    continue;

                DataNode node = new DataNode();
                node.NodeID = row.GroupId.ToString();
                node.NodeName = row.GroupName;
                node.Type = (int)DeviceType.Equipment;
                node.IsGroup = true;
                group.AddChild(node);
                FillEquipmentGroup(node, equipment, units);
            }

            foreach (DataObject item in equipment)
            {
                if (item.IsGroup || !item.ParentIDList.Contains(group.NodeID))
                    continue;

                DataNode unit = new DataNode();
                unit.NodeID = item.ID;
                unit.NodeName = item.Name;
                unit.NodeGUID = item.GUID;
                unit.Type = (int)DeviceType.Equipment;
                unit.IsGroup = false;
                group.AddChild(unit);
                units.Add(unit);
            }
        }

        /// <summary>Adds under the unit's node the services the directory holds for it in those categories.</summary>
        public void GetServicesForThisUnit(DataNode unit, string[] categories)
        {
            IDirectoryService directory = Directory;
            foreach (string category in categories)
            {
                DeviceType type = string.Equals(category, VideoOutputCategory, StringComparison.OrdinalIgnoreCase) ? DeviceType.VideoOutput
                    : string.Equals(category, VideoInputCategory, StringComparison.OrdinalIgnoreCase) ? DeviceType.VideoChannel : DeviceType.UNDEFINED;

                LinkedList services = directory.Query(string.Format(ProfileQuery.QueryParentCategory, unit.NodeGUID, category));
                if (services == null)
                    continue;
                foreach (Profile profile in services)
                {
                    DataNode node = new DataNode();
                    node.NodeName = string.IsNullOrEmpty(profile.FriendlyName) ? profile.Name : profile.FriendlyName;
                    node.NodeGUID = profile.UniqueId;
                    node.Type = (int)type;
                    node.IsGroup = false;
                    unit.AddChild(node);
                    if (type == DeviceType.VideoChannel)
                        AddOutputRelays(node);
                }
            }
        }

        /// <summary>Adds under the video input's node the output relays of its camera, as the site's output relay manager lists them.</summary>
        private void AddOutputRelays(DataNode videoInput)
        {
            DataObject camera = m_cameraCacheList.GetDataObject(videoInput.NodeGUID);
            if (camera == null)
                return;
            IOutputRelayManager relays = (IOutputRelayManager)NextivaSDKConnector.ClientSDKSite.GetObject(OutputRelayManagerId);
            foreach (IOutputRelay relay in relays.GetOutputRelaysByCameraID(int.Parse(camera.ID)))
                videoInput.AddChild(new DataNode { NodeID = relay.ResourceID, NodeName = relay.Name, Type = DataNode.NodeType.OutputRelay });
        }

        /// <summary>The directory's profiles of the services, by unique ID (those the directory has).</summary>
        public Hashtable GetServiceProfilesByID(IEnumerable profileIds)
        {
            Hashtable profiles = new Hashtable();
            IDirectoryService directory = Directory;
            foreach (string id in profileIds)
            {
                Profile profile = directory.GetServiceProfile(id);
                if (profile != null)
                    profiles[id] = profile;
            }
            return profiles;
        }

        /// <summary>The profiles of the adaptors (service generators): read from the directory again when asked or not yet read.</summary>
        public LinkedList GetAdaptors(bool refresh)
        {
            if (refresh || m_adaptors == null)
                m_adaptors = Directory.Query(string.Format(ProfileQuery.QueryAgentCategory, ServiceGeneratorCategory)) ?? new LinkedList();
            return m_adaptors;
        }

        #endregion

        #region Groups and devices

        /// <summary>Makes a group in the parent group on the server; its ID.</summary>
        public long AddSubGroup(DeviceType type, int parentId, string name)
        {
            long id;
            switch (type)
            {
                case DeviceType.Camera: id = Service<ICamera>().AddCameraGroup(parentId, name); break;
                case DeviceType.Monitor: id = Service<IMonitor>().AddMonitorGroup(parentId, name); break;
                case DeviceType.Equipment: id = VulcanSdkDalManager.Instance.AddEquipmentGroup(parentId, name); m_equipmentGroups = null; break;
                default: throw new ArgumentException("No groups of " + type, "type");
            }
            CacheSystem cache = CacheOf(type);
            if (cache != null)
                cache.AddObjectGroup(name, id, parentId);
            return id;
        }

        /// <summary>Puts the device in the group on the server.</summary>
        public bool AddDeviceToGroup(DeviceType type, long deviceId, long groupId)
        {
            bool added;
            switch (type)
            {
                case DeviceType.Camera: added = Service<ICamera>().AddCameraToGroup(groupId, deviceId); break;
                case DeviceType.Monitor: added = Service<IMonitor>().AddMonitorToGroup(groupId, deviceId); break;
                case DeviceType.Equipment: added = Service<IEquipment>().AddEquipmentToGroup(groupId, deviceId); break;
                default: throw new ArgumentException("No groups of " + type, "type");
            }
            if (added)
                CacheOf(type).AddObjectToGroup(groupId, deviceId);
            return added;
        }

        /// <summary>Takes the device out of the group on the server.</summary>
        public bool RemoveDeviceFromGroup(DeviceType type, long deviceId, long groupId)
        {
            bool removed;
            switch (type)
            {
                case DeviceType.Camera: removed = Service<ICamera>().RemoveCameraFromGroup(groupId, deviceId); break;
                case DeviceType.Monitor: removed = Service<IMonitor>().RemoveMonitorFromGroup(groupId, deviceId); break;
                case DeviceType.Equipment: removed = Service<IEquipment>().RemoveEquipmentFromGroup(groupId, deviceId); break;
                default: throw new ArgumentException("No groups of " + type, "type");
            }
            if (removed)
                CacheOf(type).RemoveObjectFromGroup(groupId, deviceId);
            return removed;
        }

        /// <summary>Moves the group to another parent group on the server.</summary>
        public bool MoveGroup(DeviceType type, long groupId, long currentParentId, long newParentId)
        {
            bool moved;
            switch (type)
            {
                case DeviceType.Camera: moved = Service<ICamera>().MoveCameraGroup(groupId, currentParentId, newParentId); break;
                case DeviceType.Monitor: moved = Service<IMonitor>().MoveMonitorGroup(groupId, currentParentId, newParentId); break;
                case DeviceType.Equipment: moved = VulcanSdkDalManager.Instance.MoveEquipmentGroup(groupId, currentParentId, newParentId); m_equipmentGroups = null; break;
                default: throw new ArgumentException("No groups of " + type, "type");
            }
            if (moved)
                CacheOf(type).MoveObjectGroup(groupId, currentParentId, newParentId);
            return moved;
        }

        /// <summary>Deletes the group on the server.</summary>
        public bool DeleteGroup(DeviceType type, int groupId)
        {
            bool deleted;
            switch (type)
            {
                case DeviceType.Camera: deleted = Service<ICamera>().DeleteCameraGroup(groupId); break;
                case DeviceType.Monitor: deleted = Service<IMonitor>().DeleteMonitorGroup(groupId); break;
                case DeviceType.Equipment: deleted = VulcanSdkDalManager.Instance.DeleteEquipmentGroup(groupId); m_equipmentGroups = null; break;
                default: throw new ArgumentException("No groups of " + type, "type");
            }
            if (deleted)
                CacheOf(type).RemoveObjectGroup(groupId);
            return deleted;
        }

        /// <summary>Renames the group of the node on the server.</summary>
        public void RenameGroup(DataNode node, string name)
        {
            long groupId = long.Parse(node.NodeID);
            bool renamed;
            switch ((DeviceType)node.Type)
            {
                case DeviceType.Camera: renamed = Service<ICamera>().RenameCameraGroup(groupId, name); break;
                case DeviceType.Monitor: renamed = Service<IMonitor>().RenameMonitorGroup(groupId, name); break;
                case DeviceType.Equipment: renamed = VulcanSdkDalManager.Instance.RenameEquipmentGroup(groupId, name); m_equipmentGroups = null; break;
                default: throw new ArgumentException("No groups of " + (DeviceType)node.Type, "node");
            }
            if (renamed)
                CacheOf((DeviceType)node.Type).RenameObjectGroup(groupId, name);
        }

        /// <summary>Renames the device on the server.</summary>
        public void UpdateDevice(DeviceType type, int deviceId, string name)
        {
            bool renamed;
            switch (type)
            {
                case DeviceType.Camera: renamed = Service<ICamera>().RenameCamera(deviceId, name); break;
                case DeviceType.Monitor: renamed = Service<IMonitor>().RenameMonitor(deviceId, name); break;
                case DeviceType.Equipment: renamed = Service<IEquipment>().RenameEquipment(deviceId, name); break;
                default: throw new ArgumentException("Cannot rename " + type, "type");
            }
            if (renamed)
                CacheOf(type).RenameObject(deviceId, name);
        }

        /// <summary>Removes the device from the system on the server.</summary>
        public bool RemoveDeviceFromSystem(DeviceType type, long deviceId, string guid)
        {
            bool deleted;
            switch (type)
            {
                case DeviceType.Camera: deleted = Service<ICamera>().DeleteCamera(guid); break;
                case DeviceType.Monitor: deleted = Service<IMonitor>().DeleteMonitor(guid); break;
                case DeviceType.Equipment: deleted = Service<IEquipment>().DeleteEquipment(guid); break;
                default: throw new ArgumentException("Cannot remove " + type, "type");
            }
            if (deleted)
                CacheOf(type).RemoveObject(deviceId);
            return deleted;
        }

        private CacheSystem CacheOf(DeviceType type)
        {
            switch (type)
            {
                case DeviceType.Camera: return m_cameraCacheList;
                case DeviceType.Monitor: return m_monitorCacheList;
                case DeviceType.Equipment: return m_equipmentCacheList;
                default: return null;
            }
        }

        /// <summary>The screens of the decoders (read again into the screen cache).</summary>
        public PropertyBag GetScreensList()
        {
            return Service<IScreen>().GetScreensList();
        }

        /// <summary>The cameras' tampering states, by the camera's unique ID.</summary>
        public Hashtable GetCamerasTamperedState()
        {
            return Service<ICamera>().GetCamerasTamperingState();
        }

        /// <summary>The firmware of the configured devices, by the device's unique ID.</summary>
        public Hashtable GetDevicesFirmwareVersions()
        {
            return Service<IBusinessLogicDal>().GetDevicesFirmwareVersions();
        }

        #endregion

        #region Decoders and discovery

        /// <summary>True when the device is known as a decoder.</summary>
        public bool IsDecoder(string deviceGuid)
        {
            lock (m_decoders)
            {
                return m_decoders.Contains(deviceGuid);
            }
        }

        /// <summary>Knows the device as a decoder.</summary>
        public void AddDecoder(string deviceGuid)
        {
            lock (m_decoders)
            {
                if (!m_decoders.Contains(deviceGuid))
                    m_decoders.Add(deviceGuid);
            }
        }

        /// <summary>Knows the device of the node as a decoder when it has video outputs.</summary>
        public void UpdateDecoderList(DataNode node)
        {
            foreach (DataNode child in node.Childs)
            {
                if (child.Type == (int)DeviceType.VideoOutput)
                {
                    AddDecoder(node.NodeGUID);
                    return;
                }
            }
        }

        /// <summary>Tells the server, on a worker thread, that the equipment was added or removed.</summary>
        public void OnEquipmentModified(string deviceGuid, bool added)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    Service<IEquipment>().OnEquipmentModified(deviceGuid, added);
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                }
            });
        }

        /// <summary>Discovers again the device behind the service, to replace the device.</summary>
        public DeviceMetaDataSlim ManualDiscoverDevice(Guid deviceServiceId, bool replaceDevice)
        {
            return Service<IBusinessLogicDal>().ManualDiscoverDevice(deviceServiceId, replaceDevice);
        }

        /// <summary>Discovers the device at the address.</summary>
        public DeviceMetaDataSlim ManualDiscoverDevice(string ipAddress, DiscoveryInfoSlim discoveryInfo)
        {
            return Service<IBusinessLogicDal>().ManualDiscoverDevice(ipAddress, discoveryInfo);
        }

        #endregion

        #region Connection states

        /// <summary>Reads the services' connection states the business logic keeps; hands the changed ones to the trees when asked.</summary>
        public void LoadBusinessLogicServiceStatusListFromServerCache(bool updateTrees)
        {
            Dictionary<string, EConnectionState> states = Service<IBusinessLogic>().GetServiceStatusList();
            Dictionary<string, EConnectionState> changed = new Dictionary<string, EConnectionState>();
            lock (m_statusLock)
            {
                foreach (KeyValuePair<string, EConnectionState> state in states)
                {
                    EConnectionState known;
                    if (!m_serviceStatus.TryGetValue(state.Key, out known) || known != state.Value)
                        changed[state.Key] = state.Value;
                    m_serviceStatus[state.Key] = state.Value;
                }
            }
            if (updateTrees && changed.Count > 0)
                DeviceManager.Instance.UpdateDataNodesStatus(changed);
        }

        /// <summary>Sets the known state of a service already followed.</summary>
        public void SetOnlineServiceStatus(string serviceGuid, EConnectionState state)
        {
            lock (m_statusLock)
            {
                if (m_serviceStatus.ContainsKey(serviceGuid))
                    m_serviceStatus[serviceGuid] = state;
            }
        }

        /// <summary>Follows a new service in the given state.</summary>
        public void SetNewOnlineServiceStatus(string serviceGuid, EConnectionState state)
        {
            lock (m_statusLock)
            {
                m_serviceStatus[serviceGuid] = state;
            }
        }

        /// <summary>Starts reading the services' connection states every ten seconds.</summary>
        public void StartDeviceConnectionStateTimer()
        {
            if (m_deviceConnectionStateTimer != null)
                return;
            m_deviceConnectionStateTimer = new Timer(delegate
            {
                try
                {
                    LoadBusinessLogicServiceStatusListFromServerCache(true);
                }
                catch (Exception e)
                {
                    m_logger.Warn("Reading the services' connection states failed: " + e.Message);
                }
            }, null, DeviceConnectionStatePeriod, DeviceConnectionStatePeriod);
        }

        #endregion

        #region Global settings

        /// <summary>The throughput the recorders may write, in bits per second (from the database).</summary>
        public int GetRecordersThroughput()
        {
            return int.Parse(VulcanSdkDalManager.Instance.GetGlobalSetting("RecordersThroughput"), CultureInfo.InvariantCulture);
        }

        /// <summary>Sets the throughput the recorders may write, in bits per second.</summary>
        public void SetRecordersThroughput(int throughput)
        {
            VulcanSdkDalManager.Instance.SetGlobalSetting("RecordersThroughput", throughput.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Whether the alarms' notifications are filtered further (enhanced alarm filtering), from the database.</summary>
        public bool GetAlarmNotificationsFlag()
        {
            return bool.Parse(VulcanSdkDalManager.Instance.GetGlobalSetting("AlarmNotificationsFlag"));
        }

        /// <summary>Sets whether the alarms' notifications are filtered further.</summary>
        public void SetAlarmNotificationsFlag(bool flag)
        {
            VulcanSdkDalManager.Instance.SetGlobalSetting("AlarmNotificationsFlag", flag.ToString(CultureInfo.InvariantCulture));
        }

        #endregion

        #region Setup wizard

        /// <summary>Has the business logic make the setup wizard's changes, and reports what became of each.</summary>
        public void ProcessSystemSetup(SystemSetupInfoSlim changes, out SystemSetupInfoSlim esmResults)
        {
            List<SystemSetupResult> results = Service<ISystemSetup>().ProcessSystemSetup(changes, out esmResults);
            foreach (SystemSetupResult result in results)
                OnStatusEvent(new StatusEventArgs(result));
        }

        #endregion
    }
}

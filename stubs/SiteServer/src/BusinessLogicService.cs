// Stand-in for the site's server: the business logic service the control center reaches by
// remoting ("BusinessLogicService"): the cameras, monitors and devices of the logical and physical
// trees, the general settings, the audit trail, the current site, the adaptors' settings, the
// services' connection states, the event manager's workstations, recipient groups and alarm
// responses, scenarios and alarm monitor groups, the cameras' tampering and motion detection
// settings, states and jobs, the recorders, the new devices, and the mail and time servers,
// multicast, playback striding and media packet QoS settings, the virtual matrix's numbers of the
// tours and salvos, over the site data (its Camera,
// Group, Monitor, Device, Adaptor, GeneralSetting, Workstation, RecipientGroup, AlarmResponse,
// MonitorGroup, Screen, Scenario, AlarmMonitorGroup, RecorderGroup, NewDevice, Tour, Salvo, MotionDetection, TimeServer, Multicast and
// MediaPacketQoS elements and the Site's own attributes); the recorders (recorders, camerarecorders),
// the camera tampering settings of new cameras and the video standard are the site
// database's (cameratamperingsettings, videoformats), where the control center reads them too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Property;
using Syravex.VideoSolutions.Resources;
using CameraGroupDC = Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs.CameraGroupDC;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The business logic service's answers. The logical tree's nodes: the cameras' root is node 2
    /// and the monitors' root node 3; a camera or monitor group of the site data is node 1000 + its ID.
    /// </summary>
    public partial class BusinessLogicService
    {
        private const int CamerasRoot = 2;
        private const int MonitorsRoot = 3;
        private const int GroupNodeOffset = 1000;

        private readonly SiteData m_data;
        private readonly List<Device> m_devices = new List<Device>();
        private readonly Dictionary<string, PropertyBag> m_adaptors = new Dictionary<string, PropertyBag>(StringComparer.OrdinalIgnoreCase);
        private readonly PropertyBag m_generalSettings = new PropertyBag();
        private readonly Dictionary<string, EConnectionState> m_states = new Dictionary<string, EConnectionState>(StringComparer.OrdinalIgnoreCase);
        private readonly SiteEntity m_site;
        private readonly List<WorkstationData> m_workstations = new List<WorkstationData>();
        private readonly List<RecipientGroupData> m_recipientGroups = new List<RecipientGroupData>();
        private readonly List<AlarmResponse> m_alarmResponses = new List<AlarmResponse>();
        private readonly CameraTampering m_tampering = new CameraTampering();
        private int m_motionProvider;
        private readonly Dictionary<int, int> m_cameraMotionProviders = new Dictionary<int, int>();

        private readonly NTPSettingsBO m_timeServer;
        private readonly MulticastSettingsBO m_multicast;
        private int m_qosTag;

        /// <summary>How long the tampering job takes over one camera (milliseconds).</summary>
        private const int TamperingStepTime = 300;

        /// <summary>Each camera's tampering detection, whether it detected tampering, the coverage (schedule) it runs on, and the job that changes them.</summary>
        private class CameraTampering
        {
            public readonly Dictionary<int, bool> Enabled = new Dictionary<int, bool>();
            public readonly Dictionary<int, bool> Tampered = new Dictionary<int, bool>();
            public readonly Dictionary<int, int> Coverage = new Dictionary<int, int>();
            public Thread Job;
            public bool Cancel;
            public int Progress, Maximum;
            public readonly StringList Errors = new StringList();
        }

        /// <summary>The entries written to the audit trail.</summary>
        public readonly List<string> AuditTrail = new List<string>();

        private class Device
        {
            public int ID;
            public string Name, Guid;
            public List<string> Groups;
        }

        /// <summary>The service over <paramref name="_data"/>.</summary>
        public BusinessLogicService(SiteData _data)
        {
            m_data = _data;
            XElement root = _data.Root;
            foreach (XElement device in root.Elements("Device"))
            {
                m_devices.Add(new Device
                {
                    ID = (int)device.Attribute("ID"),
                    Name = (string)device.Attribute("Name"),
                    Guid = (string)device.Attribute("Guid"),
                    Groups = ((string)device.Attribute("Groups") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
                });
                m_states[(string)device.Attribute("Guid")] = (bool?)device.Attribute("Online") ?? true ? EConnectionState.Online : EConnectionState.Offline;
            }
            foreach (XElement camera in root.Elements("Camera"))
            {
                m_states[(string)camera.Attribute("Guid")] = (bool)camera.Attribute("IsConnected") ? EConnectionState.Online : EConnectionState.Offline;
            }
            foreach (XElement adaptor in root.Elements("Adaptor"))
            {
                PropertyBag settings = new PropertyBag();
                foreach (XElement setting in adaptor.Elements("Setting"))
                {
                    settings.Add((string)setting.Attribute("Name"), Value(setting));
                }
                m_adaptors[(string)adaptor.Attribute("UniqueId")] = settings;
            }
            foreach (XElement setting in root.Elements("GeneralSetting"))
            {
                m_generalSettings.Add((string)setting.Attribute("Name"), Value(setting));
            }
            foreach (XElement workstation in root.Elements("Workstation"))
            {
                m_workstations.Add(new WorkstationData { Id = (int)workstation.Attribute("ID"), Name = (string)workstation.Attribute("Name"), ComputerName = (string)workstation.Attribute("ComputerName") });
            }
            foreach (XElement group in root.Elements("RecipientGroup"))
            {
                RecipientGroupData data = new RecipientGroupData { Id = (int)group.Attribute("ID"), Name = (string)group.Attribute("Name") };
                data.UserRecipientIds.AddRange(((string)group.Attribute("Users") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
                m_recipientGroups.Add(data);
            }
            foreach (XElement response in root.Elements("AlarmResponse"))
            {
                m_alarmResponses.Add(new AlarmResponse { ID = (int)response.Attribute("ID"), Name = (string)response.Attribute("Name") });
            }
            m_motionProvider = (int?)root.Element("MotionDetection")?.Attribute("Provider") ?? 0;
            foreach (XElement camera in root.Elements("Camera"))
            {
                m_tampering.Enabled[(int)camera.Attribute("ID")] = (bool?)camera.Attribute("Tampering") ?? false;
                m_tampering.Tampered[(int)camera.Attribute("ID")] = (bool?)camera.Attribute("Tampered") ?? false;
                m_cameraMotionProviders[(int)camera.Attribute("ID")] = m_motionProvider;
            }
            XElement timeServer = root.Element("TimeServer");
            m_timeServer = new NTPSettingsBO
            {
                ServerEnabled = (bool?)timeServer?.Attribute("Enabled") ?? false,
                ServerName = (string)timeServer?.Attribute("Name"),
                ServerPort = (int?)timeServer?.Attribute("Port"),
                TimeZone = (string)root.Attribute("Timezone"),
            };
            XElement multicast = root.Element("Multicast");
            m_multicast = new MulticastSettingsBO
            {
                Enabled = (bool?)multicast?.Attribute("Enabled") ?? false,
                StartAddress = (string)multicast?.Attribute("StartAddress"),
                StartPort = (int?)multicast?.Attribute("StartPort"),
                MaxStartPort = (int?)multicast?.Attribute("MaxStartPort"),
            };
            m_qosTag = (int?)root.Element("MediaPacketQoS")?.Attribute("Tag") ?? 0;
            m_site = new SiteEntity
            {
                Guid = (string)root.Attribute("Guid"),
                Name = _data.Name,
                VMSiteId = (int?)root.Attribute("VMSiteId") ?? 1,
                Timezone = (string)root.Attribute("Timezone"),
            };
            m_site.Premises.Country = (string)root.Attribute("Country") ?? string.Empty;
            m_site.Premises.City = (string)root.Attribute("City");
        }

        private static object Value(XElement _setting)
        {
            Type type = Type.GetType("System." + ((string)_setting.Attribute("Type") ?? "String"));
            return Convert.ChangeType((string)_setting.Attribute("Value"), type, CultureInfo.InvariantCulture);
        }

        /// <summary>The unique ID of the camera (the video input it is).</summary>
        private string CameraGuid(int _cameraID)
        {
            return (string)m_data.Root.Elements("Camera").First(c => (int)c.Attribute("ID") == _cameraID).Attribute("Guid");
        }

        private string MonitorGuid(int _monitorID)
        {
            return (string)m_data.Root.Elements("Monitor").First(c => (int)c.Attribute("ID") == _monitorID).Attribute("Guid");
        }

        private static string GroupNode(int? _groupID)
        {
            return (_groupID.HasValue ? GroupNodeOffset + _groupID.Value : CamerasRoot).ToString(CultureInfo.InvariantCulture);
        }

        #region ICamera

        /// <summary>The camera groups and cameras (all of them for an empty group ID).</summary>
        public DataObject[] GetCameraGroup(string _groupID)
        {
            lock (m_data)
            {
                List<DataObject> objects = new List<DataObject>();
                foreach (CameraGroupDC group in m_data.Groups)
                {
                    DataObject item = new DataObject { IsGroup = true, ID = GroupNode(group.GroupID), Name = group.Name };
                    item.ParentIDList.Add(GroupNode(group.ParentGroupID));
                    objects.Add(item);
                }
                foreach (var camera in m_data.Cameras)
                {
                    DataObject item = new DataObject { ID = camera.CameraID.ToString(CultureInfo.InvariantCulture), Name = camera.Name, GUID = CameraGuid(camera.CameraID), IsPTZ = camera.IsPtz };
                    foreach (KeyValuePair<int, int[]> group in m_data.GroupCameras.Where(g => g.Value.Contains(camera.CameraID)))
                    {
                        item.ParentIDList.Add(GroupNode(group.Key));
                    }
                    objects.Add(item);
                }
                return string.IsNullOrEmpty(_groupID) ? objects.ToArray()
                    : objects.Where(o => o.ID == _groupID || o.ParentIDList.Contains(_groupID)).ToArray();
            }
        }

        private int GroupID(long _node)
        {
            int id = (int)_node - GroupNodeOffset;
            if (!m_data.Groups.Any(g => g.GroupID == id))
            {
                throw new ArgumentException("No camera group is node " + _node + ".");
            }
            return id;
        }

        private int? ParentGroupID(long _node)
        {
            return _node == CamerasRoot ? (int?)null : GroupID(_node);
        }

        /// <summary>Makes a camera group in the parent group; its node ID. An empty name, or the name of a group beside it, is refused.</summary>
        public long AddCameraGroup(long _parentNodeId, string _nodeName)
        {
            lock (m_data)
            {
                int? parent = ParentGroupID(_parentNodeId);
                CheckGroupName(parent, _nodeName, null);
                int id = m_data.Groups.Select(g => g.GroupID).DefaultIfEmpty(0).Max() + 1;
                m_data.Groups.Add(new CameraGroupDC(id, parent, _nodeName, 0));
                m_data.GroupCameras[id] = new int[0];
                return GroupNodeOffset + id;
            }
        }

        private void CheckGroupName(int? _parent, string _name, int? _group)
        {
            if (string.IsNullOrWhiteSpace(_name))
            {
                throw new ArgumentException("A camera group needs a name.");
            }
            if (m_data.Groups.Any(g => g.ParentGroupID == _parent && g.GroupID != _group && string.Equals(g.Name, _name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ArgumentException("The group " + _name + " is already there.");
            }
        }

        /// <summary>Renames the camera group.</summary>
        public bool RenameCameraGroup(long _nodeId, string _nodeName)
        {
            lock (m_data)
            {
                CameraGroupDC group = m_data.Groups.First(g => g.GroupID == GroupID(_nodeId));
                CheckGroupName(group.ParentGroupID, _nodeName, group.GroupID);
                group.Name = _nodeName;
                return true;
            }
        }

        /// <summary>Moves the camera group to another parent; false when it was not in <paramref name="_currentParentNodeId"/>.</summary>
        public bool MoveCameraGroup(long _groupId, long _currentParentNodeId, long _newParentNodeId)
        {
            lock (m_data)
            {
                CameraGroupDC group = m_data.Groups.First(g => g.GroupID == GroupID(_groupId));
                if (group.ParentGroupID != ParentGroupID(_currentParentNodeId))
                {
                    return false;
                }
                group.ParentGroupID = ParentGroupID(_newParentNodeId);
                return true;
            }
        }

        /// <summary>Deletes the camera group and the groups in it; the cameras stay.</summary>
        public bool DeleteCameraGroup(long _nodeId)
        {
            lock (m_data)
            {
                int id = GroupID(_nodeId);
                foreach (CameraGroupDC child in m_data.Groups.Where(g => g.ParentGroupID == id).ToList())
                {
                    DeleteCameraGroup(GroupNodeOffset + child.GroupID);
                }
                m_data.Groups.RemoveAll(g => g.GroupID == id);
                m_data.GroupCameras.Remove(id);
                return true;
            }
        }

        /// <summary>Puts the camera in the group; false when it already is.</summary>
        public bool AddCameraToGroup(long _groupId, long _deviceId)
        {
            lock (m_data)
            {
                int id = GroupID(_groupId);
                if (!m_data.Cameras.Any(c => c.CameraID == _deviceId) || m_data.GroupCameras[id].Contains((int)_deviceId))
                {
                    return false;
                }
                m_data.GroupCameras[id] = m_data.GroupCameras[id].Concat(new[] { (int)_deviceId }).ToArray();
                return true;
            }
        }

        /// <summary>Takes the camera out of the group; false when it was not in it.</summary>
        public bool RemoveCameraFromGroup(long _groupId, long _deviceId)
        {
            lock (m_data)
            {
                int id = GroupID(_groupId);
                if (!m_data.GroupCameras[id].Contains((int)_deviceId))
                {
                    return false;
                }
                m_data.GroupCameras[id] = m_data.GroupCameras[id].Where(c => c != _deviceId).ToArray();
                return true;
            }
        }

        /// <summary>Renames the camera; an empty name, or the name of another camera, is refused.</summary>
        public bool RenameCamera(long _deviceId, string _deviceName)
        {
            lock (m_data)
            {
                if (string.IsNullOrWhiteSpace(_deviceName) || m_data.Cameras.Any(c => c.CameraID != _deviceId && string.Equals(c.Name, _deviceName, StringComparison.OrdinalIgnoreCase)))
                {
                    return false;
                }
                var camera = m_data.Cameras.FirstOrDefault(c => c.CameraID == _deviceId);
                if (camera == null)
                {
                    return false;
                }
                camera.Name = _deviceName;
                return true;
            }
        }

        /// <summary>Each camera's tampering state (Tampered or Normal), by its unique ID.</summary>
        public Hashtable GetCamerasTamperingState()
        {
            lock (m_tampering)
            {
                Hashtable states = new Hashtable();
                foreach (KeyValuePair<int, bool> camera in m_tampering.Tampered)
                {
                    states[CameraGuid(camera.Key)] = camera.Value ? StandardPropertyValues.CameraTampering.AlarmStatus.Tampered : StandardPropertyValues.CameraTampering.AlarmStatus.Normal;
                }
                return states;
            }
        }

        #endregion

        #region IMonitor, IEquipment

        /// <summary>The monitor groups (the site data's MonitorGroup elements, in the monitors' root; node 1000 + their ID) and the monitors in them.</summary>
        public DataObject[] GetMonitorGroup(string _groupID)
        {
            lock (m_data)
            {
                List<XElement> groups = m_data.Root.Elements("MonitorGroup").ToList();
                List<DataObject> objects = groups.Select(g =>
                {
                    DataObject item = new DataObject { IsGroup = true, ID = GroupNode((int)g.Attribute("ID")), Name = (string)g.Attribute("Name") };
                    item.ParentIDList.Add(MonitorsRoot.ToString(CultureInfo.InvariantCulture));
                    return item;
                }).ToList();
                objects.AddRange(m_data.Monitors.Select(m =>
                {
                    DataObject item = new DataObject { ID = m.MonitorID.ToString(CultureInfo.InvariantCulture), Name = m.Name, GUID = MonitorGuid(m.MonitorID) };
                    item.ParentIDList.AddRange(groups.Where(g => ((string)g.Attribute("Monitors")).Split(' ').Contains(item.ID)).Select(g => GroupNode((int)g.Attribute("ID"))).ToList());
                    return item;
                }));
                return objects.Where(o => string.IsNullOrEmpty(_groupID) || o.ParentIDList.Contains(_groupID)).ToArray();
            }
        }

        /// <summary>The screens (the site data's Screen elements: the video output that shows each and its monitors).</summary>
        public PropertyBag GetScreensList()
        {
            PropertyBag screens = new PropertyBag();
            foreach (XElement screen in m_data.Root.Elements("Screen"))
            {
                PropertyBag monitors = new PropertyBag();
                foreach (string monitor in ((string)screen.Attribute("Monitors")).Split(' '))
                {
                    PropertyBag item = new PropertyBag();
                    item.Add("MonitorID", int.Parse(monitor));
                    monitors.Add(monitor, item);
                }
                PropertyBag info = new PropertyBag();
                info.Add("ScreenID", (int)screen.Attribute("ID"));
                info.Add("ScreenName", (string)screen.Attribute("Name"));
                info.Add("VideoOutputGuid", (Guid)screen.Attribute("VideoOutput"));
                info.Add("Monitors", monitors);
                screens.Add((string)screen.Attribute("ID"), info);
            }
            return screens;
        }

        /// <summary>The devices, with the equipment groups they are in.</summary>
        public DataObject[] GetEquipmentGroup(string _groupID)
        {
            lock (m_devices)
            {
                return m_devices.Where(d => string.IsNullOrEmpty(_groupID) || d.Groups.Contains(_groupID)).Select(d =>
                {
                    DataObject item = new DataObject { ID = d.ID.ToString(CultureInfo.InvariantCulture), Name = d.Name, GUID = d.Guid };
                    item.ParentIDList.AddRange(d.Groups);
                    return item;
                }).ToArray();
            }
        }

        /// <summary>Renames the device; an empty name is refused.</summary>
        public bool RenameEquipment(long _deviceId, string _deviceName)
        {
            lock (m_devices)
            {
                Device device = m_devices.FirstOrDefault(d => d.ID == _deviceId);
                if (device == null || string.IsNullOrWhiteSpace(_deviceName))
                {
                    return false;
                }
                device.Name = _deviceName;
                return true;
            }
        }

        /// <summary>Puts the device in the equipment group; false when it already is.</summary>
        public bool AddEquipmentToGroup(long _groupId, long _deviceId)
        {
            lock (m_devices)
            {
                Device device = m_devices.FirstOrDefault(d => d.ID == _deviceId);
                string group = _groupId.ToString(CultureInfo.InvariantCulture);
                if (device == null || device.Groups.Contains(group))
                {
                    return false;
                }
                device.Groups.Add(group);
                return true;
            }
        }

        /// <summary>Takes the device out of the equipment group; false when it was not in it.</summary>
        public bool RemoveEquipmentFromGroup(long _groupId, long _deviceId)
        {
            lock (m_devices)
            {
                Device device = m_devices.FirstOrDefault(d => d.ID == _deviceId);
                return device != null && device.Groups.Remove(_groupId.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>The alarm monitor groups (the site data's AlarmMonitorGroup elements) with their monitors.</summary>
        public List<VMAlarmMonitorGroup> GetAlarmMonitorGroups()
        {
            lock (m_data)
            {
                return m_data.Root.Elements("AlarmMonitorGroup").Select(g =>
                {
                    VMAlarmMonitorGroup group = new VMAlarmMonitorGroup((int)g.Attribute("ID"), (string)g.Attribute("Name"), (string)g.Attribute("Description"), 0);
                    List<string> monitors = ((string)g.Attribute("Monitors") ?? string.Empty).Split(' ').ToList();
                    group.Monitors.AddRange(m_data.Monitors.Where(m => monitors.Contains(m.MonitorID.ToString(CultureInfo.InvariantCulture)))
                        .Select(m => new VMMonitorInfo { DbId = m.MonitorID, Name = m.Name }));
                    return group;
                }).ToList();
            }
        }

        #endregion

        #region IBusinessLogicDal: recorders, new devices

        private static DataTable Query(string _sql)
        {
            DataAccessBase db = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            return db.CallReader(new DataSet(), _sql, new ArrayList()).Tables[0];
        }

        /// <summary>The recorders' dual recording groups (the site data's RecorderGroup elements): the recorders of each.</summary>
        public Dictionary<int, int[]> GetAllRecorderGroups()
        {
            return m_data.Root.Elements("RecorderGroup").ToDictionary(g => (int)g.Attribute("ID"),
                g => ((string)g.Attribute("Recorders")).Split(' ').Select(int.Parse).ToArray());
        }

        /// <summary>The site database's recorders, with their dual recording group and the cameras a recorder may take.</summary>
        public List<RecorderInfo> GetRecorders()
        {
            Dictionary<int, int[]> groups = GetAllRecorderGroups();
            return Query("SELECT recid, recname FROM recorders ORDER BY recid").Rows.Cast<DataRow>().Select(r => new RecorderInfo
            {
                RecorderId = (int)r[0], Name = (string)r[1], MaxCameras = (int)m_generalSettings["MaxCamerasPerRecorder"],
                GroupId = groups.Where(g => g.Value.Contains((int)r[0])).Select(g => (int?)g.Key).FirstOrDefault(),
            }).ToList();
        }

        /// <summary>The cameras with the recorders that record them (the site database's camerarecorders).</summary>
        public List<CameraRecorderInfo> GetCameras()
        {
            DataRow[] assignments = Query("SELECT camid, recid FROM camerarecorders").Rows.Cast<DataRow>().ToArray();
            lock (m_data)
            {
                return m_data.Cameras.Select(c => new CameraRecorderInfo
                {
                    CameraId = c.CameraID, CameraGuid = new Guid(CameraGuid(c.CameraID)), Name = c.Name,
                    RecorderIds = assignments.Where(a => (int)a[0] == c.CameraID).Select(a => (int)a[1]).ToList(),
                }).ToList();
            }
        }

        /// <summary>The firmware of the devices (the Device elements' Firmware and RecommendedFirmware), by their unique IDs.</summary>
        public Hashtable GetDevicesFirmwareVersions()
        {
            Hashtable versions = new Hashtable();
            foreach (XElement device in m_data.Root.Elements("Device"))
            {
                string firmware = (string)device.Attribute("Firmware"), recommended = (string)device.Attribute("RecommendedFirmware") ?? firmware;
                versions[(string)device.Attribute("Guid")] = new FirmwareInfo(firmware, firmware != recommended, false, recommended);
            }
            return versions;
        }

        /// <summary>The devices discovered and not yet added (the site data's NewDevice elements).</summary>
        public List<DeviceMetaDataSlim> GetNewDevicesMetaData()
        {
            return m_data.Root.Elements("NewDevice").Select(d => new DeviceMetaDataSlim(new DiscoveryInfoSlim
            {
                DiscoveryUniqueID = (string)d.Attribute("DiscoveryUniqueId"), IPAddress = (string)d.Attribute("IPAddress"), AdaptorGeneratorId = (string)d.Attribute("Adaptor"),
            }) { Device = { FriendlyName = (string)d.Attribute("Name") } }).ToList();
        }

        #endregion

        #region Settings, audit, sites, states

        /// <summary>The general settings asked for that the site has.</summary>
        public PropertyBag GetGeneralSettings(StringList _settings)
        {
            PropertyBag bag = new PropertyBag();
            foreach (string name in _settings)
            {
                if (m_generalSettings.ContainsKey(name))
                {
                    bag.Add(name, m_generalSettings[name]);
                }
            }
            return bag;
        }

        private readonly SMTPSettingsBO m_smtp = new SMTPSettingsBO();
        private readonly int[] m_striding = { 1, 4, 120, 1, 4 };

        /// <summary>The mail server.</summary>
        public SMTPSettingsBO GetSMTPSettings()
        {
            lock (m_smtp)
            {
                return new SMTPSettingsBO { ServerName = m_smtp.ServerName, ServerPort = m_smtp.ServerPort, EmailAddressFrom = m_smtp.EmailAddressFrom };
            }
        }

        /// <summary>Saves the mail server's values the settings carry (the others stay).</summary>
        public void SetSMTPSettings(SMTPSettingsBO _settings)
        {
            lock (m_smtp)
            {
                m_smtp.ServerName = _settings.ServerName ?? m_smtp.ServerName;
                m_smtp.ServerPort = _settings.ServerPort ?? m_smtp.ServerPort;
                m_smtp.EmailAddressFrom = _settings.EmailAddressFrom ?? m_smtp.EmailAddressFrom;
            }
        }

        /// <summary>The playback striding speed and frame rate.</summary>
        public void GetStridingParameters(out int _strideThreshold, out int _strideModeMaxFPS)
        {
            lock (m_striding) { _strideThreshold = m_striding[0]; _strideModeMaxFPS = m_striding[1]; }
        }

        /// <summary>Sets the playback striding speed and frame rate.</summary>
        public void SetStridingParameters(int _strideThreshold, int _strideModeMaxFPS)
        {
            lock (m_striding) { m_striding[0] = _strideThreshold; m_striding[1] = _strideModeMaxFPS; }
        }

        /// <summary>The striding of the cameras above the resolution threshold.</summary>
        public void GetStridingParametersHighRes(out int _resolutionThreshold, out int _strideThresholdHighRes, out int _strideModeMaxFPSHighRes)
        {
            lock (m_striding) { _resolutionThreshold = m_striding[2]; _strideThresholdHighRes = m_striding[3]; _strideModeMaxFPSHighRes = m_striding[4]; }
        }

        /// <summary>Sets the striding of the cameras above the resolution threshold.</summary>
        public void SetStridingParametersHighRes(int _resolutionThreshold, int _strideThresholdHighRes, int _strideModeMaxFPSHighRes)
        {
            lock (m_striding) { m_striding[2] = _resolutionThreshold; m_striding[3] = _strideThresholdHighRes; m_striding[4] = _strideModeMaxFPSHighRes; }
        }

        /// <summary>Writes the message to the audit trail.</summary>
        public void Audit(ExtendedMessageInfo _msg)
        {
            lock (AuditTrail)
            {
                AuditTrail.Add(_msg.Message);
            }
        }

        /// <summary>The site (the stand-in serves one).</summary>
        public List<SiteInfo> GetAllSites()
        {
            return new List<SiteInfo> { new SiteInfo { Guid = new Guid(m_site.Guid), Name = m_site.Name } };
        }

        /// <summary>The connection state of the cameras and devices.</summary>
        public Dictionary<string, EConnectionState> GetServiceStatusList()
        {
            lock (m_states)
            {
                return new Dictionary<string, EConnectionState>(m_states);
            }
        }

        /// <summary>The current site.</summary>
        public SiteEntity GetCurrentSite()
        {
            lock (m_site)
            {
                SiteEntity site = new SiteEntity { Guid = m_site.Guid, VMSiteId = m_site.VMSiteId, MultiSiteMembership = MultiSiteServer.Copy(m_site.MultiSiteMembership) };
                CopyDetails(m_site, site);
                return site;
            }
        }

        /// <summary>Saves the current site's name, premises, time zone, notes, virtual matrix ID and membership settings; a site without a name, or another site, is refused.</summary>
        public MultiSiteError UpdateCurrentSite(SiteEntity _site)
        {
            if (_site == null || string.IsNullOrWhiteSpace(_site.Name))
            {
                return MultiSiteError.InvalidParameters;
            }
            lock (m_site)
            {
                if (!string.Equals(_site.Guid, m_site.Guid, StringComparison.OrdinalIgnoreCase))
                {
                    return MultiSiteError.InvalidSiteId;
                }
                CopyDetails(_site, m_site);
                KeepMembership(_site);
                m_data.Name = _site.Name;
                return MultiSiteError.None;
            }
        }

        /// <summary>Copies the site's name, place, time zone and notes.</summary>
        private static void CopyDetails(BasicSiteEntity _from, BasicSiteEntity _to)
        {
            _to.Name = _from.Name;
            _to.Timezone = _from.Timezone;
            _to.CustomInfo = _from.CustomInfo;
            _to.Premises = new SitePremises
            {
                Address = _from.Premises.Address, City = _from.Premises.City, State = _from.Premises.State, Country = _from.Premises.Country,
                ZipCode = _from.Premises.ZipCode, Latitude = _from.Premises.Latitude, Longitude = _from.Premises.Longitude,
            };
        }

        /// <summary>The text encrypted with the site's key (derived from its unique ID), as base 64.</summary>
        public string EncryptString(string _text)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(m_site.Guid));
                aes.IV = new byte[16];
                byte[] plain = Encoding.UTF8.GetBytes(_text ?? string.Empty);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }

        #endregion

        #region ISystemGlobalSettings: camera tampering and motion detection

        /// <summary>The camera tampering settings of new cameras (the site database's row).</summary>
        public CameraTamperingSettingsDS GetCameraTamperingSettings()
        {
            DataAccessBase db = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            return (CameraTamperingSettingsDS)db.CallReader(new CameraTamperingSettingsDS(),
                "SELECT defaultscheduleidfornewdevices AS \"DefaultScheduleIdForNewDevices\", defaultstatefornewdevices AS \"DefaultStateForNewDevices\" FROM cameratamperingsettings",
                new ArrayList());
        }

        /// <summary>Saves the camera tampering settings of new cameras (the first row) in the site database; settings without a row are refused.</summary>
        public void SetCameraTamperingSettings(CameraTamperingSettingsDS _settings)
        {
            if (_settings == null || _settings.CameraTamperingSettings.Count == 0)
            {
                throw new ArgumentException("The camera tampering settings have no row.");
            }
            DataAccessBase db = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            db.CallWriter("UPDATE cameratamperingsettings SET defaultscheduleidfornewdevices = @schedule, defaultstatefornewdevices = @state", new ArrayList
            {
                new SyravexSqlParameter("@schedule", _settings.CameraTamperingSettings[0].DefaultScheduleIdForNewDevices),
                new SyravexSqlParameter("@state", _settings.CameraTamperingSettings[0].DefaultStateForNewDevices),
            });
        }

        /// <summary>
        /// Starts the job that turns every camera's tampering detection on, under the default
        /// coverage of new cameras for a camera that has none or when <paramref name="_overrideCoverage"/>;
        /// false while another job runs.
        /// </summary>
        public bool EnableTamperingOnAllCameras(bool _overrideCoverage)
        {
            CameraTamperingSettingsDS settings = GetCameraTamperingSettings();
            int coverage = settings.CameraTamperingSettings.Count == 0 ? -1 : settings.CameraTamperingSettings[0].DefaultScheduleIdForNewDevices;
            return StartTamperingJob(id =>
            {
                m_tampering.Enabled[id] = true;
                if (_overrideCoverage || !m_tampering.Coverage.ContainsKey(id))
                {
                    m_tampering.Coverage[id] = coverage;
                }
            });
        }

        /// <summary>Starts the job that turns every camera's tampering detection off; false while another job runs.</summary>
        public bool DisableTamperingOnAllCameras()
        {
            return StartTamperingJob(id => m_tampering.Enabled[id] = false);
        }

        /// <summary>Starts the job that resets every camera's tampering state (it keeps its detection); false while another job runs.</summary>
        public bool ResetTamperingStateOnAllCameras()
        {
            return StartTamperingJob(id => m_tampering.Tampered[id] = false);
        }

        /// <summary>
        /// Runs <paramref name="_change"/> on each camera in turn, one step of the job each: a
        /// camera that is not connected cannot be reached and is listed among the job's errors.
        /// </summary>
        private bool StartTamperingJob(Action<int> _change)
        {
            lock (m_tampering)
            {
                if (m_tampering.Job != null)
                {
                    return false;
                }
                List<KeyValuePair<int, bool>> cameras;
                lock (m_data)
                {
                    cameras = m_data.Cameras.Select(c => new KeyValuePair<int, bool>(c.CameraID, c.IsConnected)).ToList();
                }
                m_tampering.Cancel = false;
                m_tampering.Progress = 0;
                m_tampering.Maximum = cameras.Count;
                m_tampering.Errors.Clear();
                m_tampering.Job = new Thread(() =>
                {
                    foreach (KeyValuePair<int, bool> camera in cameras)
                    {
                        Thread.Sleep(TamperingStepTime);
                        lock (m_tampering)
                        {
                            if (m_tampering.Cancel)
                            {
                                break;
                            }
                            if (camera.Value)
                            {
                                _change(camera.Key);
                            }
                            else
                            {
                                m_tampering.Errors.Add(CameraGuid(camera.Key));
                            }
                            m_tampering.Progress++;
                        }
                    }
                    lock (m_tampering)
                    {
                        m_tampering.Job = null;
                    }
                }) { IsBackground = true };
                m_tampering.Job.Start();
                return true;
            }
        }

        /// <summary>True while a camera tampering job runs.</summary>
        public bool ApplyingCameraTamperingGlobalSettings()
        {
            lock (m_tampering)
            {
                return m_tampering.Job != null;
            }
        }

        /// <summary>Stops the running camera tampering job before its next camera.</summary>
        public void CancelCameraTamperingGlobalSettings()
        {
            lock (m_tampering)
            {
                m_tampering.Cancel = true;
            }
        }

        /// <summary>The cameras the last camera tampering job went through, out of all of them.</summary>
        public void GetCameraTamperingGlobalSettingsJobStatus(ref int _progress, ref int _maximum)
        {
            lock (m_tampering)
            {
                _progress = m_tampering.Progress;
                _maximum = m_tampering.Maximum;
            }
        }

        /// <summary>The unique IDs of the cameras the last camera tampering job could not reach.</summary>
        public StringList GetCameraTamperingErrorServicesId()
        {
            lock (m_tampering)
            {
                return new StringList(m_tampering.Errors);
            }
        }

        /// <summary>Where motion is detected (one row).</summary>
        public GlobalMotionDetectionSettingsDS GetMotionDetectionSettings()
        {
            lock (m_cameraMotionProviders)
            {
                GlobalMotionDetectionSettingsDS settings = new GlobalMotionDetectionSettingsDS();
                settings.GlobalMotionDetectionSettings.Rows.Add(m_motionProvider);
                return settings;
            }
        }

        /// <summary>Saves where motion is detected (the first row); settings without a row are refused.</summary>
        public void SetMotionDetectionSettings(GlobalMotionDetectionSettingsDS _settings)
        {
            if (_settings == null || _settings.GlobalMotionDetectionSettings.Rows.Count == 0)
            {
                throw new ArgumentException("The motion detection settings have no row.");
            }
            lock (m_cameraMotionProviders)
            {
                m_motionProvider = _settings.GlobalMotionDetectionSettings[0].MotionProvider;
            }
        }

        /// <summary>Makes every camera detect motion where <paramref name="_motionProvider"/> says (0 on the recorders, otherwise on the devices).</summary>
        public void OverrideMotionDetection(int _motionProvider)
        {
            lock (m_cameraMotionProviders)
            {
                foreach (int camera in m_cameraMotionProviders.Keys.ToList())
                {
                    m_cameraMotionProviders[camera] = _motionProvider;
                }
            }
        }

        #endregion

        #region ISystemGlobalSettings: video standard, time server, multicast, media packet QoS

        /// <summary>The video standard (the site database's current video format).</summary>
        public string GetSystemVideoStandard()
        {
            DataAccessBase db = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            DataSet formats = db.CallReader(new DataSet(), "SELECT formatname FROM videoformats WHERE iscurrent", new ArrayList());
            return formats.Tables[0].Rows.Count == 0 ? string.Empty : (string)formats.Tables[0].Rows[0][0];
        }

        /// <summary>
        /// Makes the video format of that name the current one: Failed for a format the site does
        /// not have; OfflineDevices when a device is offline (it takes the change when it is back).
        /// </summary>
        public SetSystemVideoStandardResults SetSystemVideoStandard(string _videoStandard)
        {
            DataAccessBase db = new DataAccessBase(Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken());
            DataSet formats = db.CallReader(new DataSet(), "SELECT formatid FROM videoformats WHERE formatname = @name",
                new ArrayList { new SyravexSqlParameter("@name", _videoStandard ?? string.Empty) });
            if (formats.Tables[0].Rows.Count == 0)
            {
                return SetSystemVideoStandardResults.Failed;
            }
            db.CallWriter("UPDATE videoformats SET iscurrent = (formatname = @name)", new ArrayList { new SyravexSqlParameter("@name", _videoStandard) });
            lock (m_states)
            {
                return m_devices.Any(d => m_states[d.Guid] != EConnectionState.Online) ? SetSystemVideoStandardResults.OfflineDevices : SetSystemVideoStandardResults.Success;
            }
        }

        /// <summary>The time server and the system's time zone, with the time zones to choose from.</summary>
        public NTPSettingsBO GetNTPSettings()
        {
            lock (m_timeServer)
            {
                return new NTPSettingsBO
                {
                    ServerEnabled = m_timeServer.ServerEnabled, ServerName = m_timeServer.ServerName, ServerPort = m_timeServer.ServerPort, TimeZone = m_timeServer.TimeZone,
                    TimeZoneList = TimeZoneInfo.GetSystemTimeZones().Select(z => z.Id).Concat(new[] { m_timeServer.TimeZone }).Where(z => z != null).Distinct().ToDictionary(z => z, z => z),
                };
            }
        }

        /// <summary>Saves the time server's values the settings carry (the others stay).</summary>
        public void SetNTPSettings(NTPSettingsBO _settings)
        {
            lock (m_timeServer)
            {
                m_timeServer.ServerEnabled = _settings.ServerEnabled ?? m_timeServer.ServerEnabled;
                m_timeServer.ServerName = _settings.ServerName ?? m_timeServer.ServerName;
                m_timeServer.ServerPort = _settings.ServerPort ?? m_timeServer.ServerPort;
                m_timeServer.TimeZone = _settings.TimeZone ?? m_timeServer.TimeZone;
            }
        }

        /// <summary>The multicast settings.</summary>
        public MulticastSettingsBO GetMulticastSettings()
        {
            lock (m_multicast)
            {
                return new MulticastSettingsBO { Enabled = m_multicast.Enabled, StartAddress = m_multicast.StartAddress, StartPort = m_multicast.StartPort, MaxStartPort = m_multicast.MaxStartPort };
            }
        }

        /// <summary>Saves the multicast values the settings carry (the others stay); a first port above the highest allowed is refused.</summary>
        public void SetMulticastSettings(MulticastSettingsBO _settings)
        {
            lock (m_multicast)
            {
                if (_settings.StartPort > m_multicast.MaxStartPort)
                {
                    throw new ArgumentException("The first multicast port is above " + m_multicast.MaxStartPort + ".");
                }
                m_multicast.Enabled = _settings.Enabled ?? m_multicast.Enabled;
                m_multicast.StartAddress = _settings.StartAddress ?? m_multicast.StartAddress;
                m_multicast.StartPort = _settings.StartPort ?? m_multicast.StartPort;
            }
        }

        /// <summary>The QoS tag of the media packets.</summary>
        public int GetMediaPacketQoSTag()
        {
            lock (m_multicast)
            {
                return m_qosTag;
            }
        }

        /// <summary>Sets the QoS tag of the media packets.</summary>
        public void SetMediaPacketQoSTag(int _tag)
        {
            lock (m_multicast)
            {
                m_qosTag = _tag;
            }
        }

        #endregion

        #region IEventManager

        /// <summary>The workstations.</summary>
        public List<WorkstationData> GetAllWorkstations()
        {
            lock (m_workstations)
            {
                return m_workstations.ToList();
            }
        }

        /// <summary>The alarms' recipient groups.</summary>
        public List<RecipientGroupData> GetAllRecipientGroups()
        {
            lock (m_recipientGroups)
            {
                return m_recipientGroups.ToList();
            }
        }

        /// <summary>Keeps the workstation in its place (a new one, of ID 0, gets the next ID); returns it as kept.</summary>
        public WorkstationData Save(WorkstationData _workstation)
        {
            lock (m_workstations)
            {
                return Keep(m_workstations, _workstation, w => w.Id, (w, id) => w.Id = id);
            }
        }

        /// <summary>Keeps the recipient group in its place (a new one, of ID 0, gets the next ID); returns it as kept.</summary>
        public RecipientGroupData Save(RecipientGroupData _recipientGroup)
        {
            lock (m_recipientGroups)
            {
                return Keep(m_recipientGroups, _recipientGroup, g => g.Id, (g, id) => g.Id = id);
            }
        }

        private static T Keep<T>(List<T> _list, T _item, Func<T, int> _id, Action<T, int> _setId)
        {
            if (_id(_item) <= 0)
                _setId(_item, _list.Select(_id).DefaultIfEmpty().Max() + 1);
            int index = _list.FindIndex(i => _id(i) == _id(_item));
            if (index < 0)
                _list.Add(_item);
            else
                _list[index] = _item;
            return _item;
        }

        /// <summary>The IDs and names of the alarm responses.</summary>
        public List<AlarmResponse> GetAllAlarmResponseNames()
        {
            lock (m_alarmResponses)
            {
                return m_alarmResponses.ToList();
            }
        }

        /// <summary>The scenarios (the site data's Scenario elements) that run on the schedule.</summary>
        public List<Scenario> GetScheduleUsage(int _scheduleId)
        {
            return m_data.Root.Elements("Scenario").Where(e => ((string)e.Attribute("Schedules")).Split(' ').Contains(_scheduleId.ToString(CultureInfo.InvariantCulture)))
                .Select(e => new Scenario { ID = (int)e.Attribute("ID"), Name = (string)e.Attribute("Name"), IsActive = (bool)e.Attribute("Active") }).ToList();
        }

        #endregion

        #region IVirtualMatrixConnectorManager

        /// <summary>The virtual matrix configuration: the matrix numbers of the site's tours and salvos (their IDs) by their database IDs.</summary>
        public PropertyBag GetVMConfiguration()
        {
            PropertyBag configuration = new PropertyBag();
            configuration.Add("SequencesBag", MatrixNumbers("Tour", "Sequence"));
            configuration.Add("SalvosBag", MatrixNumbers("Salvo", "Salvo"));
            PropertyBag global = new PropertyBag();
            global.Add("VirtualMatrixConfiguration", configuration);
            return global;
        }

        private PropertyBag MatrixNumbers(string _element, string _prefix)
        {
            PropertyBag numbers = new PropertyBag();
            foreach (XElement item in m_data.Root.Elements(_element))
            {
                PropertyBag number = new PropertyBag();
                number.Add(_prefix + "Internal", (int)item.Attribute("ID"));
                number.Add(_prefix + "Assignable", (int)item.Attribute("ID"));
                numbers.Add((string)item.Attribute("ID"), number);
            }
            return numbers;
        }

        #endregion

        #region IAdaptorService

        /// <summary>The settings of the adaptor; null for an unknown adaptor.</summary>
        public PropertyBag GetAdaptorProperties(string _adaptorId)
        {
            lock (m_adaptors)
            {
                PropertyBag settings;
                return m_adaptors.TryGetValue(_adaptorId, out settings) ? (PropertyBag)settings.Clone() : null;
            }
        }

        /// <summary>
        /// Saves the adaptor's settings it knows, all or none: a value that is not of the setting's
        /// type, or a discovery port outside 1 to 65535, is refused.
        /// </summary>
        public bool SetAdaptorProperties(string _adaptorId, PropertyBag _properties)
        {
            lock (m_adaptors)
            {
                PropertyBag settings;
                if (_properties == null || !m_adaptors.TryGetValue(_adaptorId, out settings))
                {
                    return false;
                }
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in _properties)
                {
                    string name = (string)entry.Key;
                    if (!settings.ContainsKey(name))
                    {
                        continue;
                    }
                    try
                    {
                        values[name] = Convert.ChangeType(entry.Value, settings[name].GetType(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    if (name == "DiscoveryPort" && ((int)values[name] < 1 || (int)values[name] > 65535))
                    {
                        return false;
                    }
                }
                foreach (KeyValuePair<string, object> value in values)
                {
                    settings[value.Key] = value.Value;
                }
                return true;
            }
        }

        #endregion
    }
}

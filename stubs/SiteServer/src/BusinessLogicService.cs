// Stand-in for the site's server: the business logic service the control center reaches by
// remoting ("BusinessLogicService"): the cameras, monitors and devices of the logical and physical
// trees, the general settings, the audit trail, the current site, the adaptors' settings, the
// services' connection states, the event manager's workstations, recipient groups and alarm
// responses, and the system's global settings (mail and time servers, multicast, playback striding,
// video standard, kept while it runs), over the site data (its Camera, Group, Monitor, Device, Adaptor, GeneralSetting,
// Workstation, RecipientGroup, AlarmResponse elements and the Site's own attributes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Resources;
using CameraGroupDC = Syravex.VideoSolutions.Business.Client.WCF.DataObjectDCs.CameraGroupDC;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>
    /// The business logic service's answers. The logical tree's nodes: the cameras' root is node 2
    /// and the monitors' root node 3; a camera group of the site data is node 1000 + its ID.
    /// </summary>
    public class BusinessLogicService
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

        #endregion

        #region IMonitor, IEquipment

        /// <summary>The monitors (they are all in the monitors' root).</summary>
        public DataObject[] GetMonitorGroup(string _groupID)
        {
            lock (m_data)
            {
                return m_data.Monitors.Select(m =>
                {
                    DataObject item = new DataObject { ID = m.MonitorID.ToString(CultureInfo.InvariantCulture), Name = m.Name, GUID = MonitorGuid(m.MonitorID) };
                    item.ParentIDList.Add(MonitorsRoot.ToString(CultureInfo.InvariantCulture));
                    return item;
                }).Where(o => string.IsNullOrEmpty(_groupID) || o.ParentIDList.Contains(_groupID)).ToArray();
            }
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

        private readonly NTPSettingsBO m_ntp = new NTPSettingsBO();
        private readonly MulticastSettingsBO m_multicast = new MulticastSettingsBO();
        private string m_videoStandard;

        /// <summary>The site's video standard (the site data's VideoStandard attribute until one is set).</summary>
        public string GetSystemVideoStandard()
        {
            lock (m_ntp) { return m_videoStandard ?? (string)m_data.Root.Attribute("VideoStandard"); }
        }

        /// <summary>Sets the site's video standard.</summary>
        public SetSystemVideoStandardResults SetSystemVideoStandard(string _videoStandard)
        {
            lock (m_ntp) { m_videoStandard = _videoStandard; }
            return SetSystemVideoStandardResults.Success;
        }

        /// <summary>The time server, the site's time zone (until one is set) and the time zones of this machine.</summary>
        public NTPSettingsBO GetNTPSettings()
        {
            lock (m_ntp)
            {
                return new NTPSettingsBO
                {
                    ServerEnabled = m_ntp.ServerEnabled, ServerName = m_ntp.ServerName, ServerPort = m_ntp.ServerPort, TimeZone = m_ntp.TimeZone ?? m_site.Timezone,
                    TimeZoneList = TimeZoneInfo.GetSystemTimeZones().ToDictionary(z => z.Id, z => z.Id),
                };
            }
        }

        /// <summary>Saves the time server's values the settings carry (the others stay).</summary>
        public void SetNTPSettings(NTPSettingsBO _settings)
        {
            lock (m_ntp)
            {
                m_ntp.ServerEnabled = _settings.ServerEnabled ?? m_ntp.ServerEnabled;
                m_ntp.ServerName = _settings.ServerName ?? m_ntp.ServerName;
                m_ntp.ServerPort = _settings.ServerPort ?? m_ntp.ServerPort;
                m_ntp.TimeZone = _settings.TimeZone ?? m_ntp.TimeZone;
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

        /// <summary>Saves the multicast values the settings carry (the others stay).</summary>
        public void SetMulticastSettings(MulticastSettingsBO _settings)
        {
            lock (m_multicast)
            {
                m_multicast.Enabled = _settings.Enabled ?? m_multicast.Enabled;
                m_multicast.StartAddress = _settings.StartAddress ?? m_multicast.StartAddress;
                m_multicast.StartPort = _settings.StartPort ?? m_multicast.StartPort;
            }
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
                SiteEntity site = new SiteEntity { Guid = m_site.Guid, VMSiteId = m_site.VMSiteId };
                CopyDetails(m_site, site);
                return site;
            }
        }

        /// <summary>Saves the current site's name, premises, time zone and notes; a site without a name, or another site, is refused.</summary>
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
                m_data.Name = _site.Name;
                return MultiSiteError.None;
            }
        }

        /// <summary>Copies the site's name, place, time zone and notes.</summary>
        private static void CopyDetails(SiteEntity _from, SiteEntity _to)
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

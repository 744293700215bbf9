using System;
using System.Globalization;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Syravex.Video.Data.DataAccess;
using Syravex.Video.Data.TypedDataSet;
using Syravex.Video.Internal;
using Syravex.VideoSolutions.ControlCenter.Shared;

namespace Syravex.VideoSolutions.ControlCenter.DataAccesslayer
{
    /// <summary>
    /// The control center's access to the site's database, through the data access layer's data
    /// managers: recorders, computers, devices, equipment groups, ESMs, schedules, tours and
    /// salvos. The database is the one of <see cref="Token"/>.
    /// </summary>
    public class VulcanSdkDalManager
    {
        private static readonly object s_lock = new object();
        private static VulcanSdkDalManager s_instance;
        private ISecurityToken m_token;

        /// <summary>The manager, made on first use.</summary>
        public static VulcanSdkDalManager Instance
        {
            get
            {
                lock (s_lock)
                {
                    return s_instance ?? (s_instance = new VulcanSdkDalManager());
                }
            }
        }

        /// <summary>
        /// The token the database is reached with. Unless set, it is made from the configuration's
        /// connection string "SiteDatabase" (its provider name is the server type, "PostgreSQL" or
        /// "SQL Server") for the user the control center is connected as; without one, from the
        /// site's database setting that the site's services read (the registry value DBConnect).
        /// </summary>
        public ISecurityToken Token
        {
            get
            {
                lock (s_lock)
                {
                    if (m_token == null)
                    {
                        ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["SiteDatabase"];
                        if (settings != null)
                        {
                            m_token = new Token(NextivaSDKConnector.Username, Environment.MachineName, "ControlCenter", Video.Internal.Token.SystemSid,
                                settings.ConnectionString, string.IsNullOrEmpty(settings.ProviderName) ? "SQL Server" : settings.ProviderName);
                        }
                        else
                        {
                            // The site's database setting, as the site's services read it.
                            Token site = (Token)Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
                            m_token = new Token(NextivaSDKConnector.Username, Environment.MachineName, "ControlCenter", Video.Internal.Token.SystemSid,
                                site.DBConnectionString, site.DatabaseServerType);
                        }
                    }
                    return m_token;
                }
            }
            set
            {
                lock (s_lock)
                {
                    m_token = value;
                }
            }
        }

        private DevicesDM Devices { get { return new DevicesDM(Token); } }
        private EsmDM Esms { get { return new EsmDM(Token); } }
        private SchedulesDM Schedules { get { return new SchedulesDM(Token); } }
        private ToursDM Tours { get { return new ToursDM(Token); } }

        #region Recorders, computers, devices

        /// <summary>The recorders.</summary>
        public RecordersDS GetAllRecorders() { return Devices.GetAllRecorders(); }

        /// <summary>The disks of the recorder.</summary>
        public RecorderStorageDS GetRecorderStorage(int recorderId) { return Devices.GetRecorderStorage(recorderId); }

        /// <summary>Assigns the recorder to the ESM (none for null).</summary>
        public bool SetRecorderServer(int recorderId, int? serverId) { return Devices.SetRecorderServer(recorderId, serverId); }

        /// <summary>The failover group of the recorder; -1 for none.</summary>
        public int GetRecorderFailOverGroupID(int recorderId) { return Devices.GetRecorderFailOverGroupID(recorderId); }

        /// <summary>True when the recorder's cameras may fail over to another recorder.</summary>
        public bool RecorderAllowsFailOver(int recorderId) { return Devices.RecorderAllowsFailOver(recorderId); }

        /// <summary>Makes an equipment group in the parent group; its ID.</summary>
        public long AddEquipmentGroup(long parentId, string name) { return Devices.AddEquipmentGroup(parentId, name); }

        /// <summary>Moves the equipment group from its parent to another.</summary>
        public bool MoveEquipmentGroup(long groupId, long currentParentId, long newParentId) { return Devices.MoveEquipmentGroup(groupId, currentParentId, newParentId); }

        /// <summary>Deletes the equipment group and the groups in it.</summary>
        public bool DeleteEquipmentGroup(long groupId) { return Devices.DeleteEquipmentGroup(groupId); }

        /// <summary>Renames the equipment group.</summary>
        public bool RenameEquipmentGroup(long groupId, string name) { return Devices.RenameEquipmentGroup(groupId, name); }

        /// <summary>Deletes the recorder; false when there was none.</summary>
        public bool DeleteRecorder(int recorderId) { return Devices.DeleteRecorder(recorderId); }

        /// <summary>True when cameras record on the recorder.</summary>
        public bool RecorderHasAssignedCameras(int recorderId) { return Devices.RecorderHasAssignedCameras(recorderId); }

        /// <summary>The cameras recording on the recorder.</summary>
        public DataSet GetCamerasForRecorder(int recorderId) { return Devices.GetCamerasForRecorder(recorderId); }

        /// <summary>The recorders each camera records on, by camera ID.</summary>
        public Dictionary<int, List<int>> GetCameraToRecorderAssociations() { return Devices.GetCameraToRecorderAssociations(); }

        /// <summary>The settings of the recorder.</summary>
        public RecorderSettingsDS GetRecorderSettings(int recorderId) { return Devices.GetRecorderSettings(recorderId); }

        /// <summary>The global recording settings.</summary>
        public GlobalSettingsDS GetGlobalSettings() { return Devices.GetGlobalSettings(); }

        /// <summary>The global setting <paramref name="name"/>; throws when the site has none of that name.</summary>
        public string GetGlobalSetting(string name)
        {
            foreach (GlobalSettingsDS.GlobalSettingsRow row in Devices.GetGlobalSettings().GlobalSettings)
            {
                if (string.Equals(row.SettingName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return row.IsNull("SettingValue") ? null : row.SettingValue;
                }
            }
            throw new KeyNotFoundException("The site has no global setting " + name + ".");
        }

        /// <summary>Sets the global setting <paramref name="name"/>.</summary>
        public void SetGlobalSetting(string name, string value) { Devices.SetGlobalSetting(name, value); }

        /// <summary>How long a manual recording lasts, in minutes.</summary>
        public int GetManualRecordingTimeout()
        {
            return int.Parse(GetGlobalSetting("ManualRecordingTimeout"), CultureInfo.InvariantCulture);
        }

        /// <summary>Sets how long a manual recording lasts, in minutes.</summary>
        public void SetManualRecordingTimeout(int minutes)
        {
            SetGlobalSetting("ManualRecordingTimeout", minutes.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The equipment groups.</summary>
        public EquipmentGroupsDS GetEquipmentGroups() { return Devices.GetEquipmentGroups(); }

        /// <summary>The devices the site's configuration holds.</summary>
        public List<DeviceBusinessObject> GetDevices()
        {
            List<DeviceBusinessObject> devices = new List<DeviceBusinessObject>();
            foreach (DataRow row in Devices.GetDevices().Rows)
            {
                devices.Add(new DeviceBusinessObject
                {
                    DeviceGUID = row["DeviceGUID"] as string,
                    DiscoveryUniqueId = row["DiscoveryUniqueId"] as string,
                    Name = row["Name"] as string,
                    IPAddress = row["IPAddress"] as string,
                });
            }
            return devices;
        }

        /// <summary>The equipment (devices) configured on the site.</summary>
        public List<DeviceBusinessObject> GetEquipmentList() { return GetDevices(); }

        /// <summary>The IP address of the device; null when not known.</summary>
        public string GetDeviceIPAddress(Guid deviceGuid) { return Devices.GetDeviceIPAddress(deviceGuid); }

        /// <summary>The computer.</summary>
        public GetComputerDS GetComputer(int computerId) { return Devices.GetComputer(computerId); }

        /// <summary>Changes the computer's name, description and address.</summary>
        public bool UpdateComputer(int computerId, string name, string description, string ipAddress) { return Devices.UpdateComputer(computerId, name, description, ipAddress); }

        /// <summary>The site itself, as the database keeps it; null when it has no entry.</summary>
        public SitesTwoDS.sites2Row GetMainSite()
        {
            SitesTwoDS ds = Devices.GetMainSite();
            return ds.sites2.Count > 0 ? ds.sites2[0] : null;
        }

        /// <summary>The site's unique ID (Guid.Empty when it has no entry).</summary>
        public Guid GetMainSiteGuid()
        {
            SitesTwoDS.sites2Row site = GetMainSite();
            return site == null ? Guid.Empty : site.site_guid;
        }

        #endregion

        #region ESM

        /// <summary>The ESM computers.</summary>
        public ArchiversDS GetArchiverList() { return Esms.GetArchiverList(); }

        /// <summary>The settings of every ESM.</summary>
        public EsmListDS GetEsmList() { return Esms.GetEsmList(); }

        /// <summary>The settings of the ESM.</summary>
        public EsmListDS GetEsm(int serverId) { return Esms.GetEsm(serverId); }

        /// <summary>Saves the ESMs' settings.</summary>
        public void SetEsm(EsmListDS esm) { Esms.SetEsm(esm); }

        /// <summary>The coverages the ESM archives.</summary>
        public EsmCoverageListDS GetEsmCoverageList(int serverId) { return Esms.GetEsmCoverageList(serverId); }

        /// <summary>Saves the ESM coverages.</summary>
        public void SetEsmCoverageList(EsmCoverageListDS coverages) { Esms.SetEsmCoverageList(coverages); }

        /// <summary>The settings every ESM shares.</summary>
        public EsmGlobalSettingsDS GetEsmGlobalSettings() { return Esms.GetEsmGlobalSettings(); }

        /// <summary>The disks the recorders and ESMs keep video on.</summary>
        public VideoMediaDS GetAllVideoMedia() { return Esms.GetAllVideoMedia(); }

        #endregion

        #region Schedules

        /// <summary>Every schedule with its time ranges.</summary>
        public ScheduleListDS GetScheduleList() { return Schedules.GetScheduleList((int)ScheduleDetailsFilter.ShowAll); }

        /// <summary>The schedule and its time ranges.</summary>
        public ScheduleByIdDS GetSchedule(int scheduleId) { return Schedules.GetSchedule(scheduleId); }

        /// <summary>What uses the schedule.</summary>
        public ScheduleUsageDS GetScheduleUsage(int scheduleId) { return Schedules.GetScheduleUsage(scheduleId); }

        /// <summary>The services that use the schedule.</summary>
        public CoverageServiceProfilesDS GetServiceProfilesByScheduleID(int scheduleId) { return Schedules.GetServiceProfilesByScheduleID(scheduleId); }

        /// <summary>True for one of the system's own schedules.</summary>
        public bool IsBuiltinSchedule(int scheduleId) { return Schedules.IsBuiltinSchedule(scheduleId); }

        /// <summary>Adds a schedule; its ID.</summary>
        public long AddSchedule(string name) { return Schedules.AddSchedule(name); }

        /// <summary>Renames the schedule.</summary>
        public bool UpdateScheduleDescription(int scheduleId, string name) { return Schedules.UpdateScheduleDescription(scheduleId, name); }

        /// <summary>Deletes the schedule.</summary>
        public bool DeleteSchedule(int scheduleId) { return Schedules.DeleteSchedule(scheduleId); }

        /// <summary>Adds a time range on the days flagged; its ID.</summary>
        public long AddScheduleDetail(string description, DateTime start, DateTime end, bool monday, bool tuesday, bool wednesday,
            bool thursday, bool friday, bool saturday, bool sunday, bool isException)
        {
            return Schedules.AddScheduleDetail(description, start, end, new[] { sunday, monday, tuesday, wednesday, thursday, friday, saturday }, isException);
        }

        /// <summary>Deletes the time range.</summary>
        public bool DeleteScheduleDetail(int detailId) { return Schedules.DeleteScheduleDetail(detailId); }

        /// <summary>Gives the time ranges to the schedule; false when one could not be given.</summary>
        public bool AddDetailToSchedule(int scheduleId, int[] detailIds)
        {
            bool added = true;
            foreach (int detailId in detailIds)
            {
                added &= Schedules.AddDetailToSchedule(scheduleId, detailId);
            }
            return added;
        }

        /// <summary>Takes the time ranges from the schedule; false when one was not the schedule's.</summary>
        public bool RemoveDetailFromSchedule(int scheduleId, int[] detailIds)
        {
            bool removed = true;
            foreach (int detailId in detailIds)
            {
                removed &= Schedules.RemoveDetailFromSchedule(scheduleId, detailId);
            }
            return removed;
        }

        /// <summary>The camera tampering settings.</summary>
        public CameraTamperingSettingsDS GetCameraTamperingSettings() { return Schedules.GetCameraTamperingSettings(); }

        /// <summary>The schedules the filter keeps, with their time ranges.</summary>
        internal ScheduleListDS GetScheduleList(ScheduleDetailsFilter filter) { return Schedules.GetScheduleList((int)filter); }

        #endregion

        #region Tours and salvos

        /// <summary>The public tours.</summary>
        public TourNamesDS GetPublicSequenceList() { return Tours.GetPublicSequenceList(); }

        /// <summary>The steps of the tour.</summary>
        public ComplexSequenceListDS GetComplexSequence(int tourId) { return Tours.GetComplexSequence(tourId); }

        /// <summary>Deletes the tour.</summary>
        public bool RemoveSequence(int tourId) { return Tours.RemoveSequence(tourId); }

        /// <summary>Takes every camera out of the tour.</summary>
        public void DeleteCamerasFromTour(int tourId) { Tours.DeleteCamerasFromTour(tourId); }

        /// <summary>The salvos.</summary>
        public SalvoDS GetSalvos() { return Tours.GetSalvos(); }

        /// <summary>The monitors of the salvo.</summary>
        public SalvoItemDS GetSalvoItems(int salvoId) { return Tours.GetSalvoItems(salvoId); }

        /// <summary>Deletes the salvo.</summary>
        public bool DeleteSalvo(int salvoId) { return Tours.DeleteSalvo(salvoId); }

        /// <summary>Takes every monitor out of the salvo.</summary>
        public void DeleteSalvoItems(int salvoId) { Tours.DeleteSalvoItems(salvoId); }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The site's devices as the database keeps them: the recorder and ESM computers, the
    /// equipment and its groups, the cameras' recorders, the recording settings.
    /// </summary>
    public class DevicesDM : DataAccessBase
    {
        /// <summary>A store working on behalf of <paramref name="securityToken"/>.</summary>
        public DevicesDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The recorders.</summary>
        public RecordersDS GetAllRecorders()
        {
            return (RecordersDS)SPCallReaderTypedDataSet(new RecordersDS(), "proc_GetAllRecorders");
        }

        /// <summary>Deletes the recorder <paramref name="computerId"/>; false when there was none.</summary>
        public bool DeleteRecorder(int computerId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_DeleteRecorder", new SyravexSqlParameter("@compid", computerId)));
        }

        /// <summary>The disks of the recorder.</summary>
        public RecorderStorageDS GetRecorderStorage(int computerId)
        {
            return (RecorderStorageDS)SPCallReaderTypedDataSet(new RecorderStorageDS(), "proc_GetRecorderStorage", new SyravexSqlParameter("@compid", computerId));
        }

        /// <summary>Assigns the recorder to the ESM (none for null); false when there is no such recorder.</summary>
        public bool SetRecorderServer(int computerId, int? serverId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_SetRecorderServer", new SyravexSqlParameter("@compid", computerId),
                new SyravexSqlParameter("@serverid", DbType.Int32, serverId.HasValue ? (object)serverId.Value : DBNull.Value)));
        }

        /// <summary>The failover group of the recorder; -1 for none.</summary>
        public int GetRecorderFailOverGroupID(int computerId)
        {
            object group = SPGetScalar("proc_GetRecorderFailOverGroupId", new SyravexSqlParameter("@compid", computerId));
            return group == null || group == DBNull.Value ? -1 : Convert.ToInt32(group);
        }

        /// <summary>True when the recorder's cameras may fail over to another recorder.</summary>
        public bool RecorderAllowsFailOver(int computerId)
        {
            object allows = SPGetScalar("proc_RecorderAllowsFailOver", new SyravexSqlParameter("@compid", computerId));
            return allows != null && allows != DBNull.Value && Convert.ToBoolean(allows);
        }

        /// <summary>Makes an equipment group in the parent group; its ID.</summary>
        public long AddEquipmentGroup(long parentId, string name)
        {
            return Convert.ToInt64(SPGetScalar("proc_AddEquipmentGroup", new SyravexSqlParameter("@parentid", parentId), new SyravexSqlParameter("@groupname", name)));
        }

        /// <summary>Moves the equipment group from its parent to another; false when it is not in that parent.</summary>
        public bool MoveEquipmentGroup(long groupId, long currentParentId, long newParentId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_MoveEquipmentGroup", new SyravexSqlParameter("@groupid", groupId),
                new SyravexSqlParameter("@currentparentid", currentParentId), new SyravexSqlParameter("@newparentid", newParentId)));
        }

        /// <summary>Deletes the equipment group and the groups in it; false when there was none.</summary>
        public bool DeleteEquipmentGroup(long groupId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_DeleteEquipmentGroup", new SyravexSqlParameter("@groupid", groupId)));
        }

        /// <summary>Renames the equipment group; false when there is none.</summary>
        public bool RenameEquipmentGroup(long groupId, string name)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_RenameEquipmentGroup", new SyravexSqlParameter("@groupid", groupId), new SyravexSqlParameter("@groupname", name)));
        }

        /// <summary>True when cameras record on the recorder.</summary>
        public bool RecorderHasAssignedCameras(int computerId)
        {
            return Convert.ToInt32(SPGetScalar("proc_RecorderCameraCount", new SyravexSqlParameter("@compid", computerId))) > 0;
        }

        /// <summary>The cameras recording on the recorder (camid, camname, camguid).</summary>
        public DataSet GetCamerasForRecorder(int computerId)
        {
            return SPCallReader("proc_GetCamerasForRecorder", new SyravexSqlParameter("@compid", computerId));
        }

        /// <summary>The recorders (IDs) each camera (by ID) records on.</summary>
        public Dictionary<int, List<int>> GetCameraToRecorderAssociations()
        {
            Dictionary<int, List<int>> associations = new Dictionary<int, List<int>>();
            DataSet ds = SPCallReader("proc_GetCameraToRecorderAssociations");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int camera = Convert.ToInt32(row["camid"]);
                List<int> recorders;
                if (!associations.TryGetValue(camera, out recorders))
                {
                    associations[camera] = recorders = new List<int>();
                }
                recorders.Add(Convert.ToInt32(row["recid"]));
            }
            return associations;
        }

        /// <summary>The settings of a recorder.</summary>
        public RecorderSettingsDS GetRecorderSettings(int computerId)
        {
            return (RecorderSettingsDS)SPCallReaderTypedDataSet(new RecorderSettingsDS(), "proc_GetRecorderSettings", new SyravexSqlParameter("@compid", computerId));
        }

        /// <summary>The global recording settings.</summary>
        public GlobalSettingsDS GetGlobalSettings()
        {
            return (GlobalSettingsDS)SPCallReaderTypedDataSet(new GlobalSettingsDS(), "proc_GetGlobalSettings");
        }

        /// <summary>Sets the global setting <paramref name="name"/> (adds it when the site has none of that name).</summary>
        public void SetGlobalSetting(string name, string value)
        {
            SPGetScalar("proc_SetGlobalSetting", new SyravexSqlParameter("@settingname", name), new SyravexSqlParameter("@settingvalue", (object)value ?? DBNull.Value));
        }

        /// <summary>The equipment groups.</summary>
        public EquipmentGroupsDS GetEquipmentGroups()
        {
            return (EquipmentGroupsDS)SPCallReaderTypedDataSet(new EquipmentGroupsDS(), "proc_GetEquipmentGroups");
        }

        /// <summary>The devices: their GUID, discovery unique ID, name and IP address.</summary>
        public DataTable GetDevices()
        {
            return SPCallReader("proc_GetDevices").Tables[0];
        }

        /// <summary>The IP address of the device; null when it is not known.</summary>
        public string GetDeviceIPAddress(Guid deviceGuid)
        {
            object address = SPGetScalar("proc_GetDeviceIPAddress", new SyravexSqlParameter("@deviceguid", deviceGuid.ToString()));
            return address == null || address == DBNull.Value ? null : (string)address;
        }

        /// <summary>The computer <paramref name="computerId"/>.</summary>
        public GetComputerDS GetComputer(int computerId)
        {
            return (GetComputerDS)SPCallReaderTypedDataSet(new GetComputerDS(), "proc_GetComputerById", new SyravexSqlParameter("@compid", computerId));
        }

        /// <summary>Changes the computer's name, description and address.</summary>
        public bool UpdateComputer(int computerId, string name, string description, string ipAddress)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_UpdateComputer",
                new SyravexSqlParameter("@compid", computerId),
                new SyravexSqlParameter("@compname", name),
                new SyravexSqlParameter("@compdesc", (object)description ?? DBNull.Value),
                new SyravexSqlParameter("@ipaddr", ipAddress)));
        }

        /// <summary>The site itself (the main site), or null.</summary>
        public SitesTwoDS GetMainSite()
        {
            return (SitesTwoDS)SPCallReaderTypedDataSet(new SitesTwoDS(), "proc_GetMainSite");
        }
    }

    /// <summary>
    /// The ESMs (archive servers) as the database keeps them: their settings, the coverages they
    /// archive and the disks they use.
    /// </summary>
    public class EsmDM : DataAccessBase
    {
        /// <summary>A store working on behalf of <paramref name="securityToken"/>.</summary>
        public EsmDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The ESM computers.</summary>
        public ArchiversDS GetArchiverList()
        {
            return (ArchiversDS)SPCallReaderTypedDataSet(new ArchiversDS(), "proc_GetArchiverList");
        }

        /// <summary>The settings of every ESM.</summary>
        public EsmListDS GetEsmList()
        {
            return (EsmListDS)SPCallReaderTypedDataSet(new EsmListDS(), "proc_GetEsmList");
        }

        /// <summary>The settings of the ESM <paramref name="serverId"/>.</summary>
        public EsmListDS GetEsm(int serverId)
        {
            return (EsmListDS)SPCallReaderTypedDataSet(new EsmListDS(), "proc_GetEsm", new SyravexSqlParameter("@serverid", serverId));
        }

        /// <summary>Saves the settings of the ESMs of the dataset.</summary>
        public void SetEsm(EsmListDS esm)
        {
            foreach (EsmListDS.EsmListRow row in esm.EsmList)
            {
                SPCallWriter("proc_SetEsm",
                    new SyravexSqlParameter("@serverid", row.ServerId),
                    new SyravexSqlParameter("@generateevent", row.IsGenerateEventOnInsufficientEsmRetentionNull() ? (object)DBNull.Value : row.GenerateEventOnInsufficientEsmRetention));
            }
        }

        /// <summary>The coverages the ESM archives.</summary>
        public EsmCoverageListDS GetEsmCoverageList(int serverId)
        {
            return (EsmCoverageListDS)SPCallReaderTypedDataSet(new EsmCoverageListDS(), "proc_GetEsmCoverageList", new SyravexSqlParameter("@serverid", serverId));
        }

        /// <summary>Saves the coverages of the dataset: deleted rows are removed, the others kept.</summary>
        public void SetEsmCoverageList(EsmCoverageListDS coverages)
        {
            foreach (EsmCoverageListDS.EsmCoverageListRow row in coverages.EsmCoverageList)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    SPCallWriter("proc_DeleteEsmCoverage",
                        new SyravexSqlParameter("@serverid", row["ServerId", DataRowVersion.Original]),
                        new SyravexSqlParameter("@coverageid", row["CoverageId", DataRowVersion.Original]));
                }
                else if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                {
                    SPCallWriter("proc_SetEsmCoverage",
                        new SyravexSqlParameter("@serverid", row.ServerId),
                        new SyravexSqlParameter("@coverageid", row.CoverageId));
                }
            }
            coverages.AcceptChanges();
        }

        /// <summary>The settings every ESM shares.</summary>
        public EsmGlobalSettingsDS GetEsmGlobalSettings()
        {
            return (EsmGlobalSettingsDS)SPCallReaderTypedDataSet(new EsmGlobalSettingsDS(), "proc_GetEsmGlobalSettings");
        }

        /// <summary>The disks the recorders and ESMs keep video on.</summary>
        public VideoMediaDS GetAllVideoMedia()
        {
            return (VideoMediaDS)SPCallReaderTypedDataSet(new VideoMediaDS(), "proc_GetAllVideoMedia");
        }
    }

    /// <summary>
    /// The schedules (coverages) as the database keeps them: their names, time ranges and users.
    /// </summary>
    public class SchedulesDM : DataAccessBase
    {
        /// <summary>A store working on behalf of <paramref name="securityToken"/>.</summary>
        public SchedulesDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>
        /// The schedules (all for 0, those something uses for 1, those nothing uses for 2), every
        /// time range and the ranges of each schedule.
        /// </summary>
        public ScheduleListDS GetScheduleList(int filter)
        {
            ScheduleListDS ds = new ScheduleListDS();
            this.FillTable(ds.scheddescs, "proc_GetScheduleDescriptions", new SyravexSqlParameter("@filter", filter));
            this.FillTable(ds.scheddetails, "proc_GetScheduleDetails");
            this.FillTable(ds.schedgroups, "proc_GetScheduleGroups");
            return ds;
        }

        /// <summary>The schedule <paramref name="scheduleId"/> and its time ranges.</summary>
        public ScheduleByIdDS GetSchedule(int scheduleId)
        {
            ScheduleByIdDS ds = new ScheduleByIdDS();
            this.FillTable(ds.scheddecs, "proc_GetScheduleById", new SyravexSqlParameter("@schedid", scheduleId));
            this.FillTable(ds.scheddetails_schedgroups, "proc_GetScheduleDetailsById", new SyravexSqlParameter("@schedid", scheduleId));
            return ds;
        }

        /// <summary>What uses the schedule.</summary>
        public ScheduleUsageDS GetScheduleUsage(int scheduleId)
        {
            return (ScheduleUsageDS)SPCallReaderTypedDataSet(new ScheduleUsageDS(), "proc_GetScheduleUsage", new SyravexSqlParameter("@schedid", scheduleId));
        }

        /// <summary>The services that use the schedule.</summary>
        public CoverageServiceProfilesDS GetServiceProfilesByScheduleID(int scheduleId)
        {
            return (CoverageServiceProfilesDS)SPCallReaderTypedDataSet(new CoverageServiceProfilesDS(), "proc_GetServiceProfilesBySchedule", new SyravexSqlParameter("@schedid", scheduleId));
        }

        /// <summary>True for one of the system's own schedules.</summary>
        public bool IsBuiltinSchedule(int scheduleId)
        {
            return Convert.ToBoolean(SPGetScalar("proc_IsBuiltinSchedule", new SyravexSqlParameter("@schedid", scheduleId)));
        }

        /// <summary>Adds a schedule; its ID.</summary>
        public long AddSchedule(string name)
        {
            return Convert.ToInt64(SPGetScalar("proc_AddSchedule", new SyravexSqlParameter("@scheddesc", name)));
        }

        /// <summary>Renames the schedule; false when there is none.</summary>
        public bool UpdateScheduleDescription(int scheduleId, string name)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_UpdateScheduleDescription", new SyravexSqlParameter("@schedid", scheduleId), new SyravexSqlParameter("@scheddesc", name)));
        }

        /// <summary>Deletes the schedule and its ranges; false when there is none.</summary>
        public bool DeleteSchedule(int scheduleId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_DeleteSchedule", new SyravexSqlParameter("@schedid", scheduleId)));
        }

        /// <summary>Adds a time range on the days given; its ID.</summary>
        public long AddScheduleDetail(string description, DateTime start, DateTime end, bool[] days, bool exception)
        {
            return Convert.ToInt64(SPGetScalar("proc_AddScheduleDetail",
                new SyravexSqlParameter("@detaildesc", description),
                new SyravexSqlParameter("@starttime", start),
                new SyravexSqlParameter("@endtime", end),
                new SyravexSqlParameter("@sunday", days[0]),
                new SyravexSqlParameter("@monday", days[1]),
                new SyravexSqlParameter("@tuesday", days[2]),
                new SyravexSqlParameter("@wednesday", days[3]),
                new SyravexSqlParameter("@thursday", days[4]),
                new SyravexSqlParameter("@friday", days[5]),
                new SyravexSqlParameter("@saturday", days[6]),
                new SyravexSqlParameter("@isexception", exception)));
        }

        /// <summary>Deletes the time range; false when there is none.</summary>
        public bool DeleteScheduleDetail(int detailId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_DeleteScheduleDetail", new SyravexSqlParameter("@detailid", detailId)));
        }

        /// <summary>Gives the ranges to the schedule.</summary>
        public bool AddDetailToSchedule(int scheduleId, int detailId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_AddDetailToSchedule", new SyravexSqlParameter("@schedid", scheduleId), new SyravexSqlParameter("@detailid", detailId)));
        }

        /// <summary>Takes the range from the schedule; false when the schedule did not have it.</summary>
        public bool RemoveDetailFromSchedule(int scheduleId, int detailId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_RemoveDetailFromSchedule", new SyravexSqlParameter("@schedid", scheduleId), new SyravexSqlParameter("@detailid", detailId)));
        }

        /// <summary>The camera tampering settings.</summary>
        public CameraTamperingSettingsDS GetCameraTamperingSettings()
        {
            return (CameraTamperingSettingsDS)SPCallReaderTypedDataSet(new CameraTamperingSettingsDS(), "proc_GetCameraTamperingSettings");
        }

    }

    /// <summary>
    /// The tours (camera sequences) and salvos as the database keeps them.
    /// </summary>
    public class ToursDM : DataAccessBase
    {
        /// <summary>A store working on behalf of <paramref name="securityToken"/>.</summary>
        public ToursDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The public tours.</summary>
        public TourNamesDS GetPublicSequenceList()
        {
            return (TourNamesDS)SPCallReaderTypedDataSet(new TourNamesDS(), "proc_GetPublicSequenceList");
        }

        /// <summary>The steps of the tour, in order.</summary>
        public ComplexSequenceListDS GetComplexSequence(int tourId)
        {
            return (ComplexSequenceListDS)SPCallReaderTypedDataSet(new ComplexSequenceListDS(), "proc_GetComplexSequence", new SyravexSqlParameter("@tourid", tourId));
        }

        /// <summary>Deletes the tour; false when there is none.</summary>
        public bool RemoveSequence(int tourId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_RemoveSequence", new SyravexSqlParameter("@tourid", tourId)));
        }

        /// <summary>Takes every camera out of the tour.</summary>
        public void DeleteCamerasFromTour(int tourId)
        {
            SPCallWriter("proc_DeleteCamerasFromTour", new SyravexSqlParameter("@tourid", tourId));
        }

        /// <summary>The salvos.</summary>
        public SalvoDS GetSalvos()
        {
            return (SalvoDS)SPCallReaderTypedDataSet(new SalvoDS(), "proc_GetSalvos");
        }

        /// <summary>The monitors of the salvo.</summary>
        public SalvoItemDS GetSalvoItems(int salvoId)
        {
            return (SalvoItemDS)SPCallReaderTypedDataSet(new SalvoItemDS(), "proc_GetSalvoItems", new SyravexSqlParameter("@salvoid", salvoId));
        }

        /// <summary>Deletes the salvo; false when there is none.</summary>
        public bool DeleteSalvo(int salvoId)
        {
            return TypedTableFiller.Changed(SPGetScalar("proc_DeleteSalvo", new SyravexSqlParameter("@salvoid", salvoId)));
        }

        /// <summary>Takes every monitor out of the salvo.</summary>
        public void DeleteSalvoItems(int salvoId)
        {
            SPCallWriter("proc_DeleteSalvoItems", new SyravexSqlParameter("@salvoid", salvoId));
        }
    }
}

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Fills the tables of the typed datasets from the procedures' results.
    /// </summary>
    internal static class TypedTableFiller
    {
        /// <summary>
        /// Fills the table of a typed dataset with the first result of the procedure: its rows are
        /// merged into the table, column by column of the same name.
        /// </summary>
        internal static void FillTable(this DataAccessBase dataAccess, DataTable table, string procedureName, params SyravexSqlParameter[] parameters)
        {
            DataTable result = dataAccess.SPCallReader(procedureName, parameters).Tables[0];
            result.TableName = table.TableName;
            table.Merge(result, false, MissingSchemaAction.Ignore);
        }

        /// <summary>
        /// True when the procedure's result (the number of rows it changed, as its function
        /// returns it) is above zero.
        /// </summary>
        internal static bool Changed(object count)
        {
            return count != null && count != DBNull.Value && Convert.ToInt64(count) > 0;
        }
    }
}

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>The site's maps as the database keeps them.</summary>
    public class MapsDM : DataAccessBase
    {
        /// <summary>A store working on behalf of <paramref name="securityToken"/>.</summary>
        public MapsDM(ISecurityToken securityToken)
            : base(securityToken)
        {
        }

        /// <summary>The maps, building by building.</summary>
        public MapLsDS GetMapsByBuilding()
        {
            return (MapLsDS)SPCallReaderTypedDataSet(new MapLsDS(), "proc_GetMapsByBuilding");
        }
    }
}

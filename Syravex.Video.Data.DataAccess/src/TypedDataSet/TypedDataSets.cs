using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;

namespace Syravex.Video.Data.TypedDataSet
{
    /// <summary>The site's recorders.</summary>
    [Serializable]
    public class RecordersDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public RecordersDS()
        {
            DataSetName = "RecordersDS";
            Tables.Add(new RecordersDataTable());
        }

        /// <summary>One row per recorder.</summary>
        public RecordersDataTable Recorders
        {
            get { return (RecordersDataTable)Tables["Recorders"]; }
        }

        /// <summary>One row per recorder.</summary>
        [Serializable]
        public class RecordersDataTable : TypedTableBase<RecordersRow>
        {
            /// <summary>The table with its columns.</summary>
            public RecordersDataTable()
            {
                TableName = "Recorders";
                Columns.Add("ComputerId", typeof(int));
                Columns.Add("ComputerName", typeof(string));
                Columns.Add("IPAddress", typeof(string));
                Columns.Add("ServerId", typeof(int));
                Columns.Add("OosFlag", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public RecordersRow this[int index]
            {
                get { return (RecordersRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public RecordersRow NewRecordersRow()
            {
                return (RecordersRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddRecordersRow(RecordersRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(RecordersRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RecordersRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new RecordersDataTable();
            }
        }

        /// <summary>A row of the Recorders table.</summary>
        public class RecordersRow : DataRow
        {
            internal RecordersRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The recorder computer's ID.</summary>
            public int ComputerId
            {
                get { return (int)this["ComputerId"]; }
                set { this["ComputerId"] = value; }
            }

            /// <summary>The recorder computer's name.</summary>
            public string ComputerName
            {
                get { return (string)this["ComputerName"]; }
                set { this["ComputerName"] = value; }
            }

            /// <summary>The recorder computer's IP address.</summary>
            public string IPAddress
            {
                get { return (string)this["IPAddress"]; }
                set { this["IPAddress"] = value; }
            }

            /// <summary>The ESM the recorder is assigned to (null for none).</summary>
            public int ServerId
            {
                get { return (int)this["ServerId"]; }
                set { this["ServerId"] = value; }
            }

            /// <summary>True when ServerId is null.</summary>
            public bool IsServerIdNull()
            {
                return IsNull("ServerId");
            }

            /// <summary>Sets ServerId to null.</summary>
            public void SetServerIdNull()
            {
                this["ServerId"] = DBNull.Value;
            }

            /// <summary>True when the recorder is out of service.</summary>
            public bool OosFlag
            {
                get { return (bool)this["OosFlag"]; }
                set { this["OosFlag"] = value; }
            }

            /// <summary>True when OosFlag is null.</summary>
            public bool IsOosFlagNull()
            {
                return IsNull("OosFlag");
            }

            /// <summary>Sets OosFlag to null.</summary>
            public void SetOosFlagNull()
            {
                this["OosFlag"] = DBNull.Value;
            }
        }
    }

    /// <summary>The groups of the site's equipment (devices).</summary>
    [Serializable]
    public class EquipmentGroupsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public EquipmentGroupsDS()
        {
            DataSetName = "EquipmentGroupsDS";
            Tables.Add(new EquipmentGroupsDataTable());
        }

        /// <summary>One row per group.</summary>
        public EquipmentGroupsDataTable EquipmentGroups
        {
            get { return (EquipmentGroupsDataTable)Tables["EquipmentGroups"]; }
        }

        /// <summary>One row per group.</summary>
        [Serializable]
        public class EquipmentGroupsDataTable : TypedTableBase<EquipmentGroupsRow>
        {
            /// <summary>The table with its columns.</summary>
            public EquipmentGroupsDataTable()
            {
                TableName = "EquipmentGroups";
                Columns.Add("GroupId", typeof(int));
                Columns.Add("ParentId", typeof(int));
                Columns.Add("GroupName", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public EquipmentGroupsRow this[int index]
            {
                get { return (EquipmentGroupsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public EquipmentGroupsRow NewEquipmentGroupsRow()
            {
                return (EquipmentGroupsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddEquipmentGroupsRow(EquipmentGroupsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(EquipmentGroupsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EquipmentGroupsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new EquipmentGroupsDataTable();
            }
        }

        /// <summary>A row of the EquipmentGroups table.</summary>
        public class EquipmentGroupsRow : DataRow
        {
            internal EquipmentGroupsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The group's ID.</summary>
            public int GroupId
            {
                get { return (int)this["GroupId"]; }
                set { this["GroupId"] = value; }
            }

            /// <summary>The group it is in (null for a top group).</summary>
            public int ParentId
            {
                get { return (int)this["ParentId"]; }
                set { this["ParentId"] = value; }
            }

            /// <summary>True when ParentId is null.</summary>
            public bool IsParentIdNull()
            {
                return IsNull("ParentId");
            }

            /// <summary>Sets ParentId to null.</summary>
            public void SetParentIdNull()
            {
                this["ParentId"] = DBNull.Value;
            }

            /// <summary>The group's name.</summary>
            public string GroupName
            {
                get { return (string)this["GroupName"]; }
                set { this["GroupName"] = value; }
            }
        }
    }

    /// <summary>The site's global recording settings.</summary>
    [Serializable]
    public class GlobalSettingsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public GlobalSettingsDS()
        {
            DataSetName = "GlobalSettingsDS";
            Tables.Add(new GlobalSettingsDataTable());
        }

        /// <summary>One row per setting.</summary>
        public GlobalSettingsDataTable GlobalSettings
        {
            get { return (GlobalSettingsDataTable)Tables["GlobalSettings"]; }
        }

        /// <summary>One row per setting.</summary>
        [Serializable]
        public class GlobalSettingsDataTable : TypedTableBase<GlobalSettingsRow>
        {
            /// <summary>The table with its columns.</summary>
            public GlobalSettingsDataTable()
            {
                TableName = "GlobalSettings";
                Columns.Add("SettingName", typeof(string));
                Columns.Add("SettingValue", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public GlobalSettingsRow this[int index]
            {
                get { return (GlobalSettingsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public GlobalSettingsRow NewGlobalSettingsRow()
            {
                return (GlobalSettingsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddGlobalSettingsRow(GlobalSettingsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(GlobalSettingsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new GlobalSettingsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new GlobalSettingsDataTable();
            }
        }

        /// <summary>A row of the GlobalSettings table.</summary>
        public class GlobalSettingsRow : DataRow
        {
            internal GlobalSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The setting's name.</summary>
            public string SettingName
            {
                get { return (string)this["SettingName"]; }
                set { this["SettingName"] = value; }
            }

            /// <summary>The setting's value.</summary>
            public string SettingValue
            {
                get { return (string)this["SettingValue"]; }
                set { this["SettingValue"] = value; }
            }
        }
    }

    /// <summary>A recorder's settings.</summary>
    [Serializable]
    public class RecorderSettingsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public RecorderSettingsDS()
        {
            DataSetName = "RecorderSettingsDS";
            Tables.Add(new RecorderSettingsDataTable());
        }

        /// <summary>One row per setting.</summary>
        public RecorderSettingsDataTable RecorderSettings
        {
            get { return (RecorderSettingsDataTable)Tables["RecorderSettings"]; }
        }

        /// <summary>One row per setting.</summary>
        [Serializable]
        public class RecorderSettingsDataTable : TypedTableBase<RecorderSettingsRow>
        {
            /// <summary>The table with its columns.</summary>
            public RecorderSettingsDataTable()
            {
                TableName = "RecorderSettings";
                Columns.Add("ComputerId", typeof(int));
                Columns.Add("SettingName", typeof(string));
                Columns.Add("SettingValue", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public RecorderSettingsRow this[int index]
            {
                get { return (RecorderSettingsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public RecorderSettingsRow NewRecorderSettingsRow()
            {
                return (RecorderSettingsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddRecorderSettingsRow(RecorderSettingsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(RecorderSettingsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RecorderSettingsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new RecorderSettingsDataTable();
            }
        }

        /// <summary>A row of the RecorderSettings table.</summary>
        public class RecorderSettingsRow : DataRow
        {
            internal RecorderSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The recorder.</summary>
            public int ComputerId
            {
                get { return (int)this["ComputerId"]; }
                set { this["ComputerId"] = value; }
            }

            /// <summary>The setting's name.</summary>
            public string SettingName
            {
                get { return (string)this["SettingName"]; }
                set { this["SettingName"] = value; }
            }

            /// <summary>The setting's value.</summary>
            public string SettingValue
            {
                get { return (string)this["SettingValue"]; }
                set { this["SettingValue"] = value; }
            }
        }
    }

    /// <summary>A recorder's storage.</summary>
    [Serializable]
    public class RecorderStorageDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public RecorderStorageDS()
        {
            DataSetName = "RecorderStorageDS";
            Tables.Add(new RecorderStorageDataTable());
        }

        /// <summary>One row per disk.</summary>
        public RecorderStorageDataTable RecorderStorage
        {
            get { return (RecorderStorageDataTable)Tables["RecorderStorage"]; }
        }

        /// <summary>One row per disk.</summary>
        [Serializable]
        public class RecorderStorageDataTable : TypedTableBase<RecorderStorageRow>
        {
            /// <summary>The table with its columns.</summary>
            public RecorderStorageDataTable()
            {
                TableName = "RecorderStorage";
                Columns.Add("ComputerId", typeof(int));
                Columns.Add("DiskPath", typeof(string));
                Columns.Add("CapacityMB", typeof(long));
                Columns.Add("FreeMB", typeof(long));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public RecorderStorageRow this[int index]
            {
                get { return (RecorderStorageRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public RecorderStorageRow NewRecorderStorageRow()
            {
                return (RecorderStorageRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddRecorderStorageRow(RecorderStorageRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(RecorderStorageRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RecorderStorageRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new RecorderStorageDataTable();
            }
        }

        /// <summary>A row of the RecorderStorage table.</summary>
        public class RecorderStorageRow : DataRow
        {
            internal RecorderStorageRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The recorder.</summary>
            public int ComputerId
            {
                get { return (int)this["ComputerId"]; }
                set { this["ComputerId"] = value; }
            }

            /// <summary>The disk's path.</summary>
            public string DiskPath
            {
                get { return (string)this["DiskPath"]; }
                set { this["DiskPath"] = value; }
            }

            /// <summary>The disk's capacity (MB).</summary>
            public long CapacityMB
            {
                get { return (long)this["CapacityMB"]; }
                set { this["CapacityMB"] = value; }
            }

            /// <summary>The disk's free space (MB).</summary>
            public long FreeMB
            {
                get { return (long)this["FreeMB"]; }
                set { this["FreeMB"] = value; }
            }
        }
    }

    /// <summary>The site's ESM (archive) servers.</summary>
    [Serializable]
    public class ArchiversDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public ArchiversDS()
        {
            DataSetName = "ArchiversDS";
            Tables.Add(new ArchiversDataTable());
        }

        /// <summary>One row per ESM.</summary>
        public ArchiversDataTable Archivers
        {
            get { return (ArchiversDataTable)Tables["Archivers"]; }
        }

        /// <summary>One row per ESM.</summary>
        [Serializable]
        public class ArchiversDataTable : TypedTableBase<ArchiversRow>
        {
            /// <summary>The table with its columns.</summary>
            public ArchiversDataTable()
            {
                TableName = "Archivers";
                Columns.Add("ComputerId", typeof(int));
                Columns.Add("ComputerName", typeof(string));
                Columns.Add("IPAddress", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public ArchiversRow this[int index]
            {
                get { return (ArchiversRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public ArchiversRow NewArchiversRow()
            {
                return (ArchiversRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddArchiversRow(ArchiversRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(ArchiversRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ArchiversRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new ArchiversDataTable();
            }
        }

        /// <summary>A row of the Archivers table.</summary>
        public class ArchiversRow : DataRow
        {
            internal ArchiversRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The ESM computer's ID.</summary>
            public int ComputerId
            {
                get { return (int)this["ComputerId"]; }
                set { this["ComputerId"] = value; }
            }

            /// <summary>The ESM computer's name.</summary>
            public string ComputerName
            {
                get { return (string)this["ComputerName"]; }
                set { this["ComputerName"] = value; }
            }

            /// <summary>The ESM computer's IP address.</summary>
            public string IPAddress
            {
                get { return (string)this["IPAddress"]; }
                set { this["IPAddress"] = value; }
            }
        }
    }

    /// <summary>An ESM's settings.</summary>
    [Serializable]
    public class EsmListDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public EsmListDS()
        {
            DataSetName = "EsmListDS";
            Tables.Add(new EsmListDataTable());
        }

        /// <summary>One row per ESM.</summary>
        public EsmListDataTable EsmList
        {
            get { return (EsmListDataTable)Tables["EsmList"]; }
        }

        /// <summary>One row per ESM.</summary>
        [Serializable]
        public class EsmListDataTable : TypedTableBase<EsmListRow>
        {
            /// <summary>The table with its columns.</summary>
            public EsmListDataTable()
            {
                TableName = "EsmList";
                Columns.Add("ServerId", typeof(int));
                Columns.Add("GenerateEventOnInsufficientEsmRetention", typeof(bool));
                Columns.Add("BookmarksRetentionPeriod", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public EsmListRow this[int index]
            {
                get { return (EsmListRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public EsmListRow NewEsmListRow()
            {
                return (EsmListRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddEsmListRow(EsmListRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(EsmListRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EsmListRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new EsmListDataTable();
            }
        }

        /// <summary>A row of the EsmList table.</summary>
        public class EsmListRow : DataRow
        {
            internal EsmListRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The ESM's ID.</summary>
            public int ServerId
            {
                get { return (int)this["ServerId"]; }
                set { this["ServerId"] = value; }
            }

            /// <summary>True to raise an event when the ESM cannot keep video long enough.</summary>
            public bool GenerateEventOnInsufficientEsmRetention
            {
                get { return (bool)this["GenerateEventOnInsufficientEsmRetention"]; }
                set { this["GenerateEventOnInsufficientEsmRetention"] = value; }
            }

            /// <summary>True when GenerateEventOnInsufficientEsmRetention is null.</summary>
            public bool IsGenerateEventOnInsufficientEsmRetentionNull()
            {
                return IsNull("GenerateEventOnInsufficientEsmRetention");
            }

            /// <summary>Sets GenerateEventOnInsufficientEsmRetention to null.</summary>
            public void SetGenerateEventOnInsufficientEsmRetentionNull()
            {
                this["GenerateEventOnInsufficientEsmRetention"] = DBNull.Value;
            }
        }
    }

    /// <summary>The coverages (schedules) an ESM archives.</summary>
    [Serializable]
    public class EsmCoverageListDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public EsmCoverageListDS()
        {
            DataSetName = "EsmCoverageListDS";
            Tables.Add(new EsmCoverageListDataTable());
        }

        /// <summary>One row per coverage.</summary>
        public EsmCoverageListDataTable EsmCoverageList
        {
            get { return (EsmCoverageListDataTable)Tables["EsmCoverageList"]; }
        }

        /// <summary>One row per coverage.</summary>
        [Serializable]
        public class EsmCoverageListDataTable : TypedTableBase<EsmCoverageListRow>
        {
            /// <summary>The table with its columns.</summary>
            public EsmCoverageListDataTable()
            {
                TableName = "EsmCoverageList";
                Columns.Add("ServerId", typeof(int));
                Columns.Add("CoverageId", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public EsmCoverageListRow this[int index]
            {
                get { return (EsmCoverageListRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public EsmCoverageListRow NewEsmCoverageListRow()
            {
                return (EsmCoverageListRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddEsmCoverageListRow(EsmCoverageListRow row)
            {
                Rows.Add(row);
            }

            /// <summary>Adds a row of those values; returns it.</summary>
            public EsmCoverageListRow AddEsmCoverageListRow(int ServerId, int CoverageId)
            {
                EsmCoverageListRow row = NewEsmCoverageListRow();
                row.ServerId = ServerId;
                row.CoverageId = CoverageId;
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(EsmCoverageListRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EsmCoverageListRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new EsmCoverageListDataTable();
            }
        }

        /// <summary>A row of the EsmCoverageList table.</summary>
        public class EsmCoverageListRow : DataRow
        {
            internal EsmCoverageListRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The ESM.</summary>
            public int ServerId
            {
                get { return (int)this["ServerId"]; }
                set { this["ServerId"] = value; }
            }

            /// <summary>The coverage (schedule).</summary>
            public int CoverageId
            {
                get { return (int)this["CoverageId"]; }
                set { this["CoverageId"] = value; }
            }
        }
    }

    /// <summary>One computer of the site.</summary>
    [Serializable]
    public class GetComputerDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public GetComputerDS()
        {
            DataSetName = "GetComputerDS";
            Tables.Add(new proc_GetComputerByIdDataTable());
        }

        /// <summary>The computer.</summary>
        public proc_GetComputerByIdDataTable proc_GetComputerById
        {
            get { return (proc_GetComputerByIdDataTable)Tables["proc_GetComputerById"]; }
        }

        /// <summary>The computer.</summary>
        [Serializable]
        public class proc_GetComputerByIdDataTable : TypedTableBase<proc_GetComputerByIdRow>
        {
            /// <summary>The table with its columns.</summary>
            public proc_GetComputerByIdDataTable()
            {
                TableName = "proc_GetComputerById";
                Columns.Add("compid", typeof(int));
                Columns.Add("compname", typeof(string));
                Columns.Add("compdesc", typeof(string));
                Columns.Add("ipaddr", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public proc_GetComputerByIdRow this[int index]
            {
                get { return (proc_GetComputerByIdRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public proc_GetComputerByIdRow Newproc_GetComputerByIdRow()
            {
                return (proc_GetComputerByIdRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void Addproc_GetComputerByIdRow(proc_GetComputerByIdRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(proc_GetComputerByIdRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new proc_GetComputerByIdRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new proc_GetComputerByIdDataTable();
            }
        }

        /// <summary>A row of the proc_GetComputerById table.</summary>
        public class proc_GetComputerByIdRow : DataRow
        {
            internal proc_GetComputerByIdRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The computer's ID.</summary>
            public int compid
            {
                get { return (int)this["compid"]; }
                set { this["compid"] = value; }
            }

            /// <summary>The computer's name.</summary>
            public string compname
            {
                get { return (string)this["compname"]; }
                set { this["compname"] = value; }
            }

            /// <summary>The computer's description.</summary>
            public string compdesc
            {
                get { return (string)this["compdesc"]; }
                set { this["compdesc"] = value; }
            }

            /// <summary>True when compdesc is null.</summary>
            public bool IscompdescNull()
            {
                return IsNull("compdesc");
            }

            /// <summary>Sets compdesc to null.</summary>
            public void SetcompdescNull()
            {
                this["compdesc"] = DBNull.Value;
            }

            /// <summary>The computer's IP address.</summary>
            public string ipaddr
            {
                get { return (string)this["ipaddr"]; }
                set { this["ipaddr"] = value; }
            }
        }
    }

    /// <summary>The site as the database keeps it.</summary>
    [Serializable]
    public class SitesTwoDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public SitesTwoDS()
        {
            DataSetName = "SitesTwoDS";
            Tables.Add(new sites2DataTable());
        }

        /// <summary>One row per site.</summary>
        public sites2DataTable sites2
        {
            get { return (sites2DataTable)Tables["sites2"]; }
        }

        /// <summary>One row per site.</summary>
        [Serializable]
        public class sites2DataTable : TypedTableBase<sites2Row>
        {
            /// <summary>The table with its columns.</summary>
            public sites2DataTable()
            {
                TableName = "sites2";
                Columns.Add("site_guid", typeof(Guid));
                Columns.Add("site_name", typeof(string));
                Columns.Add("RemotingAddress", typeof(string));
                Columns.Add("is_main", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public sites2Row this[int index]
            {
                get { return (sites2Row)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public sites2Row Newsites2Row()
            {
                return (sites2Row)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void Addsites2Row(sites2Row row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(sites2Row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new sites2Row(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new sites2DataTable();
            }
        }

        /// <summary>A row of the sites2 table.</summary>
        public class sites2Row : DataRow
        {
            internal sites2Row(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The site's unique ID.</summary>
            public Guid site_guid
            {
                get { return (Guid)this["site_guid"]; }
                set { this["site_guid"] = value; }
            }

            /// <summary>The site's name.</summary>
            public string site_name
            {
                get { return (string)this["site_name"]; }
                set { this["site_name"] = value; }
            }

            /// <summary>The address the site's services are reached at.</summary>
            public string RemotingAddress
            {
                get { return (string)this["RemotingAddress"]; }
                set { this["RemotingAddress"] = value; }
            }

            /// <summary>True for this (main) site.</summary>
            public bool is_main
            {
                get { return (bool)this["is_main"]; }
                set { this["is_main"] = value; }
            }
        }
    }

    /// <summary>The schedules (coverages), their time ranges and which ranges each has.</summary>
    [Serializable]
    public class ScheduleListDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public ScheduleListDS()
        {
            DataSetName = "ScheduleListDS";
            Tables.Add(new scheddescsDataTable());
            Tables.Add(new scheddetailsDataTable());
            Tables.Add(new schedgroupsDataTable());
        }

        /// <summary>One row per schedule.</summary>
        public scheddescsDataTable scheddescs
        {
            get { return (scheddescsDataTable)Tables["scheddescs"]; }
        }

        /// <summary>One row per time range.</summary>
        public scheddetailsDataTable scheddetails
        {
            get { return (scheddetailsDataTable)Tables["scheddetails"]; }
        }

        /// <summary>One row per range of a schedule.</summary>
        public schedgroupsDataTable schedgroups
        {
            get { return (schedgroupsDataTable)Tables["schedgroups"]; }
        }

        /// <summary>One row per schedule.</summary>
        [Serializable]
        public class scheddescsDataTable : TypedTableBase<scheddescsRow>
        {
            /// <summary>The table with its columns.</summary>
            public scheddescsDataTable()
            {
                TableName = "scheddescs";
                Columns.Add("schedid", typeof(int));
                Columns.Add("scheddesc", typeof(string));
                Columns.Add("isbuiltin", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public scheddescsRow this[int index]
            {
                get { return (scheddescsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public scheddescsRow NewscheddescsRow()
            {
                return (scheddescsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddscheddescsRow(scheddescsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(scheddescsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new scheddescsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new scheddescsDataTable();
            }
        }

        /// <summary>A row of the scheddescs table.</summary>
        public class scheddescsRow : DataRow
        {
            internal scheddescsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The schedule's ID.</summary>
            public int schedid
            {
                get { return (int)this["schedid"]; }
                set { this["schedid"] = value; }
            }

            /// <summary>The schedule's name.</summary>
            public string scheddesc
            {
                get { return (string)this["scheddesc"]; }
                set { this["scheddesc"] = value; }
            }

            /// <summary>True for the system's own schedules.</summary>
            public bool isbuiltin
            {
                get { return (bool)this["isbuiltin"]; }
                set { this["isbuiltin"] = value; }
            }
        }

        /// <summary>One row per time range.</summary>
        [Serializable]
        public class scheddetailsDataTable : TypedTableBase<scheddetailsRow>
        {
            /// <summary>The table with its columns.</summary>
            public scheddetailsDataTable()
            {
                TableName = "scheddetails";
                Columns.Add("detailid", typeof(int));
                Columns.Add("starttime", typeof(DateTime));
                Columns.Add("endtime", typeof(DateTime));
                Columns.Add("sunday", typeof(bool));
                Columns.Add("monday", typeof(bool));
                Columns.Add("tuesday", typeof(bool));
                Columns.Add("wednesday", typeof(bool));
                Columns.Add("thursday", typeof(bool));
                Columns.Add("friday", typeof(bool));
                Columns.Add("saturday", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public scheddetailsRow this[int index]
            {
                get { return (scheddetailsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public scheddetailsRow NewscheddetailsRow()
            {
                return (scheddetailsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddscheddetailsRow(scheddetailsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(scheddetailsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new scheddetailsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new scheddetailsDataTable();
            }
        }

        /// <summary>A row of the scheddetails table.</summary>
        public class scheddetailsRow : DataRow
        {
            internal scheddetailsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The range's ID.</summary>
            public int detailid
            {
                get { return (int)this["detailid"]; }
                set { this["detailid"] = value; }
            }

            /// <summary>When the range starts (time of day).</summary>
            public DateTime starttime
            {
                get { return (DateTime)this["starttime"]; }
                set { this["starttime"] = value; }
            }

            /// <summary>When the range ends (time of day).</summary>
            public DateTime endtime
            {
                get { return (DateTime)this["endtime"]; }
                set { this["endtime"] = value; }
            }

            /// <summary>True when the range applies on Sundays.</summary>
            public bool sunday
            {
                get { return (bool)this["sunday"]; }
                set { this["sunday"] = value; }
            }

            /// <summary>True when the range applies on Mondays.</summary>
            public bool monday
            {
                get { return (bool)this["monday"]; }
                set { this["monday"] = value; }
            }

            /// <summary>True when the range applies on Tuesdays.</summary>
            public bool tuesday
            {
                get { return (bool)this["tuesday"]; }
                set { this["tuesday"] = value; }
            }

            /// <summary>True when the range applies on Wednesdays.</summary>
            public bool wednesday
            {
                get { return (bool)this["wednesday"]; }
                set { this["wednesday"] = value; }
            }

            /// <summary>True when the range applies on Thursdays.</summary>
            public bool thursday
            {
                get { return (bool)this["thursday"]; }
                set { this["thursday"] = value; }
            }

            /// <summary>True when the range applies on Fridays.</summary>
            public bool friday
            {
                get { return (bool)this["friday"]; }
                set { this["friday"] = value; }
            }

            /// <summary>True when the range applies on Saturdays.</summary>
            public bool saturday
            {
                get { return (bool)this["saturday"]; }
                set { this["saturday"] = value; }
            }
        }

        /// <summary>One row per range of a schedule.</summary>
        [Serializable]
        public class schedgroupsDataTable : TypedTableBase<schedgroupsRow>
        {
            /// <summary>The table with its columns.</summary>
            public schedgroupsDataTable()
            {
                TableName = "schedgroups";
                Columns.Add("schedid", typeof(int));
                Columns.Add("detailid", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public schedgroupsRow this[int index]
            {
                get { return (schedgroupsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public schedgroupsRow NewschedgroupsRow()
            {
                return (schedgroupsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddschedgroupsRow(schedgroupsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(schedgroupsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new schedgroupsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new schedgroupsDataTable();
            }
        }

        /// <summary>A row of the schedgroups table.</summary>
        public class schedgroupsRow : DataRow
        {
            internal schedgroupsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The schedule.</summary>
            public int schedid
            {
                get { return (int)this["schedid"]; }
                set { this["schedid"] = value; }
            }

            /// <summary>The range.</summary>
            public int detailid
            {
                get { return (int)this["detailid"]; }
                set { this["detailid"] = value; }
            }
        }
    }

    /// <summary>One schedule and its time ranges.</summary>
    [Serializable]
    public class ScheduleByIdDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public ScheduleByIdDS()
        {
            DataSetName = "ScheduleByIdDS";
            Tables.Add(new scheddecsDataTable());
            Tables.Add(new scheddetails_schedgroupsDataTable());
        }

        /// <summary>The schedule.</summary>
        public scheddecsDataTable scheddecs
        {
            get { return (scheddecsDataTable)Tables["scheddecs"]; }
        }

        /// <summary>One row per time range of the schedule.</summary>
        public scheddetails_schedgroupsDataTable scheddetails_schedgroups
        {
            get { return (scheddetails_schedgroupsDataTable)Tables["scheddetails_schedgroups"]; }
        }

        /// <summary>The schedule.</summary>
        [Serializable]
        public class scheddecsDataTable : TypedTableBase<scheddecsRow>
        {
            /// <summary>The table with its columns.</summary>
            public scheddecsDataTable()
            {
                TableName = "scheddecs";
                Columns.Add("schedid", typeof(int));
                Columns.Add("scheddesc", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public scheddecsRow this[int index]
            {
                get { return (scheddecsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public scheddecsRow NewscheddecsRow()
            {
                return (scheddecsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddscheddecsRow(scheddecsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(scheddecsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new scheddecsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new scheddecsDataTable();
            }
        }

        /// <summary>A row of the scheddecs table.</summary>
        public class scheddecsRow : DataRow
        {
            internal scheddecsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The schedule's ID.</summary>
            public int schedid
            {
                get { return (int)this["schedid"]; }
                set { this["schedid"] = value; }
            }

            /// <summary>The schedule's name.</summary>
            public string scheddesc
            {
                get { return (string)this["scheddesc"]; }
                set { this["scheddesc"] = value; }
            }
        }

        /// <summary>One row per time range of the schedule.</summary>
        [Serializable]
        public class scheddetails_schedgroupsDataTable : TypedTableBase<scheddetails_schedgroupsRow>
        {
            /// <summary>The table with its columns.</summary>
            public scheddetails_schedgroupsDataTable()
            {
                TableName = "scheddetails_schedgroups";
                Columns.Add("schedid", typeof(int));
                Columns.Add("detailid", typeof(int));
                Columns.Add("begtime", typeof(DateTime));
                Columns.Add("endtime", typeof(DateTime));
                Columns.Add("sunflg", typeof(bool));
                Columns.Add("monflg", typeof(bool));
                Columns.Add("tueflg", typeof(bool));
                Columns.Add("wedflg", typeof(bool));
                Columns.Add("thuflg", typeof(bool));
                Columns.Add("friflg", typeof(bool));
                Columns.Add("satflg", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public scheddetails_schedgroupsRow this[int index]
            {
                get { return (scheddetails_schedgroupsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public scheddetails_schedgroupsRow Newscheddetails_schedgroupsRow()
            {
                return (scheddetails_schedgroupsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void Addscheddetails_schedgroupsRow(scheddetails_schedgroupsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(scheddetails_schedgroupsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new scheddetails_schedgroupsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new scheddetails_schedgroupsDataTable();
            }
        }

        /// <summary>A row of the scheddetails_schedgroups table.</summary>
        public class scheddetails_schedgroupsRow : DataRow
        {
            internal scheddetails_schedgroupsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The schedule.</summary>
            public int schedid
            {
                get { return (int)this["schedid"]; }
                set { this["schedid"] = value; }
            }

            /// <summary>The range's ID.</summary>
            public int detailid
            {
                get { return (int)this["detailid"]; }
                set { this["detailid"] = value; }
            }

            /// <summary>When the range starts (time of day).</summary>
            public DateTime starttime
            {
                get { return (DateTime)this["begtime"]; }
                set { this["begtime"] = value; }
            }

            /// <summary>When the range ends (time of day).</summary>
            public DateTime endtime
            {
                get { return (DateTime)this["endtime"]; }
                set { this["endtime"] = value; }
            }

            /// <summary>True when the range applies on Sundays.</summary>
            public bool sunday
            {
                get { return (bool)this["sunflg"]; }
                set { this["sunflg"] = value; }
            }

            /// <summary>True when the range applies on Mondays.</summary>
            public bool monday
            {
                get { return (bool)this["monflg"]; }
                set { this["monflg"] = value; }
            }

            /// <summary>True when the range applies on Tuesdays.</summary>
            public bool tuesday
            {
                get { return (bool)this["tueflg"]; }
                set { this["tueflg"] = value; }
            }

            /// <summary>True when the range applies on Wednesdays.</summary>
            public bool wednesday
            {
                get { return (bool)this["wedflg"]; }
                set { this["wedflg"] = value; }
            }

            /// <summary>True when the range applies on Thursdays.</summary>
            public bool thursday
            {
                get { return (bool)this["thuflg"]; }
                set { this["thuflg"] = value; }
            }

            /// <summary>True when the range applies on Fridays.</summary>
            public bool friday
            {
                get { return (bool)this["friflg"]; }
                set { this["friflg"] = value; }
            }

            /// <summary>True when the range applies on Saturdays.</summary>
            public bool saturday
            {
                get { return (bool)this["satflg"]; }
                set { this["satflg"] = value; }
            }
        }
    }

    /// <summary>What uses a schedule.</summary>
    [Serializable]
    public class ScheduleUsageDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public ScheduleUsageDS()
        {
            DataSetName = "ScheduleUsageDS";
            Tables.Add(new ScheduleUsageDataTable());
        }

        /// <summary>One row per user of the schedule.</summary>
        public ScheduleUsageDataTable ScheduleUsage
        {
            get { return (ScheduleUsageDataTable)Tables["ScheduleUsage"]; }
        }

        /// <summary>One row per user of the schedule.</summary>
        [Serializable]
        public class ScheduleUsageDataTable : TypedTableBase<ScheduleUsageRow>
        {
            /// <summary>The table with its columns.</summary>
            public ScheduleUsageDataTable()
            {
                TableName = "ScheduleUsage";
                Columns.Add("ObjectType", typeof(int));
                Columns.Add("ObjectId", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public ScheduleUsageRow this[int index]
            {
                get { return (ScheduleUsageRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public ScheduleUsageRow NewScheduleUsageRow()
            {
                return (ScheduleUsageRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddScheduleUsageRow(ScheduleUsageRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(ScheduleUsageRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ScheduleUsageRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new ScheduleUsageDataTable();
            }
        }

        /// <summary>A row of the ScheduleUsage table.</summary>
        public class ScheduleUsageRow : DataRow
        {
            internal ScheduleUsageRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The kind of object.</summary>
            public int ObjectType
            {
                get { return (int)this["ObjectType"]; }
                set { this["ObjectType"] = value; }
            }

            /// <summary>The object's ID.</summary>
            public int ObjectId
            {
                get { return (int)this["ObjectId"]; }
                set { this["ObjectId"] = value; }
            }
        }
    }

    /// <summary>The services that use a schedule (coverage).</summary>
    [Serializable]
    public class CoverageServiceProfilesDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public CoverageServiceProfilesDS()
        {
            DataSetName = "CoverageServiceProfilesDS";
            Tables.Add(new CoverageServiceProfilesDataTable());
        }

        /// <summary>One row per service.</summary>
        public CoverageServiceProfilesDataTable CoverageServiceProfiles
        {
            get { return (CoverageServiceProfilesDataTable)Tables["CoverageServiceProfiles"]; }
        }

        /// <summary>One row per service.</summary>
        [Serializable]
        public class CoverageServiceProfilesDataTable : TypedTableBase<CoverageServiceProfilesRow>
        {
            /// <summary>The table with its columns.</summary>
            public CoverageServiceProfilesDataTable()
            {
                TableName = "CoverageServiceProfiles";
                Columns.Add("UniqueId", typeof(string));
                Columns.Add("ServiceName", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public CoverageServiceProfilesRow this[int index]
            {
                get { return (CoverageServiceProfilesRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public CoverageServiceProfilesRow NewCoverageServiceProfilesRow()
            {
                return (CoverageServiceProfilesRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddCoverageServiceProfilesRow(CoverageServiceProfilesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(CoverageServiceProfilesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CoverageServiceProfilesRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new CoverageServiceProfilesDataTable();
            }
        }

        /// <summary>A row of the CoverageServiceProfiles table.</summary>
        public class CoverageServiceProfilesRow : DataRow
        {
            internal CoverageServiceProfilesRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The service's unique ID.</summary>
            public string UniqueId
            {
                get { return (string)this["UniqueId"]; }
                set { this["UniqueId"] = value; }
            }

            /// <summary>The kind of service.</summary>
            public string ServiceName
            {
                get { return (string)this["ServiceName"]; }
                set { this["ServiceName"] = value; }
            }
        }
    }

    /// <summary>The site's camera tampering settings.</summary>
    [Serializable]
    public class CameraTamperingSettingsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public CameraTamperingSettingsDS()
        {
            DataSetName = "CameraTamperingSettingsDS";
            Tables.Add(new CameraTamperingSettingsDataTable());
        }

        /// <summary>The dataset as it crossed the business logic service's remoting: its typed tables, filled with the rows sent.</summary>
        protected CameraTamperingSettingsDS(SerializationInfo info, StreamingContext context) : this()
        {
            ReadXml(new StringReader(info.GetString("XmlDiffGram")), XmlReadMode.DiffGram);
        }

        /// <summary>The settings (one row).</summary>
        public CameraTamperingSettingsDataTable CameraTamperingSettings
        {
            get { return (CameraTamperingSettingsDataTable)Tables["CameraTamperingSettings"]; }
        }

        /// <summary>The settings (one row).</summary>
        [Serializable]
        public class CameraTamperingSettingsDataTable : TypedTableBase<CameraTamperingSettingsRow>
        {
            /// <summary>The table with its columns.</summary>
            public CameraTamperingSettingsDataTable()
            {
                TableName = "CameraTamperingSettings";
                Columns.Add("DefaultScheduleIdForNewDevices", typeof(int));
                Columns.Add("DefaultStateForNewDevices", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public CameraTamperingSettingsRow this[int index]
            {
                get { return (CameraTamperingSettingsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public CameraTamperingSettingsRow NewCameraTamperingSettingsRow()
            {
                return (CameraTamperingSettingsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddCameraTamperingSettingsRow(CameraTamperingSettingsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(CameraTamperingSettingsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CameraTamperingSettingsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new CameraTamperingSettingsDataTable();
            }
        }

        /// <summary>A row of the CameraTamperingSettings table.</summary>
        public class CameraTamperingSettingsRow : DataRow
        {
            internal CameraTamperingSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The schedule new cameras' tampering detection runs on.</summary>
            public int DefaultScheduleIdForNewDevices
            {
                get { return (int)this["DefaultScheduleIdForNewDevices"]; }
                set { this["DefaultScheduleIdForNewDevices"] = value; }
            }

            /// <summary>Whether new cameras start with tampering detection on.</summary>
            public bool DefaultStateForNewDevices
            {
                get { return IsNull("DefaultStateForNewDevices") ? false : (bool)this["DefaultStateForNewDevices"]; }
                set { this["DefaultStateForNewDevices"] = value; }
            }
        }
    }

    /// <summary>The site's motion detection settings: where motion is detected.</summary>
    [Serializable]
    public class GlobalMotionDetectionSettingsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public GlobalMotionDetectionSettingsDS()
        {
            DataSetName = "GlobalMotionDetectionSettingsDS";
            Tables.Add(new GlobalMotionDetectionSettingsDataTable());
        }

        /// <summary>The dataset as it crossed the business logic service's remoting: its typed tables, filled with the rows sent.</summary>
        protected GlobalMotionDetectionSettingsDS(SerializationInfo info, StreamingContext context) : this()
        {
            ReadXml(new StringReader(info.GetString("XmlDiffGram")), XmlReadMode.DiffGram);
        }

        /// <summary>The settings (one row).</summary>
        public GlobalMotionDetectionSettingsDataTable GlobalMotionDetectionSettings
        {
            get { return (GlobalMotionDetectionSettingsDataTable)Tables["GlobalMotionDetectionSettings"]; }
        }

        /// <summary>The settings (one row).</summary>
        [Serializable]
        public class GlobalMotionDetectionSettingsDataTable : TypedTableBase<GlobalMotionDetectionSettingsRow>
        {
            /// <summary>The table with its columns.</summary>
            public GlobalMotionDetectionSettingsDataTable()
            {
                TableName = "GlobalMotionDetectionSettings";
                Columns.Add("MotionProvider", typeof(int));
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public GlobalMotionDetectionSettingsRow this[int index]
            {
                get { return (GlobalMotionDetectionSettingsRow)Rows[index]; }
            }

            protected override Type GetRowType()
            {
                return typeof(GlobalMotionDetectionSettingsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new GlobalMotionDetectionSettingsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new GlobalMotionDetectionSettingsDataTable();
            }
        }

        /// <summary>A row of the GlobalMotionDetectionSettings table.</summary>
        public class GlobalMotionDetectionSettingsRow : DataRow
        {
            internal GlobalMotionDetectionSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>Where motion is detected: 0 on the recorders, otherwise on the devices.</summary>
            public int MotionProvider
            {
                get { return (int)this["MotionProvider"]; }
                set { this["MotionProvider"] = value; }
            }
        }
    }

    /// <summary>The site's tours (camera sequences).</summary>
    [Serializable]
    public class TourNamesDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public TourNamesDS()
        {
            DataSetName = "TourNamesDS";
            Tables.Add(new TourNamesDataTable());
        }

        /// <summary>One row per tour.</summary>
        public TourNamesDataTable TourNames
        {
            get { return (TourNamesDataTable)Tables["TourNames"]; }
        }

        /// <summary>One row per tour.</summary>
        [Serializable]
        public class TourNamesDataTable : TypedTableBase<TourNamesRow>
        {
            /// <summary>The table with its columns.</summary>
            public TourNamesDataTable()
            {
                TableName = "TourNames";
                Columns.Add("Tourid", typeof(int));
                Columns.Add("TourName", typeof(string));
                Columns.Add("DefaultDwellTime", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public TourNamesRow this[int index]
            {
                get { return (TourNamesRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public TourNamesRow NewTourNamesRow()
            {
                return (TourNamesRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddTourNamesRow(TourNamesRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(TourNamesRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TourNamesRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new TourNamesDataTable();
            }
        }

        /// <summary>A row of the TourNames table.</summary>
        public class TourNamesRow : DataRow
        {
            internal TourNamesRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The tour's ID.</summary>
            public int Tourid
            {
                get { return (int)this["Tourid"]; }
                set { this["Tourid"] = value; }
            }

            /// <summary>The tour's name.</summary>
            public string TourName
            {
                get { return (string)this["TourName"]; }
                set { this["TourName"] = value; }
            }

            /// <summary>True when TourName is null.</summary>
            public bool IsTourNameNull()
            {
                return IsNull("TourName");
            }

            /// <summary>Sets TourName to null.</summary>
            public void SetTourNameNull()
            {
                this["TourName"] = DBNull.Value;
            }

            /// <summary>How long each camera is shown (seconds).</summary>
            public int DefaultDwellTime
            {
                get { return (int)this["DefaultDwellTime"]; }
                set { this["DefaultDwellTime"] = value; }
            }

            /// <summary>True when DefaultDwellTime is null.</summary>
            public bool IsDefaultDwellTimeNull()
            {
                return IsNull("DefaultDwellTime");
            }

            /// <summary>Sets DefaultDwellTime to null.</summary>
            public void SetDefaultDwellTimeNull()
            {
                this["DefaultDwellTime"] = DBNull.Value;
            }
        }
    }

    /// <summary>The steps of a tour.</summary>
    [Serializable]
    public class ComplexSequenceListDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public ComplexSequenceListDS()
        {
            DataSetName = "ComplexSequenceListDS";
            Tables.Add(new SequenceDataTable());
        }

        /// <summary>One row per step.</summary>
        public SequenceDataTable Sequence
        {
            get { return (SequenceDataTable)Tables["Sequence"]; }
        }

        /// <summary>One row per step.</summary>
        [Serializable]
        public class SequenceDataTable : TypedTableBase<SequenceRow>
        {
            /// <summary>The table with its columns.</summary>
            public SequenceDataTable()
            {
                TableName = "Sequence";
                Columns.Add("TourId", typeof(int));
                Columns.Add("SequenceOrder", typeof(int));
                Columns.Add("CameraId", typeof(int));
                Columns.Add("LinkedTourId", typeof(int));
                Columns.Add("DwellTime", typeof(int));
                Columns.Add("PresetNumber", typeof(int));
                Columns.Add("PresetName", typeof(string));
                Columns.Add("DigitalPresetId", typeof(int));
                Columns.Add("DigitalPresetName", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public SequenceRow this[int index]
            {
                get { return (SequenceRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public SequenceRow NewSequenceRow()
            {
                return (SequenceRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddSequenceRow(SequenceRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SequenceRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SequenceRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new SequenceDataTable();
            }
        }

        /// <summary>A row of the Sequence table.</summary>
        public class SequenceRow : DataRow
        {
            internal SequenceRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The tour.</summary>
            public int TourId
            {
                get { return (int)this["TourId"]; }
                set { this["TourId"] = value; }
            }

            /// <summary>The step's position.</summary>
            public int SequenceOrder
            {
                get { return (int)this["SequenceOrder"]; }
                set { this["SequenceOrder"] = value; }
            }

            /// <summary>The camera shown.</summary>
            public int CameraId
            {
                get { return (int)this["CameraId"]; }
                set { this["CameraId"] = value; }
            }

            /// <summary>True when CameraId is null.</summary>
            public bool IsCameraIdNull()
            {
                return IsNull("CameraId");
            }

            /// <summary>Sets CameraId to null.</summary>
            public void SetCameraIdNull()
            {
                this["CameraId"] = DBNull.Value;
            }

            /// <summary>The tour run instead of a camera.</summary>
            public int LinkedTourId
            {
                get { return (int)this["LinkedTourId"]; }
                set { this["LinkedTourId"] = value; }
            }

            /// <summary>True when LinkedTourId is null.</summary>
            public bool IsLinkedTourIdNull()
            {
                return IsNull("LinkedTourId");
            }

            /// <summary>Sets LinkedTourId to null.</summary>
            public void SetLinkedTourIdNull()
            {
                this["LinkedTourId"] = DBNull.Value;
            }

            /// <summary>How long the step lasts (seconds).</summary>
            public int DwellTime
            {
                get { return (int)this["DwellTime"]; }
                set { this["DwellTime"] = value; }
            }

            /// <summary>The PTZ preset.</summary>
            public int PresetNumber
            {
                get { return (int)this["PresetNumber"]; }
                set { this["PresetNumber"] = value; }
            }

            /// <summary>True when PresetNumber is null.</summary>
            public bool IsPresetNumberNull()
            {
                return IsNull("PresetNumber");
            }

            /// <summary>Sets PresetNumber to null.</summary>
            public void SetPresetNumberNull()
            {
                this["PresetNumber"] = DBNull.Value;
            }

            /// <summary>The PTZ preset's name.</summary>
            public string PresetName
            {
                get { return (string)this["PresetName"]; }
                set { this["PresetName"] = value; }
            }

            /// <summary>True when PresetName is null.</summary>
            public bool IsPresetNameNull()
            {
                return IsNull("PresetName");
            }

            /// <summary>Sets PresetName to null.</summary>
            public void SetPresetNameNull()
            {
                this["PresetName"] = DBNull.Value;
            }

            /// <summary>The digital preset.</summary>
            public int DigitalPresetId
            {
                get { return (int)this["DigitalPresetId"]; }
                set { this["DigitalPresetId"] = value; }
            }

            /// <summary>True when DigitalPresetId is null.</summary>
            public bool IsDigitalPresetIdNull()
            {
                return IsNull("DigitalPresetId");
            }

            /// <summary>Sets DigitalPresetId to null.</summary>
            public void SetDigitalPresetIdNull()
            {
                this["DigitalPresetId"] = DBNull.Value;
            }

            /// <summary>The digital preset's name.</summary>
            public string DigitalPresetName
            {
                get { return (string)this["DigitalPresetName"]; }
                set { this["DigitalPresetName"] = value; }
            }

            /// <summary>True when DigitalPresetName is null.</summary>
            public bool IsDigitalPresetNameNull()
            {
                return IsNull("DigitalPresetName");
            }

            /// <summary>Sets DigitalPresetName to null.</summary>
            public void SetDigitalPresetNameNull()
            {
                this["DigitalPresetName"] = DBNull.Value;
            }
        }
    }

    /// <summary>The site's salvos.</summary>
    [Serializable]
    public class SalvoDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public SalvoDS()
        {
            DataSetName = "SalvoDS";
            Tables.Add(new SalvoDataTable());
        }

        /// <summary>One row per salvo.</summary>
        public SalvoDataTable Salvo
        {
            get { return (SalvoDataTable)Tables["Salvo"]; }
        }

        /// <summary>One row per salvo.</summary>
        [Serializable]
        public class SalvoDataTable : TypedTableBase<SalvoRow>
        {
            /// <summary>The table with its columns.</summary>
            public SalvoDataTable()
            {
                TableName = "Salvo";
                Columns.Add("Id", typeof(int));
                Columns.Add("SalvoName", typeof(string));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public SalvoRow this[int index]
            {
                get { return (SalvoRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public SalvoRow NewSalvoRow()
            {
                return (SalvoRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddSalvoRow(SalvoRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SalvoRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SalvoRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new SalvoDataTable();
            }
        }

        /// <summary>A row of the Salvo table.</summary>
        public class SalvoRow : DataRow
        {
            internal SalvoRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The salvo's ID.</summary>
            public int Id
            {
                get { return (int)this["Id"]; }
                set { this["Id"] = value; }
            }

            /// <summary>The salvo's name.</summary>
            public string SalvoName
            {
                get { return (string)this["SalvoName"]; }
                set { this["SalvoName"] = value; }
            }
        }
    }

    /// <summary>The monitors of a salvo and their tours.</summary>
    [Serializable]
    public class SalvoItemDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public SalvoItemDS()
        {
            DataSetName = "SalvoItemDS";
            Tables.Add(new SalvoItemDataTable());
        }

        /// <summary>One row per monitor.</summary>
        public SalvoItemDataTable SalvoItem
        {
            get { return (SalvoItemDataTable)Tables["SalvoItem"]; }
        }

        /// <summary>One row per monitor.</summary>
        [Serializable]
        public class SalvoItemDataTable : TypedTableBase<SalvoItemRow>
        {
            /// <summary>The table with its columns.</summary>
            public SalvoItemDataTable()
            {
                TableName = "SalvoItem";
                Columns.Add("SalvoId", typeof(int));
                Columns.Add("MonitorId", typeof(int));
                Columns.Add("TourId", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public SalvoItemRow this[int index]
            {
                get { return (SalvoItemRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public SalvoItemRow NewSalvoItemRow()
            {
                return (SalvoItemRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddSalvoItemRow(SalvoItemRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(SalvoItemRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SalvoItemRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new SalvoItemDataTable();
            }
        }

        /// <summary>A row of the SalvoItem table.</summary>
        public class SalvoItemRow : DataRow
        {
            internal SalvoItemRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The salvo.</summary>
            public int SalvoId
            {
                get { return (int)this["SalvoId"]; }
                set { this["SalvoId"] = value; }
            }

            /// <summary>The monitor.</summary>
            public int MonitorId
            {
                get { return (int)this["MonitorId"]; }
                set { this["MonitorId"] = value; }
            }

            /// <summary>True when MonitorId is null.</summary>
            public bool IsMonitorIdNull()
            {
                return IsNull("MonitorId");
            }

            /// <summary>Sets MonitorId to null.</summary>
            public void SetMonitorIdNull()
            {
                this["MonitorId"] = DBNull.Value;
            }

            /// <summary>The tour the monitor shows.</summary>
            public int TourId
            {
                get { return (int)this["TourId"]; }
                set { this["TourId"] = value; }
            }
        }
    }

    /// <summary>The site's maps.</summary>
    [Serializable]
    public class MapLsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public MapLsDS()
        {
            DataSetName = "MapLsDS";
            Tables.Add(new MapLsDataTable());
        }

        /// <summary>One row per map.</summary>
        public MapLsDataTable MapLs
        {
            get { return (MapLsDataTable)Tables["MapLs"]; }
        }

        /// <summary>One row per map.</summary>
        [Serializable]
        public class MapLsDataTable : TypedTableBase<MapLsRow>
        {
            /// <summary>The table with its columns.</summary>
            public MapLsDataTable()
            {
                TableName = "MapLs";
                Columns.Add("pkcIMGID", typeof(int));
                Columns.Add("sIMGNAME", typeof(string));
                Columns.Add("bTOPLEVEL", typeof(bool));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public MapLsRow this[int index]
            {
                get { return (MapLsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public MapLsRow NewMapLsRow()
            {
                return (MapLsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddMapLsRow(MapLsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(MapLsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MapLsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new MapLsDataTable();
            }
        }

        /// <summary>A row of the MapLs table.</summary>
        public class MapLsRow : DataRow
        {
            internal MapLsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The map's ID.</summary>
            public int pkcIMGID
            {
                get { return (int)this["pkcIMGID"]; }
                set { this["pkcIMGID"] = value; }
            }

            /// <summary>The map's name.</summary>
            public string sIMGNAME
            {
                get { return (string)this["sIMGNAME"]; }
                set { this["sIMGNAME"] = value; }
            }

            /// <summary>True for a top-level map.</summary>
            public bool bTOPLEVEL
            {
                get { return (bool)this["bTOPLEVEL"]; }
                set { this["bTOPLEVEL"] = value; }
            }
        }
    }

    /// <summary>The disks the recorders and ESMs keep video on.</summary>
    [Serializable]
    public class VideoMediaDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public VideoMediaDS()
        {
            DataSetName = "VideoMediaDS";
            Tables.Add(new VideoMediaDataTable());
        }

        /// <summary>One row per disk.</summary>
        public VideoMediaDataTable VideoMedia
        {
            get { return (VideoMediaDataTable)Tables["VideoMedia"]; }
        }

        /// <summary>One row per disk.</summary>
        [Serializable]
        public class VideoMediaDataTable : TypedTableBase<VideoMediaRow>
        {
            /// <summary>The table with its columns.</summary>
            public VideoMediaDataTable()
            {
                TableName = "VideoMedia";
                Columns.Add("MediaId", typeof(int));
                Columns.Add("SiteGUID", typeof(Guid));
                Columns.Add("Location", typeof(string));
                Columns.Add("StorageType", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public VideoMediaRow this[int index]
            {
                get { return (VideoMediaRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public VideoMediaRow NewVideoMediaRow()
            {
                return (VideoMediaRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddVideoMediaRow(VideoMediaRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(VideoMediaRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new VideoMediaRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new VideoMediaDataTable();
            }
        }

        /// <summary>A row of the VideoMedia table.</summary>
        public class VideoMediaRow : DataRow
        {
            internal VideoMediaRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>The disk's ID.</summary>
            public int MediaId
            {
                get { return (int)this["MediaId"]; }
                set { this["MediaId"] = value; }
            }

            /// <summary>The site the disk belongs to.</summary>
            public Guid SiteGUID
            {
                get { return (Guid)this["SiteGUID"]; }
                set { this["SiteGUID"] = value; }
            }

            /// <summary>The disk's path.</summary>
            public string Location
            {
                get { return (string)this["Location"]; }
                set { this["Location"] = value; }
            }

            /// <summary>True when Location is null.</summary>
            public bool IsLocationNull()
            {
                return IsNull("Location");
            }

            /// <summary>Sets Location to null.</summary>
            public void SetLocationNull()
            {
                this["Location"] = DBNull.Value;
            }

            /// <summary>Where the disk is (recorder, ESM...).</summary>
            public int StorageType
            {
                get { return (int)this["StorageType"]; }
                set { this["StorageType"] = value; }
            }
        }
    }

    /// <summary>The settings every ESM shares.</summary>
    [Serializable]
    public class EsmGlobalSettingsDS : DataSet
    {
        /// <summary>An empty dataset with its tables.</summary>
        public EsmGlobalSettingsDS()
        {
            DataSetName = "EsmGlobalSettingsDS";
            Tables.Add(new EsmGlobalSettingsDataTable());
        }

        /// <summary>The settings (one row).</summary>
        public EsmGlobalSettingsDataTable EsmGlobalSettings
        {
            get { return (EsmGlobalSettingsDataTable)Tables["EsmGlobalSettings"]; }
        }

        /// <summary>The settings (one row).</summary>
        [Serializable]
        public class EsmGlobalSettingsDataTable : TypedTableBase<EsmGlobalSettingsRow>
        {
            /// <summary>The table with its columns.</summary>
            public EsmGlobalSettingsDataTable()
            {
                TableName = "EsmGlobalSettings";
                Columns.Add("RetentionDays", typeof(int));
                Columns.Add("GenerateEventOnInsufficientEsmRetention", typeof(bool));
                Columns.Add("BookmarksRetentionPeriod", typeof(int));
            }

            /// <summary>The number of rows.</summary>
            public int Count
            {
                get { return Rows.Count; }
            }

            /// <summary>The row at <paramref name="index"/>.</summary>
            public EsmGlobalSettingsRow this[int index]
            {
                get { return (EsmGlobalSettingsRow)Rows[index]; }
            }

            /// <summary>A new row of the table, not added yet.</summary>
            public EsmGlobalSettingsRow NewEsmGlobalSettingsRow()
            {
                return (EsmGlobalSettingsRow)NewRow();
            }

            /// <summary>Adds the row.</summary>
            public void AddEsmGlobalSettingsRow(EsmGlobalSettingsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(EsmGlobalSettingsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EsmGlobalSettingsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new EsmGlobalSettingsDataTable();
            }
        }

        /// <summary>A row of the EsmGlobalSettings table.</summary>
        public class EsmGlobalSettingsRow : DataRow
        {
            internal EsmGlobalSettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>How long the ESMs keep video (days).</summary>
            public int RetentionDays
            {
                get { return (int)this["RetentionDays"]; }
                set { this["RetentionDays"] = value; }
            }

            /// <summary>True to raise an event when an ESM cannot keep video long enough.</summary>
            public bool GenerateEventOnInsufficientEsmRetention
            {
                get { return (bool)this["GenerateEventOnInsufficientEsmRetention"]; }
                set { this["GenerateEventOnInsufficientEsmRetention"] = value; }
            }

            /// <summary>The days bookmarks are kept.</summary>
            public int BookmarksRetentionPeriod { get { return (int)this["BookmarksRetentionPeriod"]; } }

            /// <summary>Whether no retention period is set.</summary>
            public bool IsBookmarksRetentionPeriodNull()
            {
                return IsNull("BookmarksRetentionPeriod");
            }
        }
    }
}

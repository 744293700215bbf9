using System;
using System.Data;

namespace Detector.DataManagement
{
    /// <summary>
    /// The detection table: one row per detected parameter, keyed by its section and name. As
    /// XML (ReadXml/WriteXml) it is
    /// &lt;ExtractedParamsDS&gt;&lt;ParamsTable&gt;&lt;SectionName/&gt;&lt;ParamName/&gt;&lt;Value/&gt;&lt;/ParamsTable&gt;...&lt;/ExtractedParamsDS&gt;.
    /// </summary>
    public class ExtractedParamsDS : DataSet
    {
        private readonly ParamsTableDataTable m_paramsTable;

        /// <summary>An empty detection table.</summary>
        public ExtractedParamsDS()
        {
            DataSetName = "ExtractedParamsDS";
            m_paramsTable = new ParamsTableDataTable();
            Tables.Add(m_paramsTable);
        }

        /// <summary>The parameters.</summary>
        public ParamsTableDataTable ParamsTable
        {
            get { return m_paramsTable; }
        }

        /// <summary>
        /// The parameters table: SectionName, ParamName (together the primary key) and Value.
        /// </summary>
        public class ParamsTableDataTable : DataTable
        {
            private readonly DataColumn m_sectionNameColumn;
            private readonly DataColumn m_paramNameColumn;
            private readonly DataColumn m_valueColumn;

            /// <summary>An empty parameters table.</summary>
            public ParamsTableDataTable()
                : base("ParamsTable")
            {
                m_sectionNameColumn = Columns.Add("SectionName", typeof(string));
                m_paramNameColumn = Columns.Add("ParamName", typeof(string));
                m_valueColumn = Columns.Add("Value", typeof(string));
                PrimaryKey = new DataColumn[] { m_sectionNameColumn, m_paramNameColumn };
            }

            internal DataColumn ValueColumn
            {
                get { return m_valueColumn; }
            }

            /// <summary>The row of a section's parameter, or null.</summary>
            public ParamsTableRow FindBySectionNameParamName(string sectionName, string paramName)
            {
                return (ParamsTableRow)Rows.Find(new object[] { sectionName, paramName });
            }

            /// <summary>Adds a parameter; a second row for the same section and name is refused.</summary>
            public ParamsTableRow AddParamsTableRow(string sectionName, string paramName, string value)
            {
                ParamsTableRow row = (ParamsTableRow)NewRow();
                row.ItemArray = new object[] { sectionName, paramName, value };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance()
            {
                return new ParamsTableDataTable();
            }

            protected override Type GetRowType()
            {
                return typeof(ParamsTableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ParamsTableRow(builder);
            }
        }

        /// <summary>One detected parameter.</summary>
        public class ParamsTableRow : DataRow
        {
            internal ParamsTableRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>The parameter's value.</summary>
            public string Value
            {
                get { return this[((ParamsTableDataTable)Table).ValueColumn] as string; }
                set { this[((ParamsTableDataTable)Table).ValueColumn] = value; }
            }
        }
    }
}

using System;
using System.Data;

namespace Syravex.Video.Data.TypedDataSet
{
    /// <summary>
    /// Computers of the site with their names and addresses.
    /// </summary>
    [Serializable]
    public class GetComputerDS : DataSet
    {
        /// <summary>An empty set.</summary>
        public GetComputerDS()
        {
            proc_GetComputerById = new proc_GetComputerByIdDataTable();
            Tables.Add(proc_GetComputerById);
        }

        /// <summary>The computers.</summary>
        public proc_GetComputerByIdDataTable proc_GetComputerById { get; private set; }

        /// <summary>The computers table.</summary>
        [Serializable]
        public class proc_GetComputerByIdDataTable : TypedTable<proc_GetComputerByIdRow>
        {
            /// <summary>An empty table.</summary>
            public proc_GetComputerByIdDataTable()
                : base("proc_GetComputerById", "compid", typeof(int), "compname", typeof(string), "ipaddr", typeof(string))
            {
            }

            /// <inheritdoc/>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new proc_GetComputerByIdRow(builder);
            }
        }

        /// <summary>A computer.</summary>
        public class proc_GetComputerByIdRow : DataRow
        {
            internal proc_GetComputerByIdRow(DataRowBuilder builder)
                : base(builder)
            {
            }

            /// <summary>The computer's ID.</summary>
            public int compid { get { return (int)this["compid"]; } }
            /// <summary>The computer's name.</summary>
            public string compname { get { return this["compname"] as string; } }
            /// <summary>The computer's IP address.</summary>
            public string ipaddr { get { return this["ipaddr"] as string; } }
        }
    }
}

using System;

namespace Syravex.Video.Data.DataAccess.DataTransferObjects
{
    /// <summary>
    /// Maps a DTO property to a column of its table or query.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class DTOFieldAttribute : Attribute
    {
        /// <summary>
        /// Maps the property to <paramref name="columnName"/>.
        /// </summary>
        public DTOFieldAttribute(string columnName)
        {
            ColumnName = columnName;
        }

        /// <summary>The column name.</summary>
        public string ColumnName { get; private set; }

        /// <summary>True for the columns that identify a row; a DTO without key columns is identified by all of them.</summary>
        public bool IsKey { get; set; }
    }

    /// <summary>
    /// Names the table a DTO is read from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class DTOTableAttribute : Attribute
    {
        /// <summary>
        /// Reads the DTO from <paramref name="tableName"/>.
        /// </summary>
        public DTOTableAttribute(string tableName)
        {
            TableName = tableName;
        }

        /// <summary>The table (or view) name.</summary>
        public string TableName { get; private set; }
    }
}

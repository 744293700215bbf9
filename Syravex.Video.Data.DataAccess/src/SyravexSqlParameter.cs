using System;
using System.Data;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// A command parameter independent of the database server: the driver turns it into its own
    /// parameter type, and copies output values back into <see cref="Value"/> after the call.
    /// </summary>
    [Serializable]
    public class SyravexSqlParameter
    {
        /// <summary>
        /// An input parameter whose type is taken from its value.
        /// </summary>
        public SyravexSqlParameter(string name, object value)
            : this(name, null, 0, ParameterDirection.Input, value)
        {
        }

        /// <summary>
        /// An input parameter of an explicit type.
        /// </summary>
        public SyravexSqlParameter(string name, DbType dbType, object value)
            : this(name, dbType, 0, ParameterDirection.Input, value)
        {
        }

        /// <summary>
        /// A parameter of an explicit type, size and direction.
        /// </summary>
        public SyravexSqlParameter(string name, DbType? dbType, int size, ParameterDirection direction, object value)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A parameter needs a name.", "name");
            }

            Name = name;
            DbType = dbType;
            Size = size;
            Direction = direction;
            Value = value;
        }

        /// <summary>The parameter name, with or without the leading '@'.</summary>
        public string Name { get; private set; }

        /// <summary>The database type, or null to infer it from the value.</summary>
        public DbType? DbType { get; private set; }

        /// <summary>The size for variable-length types, 0 to infer it.</summary>
        public int Size { get; private set; }

        /// <summary>Whether the value goes in, comes out, or both.</summary>
        public ParameterDirection Direction { get; private set; }

        /// <summary>The value; null is sent as DBNull. Holds the returned value for output parameters after the call.</summary>
        public object Value { get; set; }
    }
}

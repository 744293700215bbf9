using System;
using System.Data;
using System.Data.SqlClient;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The Microsoft SQL Server driver, over System.Data.SqlClient.
    /// </summary>
    public class SqlServerDriver : DriverBase
    {
        private readonly string m_connectionString;

        /// <summary>
        /// A driver connecting with <paramref name="connectionString"/> (null or empty: no server to reach).
        /// </summary>
        public SqlServerDriver(string connectionString)
        {
            m_connectionString = connectionString ?? string.Empty;
        }

        /// <summary>
        /// Opens a connection; any failure to open it (a missing or malformed connection string,
        /// an unreachable server, refused credentials) is thrown as <see cref="CannotConnectDbException"/>.
        /// </summary>
        public override IDbConnection CreateDatabaseConnection()
        {
            SqlConnection connection = null;

            try
            {
                connection = new SqlConnection(m_connectionString);
                connection.Open();
            }
            catch (Exception ex)
            {
                if (connection != null)
                {
                    connection.Dispose();
                }

                IConnectionParser parser = new SqlConnectionParser();
                string server = parser.Parse(m_connectionString) ? parser.Server : string.Empty;
                throw new CannotConnectDbException(server, ex);
            }

            return connection;
        }

        /// <inheritdoc />
        public override IDbCommand CreateDatabaseCommand()
        {
            return new SqlCommand();
        }

        /// <inheritdoc />
        public override IDbDataAdapter CreateDatabaseDataAdapter(IDbCommand command)
        {
            return new SqlDataAdapter((SqlCommand)command);
        }

        /// <summary>
        /// A SqlParameter named with a leading '@', its value DBNull when null, its type and size
        /// set only when given.
        /// </summary>
        protected override IDataParameter CreateParameter(SyravexSqlParameter parameter)
        {
            SqlParameter sqlParameter = new SqlParameter();
            sqlParameter.ParameterName = parameter.Name.StartsWith("@") ? parameter.Name : "@" + parameter.Name;

            if (parameter.DbType.HasValue)
            {
                sqlParameter.DbType = parameter.DbType.Value;
            }

            if (parameter.Size > 0)
            {
                sqlParameter.Size = parameter.Size;
            }

            sqlParameter.Direction = parameter.Direction;
            sqlParameter.Value = parameter.Value ?? DBNull.Value;

            return sqlParameter;
        }
    }
}

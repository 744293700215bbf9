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
            return OpenConnection(() => new SqlConnection(m_connectionString), () =>
            {
                IConnectionParser parser = new SqlConnectionParser();
                return parser.Parse(m_connectionString) ? parser.Server : string.Empty;
            });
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
    }
}

using System;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Security;
using Syravex.Video.Internal;

namespace Syravex.VideoSolutions.Helpers
{
    /// <summary>
    /// The identity a service acts under when it works for itself (grooming, internal look-ups).
    /// </summary>
    public static class Security
    {
        /// <summary>The database server kind the product runs on.</summary>
        public const string DatabaseServerType = "SQL Server";

        /// <summary>The database server kind of a connection setting that names a host (Npgsql's form).</summary>
        public const string PostgreSqlServerType = "PostgreSQL";

        /// <summary>
        /// The token of the running service: the account it runs as, this host and this program,
        /// with the services' own security id and the database set at installation (none when
        /// that setting is missing). The setting chooses the driver: one that names a host
        /// ("Host=...;Database=...") is a PostgreSQL one, any other a SQL Server one.
        /// </summary>
        public static ISecurityToken GetAuthenticationToken()
        {
            string connection;
            try
            {
                connection = EnvironmentInfo.GetDBConnect();
            }
            catch (InvalidOperationException)
            {
                connection = null;
            }
            bool postgreSql = connection != null && connection.IndexOf("Host=", StringComparison.OrdinalIgnoreCase) >= 0;
            return new Token(Environment.UserName, EnvironmentInfo.CurrentHostName, EnvironmentInfo.CurrentProcessName,
                Token.SystemSid, connection, postgreSql ? PostgreSqlServerType : DatabaseServerType);
        }
    }
}

/*
 * Parses a SQL Server connection string with SqlConnectionStringBuilder and exposes its server,
 * database, user, password and integrated security values as properties. Parse clears every
 * property first, so after a false return they hold empty strings and false, never values left
 * from an earlier call.
 */
using System;
using System.Data.SqlClient;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Reads SQL Server connection strings (any of the keyword synonyms SqlClient accepts:
    /// Server/Data Source/Address, Database/Initial Catalog, User ID/UID, Password/PWD,
    /// Integrated Security/Trusted_Connection).
    /// </summary>
    public class SqlConnectionParser : IConnectionParser
    {
        /// <inheritdoc />
        public bool Parse(string connectionString)
        {
            // Cleared before any check, so a null, empty or unreadable string leaves no earlier
            // connection's values behind.
            Server = string.Empty;
            Database = string.Empty;
            UserId = string.Empty;
            Password = string.Empty;
            IntegratedSecurity = false;

            if (string.IsNullOrEmpty(connectionString))
            {
                return false;
            }

            SqlConnectionStringBuilder builder;
            try
            {
                // Either exception the builder throws for a string it cannot read becomes a false
                // return, with the properties still cleared.
                builder = new SqlConnectionStringBuilder(connectionString);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }

            // The builder resolves keyword synonyms, so "Data Source" and "Server" both land in
            // Server. Keys missing from the string come back as the builder's defaults: empty
            // strings and false.
            Server = builder.DataSource;
            Database = builder.InitialCatalog;
            UserId = builder.UserID;
            Password = builder.Password;
            IntegratedSecurity = builder.IntegratedSecurity;

            return true;
        }

        /// <inheritdoc />
        public string Server { get; private set; }

        /// <inheritdoc />
        public string Database { get; private set; }

        /// <inheritdoc />
        public string UserId { get; private set; }

        /// <inheritdoc />
        public string Password { get; private set; }

        /// <inheritdoc />
        public bool IntegratedSecurity { get; private set; }
    }
}

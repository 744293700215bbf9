using System;
using System.Collections;
using System.Data;
using System.Text;

using Npgsql;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// The PostgreSQL driver, over Npgsql. A stored procedure becomes the PostgreSQL function of the
    /// same name, called with its input parameters by name (SQL Server's <c>@Name</c> is the
    /// function's argument <c>name</c>): <c>SELECT * FROM name("name" =&gt; @Name, ...)</c>. The
    /// function's rows are the call's result set; output parameters take the values of the
    /// first row's columns of their names (the function's OUT arguments). Statements keep their
    /// <c>@name</c> parameters. Dates go in and out as timestamps without time zone, as SQL
    /// Server's datetime does.
    /// </summary>
    public class PostgreSqlDriver : DriverBase
    {
        private readonly string m_connectionString;

        static PostgreSqlDriver()
        {
            // A DateTime is written as it stands, whatever its Kind, as SqlClient does.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        }

        /// <summary>
        /// A driver connecting with <paramref name="connectionString"/>, an Npgsql connection string
        /// (null or empty: no server to reach).
        /// </summary>
        public PostgreSqlDriver(string connectionString)
        {
            m_connectionString = connectionString ?? string.Empty;
        }

        /// <summary>
        /// Opens a connection; any failure to open it (a missing or malformed connection string,
        /// an unreachable server, refused credentials) is thrown as <see cref="CannotConnectDbException"/>.
        /// </summary>
        public override IDbConnection CreateDatabaseConnection()
        {
            // The sessions hold their own transactions: a connection joins no ambient
            // System.Transactions transaction (Mono's WCF leaves one on the thread that opens a
            // transaction-flow listener, e.g. a net.tcp service host).
            return OpenConnection(() => new NpgsqlConnection(new NpgsqlConnectionStringBuilder(m_connectionString) { Enlist = false }.ConnectionString), () =>
            {
                try
                {
                    NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(m_connectionString);
                    return builder.Host + ":" + builder.Port;
                }
                catch (ArgumentException)
                {
                    return string.Empty;
                }
            });
        }

        /// <inheritdoc />
        public override IDbCommand CreateDatabaseCommand()
        {
            return new NpgsqlCommand();
        }

        /// <inheritdoc />
        public override IDbDataAdapter CreateDatabaseDataAdapter(IDbCommand command)
        {
            return new NpgsqlDataAdapter((NpgsqlCommand)command);
        }

        /// <summary>
        /// The command of <see cref="DriverBase.PrepareCommand"/>; a stored procedure is turned into
        /// the statement calling the function of that name.
        /// </summary>
        public override IDbCommand PrepareCommand(IDbConnection connection, IDbTransaction transaction, string commandText, CommandType commandType, IList sqlparaps)
        {
            IDbCommand command = base.PrepareCommand(connection, transaction, commandText, commandType, sqlparaps);

            if (commandType == CommandType.StoredProcedure)
            {
                StringBuilder call = new StringBuilder("SELECT * FROM ").Append(commandText).Append('(');
                string separator = string.Empty;

                foreach (IDataParameter parameter in command.Parameters)
                {
                    if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                    {
                        // Quoted, so that a name such as "user" stays an argument name; lower case,
                        // as PostgreSQL folds the unquoted names of a function's arguments.
                        string name = parameter.ParameterName.TrimStart('@');
                        call.Append(separator).Append('"').Append(name.ToLowerInvariant()).Append("\" => @").Append(name);
                        separator = ", ";
                    }
                }

                command.CommandText = call.Append(')').ToString();
                command.CommandType = CommandType.Text;
            }

            return command;
        }
    }
}

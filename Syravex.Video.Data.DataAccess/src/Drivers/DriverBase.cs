/*
 * Runs statements and stored procedures over any ADO.NET provider. InstantiateDriver picks the
 * concrete driver by server type, and each subclass supplies the provider's connection, command
 * and adapter. Every execution method first builds its command with PrepareCommand, which turns
 * SyravexSqlParameters into provider parameters in list order. After the call, CopyOutputValues
 * writes output values back into the caller's objects by that same position. The static loggers
 * are shared by all drivers and time operations for the "DataAccessDiags" log, which FormatSql
 * feeds with readable statement text.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;

using Syravex.Video.Internal;
using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.Logging.Helpers;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Runs commands over any ADO.NET provider; a server's driver supplies the provider's objects
    /// and turns <see cref="SyravexSqlParameter"/>s into the provider's parameters.
    /// </summary>
    public abstract class DriverBase : IDriver
    {
        /// <summary>
        /// The three durations (2 s, 1 s and 0.5 s) are handed to the elapsed-time logger in error,
        /// warning, info order.
        /// </summary>
        private static readonly TimeSpan s_errorThreshold = TimeSpan.FromSeconds(2);
        private static readonly TimeSpan s_warningThreshold = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan s_infoThreshold = TimeSpan.FromSeconds(0.5);

        /// <summary>
        /// Read once, when the type initializes, and shared by every driver instance and thread.
        /// </summary>
        private static readonly ISystemLog s_diagsLogger = GlobalLogManager.GetLogger("DataAccessDiags").SystemLogger;
        private static readonly ElapsedTimeLogger s_elapsedTimeLogger = new ElapsedTimeLogger(s_diagsLogger, s_errorThreshold, s_warningThreshold, s_infoThreshold);

        /// <summary>
        /// Creates the driver of <paramref name="serverType"/>, connecting with the token's
        /// connection string (none when the token is null). Returns null for a server type without a driver.
        /// </summary>
        public static IDriver InstantiateDriver(Token token, ServerTypes serverType)
        {
            // Stays null for any server type other than the two below, so callers must check the
            // result.
            IDriver driver = null;

            if (serverType == ServerTypes.SQLServer)
            {
                driver = new SqlServerDriver(token != null ? token.DBConnectionString : null);
            }
            else if (serverType == ServerTypes.PostgreSQL)
            {
                driver = new PostgreSqlDriver(token != null ? token.DBConnectionString : null);
            }

            return driver;
        }

        /// <summary>
        /// Starts timing a database operation for the "DataAccessDiags" log; null when that log is
        /// off. The description is built only when the time is written.
        /// </summary>
        public static AutoElapsedTimeLogger CreateAutoElapsedTimeLogger(AutoElapsedTimeLogger.Func<string> getOperationDescDelegate)
        {
            // When no level of the log is enabled, no timer is created and null is returned.
            if (s_diagsLogger.IsDebugEnabled || s_diagsLogger.IsInfoEnabled || s_diagsLogger.IsWarnEnabled || s_diagsLogger.IsErrorEnabled)
            {
                return new AutoElapsedTimeLogger(s_elapsedTimeLogger, getOperationDescDelegate);
            }

            return null;
        }

        /// <summary>
        /// The statement followed by its parameters, for the log: <c>sql [@a=1, @b='x', @c=NULL]</c>.
        /// </summary>
        public static string FormatSql(string sql, IList sqlparams)
        {
            StringBuilder text = new StringBuilder(sql);

            // A null or empty list gives the statement alone, with no brackets.
            if (sqlparams != null && sqlparams.Count > 0)
            {
                text.Append(" [");
                for (int i = 0; i < sqlparams.Count; i++)
                {
                    if (i > 0)
                    {
                        text.Append(", ");
                    }

                    string name;
                    object value;
                    SyravexSqlParameter parameter = sqlparams[i] as SyravexSqlParameter;
                    if (parameter != null)
                    {
                        name = parameter.Name;
                        value = parameter.Value;
                    }
                    else
                    {
                        // An item that is neither parameter type is logged as "@?=" followed by
                        // the item itself as its value.
                        IDataParameter dataParameter = sqlparams[i] as IDataParameter;
                        name = dataParameter != null ? dataParameter.ParameterName : "?";
                        value = dataParameter != null ? dataParameter.Value : sqlparams[i];
                    }

                    // Both "Id" and "@Id" with value 5 print as "@Id=5".
                    if (!name.StartsWith("@"))
                    {
                        text.Append('@');
                    }
                    text.Append(name).Append('=');

                    if (value == null || value is DBNull)
                    {
                        text.Append("NULL");
                    }
                    else if (value is string || value is DateTime || value is Guid)
                    {
                        // Strings, dates and GUIDs are quoted, so "x" prints as 'x' and a null
                        // value prints as NULL.
                        text.Append('\'').Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append('\'');
                    }
                    else
                    {
                        // Invariant culture keeps 1.5 as "1.5" whatever the thread's culture.
                        text.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                    }
                }
                text.Append(']');
            }

            return text.ToString();
        }

        /// <inheritdoc />
        public abstract IDbConnection CreateDatabaseConnection();

        /// <summary>
        /// Creates and opens a connection with <paramref name="create"/>; any failure is thrown as
        /// <see cref="CannotConnectDbException"/> naming the server that <paramref name="server"/> reads
        /// from the connection string.
        /// </summary>
        protected static IDbConnection OpenConnection(Func<IDbConnection> create, Func<string> server)
        {
            IDbConnection connection = null;

            // Every failure is wrapped, including one thrown by create itself. The server name is
            // computed only on this failure path.
            try
            {
                connection = create();
                connection.Open();
            }
            catch (Exception ex)
            {
                // A connection that was created but failed to open is disposed, so it is not left
                // behind when the exception propagates.
                if (connection != null)
                {
                    connection.Dispose();
                }

                throw new CannotConnectDbException(server(), ex);
            }

            return connection;
        }

        /// <inheritdoc />
        public abstract IDbCommand CreateDatabaseCommand();

        /// <inheritdoc />
        public abstract IDbDataAdapter CreateDatabaseDataAdapter(IDbCommand command);

        /// <summary>
        /// The provider's parameter for one entry of a parameter list, made by <paramref name="command"/>:
        /// named with a leading '@', its value DBNull when null, its type and size set only when given.
        /// </summary>
        private static IDataParameter CreateParameter(IDbCommand command, SyravexSqlParameter parameter)
        {
            IDbDataParameter dataParameter = command.CreateParameter();
            // "Id" becomes "@Id", and "@Id" is kept as is. FormatSql and GetCommandParameterValue
            // follow the same rule.
            dataParameter.ParameterName = parameter.Name.StartsWith("@") ? parameter.Name : "@" + parameter.Name;

            // Without a DbType, the provider infers the type from the value.
            if (parameter.DbType.HasValue)
            {
                dataParameter.DbType = parameter.DbType.Value;
            }

            // A size of 0 or less keeps the provider's default size.
            if (parameter.Size > 0)
            {
                dataParameter.Size = parameter.Size;
            }

            dataParameter.Direction = parameter.Direction;
            // A null value is sent as DBNull so that the parameter carries SQL NULL.
            // CopyOutputValues maps it back to null.
            dataParameter.Value = parameter.Value ?? DBNull.Value;

            return dataParameter;
        }

        /// <inheritdoc />
        public void DisposeDatabaseDataAdapter(IDbDataAdapter adapter)
        {
            IDisposable disposable = adapter as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <inheritdoc />
        public object GetCommandParameterValue(IDbCommand command, string parameterName)
        {
            // The name is tried as given first, then with a leading '@'. For example, "Count" is
            // looked up as "@Count" when no "Count" exists.
            if (!command.Parameters.Contains(parameterName) && !parameterName.StartsWith("@"))
            {
                parameterName = "@" + parameterName;
            }
            return ((IDataParameter)command.Parameters[parameterName]).Value;
        }

        /// <inheritdoc />
        public DataSet FillDataSet(IDbDataAdapter dataAdapter, DataSet ds)
        {
            dataAdapter.Fill(ds);
            return ds;
        }

        /// <inheritdoc />
        public DataSet SPCallReaderTypedDataSet(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps, DataSet ds)
        {
            // The command is disposed after the fill, and the output values are copied before that
            // happens.
            using (IDbCommand command = PrepareCommand(connection, transaction, sSPName, commandType, sqlparaps))
            {
                IDbDataAdapter adapter = CreateDatabaseDataAdapter(command);
                try
                {
                    // The result sets come back as "Table", "Table1", ...: they go into the
                    // data set's own tables in order, so a typed data set keeps its schema.
                    for (int i = 0; i < ds.Tables.Count; i++)
                    {
                        // For a data set holding Orders and Lines, "Table" maps to Orders and
                        // "Table1" maps to Lines. Extra result sets have no mapping and keep their
                        // default names.
                        adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i.ToString(CultureInfo.InvariantCulture), ds.Tables[i].TableName);
                    }

                    FillDataSet(adapter, ds);
                }
                finally
                {
                    // The adapter is disposed even when the fill throws.
                    DisposeDatabaseDataAdapter(adapter);
                }

                // This runs after the fill has read every result set, when the provider exposes
                // output values.
                CopyOutputValues(command, sqlparaps);
            }

            return ds;
        }

        /// <inheritdoc />
        public IDataReader SPCallReaderDataReader(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps)
        {
            // The command is not disposed here, because the returned reader still uses it. The
            // caller owns the reader and must close it.
            IDbCommand command = PrepareCommand(connection, transaction, sSPName, commandType, sqlparaps);
            return command.ExecuteReader();
        }

        /// <inheritdoc />
        public int SPCallWriter(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps)
        {
            using (IDbCommand command = PrepareCommand(connection, transaction, sSPName, commandType, sqlparaps))
            {
                // The count is the rows affected as the provider reports them.
                int rows = command.ExecuteNonQuery();
                CopyOutputValues(command, sqlparaps);
                return rows;
            }
        }

        /// <inheritdoc />
        public void SPCallExecute(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps)
        {
            // The row count is discarded.
            SPCallWriter(connection, transaction, sSPName, commandType, sqlparaps);
        }

        /// <inheritdoc />
        public long SPCallInsert(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps)
        {
            object id = SPGetScalar(connection, transaction, sSPName, commandType, sqlparaps);

            // No row or a NULL scalar gives -1. Otherwise the value is converted, so a decimal 42
            // becomes 42L, and a value outside the long range throws OverflowException.
            if (id == null || id is DBNull)
            {
                return -1L;
            }

            return Convert.ToInt64(id, CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public object SPGetScalar(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps)
        {
            using (IDbCommand command = PrepareCommand(connection, transaction, sSPName, commandType, sqlparaps))
            {
                object result = command.ExecuteScalar();
                CopyOutputValues(command, sqlparaps);
                return result;
            }
        }

        /// <summary>
        /// A command of the provider on <paramref name="connection"/> and <paramref name="transaction"/>,
        /// with the text, type and parameters given.
        /// </summary>
        public virtual IDbCommand PrepareCommand(IDbConnection connection, IDbTransaction transaction, string commandText, CommandType commandType, IList sqlparaps)
        {
            // Virtual so that a server's driver can rework the command. PostgreSqlDriver rewrites
            // stored procedures into function calls.
            IDbCommand command = CreateDatabaseCommand();
            command.Connection = connection;
            command.Transaction = transaction;
            command.CommandText = commandText;
            command.CommandType = commandType;

            if (sqlparaps != null)
            {
                // Parameters are added in list order, one per item. CopyOutputValues depends on
                // this order to pair items by index.
                foreach (object item in sqlparaps)
                {
                    SyravexSqlParameter parameter = item as SyravexSqlParameter;
                    if (parameter != null)
                    {
                        command.Parameters.Add(CreateParameter(command, parameter));
                    }
                    else if (item is IDataParameter)
                    {
                        // A provider parameter is added as it stands, and CopyOutputValues leaves
                        // its value where the provider put it.
                        command.Parameters.Add(item);
                    }
                    else
                    {
                        // A null item or any other type rejects the whole list before anything
                        // runs.
                        throw new ArgumentException("A parameter list holds SyravexSqlParameter or IDataParameter items, not " + (item == null ? "null" : item.GetType().FullName) + ".", "sqlparaps");
                    }
                }
            }

            return command;
        }

        // Output, input-output and return values come back into the SyravexSqlParameters the
        // caller passed, which were copied into the command in the same order.
        private static void CopyOutputValues(IDbCommand command, IList sqlparaps)
        {
            if (sqlparaps == null)
            {
                return;
            }

            // Bounded by both counts, in case an override added or removed command parameters.
            for (int i = 0; i < sqlparaps.Count && i < command.Parameters.Count; i++)
            {
                SyravexSqlParameter parameter = sqlparaps[i] as SyravexSqlParameter;
                // Input parameters are skipped. Output, input-output and return-value parameters
                // receive the command's value at the same index.
                if (parameter != null && parameter.Direction != ParameterDirection.Input)
                {
                    object value = ((IDataParameter)command.Parameters[i]).Value;
                    // DBNull comes back as null, the reverse of CreateParameter.
                    parameter.Value = value is DBNull ? null : value;
                }
            }
        }
    }
}

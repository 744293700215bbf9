using System.Collections;
using System.Data;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// What a database server's driver gives the data access layer: connections, commands and
    /// adapters of its own provider, and the calls run on them. Parameter lists hold
    /// <see cref="SyravexSqlParameter"/>s or the provider's own parameters; null means none.
    /// </summary>
    public interface IDriver
    {
        /// <summary>Creates and opens a connection; throws <see cref="CannotConnectDbException"/> when the server cannot be reached.</summary>
        IDbConnection CreateDatabaseConnection();

        /// <summary>Creates an empty command of the provider.</summary>
        IDbCommand CreateDatabaseCommand();

        /// <summary>Creates a data adapter selecting with <paramref name="command"/>.</summary>
        IDbDataAdapter CreateDatabaseDataAdapter(IDbCommand command);

        /// <summary>Releases an adapter made by <see cref="CreateDatabaseDataAdapter"/>.</summary>
        void DisposeDatabaseDataAdapter(IDbDataAdapter adapter);

        /// <summary>The value of a parameter of a command that ran (an output value).</summary>
        object GetCommandParameterValue(IDbCommand command, string parameterName);

        /// <summary>Fills <paramref name="ds"/> through <paramref name="dataAdapter"/> and returns it.</summary>
        DataSet FillDataSet(IDbDataAdapter dataAdapter, DataSet ds);

        /// <summary>Runs a query and fills its result sets into the tables of <paramref name="ds"/>, in order.</summary>
        DataSet SPCallReaderTypedDataSet(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps, DataSet ds);

        /// <summary>Runs a query and returns a reader over its results; the caller disposes it.</summary>
        IDataReader SPCallReaderDataReader(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps);

        /// <summary>Runs a statement and returns the number of rows it affected.</summary>
        int SPCallWriter(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps);

        /// <summary>Runs a statement, ignoring its result.</summary>
        void SPCallExecute(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps);

        /// <summary>Runs an insert and returns the id it selects (its first value), or -1 when it selects none.</summary>
        long SPCallInsert(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps);

        /// <summary>Runs a query and returns its first value.</summary>
        object SPGetScalar(IDbConnection connection, IDbTransaction transaction, string sSPName, CommandType commandType, IList sqlparaps);
    }
}

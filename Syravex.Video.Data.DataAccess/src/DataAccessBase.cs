/*
 * Runs stored procedures, SQL text and DTO queries for derived data-access classes, against SQL
 * Server or PostgreSQL, through a driver built lazily from the caller's security token. One
 * Session per logical call is kept in the remoting CallContext. OpenSession creates it or raises
 * its reference count, so nested calls share one connection and one transaction. The convenience
 * overloads pair OpenSession with CloseSession, or BeginTransactionContext with disposal of the
 * context; writes mark the context completed only after the driver call returns, while reads just
 * open a session and so join any transaction already running. A static flag shared by every
 * instance makes connection failure and recovery get logged once per change of state, and a small
 * factory at the end maps a server type to a connection-string parser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Security;

using Syravex.VideoSolutions.Security;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Diagnostics.Logging.Helpers;

using Syravex.Video.Internal;

using Syravex.Video.Data.DataAccess.DataTransferObjects;
using Syravex.Video.Data.DataAccess.Helpers;

namespace Syravex.Video.Data.DataAccess
{
    public class DataAccessBase
    {
        /// <summary>
        /// Raised by OnInfoMessage, which each OpenSession call hooks to the shared session's own
        /// InfoMessage event.
        /// </summary>
        public event DataAccessInfoMessageEventHandler InfoMessage;

        /// <summary>
        /// Backing field for the lazy DatabaseDriver property; null until the first database call
        /// on this instance.
        /// </summary>
        private IDriver m_databaseDriver;

        /// <summary>
        /// Obtained in the constructor from GlobalLogManager for the runtime type, so a derived
        /// class reports under its own type rather than DataAccessBase.
        /// </summary>
        protected readonly IExtendedLog at;

        /// <summary>
        /// Built in the constructor with a reference back to this instance, so LegacyRetrieveData
        /// runs through the same object and token.
        /// </summary>
        internal DTOPersistenceManager PersistenceManager { get; private set; } 

        private readonly String	m_sCurrentConnectionString = "";

        /// <summary>
        /// Static, so the state is shared by all instances in the process: one instance's failed
        /// connection suppresses repeat error logs from every other instance until a connection is
        /// seen open again.
        /// </summary>
        private static bool m_lastDbStateIsBroken = false; // a flag that toggles on and off to log connection state changes


        /// <summary>
        /// Created on first use by GetACL; stays null while there is no token.
        /// </summary>
        private IACLManager			m_aclManager;

        /// <summary>
        /// Defaults to SQLServer and is changed only by the constructor, from the token's
        /// DatabaseServerType.
        /// </summary>
        protected ServerTypes		m_eServer;

        /// <summary>
        /// Set only in the constructor by an 'as' cast of the supplied ISecurityToken; stays null
        /// when no token is passed.
        /// </summary>
        protected Token CurrentToken { get; private set; } // just a casted version of the interface

        /// <summary>
        /// The parameterless form runs with no token, so driver creation, GetSid and GetACL all see
        /// a null CurrentToken.
        /// </summary>
        public DataAccessBase(): this(null) { }

		public DataAccessBase(ISecurityToken sSecurityToken)
		{
            // The logger is set up first so it exists even if the token check below throws.
            at = GlobalLogManager.GetLogger(GetType());

			if (sSecurityToken != null)
			{
				CurrentToken = sSecurityToken as Token;

				// A token whose SID is -99999 is refused with a SecurityException before the
				// persistence manager or server type are set up.
				if (CurrentToken.SID == -99999)
					throw new System.Security.SecurityException( "invalid user" );
			}

            // Created before the server type is resolved, since only a reference to this instance
            // is handed over.
            PersistenceManager = new DTOPersistenceManager(this);

            // try to use the savely first
            m_eServer = ServerTypes.SQLServer;

			// if we have a token
			if (CurrentToken != null)
			{	
				string sserver = CurrentToken.DatabaseServerType;

			    // The match ignores case, so "sql server" also selects SQLServer; any value other
			    // than the two names, including null or empty, keeps the SQLServer default.
			    if (sserver != null && sserver.Length > 0 && String.Compare(sserver, "SQL Server", true) == 0)
			    {
			        m_eServer = ServerTypes.SQLServer;
			    }
			    else if (String.Compare(sserver, "PostgreSQL", true) == 0)
			    {
			        m_eServer = ServerTypes.PostgreSQL;
			    }

			    // The connection string is copied only when a token exists; otherwise it stays
			    // empty.
			    m_sCurrentConnectionString = CurrentToken.DBConnectionString;
			}
		}

        #region Database Specific Functions

        [System.ComponentModel.Description("www")]
        public ServerTypes Server
        {
            // Read-only view of the server type chosen in the constructor.
            get { return m_eServer; }
        }

        private IDriver DatabaseDriver
        {
            get
            {
                if (m_databaseDriver == null)
                {
                    // Created once per instance from the token (possibly null) and the server
                    // type, then cached; later calls reuse the same driver.
                    m_databaseDriver = DriverBase.InstantiateDriver(CurrentToken, m_eServer);

                    if (m_databaseDriver == null)
                    {
                        // Thrown on every access while instantiation keeps returning null, since
                        // nothing is cached in that case.
                        throw new SyravexException("Cannot instantiate a database driver. Data access cannot be performed.");
                    }
                }

                return m_databaseDriver;
            }
        }

        /// <summary>
        /// Used only when OpenSession creates a new session. It wraps the driver call so connection
        /// failures and recoveries are logged once per transition, not on every attempt.
        /// </summary>
        private IDbConnection CreateDatabaseConnection()
        {
            IDbConnection connection;

            try
            {
                connection = DatabaseDriver.CreateDatabaseConnection();

                // log the connection state only when there is a flip in connection state
                if (DataAccessBase.m_lastDbStateIsBroken)
                {
                    // Recovery is reported only if the probe leaves the new connection open.
                    // Otherwise the flag stays set and the next new session tries again.
                    if (DataAccessBase.TestConnection(connection))
                    {
                        object method = Syravex.VideoSolutions.Services.AssemblyStrings.Warning.DatabaseConnectionRestored.Format(connection.ConnectionString);
                        at.Warn(method);
                        DataAccessBase.m_lastDbStateIsBroken = false;
                    }
                }
            }
            catch (CannotConnectDbException exception)
            {
                // Example: three failed attempts then one success produce one error log (first
                // failure) and one warning (the success), because the flag suppresses the repeats.
                if (!DataAccessBase.m_lastDbStateIsBroken)
                {
                    at.Error((object) exception.ExtendedInfo);
                    DataAccessBase.m_lastDbStateIsBroken = true;
                }
                // The exception always propagates, so OpenSession fails and no session is stored
                // in the call context.
                throw;
            }

            return connection;
        }

        #region = static methods = 

        /// <summary>
        /// Runs a probe query and swallows any failure; the result depends only on whether the
        /// connection reports Open afterwards, not on whether the query succeeded.
        /// </summary>
        private static bool TestConnection(IDbConnection connection)
        {
            try
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "Select 1 From Users2";
                    command.ExecuteNonQuery();
                }
            }
            catch
            {
            }

            return connection.State == ConnectionState.Open;
        }

        /// <summary>
        /// Unlike CreateDatabaseConnection, this neither reads nor changes the shared broken-state
        /// flag. Any exception, including failure to build the driver, yields false, and the
        /// connection is disposed before returning.
        /// </summary>
        protected bool PingDatabase()
        {
            bool succeeded = false;

            try
            {
                using (IDbConnection connection = DatabaseDriver.CreateDatabaseConnection())
                {
                    succeeded = TestConnection(connection);
                }
            }
            catch
            {
            }
            return succeeded;
        }

        #endregion


        /// <summary>
        /// This and the next few helpers pass straight to the driver; each call forces the lazy
        /// DatabaseDriver, so they can throw SyravexException when no driver can be built.
        /// </summary>
        protected IDbCommand CreateDatabaseCommand()
        {
            return DatabaseDriver.CreateDatabaseCommand();
        }

        protected IDbDataAdapter CreateDatabaseDataAdapter(IDbCommand command)
        {
            return DatabaseDriver.CreateDatabaseDataAdapter(command);
        }

        protected void DisposeDatabaseDataAdapter(IDbDataAdapter adapter)
        {
            DatabaseDriver.DisposeDatabaseDataAdapter(adapter);
        }

        protected object GetCommandParameterValue(IDbCommand command, string parameterName)
        {
            return DatabaseDriver.GetCommandParameterValue(command, parameterName);
        }

        // Fill the DataSet by calling the DataAdapter Fill method.
        protected DataSet FillDataSet(IDbDataAdapter dataAdapter, DataSet ds)
        {
            return DatabaseDriver.FillDataSet(dataAdapter, ds);
        }

        /// <summary>
        /// Closes the database connection.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <remarks>-80043 Closing any database connection that is in broken or closed state does not
        /// generate an error.</remarks>
        protected static void CloseDatabaseConnection(IDbConnection connection)
        {
            // Null and non-Open states are skipped silently, so this can be called on a connection
            // in any state.
            if (connection != null && connection.State == ConnectionState.Open)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Throws instead of returning a default when the instance was built without a token.
        /// </summary>
        internal int GetSid()
        {
            int sid;

            if (CurrentToken != null)
            {
                sid = CurrentToken.SID;
            }
            else
            {
                throw new System.Exception("Access Denied. Token is not Initialized");
            }

            return sid;
        }

        /// <summary>
        /// The values start as the process name and host name. When the thread's identity is an
        /// ISyravexIdentity, its non-empty values win and the token is ignored, even if both
        /// identity values are empty. Otherwise the token's non-empty ApplicationName and HostName
        /// are used.
        /// </summary>
        protected void GetApplicationNameAndHostName(ref String applicationName, ref String friendlyHostName)
        {
            applicationName = EnvironmentInfo.CurrentProcessName;
            friendlyHostName = EnvironmentInfo.CurrentHostName;

            if (Thread.CurrentPrincipal.Identity is ISyravexIdentity)
            {
                ISyravexIdentity identity = (ISyravexIdentity)Thread.CurrentPrincipal.Identity;

                if (identity.ApplicationName != null && identity.ApplicationName != String.Empty)
                {
                    applicationName = identity.ApplicationName;
                }

                if (identity.FriendlyHostName != null && identity.FriendlyHostName != String.Empty)
                {
                    friendlyHostName = identity.FriendlyHostName;
                }

            }
            else
            {

                if (CurrentToken != null && CurrentToken.ApplicationName != null && CurrentToken.ApplicationName != String.Empty)
                {
                    applicationName = CurrentToken.ApplicationName;
                }

                if (CurrentToken != null && CurrentToken.HostName != null && CurrentToken.HostName != String.Empty)
                {
                    friendlyHostName = CurrentToken.HostName;
                }
            }
        }

        /// <summary>
        /// Lazy: the first call asks SetupACLManager for a manager and later calls reuse it. With
        /// no token, or if the factory returns null, every call throws ApplicationException.
        /// </summary>
        internal IACLManager GetACL()
        {
            if (m_aclManager == null)
            {
                SetupACLManager();
            }

            if (m_aclManager == null)
            {
                throw new ApplicationException("Data access class does not have a valid token.");
            }

            return m_aclManager;
        }

        private void SetupACLManager()
        {
            if (CurrentToken != null)
            {
                // The factory receives the token and a null Hashtable.
                m_aclManager = ACLManagerFactory.GetManager(CurrentToken, (Hashtable)null);
            }
        }

        // Helper function to prepare the string for the like operator.
        protected string PrepareStringForLikeOperator( string str)
        {
            // Only SQL Server gets bracket escaping; for any other server type the string is
            // returned unchanged.
            if (m_eServer == ServerTypes.SQLServer)
            {
                // "[" must be escaped first: if "%" were done first, "a%" would become "a[%]" and
                // then "a[[]%]", breaking the brackets just inserted. In this order "50%_[x"
                // becomes "50[%][_][[]x".
                str = str.Replace("[", "[[]");
                str = str.Replace("%", "[%]");
                str = str.Replace("_", "[_]");
            }
            return str;
        }

        /// <summary>
        /// Works on the scalar's text form. Example: 42L gives "42" and then 42; "3.5", text that
        /// is not a number, a value past int range, null and DBNull all give null rather than
        /// throwing.
        /// </summary>
        protected static int? GetIntValueFromDBScalar(object _dbVal)
        {

            int? intVal = null;

            if (_dbVal != null && !(_dbVal is DBNull))
            {
                int v;
                if (int.TryParse(_dbVal.ToString(), out v))
                {
                    intVal = v;
                }
            }

            return intVal;
        }

        #endregion SQLServer specific stuff


        /// <summary>
        /// Re-raises a session message with this instance as sender; nothing happens when no one
        /// has subscribed to InfoMessage.
        /// </summary>
        private void OnInfoMessage(object sender, SessionInfoMessageEventArgs args)
        {
            if (InfoMessage != null)
            {
                InfoMessage(this, new DataAccessInfoMessageEventArgs(args.Message));
            }
        }

        # region = session management=

        /// <summary>
        /// Opens a Session, which represents a single transaction with the database.
        /// 
        /// If a Session already exists, a reference is made to the existing Session.
        /// </summary>
        /// <returns></returns>
        public Session OpenSession()
        {
            return OpenSession(false);
        }

        /// <summary>
        /// Opens a Session, which represents a single transaction with the database.
        /// 
        /// If a Session already exists, a reference is made to the existing Session.
        /// </summary>
        /// <returns></returns>
        public Session OpenSession(bool createCommand)
        {
            // The session lives in the logical call context under Constants.DatabaseSession, so
            // every DataAccessBase instance on the same call path finds and shares it.
            Session session = (Session)CallContext.GetData(Constants.DatabaseSession);

            if (session == null)
            {
                session = new Session();
                // The handler is attached before the connection is made, so if
                // CreateDatabaseConnection throws, the new session is dropped and never stored.
                session.InfoMessage += new SessionInfoMessageEventHandler(OnInfoMessage);

                // Creating the connection forces the lazy driver, so m_databaseDriver is set by
                // the time it is copied into the session below.
                session.DatabaseConnection = CreateDatabaseConnection();

                session.DatabaseConnectionReferences = 1;
                session.Driver = m_databaseDriver;

                if (createCommand)
                {
                    IDbCommand command = CreateDatabaseCommand();
                    command.Connection = session.DatabaseConnection;
                    // The optional command is bound to the session's connection and kept on the
                    // session for reuse.
                    session.DatabaseCommand = command;
                }


                // Stored only after setup succeeds, so a failed open leaves the call context
                // without a session.
                CallContext.SetData(Constants.DatabaseSession, session);
            }
            else
            {
                // Joining an existing session adds one reference and a further handler, so one
                // instance that opens twice gets each message raised twice until it closes.
                session.DatabaseConnectionReferences++;
                session.InfoMessage += new SessionInfoMessageEventHandler(OnInfoMessage);
            }


            return session;
        }

        /// <summary>
        /// Decrements the number of sessions/database connection references.
        ///
        /// If the Reference count reaches 0, the callcontext is destroyed of the session.
        /// 
        ///
        /// </summary>
        /// <returns></returns>
        public bool CloseSession()
        {
            bool closed = false;
            Session session = (Session)CallContext.GetData(Constants.DatabaseSession);

            if (session != null)
            {
                // One handler is removed per close, and only while this instance has subscribers.
                // Removing a freshly built delegate works because delegates compare equal by
                // target and method.
                if (this.InfoMessage != null)
                {
                    session.InfoMessage -= new SessionInfoMessageEventHandler(this.OnInfoMessage);
                }
                // The result is whatever session.Close reports; with no session in the call
                // context, false is returned.
                closed = session.Close();
            }

            return closed;
        }

        #endregion Session Management


        #region Transaction Management

        public bool BeginTransaction()
        {
            // The session reference taken here is not released by this method; the caller ends the
            // transaction with EndTransaction.
            Session session = OpenSession();

            return this.InternalBeginTransaction(session);
            
        }

        public TransactionContext BeginTransactionContext()
        {
            Session session = OpenSession();

            // The context is built before the transaction begins. When beginning fails, the
            // session reference is released and an exception is thrown.
            TransactionContext context = new TransactionContext(session);

            // InternalBeginTransaction returns true without starting anything when the session
            // already has a transaction, so nested contexts share the outer transaction.
            if (!this.InternalBeginTransaction(session))
            {
                this.CloseSession();
                throw new ApplicationException("Cannot begin a transaction.");
            }

            return context;
        }

        public bool EndTransaction(bool commit)
        {
            bool succeeded;

            try
            {
                // Looks up the session without creating one, so calling this with no session open
                // is an error.
                Session session = GetCurrentSession();

                if (session == null)
                {
                    throw new ApplicationException("Not currently in a session.");
                }

                // The commit-or-rollback choice is passed through the session's
                // TransactionCompleted flag before EndTransaction is called.
                session.TransactionCompleted = commit;

                succeeded = session.EndTransaction();
            }
            catch (Exception ex)
            {
                // Every failure, including the missing-session case above, is published before
                // being rethrown unchanged.
                ExceptionManager.PublishNow(ex);
                throw;
            }

            return succeeded;
        }

        #endregion Transaction Management

        #region Call SP

        public DataSet SPCallReader(String sSPName, params SyravexSqlParameter[] sqlparaps)
        {
            // A new untyped DataSet is filled; the typed overloads below fill the DataSet the
            // caller passes in.
            return this.SPCallReaderTypedDataSet(new DataSet(), sSPName, sqlparaps);
        }

        public DataSet SPCallReaderTypedDataSet(DataSet ds, String sSPName, params SyravexSqlParameter[] sqlparaps)
        {
            return this.SPCallReaderTypedDataSet(ds, sSPName, false, sqlparaps);
        }

        public DataSet SPCallReaderTypedDataSet(DataSet ds, String sSPName, IList sqlparaps)
        {
            return this.SPCallReaderTypedDataSet(ds, sSPName, false, sqlparaps);
        }

        /// <summary>
        /// Executes the stored procedure given in an input for a reader specifying multiple result set option.
        /// </summary>
        /// <param name="ds">The typed dataset.</param>
        /// <param name="sSPName">Name of the SP.</param>
        /// <param name="multipleResultSet">Specifies multiple result sets option.
        /// <param name="sqlparaps">The array of sql parameters.
        ///</param>
        /// <returns>The populated typed dataset.</returns>
        public DataSet SPCallReaderTypedDataSet(DataSet ds, String sSPName, bool multipleResultSet, params SyravexSqlParameter[] sqlparaps)
        {
            DataSet retVal;

            try
            {
                // No transaction is begun; the read runs under session.Transaction, so it joins a
                // transaction only when an outer caller already started one.
                Session session = this.OpenSession();

                retVal = this.SPCallReaderTypedDataSet(session.DatabaseConnection, session.Transaction, ds, sSPName, multipleResultSet, sqlparaps, CommandType.StoredProcedure);
            }
            finally
            {
                // Runs even when the read throws. If OpenSession itself failed, CloseSession may
                // still find and close a session opened earlier by an outer caller.
                this.CloseSession();
            }

            return retVal;
        }

        /// <summary>
        /// Executes the stored procedure given in an input for a reader specifying multiple result set option.
        /// </summary>
        /// <param name="ds">The typed dataset.</param>
        /// <param name="sSPName">Name of the SP.</param>
        /// <param name="multipleResultSet">Specifies multiple result sets option.
        /// <param name="sqlparaps">The array of sql parameters.
        ///</param>
        /// <returns>The populated typed dataset.</returns>
        public DataSet SPCallReaderTypedDataSet(DataSet ds, String sSPName, bool multipleResultSet, IList sqlparaps)
        {
            DataSet retVal;

            try
            {
                Session session = this.OpenSession();

                retVal = this.SPCallReaderTypedDataSet(session.DatabaseConnection, session.Transaction, ds, sSPName, multipleResultSet, sqlparaps, CommandType.StoredProcedure);
            }
            finally
            {
                this.CloseSession();
            }

            return retVal;
        }

        /// <summary>
        /// Executes the stored procedure given in an input for a reader specifying the command type.
        /// </summary>
        /// <param name="ds">The typed dataset.</param>
        /// <param name="sSPName">Name of the SP.</param>
        /// <param name="multipleResultSet">Specifies multiple result sets option.
        /// <param name="sqlparaps">The array of sql parameters.
        ///</param>
        /// <param name="commandType">The type of command.</param>
        /// <returns>The populated typed dataset.</returns>
        public DataSet SPCallReaderTypedDataSet(IDbConnection connection, IDbTransaction transaction, DataSet ds, String sSPName, bool multipleResultSet, IList sqlparaps, CommandType commandType)
        {
            // The connection and transaction are passed explicitly, so callers that manage their
            // own session can use this overload directly.
            return DatabaseDriver.SPCallReaderTypedDataSet(connection, transaction, sSPName, commandType, sqlparaps, ds);
        }

        /// <summary>
        /// Returns an open reader tied to the given connection; the callers in this class read it
        /// and dispose it before CloseSession.
        /// </summary>
        public IDataReader SPCallReaderDataReader(IDbConnection connection, IDbTransaction transaction, string sSPName, IList sqlparaps, CommandType commandType)
        {
            return DatabaseDriver.SPCallReaderDataReader(connection, transaction, sSPName, commandType, sqlparaps);

        }
        public int SPCallWriter(String sSPName, params SyravexSqlParameter[] sqlparaps)
        {
            int retVal;

            // Write pattern: the context opens or joins the session and transaction, and Completed
            // is set only after the driver call returns, so an exception leaves it unset when the
            // context is disposed.
            using (TransactionContext context = this.BeginTransactionContext())
            {
                // The session is read back from the call context, since BeginTransactionContext
                // does not expose it.
                Session session = this.GetCurrentSession();

                retVal = this.SPCallWriter(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);

                context.Completed = true;
            }

            return retVal;
        }

        public int SPCallWriter(String sSPName, IList sqlparaps)
        {
            int retVal;

            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                retVal = this.SPCallWriter(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);

                context.Completed = true;
            }

            return retVal;
        }

        public int SPCallWriter(IDbConnection connection, IDbTransaction transaction, String sSPName, CommandType commandType, params SyravexSqlParameter[] sqlparaps)
        {
            // A params array implements IList, so this converts and forwards to the IList
            // overload.
            return this.SPCallWriter(connection, transaction, sSPName, commandType, sqlparaps as IList);
        }

        public int SPCallWriter(IDbConnection connection, IDbTransaction transaction, String sSPName, CommandType commandType, IList sqlparaps)
        {
            return DatabaseDriver.SPCallWriter(connection, transaction, sSPName, commandType, sqlparaps);
        }

        public void SPCallExecute(String sSPName, IList sqlparaps)
        {
            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                this.SPCallExecute(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);

                context.Completed = true;
            }
        }

        public void SPCallExecute(IDbConnection connection, IDbTransaction transaction, String sSPName, CommandType commandType, IList sqlparaps)
        {
            DatabaseDriver.SPCallExecute(connection, transaction, sSPName, commandType, sqlparaps);
        }

        public long SPCallInsert(String sSPName, params SyravexSqlParameter[] sqlparaps)
        {
            long result;

            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                result = this.SPCallInsert(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);

                context.Completed = true;
            }

            return result;
        }

        public long SPCallInsert(String sSPName, IList sqlparaps)
        {
            // Starts at -1L although the value is always overwritten when the call succeeds; on an
            // exception nothing is returned.
            long result = -1L;

            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                result = this.SPCallInsert(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);

                context.Completed = true;
            }

            return result;
        }

        public long SPCallInsert(String sSPName, CommandType commandType, params SyravexSqlParameter[] sqlparaps)
        {
            long result;

            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                result = this.SPCallInsert(session.DatabaseConnection, session.Transaction, sSPName, commandType, sqlparaps);

                context.Completed = true;
            }

            return result;
        }

        public long SPCallInsert(String sSPName, CommandType commandType, IList sqlparaps)
        {
            long result;

            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                result = this.SPCallInsert(session.DatabaseConnection, session.Transaction, sSPName, commandType, sqlparaps);

                context.Completed = true;
            }

            return result;
        }


        public long SPCallInsert(IDbConnection connection, IDbTransaction transaction, String sSPName, CommandType commandType, IList sqlparaps)
        {
            return DatabaseDriver.SPCallInsert(connection, transaction, sSPName, commandType, sqlparaps);
        }

        /// <summary>
        /// Same open/close pattern as the readers: no transaction of its own, but it uses an outer
        /// transaction if one exists.
        /// </summary>
        public object SPGetScalar(String sSPName, params SyravexSqlParameter[] sqlparaps)
        {
            object result;

            try
            {
                Session session = this.OpenSession();

                result = this.SPGetScalar(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);
            }
            finally
            {
                this.CloseSession();
            }

            return result;
        }

        public object SPGetScalar(String sSPName, IList sqlparaps)
        {
            object result;

            try
            {
                Session session = this.OpenSession();

                result = this.SPGetScalar(session.DatabaseConnection, session.Transaction, sSPName, CommandType.StoredProcedure, sqlparaps);
            }
            finally
            {
                this.CloseSession();
            }

            return result;
        }

        public object SPGetScalar(IDbConnection connection, IDbTransaction transaction, String sSPName, CommandType commandType, IList sqlparaps)
        {
            return DatabaseDriver.SPGetScalar(connection, transaction, sSPName, commandType, sqlparaps);
        }

        #endregion

        #region = Call Function =

        /// <summary>
        /// Used to execute sql statement
        /// </summary>
        /// <param name="sqlstatement"></param>
        /// 
        /// <param name="sqlparaps"></param>
        /// <returns></returns>
        public DataSet CallReader(DataSet ds, string sqlStatement, IList sqlparaps)
        {
            DataSet retVal;

            try
            {
                Session session = this.OpenSession();

                // The same driver path as the stored-procedure readers is used, with
                // CommandType.Text so sqlStatement runs as SQL text.
                retVal = this.SPCallReaderTypedDataSet(session.DatabaseConnection, session.Transaction, ds, sqlStatement, false, sqlparaps, CommandType.Text);
            }
            finally
            {
                this.CloseSession();
            }
            return retVal;
        }

        /// <summary>
        /// Used to execute sql statements where the result is a list of primitive types.
        /// 
        /// Currently only int is supported.
        /// </summary>
        /// <param name="items"></param>
        /// <param name="sqlStatement"></param>
        /// <param name="sqlparaps"></param>
        public void CallReader(out int[] items, string sqlStatement, IList sqlparaps)
        {
            int idNumOrd = 0;
            List<int> tmp = new List<int>();

            try
            {
                Session session = this.OpenSession();

                using (IDataReader reader = SPCallReaderDataReader(session.DatabaseConnection, session.Transaction, sqlStatement, sqlparaps, CommandType.Text))
                {
                    while(reader.Read())
                    {
                        // Reads only the first column of each row as Int32. An empty result
                        // produces an empty array.
                        tmp.Add(reader.GetInt32(idNumOrd));
                    }
                }
            }
            finally
            {
                CloseSession();
            }

            // items is assigned only after the session is released, so on an exception the caller
            // receives no array.
            items = tmp.ToArray();
        }

        public long CallUpdate(String sSPName, IList sqlparaps)
        {
            long result;
            bool pending = false;

            try
            {
                // BeginTransaction opens or joins the session; unlike BeginTransactionContext it
                // gives back no context, so the pending flag below decides whether to roll back.
                this.BeginTransaction();
                pending = true;

                Session session = this.GetCurrentSession();

                // SPCallInsert is reused with CommandType.Text, so sSPName is run as SQL text and
                // the driver's insert result is returned.
                result = this.SPCallInsert(session.DatabaseConnection, session.Transaction, sSPName, CommandType.Text, sqlparaps);

                // Cleared before committing, so if EndTransaction(true) throws, the catch below
                // does not try a second EndTransaction(false).
                pending = false;
                this.EndTransaction(true);
            }
            catch (Exception)
            {
                // Only a transaction that was begun and not yet ended is rolled back here.
                if (pending)
                {
                    this.EndTransaction(false);
                }
                throw;
            }

            return result;
        }

        public long CallInsert(String sSPName, IList sqlparaps)
        {
            long result;

            using (TransactionContext context = this.BeginTransactionContext())
            {
                Session session = this.GetCurrentSession();

                result = this.SPCallInsert(session.DatabaseConnection, session.Transaction, sSPName, CommandType.Text, sqlparaps);

                context.Completed = true;
            }

            return result;
        }

        public int CallWriter(string sqlStatement, IList sqlparaps)
        {
            // Defaults to running inside a transaction.
            return this.CallWriterInternal(sqlStatement, sqlparaps, true);
        }

        public int CallWriter(string sqlStatement, IList sqlparaps, bool useTransaction)
        {
            return this.CallWriterInternal(sqlStatement, sqlparaps, useTransaction);
        }

        private int CallWriterInternal(string sqlStatement, IList sqlparaps, bool useTransaction)
        {
            int result;

            Session session = null;

            if (useTransaction)
            {
                // With useTransaction the statement is wrapped in a transaction context exactly
                // like SPCallWriter.
                using (TransactionContext context = this.BeginTransactionContext())
                {
                    session = this.GetCurrentSession();

                    result = this.SPCallWriter(session.DatabaseConnection, session.Transaction, sqlStatement, CommandType.Text, sqlparaps);

                    context.Completed = true;
                }
            }
            else
            {
                try
                {
                    // Without useTransaction only a session is opened; session.Transaction is
                    // still passed, so the statement joins any outer transaction.
                    session = this.OpenSession();

                    result = this.SPCallWriter(session.DatabaseConnection, session.Transaction, sqlStatement, CommandType.Text, sqlparaps);
                }
                catch (Exception e)
                {
                    // Only this path logs here before rethrowing; failures in the transactional
                    // path propagate without a log entry from this method.
                    at.SystemLogger.Error("Cannot execute Sql statement", e);
                    throw;
                }
                finally
                {
                    // A null session means OpenSession threw, so there is no reference of this
                    // call's own to release.
                    if (session != null)
                    {
                        this.CloseSession();
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Used to special scalar function that aggregates data.
        /// </summary>
        /// <param name="sqlStatement">sqlparaps.add(new SqlParameter(sqlStatement, SqlDbType.NVarChar, 40, ParameterDirection.Input, false, 0, 0, "NAME", DataRowVersion.Current, _name));
        /// <param name="sqlparaps"></param>
        /// <returns></returns>
        public object CallGetScalar(string sqlStatement, IList sqlparaps)
        {
            object result;

            try
            {
                Session session = this.OpenSession();

                // The same scalar path as SPGetScalar, with CommandType.Text.
                result = this.SPGetScalar(session.DatabaseConnection, session.Transaction, sqlStatement, CommandType.Text, sqlparaps);
            }
            finally
            {
                this.CloseSession();
            }

            return result;
        }

        public object GetNextID(string tableName, string idColumnName)
        {
            // tableName and idColumnName are formatted straight into the SQL text. An empty table
            // yields 1 because ISNULL turns the missing MAX into 0.
            string sql = String.Format("SELECT ISNULL(MAX({0}), 0) + 1 FROM {1}", idColumnName, tableName);

            return this.CallGetScalar(sql, null);
        }

        #endregion

        #region = DTO retrieval =

        /// <summary>
        /// Reads only the first row; any further rows are ignored and null is returned when there
        /// are none.
        /// </summary>
        internal T GetDTO<T>(string sqlStatement, IList sqlparams) where T : DTO, new()
        {
            T dto = null;

            try
            {
                Session session = this.OpenSession();

                using (IDataReader reader = SPCallReaderDataReader(session.DatabaseConnection, session.Transaction, sqlStatement, sqlparams, CommandType.Text))
                {
                    if (reader.Read())
                    {
                        dto = new T();
                        // The DTO reads its own columns from the reader's current row.
                        dto.Fill(reader);
                    }
                }
            }
            catch (Exception e)
            {
                // Logged with a fixed message and rethrown; the finally block still releases the
                // session.
                at.SystemLogger.Error("GetDTO failed at retrieving Data", e);
                throw;
            }
            finally
            {
                this.CloseSession();
            }

            return dto;
        }

        internal List<T> GetDTOList<T>(string sqlStatement, IList sqlparams) where T : DTO, new()
        {
            List<T> list = new List<T>();

            try
            {
                // The timer covers opening the session and reading every row. The SQL text for it
                // comes from a delegate wrapping DriverBase.FormatSql rather than a prebuilt
                // string.
                using (DriverBase.CreateAutoElapsedTimeLogger(new AutoElapsedTimeLogger.Func<string>(() => DriverBase.FormatSql(sqlStatement, sqlparams))))
                {
                    Session session = this.OpenSession();

                    using (IDataReader reader = SPCallReaderDataReader(session.DatabaseConnection, session.Transaction, sqlStatement, sqlparams, CommandType.Text))
                    {
                        while (reader.Read())
                        {
                            // A new DTO per row, kept in reader order; an empty result gives an
                            // empty list, never null.
                            T dto = new T();
                            dto.Fill(reader);
                            list.Add(dto);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                at.SystemLogger.Error("GetDTOList failed at retrieving Data", e);
                throw;
            }
            finally
            {
                this.CloseSession();
            }

            return list;
        }

        internal Dictionary<DTOKey<T1>, T2> GetDTODictionaryToSingle<T1, T2>(string sqlStatement, IList sqlparams) where T1 : DTO, new() where T2 : DTO, new()
        {
            // Keys are matched by DTOKey<T1>.EqualityComparer, not by reference, so keys filled
            // from different rows with equal values collide.
            Dictionary<DTOKey<T1>, T2> dictionary = new Dictionary<DTOKey<T1>, T2>(new DTOKey<T1>.EqualityComparer());

            try
            {
                using (DriverBase.CreateAutoElapsedTimeLogger(new AutoElapsedTimeLogger.Func<string>(() => DriverBase.FormatSql(sqlStatement, sqlparams))))
                {
                    Session session = this.OpenSession();

                    using (IDataReader reader = SPCallReaderDataReader(session.DatabaseConnection, session.Transaction, sqlStatement, sqlparams, CommandType.Text))
                    {
                        while (reader.Read())
                        {
                            DTOKey<T1> key = new DTOKey<T1>();
                            // The key and the value below are both filled from the same current
                            // row.
                            key.Fill(reader);

                            T2 value = new T2();
                            value.Fill(reader);

                            // The first row for each key wins. Example: rows (1,a), (1,b), (2,c)
                            // give {1: a, 2: c}, and the value built for (1,b) is dropped.
                            if (!dictionary.ContainsKey(key))
                            {
                                dictionary.Add(key, value);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                at.SystemLogger.Error("GetDTODictionaryToSingle failed at retrieving Data", e);
                throw;
            }
            finally
            {
                this.CloseSession();
            }

            return dictionary;
        }

        internal Dictionary<DTOKey<T1>, List<T2>> GetDTODictionary<T1, T2>(string sqlStatement, IList sqlparams) where T1 : DTO, new() where T2 : DTO, new()
        {
            // Same keying as GetDTODictionaryToSingle, but every row is kept, grouped by key.
            Dictionary<DTOKey<T1>, List<T2>> dictionary = new Dictionary<DTOKey<T1>, List<T2>>(new DTOKey<T1>.EqualityComparer());

            try
            {
                using (DriverBase.CreateAutoElapsedTimeLogger(new AutoElapsedTimeLogger.Func<string>(() => DriverBase.FormatSql(sqlStatement, sqlparams))))
                {
                    Session session = this.OpenSession();

                    using (IDataReader reader = SPCallReaderDataReader(session.DatabaseConnection, session.Transaction, sqlStatement, sqlparams, CommandType.Text))
                    {
                        while (reader.Read())
                        {
                            DTOKey<T1> key = new DTOKey<T1>();
                            key.Fill(reader);

                            List<T2> values;

                            // The list is made for the first row of a key and reused after that.
                            // Example: rows (1,a), (1,b), (2,c) give {1: [a, b], 2: [c]}, in
                            // reader order within each list.
                            if (!dictionary.ContainsKey(key))
                            {
                                values = new List<T2>();
                                dictionary.Add(key, values);
                            }
                            else
                            {
                                values = dictionary[key];
                            }

                            T2 value = new T2();
                            value.Fill(reader);
                            values.Add(value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                at.SystemLogger.Error("GetDTODictionary failed at retrieving Data", e);
                throw;
            }
            finally
            {
                this.CloseSession();
            }

            return dictionary;
        }

        #endregion

        #region = private helpers =

        public List<T> LegacyRetrieveData<T>(DynamicSQLWhereBuilder _dynamicWhereBuilder, int _maxNbObjectsReturned) where T : DTO, new()
        {
            // Passes straight to the persistence manager, with the arguments in the manager's
            // order (limit first, then the where builder).
            return PersistenceManager.RetrieveData<T>(_maxNbObjectsReturned, _dynamicWhereBuilder);
        }

        /// <summary>
        /// Returns the Session stored in the current call context, or null if there is none
        /// </summary>
        /// <returns>The current session</returns>
        private Session GetCurrentSession()
        {
            return (Session)CallContext.GetData(Constants.DatabaseSession);
        }
        
        // Get the rows from the first table if it exists. Otherwise, returns null
        private static DataRowCollection GetRowsFromFirstTable(DataSet ds)
        {
            // Returns null, not an empty collection, when there are no tables or the first table
            // has no rows.
            DataRowCollection drc = null;

            if (ds.Tables != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows != null && ds.Tables[0].Rows.Count > 0)
            {
                drc = ds.Tables[0].Rows;
            }

            return drc;
        }

        #endregion private helpers

        #region = transaction helper methods =

        private bool InternalBeginTransaction(Session session)
        {
            bool result = false;

            if (session != null)
            {
                // An existing transaction is shared: the count goes up and true is returned, so
                // inner callers do not start a second transaction on the same connection.
                if (session.Transaction != null)
                {
                    session.TransactionReferences++;
                    return true;
                }

                try
                {
                    result = session.BeginTransaction();
                }
                catch (Exception e)
                {
                    at.SystemLogger.Error("Failed to call BeginTransaction", e);

                    // The session is closed before the exception is rethrown, so a failed begin
                    // does not leave the reference from OpenSession behind.
                    session.Close();
                    throw;
                }
            }
            else
            {
                // With no session, the call-context slot is freed and false is returned.
                CallContext.FreeNamedDataSlot(Constants.DatabaseSession);
            }

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Instanciates a parser to help log classes build database connection strings to log SQL profiling
    /// information to the data connection specified on the appserver machine
    /// </summary>
    public class ConnectionParserFactory
    {
        /// <summary>
        /// Instantiates the actual parser by type as different connections might have different semantics
        /// </summary>
        /// <param name="serverType">type of connection</param>
        /// <returns>Parser for the validator type</returns>
        public static IConnectionParser InstantiateParser(ServerTypes serverType)
        {
            // Only SQLServer gets a parser; any other server type, including PostgreSQL, returns
            // null, so callers must check the result.
            IConnectionParser result = null;

            if (serverType == ServerTypes.SQLServer)
            {
                result = new SqlConnectionParser();
            }

            return result;
        }
    }
}

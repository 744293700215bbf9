using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Remoting.Messaging;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// One database connection, and at most one transaction on it, shared by every
    /// <see cref="DataAccessBase"/> within a logical call (it is kept in the CallContext).
    /// Opens and transactions are reference counted: only the last close releases the connection
    /// and only the outermost end commits or rolls back.
    /// </summary>
    public class Session
    {
        private IDbConnection m_connection;
        private IDbTransaction m_transaction;
        private IDbCommand m_command;
        private bool m_rollbackOnly;

        /// <summary>
        /// Raised for each informational message the server sends on the connection.
        /// </summary>
        public event SessionInfoMessageEventHandler InfoMessage;

        /// <summary>
        /// The open connection of the session.
        /// </summary>
        public IDbConnection DatabaseConnection
        {
            get { return m_connection; }
            set
            {
                SqlConnection previous = m_connection as SqlConnection;
                if (previous != null)
                {
                    previous.InfoMessage -= OnConnectionInfoMessage;
                }

                m_connection = value;

                SqlConnection current = value as SqlConnection;
                if (current != null)
                {
                    current.InfoMessage += OnConnectionInfoMessage;
                }
            }
        }

        /// <summary>
        /// How many opens still hold the connection.
        /// </summary>
        public int DatabaseConnectionReferences { get; set; }

        /// <summary>
        /// The driver that created the connection.
        /// </summary>
        public IDriver Driver { get; set; }

        /// <summary>
        /// A command bound to the connection (and to the transaction once one begins), when one was asked for.
        /// </summary>
        public IDbCommand DatabaseCommand
        {
            get { return m_command; }
            set
            {
                m_command = value;
                if (m_command != null && m_transaction != null)
                {
                    m_command.Transaction = m_transaction;
                }
            }
        }

        /// <summary>
        /// The running transaction, or null.
        /// </summary>
        public IDbTransaction Transaction
        {
            get { return m_transaction; }
        }

        /// <summary>
        /// How many begins still hold the transaction.
        /// </summary>
        public int TransactionReferences { get; set; }

        /// <summary>
        /// The vote of the caller about to end its transaction reference: true to commit.
        /// </summary>
        public bool TransactionCompleted { get; set; }

        /// <summary>
        /// Starts a database transaction on the connection.
        /// </summary>
        /// <returns>True when the transaction started.</returns>
        public bool BeginTransaction()
        {
            m_transaction = m_connection.BeginTransaction();
            TransactionReferences = 1;
            m_rollbackOnly = false;

            if (m_command != null)
            {
                m_command.Transaction = m_transaction;
            }

            return m_transaction != null;
        }

        /// <summary>
        /// Gives up one transaction reference with the vote in <see cref="TransactionCompleted"/>,
        /// then one connection reference (taken by the open that went with the begin). A vote
        /// against marks the whole transaction for rollback; the last reference commits it unless
        /// it is so marked.
        /// </summary>
        /// <returns>False when the outermost end rolled the transaction back, true otherwise.</returns>
        public bool EndTransaction()
        {
            if (m_transaction == null)
            {
                throw new InvalidOperationException("The session has no transaction to end.");
            }

            bool succeeded = true;

            try
            {
                if (!TransactionCompleted)
                {
                    m_rollbackOnly = true;
                }

                TransactionReferences--;

                if (TransactionReferences <= 0)
                {
                    IDbTransaction transaction = m_transaction;
                    m_transaction = null;
                    TransactionReferences = 0;

                    if (m_command != null)
                    {
                        m_command.Transaction = null;
                    }

                    using (transaction)
                    {
                        if (m_rollbackOnly)
                        {
                            transaction.Rollback();
                            succeeded = false;
                        }
                        else
                        {
                            transaction.Commit();
                        }
                    }

                    m_rollbackOnly = false;
                }
            }
            finally
            {
                TransactionCompleted = false;
                Close();
            }

            return succeeded;
        }

        /// <summary>
        /// Gives up one connection reference. The last one rolls back a transaction left open,
        /// closes the connection and removes the session from the CallContext.
        /// </summary>
        /// <returns>True when the connection was closed.</returns>
        public bool Close()
        {
            DatabaseConnectionReferences--;

            if (DatabaseConnectionReferences > 0)
            {
                return false;
            }

            DatabaseConnectionReferences = 0;
            CallContext.FreeNamedDataSlot(Constants.DatabaseSession);

            try
            {
                if (m_transaction != null)
                {
                    IDbTransaction transaction = m_transaction;
                    m_transaction = null;
                    TransactionReferences = 0;
                    using (transaction)
                    {
                        transaction.Rollback();
                    }
                }
            }
            finally
            {
                if (m_command != null)
                {
                    m_command.Dispose();
                    m_command = null;
                }

                if (m_connection != null)
                {
                    IDbConnection connection = m_connection;
                    DatabaseConnection = null;
                    if (connection.State == ConnectionState.Open)
                    {
                        connection.Close();
                    }
                    connection.Dispose();
                }
            }

            return true;
        }

        private void OnConnectionInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            SessionInfoMessageEventHandler handler = InfoMessage;
            if (handler != null)
            {
                handler(this, new SessionInfoMessageEventArgs(e.Message));
            }
        }
    }
}

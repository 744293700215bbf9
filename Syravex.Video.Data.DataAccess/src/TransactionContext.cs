using System;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Holds one transaction reference of a <see cref="Session"/> for a using block: disposing it
    /// ends the reference, committing only when <see cref="Completed"/> was set.
    /// </summary>
    public class TransactionContext : IDisposable
    {
        private readonly Session m_session;
        private bool m_disposed;

        /// <summary>
        /// A context over the transaction of <paramref name="session"/>.
        /// </summary>
        public TransactionContext(Session session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            m_session = session;
        }

        /// <summary>
        /// Set once the work succeeded; left false, the transaction rolls back.
        /// </summary>
        public bool Completed { get; set; }

        /// <summary>
        /// Ends the transaction reference with the <see cref="Completed"/> vote.
        /// </summary>
        public void Dispose()
        {
            if (m_disposed)
            {
                return;
            }
            m_disposed = true;

            m_session.TransactionCompleted = Completed;
            m_session.EndTransaction();
        }
    }
}

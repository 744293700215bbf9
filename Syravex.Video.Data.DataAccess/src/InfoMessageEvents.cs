using System;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Handles an informational message (PRINT, low severity RAISERROR) sent by the server on a session's connection.
    /// </summary>
    public delegate void SessionInfoMessageEventHandler(object sender, SessionInfoMessageEventArgs args);

    /// <summary>
    /// Handles an informational message relayed by a <see cref="DataAccessBase"/>.
    /// </summary>
    public delegate void DataAccessInfoMessageEventHandler(object sender, DataAccessInfoMessageEventArgs args);

    /// <summary>
    /// The text of an informational message sent by the server on a session's connection.
    /// </summary>
    public class SessionInfoMessageEventArgs : EventArgs
    {
        private readonly string m_message;

        /// <summary>Wraps the message text.</summary>
        public SessionInfoMessageEventArgs(string message)
        {
            m_message = message;
        }

        /// <summary>The message text.</summary>
        public string Message
        {
            get { return m_message; }
        }
    }

    /// <summary>
    /// The text of an informational message relayed by a <see cref="DataAccessBase"/>.
    /// </summary>
    public class DataAccessInfoMessageEventArgs : EventArgs
    {
        private readonly string m_message;

        /// <summary>Wraps the message text.</summary>
        public DataAccessInfoMessageEventArgs(string message)
        {
            m_message = message;
        }

        /// <summary>The message text.</summary>
        public string Message
        {
            get { return m_message; }
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace Syravex.Video.Data.DataAccess
{
    /// <summary>
    /// Thrown by a driver when the database connection cannot be opened.
    /// </summary>
    [Serializable]
    public class CannotConnectDbException : Exception
    {
        private readonly string m_extendedInfo;

        /// <summary>
        /// Wraps the failure to open a connection to <paramref name="dataSource"/>.
        /// </summary>
        public CannotConnectDbException(string dataSource, Exception innerException)
            : base("Cannot connect to the database server '" + dataSource + "'.", innerException)
        {
            m_extendedInfo = Message + (innerException != null ? " " + innerException.Message : "");
        }

        /// <summary>Deserialization constructor.</summary>
        protected CannotConnectDbException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_extendedInfo = info.GetString("ExtendedInfo");
        }

        /// <summary>
        /// The message together with the reason the driver gave, for the log.
        /// </summary>
        public string ExtendedInfo
        {
            get { return m_extendedInfo; }
        }

        /// <summary>Serializes the extended information too.</summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExtendedInfo", m_extendedInfo);
        }
    }
}

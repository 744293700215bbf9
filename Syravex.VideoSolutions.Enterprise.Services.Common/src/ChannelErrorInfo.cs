/*
 * Carries an error report for a channel: an Id, a name, a message and an optional ErrorInfo, fixed
 * at construction and exposed only through read-only properties. The Serializable attribute lets
 * formatter-based serialization copy it by value.
 */
using System;
namespace Syravex.VideoSolutions.Enterprise.Services.Common
{    
    [Serializable]
    public class ChannelErrorInfo
    {
        private Guid m_id;
        private string m_name;
        private string m_message;
        private ErrorInfo m_errorInfo;

        /// <summary>
        /// Starts with an empty Guid, empty strings and no ErrorInfo; the other constructor stores
        /// its arguments unchecked.
        /// </summary>
        public ChannelErrorInfo()
        {
            m_id = Guid.Empty;
            m_name = string.Empty;
            m_message = string.Empty;
            m_errorInfo = null;
        }
        public ChannelErrorInfo(Guid id, string name, string message, ErrorInfo errorInfo)
        {
            m_id = id;
            m_name = name;
            m_message = message;
            m_errorInfo = errorInfo;
        }

        public Guid Id
        {
            get
            {
                return m_id;
            }
        }
        public string Name
        {
            get
            {
                return m_name;
            }
        }
        public string Message
        {
            get
            {
                return m_message;
            }
        }
        public ErrorInfo ErrorInfo
        {
            get
            {
                return m_errorInfo;
            }
        }
    }
}

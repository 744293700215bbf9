using System;
using System.Runtime.Serialization;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>Thrown when a channel id is not known to the channel manager or the stream manager.</summary>
    [Serializable]
    public class ChannelNotFoundException : Exception
    {
        /// <summary>The error for that channel.</summary>
        public ChannelNotFoundException(Guid channelId) : base(string.Format("Channel {0} not found.", channelId))
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ChannelNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>Thrown when a provider's connector takes no more connections.</summary>
    [Serializable]
    public class ConnectorOutOfConnectionException : Exception
    {
        /// <summary>The error raised where it is told, with its cause (or null).</summary>
        public ConnectorOutOfConnectionException(string where, Exception innerException)
            : base(where + ": the connector takes no more connections.", innerException)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ConnectorOutOfConnectionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>Thrown when a channel did not connect in its time.</summary>
    [Serializable]
    public class ChannelConnectionTimeoutException : Exception
    {
        /// <summary>The error raised where it is told, with its cause (or null).</summary>
        public ChannelConnectionTimeoutException(string where, Exception innerException)
            : base(where + ": the channel did not connect in time.", innerException)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ChannelConnectionTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>Thrown when the device a channel streams from cannot be reached.</summary>
    [Serializable]
    public class ChannelDeviceOfflineException : Exception
    {
        /// <summary>The error raised where it is told, with its cause (or null).</summary>
        public ChannelDeviceOfflineException(string where, Exception innerException)
            : base(where + ": the device is offline.", innerException)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected ChannelDeviceOfflineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>Thrown when the site's stream manager cannot be reached.</summary>
    [Serializable]
    public class StreamManagerOfflineException : Exception
    {
        /// <summary>The error with that message.</summary>
        public StreamManagerOfflineException(string message) : base(message)
        {
        }

        /// <summary>Serialization constructor.</summary>
        protected StreamManagerOfflineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}

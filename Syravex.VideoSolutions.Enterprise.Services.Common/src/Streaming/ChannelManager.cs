using System;
using System.Collections;
using System.Collections.Generic;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// A process's channels, as a stream consumer sets them up: a channel is created, given its
    /// settings and ends (the provider's service and connector, the consumer's), then connected,
    /// started, stopped and disconnected through the site's stream manager (the "StreamManager"
    /// service), which tells the channel's ends about its states.
    /// </summary>
    public sealed class ChannelManager
    {
        /// <summary>The service id of the site's stream manager.</summary>
        public const string StreamManagerServiceId = "StreamManager";

        private static readonly ChannelManager s_instance = new ChannelManager();
        private readonly Dictionary<Guid, Entry> m_channels = new Dictionary<Guid, Entry>();

        private sealed class Entry
        {
            public Channel Channel;
            public IStreamManager StreamManager;
        }

        private ChannelManager()
        {
        }

        /// <summary>The process's channel manager.</summary>
        public static ChannelManager GetInstance()
        {
            return s_instance;
        }

        /// <summary>Creates a channel of that name; returns its id.</summary>
        public Guid Create(string name)
        {
            Channel channel = new Channel();
            channel.Name = name;
            lock (m_channels) m_channels.Add(channel.Id, new Entry { Channel = channel });
            return channel.Id;
        }

        /// <summary>Forgets the channel (an unknown id is ignored).</summary>
        public void Remove(Guid channelId)
        {
            lock (m_channels) m_channels.Remove(channelId);
        }

        /// <summary>
        /// Sets the channel's connection timeout (seconds), retries, automatic reconnection, the
        /// way its states are told, its local end (the provider) and its remote end (the consumer),
        /// and the data transports it prefers (or null).
        /// </summary>
        public void Initialize(Guid channelId, int connectionTimeout, int connectionRetries, bool autoReconnect,
                               Channel.ChannelStateNotificationType notificationType,
                               string localServiceId, Guid localServiceConnectorId,
                               string remoteServiceId, Guid remoteServiceConnectorId,
                               ArrayList preferredDataTransportList)
        {
            Channel channel = Get(channelId).Channel;
            channel.ConnectionTimeout = connectionTimeout;
            channel.NumberOfConnectionRetries = connectionRetries;
            channel.AutoReconnect = autoReconnect;
            channel.ChannelNotificationType = notificationType;
            channel.SetProviders(localServiceId, localServiceConnectorId, remoteServiceId, remoteServiceConnectorId, preferredDataTransportList);
        }

        /// <summary>Has the stream manager connect the channel again, after that many seconds, when its provider is lost.</summary>
        public void EnableStreamManagerReconnect(Guid channelId, int reconnectionDelaySeconds)
        {
            Channel channel = Get(channelId).Channel;
            channel.AutoReconnect = true;
            channel.ReconnectionDelay = reconnectionDelaySeconds;
        }

        /// <summary>
        /// Connects the channel through the stream manager of the site (the one of that service id,
        /// or "StreamManager" for null); throws StreamManagerOfflineException when it cannot be reached.
        /// </summary>
        public void Connect(Guid channelId, Site site, string streamManagerServiceId)
        {
            Entry entry = Get(channelId);
            string serviceId = streamManagerServiceId ?? StreamManagerServiceId;
            IStreamManager streamManager = ServiceFactory.GetService(typeof(IStreamManager), serviceId, site) as IStreamManager;
            if (streamManager == null)
                throw new StreamManagerOfflineException(string.Format("The stream manager {0} of the site {1} cannot be reached.", serviceId, site));
            entry.StreamManager = streamManager;
            streamManager.ConnectChannel((Channel)entry.Channel.Clone());
        }

        /// <summary>Starts the connected channel (the data flows).</summary>
        public void Start(Guid channelId)
        {
            StreamManagerOf(channelId).StartChannel(channelId);
        }

        /// <summary>Stops the connected channel.</summary>
        public void Stop(Guid channelId)
        {
            StreamManagerOf(channelId).StopChannel(channelId);
        }

        /// <summary>Disconnects the channel; it may be connected again.</summary>
        public void Disconnect(Guid channelId)
        {
            Entry entry = Get(channelId);
            IStreamManager streamManager = entry.StreamManager;
            if (streamManager == null) return;
            entry.StreamManager = null;
            streamManager.DisconnectChannel(channelId);
        }

        private IStreamManager StreamManagerOf(Guid channelId)
        {
            IStreamManager streamManager = Get(channelId).StreamManager;
            if (streamManager == null) throw new ChannelNotFoundException(channelId);
            return streamManager;
        }

        private Entry Get(Guid channelId)
        {
            lock (m_channels)
            {
                Entry entry;
                if (!m_channels.TryGetValue(channelId, out entry)) throw new ChannelNotFoundException(channelId);
                return entry;
            }
        }
    }
}

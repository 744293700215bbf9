using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using Syravex.CommonFoundation.MediaCommon;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common.Streaming;
using Syravex.VideoSolutions.Property.StandardStreamingAttributes;
using Syravex.Vms.Streaming.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// The site's stream manager (the "StreamManager" service an agent starts): it publishes the
    /// camera encoders named in its sources file as stream providers (a
    /// <see cref="StreamingSourceService"/> each, whose stream controller is the one of the
    /// camera's model in StreamingModels.xml), and connects, starts, stops and disconnects the
    /// channels that stream consumers ask for: a channel joins a pin of its provider to a pin it
    /// adds to its consumer, and each state of the channel is told to the end its notification
    /// type names.
    /// </summary>
    public class StreamManagerService : Service, IStreamManager, IService
    {
        /// <summary>The parameter naming the sources file (the camera encoders to publish).</summary>
        public const string SourcesFileParameter = "SourcesFile";

        /// <summary>The file, beside this assembly, that names the stream controller of each camera model.</summary>
        public const string ModelsFileName = "StreamingModels.xml";

        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(StreamManagerService));
        private readonly Dictionary<Guid, Connection> m_connections = new Dictionary<Guid, Connection>();
        private readonly List<StreamingSourceService> m_sources = new List<StreamingSourceService>();
        private Site m_site;

        /// <summary>A connected channel: its two ends and the pins joining them.</summary>
        private sealed class Connection
        {
            public Channel Channel;
            public IStreamableFast Provider;
            public IStreamable Consumer;
            public IConnector ProviderConnector;
            public IConnector ConsumerConnector;
            public IPin ProviderPin;
            public IPin ConsumerPin;
            public PinRequestingTerminationHandler OnTermination;
        }

        /// <summary>
        /// Publishes the stream manager (as "StreamManager" unless the agent gave it a profile)
        /// and the sources of its sources file; the parameters are its properties
        /// (e.g. "MulticastEnabled").
        /// </summary>
        public override void Initialize(Hashtable parameters)
        {
            base.Initialize(parameters);
            m_site = AppDomain.CurrentDomain.GetData("site.settings") as Site ?? Site.Create();
            if (Profile == null)
            {
                Profile = new Profile
                {
                    UniqueId = ChannelManager.StreamManagerServiceId,
                    Name = ChannelManager.StreamManagerServiceId,
                    FriendlyName = "Stream manager",
                    ReferenceType = GetType().AssemblyQualifiedName,
                    UnregisterOnShutdown = true,
                };
            }
            ServiceManager.Instance.RegisterService(Profile, this, true, m_site);

            string sourcesFile = parameters == null ? null : parameters[SourcesFileParameter] as string;
            if (!string.IsNullOrEmpty(sourcesFile))
            {
                string modelsFile = Path.Combine(Path.GetDirectoryName(typeof(StreamManagerService).Assembly.Location), ModelsFileName);
                foreach (StreamingSourceService source in LoadSources(sourcesFile, LoadModels(modelsFile)))
                {
                    ServiceManager.Instance.RegisterService(source.Profile, source, true, m_site);
                    lock (m_sources) m_sources.Add(source);
                }
            }
        }

        /// <summary>The sources published.</summary>
        public IList<StreamingSourceService> Sources
        {
            get { lock (m_sources) return m_sources.ToArray(); }
        }

        #region IStreamManager

        /// <summary>The connected channels.</summary>
        public ArrayList ChannelList
        {
            get
            {
                ArrayList channels = new ArrayList();
                lock (m_connections)
                    foreach (Connection connection in m_connections.Values) channels.Add(connection.Channel.Clone());
                return channels;
            }
        }

        /// <summary>The connected channel of that id, or null.</summary>
        public Channel GetChannel(Guid channelId)
        {
            Connection connection = Find(channelId);
            return connection == null ? null : (Channel)connection.Channel.Clone();
        }

        /// <summary>True while diagnostic probes are on: each channel state is then logged.</summary>
        public bool DiagnosticProbes { get; set; }

        /// <summary>
        /// Connects the channel: a pin of its provider (the local service) is joined to a pin added
        /// to its consumer (the remote service). The end its notification type names is told
        /// Succeeded, Failed (the provider gave no pin) or Timeout (the provider cannot be reached);
        /// a consumer that cannot be reached gives a ServiceException.
        /// </summary>
        public void ConnectChannel(Channel channel)
        {
            if (channel == null) throw new ArgumentNullException("channel");
            IStreamable consumer = ServiceFactory.GetService(typeof(IStreamableFast), channel.RemoteServiceId, m_site) as IStreamable;
            if (consumer == null) throw new ServiceException(string.Format("The consumer {0} of channel {1} cannot be reached.", channel.RemoteServiceId, channel.Name));
            IConnector consumerConnector = consumer.GetConnector(channel.RemoteServiceConnectorId);
            if (consumerConnector == null) throw new ServiceException(string.Format("The consumer {0} has no connector {1}.", channel.RemoteServiceId, channel.RemoteServiceConnectorId));

            IStreamableFast provider = null;
            try
            {
                provider = ServiceFactory.GetService(typeof(IStreamableFast), channel.LocalServiceId, m_site) as IStreamableFast;
            }
            catch (Exception e)
            {
                ExceptionManager.PublishNow(e);
            }
            if (provider == null)
            {
                s_logger.SystemLogger.Warn(string.Format("Channel {0}: the provider {1} cannot be reached.", channel.Name, channel.LocalServiceId));
                Notify(channel, null, consumer, ChannelStateChangeType.Timeout);
                return;
            }

            IConnector providerConnector;
            string transport = ChooseTransport(channel, provider, consumerConnector.ConnectorInformation, out providerConnector);
            Hashtable parameters = new Hashtable(consumerConnector.ConnectorInformation.ConnectionInfo);
            parameters[StreamAttributes.Protocol.Name] = transport;
            parameters[PinAttributes.ConnectionTimeout.Name] = channel.ConnectionTimeout * 1000;

            IPin providerPin = null;
            if (providerConnector == null || provider.GetPin(parameters, providerConnector, out providerPin) != (int)PinErrorCodes.Ok || providerPin == null)
            {
                s_logger.SystemLogger.Warn(string.Format("Channel {0}: the provider {1} gave no pin.", channel.Name, channel.LocalServiceId));
                Notify(channel, provider, consumer, ChannelStateChangeType.Failed);
                return;
            }

            Hashtable consumerInfo = new Hashtable(providerPin.LocalConnectionInfo);
            consumerInfo[StreamAttributes.Direction.Name] = StreamAttributes.Direction.In;
            consumerInfo[PinAttributes.ConnectionTimeout.Name] = channel.ConnectionTimeout * 1000;
            PinReferenced consumerPin = new PinReferenced(new PinIn());
            consumerPin.Initialize(consumerInfo);

            Connection connection = new Connection
            {
                Channel = channel, Provider = provider, Consumer = consumer, ProviderConnector = providerConnector,
                ConsumerConnector = consumerConnector, ProviderPin = providerPin, ConsumerPin = consumerPin,
            };
            if (!consumer.AddPin(consumerPin, consumerConnector) ||
                providerPin.Connect(consumerPin) != PinErrorCodes.Ok || consumerPin.Connect(providerPin) != PinErrorCodes.Ok)
            {
                Release(connection);
                Notify(channel, provider, consumer, ChannelStateChangeType.Failed);
                return;
            }

            consumerConnector.ConnectorInformation.CurrentStreamType = providerPin.StreamType;
            connection.OnTermination = (sender, pinId) => OnProviderPinTermination(channel.Id);
            providerPin.OnPinRequestingTermination += connection.OnTermination;
            lock (m_connections) m_connections[channel.Id] = connection;

            provider.NotifyPinStateChange(providerPin, EnumPinState.AfterConnect, consumerPin, consumerPin.Id, consumerPin.LocalConnectionInfo);
            consumer.NotifyPinStateChange(consumerPin, EnumPinState.AfterConnect, providerPin, providerPin.Id, providerPin.LocalConnectionInfo);
            Notify(channel, provider, consumer, ChannelStateChangeType.Succeeded);
        }

        /// <summary>Starts the channel's data: the provider's pin starts sending to the consumer's.</summary>
        public void StartChannel(Guid channelId)
        {
            Connection connection = Get(channelId);
            connection.ConsumerPin.Start(connection.ProviderPin);
            if (connection.ProviderPin.Start(connection.ConsumerPin) != PinErrorCodes.Ok)
                throw new ServiceException(string.Format("The provider {0} did not start channel {1}.", connection.Channel.LocalServiceId, connection.Channel.Name));
            Notify(connection.Channel, connection.Provider, connection.Consumer, ChannelStateChangeType.Started);
        }

        /// <summary>Stops the channel's data.</summary>
        public void StopChannel(Guid channelId)
        {
            Connection connection = Get(channelId);
            connection.ProviderPin.Stop(connection.ConsumerPin);
            connection.ConsumerPin.Stop(connection.ProviderPin);
        }

        /// <summary>Disconnects the channel: its pins are disconnected and released (the provider's ends its stream).</summary>
        public void DisconnectChannel(Guid channelId)
        {
            Connection connection;
            lock (m_connections)
            {
                connection = Get(channelId);
                m_connections.Remove(channelId);
            }
            connection.ProviderPin.OnPinRequestingTermination -= connection.OnTermination;
            connection.ProviderPin.Disconnect(connection.ConsumerPin);
            connection.ConsumerPin.Disconnect(connection.ProviderPin);
            connection.Consumer.NotifyPinStateChange(connection.ConsumerPin, EnumPinState.AfterDisconnect, connection.ProviderPin, connection.ProviderPin.Id, null);
            Release(connection);
            Notify(connection.Channel, connection.Provider, connection.Consumer, ChannelStateChangeType.Removed);
        }

        #endregion

        /// <summary>
        /// The provider's pin asks to end: the channel is lost; when it reconnects automatically,
        /// it is connected and started again after its reconnection delay (Restored), else it is
        /// disconnected.
        /// </summary>
        private void OnProviderPinTermination(Guid channelId)
        {
            Connection connection = Find(channelId);
            if (connection == null) return;
            Notify(connection.Channel, connection.Provider, connection.Consumer, ChannelStateChangeType.Lost);
            DisconnectChannel(channelId);
            if (!connection.Channel.AutoReconnect) return;
            Timer timer = null;
            timer = new Timer(state =>
            {
                timer.Dispose();
                try
                {
                    ConnectChannel(connection.Channel);
                    if (Find(channelId) == null) return;
                    StartChannel(channelId);
                    Notify(connection.Channel, connection.Provider, connection.Consumer, ChannelStateChangeType.Restored);
                }
                catch (Exception e)
                {
                    ExceptionManager.PublishNow(e);
                }
            }, null, connection.Channel.ReconnectionDelay * 1000, Timeout.Infinite);
        }

        private static void Release(Connection connection)
        {
            connection.Consumer.RemovePin(connection.ConsumerPin, connection.ConsumerConnector);
            connection.Provider.ReleasePin(connection.ProviderPin, connection.ProviderConnector);
        }

        /// <summary>
        /// The transport asked of the provider: the first of the channel's preferred transports,
        /// else of the consumer's, that a provider connector (the channel's, or any that sends
        /// and carries a stream type the consumer takes) supports.
        /// </summary>
        private static string ChooseTransport(Channel channel, IStreamableFast provider, ConnectorInfo consumer, out IConnector providerConnector)
        {
            ArrayList connectors = new ArrayList();
            if (channel.LocalServiceConnectorId != Guid.Empty) connectors.Add(provider.GetConnector(channel.LocalServiceConnectorId));
            else connectors.AddRange(provider.GetConnectors(StreamAttributes.Direction.Out));

            ArrayList wanted = channel.PreferredDataTransportList.Count > 0 ? channel.PreferredDataTransportList : consumer.SupportedDataTransports;
            foreach (IConnector connector in connectors)
            {
                if (connector == null || !CarriesAny(connector.ConnectorInformation.SupportedStreamTypes, consumer.SupportedStreamTypes)) continue;
                foreach (object item in wanted)
                {
                    DataTransport transport = item as DataTransport ?? new DataTransport(item as string);
                    foreach (DataTransport supported in connector.ConnectorInformation.SupportedDataTransports)
                    {
                        if (DataTransport.IsCompatible(supported, transport))
                        {
                            providerConnector = connector;
                            return transport.Transport;
                        }
                    }
                }
            }
            providerConnector = null;
            return null;
        }

        private static bool CarriesAny(ArrayList provided, ArrayList taken)
        {
            foreach (StreamType a in provided)
                foreach (StreamType b in taken)
                    if (StreamType.IsCompatible(a, b)) return true;
            return false;
        }

        /// <summary>Tells the end that the channel's notification type names (the provider for local, the consumer for remote).</summary>
        private void Notify(Channel channel, IStreamableFast provider, IStreamable consumer, ChannelStateChangeType state)
        {
            if (DiagnosticProbes)
                s_logger.SystemLogger.Info(string.Format("Channel {0} ({1}): {2}", channel.Name, channel.Id, state));
            switch (channel.ChannelNotificationType)
            {
                case Channel.ChannelStateNotificationType.DirectLocalServiceCallback:
                    if (provider != null) provider.NotifyChannelStateChange(state, channel.Name, channel.Id);
                    break;
                case Channel.ChannelStateNotificationType.DirectRemoteServiceCallback:
                    IStreamableFast fast = consumer as IStreamableFast;
                    if (fast != null) fast.NotifyChannelStateChange(state, channel.Name, channel.Id);
                    break;
                default:
                    s_logger.SystemLogger.Info(string.Format("Channel {0} ({1}): {2} (not told: {3})", channel.Name, channel.Id, state, channel.ChannelNotificationType));
                    break;
            }
        }

        private Connection Find(Guid channelId)
        {
            lock (m_connections)
            {
                Connection connection;
                return m_connections.TryGetValue(channelId, out connection) ? connection : null;
            }
        }

        private Connection Get(Guid channelId)
        {
            Connection connection = Find(channelId);
            if (connection == null) throw new ChannelNotFoundException(channelId);
            return connection;
        }

        /// <summary>The stream controller type name of each camera model (name compared case aside).</summary>
        private static Dictionary<string, string> LoadModels(string modelsFile)
        {
            Dictionary<string, string> models = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            XmlDocument document = new XmlDocument();
            document.Load(modelsFile);
            foreach (XmlElement model in document.SelectNodes("/streamingModels/model"))
                models[model.GetAttribute("name")] = model.GetAttribute("streamController");
            return models;
        }

        /// <summary>
        /// The sources of the file: each &lt;source id model address port user password
        /// compression [transmission] [maxConnections]&gt; with its &lt;info key value [type]&gt;
        /// stream consumer settings. A source of an unknown model, or of a model whose stream
        /// controller cannot be loaded, is left out.
        /// </summary>
        private static List<StreamingSourceService> LoadSources(string sourcesFile, Dictionary<string, string> models)
        {
            List<StreamingSourceService> sources = new List<StreamingSourceService>();
            XmlDocument document = new XmlDocument();
            document.Load(sourcesFile);
            foreach (XmlElement source in document.SelectNodes("/streamingSources/source"))
            {
                string model = source.GetAttribute("model");
                string controllerName;
                Type controllerType = models.TryGetValue(model, out controllerName) ? Type.GetType(controllerName, false) : null;
                if (controllerType == null)
                {
                    s_logger.SystemLogger.Error(string.Format("Source {0}: no stream controller for model {1} ({2}).", source.GetAttribute("id"), model, controllerName));
                    continue;
                }

                Dictionary<string, object> info = new Dictionary<string, object>();
                foreach (XmlElement item in source.SelectNodes("info"))
                {
                    string type = item.GetAttribute("type");
                    info[item.GetAttribute("key")] = type.Length == 0 ? item.GetAttribute("value")
                        : System.Convert.ChangeType(item.GetAttribute("value"), Type.GetType(type, true), CultureInfo.InvariantCulture);
                }

                string port = source.GetAttribute("port");
                StreamingConfig config = new StreamingConfig(model, Guid.Parse(source.GetAttribute("id")), Guid.Parse(source.GetAttribute("id")),
                    IPAddress.Parse(source.GetAttribute("address")), port.Length == 0 ? 0 : int.Parse(port, CultureInfo.InvariantCulture),
                    source.GetAttribute("user"), source.GetAttribute("password"),
                    (ECompression)Enum.Parse(typeof(ECompression), source.GetAttribute("compression"), true), info);
                string transmission = source.GetAttribute("transmission");
                if (transmission.Length > 0) config.ForcedTransmissionMode = (ETransmissionMode)Enum.Parse(typeof(ETransmissionMode), transmission, true);
                string maxConnections = source.GetAttribute("maxConnections");
                sources.Add(new StreamingSourceService(config, controllerType, maxConnections.Length == 0 ? 1 : int.Parse(maxConnections, CultureInfo.InvariantCulture)));
                s_logger.SystemLogger.Info(string.Format("Source {0} ({1} at {2}): stream controller {3}.", config.EncoderGuid, model, config.DeviceIp, controllerType.FullName));
            }
            return sources;
        }

        /// <summary>Disconnects the channels and withdraws the sources and the stream manager.</summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    foreach (Guid channelId in new List<Guid>(Keys()))
                    {
                        try { DisconnectChannel(channelId); }
                        catch (Exception e) { ExceptionManager.PublishNow(e); }
                    }
                    foreach (StreamingSourceService source in Sources)
                    {
                        ServiceManager.Instance.UnregisterService(source.Profile, true, true);
                        source.Dispose();
                    }
                    lock (m_sources) m_sources.Clear();
                    if (Profile != null) ServiceManager.Instance.UnregisterService(Profile, false, true);
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private ICollection<Guid> Keys()
        {
            lock (m_connections) return new List<Guid>(m_connections.Keys);
        }
    }
}

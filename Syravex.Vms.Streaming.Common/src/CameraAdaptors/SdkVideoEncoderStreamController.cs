namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using Syravex.CommonFoundation.MediaCommon;
    using Syravex.VideoSolutions;
    using Syravex.Vms.CameraAdaptors.StreamConsumer.Common.SdkStreaming;
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.Streaming.Adaptors.Common;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    /// Base of an adaptor's video stream controller, the plug-in the streaming service loads: the
    /// adaptor registers, in Initialize(), one stream consumer type per compression with the
    /// transport protocols it serves; the streaming service initializes the controller for a
    /// stream, which picks the consumer matching the source's compression and the transmission
    /// mode, and starts and stops it.
    /// </summary>
    public abstract class SdkVideoEncoderStreamController : IInitializableStreamController
    {
        private const string MulticastSuffix = "\\multicast";

        private readonly List<Registration> m_registrations = new List<Registration>();
        private MediaStreamConsumerHelper m_consumer;
        private StreamingConfig m_config;

        private sealed class Registration
        {
            public CompressionModeEnum Mode;
            public Type ConsumerType;
            public string[] Transports;
        }

        /// <summary>
        /// Registers the adaptor's stream consumers (AddMediaStreamConsumer).
        /// </summary>
        protected abstract void Initialize();

        /// <summary>
        /// Registers the consumer type that serves the given compression over the given transport
        /// protocols (names ending in \unicast or \multicast).
        /// </summary>
        protected void AddMediaStreamConsumer(CompressionModeEnum compressionMode, Type consumerType, params string[] transports)
        {
            if (consumerType == null || !typeof(MediaStreamConsumerHelper).IsAssignableFrom(consumerType))
            {
                throw new ArgumentException("A media stream consumer type is expected.", "consumerType");
            }

            m_registrations.Add(new Registration { Mode = compressionMode, ConsumerType = consumerType, Transports = transports ?? new string[0] });
        }

        #region IInitializableStreamController

        /// <summary>
        /// Picks and creates the stream consumer for the source's compression and the preferred
        /// transmission mode (unicast when the source forces it or no multicast transport exists).
        /// </summary>
        public void Initialize(StreamId streamId, StreamingConfig streamingConfig, ETransmissionMode preferredTransmissionMode, StreamDestination destination, Site site)
        {
            if (streamingConfig == null)
            {
                throw new ArgumentNullException("streamingConfig");
            }

            m_registrations.Clear();
            Initialize();

            CompressionModeEnum mode = StreamedCompressionMode(streamingConfig);
            Registration registration = m_registrations.Find(r => r.Mode == mode);
            if (registration == null)
            {
                throw new NotSupportedException(string.Format("{0} streams no {1}.", GetType().Name, streamingConfig.Compression));
            }

            ETransmissionMode wanted = streamingConfig.ForcedTransmissionMode ?? preferredTransmissionMode;
            string transport = Array.Find(registration.Transports, t => IsMulticast(t) == (wanted == ETransmissionMode.Multicast))
                               ?? Array.Find(registration.Transports, t => !IsMulticast(t));
            if (transport == null)
            {
                throw new NotSupportedException(string.Format("{0} has no transport for {1} {2}.", GetType().Name, mode, wanted));
            }

            var consumer = (MediaStreamConsumerHelper)Activator.CreateInstance(registration.ConsumerType);
            consumer.NextivaMediaStreamConsumer = new NextivaMediaStreamConsumer
            {
                IpAddress = streamingConfig.DeviceIp == null ? null : streamingConfig.DeviceIp.ToString(),
                Port = streamingConfig.DevicePort,
                UserName = streamingConfig.UserName,
                Password = streamingConfig.Password,
                StreamConsumerInfo = new Hashtable((IDictionary)new Dictionary<string, object>(streamingConfig.StreamConsumerInfo)),
                Transport = transport,
                Model = streamingConfig.ModelName,
                PinTypeEnum = PinType,
            };

            m_config = streamingConfig;
            m_consumer = consumer;
            Transport = transport;
            TransmissionMode = IsMulticast(transport) ? ETransmissionMode.Multicast : ETransmissionMode.Unicast;
            Destination = destination;
        }

        /// <summary>
        /// Starts the consumer's media request; throws when the device refuses it.
        /// </summary>
        public void Start(object additionalStreamInformation)
        {
            if (!ActiveConsumer().StartRequestMedia())
            {
                throw new InvalidOperationException(string.Format("{0}: the device at {1} did not start the stream.", m_consumer.AdaptorName, m_config.DeviceIp));
            }
        }

        public void Stop()
        {
            ActiveConsumer().StopRequestMedia();
        }

        /// <summary>
        /// Asks the device for a key frame through the consumer's RequestIFrameDelegate; false when
        /// the consumer has none or the device refused.
        /// </summary>
        public bool RequestIFrame()
        {
            IFrameDelegate request = ActiveConsumer().RequestIFrameDelegate;
            return request != null && request();
        }

        public void Close()
        {
            if (m_consumer != null)
            {
                m_consumer.Dispose();
            }
        }

        public Guid DeviceGuid { get { return m_config.DeviceGuid; } }
        public string Transport { get; private set; }
        public ECompression Compression { get { return m_config.Compression; } }
        public ETransmissionMode TransmissionMode { get; private set; }
        public StreamDestination Destination { get; private set; }
        public IPAddress SenderIpAddress { get { return m_config.DeviceIp; } }

        public bool IsStreamConsumer() { return true; }
        public IStreamConsumer Consumer { get { return m_consumer; } }
        public bool IsSerialPort() { return false; }
        public ISerialPortDataConsumer SerialDataConsumer { get { return null; } }
        public bool RequiresConnect() { return false; }

        public object Connect(StreamControllerConnectParams @params)
        {
            throw new NotSupportedException("A stream consumer controller needs no connect.");
        }

        #endregion

        /// <summary>The compression of the source that the controller streams (the source's video compression).</summary>
        protected virtual CompressionModeEnum StreamedCompressionMode(StreamingConfig streamingConfig)
        {
            return ToCompressionMode(streamingConfig.Compression);
        }

        /// <summary>The kind of media the controller's consumers carry (video).</summary>
        protected virtual PinTypeEnum PinType
        {
            get { return PinTypeEnum.Video; }
        }

        private MediaStreamConsumerHelper ActiveConsumer()
        {
            if (m_consumer == null)
            {
                throw new InvalidOperationException("The stream controller is not initialized.");
            }

            return m_consumer;
        }

        private static bool IsMulticast(string transport)
        {
            return transport.EndsWith(MulticastSuffix, StringComparison.OrdinalIgnoreCase);
        }

        private static CompressionModeEnum ToCompressionMode(ECompression compression)
        {
            switch (compression)
            {
                case ECompression.H264: return CompressionModeEnum.H264;
                case ECompression.Mpeg4: return CompressionModeEnum.Mpeg4;
                case ECompression.Mjpeg: return CompressionModeEnum.Mjpeg;
                default: throw new NotSupportedException("Unknown compression " + compression);
            }
        }
    }
}

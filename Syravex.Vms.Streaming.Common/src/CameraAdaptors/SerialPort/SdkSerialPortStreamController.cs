/*
 * Builds and drives a serial-port relay for one device stream. Initialize creates the adaptor's
 * consumer type by reflection, fills its inner consumer from the streaming configuration, and
 * stores the configuration, consumer and destination. Start, Stop and SerialDataConsumer then work
 * through that one consumer, and Close disposes it. Start and Stop throw InvalidOperationException
 * until Initialize has succeeded. The controller reports itself as a serial port rather than a
 * stream consumer, and it needs no connect.
 */
namespace Syravex.Vms.CameraAdaptors.StreamConsumer.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using Syravex.CommonFoundation.MediaCommon;
    using Syravex.VideoSolutions;
    using Syravex.Vms.ServiceSDK.Common;
    using Syravex.Vms.Streaming.Adaptors.Common;
    using Syravex.Vms.Streaming.Common;

    /// <summary>
    /// Base of an adaptor's serial-port stream controller: it creates the adaptor's serial-port
    /// consumer (GetSerialPortStreamConsumerType) for the device of the stream, starts and stops it,
    /// and offers it to the client as the stream's serial data consumer.
    /// </summary>
    public abstract class SdkSerialPortStreamController : IInitializableStreamController
    {
        /// <summary>
        /// Reported unchanged by Transport, whatever the configuration holds.
        /// </summary>
        private const string SerialTransport = "serial\\tcp\\tcp\\unicast";
        private SdkSerialPortStreamConsumer m_consumer;
        private StreamingConfig m_config;

        /// <summary>The adaptor's serial-port consumer type (an SdkSerialPortStreamConsumer).</summary>
        protected abstract Type GetSerialPortStreamConsumerType();

        /// <summary>Creates the consumer for the device of the streaming configuration.</summary>
        public void Initialize(StreamId streamId, StreamingConfig streamingConfig, ETransmissionMode preferredTransmissionMode, StreamDestination destination, Site site)
        {
            if (streamingConfig == null) throw new ArgumentNullException("streamingConfig");
            Type type = GetSerialPortStreamConsumerType();
            // Rejecting null or unrelated types here means the cast below cannot fail.
            // Activator.CreateInstance still needs a public parameterless constructor.
            if (type == null || !typeof(SdkSerialPortStreamConsumer).IsAssignableFrom(type))
                throw new ArgumentException("A serial-port stream consumer type is expected.");
            var consumer = (SdkSerialPortStreamConsumer)Activator.CreateInstance(type);
            // IpAddress stays null when DeviceIp is null. The consumer info pairs are copied into
            // a new Hashtable, so adding or removing keys there leaves the configuration's
            // dictionary as it was.
            consumer.NextivaSerialPortStreamConsumer = new NextivaSerialPortStreamConsumer
            {
                IpAddress = streamingConfig.DeviceIp == null ? null : streamingConfig.DeviceIp.ToString(),
                Port = streamingConfig.DevicePort,
                UserName = streamingConfig.UserName,
                Password = streamingConfig.Password,
                Model = streamingConfig.ModelName,
                StreamConsumerInfo = new Hashtable((IDictionary)new Dictionary<string, object>(streamingConfig.StreamConsumerInfo)),
            };
            // The fields are set only after the consumer is fully built, so an exception above
            // leaves the controller's earlier state untouched.
            m_config = streamingConfig;
            m_consumer = consumer;
            Destination = destination;
        }

        /// <summary>Opens the relay; throws when the consumer fails to.</summary>
        public void Start(object additionalStreamInformation)
        {
            // Any result other than Ok becomes an exception that names the adaptor and the device
            // address.
            if (ActiveConsumer().Start() != StreamConsumerErrorEnum.Ok)
                throw new InvalidOperationException(string.Format("{0}: the serial port of {1} did not open.", m_consumer.AdaptorName, m_config.DeviceIp));
        }

        /// <summary>Closes the relay.</summary>
        public void Stop()
        {
            ActiveConsumer().Stop();
        }

        /// <summary>A serial port has no key frames.</summary>
        public bool RequestIFrame()
        {
            return false;
        }

        /// <summary>Releases the consumer.</summary>
        public void Close()
        {
            // Does nothing before Initialize.
            if (m_consumer != null) m_consumer.SdkDispose();
        }

        public Guid DeviceGuid { get { return m_config.DeviceGuid; } }
        public string Transport { get { return SerialTransport; } }
        public ECompression Compression { get { return ECompression.Unknown; } }
        public ETransmissionMode TransmissionMode { get { return ETransmissionMode.Unicast; } }
        public StreamDestination Destination { get; private set; }
        public IPAddress SenderIpAddress { get { return m_config.DeviceIp; } }

        /// <summary>
        /// These members describe a serial-port-only controller: Consumer is always null, and
        /// SerialDataConsumer returns the created consumer, which is null before Initialize.
        /// </summary>
        public bool IsStreamConsumer() { return false; }
        public IStreamConsumer Consumer { get { return null; } }
        public bool IsSerialPort() { return true; }
        public ISerialPortDataConsumer SerialDataConsumer { get { return m_consumer; } }
        public bool RequiresConnect() { return false; }

        /// <summary>A serial-port controller needs no connect.</summary>
        public object Connect(StreamControllerConnectParams @params)
        {
            // RequiresConnect returns false, so callers that check it never reach this.
            throw new NotSupportedException("A serial-port controller needs no connect.");
        }

        /// <summary>
        /// Shared guard for Start and Stop, so they fail with a clear message instead of a null
        /// dereference.
        /// </summary>
        private SdkSerialPortStreamConsumer ActiveConsumer()
        {
            if (m_consumer == null) throw new InvalidOperationException("The stream controller is not initialized.");
            return m_consumer;
        }
    }
}

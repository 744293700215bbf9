using System;
using System.Collections;
using System.Net;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common.Streaming;
using Syravex.VideoSolutions.Property.StandardStreamingAttributes;
using Syravex.Vms.Streaming.Adaptors.Common;
using Syravex.Vms.Streaming.Common;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    /// <summary>
    /// One camera encoder as a stream provider (published under the encoder's id): each pin it
    /// gives out is fed by a stream controller of the camera's model (the adaptor's
    /// IInitializableStreamController), initialized for the encoder's streaming configuration
    /// through the streaming creation process (StreamControllerFacade). Starting the pin starts the
    /// camera's stream; stopping it ends the stream at the camera; releasing it closes the
    /// controller.
    /// </summary>
    public class StreamingSourceService : Service, IStreamableFast, IStreamableDevice
    {
        /// <summary>The stream type of an encoder's pins.</summary>
        public const string VideoStreamType = "video";

        /// <summary>The data information key of a frame's type (an EFrameType name).</summary>
        public const string FrameTypeKey = "FrameType";

        /// <summary>The data information key of a frame's time (a UTC DateTime).</summary>
        public const string TimestampKey = "Timestamp";

        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(StreamingSourceService));
        private readonly StreamingConfig m_config;
        private readonly Type m_controllerType;
        private readonly Connector m_connector;
        private readonly ArrayList m_pins = new ArrayList();

        /// <summary>
        /// The provider of the encoder streaming as configured, through controllers of the given
        /// type, with at most maxConnections pins out at once.
        /// </summary>
        public StreamingSourceService(StreamingConfig config, Type controllerType, int maxConnections)
        {
            if (config == null) throw new ArgumentNullException("config");
            if (controllerType == null || !typeof(IInitializableStreamController).IsAssignableFrom(controllerType))
                throw new ArgumentException("A stream controller type is expected.", "controllerType");
            m_config = config;
            m_controllerType = controllerType;
            ConnectorInfo info = new ConnectorInfo(Guid.NewGuid(), config.ModelName + " encoder", StreamAttributes.Direction.Out, maxConnections);
            info.SupportedStreamTypes.Add(new StreamType(VideoStreamType));
            info.SupportedDataTransports.Add(new DataTransport(StreamAttributes.Protocol.Any));
            m_connector = new Connector(info);
            Profile = new Profile
            {
                UniqueId = config.EncoderGuid.ToString().ToUpperInvariant(),
                Name = "StreamingSource",
                FriendlyName = config.ModelName + " " + config.DeviceIp,
                ReferenceType = GetType().AssemblyQualifiedName,
                UnregisterOnShutdown = true,
            };
        }

        /// <summary>The encoder's streaming configuration.</summary>
        public StreamingConfig Config
        {
            get { return m_config; }
        }

        #region IStreamableFast

        /// <summary>
        /// Makes a pin for the requesting connector: multicast when the requested protocol is a
        /// multicast one (else unicast), sent toward the requester's local address. Returns
        /// PinErrorCodes.Ok, or Error when the connector is not this source's, takes no more
        /// connections, or the controller cannot be made for the encoder's configuration.
        /// </summary>
        public int GetPin(Hashtable initialParameters, IConnector connector, out IPin pin)
        {
            pin = null;
            if (connector == null || connector.ConnectorInformation.Id != m_connector.ConnectorInformation.Id)
                return (int)PinErrorCodes.Error;
            lock (m_pins)
            {
                if (m_pins.Count >= m_connector.ConnectorInformation.MaxConnections)
                {
                    s_logger.SystemLogger.Warn(string.Format("{0}: no more connections ({1} in use).", Profile.UniqueId, m_pins.Count));
                    return (int)PinErrorCodes.Error;
                }
            }

            Hashtable parameters = initialParameters ?? new Hashtable();
            DataTransport requested = new DataTransport(parameters[StreamAttributes.Protocol.Name] as string);
            ETransmissionMode mode = requested.IsMulticast ? ETransmissionMode.Multicast : ETransmissionMode.Unicast;
            IPAddress local;
            IPAddress.TryParse(parameters[NetworkAttributes.LocalIPAddress.Name] as string ?? string.Empty, out local);

            IStreamController controller = null;
            Exception error = null;
            IInitializableStreamController initializable = (IInitializableStreamController)Activator.CreateInstance(m_controllerType);
            StreamControllerFacade.Create(initializable, new StreamId(Guid.NewGuid()), m_config, mode,
                new StreamDestination(EStreamClientType.Viewer, local), parameters["StreamOwnerSite"] as Site,
                (id, created, exception) => { controller = created; error = exception; });
            if (error != null)
            {
                s_logger.SystemLogger.Warn(string.Format("{0}: no stream controller for {1}: {2}", Profile.UniqueId, m_config.ModelName, error.Message));
                return (int)PinErrorCodes.Error;
            }

            Hashtable pinInfo = new Hashtable();
            pinInfo[StreamAttributes.DataType.Name] = VideoStreamType;
            pinInfo[StreamAttributes.Protocol.Name] = controller.Transport;
            pinInfo[StreamAttributes.Direction.Name] = StreamAttributes.Direction.Out;
            pinInfo[PinAttributes.ConnectionTimeout.Name] = parameters[PinAttributes.ConnectionTimeout.Name] as int? ?? 0;
            pinInfo["ServiceFriendlyName"] = Profile.FriendlyName;
            pinInfo["ServiceUniqueID"] = Profile.UniqueId;

            PinReferenced referenced = new PinReferenced(new StreamControllerPin(controller));
            if (referenced.Initialize(pinInfo) != PinErrorCodes.Ok)
            {
                referenced.Release();
                return (int)PinErrorCodes.Error;
            }
            lock (m_pins) m_pins.Add(referenced);
            m_connector.UpdateCurrentStreamType(referenced.StreamType);
            pin = referenced;
            return (int)PinErrorCodes.Ok;
        }

        /// <summary>Releases a pin this source gave out (its controller is closed with the last reference).</summary>
        public int ReleasePin(IPin pin, IConnector connector)
        {
            bool held;
            lock (m_pins)
            {
                held = m_pins.Contains(pin);
                m_pins.Remove(pin);
                if (m_pins.Count == 0) m_connector.UpdateCurrentStreamType(null);
            }
            if (!held) return (int)PinErrorCodes.Error;
            ((IReferenceCount)pin).Release();
            return (int)PinErrorCodes.Ok;
        }

        /// <summary>Logs the channel's state change.</summary>
        public void NotifyChannelStateChange(ChannelStateChangeType state, string name, Guid id)
        {
            s_logger.SystemLogger.Info(string.Format("{0}: channel {1} ({2}) {3}", Profile.UniqueId, name, id, state));
        }

        #endregion

        #region IStreamable

        /// <summary>The source's one connector.</summary>
        public TypedArrayList GetConnectors()
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            connectors.Add(m_connector);
            return connectors;
        }

        /// <summary>The connector when it carries that stream type.</summary>
        public TypedArrayList GetConnectors(StreamType streamType)
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            foreach (StreamType supported in m_connector.ConnectorInformation.SupportedStreamTypes)
                if (StreamType.IsCompatible(supported, streamType)) { connectors.Add(m_connector); break; }
            return connectors;
        }

        /// <summary>The connector when it carries that data transport.</summary>
        public TypedArrayList GetConnectors(DataTransport dataTransport)
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            foreach (DataTransport supported in m_connector.ConnectorInformation.SupportedDataTransports)
                if (DataTransport.IsCompatible(supported, dataTransport)) { connectors.Add(m_connector); break; }
            return connectors;
        }

        /// <summary>The connector when it has every direction bit asked.</summary>
        public TypedArrayList GetConnectors(int direction)
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            if ((m_connector.ConnectorInformation.Direction & direction) == direction) connectors.Add(m_connector);
            return connectors;
        }

        /// <summary>The connector of that id, or null.</summary>
        public IConnector GetConnector(Guid connectorId)
        {
            return m_connector.ConnectorInformation.Id == connectorId ? m_connector : null;
        }

        /// <summary>The pins given out.</summary>
        public ArrayList GetPins()
        {
            lock (m_pins) return new ArrayList(m_pins);
        }

        /// <summary>Pins are made by GetPin only: a pin from elsewhere is refused.</summary>
        public bool AddPin(IPin pin, IConnector connector)
        {
            lock (m_pins) return m_pins.Contains(pin);
        }

        /// <summary>Releases the pin when it is one of this source's.</summary>
        public bool RemovePin(IPin pin, IConnector connector)
        {
            return ReleasePin(pin, connector) == (int)PinErrorCodes.Ok;
        }

        /// <summary>A pin given out that matches the stream type, data transport and direction, or null.</summary>
        public IPin HavePin(StreamType st, DataTransport dt, int dir)
        {
            lock (m_pins)
            {
                foreach (IPin pin in m_pins)
                    if (StreamType.IsCompatible(pin.StreamType, st) && DataTransport.IsCompatible(pin.DataTransport, dt) && (pin.Direction & dir) == dir)
                        return pin;
            }
            return null;
        }

        /// <summary>Logs the pin's state change.</summary>
        public bool NotifyPinStateChange(IPin pin, EnumPinState state, IPin remotePin, Guid remotePinId, Hashtable remoteInfo)
        {
            s_logger.SystemLogger.Info(string.Format("{0}: pin {1} {2} (remote pin {3})", Profile.UniqueId, pin.Id, state, remotePinId));
            return true;
        }

        /// <summary>The number of pins given out.</summary>
        public int GetNumberOfConnections(IConnector connector)
        {
            lock (m_pins) return m_pins.Count;
        }

        /// <summary>The holders of that pin.</summary>
        public int GetReferenceCount(IPin pin, IConnector connector)
        {
            IReferenceCount counted = pin as IReferenceCount;
            lock (m_pins) return m_pins.Contains(pin) && counted != null ? counted.ReferenceCount : 0;
        }

        #endregion

        /// <summary>Closes the streams the source gave out (releases its pins).</summary>
        public void CloseExistingStreams()
        {
            foreach (IPin pin in GetPins())
                ReleasePin(pin, m_connector);
        }

        /// <summary>Closes the streams and the connector.</summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    CloseExistingStreams();
                    m_connector.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }

    /// <summary>
    /// A provider pin fed by a stream controller: Start starts the camera's stream and pushes
    /// each frame of the controller's consumer to the connected pins; Stop ends the stream at the
    /// camera; disposing the pin closes the controller.
    /// </summary>
    public class StreamControllerPin : PinOut
    {
        private readonly IStreamController m_controller;

        /// <summary>The pin of the given (created and initialized) controller.</summary>
        public StreamControllerPin(IStreamController controller)
        {
            if (controller == null) throw new ArgumentNullException("controller");
            m_controller = controller;
        }

        /// <summary>Starts the camera's stream; throws when the camera refuses it.</summary>
        public override PinErrorCodes Start(IPin remotePin)
        {
            m_controller.Consumer.FrameReceived += OnFrameReceived;
            try
            {
                m_controller.Start();
            }
            catch
            {
                m_controller.Consumer.FrameReceived -= OnFrameReceived;
                throw;
            }
            return PinErrorCodes.Ok;
        }

        /// <summary>Ends the camera's stream.</summary>
        public override PinErrorCodes Stop(IPin remotePin)
        {
            m_controller.Consumer.FrameReceived -= OnFrameReceived;
            m_controller.Stop();
            return PinErrorCodes.Ok;
        }

        private void OnFrameReceived(FrameReceivedEventArgs frame)
        {
            Hashtable info = new Hashtable();
            info[StreamingSourceService.FrameTypeKey] = frame.FrameType.ToString();
            info[StreamingSourceService.TimestampKey] = frame.Timestamp;
            ProcessData(frame.Data, info);
        }

        /// <summary>Closes the controller.</summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    m_controller.Consumer.FrameReceived -= OnFrameReceived;
                    m_controller.Close();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}

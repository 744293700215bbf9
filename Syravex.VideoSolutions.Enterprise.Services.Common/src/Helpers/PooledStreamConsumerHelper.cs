/*
 * Wraps a StreamConsumerService so a pooled object can connect one incoming stream from a provider
 * over a channel held by the shared ChannelManager, and reports the channel's progress back to its
 * owner as flow-state and connection-state events. The expected order is Init, then
 * ProcessConnection, then StartChannel, with StopChannel and Disconnect to end; the pool calls
 * Reset between users and Dispose at the end. Channel callbacks arrive through
 * OnScChannelStateChange and drive the flow state, which is shared under m_FlowStateLock. A
 * synchronised connect blocks on m_ChannelConnection until a callback signals it, then reads
 * m_FlowState and m_FailedToConnect to pick the result. Received data is forwarded to a single
 * handler held in m_onReceiveData.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Syravex.Logging;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common.Streaming;
using Syravex.VideoSolutions.Messaging;
using Syravex.VideoSolutions.Property.StandardStreamingAttributes;

#endregion Using Directives

namespace Syravex.VideoSolutions.Enterprise.Services.Common.Helpers
{
    /// <summary>
    /// Provides helper functionality for configuring and managing a Stream Consumer.
    /// </summary>
    public class PooledStreamConsumerHelper : IPoolableObject, IDisposable
    {
        #region Renamed Enum & Delegates to prevent partner name change after every build

        /// <summary>
        /// Signature of OnConnectionStateChanged, which receives each ConnectionState this helper
        /// reports (Connected, Started, Stopped or Disconnected).
        /// </summary>
        public delegate void ConnectionStateChangedHandler(ConnectionState connState);

        /// <summary>
        /// Signature of OnFlowStateChanged; it is invoked while m_FlowStateLock is held, so
        /// handlers should not block on work that needs that lock.
        /// </summary>
        public delegate void FlowStateChangedHandler(StreamConsumer.FlowState flowState);

        #endregion Renamed Enum & Delegates to prevent partner name change after every build

        #region Private Fields

        /// <summary>
        /// Boolean key in the connector's ConnectionInfo; only when it is present and true does
        /// SetupChannel enable stream manager reconnects.
        /// </summary>
        private const string CONFIG_CHANNEL_RECONNECT = "ChannelReconnect";
        /// <summary>
        /// Integer key giving the reconnect interval in seconds; it is read only when
        /// CONFIG_CHANNEL_RECONNECT is true.
        /// </summary>
        private const string CONFIG_RECONNECT_INTERVAL = "ReconnectionDelay";
        /// <summary>
        /// Interval SetupChannel passes when reconnects are enabled but no
        /// CONFIG_RECONNECT_INTERVAL value is supplied.
        /// </summary>
        private const int DEFAULT_RECONNECT_INTERVAL_SECONDS = 30;

        /// <summary>
        /// Created in the constructor and set to null only by DisposeStreamConsumerService; most
        /// public methods dereference it without a check.
        /// </summary>
        private StreamConsumerService m_Consumer = null;
        private Site m_Site = null;

        private static readonly IExtendedLog m_logger = GlobalLogManager.GetLogger(typeof(PooledStreamConsumerHelper));

        /// <summary>
        /// Passed to StreamConsumerService.Init on each ProcessConnection.
        /// </summary>
        private bool m_monitoredStreamConsumerHelper;
        private bool m_useVirtualPin;
        /// <summary>
        /// Built anew by each ProcessConnection; the callback and wait logs read its Id, so they
        /// expect it to have been set first.
        /// </summary>
        private ConnectorInfo m_connInfo = null;
        private string m_ProviderId = String.Empty;
        private ChannelManager m_channelManager = ChannelManager.GetInstance();
        /// <summary>
        /// Makes RegisterService run once per instance; ProcessConnection clears it after a
        /// ProfileException so the retry registers again.
        /// </summary>
        private bool m_serviceRegistered = false;
        private bool m_disposed = false;
        /// <summary>
        /// Signalled by the channel callbacks only while m_WaitingForEvent is true;
        /// WaitForChannelConnect blocks on it for a synchronised connect.
        /// </summary>
        private AutoResetEvent m_ChannelConnection = new AutoResetEvent(initialState: false);
        /// <summary>
        /// Empty until SetupChannel creates a channel; Reset puts it back to empty so the next user
        /// of a pooled instance gets a new channel.
        /// </summary>
        private Guid m_channelId = Guid.Empty;
        private bool m_WaitingForEvent = false;

        /// <summary>
        /// Read by WaitForChannelConnect after the wait to decide whether the connect succeeded;
        /// written under m_FlowStateLock.
        /// </summary>
        private StreamConsumer.FlowState m_FlowState = StreamConsumer.FlowState.Created;
        private object m_FlowStateLock = new object();

        #endregion Private Fields

        #region Events

        public event ConnectionStateChangedHandler OnConnectionStateChanged;
        public event FlowStateChangedHandler OnFlowStateChanged;
        /// <summary>
        /// The custom accessors keep one handler only: add replaces whatever was there, and remove
        /// clears it whatever delegate is passed.
        /// </summary>
        public event ReceiveDataHandler OnReceiveData
        {
            add { m_onReceiveData = value; }
            remove { m_onReceiveData = null; }
        }

        /// <summary>
        /// Raised by ProcessPinRequestingTermination when the pin asks to terminate outside a
        /// synchronised connect.
        /// </summary>
        public event ChannelDisconnectedUnexpectedlyHandler OnChannelDisconnectedUnexpectedly;
        #endregion Events

        /// <summary>
        /// Initializes a new instance of the PooledStreamConsumerHelper class.
        /// </summary>
        public PooledStreamConsumerHelper()
        {
            // The connector id stays the same for the instance's whole life, so it is reused
            // across every connect made while the object is pooled.
            m_connectorGuid = Guid.NewGuid();
            m_Consumer = new StreamConsumerService();
            // Routes every channel state callback from the service to OnScChannelStateChange,
            // which drives the flow and connection events.
            m_Consumer.OnChannelStateChange = new ChannelStateChange(OnScChannelStateChange);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~PooledStreamConsumerHelper()
        {
            // Passing false skips the whole cleanup block in Dispose, so the finalizer does no
            // more than mark the instance disposed.
            Dispose(false);
        }

        /// <summary>
        /// Initailise stream consumer
        /// </summary>
        /// <param name="dirServiceSite">dirServiceSite</param>
        /// <param name="monitoredStreamConsumerHelper">monitoredStreamConsumerHelper</param>
        /// <param name="useVirtualPin">useVirtualPin</param>
        public void Init(Site dirServiceSite, bool monitoredStreamConsumerHelper, bool useVirtualPin)
        {
            // The site is later given to the consumer and the channel manager, so a null value is
            // rejected here rather than at connect time.
            if (dirServiceSite == null)
            {
                throw new ArgumentNullException("dirServiceSite");
            }

            m_Site = dirServiceSite;
            m_monitoredStreamConsumerHelper = monitoredStreamConsumerHelper;
            m_useVirtualPin = useVirtualPin;
        }

        /// <summary>
        /// Gets and sets Consumer
        /// </summary>
        public StreamConsumerService Consumer
        {
            get
            {
                return m_Consumer;
            }
        }

        /// <summary>
        /// Create instance of StreamConsumerHelper class.
        /// </summary>
        /// <param name="context">Context of PooledStreamConsumerHelper</param>
        /// <returns>Instance of PooledStreamConsumerHelper</returns>
        public IPoolableObject Create(object context)
        {
            // The context is not used; each pool request gets a fresh helper with its own consumer
            // service and connector id.
            return new PooledStreamConsumerHelper();
        }

        /// <summary>
        /// Stream Consumer Helper object reset
        /// </summary>
        public void Reset()
        {
            // Removes the channel so it is not reused by the next pool user, and releases the
            // consumer's pin; registration, event handlers and other fields are left as they are.
            if (m_Consumer != null)
            {
                m_channelManager.Remove(m_channelId);
                m_channelId = Guid.Empty;
                if (m_logger.SystemLogger.IsInfoEnabled)
                {
                    if (m_Consumer.Profile != null)
                    {
                        m_logger.SystemLogger.Info(string.Format("Reset(); remove channel, Consumer.Profile.UniqueId={0}", m_Consumer.Profile.UniqueId));
                    }
                    else
                    {
                        m_logger.SystemLogger.Info("Reset(); remove channel, Null profile");
                    }
                }

                m_Consumer.DisposePin();
            }
        }

        /// <summary>
        /// Registers remote service.
        /// </summary>
        private void RegisterService()
        {
            // Registration with the site happens once; later connects skip it unless
            // ProcessConnection has cleared the flag after a ProfileException.
            if (!m_serviceRegistered)
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    m_logger.SystemLogger.Debug(string.Format("Registering stream consumer service connInfo[{0}]", m_connInfo.Id));
                }
                m_Consumer.RegisterService(m_Site);
                m_serviceRegistered = true;
            }
        }

        #region Dispose

        /// <summary>
        /// Clean up any used resourcesand ensure any disposable members are disposed of.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops and disconnects the channel and disposes the Helper instance.
        /// </summary>
        /// <param name="disposing">Indicates that the instance is being manualled disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag is set before the cleanup work, so a second Dispose call does nothing even
            // if the first one threw part way.
            if (!m_disposed)
            {
                m_disposed = true;

                if (disposing)
                {
                    // The steps run in order inside one try: stop data flow, disconnect the
                    // channel, release the service, then close the wait handle; an exception is
                    // published and skips the steps that follow it.
                    try
                    {
                        StopChannel();
                        Disconnect();
                        DisposeStreamConsumerService();
                        m_ChannelConnection.Close();
                    }
                    catch (Exception ex)
                    {
                        ExceptionManager.PublishNow(ex);
                    }
                }
            }
        }

        #endregion Dispose

        /// <summary>
        /// Disposes the StreamConsumerService instance.
        /// </summary>
        private void DisposeStreamConsumerService()
        {
            // Unregisters before disposing; after this the field is null, so GetLocalPin returns
            // null.
            if (m_Consumer != null)
            {
                m_Consumer.UnregisterService();
                m_Consumer.Dispose();
                m_Consumer = null;
            }
        }

        /// <summary>
        /// Gets the local pin.
        /// </summary>
        /// <returns>A local pin.</returns>
        public PinReferenced GetLocalPin()
        {
            if (m_Consumer != null)
            {
                try
                {
                    // Only the first pin is considered; an empty list or a first entry that is not
                    // a PinReferenced gives null.
                    ArrayList pins = m_Consumer.GetPins();

                    if (pins.Count > 0)
                    {
                        PinReferenced pin = pins[0] as PinReferenced;

                        if (pin != null)
                        {
                            return pin;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and published rather than thrown, so callers see null for
                    // both "no pin" and "failure".
                    m_logger.SystemLogger.Info("Exception on GetLocalPin. Message: " + ex.Message);
                    ExceptionManager.Publish(ex);
                }
            }

            return null;
        }

        /// <summary>
        /// Starts the channel.
        /// </summary>
        public void StartChannel()
        {
            try
            {
                // The forwarder is subscribed before the channel starts so no data arrives
                // unhandled; if Start throws it is removed again and the exception is passed on.
                m_Consumer.OnReceiveData += new ReceiveDataHandler(OnReceiveDataFromPinInternal);
                m_channelManager.Start(m_channelId);
            }
            catch
            {
                m_Consumer.OnReceiveData -= new ReceiveDataHandler(OnReceiveDataFromPinInternal);

                throw;
            }
        }

        /// <summary>
        /// Stops the channel.
        /// </summary>
        public void StopChannel()
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method, so this undoes the subscription made in StartChannel.
            m_Consumer.OnReceiveData -= new ReceiveDataHandler(OnReceiveDataFromPinInternal);
            m_channelManager.Stop(m_channelId);
        }

        /// <summary>
        /// Disconnects the channel.
        /// </summary>
        public void Disconnect()
        {
            if (m_logger.SystemLogger.IsInfoEnabled)
            {
                m_logger.SystemLogger.Info(String.Format("PooledStreamConsumerHelper disconnecting channel for connection Id {0}", m_channelId));
            }

            // Undoes the subscription Connect adds after a connect; the termination handler is not
            // wanted once the channel is being torn down.
            m_Consumer.OnPinRequestingTerminationPropagate -= new PinRequestingTerminationPropagateHandler(ProcessPinRequestingTermination);

            try
            {
                // Disconnect failures are published, not thrown, so callers and Dispose still go
                // on.
                m_channelManager.Disconnect(m_channelId);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }

            // Raised directly, not through CallOnConnectionStateChanged, so it fires even when the
            // disconnect itself failed and writes no debug line.
            if (OnConnectionStateChanged != null)
            {
                OnConnectionStateChanged(ConnectionState.Disconnected);
            }
        }

        /// <summary>
        /// Processes the connection.
        /// </summary>
        /// <param name="providerId">Provider Id.</param>
        /// <param name="streamTypes">Stream type to receive from pin.</param>
        /// <param name="transTypes">Data Transports for streaming.</param>
        /// <param name="connectionInfo">Collection of parameters to be passed to the Connector (pin Mask, start Time, speed.)</param>
        /// <param name="synchronised">whether wait for channel to connect</param>
        /// <returns>ConnectionErrorCodes</returns>
        public StreamConsumer.ConnectionErrorCodes ProcessConnection(string providerId, StringList streamTypes, StringList transTypes, Hashtable connectionInfo, bool synchronised)
        {
            // Must follow Init: m_Site and the two flags from Init are used by the consumer Init
            // and the connect below.
            m_ProviderId = providerId;
            m_connInfo = SetupConnectorInfo(streamTypes, transTypes, connectionInfo);
            m_Consumer.Init(m_connInfo, m_Site, m_monitoredStreamConsumerHelper);

            try
            {
                // A ProfileException leads to one retry with fresh registration; any failure in
                // that retry, including a timeout, becomes InternalStreamManagerError.
                Connect(synchronised, false);
            }
            catch (ProfileException ex)
            {
                m_logger.SystemLogger.Warn(ex.Message);
                // Clearing the flag makes RegisterService register again in the retry.
                m_serviceRegistered = false;

                try
                {
                    Connect(synchronised, true);
                }
                catch (Exception exceptionInner)
                {
                    m_logger.SystemLogger.Warn("Failed to register Stream consumer Ex=" + exceptionInner.Message);
                    return StreamConsumer.ConnectionErrorCodes.InternalStreamManagerError;
                }
            }
            catch (ChannelNotFoundException ex)
            {
                m_logger.SystemLogger.Warn(ex.Message);
                return StreamConsumer.ConnectionErrorCodes.InternalStreamManagerError;
            }
            catch (ConnectorOutOfConnectionException ex)
            {
                m_logger.SystemLogger.Debug(ex.Message);
                return StreamConsumer.ConnectionErrorCodes.CameraOutOfConnections;
            }
            catch (ServiceException ex)
            {
                m_logger.SystemLogger.Warn(ex.Message);
                return StreamConsumer.ConnectionErrorCodes.InternalStreamManagerError;
            }
            catch (ChannelConnectionTimeoutException)
            {
                return StreamConsumer.ConnectionErrorCodes.Timeout;
            }
            catch (ChannelDeviceOfflineException)
            {
                return StreamConsumer.ConnectionErrorCodes.DeviceOffline;
            }
            catch (StreamManagerOfflineException ex)
            {
                m_logger.SystemLogger.Warn(ex);
                return StreamConsumer.ConnectionErrorCodes.StreamManagerNotAvailable;
            }
            catch (Exception ex)
            {
                m_logger.SystemLogger.Warn(ex);
                return StreamConsumer.ConnectionErrorCodes.InternalStreamManagerError;
            }

            return StreamConsumer.ConnectionErrorCodes.Sucess;
        }

        /// <summary>
        /// Builds an incoming connector with the helper's fixed connector id; a null transport or
        /// stream type list means "Any", and supplied lists are added one entry each.
        /// </summary>
        private ConnectorInfo SetupConnectorInfo(VideoSolutions.Collections.StringList streamTypes, VideoSolutions.Collections.StringList transportTypes, Hashtable connectionInfo)
        {
            ConnectorInfo connInfo = new ConnectorInfo(
                m_connectorGuid,
                "StreamConsumerHelper connector",
                StreamAttributes.Direction.In,
                1);

            // For example, null transTypes and streamTypes of "Video" and "Audio" give one Any
            // transport and two stream types.
            if (transportTypes == null)
                connInfo.SupportedDataTransports.Add(new DataTransport(StreamAttributes.Protocol.Any));
            else
            {
                foreach (string transport in transportTypes)
                    connInfo.SupportedDataTransports.Add(new DataTransport(transport));
            }

            if (streamTypes == null)
                connInfo.SupportedStreamTypes.Add(new StreamType(StreamAttributes.DataType.Any));
            else
            {
                foreach (string streamType in streamTypes)
                    connInfo.SupportedStreamTypes.Add(new StreamType(streamType));
            }

            // Keys are copied as their ToString text, so the consumer always sees string keys
            // whatever key types the caller used.
            if (connectionInfo != null)
            {
                ICollection keys = connectionInfo.Keys;
                foreach (var key in keys)
                {
                    connInfo.ConnectionInfo.Add(key.ToString(), connectionInfo[key]);
                }
            }

            // Added after the caller's entries, so the virtual pin flag is set from
            // m_useVirtualPin whatever the caller passed in connectionInfo.
            if (m_useVirtualPin)
                connInfo.ConnectionInfo.Add(PinAttributes.IsVirtualPin.Name, true);

            return connInfo;
        }

        private void Connect(bool synchronised, bool reregisterService)
        {
            // Callbacks signal m_ChannelConnection only while this is true. It is set only for a
            // synchronised connect, and WaitForChannelConnect clears it.
            m_WaitingForEvent = synchronised;
            // Clears any signal left from an earlier connect so the wait below only returns on a
            // callback for this attempt.
            m_ChannelConnection.Reset();

            RegisterService();

            if (reregisterService)
            {
                // Used only on the retry after a ProfileException, giving the fresh registration a
                // moment before the channel is set up.
                Thread.Sleep(100);
            }

            SetupChannel();
            // Cleared before connecting so only a Failed callback for this attempt can make the
            // wait report out-of-connections.
            m_FailedToConnect = false;
            // A pooled helper may still hold the Connected state of its previous user's channel.
            lock (m_FlowStateLock) m_FlowState = StreamConsumer.FlowState.Initialized;
            // Callbacks for this connect can arrive from here on, so the waiting flag, the event
            // reset and the Initialized state must all be in place before this call.
            m_channelManager.Connect(m_channelId, m_Site, null);

            if (synchronised)
            {
                // If the wait throws, the termination handler below is not subscribed.
                WaitForChannelConnect();
            }

            m_Consumer.OnPinRequestingTerminationPropagate += new PinRequestingTerminationPropagateHandler(ProcessPinRequestingTermination);
        }

        private void SetupChannel()
        {
            // A pooled helper keeps its channel until Reset clears the id; otherwise the existing
            // channel is initialised again for the new provider.
            if (m_channelId == Guid.Empty)
            {
                // m_Consumer.Profile is dereferenced here and below, so the consumer must already
                // hold a profile from its Init and registration.
                string channelName = string.Format("Channel connecting camera {0} to SC {1}", m_ProviderId, m_Consumer.Profile.UniqueId);
                m_channelId = m_channelManager.Create(channelName);
                if (m_logger.SystemLogger.IsInfoEnabled)
                {
                    m_logger.SystemLogger.Info(string.Format("SetupChannel(), create new channel, Id={0} for the provider Id={1} and consumer={2}", m_channelId, m_ProviderId, m_Consumer.Profile.UniqueId));
                }
            }
            else
            {
                if (m_logger.SystemLogger.IsInfoEnabled)
                {
                    m_logger.SystemLogger.Info(string.Format("SetupChannel(), use existing channel, Id={0} for the requested provider Id={1} and consumer={2}", m_channelId, m_ProviderId, m_Consumer.Profile.UniqueId));
                }
            }

            // The channel is set to report state through a direct remote service callback, which
            // reaches this helper via OnScChannelStateChange.
            m_channelManager.Initialize(
                                        m_channelId,
                                        30,
                                        Channel.DEFAULT_NB_CONNECTION_RETRIES,
                                        false,
                                        Channel.ChannelStateNotificationType.DirectRemoteServiceCallback,
                                        m_ProviderId,
                                        Guid.Empty,
                                        m_Consumer.Profile.UniqueId,
                                        m_connInfo.Id,
                                        null);

            if (m_connInfo.ConnectionInfo != null)
            {
                int defaultRetryInterval = DEFAULT_RECONNECT_INTERVAL_SECONDS;
                if (m_connInfo.ConnectionInfo.ContainsKey(CONFIG_CHANNEL_RECONNECT))
                {
                    // The stored values are unboxed, so they must be a bool and an int; for
                    // example ChannelReconnect true with no ReconnectionDelay enables reconnects
                    // every 30 seconds, and false enables nothing.
                    var channelReconnect = (bool)m_connInfo.ConnectionInfo[CONFIG_CHANNEL_RECONNECT];
                    if (channelReconnect)
                    {
                        if (m_connInfo.ConnectionInfo.ContainsKey(CONFIG_RECONNECT_INTERVAL))
                        {
                            defaultRetryInterval = (int)m_connInfo.ConnectionInfo[CONFIG_RECONNECT_INTERVAL];
                        }

                        m_channelManager.EnableStreamManagerReconnect(m_channelId, defaultRetryInterval);
                    }
                }
            }
        }

        private void WaitForChannelConnect()
        {
            try
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    m_logger.SystemLogger.Debug(String.Format("m_ChannelConnection.WaitOne connInfo[{0}] to {1}", m_connInfo.Id, m_ProviderId));
                }

                // Waits up to 30 seconds for a Succeeded, Failed, Lost or Timeout callback to set
                // the event.
                if (!m_ChannelConnection.WaitOne(30000, false))
                {
                    m_logger.SystemLogger.Warn(String.Format("Stream not connected within timeout period connInfo[{0}] to {1}", m_connInfo.Id, m_ProviderId));
                    // On timeout the channel is torn down and the owner told the flow is back to
                    // Initialized before the timeout exception reaches ProcessConnection.
                    Disconnect();
                    CallOnFlowStateChanged(StreamConsumer.FlowState.Initialized);
                    throw new ChannelConnectionTimeoutException("WaitForChannelConnect", null);
                }

                // Cleared before the checks below so later callbacks stop signalling the event.
                m_WaitingForEvent = false;

                // The event is also set by failure callbacks, so success is decided by the flow
                // state, which ChannelConnectionSucceeded sets to Connected before signalling.
                if (m_FlowState != StreamConsumer.FlowState.Connected)
                {
                    if (m_logger.SystemLogger.IsInfoEnabled)
                    {
                        m_logger.SystemLogger.Info(String.Format("PooledStreamConsumerHelper connInfo[{0}] failed to connect channel to {1}", m_connInfo.Id, m_ProviderId));
                    }
                    // Set only by ChannelConnectionFailed; for example a Timeout callback leaves
                    // the state Initialized and the flag false, so the result is DeviceOffline.
                    if (m_FailedToConnect)
                    {
                        throw new ConnectorOutOfConnectionException("WaitForChannelConnect", null);
                    }
                    else
                    {
                        throw new ChannelDeviceOfflineException("WaitForChannelConnect", null);
                    }
                }

                if (m_logger.SystemLogger.IsInfoEnabled)
                {
                    m_logger.SystemLogger.Info(String.Format("PooledStreamConsumerHelper connInfo[{0}] succeeded connecting channel to {1}", m_connInfo.Id, m_ProviderId));
                }
            }
            finally
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    m_logger.SystemLogger.Debug(String.Format("m_ChannelConnection.WaitOne complete connInfo[{0}] to {1}", m_connInfo.Id, m_ProviderId));
                }
                // Reset the flag:
                m_WaitingForEvent = false;
            }
        }

        private void CallOnFlowStateChanged(StreamConsumer.FlowState state)
        {
            // Handlers run while the lock is held, so the state change and its notification cannot
            // interleave with another thread's change.
            lock (m_FlowStateLock)
            {
                m_FlowState = state;
                if (OnFlowStateChanged != null)
                {
                    if (m_logger.SystemLogger.IsDebugEnabled)
                    {
                        m_logger.SystemLogger.Debug(String.Format("PooledStreamConsumerHelper.CallOnFlowStateChanged connInfo[{0}] calls OnFlowStateChanged({1}) on {2}", m_connInfo.Id, state, m_ProviderId));
                    }
                    OnFlowStateChanged(state);
                }
            }
        }

        /// <summary>
        /// Unlike flow changes, these notifications take no lock.
        /// </summary>
        private void CallOnConnectionStateChanged(ConnectionState state)
        {
            if (OnConnectionStateChanged != null)
            {
                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    m_logger.SystemLogger.Debug(String.Format("PooledStreamConsumerHelper.CallOnConnectionStateChanged connInfo[{0}] calls OnConnectionStateChanged({1}) on {2}", m_connInfo.Id, state, m_ProviderId));
                }
                OnConnectionStateChanged(state);
            }
        }

        private void OnScChannelStateChange(ChannelStateChangeType state, string name, Guid id)
        {
            if (m_logger.SystemLogger.IsDebugEnabled)
            {
                m_logger.SystemLogger.Debug(String.Format("SCS.OnScChannelStateChange connInfo[{0}] state[{1}]", m_connInfo.Id, state));
            }
            // Unlisted state types are ignored; Started goes to an empty method and so has no
            // effect.
            switch (state)
            {
                case ChannelStateChangeType.Failed: ChannelConnectionFailed(name, id); break;
                case ChannelStateChangeType.Lost: ChannelConnectionLost(name, id); break;
                case ChannelStateChangeType.Removed: ChannelRemoved(name, id); break;
                case ChannelStateChangeType.Restored: ChannelConnectionRestored(name, id); break;
                case ChannelStateChangeType.Started: ChannelStarted(false, name, id); break;
                case ChannelStateChangeType.Succeeded: ChannelConnectionSucceeded(name, id); break;
                case ChannelStateChangeType.Timeout: ChannelConnectionTimeout(name, id); break;
                default: break;
            }
        }

        private void ChannelConnectionFailed(string name, Guid id)
        {
            // Both notifications are raised before the event is set below, so the owner hears of
            // the failure before the waiting connect returns.
            CallOnFlowStateChanged(StreamConsumer.FlowState.Initialized);
            CallOnConnectionStateChanged(ConnectionState.Disconnected);

            // Set before signalling so WaitForChannelConnect reads it after waking and reports
            // ConnectorOutOfConnection.
            m_FailedToConnect = true;
            m_logger.SystemLogger.Warn(string.Format("SCS.ChannelConnectionFailed connInfo[{0}] received from connection {1}", m_connInfo.Id, id));

            if (m_WaitingForEvent)
                m_ChannelConnection.Set();
        }

        private void ChannelConnectionLost(string name, Guid id)
        {
            m_logger.SystemLogger.Warn(string.Format("SCS.ChannelConnectionLost connInfo[{0}] received from connection {1}", m_connInfo.Id, id));
            // Reports Stopped first, then stops forwarding data, then reports the flow back to
            // Initialized and the connection Disconnected, in that order.
            CallOnConnectionStateChanged(ConnectionState.Stopped);
            m_Consumer.OnReceiveData -= new ReceiveDataHandler(OnReceiveDataFromPinInternal);
            if (m_logger.SystemLogger.IsDebugEnabled)
            {
                m_logger.SystemLogger.Debug(String.Format("SCS.ChannelConnectionLost connInfo[{0}] calls OnFlowStateChanged({1}) on {2}", m_connInfo.Id, StreamConsumer.FlowState.Initialized, m_ProviderId));
            }
            CallOnFlowStateChanged(StreamConsumer.FlowState.Initialized);
            CallOnConnectionStateChanged(ConnectionState.Disconnected);
            // A loss during a synchronised connect wakes the waiter, which sees a non-Connected
            // state with no failure flag and reports DeviceOffline.
            if (m_WaitingForEvent)
                m_ChannelConnection.Set();
        }

        private void ChannelConnectionRestored(string name, Guid id)
        {
            if (m_logger.SystemLogger.IsInfoEnabled)
            {
                m_logger.SystemLogger.Info(string.Format("SCS.ChannelConnectionRestored connInfo[{0}] received from connection {1}", m_connInfo.Id, id));
            }
            // A restored channel is treated as connected and then restarted here, so data resumes
            // without the owner calling StartChannel.
            CallOnFlowStateChanged(StreamConsumer.FlowState.Connected);
            CallOnConnectionStateChanged(ConnectionState.Connected);

            try
            {
                m_Consumer.OnReceiveData += new ReceiveDataHandler(OnReceiveDataFromPinInternal);
                m_channelManager.Start(m_channelId);

                if (m_logger.SystemLogger.IsDebugEnabled)
                {
                    m_logger.SystemLogger.Debug(String.Format("SCS.ChannelConnectionRestored connInfo[{0}] calls CallOnFlowStateChanged({1}) on {2}", m_connInfo.Id, StreamConsumer.FlowState.Listening, m_ProviderId));
                }
                CallOnFlowStateChanged(StreamConsumer.FlowState.Listening);

                if (m_logger.SystemLogger.IsInfoEnabled)
                {
                    m_logger.SystemLogger.Info(string.Format("Listen started connInfo[{0}] from connection {1}", m_connInfo.Id, id));
                }

                CallOnConnectionStateChanged(ConnectionState.Started);
            }
            catch (Exception ex)
            {
                // This runs on the callback path, so errors are published and the data
                // subscription undone rather than thrown.
                m_Consumer.OnReceiveData -= new ReceiveDataHandler(OnReceiveDataFromPinInternal);

                System.Diagnostics.Trace.WriteLine(ex.ToString());
                ExceptionManager.PublishNow(ex);
            }
        }

        private void ChannelConnectionSucceeded(string name, Guid id)
        {
            if (m_logger.SystemLogger.IsDebugEnabled)
            {
                m_logger.SystemLogger.Debug(string.Format("SCS.ChannelConnectionSucceeded received connInfo[{0}], FlowStateChanged ({1}), ConnectionStateChanged ({2}) for connection {3}", m_connInfo.Id, StreamConsumer.FlowState.Connected, ConnectionState.Connected, id));
            }
            else if (m_logger.SystemLogger.IsInfoEnabled)
            {
                m_logger.SystemLogger.Info(String.Format("SCS.ChannelConnectionSucceeded connInfo[{0}] received for connection {1}", m_connInfo.Id, id));
            }

            // The flow becomes Connected before the event is set, which is what
            // WaitForChannelConnect checks to report success.
            CallOnFlowStateChanged(StreamConsumer.FlowState.Connected);
            CallOnConnectionStateChanged(ConnectionState.Connected);

            if (m_WaitingForEvent)
                m_ChannelConnection.Set();
        }

        private void ChannelConnectionTimeout(string name, Guid id)
        {
            m_logger.SystemLogger.Warn(string.Format("SCS.ChannelConnectionTimeout connInfo[{0}] received from connection {1}", m_connInfo.Id, id));
            // Only wakes the waiter; the flow stays at the Initialized value set by Connect, so
            // the waiter reports DeviceOffline.
            if (m_WaitingForEvent)
                m_ChannelConnection.Set();
        }

        private void ChannelRemoved(string name, Guid id)
        {
            if (m_logger.SystemLogger.IsInfoEnabled)
            {
                m_logger.SystemLogger.Info(String.Format("OnChannelRemoved connInfo[{0}] received from connection {1}", m_connInfo.Id, id));
            }
        }

        private static void ChannelStarted(bool onEvent, string name, Guid id)
        {
        }

        private void ProcessPinRequestingTermination(object sender, Guid pinId)
        {
            if (m_logger.SystemLogger.IsDebugEnabled)
            {
                m_logger.SystemLogger.Debug(String.Format("ProcessPinRequestingStateChange connInfo[{0}] set to initial value FlowState.Initialized to inform VideoControl. Pin Id: {1}", m_connInfo.Id, pinId));
            }
            // The flow is reset every time; the unexpected-disconnect event is skipped while a
            // synchronised connect is still waiting, because that connect reports its own result.
            CallOnFlowStateChanged(StreamConsumer.FlowState.Initialized);

            if (OnChannelDisconnectedUnexpectedly != null && m_WaitingForEvent == false)
            {
                OnChannelDisconnectedUnexpectedly();
            }
        }

        /// <summary>
        /// Virtual so a subclass can change how pin data reaches the owner; by default it passes
        /// buffer and table straight to the single handler set through OnReceiveData.
        /// </summary>
        protected virtual void OnReceiveDataFromPinInternal(byte[] buffer, Hashtable ht)
        {
            if (m_onReceiveData != null)
            {
                m_onReceiveData(buffer, ht);
            }
        }

        /// <summary>
        /// Holds the one handler allowed by the OnReceiveData accessors; null means received data
        /// is dropped.
        /// </summary>
        private ReceiveDataHandler m_onReceiveData;

        /// <summary>
        /// True only after a Failed callback for the current attempt; Connect clears it before each
        /// connect.
        /// </summary>
        private bool m_FailedToConnect = false;

        /// <summary>
        /// Set once in the constructor and used as the connector id for every connect this instance
        /// makes.
        /// </summary>
        private Guid m_connectorGuid;
    }
}

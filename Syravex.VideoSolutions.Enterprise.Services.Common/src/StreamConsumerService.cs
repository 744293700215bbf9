/*
 * Acts as a consumer endpoint for one stream: it owns at most one Connector and at most one pin,
 * and forwards the pin's data to a single receive handler. The constructor builds the service
 * Profile, RegisterService adds the session id and registers it with ServiceManager, and Init then
 * creates the connector, stamps it with a local IP and adjusts the categories. AddPin binds a pin
 * to that connector and starts listening. Pin connects report Ready, and disconnects and
 * termination requests are re-raised to OnPinRequestingTerminationPropagate subscribers. Dispose
 * disconnects remoting and releases the connector and pin.
 */
using System;
using System.Collections;
using System.Net;
using System.Runtime.Remoting;

using Syravex.Logging;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Helpers.Networking;
using Syravex.VideoSolutions.Messaging;
using Syravex.VideoSolutions.Services.Common;
using Property = Syravex.VideoSolutions.Property;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    using MonitoringState = Syravex.VideoSolutions.Services.Common.MonitoringState;

    public class StreamConsumerService : Service, IStreamableFast
    {
        /// <summary>
        /// Init strips this category name from the profile when the helper is monitored, so the
        /// profile never carries it alongside the monitored category.
        /// </summary>
        private const string NOT_MONITORED_STREAM_CONSUMER_HELPER_CATEGORY = "NotMonitoredStreamConsumerHelper";
        /// <summary>
        /// Built once in the constructor and edited by RegisterService and Init, each of which
        /// assigns it back to the base Profile property.
        /// </summary>
        internal readonly Profile m_profile;

        #region ReportStatus

        /// <summary>
        /// Pushes a monitoring state to the pin through IMonitoringState. A pin that does not
        /// implement the interface, or a null pin, throws inside the try, and the exception is
        /// published with ExceptionManager.PublishNow instead of reaching the caller.
        /// </summary>
        public void ReportStatus(IPin pin, MonitoringState state)
        {
            try
            {
                //pin should be of type PinIn or PinOut. Hence related methods are called 
                IMonitoringState monitoringState = (IMonitoringState)(object)pin;
                monitoringState.ReportStatus(state);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex);
            }
        }
        #endregion

        #region Service Methods Overrides

        /// <summary>
        /// Set on the first Dispose so that the connector and pin are released only once.
        /// </summary>
        private bool m_disposed;

        protected override void Dispose(bool disposing)
        {
            try
            {
                // A repeat call returns here, but the outer finally still runs, so base.Dispose is
                // invoked on every call.
                if (m_disposed) 
                    return;
                
                m_disposed = true;

                if (disposing)
                {
                    try
                    {
                        RemotingServices.Disconnect(this);
                    }
                    finally
                    {
                        // This is inside the finally so that the connector and pin are released
                        // even when RemotingServices.Disconnect throws.
                        if (m_consumerConnector != null)
                        {
                            m_consumerConnector.Dispose();
                            m_consumerConnector = null;
                        }

                        DisposePin();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the profile that describes this service: a UniqueId of "StreamConsumer" plus a
        /// new Guid, so each instance gets its own, the three interfaces it exposes, one fixed
        /// category and UnregisterOnShutdown. Failures are published and rethrown, so a profile
        /// that cannot be built stops construction.
        /// </summary>
        public StreamConsumerService()
        {
            try
            {
                m_profile = new Profile();
                m_profile.Name = "StreamConsumer";
                m_profile.FriendlyName = "Stream consumer service";
                m_profile.UniqueId = "StreamConsumer" + Guid.NewGuid();
                m_profile.ReferenceType = "Syravex.VideoSolutions.Enterprise.Services.Common.StreamConsumerService, Syravex.VideoSolutions.Enterprise.Services.Common";

                //set up interfaces
                m_profile.Interfaces.Interface = new Interface[3];
                m_profile.Interfaces.Interface[0] = new Interface();
                m_profile.Interfaces.Interface[0].name = "IService";
                m_profile.Interfaces.Interface[0].type = "Syravex.VideoSolutions.IService";
                m_profile.Interfaces.Interface[1] = new Interface();
                m_profile.Interfaces.Interface[1].name = "IStreamable";
                m_profile.Interfaces.Interface[1].type = "Syravex.VideoSolutions.Enterprise.Services.Common.IStreamable";
                m_profile.Interfaces.Interface[2] = new Interface();
                m_profile.Interfaces.Interface[2].name = "IStreamableFast";
                m_profile.Interfaces.Interface[2].type = "Syravex.VideoSolutions.Enterprise.Services.Common.IStreamableFast";

                m_profile.Categories.Category = new Category[1];
                m_profile.Categories.Category[0] = new Category();
                m_profile.Categories.Category[0].name = "47C81806-69B8-49da-9917-768A941903BF";

                m_profile.UnregisterOnShutdown = true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
                throw;
            }
        }
        #endregion

        #region IStreamService interface
        /// <summary>
        /// Replaces any existing initialization parameters with a single SessionId string taken
        /// from the directory site, assigns the profile to the base Profile and only then registers
        /// it with ServiceManager. Errors, including the NullReferenceException from a null site,
        /// are published and rethrown.
        /// </summary>
        public void RegisterService(Site dirServiceSite)
        {
            try
            {
                m_profile.Initialization.Param = new Param[1];
                m_profile.Initialization.Param[0] = new Param();
                m_profile.Initialization.Param[0].name = ProfileParam.SessionId;
                m_profile.Initialization.Param[0].type = typeof(string).ToString();
                m_profile.Initialization.Param[0].Value = dirServiceSite.Identity.SessionId;

                Profile = m_profile;
                ServiceManager.Instance.RegisterService(m_profile, this, true, dirServiceSite);
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
                throw;
            }
        }

        /// <summary>
        /// Unregisters the base Profile that RegisterService set. Unlike RegisterService it
        /// swallows failures: the exception is published and false is returned, and true is
        /// returned otherwise.
        /// </summary>
        public bool UnregisterService()
        {
            try
            {
                if (s_logger.SystemLogger.IsDebugEnabled)
                    s_logger.SystemLogger.Debug("E StreamConsumer UnregisterService UnregisterService");
                
                ServiceManager.Instance.UnregisterService(Profile, true, true);

                if (s_logger.SystemLogger.IsDebugEnabled)
                    s_logger.SystemLogger.Debug("X StreamConsumer UnregisterService UnregisterService");
                return true;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
                return false;
            }
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The single connector created by Init; it is null before Init and after Dispose.
        /// </summary>
        private Connector m_consumerConnector;
        /// <summary>
        /// The single pin bound by AddPin; every release path goes through DisposePin.
        /// </summary>
        private IPin m_pin;
        /// <summary>
        /// Holds one receive handler rather than a multicast chain, as enforced by the
        /// OnReceiveData accessors.
        /// </summary>
        private ReceiveDataHandler m_onReceiveData;

        private static readonly IExtendedLog s_logger = GlobalLogManager.GetLogger(typeof(StreamConsumerService)); 
        #endregion

        /// <summary>
        /// Creates the consumer connector from connInfo and the directory site, replacing any
        /// earlier one. The site is added to connInfo before the Connector is built, and SetLocalIp
        /// then writes into the new connector's connection info. When monitoredStreamConsumerHelper
        /// is true, the profile loses NOT_MONITORED_STREAM_CONSUMER_HELPER_CATEGORY and gains the
        /// fixed monitored category if it is missing; when false, the categories are left
        /// unchanged. Errors are published and rethrown.
        /// </summary>
        public void Init(ConnectorInfo connInfo, Site dirServiceSite, bool monitoredStreamConsumerHelper)
        {
            try
            {
                //dispose any previous connector
                if (m_consumerConnector != null)
                {
                    // The old connector is disposed here, and the field is overwritten when the
                    // new Connector is created.
                    m_consumerConnector.Dispose();
                }
                //create connector
                connInfo.ConnectionInfo.Add("StreamOwnerSite", dirServiceSite);
                m_consumerConnector = new Connector(connInfo);
                SetLocalIp(m_consumerConnector, dirServiceSite);
                    
                // Keying the categories by name makes membership checks and removal direct; the
                // array is rebuilt from the table after each change.
                Hashtable categoryList = m_profile.Categories.Category != null ? GetCategoriesList(m_profile.Categories.Category) : new Hashtable();
                if (monitoredStreamConsumerHelper)
                {
                    //note: there must not be more than one - either monitored or not monitored
                    if (categoryList.ContainsKey(NOT_MONITORED_STREAM_CONSUMER_HELPER_CATEGORY))
                    {
                        categoryList.Remove(NOT_MONITORED_STREAM_CONSUMER_HELPER_CATEGORY);
                        m_profile.Categories.Category = GetCategoriesArray(categoryList);
                    }
                    if (!categoryList.ContainsKey("68AF8A6E-570E-4701-8BBD-88B03CCE5E51"))
                    {
                        Category category = new Category();
                        category.name = "68AF8A6E-570E-4701-8BBD-88B03CCE5E51";
                        categoryList["68AF8A6E-570E-4701-8BBD-88B03CCE5E51"] = category;
                        m_profile.Categories.Category = GetCategoriesArray(categoryList);
                    }
                }
                Profile = m_profile;
            }
            catch (Exception ex)
            {
                ExceptionManager.Publish(ex);
                throw;
            }
        }

        /// <summary>
        /// Turns the category array into a name-keyed table. A later entry with the same name
        /// overwrites an earlier one, so [A, B, A'] yields two entries, A' and B. A null array
        /// gives an empty table.
        /// </summary>
        private static Hashtable GetCategoriesList(Category[] array)
        {
            Hashtable ht = new Hashtable();
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    Category c = array[i];
                    ht[c.name] = array[i];
                }
            }
            return ht;
        }

        /// <summary>
        /// Builds an array sized to the dictionary's Count from its values. Hashtable enumeration
        /// order is unspecified, so the category order may differ from the original array, and a
        /// value that is not a Category becomes a null slot.
        /// </summary>
        private static Category[] GetCategoriesArray(IDictionary list)
        {
            Category[] result = new Category[list.Count];
            int i = 0;
            IDictionaryEnumerator e = list.GetEnumerator();
            while (e.MoveNext())
            {
                result[i++] = e.Value as Category;
            }
            return result;
        }

        /// <summary>
        /// Uses only the first directory service endpoint of the site, and it must be a Uri whose
        /// host is a literal IP, since a host name fails IPAddress.TryParse. IPHelper.FindBestNIC
        /// maps that address to a local interface, and the result is stored as a string under the
        /// LocalIPAddress property name. Each failure only logs an error and leaves the connector's
        /// local IP unset.
        /// </summary>
        private static void SetLocalIp(IConnector connector, Site dirServiceSite)
        {
            //copy the local IP which stores in the directory service site
            Uri directoryServiceEndpoint = dirServiceSite.DirectoryServiceEndpoints[0] as Uri;
            if (directoryServiceEndpoint != null)
            {
                IPAddress localEndpointIP;
                if (IPAddress.TryParse(directoryServiceEndpoint.Host, out localEndpointIP))
                {
                    IPAddress bestNIC = IPHelper.FindBestNIC(localEndpointIP);
                    if (bestNIC != null)
                    {
                        connector.ConnectorInformation.ConnectionInfo[Property.StandardStreamingAttributes.NetworkAttributes.LocalIPAddress.Name] =
                           bestNIC.ToString();
                    } 
                    else
                    {
                        s_logger.SystemLogger.Error("Failed to get Local Ip using FindBestNic");
                    }
                }
                else
                {
                    s_logger.SystemLogger.Error("Failed to parse directory service endpoint from site!");
                }
            }
            else
            {
                s_logger.SystemLogger.Error("Failed to get directory service endpoint from site!");
            }
        }

        public string MulticastAddress
        {
            get
            {
                // Returns an empty string unless a pin exists and its local connection info holds
                // a multicast address string. The value is round-tripped through IPAddress.Parse,
                // which rewrites it in standard text form and throws FormatException on an invalid
                // address.
                string outStr = string.Empty;
                if (m_pin != null &&
                    m_pin.LocalConnectionInfo.ContainsKey(Property.StandardStreamingAttributes.NetworkAttributes.MulticastIPAddress.Name))
                {
                    string mcAddress = m_pin.LocalConnectionInfo[Property.StandardStreamingAttributes.NetworkAttributes.MulticastIPAddress.Name] as string;
                    if (mcAddress != null)
                    {
                        IPAddress ip = IPAddress.Parse(mcAddress);
                        outStr = ip.ToString();
                    }
                }
                return outStr;
            }
        }

        public int MulticastPort
        {
            get
            {
                // Returns 0 when there is no pin or no port entry. The stored port must be a boxed
                // int, because the unboxing cast throws InvalidCastException for any other type,
                // such as a string or a long.
                int port = 0;
                if (m_pin != null &&
                    m_pin.LocalConnectionInfo.ContainsKey(Property.StandardStreamingAttributes.NetworkAttributes.StreamingPort.Name))
                {
                    port = (int)m_pin.LocalConnectionInfo[Property.StandardStreamingAttributes.NetworkAttributes.StreamingPort.Name];
                }
                return port;
            }
        }

        //returns the current(decoded) stream type supported by the connector
        public StreamType ConnectionStreamType
        {
            get
            {
                // Falls back to a default-constructed StreamType when there is no pin or no data
                // type entry; a data type value that is not a string reaches the StreamType
                // constructor as null.
                StreamType streamType = new StreamType();
                if (m_pin !=null )
                {
                    if (m_pin.LocalConnectionInfo.ContainsKey(Property.StandardStreamingAttributes.StreamAttributes.DataType.Name))
                    {
                        streamType = new StreamType(m_pin.LocalConnectionInfo[Property.StandardStreamingAttributes.StreamAttributes.DataType.Name] as string);
                    }
                }

                return streamType;
            }
        }
        /// <summary>
        /// The pin calls this callback, which AddPin hands to it; data is dropped when no receive
        /// handler is set.
        /// </summary>
        private void OnReceiveDataFromPin(byte[] buffer, Hashtable ht)
        {
            if (m_onReceiveData != null)
            {
                m_onReceiveData(buffer, ht);
            }
        }

        //this method is invoked each time the pin state changes
        public bool NotifyPinStateChange(IPin pin, EnumPinState state, IPin pinRemote, Guid remotePinId, Hashtable remoteInfo)
        {
            bool result = false;
            // Only AfterConnect and AfterDisconnect are handled, and both return true; every other
            // state returns false.
            switch (state)
            {
                //notified after the pin (and its remote) are locked
                //reporting ready status to directory service
                case EnumPinState.AfterConnect:
                        s_logger.SystemLogger.Info(string.Format(
                            "NotifyPinStateChange: EnumPinState.AfterConnect for pin Id {0}", pin.Id));

                        // Reports on the stored m_pin rather than the pin argument, so the status
                        // goes to the pin this service holds.
                        ReportStatus(m_pin, MonitoringState.Ready);
                        result = true;
                        break;

                //notified after the pin (and its remote) are unlocked
                case EnumPinState.AfterDisconnect:
                        s_logger.SystemLogger.Info(string.Format(
                            "NotifyPinStateChange: EnumPinState.AfterDisconnect for pin Id {0}", pin.Id));
                        // Routes a disconnect through the same path as a pin's own termination
                        // request, so subscribers see both the same way.
                        PinRequestingTermination(this, pin.Id);
                        result = true;
                        break;
            }

            return result;
        }

        //we always have a single pin
        //this method is not supported and shall never be called
        public int GetPin(Hashtable initialParameters, IConnector connector, out IPin pin)
        {
            // Always throws SyravexException, because pins reach this service only through AddPin.
            throw new SyravexException("Code cleanup.");
        }

        /// <summary>
        /// Ignores its arguments and releases whatever pin is held, under the same lock as GetPins,
        /// then clears the connector's current stream type. It returns 0 in all cases; with no pin
        /// held nothing changes.
        /// </summary>
        public int ReleasePin(IPin pin, IConnector connector)
        {
            lock (this)
            {
                if (m_pin != null)
                {
                    DisposePin();
                    m_consumerConnector.UpdateCurrentStreamType(null);
                }
            }
            return 0;
        }

        #region IStreamableFast interface
        /// <summary>
        /// Passes the notification straight to the OnChannelStateChange delegate when one is
        /// assigned; otherwise the notification is dropped.
        /// </summary>
        public void NotifyChannelStateChange(ChannelStateChangeType state, string name, Guid id)
        {
            if (OnChannelStateChange != null)
            {
                OnChannelStateChange(state, name, id);
            }
        }
        #endregion

        /// <summary>
        /// This is not a normal multicast event: add replaces the stored handler, and remove clears
        /// it whatever handler is passed. Adding A then B leaves only B, and removing A then leaves
        /// none.
        /// </summary>
        public event ReceiveDataHandler OnReceiveData
        {
            //called by the webservice
            add
            {
                m_onReceiveData = value;
            }
            //called by the webservice
            remove
            {
                m_onReceiveData = null;
            }
        }
        /// <summary>
        /// Each accessor reads h, builds the combined or reduced delegate, and CompareExchange
        /// stores the result only if h still holds the value read. If another thread changed h in
        /// between, the loop retries with the new value, so concurrent subscriptions are not lost
        /// and no lock is taken.
        /// </summary>
        public event PinRequestingTerminationPropagateHandler OnPinRequestingTerminationPropagate
        {
            add
            {
                PinRequestingTerminationPropagateHandler newValue;
                PinRequestingTerminationPropagateHandler oldValue;

                do
                {
                    oldValue = h;
                    newValue = (PinRequestingTerminationPropagateHandler)Delegate.Combine(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<PinRequestingTerminationPropagateHandler>(ref h, newValue, oldValue) != oldValue);
            }

            remove
            {
                PinRequestingTerminationPropagateHandler newValue;
                PinRequestingTerminationPropagateHandler oldValue;
                do
                {
                    oldValue = h;
                    newValue = (PinRequestingTerminationPropagateHandler)Delegate.Remove(oldValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<PinRequestingTerminationPropagateHandler>(ref h, newValue, oldValue) != oldValue);
            }
        }

        #region IService Members

        /// <summary>
        /// Always returns null, and assignments are discarded.
        /// </summary>
        public override object State
        {
            get
            {
                //the stream consumer service does not hold directory service domain knowledge
                return null;
            }
            set
            {
                //nothing we can do here - we don't reside within the directory service domain
            }
        }

        /// <summary>
        /// Always reports the service as alive without checking anything.
        /// </summary>
        public override bool IsAlive()
        {
            return true;
        }

        #region Connectors & Pins Methods

        /// <summary>
        /// Every GetConnectors overload returns a list of zero or one items, namely the single
        /// consumer connector when it exists and matches.
        /// </summary>
        public TypedArrayList GetConnectors()
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            if (m_consumerConnector != null)
            {
                connectors.Add(m_consumerConnector);
            }
            return connectors;
        }
        /// <summary>
        /// Matches when any supported stream type is compatible with the request, and the break
        /// keeps the connector from being added twice.
        /// </summary>
        public TypedArrayList GetConnectors(StreamType streamType)
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            if (m_consumerConnector != null)
            {
                foreach (StreamType st in m_consumerConnector.ConnectorInformation.SupportedStreamTypes)
                {
                    if (StreamType.IsCompatible(st, streamType))
                    {
                        connectors.Add(m_consumerConnector);
                        break;
                    }
                }
            }
            return connectors;
        }

        /// <summary>
        /// Applies the same rule as the stream type overload, but over the supported data
        /// transports.
        /// </summary>
        public TypedArrayList GetConnectors(DataTransport dataTransport)
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            if (m_consumerConnector != null)
            {
                foreach (DataTransport dt in m_consumerConnector.ConnectorInformation.SupportedDataTransports)
                {
                    if (DataTransport.IsCompatible(dt, dataTransport))
                    {
                        connectors.Add(m_consumerConnector);
                        break;
                    }
                }
            }
            return connectors;
        }
        /// <summary>
        /// Matches when every bit of direction is set in the connector's direction. With a
        /// connector direction of 3, requests of 1, 2 or 3 match and 4 does not; a request of 0
        /// always matches.
        /// </summary>
        public TypedArrayList GetConnectors(int direction)
        {
            TypedArrayList connectors = new TypedArrayList(typeof(Connector));
            if ((m_consumerConnector != null) &&
                ((m_consumerConnector.ConnectorInformation.Direction & direction) == direction))
            {
                    connectors.Add(m_consumerConnector);
            }            
            return connectors;
        }

        /// <summary>
        /// Compares the ids through their string forms, which for two Guids gives the same result
        /// as comparing the Guids directly. A miss is logged as a warning and returns null.
        /// </summary>
        public IConnector GetConnector(Guid connectorId)
        {
            IConnector mpegConnector = null;

            if ((m_consumerConnector != null) &&
                (m_consumerConnector.ConnectorInformation.Id.ToString() == connectorId.ToString()))
            {
                s_logger.SystemLogger.Info(string.Format(
                    "StreamConsumer, GetConnector returns the connector for the connectorId {0}", connectorId));
                mpegConnector = m_consumerConnector;
            }
            else
            {
                s_logger.SystemLogger.Warn(string.Format(
                    "StreamConsumer, GetConnector returns NULL for the connectorId {0}", connectorId));
            }

            return mpegConnector;
        }
        /// <summary>
        /// Returns a new list, filled under the lock, that holds the pin if one is bound.
        /// </summary>
        public ArrayList GetPins()
        {
            ArrayList pins = new ArrayList();
            lock (this)
            {
                if (m_pin != null)
                {
                    pins.Add(m_pin);
                }
            }
            return pins;
        }
        /// <summary>
        /// Accepts the pin only when connector has the same id as the consumer connector; otherwise
        /// it returns false and nothing changes, and connector must not be null. A previous pin is
        /// released first, then the new pin starts delivering data to OnReceiveDataFromPin and its
        /// termination requests are hooked up.
        /// </summary>
        public bool AddPin(IPin inPin, IConnector connector)
        {
            if ((m_consumerConnector != null) && (m_consumerConnector.ConnectorInformation.Id == connector.ConnectorInformation.Id))
            {
                if (m_pin != null)
                {
                    DisposePin();
                }
                m_pin = inPin;
                // Set the pin to receive data
                m_pin.StartListening(OnReceiveDataFromPin);
                m_pin.OnPinRequestingTermination += PinRequestingTermination;
                s_logger.Debug(string.Format("StreamConsumer, AddPin subscribed Done to PinRequestingTerminationHandler for inPin {0}",inPin.Id));
                return true;
            }
            return false;
        }
        //removes the pin which corresponds to a served connector(RTSP session) from the supported pins collection(all of pin objects)
        public bool RemovePin(IPin pin, IConnector connector)
        {
            // Dereferences m_consumerConnector without a null check, so Init must have run first.
            // The pin argument is not compared: any held pin is released when the connector id
            // matches.
            bool res = false;
            if (m_consumerConnector.ConnectorInformation.Id == connector.ConnectorInformation.Id)
            {
                if (m_pin != null)
                {
                    DisposePin();
                }
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Serves as the single release path for the pin. It unsubscribes the termination handler
        /// before calling IReferenceCount.Release, so the released pin no longer calls back into
        /// this service, and then clears the field. The pin must implement IReferenceCount or the
        /// cast throws, and the method does nothing when no pin is held.
        /// </summary>
        public void DisposePin()
        {
            if (m_pin != null)
            {
                m_pin.OnPinRequestingTermination -= PinRequestingTermination;
                IReferenceCount refObj = (IReferenceCount)m_pin;
                refObj.Release();
                m_pin = null;
            }
        }

        public IPin HavePin(StreamType st, DataTransport dt, int dir)
        {
            //Checking if this is the requested pin
            if ((m_pin != null) &&
                (StreamType.IsCompatible(m_pin.StreamType, st)) &&
                (DataTransport.IsCompatible(m_pin.DataTransport, dt)) &&
                ((m_pin.Direction & dir) == dir))
            {
                //We found it
                return m_pin;
            }
            return null;
        }

        public int GetNumberOfConnections(IConnector connector)
        {
            // Ignores its arguments and returns 1 when a pin is held, else 0.
            if (null == m_pin)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        public int GetReferenceCount(IPin pin, IConnector connector)
        {
            // Follows the same 0-or-1 rule as GetNumberOfConnections and does not consult the
            // pin's own reference count.
            if (null == m_pin)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        private void PinRequestingTermination(object o, Guid pinId)
        {
            // Handles both a pin's termination request and AfterDisconnect, re-raising the pin id
            // to the h subscribers with this service, not the pin, as the sender.
            s_logger.Debug(string.Format("StreamConsumer Pin Requesting Termination is called for pinId {0}", pinId));
            if (h != null)
            {
                h(this, pinId);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Public delegate field that NotifyChannelStateChange invokes; callers assign or combine
        /// handlers on it directly.
        /// </summary>
        public ChannelStateChange OnChannelStateChange = null;
        /// <summary>
        /// Backing delegate for OnPinRequestingTerminationPropagate, updated only through the
        /// CompareExchange loops.
        /// </summary>
        private PinRequestingTerminationPropagateHandler h;
    }
}

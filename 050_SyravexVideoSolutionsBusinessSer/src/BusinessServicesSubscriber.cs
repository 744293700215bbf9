using System;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Enterprise.Services.Common;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A device's status as the business logic publishes it.
    /// </summary>
    [EventInterface]
    public interface IDeviceStatusEvents
    {
        /// <summary>The device (service) <paramref name="serviceId"/> changed state.</summary>
        [Topic(DisplayName = "Device status changed", Description = "A device changed state.", WorkflowEnabled = false)]
        void OnDeviceStatusChanged(
            [TopicParam(Description = "The device's service ID.")] string serviceId,
            [TopicParam(Description = "The device's name.")] string friendlyName,
            [TopicParam(Description = "The device's new state.")] string state);
    }

    /// <summary>
    /// The base of the clients' subscribers to the business logic's events: on creation it
    /// subscribes every event interface it implements with the event service of the site the
    /// caller is connected to (the AppDomain's "site.settings"); Dispose ends the subscription.
    /// </summary>
    public abstract class BusinessEventsSubscriberBase : MarshalByRefObject, IDisposable
    {
        private static readonly IExtendedLog s_logger = GlobalLogManager.GetClassLogger();
        private ISubscriptionManager m_manager;
        private SubscriptionToken m_token;

        /// <summary>Subscribes; a site without a reachable event service leaves it unsubscribed (logged).</summary>
        protected BusinessEventsSubscriberBase()
        {
            Site site = AppDomain.CurrentDomain.GetData("site.settings") as Site;
            try
            {
                if (site != null)
                {
                    m_manager = ServiceFactory.GetService(typeof(ISubscriptionManager), "EventService", site) as ISubscriptionManager;
                }
                if (m_manager != null)
                {
                    m_token = EventInterfaceHelper.Subscribe(this, site);
                }
                else
                {
                    s_logger.Warn(GetType().Name + ": the site's event service cannot be reached; no event will be received.");
                }
            }
            catch (Exception ex)
            {
                s_logger.Error(GetType().Name + ": cannot subscribe to the business logic's events.", ex);
            }
        }

        /// <summary>The subscriber lives as long as the client.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Ends the subscription.</summary>
        public virtual void Dispose()
        {
            if (m_manager != null && m_token != null)
            {
                try
                {
                    m_manager.RemoveSubscription(m_token);
                }
                catch (Exception ex)
                {
                    s_logger.Warn(GetType().Name + ": the subscription could not be removed.", ex);
                }
            }
            m_token = null;
        }
    }

    /// <summary>
    /// The business logic's events a client of the site listens to: the multi-site
    /// synchronizations, the NTP settings applied, the devices' status.
    /// </summary>
    public class BusinessServicesSubscriber : BusinessEventsSubscriberBase, IMssDataSynchronizedEvents, IMultisiteEvents,
        INTPSettingsAppliedEvents, IDeviceStatusEvents
    {
        private static BusinessServicesSubscriber s_instance;
        private static readonly object s_lock = new object();

        /// <summary>A multi-site synchronization was performed.</summary>
        public delegate void MssDataSynchronizedEventHandler(DateTime when, bool changesApplied, MultiSiteError error);
        /// <summary>A multi-site synchronization failed.</summary>
        public delegate void MultisiteSynchronizationFailedEventHandler(string reason, DateTime eventTime);
        /// <summary>The NTP settings are being applied.</summary>
        public delegate void NTPSettingsAppliedEventHandler(int percent, string errorMessage);
        /// <summary>A device changed state.</summary>
        public delegate void DeviceStatusChangedEventHandler(string serviceId, string friendlyName, string state);

        /// <summary>Raised when a multi-site synchronization was performed.</summary>
        public event MssDataSynchronizedEventHandler MssDataSynchronizedEvent;
        /// <summary>Raised when a multi-site synchronization failed.</summary>
        public event MultisiteSynchronizationFailedEventHandler MultisiteSyncFailed;
        /// <summary>Raised as the NTP settings are applied.</summary>
        public event NTPSettingsAppliedEventHandler NTPSettingsAppliedEvent;
        /// <summary>Raised when a device changed state.</summary>
        public event DeviceStatusChangedEventHandler DeviceStatusChangedEvent;

        /// <summary>The subscriber of this client, made and subscribed on first use.</summary>
        public static BusinessServicesSubscriber Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null)
                    {
                        s_instance = new BusinessServicesSubscriber();
                    }
                    return s_instance;
                }
            }
        }

        /// <summary>Ends the subscription; the next Instance subscribes again.</summary>
        public override void Dispose()
        {
            base.Dispose();
            lock (s_lock)
            {
                if (s_instance == this)
                {
                    s_instance = null;
                }
            }
        }

        /// <inheritdoc/>
        public void OnMssDataSynchronized(DateTime when, bool changesApplied, MultiSiteError error)
        {
            MssDataSynchronizedEventHandler handler = MssDataSynchronizedEvent;
            if (handler != null) handler(when, changesApplied, error);
        }

        /// <inheritdoc/>
        public void MultisiteSynchronizationFailed(string reason, DateTime eventTime)
        {
            MultisiteSynchronizationFailedEventHandler handler = MultisiteSyncFailed;
            if (handler != null) handler(reason, eventTime);
        }

        /// <inheritdoc/>
        public void OnNTPSettingsApplied(int percent, string errorMessage)
        {
            NTPSettingsAppliedEventHandler handler = NTPSettingsAppliedEvent;
            if (handler != null) handler(percent, errorMessage);
        }

        /// <inheritdoc/>
        public void OnDeviceStatusChanged(string serviceId, string friendlyName, string state)
        {
            DeviceStatusChangedEventHandler handler = DeviceStatusChangedEvent;
            if (handler != null) handler(serviceId, friendlyName, state);
        }
    }

    /// <summary>
    /// The control center's device discovery events, with the discovery data typed.
    /// </summary>
    public class BusinessServicesSubscriberSlim : BusinessEventsSubscriberBase, IControlCenterEvents
    {
        private static BusinessServicesSubscriberSlim s_instance;
        private static readonly object s_lock = new object();

        /// <summary>A device was discovered, or is discovered no more.</summary>
        public delegate void DeviceAutoDiscoveryEventHandlerSlim(DeviceMetaDataSlim deviceMetaData);
        /// <summary>The discovery state of a device changed.</summary>
        public delegate void DeviceDiscoveryStatusChangedEventHandlerSlim(DeviceMetaDataSlim deviceMetaData, DiscoveryStatusEnum discoveryStatus);

        /// <summary>Raised when a device is discovered.</summary>
        public event DeviceAutoDiscoveryEventHandlerSlim DeviceAutoDiscoveredEventSlim;
        /// <summary>Raised when a device is discovered no more.</summary>
        public event DeviceAutoDiscoveryEventHandlerSlim DeviceNoLongerAutoDiscoveredEventSlim;
        /// <summary>Raised when the discovery state of a device changed.</summary>
        public event DeviceDiscoveryStatusChangedEventHandlerSlim DeviceDiscoveryStatusChangedEventSlim;

        /// <summary>The subscriber of this client, made and subscribed on first use.</summary>
        public static BusinessServicesSubscriberSlim Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null)
                    {
                        s_instance = new BusinessServicesSubscriberSlim();
                    }
                    return s_instance;
                }
            }
        }

        /// <summary>Ends the subscription; the next Instance subscribes again.</summary>
        public override void Dispose()
        {
            base.Dispose();
            lock (s_lock)
            {
                if (s_instance == this)
                {
                    s_instance = null;
                }
            }
        }

        /// <inheritdoc/>
        public void OnDeviceAutoDiscovered(DeviceMetaDataSlim deviceMetaDataSlim)
        {
            DeviceAutoDiscoveryEventHandlerSlim handler = DeviceAutoDiscoveredEventSlim;
            if (handler != null) handler(deviceMetaDataSlim);
        }

        /// <inheritdoc/>
        public void OnDeviceNoLongerAutoDiscovered(DeviceMetaDataSlim deviceMetaDataSlim)
        {
            DeviceAutoDiscoveryEventHandlerSlim handler = DeviceNoLongerAutoDiscoveredEventSlim;
            if (handler != null) handler(deviceMetaDataSlim);
        }

        /// <inheritdoc/>
        public void OnDeviceDiscoveryStatusChanged(DeviceMetaDataSlim deviceMetaDataSlim, DiscoveryStatusEnum discoveryStatus)
        {
            DeviceDiscoveryStatusChangedEventHandlerSlim handler = DeviceDiscoveryStatusChangedEventSlim;
            if (handler != null) handler(deviceMetaDataSlim, discoveryStatus);
        }
    }
}

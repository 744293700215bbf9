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
        INTPSettingsAppliedEvents, IDeviceStatusEvents, IScheduleEvent, ISessionChangedEvents, IPushNotificationSubscriptionEvents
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

        /// <summary>A coverage (schedule) was added, changed or removed.</summary>
        public delegate void CoverageModifiedEventHandler(int coverageId);
        /// <summary>A user session changed.</summary>
        public delegate void SessionChangeEventHandler(SessionChangedActions action, Guid sessionId, UserSession session);
        /// <summary>A device subscribed to the push notifications.</summary>
        public delegate void NotificationSubscriberAddedEventHandler(string token, int userId, string userName, int notificationType);
        /// <summary>A device's subscription to the push notifications ended.</summary>
        public delegate void NotificationSubscriberRemovedEventHandler(string token);
        /// <summary>The count of notifications sent to a device changed.</summary>
        public delegate void NotificationSubscriberModifiedEventHandler(string token, int notificationCount);
        /// <summary>The push notification service changed state.</summary>
        public delegate void NotificationServerStateChangedEventHandler(PushNotificationServerState state);

        /// <summary>Raised when a coverage (schedule) was added, changed or removed.</summary>
        public event CoverageModifiedEventHandler CoverageModifiedEvent;
        /// <summary>Raised when a user session changed.</summary>
        public event SessionChangeEventHandler SessionChangeEvent;
        /// <summary>Raised when a device subscribed to the push notifications.</summary>
        public event NotificationSubscriberAddedEventHandler NotificationSubscriberAdded;
        /// <summary>Raised when a device's subscription ended.</summary>
        public event NotificationSubscriberRemovedEventHandler NotificationSubscriberRemoved;
        /// <summary>Raised when the count of notifications sent to a device changed.</summary>
        public event NotificationSubscriberModifiedEventHandler NotificationSubscriberModified;
        /// <summary>Raised when the push notification service changed state.</summary>
        public event NotificationServerStateChangedEventHandler NotificationServerStateChanged;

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

        private void OnCoverageModified(int coverageId)
        {
            CoverageModifiedEventHandler handler = CoverageModifiedEvent;
            if (handler != null) handler(coverageId);
        }

        /// <inheritdoc/>
        public void OnCoverageAdded(int coverageId)
        {
            OnCoverageModified(coverageId);
        }

        /// <inheritdoc/>
        public void OnCoverageChanged(int coverageId)
        {
            OnCoverageModified(coverageId);
        }

        /// <inheritdoc/>
        public void OnCoverageRemoved(int coverageId)
        {
            OnCoverageModified(coverageId);
        }

        /// <summary>Schedules were given to services; the coverages themselves did not change.</summary>
        public void OnServiceScheduleAdded(string[] ids)
        {
            s_eventsLogger.Debug("Schedules given to services: " + string.Join(", ", ids ?? new string[0]));
        }

        /// <summary>The schedules of services changed; the coverages themselves did not change.</summary>
        public void OnServiceScheduleModified(string[] ids)
        {
            s_eventsLogger.Debug("Schedules of services changed: " + string.Join(", ", ids ?? new string[0]));
        }

        /// <summary>Schedules were taken from services; the coverages themselves did not change.</summary>
        public void OnServiceScheduleDeleted(string[] ids)
        {
            s_eventsLogger.Debug("Schedules taken from services: " + string.Join(", ", ids ?? new string[0]));
        }

        /// <inheritdoc/>
        public void OnSessionChange(SessionChangedActions action, SessionRemovedReason reason, Guid sessionGuid, UserSession session)
        {
            SessionChangeEventHandler handler = SessionChangeEvent;
            if (handler != null) handler(action, sessionGuid, session);
        }

        /// <summary>The sessions' timers changed; the client keeps no timers of its own.</summary>
        public void OnSessionTimersChange(int expirationPeriod, int keepAlivePeriod)
        {
            s_eventsLogger.Info(string.Format("The sessions now expire after {0} s and are kept alive every {1} s.", expirationPeriod, keepAlivePeriod));
        }

        /// <inheritdoc/>
        public void OnNotificationSubscriberAdded(string token, int userId, string userName, int type)
        {
            NotificationSubscriberAddedEventHandler handler = NotificationSubscriberAdded;
            if (handler != null) handler(token, userId, userName, type);
        }

        /// <inheritdoc/>
        public void OnNotificationSubscriberModified(string token, int notificationCount)
        {
            NotificationSubscriberModifiedEventHandler handler = NotificationSubscriberModified;
            if (handler != null) handler(token, notificationCount);
        }

        /// <inheritdoc/>
        public void OnNotificationSubscriberRemoved(string token)
        {
            NotificationSubscriberRemovedEventHandler handler = NotificationSubscriberRemoved;
            if (handler != null) handler(token);
        }

        /// <inheritdoc/>
        public void OnNotificationServerStateChanged(PushNotificationServerState state)
        {
            NotificationServerStateChangedEventHandler handler = NotificationServerStateChanged;
            if (handler != null) handler(state);
        }

        private static readonly IExtendedLog s_eventsLogger = GlobalLogManager.GetClassLogger();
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

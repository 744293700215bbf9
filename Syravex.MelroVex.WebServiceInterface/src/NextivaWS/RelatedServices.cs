using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Syravex.MelroVex.WebServiceHelper;
using Syravex.Vms.CommonBusinessLayer;
using Syravex.Vms.CommonBusinessLayer.Helpers;

namespace schemas.syravex.com._2010._04._12.NextivaWS
{
    /// <summary>
    /// The operations of the site's configuration web service that the business layer serves.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/Configuration", Name = "IConfigurationService")]
    public interface IConfigurationServiceOperations
    {
        /// <summary>
        /// The site's cameras that <paramref name="_filter"/> selects.
        /// </summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/Configuration/IConfigurationService/GetCameras",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/Configuration/IConfigurationService/GetCamerasResponse")]
        [FaultContract(typeof(NextivaWSFault), Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/Configuration/IConfigurationService/GetCamerasNextivaWSFaultFault",
            Name = "NextivaWSFault", Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        CameraBasicInfo[] GetCameras(CameraBasicSearchFilter _filter);
    }

    /// <summary>
    /// The operations of the site's media management web service that the business layer serves
    /// (the contract of 061's IMediaManagementService).
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement", Name = "IMediaManagementService")]
    public interface IMediaManagementServiceOperations
    {
        /// <summary>
        /// Keeps the camera's recording between the times beyond the normal retention.
        /// </summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService/RetainVideo",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService/RetainVideoResponse")]
        [FaultContract(typeof(NextivaWSFault), Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/MediaManagement/IMediaManagementService/RetainVideoNextivaWSFaultFault",
            Name = "NextivaWSFault", Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        void RetainVideo(CameraID cameraID, DateTime startTimeUTC, DateTime endTimeUTC, int retentionTimeInDays);
    }

    /// <summary>
    /// The operations of the site's device management web service that the business layer serves
    /// (the contract of 061's IDeviceManagementService).
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement", Name = "IDeviceManagementService")]
    public interface IDeviceManagementServiceOperations
    {
        /// <summary>
        /// The relay's last known state.
        /// </summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/GetOutputRelayState",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/GetOutputRelayStateResponse")]
        [FaultContract(typeof(NextivaWSFault), Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/DeviceManagement/IDeviceManagementService/GetOutputRelayStateNextivaWSFaultFault",
            Name = "NextivaWSFault", Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        OutputRelayStates GetOutputRelayState(OutputRelayID outputRelayID);
    }

    /// <summary>
    /// The operations of the site's diagnostics web service that the business layer serves (the
    /// contract of 061's IDiagnosticsService).
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics", Name = "IDiagnosticsService")]
    public interface IDiagnosticsServiceOperations
    {
        /// <summary>
        /// The health of each recorder's storage, asked within <paramref name="_timeoutInMilliseconds"/>.
        /// </summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecordersMediaStorageHealth",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecordersMediaStorageHealthResponse")]
        [FaultContract(typeof(NextivaWSFault), Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/Diagnostics/IDiagnosticsService/GetRecordersMediaStorageHealthNextivaWSFaultFault",
            Name = "NextivaWSFault", Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/")]
        RecorderStorageHealth[] GetRecordersMediaStorageHealth(ServerSearchFilter _filter, int _timeoutInMilliseconds);
    }

    /// <summary>
    /// The subscription operations of the site's eventing web service (the contract of 061's
    /// IEventingService): a session subscribes to the kinds of events sent to its callback.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing", Name = "IEventingService",
        CallbackContract = typeof(IEventingServiceCallback), SessionMode = SessionMode.Required)]
    public interface IEventingServiceOperations
    {
        /// <summary>Sends the events of <paramref name="eventType"/> to the session's callback.</summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Subscribe",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/SubscribeResponse")]
        void Subscribe(EventTypes eventType);

        /// <summary>Stops sending the events of <paramref name="eventType"/> to the session's callback.</summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/Unsubscribe",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/Eventing/IEventingService/UnsubscribeResponse")]
        void Unsubscribe(EventTypes eventType);
    }

    /// <summary>
    /// The subscription operations of the site's system event web service (the contract of 061's
    /// ISystemEventService): a named subscriber is asked, through its callback, to validate the
    /// enterprise users.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing", Name = "ISystemEventService",
        CallbackContract = typeof(ISystemEventServiceCallback), SessionMode = SessionMode.Required)]
    public interface ISystemEventServiceOperations
    {
        /// <summary>Subscribes the session's callback as <paramref name="name"/>, with the key users are sent encrypted with.</summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Subscribe",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/SubscribeResponse")]
        void Subscribe(string name, string publicKey);

        /// <summary>Removes the subscriber <paramref name="name"/>.</summary>
        [OperationContract(Action = "http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/Unsubscribe",
            ReplyAction = "http://schemas.syravex.com/2010/04/12/NextivaWS/SystemEventing/ISystemEventService/UnsubscribeResponse")]
        void Unsubscribe(string name);
    }

    /// <summary>
    /// The site's configuration web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ConfigurationService : IConfigurationServiceOperations
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public ConfigurationService(Service service)
        {
            m_service = service;
        }

        /// <summary>
        /// Asks the business layer's camera manager.
        /// </summary>
        public CameraBasicInfo[] GetCameras(CameraBasicSearchFilter _filter)
        {
            return new CameraManager().GetCameras(_filter).ToArray();
        }
    }

    /// <summary>
    /// The site's media management web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MediaManagementService : IMediaManagementServiceOperations
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public MediaManagementService(Service service)
        {
            m_service = service;
        }

        /// <summary>
        /// Has the camera's recorders keep the span (the business layer's archiving helper).
        /// </summary>
        public void RetainVideo(CameraID cameraID, DateTime startTimeUTC, DateTime endTimeUTC, int retentionTimeInDays)
        {
            ArchivingHelper.ArchiveVideo(int.Parse(cameraID.ResourceID), startTimeUTC, endTimeUTC, retentionTimeInDays);
        }
    }

    /// <summary>
    /// The site's device management web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DeviceManagementService : IDeviceManagementServiceOperations
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public DeviceManagementService(Service service)
        {
            m_service = service;
        }

        /// <summary>
        /// Asks the business layer's output relay manager.
        /// </summary>
        public OutputRelayStates GetOutputRelayState(OutputRelayID outputRelayID)
        {
            return new OutputRelayManager().GetOutputRelayState(outputRelayID);
        }
    }

    /// <summary>
    /// The site's diagnostics web service, built on the core service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class DiagnosticsService : IDiagnosticsServiceOperations
    {
        private readonly Service m_service;

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public DiagnosticsService(Service service)
        {
            m_service = service;
        }

        /// <summary>
        /// The recorders' disks as the recording manager finds them; refused when the recorders
        /// are not all asked within the time given.
        /// </summary>
        public RecorderStorageHealth[] GetRecordersMediaStorageHealth(ServerSearchFilter _filter, int _timeoutInMilliseconds)
        {
            Task<List<RecorderInfo>> query = Task.Run(() => new RecordingManager().RetrieveRecorders(null));
            if (!query.Wait(_timeoutInMilliseconds))
            {
                throw new TimeoutException(string.Format("The recorders were not all asked within {0} ms.", _timeoutInMilliseconds));
            }
            return query.Result.Select(r => new RecorderStorageHealth
            {
                ResourceID = r.ResourceID,
                SiteResourceID = r.SiteResourceID,
                IsReachable = r.IsReachable,
                HardDisks = r.HardDisks
            }).ToArray();
        }
    }

    /// <summary>
    /// The site's eventing web service, built on the core service: it keeps, for each kind of
    /// event, the callbacks of the sessions subscribed to it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventingService : IEventingServiceOperations
    {
        private readonly Service m_service;
        private readonly Dictionary<EventTypes, List<IEventingServiceCallback>> m_subscribers = new Dictionary<EventTypes, List<IEventingServiceCallback>>();

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public EventingService(Service service)
        {
            m_service = service;
        }

        /// <inheritdoc/>
        public void Subscribe(EventTypes eventType)
        {
            IEventingServiceCallback callback = OperationContext.Current.GetCallbackChannel<IEventingServiceCallback>();
            lock (m_subscribers)
            {
                List<IEventingServiceCallback> callbacks;
                if (!m_subscribers.TryGetValue(eventType, out callbacks))
                {
                    m_subscribers[eventType] = callbacks = new List<IEventingServiceCallback>();
                }
                if (!callbacks.Contains(callback))
                {
                    callbacks.Add(callback);
                }
            }
        }

        /// <inheritdoc/>
        public void Unsubscribe(EventTypes eventType)
        {
            IEventingServiceCallback callback = OperationContext.Current.GetCallbackChannel<IEventingServiceCallback>();
            lock (m_subscribers)
            {
                List<IEventingServiceCallback> callbacks;
                if (m_subscribers.TryGetValue(eventType, out callbacks))
                {
                    callbacks.Remove(callback);
                }
            }
        }
    }

    /// <summary>
    /// The site's system event web service, built on the core service: it keeps its named
    /// subscribers' callbacks and keys.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class SystemEventService : ISystemEventServiceOperations
    {
        private readonly Service m_service;
        private readonly Dictionary<string, KeyValuePair<ISystemEventServiceCallback, string>> m_subscribers = new Dictionary<string, KeyValuePair<ISystemEventServiceCallback, string>>();

        /// <summary>A service answering through <paramref name="service"/>.</summary>
        public SystemEventService(Service service)
        {
            m_service = service;
        }

        /// <inheritdoc/>
        public void Subscribe(string name, string publicKey)
        {
            ISystemEventServiceCallback callback = OperationContext.Current.GetCallbackChannel<ISystemEventServiceCallback>();
            lock (m_subscribers)
            {
                m_subscribers[name] = new KeyValuePair<ISystemEventServiceCallback, string>(callback, publicKey);
            }
        }

        /// <inheritdoc/>
        public void Unsubscribe(string name)
        {
            lock (m_subscribers)
            {
                m_subscribers.Remove(name);
            }
        }
    }
}

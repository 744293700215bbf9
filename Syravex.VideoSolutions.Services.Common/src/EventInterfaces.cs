using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.General;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Messaging;
using PropertyInfo=Syravex.VideoSolutions.SchemaObjects.PropertyInfo;
using System.Collections.Specialized;
using Syravex.VideoSolutions.Security;
using Syravex.Diagnostics;

namespace Syravex.VideoSolutions.Services.Common
{
	#region Configuration Changed Event Interface
	/// <summary>
	/// Event interface that registers a 'OnConfigurationChanged' event with the event framework.
	/// </summary>
	[EventInterface]
	public interface IConfigurationChangedEvents
	{
		/// <summary>
		/// This event is triggered by the system whenever a configuration change has occurred.
		/// </summary>
		/// <param name="type">The type of configuration that changed.</param>
		/// <param name="id">The (optional) id of the object that changed </param>
		[Topic(Description = "This event is triggered by the system whenever a configuration change has occurred.",
			DisplayName = "Configuration Changed", WorkflowEnabled = false)]
		void OnConfigurationChanged([TopicParam(Description = "The type of configuration that changed.")] ConfigurationChangedTypes type,
			[TopicParam(Description = "The (optional) id of the object that changed ")] string id);

		/// <summary>
		/// Each topic here has an explicit Path, while OnConfigurationChanged above has none.
		/// Subscribers can name topics by path string (see CreateDelayedSubscription), so changing
		/// any Path here breaks those subscriptions without any build error.
		/// </summary>
		[Topic(Path = "/Syravex/Vms/EventManager/OnScenarioChange", Description = "When an Event Scenario is added/edited/deleted")]
		void OnScenarioChange(ScenarioChangeAction action, int scenarioID);

		[Topic(Path = "/Syravex/Vms/EventManager/OnRecipientGroupChange", Description = "When a Recipient Group is added/edited/deleted")]
		void OnRecipientGroupChange(Dictionary<int, RecipientGroupChangeAction> changes);

		[Topic(Path = "/Syravex/Vms/EventManager/OnSourceLabelsChange", Description = "When some custom strings are added/edited/deleted")]
		void OnSourceLabelsChange();

		[Topic(Path = "/Syravex/Vms/EventManager/OnCustomEventChange", Description = "When a custom event is added/edited/deleted")]
		void OnCustomEventChange(CustomEventChangeAction action, int eventID);

		[Topic(Path = "/Syravex/Vms/EventManager/OnRenameCamera", Description = "When a camera is renamed.")]
		void OnRenameCamera(int cameraId);

		[Topic(Path = "/Syravex/Vms/EventManager/OnDeleteCamera", Description = "When a camera is deleted from system.")]
		void OnDeleteCamera(int cameraId);

		[Topic(Path = "/Syravex/Vms/EventManager/OnDeleteDryContact", Description = "When a dry contact is deleted from system.")]
		void OnDeleteDryContact(Guid drycontactGuid);

		[Topic(Path = "/Syravex/Vms/EventManager/OnDeleteDevice", Description = "When a device is deleted from system.")]
		void OnDeleteDevice(Guid deviceGuid);

		[Topic(Path = "/Syravex/Vms/EventManager/OnDeleteRecorder", Description = "When a recorder is deleted from system.")]
		void OnDeleteRecorder(int recorderId);

		[Topic(Path = "/Syravex/Vms/EventManager/OnDeviceReplaced", Description = "When a device is replaced in the system.")]
		void OnDeviceReplaced(Guid oldDeviceGuid, Guid newDeviceGuid);
	}
	#endregion

	#region Device Events interface
	/// <summary>
	/// Event interface that registered the device events with the event framework.
	/// </summary>
	[EventInterface]
	public interface IDeviceEvents
	{
        /// <summary>
        /// This is a notification from the device that it has been rebooted.
        /// </summary>
        [Topic(Path = "/Syravex/Vms/DeviceManagement/OnDeviceRebooted")]
      void OnDeviceRebooted(Guid deviceGuid, DateTime bootupTimeUtc);

        /// <summary>
        /// Unlike the other device topics, this one gives only a Path, with no Description or
        /// DisplayName.
        /// </summary>
        [Topic(Path = "/Syravex/Vms/DeviceManagement/OnDeviceStateChanged")]
        void OnDeviceStateChanged(Guid deviceGuid, EConnectionState state);

        /// <summary>
        /// Device auto discovered.
        /// </summary>
        [Topic(Path = "/Syravex/VideoSolutions/Services/OnDeviceDiscovered", Description = "Device auto discovered.", DisplayName = "Device was added", WorkflowEnabled = false)]
        void OnDeviceAutoDiscovered([TopicParam(Name = "deviceMetaData", Description = "Device meta data")] object deviceMetaData);

        /// <summary>
        /// Device no longer auto discovered.
        /// </summary>
        [Topic(Path = "/Syravex/VideoSolutions/Services/OnDeviceNoLongerDiscovered", Description = "Device no longer auto discovered.", DisplayName = "Device was removed", WorkflowEnabled = false)]
        void OnDeviceNoLongerAutoDiscovered([TopicParam(Name = "deviceMetaData", Description = "Device meta data")] object deviceMetaData);
        
        /// <summary>
        /// Device discovery status changed
        /// </summary>
        [Topic(Path = "/Syravex/VideoSolutions/Services/OnDeviceDiscoveryStatusChanged", Description = "Device discovery status changed.", DisplayName = "Device discovery status changed", WorkflowEnabled = false)]
        void OnDeviceDiscoveryStatusChanged([TopicParam(Name = "deviceMetaData", Description = "meta data of the device (DeviceMetaData)")] object deviceMetaData, 
		                                      [TopicParam(Name = "DiscoveryStatus", Description = "Status of the device (DiscoveryStatusEnum")] Enum DiscoveryStatus);

        /// <summary>
        /// Device creation failed
        /// </summary>
        [Topic(Path = "/Syravex/VideoSolutions/Services/OnDeviceCreationError", Description = "Device creation failed.", DisplayName = "Device creation failed", WorkflowEnabled = false)]
        void OnDeviceCreationError([TopicParam(Name = "deviceMetaData", Description = "meta data of the device (DeviceMetaData)")] object deviceMetaData);
 	}
	#endregion


	#region Connection State Event Definition
	/// <summary>
	/// Event interface that registers the 'OnServerConnectionStateChanged' event with the event framework.
	/// </summary>
	[EventInterface]
	public interface IServerConnectionState
	{
		/// <summary>
		/// Server connection state changed notification
		/// </summary>
		[Topic(Path = "/Servers/Monitoring/Alerts", Description = "Server Connection State Changed Notification.",
			DisplayName = "Server Connection State", WorkflowEnabled = true)]
		void OnServerConnectionStateChanged([TopicParam(Name = "Computer Id", Description = "Computer Id")] string computerId, [TopicParam(Name = "Server State", Description = "Server State")] ServerState serverState);
	}
	#endregion


	#region OV Ready Event Interface
	/// <summary>
	/// Event interface that registers the camera change events with the event framework.
	/// </summary>
	[EventInterface]
	public interface IOVReadyEvent
	{
		#region Cameras Added
		/// <summary>
		/// Triggered when new camera(s) are added to the system
		/// </summary>
		/// <param name="cameraIDs">Camera IDs</param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnCamerasAdded",
		     Description = "Triggered when new camera(s) are added to the system",
             DisplayName = "OVReady Cameras Added", WorkflowEnabled = false)]
		void OnCamerasAdded(
			[TopicParam(Name = "CameraIDs", Description = "Camera IDs")] List<int> cameraIDs);
		#endregion

		#region Cameras Deleted
		/// <summary>
		/// Triggered when camera(s) are removed from the system
		/// </summary>
		/// <param name="cameraIDs">Camera IDs</param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnCamerasDeleted",
		    Description = "Triggered when camera(s) are removed from the system",
            DisplayName = "OVReady Cameras Removed", WorkflowEnabled = false)]
		void OnCamerasDeleted(
			[TopicParam(Name = "CameraIDs", Description = "Camera IDs")] List<int> cameraIDs);
		#endregion

		#region Camera Name Changed
		/// <summary>
		/// Triggered when a camera has been renamed
		/// </summary>
		/// <param name="cameraID">Camera ID</param>
		/// <param name="newName">New Camera Name</param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnCameraNameChanged",
			Description = "Triggered when a camera has been renamed",
			DisplayName = "OVReady Camera Renamed", WorkflowEnabled = false)]
		void OnCameraNameChanged(
			[TopicParam(Name = "CameraID", Description = "Camera ID")] int cameraID,
			[TopicParam(Name = "NewCameraName", Description = "New Camera Name")] string newName);
		#endregion

		#region Camera Updated
        /// <summary>
        /// Triggered when a camera has been updated in the DB
        /// </summary>
        /// <param name="cameraIDs">Camera IDs</param>
        [Topic(Path = "/Syravex/VideoSolutions/Services/UpdateSensorState",
        	Description = "Triggered when a camera has been updated in the DB",
            DisplayName = "OVReady Camera Updated", WorkflowEnabled = false)]
        void UpdateSensorState(
			[TopicParam(Name = "CameraIDs", Description = "Camera IDs")] List<int> cameraIDs);
		#endregion
	}
	#endregion

	#region Profile Repository Event Interface
	/// <summary>
	/// This event interface registers the OnSynchronizeCacheRequired event.
	/// </summary>
	[EventInterface]
	public interface IProfileRepositoryEvents
	{
		#region Synch Cache Required
		/// <summary>
		/// This event is triggered whenever the system requires the cache to be synchronized with the persisted data.
		/// </summary>
		void OnSynchronizeCacheRequired();
		#endregion
	}
	#endregion

	#region Recorder Log Event Interface
	/// <summary>
	/// Event interface that registers a 'OnCameraRecordingStateChangeEvent' event with the event framework.
	/// </summary>
	[EventInterface]
	public interface ILVMRecordingEvent
	{
		#region Log Event Received
		/// <summary>
		/// Camera recording state change event
		/// </summary>
		[Topic(Path = "/Lvm/CameraRecordingStateEvent", Description = "Camera recording state has changed.",
			DisplayName = "Camera Recording State", WorkflowEnabled = false)]
		void OnCameraRecordingStateChangeEvent([TopicParam(Name = "ChangeTime", Description = "Change Time")] [OverrideTimeStamp] DateTime changeTime,
			[TopicParam(Name = "RecordingState")] int recordingState,
			[TopicParam(Name = "Cameras")] List<int> cameras);
		#endregion

	}
	#endregion

	#region IRemoteLoggingSink
	/// <summary>
	/// Receives logging events as an array, so several events can arrive in one call.
	/// </summary>
	public interface IRemoteLoggingSink
	{
		void LogEvents(Syravex.Logging.spi.LoggingEvent[] events);
	}
	#endregion

	#region IMobilityManager
	public interface IMobilityManager
	{
		/// <summary>
		/// The agent passes the list of services it owns while shutting down. This lets the manager
		/// see which ownerships are about to be left without an owner.
		/// </summary>
		void NotifyMobilityAgentShuttingdown(string mobilityAgentUniqueId, IList<string> mobilityAgentCurrentOwnership);
        /// <summary>
        /// The map uses int keys and int values. Because it is a Dictionary, each key can appear
        /// only once per call.
        /// </summary>
        void NotifyPreferedLocation(Dictionary<int, int> preferedCamerasLocations);
		void Pause();
	}
	#endregion

    #region IMobilityAgent
    public interface IMobilityAgent
    {
		void SetOriginalOwnership(Profile profile);
		void RemoveOriginalOwnership(Profile profile);
		/// <summary>
		/// Results are keyed by service unique id. One call can succeed for some services and fail
		/// for others, so check every entry rather than treating the call as all-or-nothing.
		/// </summary>
		Dictionary<string, EMobilityErrors> TakeTemporaryOwnership(List<string> serviceUniqueIds);
		/// <summary>
		/// Releases only the services listed and reports a result for each id.
		/// </summary>
		Dictionary<string, EMobilityErrors> ReleaseTemporaryOwnership(List<string> serviceUniqueIds);
        /// <summary>
        /// Returns per-service results in the same way as TakeTemporaryOwnership.
        /// </summary>
        Dictionary<string, EMobilityErrors> TakebackOwnership(List<string> serviceUniqueIds);
        MobilityStatus QueryCurrentStatus();
        /// <summary>
        /// Raised by the agent. Handlers registered here are kept alive for as long as the agent
        /// holds the delegate.
        /// </summary>
        event TakeOwnershipNotification TakeOwnershipNotification;
        event QueryPermissionForOwnership QueryPermissionForOwnership;
        string GetUniqueId();
        /// <summary>
        /// The caller passes the iteration count in. The interface keeps no count of its own
        /// between calls.
        /// </summary>
        void ForceVerifyServiceEndpoints(int iteration);
    }
    #endregion

	#region IMobileService
	public interface IMobileService
	{
		/// <summary>
		/// Takes no arguments, so the service itself must know what it is taking ownership of.
		/// </summary>
		void TakeOwnership();
	}
	#endregion

	#region MobilityOwnershipType Enumeration
	/// <summary>
	/// The explicit values keep Original as 0 and the default. A field of this type that is never
	/// assigned reads as Original, not Temporary.
	/// </summary>
	public enum MobilityOwnershipType
	{
		Original = 0,
		Temporary = 1,
	}
	#endregion


	#region ISubscriberRegistrar, ISubscriber
	public interface ISubscriberRegistrar
	{
		/// <summary>
		/// Registrations are keyed by delegateId alone. Unregister takes nothing else, so reusing a
		/// delegateId for a second subscriber makes the two registrations indistinguishable.
		/// </summary>
		void Register(string delegateId, ISubscriber2 subscriber, string eventServiceEndpoint);
		void Unregister(string delegateId);
	}
	#endregion

	#region ISubscriber
	 public interface ISubscriber
	{
		/// <summary>
		/// This is the one-at-a-time form of delivery. ISubscriber2 adds a batched overload.
		/// </summary>
		void OnNotify(string endpoint, NotificationStyle notifStyle, string sender, DateTime timestamp, string topicPath, IDictionary args);
		/// <summary>
		/// Lets the publisher check whether the subscriber is still alive before delivering to it.
		/// </summary>
		bool IsSubscriberAlive();
	 }
	 #endregion

	#region Subscriber2

	 public interface ISubscriber2 : ISubscriber
	 {
		/// <summary>
		/// Delivers several notifications in one call. Implementers must still support the single
		/// form inherited from ISubscriber.
		/// </summary>
		void OnNotify(ClientNotificationInfo[] notifications);
	 }
	 #endregion

    #region [IScheduler]
	public interface IScheduler
	{
		/// <summary>
		/// The returned id is the only handle for this schedule. UnregisterSchedule, EnableSchedule
		/// and DisableSchedule all take it. The context object is kept with the registration for
		/// use when the callback runs.
		/// </summary>
		int RegisterSchedule(string profileUniqueId, OnScheduleEventNotify callback, object context);
        /// <summary>
        /// The bool result reports whether the call had an effect. Callers should check it rather
        /// than assume the id was known.
        /// </summary>
        bool UnregisterSchedule(int scheduleId);
        bool EnableSchedule(int scheduleId);
        bool DisableSchedule(int scheduleId);
	}
	#endregion

	#region ISubscriptionManager
	public interface ISubscriptionManager
	{
	    SubscriptionToken CreateSubscription(ITopic topic, string name, object subscriber, string endpoint, IEventFilter filterChain,
																  long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle,
																  SubscriptionParameters requiredParams);

        /// <summary>
        /// Same as the overload above, plus maxSubscriptionDelay. The shorter overload leaves that
        /// delay to the implementation.
        /// </summary>
        SubscriptionToken CreateSubscription(ITopic topic, string name, object subscriber, string endpoint, IEventFilter filterChain,
                                                                  long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle,
                                                                  SubscriptionParameters requiredParams, int maxSubscriptionDelay);

        /// <summary>
        /// Takes the topic as a path string rather than an ITopic, so the caller does not need to
        /// resolve an ITopic first.
        /// </summary>
        SubscriptionToken CreateDelayedSubscription(
            string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain,
            long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle,
            SubscriptionParameters requiredParams, int maxSubscriptionDelay);

        SubscriptionToken CreateDelayedSubscription(
            string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain,
            long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle,
            SubscriptionParameters requiredParams);

		/// <summary>
		/// The bool result reports whether the token matched a subscription that could be removed.
		/// </summary>
		bool RemoveSubscription(SubscriptionToken subscriptionToken);

        void NotifyPendingNotification(SubscriptionToken subscription);

        /// <summary>
        /// Creates subscriptions in a batch. The returned tokens are what RemoveSubscription
        /// accepts later.
        /// </summary>
        SubscriptionToken[] CreateSubscription(Subscription[] subscriptionList);
	}

    public interface ISubscriptionManager2 : ISubscriptionManager
    {
        /// <summary>
        /// The configuration is passed by ref, so the callee can change it. Callers must read it
        /// back after the call instead of keeping the values they sent. The returned token is the
        /// only handle accepted by UnregisterPollingEndpoint and PollNotifications.
        /// </summary>
        DynamicEventInterface.PollingEndpointToken RegisterPollingEndpoint(string endpoint, ref DynamicEventInterface.PollingConfiguration config);

        bool UnregisterPollingEndpoint(DynamicEventInterface.PollingEndpointToken token);
    }
	#endregion

	#region ISubscription
	/// <summary>
	/// Subscriptions are IComparable, so they can be sorted and kept in ordered collections.
	/// Changing how they compare changes that order.
	/// </summary>
	public interface ISubscription : IComparable
	{
		void ProcessNotification(string sender, DateTime timestamp, string topicPath, IDictionary args);

	    SubscriptionParameters RequiredParameters { get; }

		string Name { get; }

		string Subscriber { get; }

		string Endpoint { get; }

        IEventFilter FilterChain { get; }

		long TimeToLive { get; }

		SubscriptionStyle SubscriptionStyle { get; }

		NotificationStyle NotificationStyle { get; }

        /// <summary>
        /// This is an int, unlike TimeToLive, which is a long.
        /// </summary>
        int MaxRemotingCallDelay { get; }
	}
	#endregion

	#region ITopicManager
	public interface ITopicManager
	{
		ITopic TopicSpace { get; }
		void RemoveTopic(ITopic topic);
		/// <summary>
		/// The single form attaches one final topic under the given parent. The list form below
		/// adds many and returns them as a list.
		/// </summary>
		ITopic AddFinalTopic(ITopic parentTopic, string topicPath, TopicInfo topicInfo, string providerId);
	    List<ITopic> AddFinalTopic(List<FinalTopicInfo> finalTopicInfoList);
		/// <summary>
		/// Topics are registered from XML under a provider id. UnregisterProvider takes the same
		/// id.
		/// </summary>
		void RegisterTopics(string xmlTopics, string providerId);
        void UnregisterProvider(string providerId);
		ITopic[] ListTopics(string providerId, bool workflowableOnly);
		/// <summary>
		/// Returns an untyped Hashtable, so callers must cast both keys and values.
		/// </summary>
		Hashtable ListTopicsByProvider(bool workflowableOnly);
		EventProvider[] ListProviders(string topicPath);
        /// <summary>
        /// With configuredOnly false this is expected to give the same result as the one-argument
        /// overload.
        /// </summary>
        EventProvider[] ListProviders(string topicPath, bool configuredOnly);
	}
	#endregion

	#region ITopicFactory
	public interface ITopicFactory
	{
		ITopic CreateNew(ITopic parentTopic);
	}
	#endregion

	#region ITopic
	/// <summary>
	/// Topics form a tree through Parent, ChildTopics and TopicSpace. IComparable lets them be held
	/// in sorted collections.
	/// </summary>
	public interface ITopic : IComparable
	{
		string Name { get; }
		string DisplayName { get; }
		string Description { get; }
		Type InterfaceType { get; }
		string ServiceId { get; }
		string MethodName { get; }
		string FullPath { get; }

		ITopic TopicSpace { get; }
		ITopic Parent { get; }
		bool IsContainer { get; }
		/// <summary>
		/// The tree holds both final and container topics; subscriptions and providers attach to
		/// final topics.
		/// </summary>
		bool IsFinal { get; }
		bool IsWorkflowEnabled { get; }
        bool IsInternal { get; }
		TopicParamInfo[] GetParameters();
		string[] GetProviders();
		/// <summary>
		/// Search strings select one topic or many relative to this topic.
		/// </summary>
		ITopic SelectSingleTopic(string search);
		ITopic[] SelectTopics(string search);
		ICollection ChildTopics { get; }
	}
	#endregion

	#region IEventFilter
	/// <summary>
	/// Filters are linked objects and are cloneable, so a filter chain can be copied for each
	/// subscription. Decide returns the logging library's FilterDecision for each notification.
	/// </summary>
	public interface IEventFilter : ILinkedObject, ICloneable, IOptionHandler
	{
		Syravex.Logging.Filter.FilterDecision Decide(ITopic topic, NotifyEventArgs notifyArgs);
	}
	#endregion

	#region Filter Attributes
	/// <summary>
	/// Called per attribute provider with the filter being set up and caller-supplied arguments.
	/// </summary>
	public delegate void InitializeFilterHandler(ICustomAttributeProvider member, IEventFilter filter, object handlerArgs);
	#endregion


	#region Lease Expired Eventargs
	public delegate void LeaseExpiredEventHandler(object sender, EventArgs e);
	#endregion

	#region IPublisher
	public interface IPublisher
	{
	    /// <summary>
	    /// Accepts either a resolved ITopic or a topic id string. Both forms take the arguments as
	    /// a ListDictionary.
	    /// </summary>
	    void Notify( string sender, DateTime timestamp, ITopic topic, ListDictionary args);

	    void Notify( string sender, DateTime timestamp, string topicId, ListDictionary args);

		/// <summary>
		/// This is the batch form of Notify.
		/// </summary>
		void Notify(Notification[] notifications);
		/// <summary>
		/// Returns notifications still queued for one endpoint.
		/// </summary>
		LinkedList GetPendingNotification(string endpoint);
    }
	#endregion

	#region IPublisher2
	public interface IPublisher2 : IPublisher
    {
        /// <summary>
        /// updateConfig is ref and can change on every poll, so carry the returned value into the
        /// next call. minTime and maxTime are out values and are always assigned, even when the
        /// returned list is empty.
        /// </summary>
        IList<Notification> PollNotifications(DynamicEventInterface.PollingEndpointToken token, 
                                              ref DynamicEventInterface.PollingConfiguration updateConfig, 
                                              out DateTime minTime, out DateTime maxTime);
    }
	#endregion

	#region IRecorderAdapter
    public interface IRecorderAdapter : Syravex.VideoSolutions.IService
    {
        /// <summary>
        /// The clips are returned through an untyped out object, and the bool reports success. The
        /// string overload below returns its result directly instead.
        /// </summary>
        bool GetClipList(int sourceId, DateTime utcStart, DateTime utcEnd, 
                            bool allowRetrieveOfFilesBeingRecorded, bool updateLastAccess, out object clips);
        string GetClipList(int sourceId, DateTime utcStart, DateTime utcEnd, bool updateLastAccess);
	    /// <summary>
	    /// The frame bytes are returned, and the time of the image comes back through ImageTime.
	    /// </summary>
	    byte [] GetLatestKeyFrame(int Port,out DateTime ImageTime);

		/// <summary>
		/// Create recording on the edge storage (if needed), and initiate transfer
		///	(transfer will not occur automatically, client must call StartTransfer)
		/// </summary>
		void CreateEdgeRecording(List<int> sourceIds, DateTime startTimeUtc, DateTime endTimeUtc, bool eventFlag);

        /// <summary>
        /// Starts a recording for every source in the list with one priority, user and description.
        /// Callers get no handle back for any of these tasks.
        /// </summary>
        void StartRecording(List<int> sourceIds, EventPriority evenPri, int userId, string _description, TimeSpan timeout);
        /// <summary>
        /// Only the single-source overload returns a task Guid, which StopRecording(Guid) accepts.
        /// The list overload returns nothing, so its tasks can only be stopped by source and
        /// priority.
        /// </summary>
        Guid StartRecording(int sourceId, EventPriority evenPri, int userId, string _description, TimeSpan timeout);

        void StartEventRecording(List<int> sourceIds, bool useAlternateQuality, DateTime utcStart, DateTime utcEnd);

        /// <summary>
        /// Stops by source and priority, so it pairs with the list overload of StartRecording.
        /// </summary>
        void StopRecording(List<int> sourceIds, EventPriority evenPri);
        bool StopRecording(int sourceId, EventPriority evenPri);
        /// <summary>
        /// Pairs with the Guid returned by the single-source StartRecording.
        /// </summary>
        bool StopRecording(Guid taskId);

        List<EventRecordingTask> GetTaskByUserId(int UserId);
        List<EventRecordingTask> GetSDKTasks();

		/// <summary>
        /// Retrieve the coverage from supplied generation to current generation
		///	generation is updated to the current generation and the new coverage returned
		///	coverage is from non-event recordings only
		///	the returned data is normally 1k ( 8000 byte bit array) representing 480000 sample intervals
		///	(cameras covered are the virtual cameras on the local recorder)
		/// </summary>
		ulong [] GetEnergyCoverage( ref int generation );
		
		/// <summary>
		///	retrieve the old style 480000 sample energy data representing a SINGLE virtual camera
		/// </summary>
		byte [] GetEnergyData(int sourceId, DateTime utcStart, DateTime utcEnd);
        /// <summary>
        /// This check is per source id.
        /// </summary>
        bool IsOwnerOfCamera(int sourceId);

        /// <summary>
        /// board, msg and type are unsigned, while CameraId is a signed int.
        /// </summary>
        void OnPublishAlarmFromCameraId( uint board, int CameraId, uint msg, uint type );
        void FlagEventClips( int sourceId, DateTime utcStart, DateTime utcEnd );
    }

    /// <summary>
    /// Hidden from COM even if the assembly is COM-visible.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IRecorderEdgeStorageCallback
    {
        /// <summary>
        /// Callbacks report find and retrieve results. Retrieval reports progress before it reports
        /// completion.
        /// </summary>
        void FindRecordingsCompleted( FindRecordingsCompletedNotification notification );
        void RetrieveRecordingProgressChanged( RetrieveRecordingProgressChangedNotification notification );
        void RetrieveRecordingCompleted( RetrieveRecordingCompletedNotification notification );
    }
    #endregion

    #region IEdgeStorageRecInfo
    public interface IEdgeStorageRecInfo
    {
        /// <summary>
        /// Times are in UTC, as the names state.
        /// </summary>
        DateTime StartUtc { get; }
        DateTime EndUtc { get; }
        RecordingMediaType[] MediaTypes { get; }
        /// <summary>
        /// This is nullable, so callers must handle a recording whose size is not given.
        /// </summary>
        long? FileSize { get; }
    }
    #endregion

	/// <summary>
	/// Raised with both the total and the remaining bandwidth, so a receiver does not need to know
	/// the previous values.
	/// </summary>
	[EventInterface]
	public interface IMediaManagerEvents
	{
		/// <summary>
		/// This event is triggered the RTSP server hits the bandwidth threshold.
		/// </summary>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnRemoteBandwidthChanged", Description = "Remote bandwidth changed",
		       DisplayName = "Remote bandwidth changed", WorkflowEnabled = false)]
		void OnRemoteBandwidthChanged(int totalBandwidth,int remainingBandwidth);
	   
	}
	
    #region Intelliflow Interfaces

	#region IState
	public interface IStateUser
	{
		Guid UserIdentification { get; }
		string UserName { get; }
		int NextivaUserId { get; }
		/// <summary>
		/// This is the only member here with a setter. Every other member is read-only through this
		/// interface.
		/// </summary>
		int SiteIdConnectedTo { get; set; }
	}
	#endregion

	#region INodeInfo
	public interface INodeInfo
	{
		/// <summary>
		/// A flag on the node itself. Child nodes carry their own flags.
		/// </summary>
		bool Negative { get; }

		EventInfo[] GetInitiatorEvents();
		SituationInfo[] GetInitiatorSituations();
		EventInfo[] GetEventList();
		SituationInfo[] GetSituationList();
		INodeInfo[] GetChildNodes();
		Type NodeType { get; }
	}
	#endregion

   
    #region ISituationTemplate
    public interface ISituationTemplate
    {
        SituationInfo Info { get; }
	}
	#endregion

	#region IResponseTemplate
    public interface IResponseTemplate
    {
        ResponseInfo Info { get; }
	}
	#endregion


    #region IScenario
    public interface IScenario
    {
        ScenarioInfo Info { get; }
	}
	#endregion

	#region ISequenceNodeInfo
	public interface ISequenceNodeInfo : INodeInfo
    {
        /// <summary>
        /// These extend INodeInfo with sequence settings: a time gate, whether the order matters,
        /// and a key id and value pair.
        /// </summary>
        int TimeGate { get; }
        /// <summary>
        /// Ordered states whether the events must occur in sequence.
        /// </summary>
        bool Ordered { get; }
        string KeyId { get; }
        string KeyValue { get; }
	}
	#endregion

	#region [MotionDetectionRecorderAdaptor]
	/// <summary>
	/// No member is 0, so default(MotionStates) and an uninitialised field hold a value that
	/// matches no named state. Code that switches on this type needs a default branch.
	/// </summary>
	public enum MotionStates
	{
		Start = 1,
		Stop = 2,
		Pulse = 3,
	}

    /// <summary>
    /// A helper used by the motion detection recorder adaptor.
    /// </summary>
    public interface IMotionDetectionRecorderAdaptorHelper
    {
        /// <summary>
        /// Returns the motion detection parameters for one camera as a PropertyBag.
        /// </summary>
        PropertyBag GetMotionDetectionParams(int cameraId);
    }
	
	#endregion

	#endregion

	#region General Settings interface
	/// <summary>
    /// Event interface that registers the Virtual Matrix General Settings events
	/// </summary>
	[EventInterface]
	public interface IVirtualMatrixEvent
	{
		#region Alarm Monitors changed
		///<summary>
		/// This event is triggered whenever there is a change to the alarm monitor table.
		/// </summary>
		[Topic(Description = "This event is triggered whenever there is a change to the alarm monitor table.",
			DisplayName = "Monitor Change", WorkflowEnabled = false)]
		void OnAlarmMonitorsChanged();
		#endregion

		#region General Settings changed
		///<summary>
		/// This event is triggered whenever there is a change to the VM General settings.
		/// </summary>
		[Topic(Description = "This event is triggered whenever there is a change to the VM General settings.",
			DisplayName = "VM General Settings", WorkflowEnabled = false)]
		void OnGeneralSettingsChanged();
		#endregion
	}
	#endregion

	#region VideoMediaChanged Event interface
	/// <summary>
	/// Event interface that registered the events with the event framework.
	/// </summary>
	[EventInterface]
	public interface IVideoMediaChangedEvent
	{
		#region OnMediaChanged
		/// <summary>
		/// This event is triggered whenever a media disk has been added/modified/removed. 
		/// </summary>
		[Topic(Description = "This event is triggered whenever a media disk has been added/modified/removed.", DisplayName = "Video Media Changed", WorkflowEnabled = false)]
		void OnVideoMediaChanged();
		#endregion
	}
	#endregion

	#region Intelliflow Service
    /// <summary>
    /// Scenarios, situations and responses are managed in one place. The wizard methods take all
    /// three parts of a scenario in one call.
    /// </summary>
    public interface IIntelliflowService
    {
        void AddWizardScenario(ScenarioInfo scenario, SituationInfo[] situations, ResponseInfo response);
        void DeleteWizardScenario(ScenarioInfo scenario, SituationInfo[] situations, ResponseInfo response);
        void EditWizardScenario(ScenarioInfo scenario, SituationInfo[] situations, ResponseInfo response);
        void EditMultipleScenarios(ScenarioInfo[] scenarios);
        void AddSituation(SituationInfo situation);
        void EditSituation(SituationInfo situation);
        void DeleteSituation(SituationInfo situation);
        SituationInfo[] GetSituations();
        /// <summary>
        /// The overloads without the flag apply the service's own default selection; returnAll is
        /// passed explicitly here.
        /// </summary>
        SituationInfo[] GetSituations(bool returnAll);
        void AddResponse(ResponseInfo response);
        void EditResponse(ResponseInfo response);
        void DeleteResponse(ResponseInfo response);
        ResponseInfo[] GetResponses();
        ResponseInfo[] GetResponses(bool returnAll);
        void AddScenario(ScenarioInfo scenario);
        void EditScenario(ScenarioInfo scenario);
        void DeleteScenario(ScenarioInfo scenario);
        ScenarioInfo[] GetScenarios();
        ScenarioInfo[] GetScenarios(bool returnAll);
        /// <summary>
        /// Scenario ids are strings here, while OnScenarioChange carries an int scenarioID.
        /// </summary>
        ScenarioInfo GetScenario(string scenarioId);
        ScenarioInfo[] GetAssociatedScenarios(ResponseInfo response);
        ScenarioInfo[] GetAssociatedScenarios(SituationInfo situation);
        SituationInfo[] GetAssociatedSituations(SituationInfo situation);
        string[] GetScenariosForSchedule(int scheduleId);
        WorkflowableMethodInfo[] GetWorkflowableMethods(SituationInfo situation);
        WorkflowableMethodInfo[] GetWorkflowableMethods(SituationInfo situation, bool showInternal);
        /// <summary>
        /// The Hashtable is untyped, so its key and value types are set only by the implementation.
        /// </summary>
        bool UpdateSituationsSourceFilter(Hashtable mapping);
    }

	[EventInterface]
	public interface IServiceEvents
	{
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnServiceRegistered", Description = "Service registered", DisplayName = "Service Registered", WorkflowEnabled = false)]
		void OnServiceRegistered(string serviceId, string friendlyName, Interface[] interfaces);

		/// <summary>
		/// The status map is an untyped Hashtable, so receivers must cast its entries.
		/// </summary>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnServiceStatusChange", Description = "Service status change", DisplayName = "Service status has changed", WorkflowEnabled = false)]
		void OnServiceStatusChange(Hashtable serviceStatusDictionary);

		[Topic(Path = "/Syravex/VideoSolutions/Services/OnServicePropertiesChanged", Description = "One or more properties of a service have been changed", DisplayName = "Service properties changed", WorkflowEnabled = false)]
		void OnServicePropertiesChanged(string serviceId, string serviceFriendlyName, StringList propertyList);
	}
	#endregion

	#region Process Manager
	public interface IProcessManager
	{
		#region Events
		#region ProcessStarted
		/// <summary>
		/// Raised by the process manager. Subscribers must detach to avoid being held alive.
		/// </summary>
		event EventHandler<ProcessStartedEventArgs> ProcessStarted;
		#endregion
		#endregion

		#region Methods
		#region GetProcessState
		/// <summary>
		/// Gets the process state.
		/// </summary>
		/// <param name="processConfigName">Name of the process configuration.</param>
		/// <returns>Process state.</returns>
		ProcessExecutionState GetProcessState(string processConfigName);
		#endregion

		#region Start
		/// <summary>
		/// Starts process.
		/// </summary>
		/// <param name="processName">Name of the process.</param>
		bool Start(string processName);
		#endregion

		#region Stop
		/// <summary>
		/// Stops process.
		/// </summary>
		/// <param name="processName">Name of the process.</param>
		bool Stop(string processName);
		#endregion

		#region Restart
		/// <summary>
		/// Restart process.
		/// </summary>
		/// <param name="processName">Name of the process.</param>
		bool Restart(string processName);
		#endregion

		#region GetConfiguration
		/// <summary>
		/// Gets the configuration.
		/// </summary>
		/// <param name="processName">Name of the process.</param>
		/// <returns>Process configuration.</returns>
		ProcessConfiguration GetConfiguration(string processName);
		#endregion

		#region GetConfigurations
		/// <summary>
		/// Gets the configurations.
		/// </summary>
		Dictionary<string, ProcessConfiguration>.ValueCollection GetConfigurations();
		#endregion
		#endregion
	}
	#endregion

	#region Push Notification Interface
	/// <summary>
	/// Event interface that registers push notification events with the event framework.
	/// </summary>
	[EventInterface]
	public interface IPushNotificationSubscriptionEvents
	{
		#region Notification Subscription Added
		/// <summary>
		/// This event is triggered upon subscription addition
		/// </summary>
		/// <param name="token">device token of the subscription</param>
		/// <param name="userId">id of the user who owns the subscription</param>
		/// <param name="userName">name of the user who owns the subscription</param>
		/// <param name="type">notification type</param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnNotificationSubscriberAdded",
            Description = "Push Notification Subscriber added.", DisplayName = "Push Notification Subscriber added",
		       WorkflowEnabled = false)]
		void OnNotificationSubscriberAdded(
			[TopicParam(Name = "DeviceToken", Description = "Device Token")] string token,
			[TopicParam(Name = "UserId", Description = "User Id")] int userId,
			[TopicParam(Name = "UserName", Description = "User Name")] string userName,
            [TopicParam(Name = "NotificationType", Description = "Notification Type (APNS/GCN)")] int type);
		#endregion

		#region Notification Subscription Attributes Modified
		/// <summary>
		/// This event is triggered upon subscription modification
		/// </summary>
		/// <param name="token">device token of the subscription</param>
		/// <param name="notificationCount">notification count</param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnNotificationSubscriberModified",
            Description = "Push Notification Subscriber modified.", DisplayName = "Push Notification Subscriber modified",
		       WorkflowEnabled = false)]
		void OnNotificationSubscriberModified(
			[TopicParam(Name = "DeviceToken", Description = "Device Token")] string token,
			[TopicParam(Name = "NotificationCount", Description = "Notification Count")] int notificationCount);

		#endregion

		#region Notification Subscription Removed
		/// <summary>
		/// This event is triggered upon subscription deletion
		/// </summary>
		/// <param name="token">device token of the subscription</param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnNotificationSubscriberRemoved",
            Description = "Push Notification Subscriber removed.", DisplayName = "Push Notification Subscriber removed",
		       WorkflowEnabled = false)]
		void OnNotificationSubscriberRemoved(
			[TopicParam(Name = "DeviceToken", Description = "DeviceToken")] string token);
		#endregion

		#region Push Notification Server State Changed
		/// <summary>
		/// This event is triggered when Push Notification Services state change
		/// </summary>
		/// <param name="state">new state </param>
		[Topic(Path = "/Syravex/VideoSolutions/Services/OnNotificationServerStateChanged",
            Description = "Push Notification Service state changed.", DisplayName = "Push Notification Service state changed",
		       WorkflowEnabled = false)]
        void OnNotificationServerStateChanged([TopicParam(Name = "ServiceState", Description = "Service State")] PushNotificationServerState state); 
		#endregion
	}
	#endregion

	#region NotificationFilterStatus
	/// <summary>
	/// The enum is Serializable, so its numeric values are what is stored or sent. Renumbering or
	/// reordering members changes the meaning of data already written.
	/// </summary>
	[Serializable]
	public enum NotificationFilterStatus
	{
		None = 0,
		Notify = 1,
		NoneRemove = 2,
		Disabled = 3,
	}
	#endregion

	#region Maintenance Interfaces

	/// <summary>
	/// The numbers follow the order of the maintenance stages, with each Before and After pair
	/// around one stage. All is 0, so an unset phase is the default, and it means every phase
	/// rather than none.
	/// </summary>
	public enum MaintenancePhase
	{
		All = 0,

		BeforeDatabaseUpdate = 1,

		AfterDatabaseUpdate = 2,

		BeforeServicesInitialization = 3,

		AfterServicesInitialization = 4,

		BeforeMaintenancePlan = 5,

		AfterMaintenancePlan = 6,
	}

	public interface IMaintenancePlan
	{
		/// <summary>
		/// Called once for each phase. MaintenancePhase.All stands for every phase.
		/// </summary>
		void ExecutePlan(string maintenancePlan, MaintenancePhase phase);
	}

	public interface IDecoderMaintenance
	{
		/// <summary>
		/// Takes no arguments, so it acts on whatever decoders the implementation finds.
		/// </summary>
		void UpdateLegacyDecoders();
	}

	#endregion

	#region Int: ISchedule Event
	/// <summary>
	/// These topics have no explicit Path, unlike the session and device topics.
	/// </summary>
	[EventInterface]
	public interface IScheduleEvent
	{
		#region OnCoverageAdded
		/// <summary>
		/// This event is triggered whenever a new coverage is added.
		/// </summary>
		/// <param name="coverageId">The coverage Id.</param>
		[Topic(Description = "This event is triggered whenever a new coverage is added.", DisplayName = "Coverage Added", WorkflowEnabled = false)]
		void OnCoverageAdded([TopicParam(Description = "The coverage Id.")] int coverageId);
		#endregion

		#region OnCoverageChanged
		/// <summary>
		/// This event is triggered whenever a coverage has changed.
		/// </summary>
		/// <param name="coverageId">The coverage Id.</param>
		[Topic(Description = "This event is triggered whenever a coverage has changed.", DisplayName = "Coverage Change", WorkflowEnabled = false)]
		void OnCoverageChanged([TopicParam(Description = "The coverage Id.")] int coverageId);
		#endregion

		#region OnCoverageRemoved
		/// <summary>
		/// This event is triggered whenever a coverage is removed.
		/// </summary>
		/// <param name="coverageId">The coverage Id.</param>
		[Topic(Description = "This event is triggered whenever a coverage is removed.", DisplayName = "Coverage Removed", WorkflowEnabled = false)]
		void OnCoverageRemoved([TopicParam(Description = "The coverage Id.")] int coverageId);
		#endregion

		#region OnServicesScheduleAdded
		/// <summary>
		/// This event is triggered whenever some services schedule has been added.
		/// </summary>
		/// <param name="servicesId">The services Id.</param>
		[Topic(Description = "This event is triggered whenever some services schedule has been added.", DisplayName = "Schedule Added", WorkflowEnabled = false)]
		void OnServiceScheduleAdded([TopicParam(Description = "The services Id.")] string[] servicesId);
		#endregion

		#region OnServicesScheduleDeleted
		/// <summary>
		/// This event is triggered whenever some services schedule has been deleted.
		/// </summary>
		/// <param name="servicesId">The services Id.</param>
		[Topic(Description = "This event is triggered whenever some services schedule has been deleted.", DisplayName = "Schedule Deleted", WorkflowEnabled = false)]
		void OnServiceScheduleDeleted([TopicParam(Description = "The services Id.")] string[] servicesId);
		#endregion

		#region OnServicesScheduleModified
		/// <summary>
		/// This event is triggered whenever some services schedule has been changed.
		/// </summary>
		/// <param name="servicesId">The services Id.</param>
		[Topic(Description = "This event is triggered whenever some services schedule has been changed.", DisplayName = "Schedule Changed", WorkflowEnabled = false)]
		void OnServiceScheduleModified([TopicParam(Description = "The services Id.")] string[] servicesId);
		#endregion
	}
	#endregion

	#region int: ServiceSession Event
	/// <summary>
	/// Both topics have explicit Paths, so subscribers can match them by string.
	/// </summary>
	[EventInterface]
	public interface ISessionChangedEvents
	{
		#region OnSessionChange
		/// <summary>
		/// This event is triggered when a session has changed its state.
		/// </summary>
        [Topic(Path = "/Syravex/VideoSolutions/Services/OnSessionChange", Description = "Defines in what state the session is.", DisplayName = "Session changed", WorkflowEnabled = false)]
		void OnSessionChange([TopicParam( Name = "Action", Description="Action")] SessionChangedActions action,
			[TopicParam( Name = "RemovalReason", Description="Reason")] SessionRemovedReason reason,
			[TopicParam( Name = "Guid", Description="Session Guid")] Guid sessionGuid,
			[TopicParam( Name = "Session", Description="Session")] UserSession session);
		#endregion

		#region OnSessionTimersChange
		/// <summary>
		/// This event is triggered when the retention period of a session has changed.
		/// </summary>
        [Topic(Path = "/Syravex/VideoSolutions/Services/OnSessionTimersChange", Description = "Defines the session expiration and keep alive periods.", DisplayName = "Session timers changed", WorkflowEnabled = false)]
		void OnSessionTimersChange([TopicParam(Name = "ExpirationPeriod", Description="Expiration Period") ]int expirationPeriod,
			[TopicParam(Name = "KeepAlivePeriod", Description="Keep Alive Period")] int keepAlivePeriod);

		#endregion
	}
	#endregion
}

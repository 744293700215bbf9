/*
 * Tests event interfaces built at run time. Listener classes implement the interfaces.
 * EventInterfaceHelper.Subscribe turns their methods into subscriptions on InMemoryEventService,
 * and ImplementEventInterface builds a publisher object whose calls reach that service's Notify.
 * Delivery only works if both sides give the same topic path, because the service matches them by
 * plain string equality. Attributes on the listener methods add parameter filters, delayed or
 * asynchronous delivery, or opt a method out. Further tests call StringFilter and Subscription
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Syravex.Logging.Filter;
using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters;
using Syravex.VideoSolutions.Services.Common.EventManagerEvents;
using Xunit;

namespace Syravex.Tests.ServicesCommon
{
    /// <summary>
    /// Events published through an implementation of an event interface reach the objects
    /// subscribed to them, through the subscriptions' filters.
    /// </summary>
    public class DynamicEventInterfaceTests
    {
        private class DryContactListener : IDryContactInputEvents
        {
            public readonly List<string> States = new List<string>();

            /// <summary>
            /// The filter keeps only SourceName values that start with "door"; the test shows the
            /// match ignores case, so "DOOR 3" passes and "Window 2" is dropped.
            /// </summary>
            public void IOInputDeviceStateChange(Guid Source, DateTime Timestamp, string State,
                [StringFilter(StringOp.StartsWith, "door")] string SourceName)
            {
                States.Add(SourceName + ":" + State);
            }
        }

        private class ScheduleListener : IScheduleEvent
        {
            public readonly ManualResetEvent Added = new ManualResetEvent(false);
            public int AddedCoverage;
            public int ChangedCoverage;

            /// <summary>
            /// DelayedSubscription sends this method through CreateDelayedSubscription, and
            /// Asynchronous delivers it on another thread, so the test waits on Added.
            /// </summary>
            [DelayedSubscription]
            [Asynchronous(true)]
            public void OnCoverageAdded(int coverageId) { AddedCoverage = coverageId; Added.Set(); }
            public void OnCoverageChanged(int coverageId) { ChangedCoverage = coverageId; }
            public void OnCoverageRemoved(int coverageId) { }
            /// <summary>
            /// Methods marked NoSubscription get no subscription, which leaves three for this
            /// listener: added, changed and removed.
            /// </summary>
            [NoSubscription] public void OnServiceScheduleAdded(string[] servicesId) { }
            [NoSubscription] public void OnServiceScheduleDeleted(string[] servicesId) { }
            [NoSubscription] public void OnServiceScheduleModified(string[] servicesId) { }
        }

        private class RecordingListener : ILVMRecordingEvent
        {
            public List<int> Cameras;
            public void OnCameraRecordingStateChangeEvent(DateTime changeTime, int recordingState, List<int> cameras) { Cameras = cameras; }
        }

        [Fact]
        public void PublishedEventReachesSubscriberAndParameterFilterDropsTheRest()
        {
            InMemoryEventService service = new InMemoryEventService();
            DryContactListener listener = new DryContactListener();
            EventInterfaceHelper.Subscribe(listener, service);
            // The publisher must build the same topic path as Subscribe, or Notify finds no
            // matching subscription.
            IDryContactInputEvents events = (IDryContactInputEvents)EventInterfaceHelper.ImplementEventInterface(typeof(IDryContactInputEvents), service, "Vsip");

            events.IOInputDeviceStateChange(Guid.NewGuid(), DateTime.UtcNow, "Open", "Door 1");
            events.IOInputDeviceStateChange(Guid.NewGuid(), DateTime.UtcNow, "Open", "Window 2");
            events.IOInputDeviceStateChange(Guid.NewGuid(), DateTime.UtcNow, "Closed", "DOOR 3");

            // Only the two door events arrive, in the order they were published.
            Assert.Equal(new[] { "Door 1:Open", "DOOR 3:Closed" }, listener.States);
        }

        [Fact]
        public void TopicsWithoutPathAgreeAndSubscriptionAttributesAreHonoured()
        {
            InMemoryEventService service = new InMemoryEventService();
            ScheduleListener listener = new ScheduleListener();
            SubscriptionToken token = EventInterfaceHelper.Subscribe(listener, service);
            IScheduleEvent events = (IScheduleEvent)EventInterfaceHelper.ImplementEventInterface(typeof(IScheduleEvent), service, "ScheduleEvent");

            // The changed event is delivered synchronously, so ChangedCoverage is already set when
            // the call returns.
            events.OnCoverageChanged(7);
            events.OnCoverageAdded(5);

            Assert.NotNull(token);
            Assert.Equal(7, listener.ChangedCoverage);
            // Waits up to five seconds for the asynchronous added event.
            Assert.True(listener.Added.WaitOne(5000));
            Assert.Equal(5, listener.AddedCoverage);
            // Only the delayed method went through CreateDelayedSubscription, so exactly one path
            // is recorded.
            Assert.Single(service.DelayedPaths);
            Assert.Equal(3, service.Subscriptions.Count);
        }

        [Fact]
        public void OverrideTimeStampParameterBecomesTheNotificationTime()
        {
            InMemoryEventService service = new InMemoryEventService();
            RecordingListener listener = new RecordingListener();
            EventInterfaceHelper.Subscribe(listener, service);
            ILVMRecordingEvent events = (ILVMRecordingEvent)EventInterfaceHelper.ImplementEventInterface(typeof(ILVMRecordingEvent), service, "Lvm");
            DateTime changeTime = new DateTime(2020, 5, 1, 8, 0, 0, DateTimeKind.Utc);

            // The changeTime argument becomes the notification timestamp that Notify receives, in
            // place of the time of the call.
            events.OnCameraRecordingStateChangeEvent(changeTime, 1, new List<int> { 3, 4 });

            Assert.Equal(changeTime, service.LastTimestamp);
            Assert.Equal(new[] { 3, 4 }, listener.Cameras);
        }

        /// <summary>
        /// Neutral means the filter does not object and Deny means it rejects. Trace: Match ignores
        /// case unless CaseSensitive is set, Match needs the whole string, so "camera" fails, and a
        /// null argument is denied.
        /// </summary>
        [Theory]
        [InlineData(StringOp.Match, "cam", "CAM", FilterDecision.Neutral)]
        [InlineData(StringOp.Match | StringOp.CaseSensitive, "cam", "CAM", FilterDecision.Deny)]
        [InlineData(StringOp.Match, "cam", "camera", FilterDecision.Deny)]
        [InlineData(StringOp.EndsWith, "era", "Camera", FilterDecision.Neutral)]
        [InlineData(StringOp.Contains | StringOp.CaseSensitive, "mer", "Camera", FilterDecision.Neutral)]
        [InlineData(StringOp.StartsWith, "cam", null, FilterDecision.Deny)]
        public void StringFilterDecides(StringOp op, string value, string argument, FilterDecision expected)
        {
            // The filter reads the argument named "Name" from the notification's argument table.
            StringFilter filter = new StringFilter("Name", op, value);
            Hashtable args = new Hashtable { { "Name", argument } };

            Assert.Equal(expected, filter.Decide(null, new NotifyEventArgs("s", DateTime.UtcNow, "/t", args)));
            // An argument table with no Name entry is always denied.
            Assert.Equal(FilterDecision.Deny, filter.Decide(null, new NotifyEventArgs("s", DateTime.UtcNow, "/t", new Hashtable())));
        }

        [Fact]
        public void SubscriptionHandsOnOnlyTheRequiredParts()
        {
            IDictionary received = new Hashtable();
            // Starting from "unset" means a null afterwards shows that the handler ran and was
            // given no sender.
            string receivedSender = "unset";
            OnNotifyHandler handler = (endpoint, style, sender, timestamp, topicPath, args) => { receivedSender = sender; received = args; };
            // With only SubscriptionParameters.Arguments required, the handler gets the argument
            // table and a null sender.
            Subscription subscription = new Subscription("/t", "n", handler, null, null, 0, SubscriptionStyle.Permanent,
                NotificationStyle.Synchronous, SubscriptionParameters.Arguments, 0);

            subscription.ProcessNotification("provider", DateTime.UtcNow, "/t", new Hashtable { { "a", 1 } });

            Assert.Null(receivedSender);
            Assert.Equal(1, received["a"]);
        }
    }
}

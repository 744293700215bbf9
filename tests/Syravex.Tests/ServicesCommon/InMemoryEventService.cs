/*
 * Connects a published event to its subscribers in memory, for tests. Subscriptions from
 * CreateSubscription and CreateDelayedSubscription go into one list. Notify records the timestamp
 * and then calls ProcessNotification on every subscription whose topic path equals the topic id.
 * Every other publisher or manager member throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Tests.ServicesCommon
{
    /// <summary>
    /// Test helper: the event service between a publisher and its subscribers, in memory. It
    /// hands every notification of a topic to the subscriptions of that topic.
    /// </summary>
    internal class InMemoryEventService : IPublisher, ISubscriptionManager
    {
        /// <summary>
        /// Public so that tests can count subscriptions, delayed paths and the last timestamp
        /// directly.
        /// </summary>
        public readonly List<Subscription> Subscriptions = new List<Subscription>();
        public readonly List<string> DelayedPaths = new List<string>();
        public DateTime LastTimestamp;

        /// <summary>
        /// The timestamp is recorded before matching, so it is set even when no subscription
        /// matches.
        /// </summary>
        public void Notify(string sender, DateTime timestamp, string topicId, ListDictionary args)
        {
            LastTimestamp = timestamp;
            foreach (Subscription subscription in Subscriptions)
            {
                // Topic paths are compared by ordinary case-sensitive string equality, with no
                // wildcards.
                if (subscription.TopicPath == topicId)
                    subscription.ProcessNotification(sender, timestamp, topicId, args);
            }
        }

        /// <summary>
        /// Returns one new token per subscription; the tokens are not linked to their
        /// subscriptions, so they cannot be used to remove them.
        /// </summary>
        public SubscriptionToken[] CreateSubscription(Subscription[] subscriptionList)
        {
            Subscriptions.AddRange(subscriptionList);
            return Array.ConvertAll(subscriptionList, s => new SubscriptionToken());
        }

        /// <summary>
        /// A delayed subscription is stored like any other, with a delay of 0, so it gets
        /// notifications at once; its path is also recorded for the tests.
        /// </summary>
        public SubscriptionToken CreateDelayedSubscription(string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain,
            long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams)
        {
            DelayedPaths.Add(topicPath);
            Subscriptions.Add(new Subscription(topicPath, name, subscriber, endpoint, filterChain, timeToLive, subscriptionStyle, notificationStyle, requiredParams, 0));
            return new SubscriptionToken();
        }

        /// <summary>
        /// The unsupported overloads throw, so if the code under test calls one, the test fails
        /// instead of passing quietly.
        /// </summary>
        public void Notify(string sender, DateTime timestamp, ITopic topic, ListDictionary args) { throw new NotSupportedException(); }
        public void Notify(Notification[] notifications) { throw new NotSupportedException(); }
        public LinkedList GetPendingNotification(string endpoint) { throw new NotSupportedException(); }
        public SubscriptionToken CreateSubscription(ITopic topic, string name, object subscriber, string endpoint, IEventFilter filterChain, long timeToLive,
            SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams) { throw new NotSupportedException(); }
        public SubscriptionToken CreateSubscription(ITopic topic, string name, object subscriber, string endpoint, IEventFilter filterChain, long timeToLive,
            SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams, int maxSubscriptionDelay) { throw new NotSupportedException(); }
        public SubscriptionToken CreateDelayedSubscription(string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain, long timeToLive,
            SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams, int maxSubscriptionDelay) { throw new NotSupportedException(); }
        public bool RemoveSubscription(SubscriptionToken subscriptionToken) { throw new NotSupportedException(); }
        public void NotifyPendingNotification(SubscriptionToken subscription) { throw new NotSupportedException(); }
    }
}

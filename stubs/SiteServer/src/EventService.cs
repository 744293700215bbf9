// Stand-in for the site's event service ("EventService", reached by remoting through the
// directory, as a service that offers ISubscriptionManager and IPublisher): it keeps the clients'
// subscriptions and hands each notification to the subscriptions of its topic. The stand-in's own
// services tell their events through Publish, as the site's services call their event interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Services.Common;

namespace Syravex.Stubs.SiteServer
{
    /// <summary>The event service of the stand-in site.</summary>
    public sealed class SiteEventService : MarshalByRefObject, ISubscriptionManager, IPublisher
    {
        private readonly List<KeyValuePair<SubscriptionToken, Subscription>> m_subscriptions = new List<KeyValuePair<SubscriptionToken, Subscription>>();

        /// <summary>The service answers for as long as it is published.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Tells the subscribers of <paramref name="_method"/> of the event interface
        /// <paramref name="_eventInterface"/> that it was called with <paramref name="_args"/>
        /// (on a thread of the pool: the caller's answer does not wait for the clients).
        /// </summary>
        public void Publish(Type _eventInterface, string _method, params object[] _args)
        {
            MethodInfo method = _eventInterface.GetMethod(_method);
            TopicAttribute topic = (TopicAttribute)Attribute.GetCustomAttribute(method, typeof(TopicAttribute));
            string path = topic != null && !string.IsNullOrEmpty(topic.Path)
                ? topic.Path
                : "/" + _eventInterface.Namespace.Replace('.', '/') + "/" + _eventInterface.Name + "/" + method.Name;
            ListDictionary args = new ListDictionary();
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length; i++)
            {
                TopicParamAttribute param = (TopicParamAttribute)Attribute.GetCustomAttribute(parameters[i], typeof(TopicParamAttribute));
                args[param != null && !string.IsNullOrEmpty(param.Name) ? param.Name : parameters[i].Name] = _args[i];
            }
            DateTime now = DateTime.UtcNow;
            ThreadPool.QueueUserWorkItem(delegate { Notify("SiteServer", now, path, args); });
        }

        /// <summary>Hands the notification to the subscriptions of the topic; a subscriber that cannot be reached any more loses its subscription.</summary>
        public void Notify(string sender, DateTime timestamp, string topicId, ListDictionary args)
        {
            List<KeyValuePair<SubscriptionToken, Subscription>> subscriptions;
            lock (m_subscriptions)
            {
                subscriptions = m_subscriptions.Where(s => s.Value.TopicPath == topicId).ToList();
            }
            foreach (KeyValuePair<SubscriptionToken, Subscription> subscription in subscriptions)
            {
                try
                {
                    subscription.Value.ProcessNotification(sender, timestamp, topicId, args);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("The subscriber of " + topicId + " is dropped: " + ex.Message);
                    RemoveSubscription(subscription.Key);
                }
            }
        }

        /// <summary>Keeps the subscriptions; a token for each.</summary>
        public SubscriptionToken[] CreateSubscription(Subscription[] subscriptionList)
        {
            SubscriptionToken[] tokens = subscriptionList.Select(s => new SubscriptionToken()).ToArray();
            lock (m_subscriptions)
            {
                for (int i = 0; i < tokens.Length; i++)
                {
                    m_subscriptions.Add(new KeyValuePair<SubscriptionToken, Subscription>(tokens[i], subscriptionList[i]));
                }
            }
            return tokens;
        }

        /// <summary>Keeps the subscription to the topic.</summary>
        public SubscriptionToken CreateDelayedSubscription(string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain,
            long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams)
        {
            return CreateSubscription(new[] { new Subscription(topicPath, name, subscriber, endpoint, filterChain, timeToLive, subscriptionStyle,
                notificationStyle, requiredParams, 0) })[0];
        }

        /// <summary>Ends the subscription of the token; false when the token is not one this service gave.</summary>
        public bool RemoveSubscription(SubscriptionToken subscriptionToken)
        {
            lock (m_subscriptions)
            {
                return m_subscriptions.RemoveAll(s => s.Key.Equals(subscriptionToken)) > 0;
            }
        }

        /// <summary>Refused: the clients subscribe by topic path.</summary>
        public SubscriptionToken CreateSubscription(ITopic topic, string name, object subscriber, string endpoint, IEventFilter filterChain, long timeToLive,
            SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams)
        {
            throw new NotSupportedException("The stand-in's subscriptions are made by topic path.");
        }

        /// <summary>Refused: the clients subscribe by topic path.</summary>
        public SubscriptionToken CreateSubscription(ITopic topic, string name, object subscriber, string endpoint, IEventFilter filterChain, long timeToLive,
            SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams, int maxSubscriptionDelay)
        {
            throw new NotSupportedException("The stand-in's subscriptions are made by topic path.");
        }

        /// <summary>Keeps the subscription to the topic.</summary>
        public SubscriptionToken CreateDelayedSubscription(string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain,
            long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle, SubscriptionParameters requiredParams, int maxSubscriptionDelay)
        {
            return CreateDelayedSubscription(topicPath, name, subscriber, endpoint, filterChain, timeToLive, subscriptionStyle, notificationStyle, requiredParams);
        }

        /// <summary>Refused: the stand-in tells its subscribers at once and keeps nothing pending.</summary>
        public void NotifyPendingNotification(SubscriptionToken subscription)
        {
            throw new NotSupportedException("The stand-in keeps no pending notification.");
        }

        /// <summary>Refused: the stand-in's notifications are published by topic path.</summary>
        public void Notify(string sender, DateTime timestamp, ITopic topic, ListDictionary args)
        {
            throw new NotSupportedException("The stand-in's notifications are published by topic path.");
        }

        /// <summary>Refused: the stand-in's notifications are published one by one.</summary>
        public void Notify(Notification[] notifications)
        {
            throw new NotSupportedException("The stand-in's notifications are published one by one.");
        }

        /// <summary>Refused: the stand-in keeps no pending notification.</summary>
        public LinkedList GetPendingNotification(string endpoint)
        {
            throw new NotSupportedException("The stand-in keeps no pending notification.");
        }
    }
}

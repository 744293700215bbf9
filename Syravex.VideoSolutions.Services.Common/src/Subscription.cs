using System;
using System.Collections;
using System.Threading;
using Syravex.Logging.Filter;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// One subscription to one topic: who is told, how, and through which filter chain. The
	/// subscription manager keeps it and hands it every notification of its topic through
	/// <see cref="ProcessNotification"/>.
	/// </summary>
	[Serializable]
	public class Subscription : ISubscription
	{
		private readonly string m_topicPath;
		private readonly string m_name;
		private readonly object m_subscriber;
		private readonly string m_endpoint;
		private readonly IEventFilter m_filterChain;
		private readonly long m_timeToLive;
		private readonly SubscriptionStyle m_subscriptionStyle;
		private readonly NotificationStyle m_notificationStyle;
		private readonly SubscriptionParameters m_requiredParameters;
		private readonly int m_maxRemotingCallDelay;

		/// <summary>
		/// Creates a subscription.
		/// </summary>
		/// <param name="topicPath">The path of the topic subscribed to.</param>
		/// <param name="name">The subscription's name.</param>
		/// <param name="subscriber">Who is told: an <see cref="ISubscriber"/> or an <see cref="OnNotifyHandler"/>.</param>
		/// <param name="endpoint">The subscriber's endpoint, handed back to it with each notification.</param>
		/// <param name="filterChain">The first filter of the chain every notification passes; null for none.</param>
		/// <param name="timeToLive">How long the subscription lasts.</param>
		/// <param name="subscriptionStyle">Permanent, or Temporary (until the first notification).</param>
		/// <param name="notificationStyle">How the subscriber is told.</param>
		/// <param name="requiredParams">The parts of a notification the subscriber is given.</param>
		/// <param name="maxRemotingCallDelay">The longest a call to the subscriber may take.</param>
		public Subscription(string topicPath, string name, object subscriber, string endpoint, IEventFilter filterChain,
			long timeToLive, SubscriptionStyle subscriptionStyle, NotificationStyle notificationStyle,
			SubscriptionParameters requiredParams, int maxRemotingCallDelay)
		{
			if (topicPath == null) throw new ArgumentNullException("topicPath");
			if (subscriber == null) throw new ArgumentNullException("subscriber");
			m_topicPath = topicPath;
			m_name = name;
			m_subscriber = subscriber;
			m_endpoint = endpoint;
			m_filterChain = filterChain;
			m_timeToLive = timeToLive;
			m_subscriptionStyle = subscriptionStyle;
			m_notificationStyle = notificationStyle;
			m_requiredParameters = requiredParams;
			m_maxRemotingCallDelay = maxRemotingCallDelay;
		}

		/// <summary>
		/// The path of the topic subscribed to.
		/// </summary>
		public string TopicPath
		{
			get { return m_topicPath; }
		}

		/// <summary>
		/// Runs the notification through the filter chain and, unless a filter denies it, tells the
		/// subscriber: at once, or on a pool thread when the notification style is Asynchronous.
		/// Parts of the notification the subscriber does not require are handed on as null.
		/// </summary>
		public void ProcessNotification(string sender, DateTime timestamp, string topicPath, IDictionary args)
		{
			NotifyEventArgs notifyArgs = new NotifyEventArgs(sender, timestamp, topicPath, args);
			for (ILinkedObject filter = m_filterChain; filter != null; filter = filter.Next)
			{
				FilterDecision decision = ((IEventFilter)filter).Decide(null, notifyArgs);
				if (decision == FilterDecision.Deny)
					return;
				if (decision == FilterDecision.Accept)
					break;
			}

			if ((m_requiredParameters & SubscriptionParameters.Sender) == 0) sender = null;
			if ((m_requiredParameters & SubscriptionParameters.Topic) == 0) topicPath = null;
			if ((m_requiredParameters & SubscriptionParameters.Arguments) == 0) args = null;

			if ((m_notificationStyle & NotificationStyle.NotificationStyleMask) == NotificationStyle.Asynchronous)
				ThreadPool.QueueUserWorkItem(delegate { Deliver(sender, timestamp, topicPath, args); });
			else
				Deliver(sender, timestamp, topicPath, args);
		}

		private void Deliver(string sender, DateTime timestamp, string topicPath, IDictionary args)
		{
			ISubscriber subscriber = m_subscriber as ISubscriber;
			if (subscriber != null)
				subscriber.OnNotify(m_endpoint, m_notificationStyle, sender, timestamp, topicPath, args);
			else
				((OnNotifyHandler)m_subscriber)(m_endpoint, m_notificationStyle, sender, timestamp, topicPath, args);
		}

		/// <summary>The parts of a notification the subscriber is given.</summary>
		public SubscriptionParameters RequiredParameters
		{
			get { return m_requiredParameters; }
		}

		/// <summary>The subscription's name.</summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>Who is told, as text.</summary>
		public string Subscriber
		{
			get { return m_subscriber.ToString(); }
		}

		/// <summary>The subscriber's endpoint.</summary>
		public string Endpoint
		{
			get { return m_endpoint; }
		}

		/// <summary>The first filter of the chain; null for none.</summary>
		public IEventFilter FilterChain
		{
			get { return m_filterChain; }
		}

		/// <summary>How long the subscription lasts.</summary>
		public long TimeToLive
		{
			get { return m_timeToLive; }
		}

		/// <summary>Permanent, or Temporary (until the first notification).</summary>
		public SubscriptionStyle SubscriptionStyle
		{
			get { return m_subscriptionStyle; }
		}

		/// <summary>How the subscriber is told.</summary>
		public NotificationStyle NotificationStyle
		{
			get { return m_notificationStyle; }
		}

		/// <summary>The longest a call to the subscriber may take.</summary>
		public int MaxRemotingCallDelay
		{
			get { return m_maxRemotingCallDelay; }
		}

		/// <summary>
		/// Orders subscriptions by topic path, then by name.
		/// </summary>
		public int CompareTo(object obj)
		{
			Subscription other = obj as Subscription;
			if (other == null) return 1;
			int result = string.CompareOrdinal(m_topicPath, other.m_topicPath);
			return result != 0 ? result : string.CompareOrdinal(m_name, other.m_name);
		}
	}
}

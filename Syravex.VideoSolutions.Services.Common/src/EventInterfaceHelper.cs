using System;
using System.Collections.Generic;
using System.Reflection;
using Syravex.VideoSolutions.Services.Common.DynamicEventInterface;
using Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Joins event interfaces to the event service: a provider gets an implementation of an event
	/// interface whose calls are published, and a subscriber has the event interface methods it
	/// implements called for the notifications of their topics.
	/// </summary>
	public static partial class EventInterfaceHelper
	{
		/// <summary>
		/// The time to live of the subscriptions made by Subscribe: 0, they last
		/// until removed.
		/// </summary>
		private const long UnlimitedTimeToLive = 0;

		/// <summary>
		/// Returns an implementation of an event interface whose calls are published to the given
		/// event service.
		/// </summary>
		internal static object ImplementEventInterface(Type eventInterface, IPublisher publisher, string provider)
		{
			EventTopics.CheckEventInterface(eventInterface);
			return new EventInterfaceProxy(eventInterface, publisher, provider).GetTransparentProxy();
		}

		/// <summary>
		/// Subscribes the subscriber's event interface methods with the given subscription manager.
		/// A method marked <see cref="DelayedSubscriptionAttribute"/> is subscribed by topic path,
		/// one marked <see cref="AsynchronousAttribute"/>(true) is told asynchronously, and the
		/// <see cref="ParameterFilterAttribute"/>s on its parameters make its filter chain.
		/// </summary>
		internal static SubscriptionToken Subscribe(object subscriber, ISubscriptionManager manager)
		{
			if (subscriber == null) throw new ArgumentNullException("subscriber");

			Type type = subscriber.GetType();
			EventSubscriber eventSubscriber = new EventSubscriber(subscriber);
			List<Subscription> subscriptions = new List<Subscription>();
			List<SubscriptionToken> tokens = new List<SubscriptionToken>();

			foreach (Type eventInterface in type.GetInterfaces())
			{
				if (!Attribute.IsDefined(eventInterface, typeof(EventInterfaceAttribute)))
					continue;

				InterfaceMapping map = type.GetInterfaceMap(eventInterface);
				for (int i = 0; i < map.InterfaceMethods.Length; i++)
				{
					MethodInfo interfaceMethod = map.InterfaceMethods[i];
					MethodInfo targetMethod = map.TargetMethods[i];
					if (Attribute.IsDefined(targetMethod, typeof(NoSubscriptionAttribute)))
						continue;

					string topicPath = EventTopics.GetTopicPath(interfaceMethod);
					eventSubscriber.Bind(topicPath, interfaceMethod);

					IEventFilter filterChain = CreateFilterChain(interfaceMethod, targetMethod);
					AsynchronousAttribute asynchronous = (AsynchronousAttribute)Attribute.GetCustomAttribute(targetMethod, typeof(AsynchronousAttribute));
					NotificationStyle notificationStyle = asynchronous != null && asynchronous.Asynchronous
						? NotificationStyle.Asynchronous
						: NotificationStyle.Synchronous;
					string name = type.FullName + "." + interfaceMethod.Name;

					if (Attribute.IsDefined(targetMethod, typeof(DelayedSubscriptionAttribute)))
					{
						tokens.Add(manager.CreateDelayedSubscription(topicPath, name, eventSubscriber, null, filterChain,
							UnlimitedTimeToLive, SubscriptionStyle.Permanent, notificationStyle, SubscriptionParameters.All));
					}
					else
					{
						subscriptions.Add(new Subscription(topicPath, name, eventSubscriber, null, filterChain,
							UnlimitedTimeToLive, SubscriptionStyle.Permanent, notificationStyle, SubscriptionParameters.All, 0));
					}
				}
			}

			if (subscriptions.Count > 0)
				tokens.AddRange(manager.CreateSubscription(subscriptions.ToArray()));

			return new SubscriptionToken(tokens.ToArray());
		}

		/// <summary>
		/// Links the filters named by the parameters of the subscriber's method, in parameter
		/// order; null when there are none.
		/// </summary>
		private static IEventFilter CreateFilterChain(MethodInfo interfaceMethod, MethodInfo targetMethod)
		{
			ParameterInfo[] interfaceParameters = interfaceMethod.GetParameters();
			ParameterInfo[] targetParameters = targetMethod.GetParameters();
			IEventFilter first = null;
			IEventFilter last = null;

			for (int i = 0; i < targetParameters.Length; i++)
			{
				string argumentName = EventTopics.GetArgumentName(interfaceParameters[i]);
				foreach (ParameterFilterAttribute attribute in targetParameters[i].GetCustomAttributes(typeof(ParameterFilterAttribute), true))
				{
					IEventFilter filter = attribute.CreateFilter(argumentName);
					filter.ActivateOptions();
					if (last == null)
						first = filter;
					else
						last.Next = filter;
					last = filter;
				}
			}

			return first;
		}

		/// <summary>
		/// Returns the loaded event interface whose GUID is the given one; null when none is.
		/// </summary>
		public static Type TypeFromInterfaceId(Guid interfaceId)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}

				foreach (Type type in types)
				{
					if (type != null && type.IsInterface && type.GUID == interfaceId
						&& Attribute.IsDefined(type, typeof(EventInterfaceAttribute)))
						return type;
				}
			}

			return null;
		}
	}
}

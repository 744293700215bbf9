using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface
{
	/// <summary>
	/// The implementation of an event interface made at run time: each call of one of its methods
	/// is published to the event service as a notification on the method's topic, with the
	/// arguments keyed by topic parameter name.
	/// </summary>
	internal class EventInterfaceProxy : RealProxy
	{
		private readonly IPublisher m_publisher;
		private readonly string m_provider;

		/// <summary>
		/// Creates the implementation of an event interface.
		/// </summary>
		/// <param name="eventInterface">The event interface.</param>
		/// <param name="publisher">The event service notified.</param>
		/// <param name="provider">The provider named as the sender of each notification.</param>
		internal EventInterfaceProxy(Type eventInterface, IPublisher publisher, string provider)
			: base(eventInterface)
		{
			m_publisher = publisher;
			m_provider = provider;
		}

		/// <summary>
		/// Publishes one call; a call of an Object method is answered by this proxy.
		/// </summary>
		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			MethodInfo method = (MethodInfo)call.MethodBase;

			if (method.DeclaringType == typeof(object))
				return new ReturnMessage(method.Invoke(this, call.Args), null, 0, call.LogicalCallContext, call);

			DateTime timestamp = DateTime.UtcNow;
			ListDictionary args = new ListDictionary();
			ParameterInfo[] parameters = method.GetParameters();
			for (int i = 0; i < parameters.Length; i++)
			{
				object value = call.GetArg(i);
				args[EventTopics.GetArgumentName(parameters[i])] = value;
				if (value is DateTime && Attribute.IsDefined(parameters[i], typeof(OverrideTimeStampAttribute)))
					timestamp = (DateTime)value;
			}

			m_publisher.Notify(m_provider, timestamp, EventTopics.GetTopicPath(method), args);
			return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
		}
	}
}

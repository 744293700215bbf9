using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface
{
	/// <summary>
	/// Stands for a subscribing object with the event service: each notification it is given is
	/// turned back into a call of the object's method for the notification's topic, the arguments
	/// taken from the notification by topic parameter name.
	/// </summary>
	internal class EventSubscriber : MarshalByRefObject, ISubscriber
	{
		private readonly object m_target;
		private readonly Dictionary<string, MethodInfo> m_methods = new Dictionary<string, MethodInfo>();
		private readonly string m_id = Guid.NewGuid().ToString();

		/// <summary>
		/// Creates the stand-in of an object.
		/// </summary>
		internal EventSubscriber(object target)
		{
			m_target = target;
		}

		/// <summary>
		/// Makes notifications on a topic call an interface method on the object.
		/// </summary>
		internal void Bind(string topicPath, MethodInfo interfaceMethod)
		{
			m_methods[topicPath] = interfaceMethod;
		}

		/// <summary>
		/// Calls the object's method for the topic; a notification of another topic is ignored.
		/// </summary>
		public void OnNotify(string endpoint, NotificationStyle notifStyle, string sender, DateTime timestamp, string topicPath, IDictionary args)
		{
			MethodInfo method;
			if (topicPath == null || !m_methods.TryGetValue(topicPath, out method))
				return;

			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				string name = EventTopics.GetArgumentName(parameters[i]);
				if (args != null && args.Contains(name))
					values[i] = args[name];
				else if (parameters[i].ParameterType.IsValueType)
					values[i] = Activator.CreateInstance(parameters[i].ParameterType);
			}

			try
			{
				method.Invoke(m_target, values);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// The subscriber lives as long as this process.
		/// </summary>
		public bool IsSubscriberAlive()
		{
			return true;
		}

		/// <summary>
		/// Kept alive for as long as the subscription holds.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// The id of this subscriber.
		/// </summary>
		public override string ToString()
		{
			return m_id;
		}
	}
}

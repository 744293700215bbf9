using System;
using System.Reflection;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface
{
	/// <summary>
	/// How the methods of an event interface map onto topics; the publishing and the subscribing
	/// side both go through here, so they agree on paths and argument names.
	/// </summary>
	internal static class EventTopics
	{
		/// <summary>
		/// The topic path of a method of an event interface: its <see cref="TopicAttribute.Path"/>,
		/// or "/" + the interface's namespace and name, and the method's name, joined by "/".
		/// </summary>
		internal static string GetTopicPath(MethodInfo interfaceMethod)
		{
			TopicAttribute topic = (TopicAttribute)Attribute.GetCustomAttribute(interfaceMethod, typeof(TopicAttribute));
			if (topic != null && !string.IsNullOrEmpty(topic.Path))
				return topic.Path;

			Type type = interfaceMethod.DeclaringType;
			return "/" + type.Namespace.Replace('.', '/') + "/" + type.Name + "/" + interfaceMethod.Name;
		}

		/// <summary>
		/// The key an argument travels under: its <see cref="TopicParamAttribute.Name"/>, or the
		/// parameter's own name.
		/// </summary>
		internal static string GetArgumentName(ParameterInfo parameter)
		{
			TopicParamAttribute param = (TopicParamAttribute)Attribute.GetCustomAttribute(parameter, typeof(TopicParamAttribute));
			return param != null && !string.IsNullOrEmpty(param.Name) ? param.Name : parameter.Name;
		}

		/// <summary>
		/// Throws unless the type is an interface marked with <see cref="EventInterfaceAttribute"/>.
		/// </summary>
		internal static void CheckEventInterface(Type eventInterface)
		{
			if (eventInterface == null)
				throw new ArgumentNullException("eventInterface");
			if (!eventInterface.IsInterface || !Attribute.IsDefined(eventInterface, typeof(EventInterfaceAttribute)))
				throw new ArgumentException(eventInterface.FullName + " is not an event interface.", "eventInterface");
		}
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Names and describes a parameter of a topic. The name is the key the argument travels under
	/// in the notification; a parameter without one travels under its own name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
	public sealed class TopicParamAttribute : Attribute
	{
		/// <summary>
		/// The key of the argument in the notification.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// What the argument holds.
		/// </summary>
		public string Description { get; set; }
	}
}

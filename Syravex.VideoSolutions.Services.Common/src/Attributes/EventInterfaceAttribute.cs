using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Marks an interface whose methods are event topics: a call on an implementation made by
	/// <see cref="EventInterfaceHelper.ImplementEventInterface"/> publishes the call as a
	/// notification, and <see cref="EventInterfaceHelper.Subscribe"/> subscribes the matching
	/// methods of an object that implements the interface.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface, Inherited = false)]
	public sealed class EventInterfaceAttribute : Attribute
	{
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// On a subscriber's method: subscribe by topic path through
	/// <see cref="ISubscriptionManager.CreateDelayedSubscription(string, string, object, string, IEventFilter, long, SubscriptionStyle, NotificationStyle, SubscriptionParameters)"/>,
	/// so the subscription holds even while no provider has registered the topic yet.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class DelayedSubscriptionAttribute : Attribute
	{
	}
}

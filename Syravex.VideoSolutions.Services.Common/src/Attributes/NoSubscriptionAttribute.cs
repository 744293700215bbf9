using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// On a subscriber's method: the method's topic is not subscribed.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class NoSubscriptionAttribute : Attribute
	{
	}
}

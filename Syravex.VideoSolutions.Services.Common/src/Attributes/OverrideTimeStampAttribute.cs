using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Marks the DateTime parameter of a topic whose value is used as the notification's
	/// timestamp in place of the time of the call.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
	public sealed class OverrideTimeStampAttribute : Attribute
	{
	}
}

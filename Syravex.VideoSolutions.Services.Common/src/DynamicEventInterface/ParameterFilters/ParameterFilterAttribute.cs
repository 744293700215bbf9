using System;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters
{
	/// <summary>
	/// On a parameter of a subscriber's method: the filter the subscription puts on that argument.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = true, Inherited = true)]
	public abstract class ParameterFilterAttribute : Attribute
	{
		/// <summary>
		/// Creates the filter on the argument with the given topic parameter name.
		/// </summary>
		public abstract IEventFilter CreateFilter(string argumentName);
	}
}

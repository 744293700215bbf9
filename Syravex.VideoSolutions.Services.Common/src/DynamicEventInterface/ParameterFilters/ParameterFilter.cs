using System;
using Syravex.Logging.Filter;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters
{
	/// <summary>
	/// A filter on one argument of a notification: a notification whose argument does not match,
	/// or that lacks it, is dropped; one that matches is left to the next filter of the chain.
	/// </summary>
	[Serializable]
	public abstract class ParameterFilter : IEventFilter
	{
		private readonly string m_argumentName;
		private ILinkedObject m_next;

		/// <summary>
		/// Creates a filter on the argument with the given topic parameter name.
		/// </summary>
		protected ParameterFilter(string argumentName)
		{
			if (argumentName == null) throw new ArgumentNullException("argumentName");
			m_argumentName = argumentName;
		}

		/// <summary>
		/// The topic parameter name of the argument filtered.
		/// </summary>
		public string ArgumentName
		{
			get { return m_argumentName; }
		}

		/// <summary>
		/// The next filter of the chain.
		/// </summary>
		public ILinkedObject Next
		{
			get { return m_next; }
			set { m_next = value; }
		}

		/// <summary>
		/// Deny when the argument is missing or does not match, Neutral when it matches.
		/// </summary>
		public FilterDecision Decide(ITopic topic, NotifyEventArgs notifyArgs)
		{
			if (notifyArgs.Args == null || !notifyArgs.Args.Contains(m_argumentName))
				return FilterDecision.Deny;
			return Matches(notifyArgs.Args[m_argumentName]) ? FilterDecision.Neutral : FilterDecision.Deny;
		}

		/// <summary>
		/// Whether an argument's value passes the filter.
		/// </summary>
		protected abstract bool Matches(object value);

		/// <summary>
		/// Copies this filter and the rest of its chain.
		/// </summary>
		public object Clone()
		{
			ParameterFilter copy = (ParameterFilter)MemberwiseClone();
			ICloneable next = m_next as ICloneable;
			copy.m_next = next != null ? (ILinkedObject)next.Clone() : m_next;
			return copy;
		}

		/// <summary>
		/// Nothing to apply: the options take effect as they are set.
		/// </summary>
		public virtual void ActivateOptions()
		{
		}
	}
}

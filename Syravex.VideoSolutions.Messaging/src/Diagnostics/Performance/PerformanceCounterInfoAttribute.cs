using System;
using System.Diagnostics;

namespace Syravex.VideoSolutions.Diagnostics.Performance
{
	/// <summary>
	/// Describes the system performance counter behind one property of a performance interface:
	/// its display name, counter type and help text.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public sealed class PerformanceCounterInfoAttribute : Attribute
	{
		private readonly string m_name;
		private PerformanceCounterType m_counterType = PerformanceCounterType.NumberOfItems32;
		private string m_help = string.Empty;

		/// <summary>
		/// The counter takes the name of the property it marks.
		/// </summary>
		public PerformanceCounterInfoAttribute()
		{
		}

		/// <summary>
		/// The counter is shown under the given name.
		/// </summary>
		public PerformanceCounterInfoAttribute(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// The counter's display name, or null when the property's own name is used.
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// The counter's type; a plain count (NumberOfItems32, as CounterCreationData has) unless set.
		/// </summary>
		public PerformanceCounterType CounterType
		{
			get { return m_counterType; }
			set { m_counterType = value; }
		}

		/// <summary>
		/// The counter's help text; empty unless set.
		/// </summary>
		public string Help
		{
			get { return m_help; }
			set { m_help = value; }
		}
	}
}

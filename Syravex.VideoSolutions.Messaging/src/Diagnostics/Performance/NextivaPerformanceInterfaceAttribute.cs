using System;

namespace Syravex.VideoSolutions.Diagnostics.Performance
{
	/// <summary>
	/// Marks an interface whose properties are the counters of one system performance counter
	/// category, and names that category.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
	public sealed class NextivaPerformanceInterfaceAttribute : Attribute
	{
		private readonly string m_categoryName;

		/// <summary>
		/// Names the counter category the interface's counters belong to.
		/// </summary>
		public NextivaPerformanceInterfaceAttribute(string categoryName)
		{
			m_categoryName = categoryName;
		}

		/// <summary>
		/// The counter category's name.
		/// </summary>
		public string CategoryName
		{
			get { return m_categoryName; }
		}
	}
}

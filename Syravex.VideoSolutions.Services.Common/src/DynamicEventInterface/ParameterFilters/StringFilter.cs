using System;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters
{
	/// <summary>
	/// Compares an argument's text with a value: equal to it (<see cref="StringOp.Match"/>),
	/// starting with it, ending with it or containing it; ignoring case unless
	/// <see cref="StringOp.CaseSensitive"/> is or-ed into the operation.
	/// </summary>
	[Serializable]
	public class StringFilter : ParameterFilter
	{
		private readonly StringOp m_op;
		private readonly string m_value;

		/// <summary>
		/// Creates the filter.
		/// </summary>
		/// <param name="argumentName">The topic parameter name of the argument filtered.</param>
		/// <param name="op">The comparison, with <see cref="StringOp.CaseSensitive"/> or-ed in to respect case.</param>
		/// <param name="value">The text compared with.</param>
		public StringFilter(string argumentName, StringOp op, string value)
			: base(argumentName)
		{
			if (value == null) throw new ArgumentNullException("value");
			m_op = op;
			m_value = value;
		}

		/// <summary>
		/// Whether the argument's text passes the comparison; a null argument never does.
		/// </summary>
		protected override bool Matches(object value)
		{
			if (value == null)
				return false;

			string text = value.ToString();
			StringComparison comparison = (m_op & StringOp.CaseMask) != 0
				? StringComparison.Ordinal
				: StringComparison.OrdinalIgnoreCase;

			switch (m_op & StringOp.StringOpMask)
			{
				case StringOp.Match:
					return string.Equals(text, m_value, comparison);
				case StringOp.StartsWith:
					return text.StartsWith(m_value, comparison);
				case StringOp.EndsWith:
					return text.EndsWith(m_value, comparison);
				case StringOp.Contains:
					return text.IndexOf(m_value, comparison) >= 0;
				default:
					return false;
			}
		}
	}
}

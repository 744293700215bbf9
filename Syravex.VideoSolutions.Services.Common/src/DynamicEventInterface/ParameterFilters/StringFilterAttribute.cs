namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters
{
	/// <summary>
	/// On a parameter of a subscriber's method: only notifications whose argument passes a
	/// <see cref="StringFilter"/> reach the method.
	/// </summary>
	public sealed class StringFilterAttribute : ParameterFilterAttribute
	{
		private readonly StringOp m_op;
		private readonly string m_value;

		/// <summary>
		/// Creates the attribute.
		/// </summary>
		/// <param name="op">The comparison, with <see cref="StringOp.CaseSensitive"/> or-ed in to respect case.</param>
		/// <param name="value">The text compared with.</param>
		public StringFilterAttribute(StringOp op, string value)
		{
			m_op = op;
			m_value = value;
		}

		/// <summary>
		/// Creates the <see cref="StringFilter"/> on the argument.
		/// </summary>
		public override IEventFilter CreateFilter(string argumentName)
		{
			return new StringFilter(argumentName, m_op, m_value);
		}
	}
}

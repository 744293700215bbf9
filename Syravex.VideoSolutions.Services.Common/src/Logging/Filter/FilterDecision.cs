namespace Syravex.Logging.Filter
{
	/// <summary>
	/// The answer of one filter in a chain: Deny drops the item, Accept takes it without asking
	/// the filters after it, Neutral leaves the decision to the next filter (and the item is taken
	/// when the chain ends undecided).
	/// </summary>
	public enum FilterDecision
	{
		/// <summary>The item is dropped.</summary>
		Deny = -1,

		/// <summary>The next filter decides.</summary>
		Neutral = 0,

		/// <summary>The item is taken at once.</summary>
		Accept = 1,
	}
}

namespace Syravex.VideoSolutions.Reflection
{
	/// <summary>
	/// Validation type.
	/// </summary>
	public enum ValidationDecision
	{
		/// <summary>
		/// Validation succeed.
		/// </summary>
		Valid,
		/// <summary>
		/// Validation fail.
		/// </summary>
		Invalid,
		/// <summary>
		/// The validation returns nothing (void function).
		/// </summary>
		Neutral,
		/// <summary>
		/// The custom behavior wants to validate the override function.
		/// </summary>
		SkipImplementation
	}
}

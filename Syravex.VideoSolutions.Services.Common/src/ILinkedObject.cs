namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// An object that links to the next one of a chain, as event filters do.
	/// </summary>
	public interface ILinkedObject
	{
		/// <summary>
		/// The next object of the chain; null at its end.
		/// </summary>
		ILinkedObject Next { get; set; }
	}
}

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface
{
	/// <summary>
	/// Converts custom value provider string (in XML config file) to relocatable provider
	/// e.g. if custom value provider string is: "Syravex.VideoSolutions.Services.Common.DynamicEventInterface"
	///      and the new code base is installed on another machine on different install directory
	///      such an implementation of this method will be really handy.
	/// </summary>
	public interface ICustomEventProviderConverter {
		/// <summary>
		/// Returns the provider string to use in place of the one read from configuration.
		/// </summary>
		string Convert(string customProvider);
	}
}

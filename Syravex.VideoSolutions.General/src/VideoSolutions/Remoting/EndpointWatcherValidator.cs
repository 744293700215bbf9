namespace Syravex.VideoSolutions.Remoting
{
	/// <summary>
	/// Method used to validate a remote object.
	/// </summary>
	/// <returns>True to continue ping, otherwise false</returns>
	public delegate bool EndpointWatcherValidator();
}

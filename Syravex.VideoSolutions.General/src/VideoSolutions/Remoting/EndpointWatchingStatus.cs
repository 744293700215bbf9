namespace Syravex.VideoSolutions.Remoting
{
	/// <summary>
	/// What an endpoint watcher found on its last ping of the remote object.
	/// </summary>
	public enum EndpointWatchingStatus
	{
		/// <summary>The remote object answers.</summary>
		Connected,
		/// <summary>The remote object does not answer.</summary>
		Disconnected,
	}
}

namespace Syravex.VideoSolutions.Remoting
{
	/// <summary>
	/// Represent the callback triggered when the status of the EndpointWatcher status 
	/// change. This callback is used when a class have more than one EndpointWatcher
	/// and need to differenciate on witch remote object the status has changed.
	/// </summary>
	/// <param name="status">New status</param>
	/// <param name="context">Context associated to the EndpointWatcher if exist. Could be the remote object.</param>
	public delegate void EndpointWatcherStatusCallback(EndpointWatchingStatus status, object context);
}

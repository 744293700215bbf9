using System;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface
{
	/// <summary>
	/// Identifies an endpoint registered to poll for its notifications.
	/// </summary>
	[Serializable]
	public class PollingEndpointToken
	{
	}
}

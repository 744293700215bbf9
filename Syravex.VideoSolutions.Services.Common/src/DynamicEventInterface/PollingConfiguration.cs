using System;

namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface
{
	/// <summary>
	/// The settings a polling endpoint is registered and polled with.
	/// </summary>
	[Serializable]
	public class PollingConfiguration
	{
	}
}

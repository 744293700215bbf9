using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// One notification delivered in a batch to a subscriber.
	/// </summary>
	[Serializable]
	public class ClientNotificationInfo
	{
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// One notification of a topic, as published in a batch or queued for a polling endpoint.
	/// </summary>
	[Serializable]
	public class Notification
	{
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// A provider registered as publishing a topic.
	/// </summary>
	[Serializable]
	public class EventProvider
	{
	}
}

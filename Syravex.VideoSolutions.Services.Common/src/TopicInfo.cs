using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Describes a final topic added to the topic space.
	/// </summary>
	[Serializable]
	public class TopicInfo
	{
	}
}

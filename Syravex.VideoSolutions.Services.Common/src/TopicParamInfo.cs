using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Describes one parameter of a topic.
	/// </summary>
	[Serializable]
	public class TopicParamInfo
	{
	}
}

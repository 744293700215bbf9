using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// One final topic to add to the topic space, with where it goes.
	/// </summary>
	[Serializable]
	public class FinalTopicInfo
	{
	}
}

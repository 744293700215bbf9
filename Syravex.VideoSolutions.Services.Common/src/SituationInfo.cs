using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// A situation of an Intelliflow scenario: the events that together make it happen.
	/// </summary>
	[Serializable]
	public class SituationInfo
	{
	}
}

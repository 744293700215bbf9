using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// An Intelliflow scenario: the situations it watches for and the response it triggers.
	/// </summary>
	[Serializable]
	public class ScenarioInfo
	{
	}
}

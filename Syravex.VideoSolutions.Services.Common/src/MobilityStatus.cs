using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// The current state of a mobility agent and the ownerships it holds.
	/// </summary>
	[Serializable]
	public class MobilityStatus
	{
	}
}

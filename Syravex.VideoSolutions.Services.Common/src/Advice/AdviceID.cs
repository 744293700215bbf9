using System;

namespace Syravex.VideoSolutions.Services.Common.Advice
{
	/// <summary>
	/// Identifies an advice to its recipients.
	/// </summary>
	[Serializable]
	public class AdviceID
	{
	}
}

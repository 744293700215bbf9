using System;

namespace Syravex.VideoSolutions.Services.Common.Advice
{
	/// <summary>
	/// Identifies an advice to its originator.
	/// </summary>
	[Serializable]
	public class AdviceToken
	{
	}
}

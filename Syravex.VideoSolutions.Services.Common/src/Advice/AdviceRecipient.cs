using System;

namespace Syravex.VideoSolutions.Services.Common.Advice
{
	/// <summary>
	/// A recipient of an advice.
	/// </summary>
	[Serializable]
	public class AdviceRecipient
	{
	}
}

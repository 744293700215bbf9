using System;

namespace Syravex.VideoSolutions.Services.Common.Advice
{
	/// <summary>
	/// An advice sent to recipients of type TRecipient, whose acknowledgement or timeout is handed
	/// to an <see cref="AdviceDelegate{TRecipient}"/>.
	/// </summary>
	[Serializable]
	public class Advice<TRecipient>
		where TRecipient : IComparable
	{
	}
}

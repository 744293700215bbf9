using System;

namespace Syravex.VideoSolutions.Services.Common.Advice
{
	/// <summary>
	/// Handler for advice timeout or delivery confirmation
	/// </summary>
#if !SILVERLIGHT
	[Serializable]
#endif
	public delegate void AdviceDelegate<TRecipient>(Advice<TRecipient> _advice)
		where TRecipient : IComparable;

#if (!SILVERLIGHT)
	/// <summary>
	/// Handler for advice timeout or delivery confirmation
	/// </summary>
	[Serializable]
	public delegate void AdviceDelegate<TPayload, TRecipient>(Advice<TRecipient> _advice, TPayload _payload)
		where TRecipient : IComparable;
#endif
}

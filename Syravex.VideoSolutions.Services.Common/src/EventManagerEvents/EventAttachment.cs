using System;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
	/// <summary>
	/// An attachment (such as an image) carried by an event.
	/// </summary>
	[Serializable]
	public class EventAttachment
	{
	}
}

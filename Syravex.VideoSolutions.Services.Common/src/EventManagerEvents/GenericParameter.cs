using System;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
	/// <summary>
	/// An advanced parameter carried by a custom or injected event.
	/// </summary>
	[Serializable]
	public class GenericParameter
	{
	}
}

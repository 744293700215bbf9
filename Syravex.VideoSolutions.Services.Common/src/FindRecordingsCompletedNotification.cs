using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Reports the end of a search for recordings on an edge storage.
	/// </summary>
	[Serializable]
	public class FindRecordingsCompletedNotification
	{
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Reports the end of the retrieval of a recording from an edge storage.
	/// </summary>
	[Serializable]
	public class RetrieveRecordingCompletedNotification
	{
	}
}

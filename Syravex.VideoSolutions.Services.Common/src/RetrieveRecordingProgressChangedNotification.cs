using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Reports the progress of a recording being retrieved from an edge storage.
	/// </summary>
	[Serializable]
	public class RetrieveRecordingProgressChangedNotification
	{
	}
}

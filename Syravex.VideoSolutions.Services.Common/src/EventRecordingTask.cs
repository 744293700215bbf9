using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// A recording a recorder adapter runs on request (of a user or the SDK).
	/// </summary>
	[Serializable]
	public class EventRecordingTask
	{
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
	/// <summary>
	/// Further details an analytics engine attaches to an alert.
	/// </summary>
	[Serializable]
	public class AnalyticsAdditionalInfo
	{
	}
}

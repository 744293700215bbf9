using System;

namespace Syravex.VideoSolutions.Services.Common.EventManagerEvents
{
	/// <summary>
	/// The kind of problem an analytics health alert reports.
	/// </summary>
	[Serializable]
	public class ProblemTypeInfo
	{
	}
}

using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// A method a workflow can call in response to a situation.
	/// </summary>
	[Serializable]
	public class WorkflowableMethodInfo
	{
	}
}

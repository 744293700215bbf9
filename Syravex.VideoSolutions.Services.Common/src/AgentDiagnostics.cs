using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Diagnostics an agent returns on itself.
	/// </summary>
	[Serializable]
	public class AgentDiagnostics
	{
	}
}

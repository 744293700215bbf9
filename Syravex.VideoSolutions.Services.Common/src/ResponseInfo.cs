using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// The response of an Intelliflow scenario: the commands run when its situations happen.
	/// </summary>
	[Serializable]
	public class ResponseInfo
	{
	}
}

/*
 * Situation state: disabled (0), enabled (1) or failed (2).
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum SituationState
	{

		Disabled = 0,


		Enabled = 1,

		Failed = 2,
	}
}

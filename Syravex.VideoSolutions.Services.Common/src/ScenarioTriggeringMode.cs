/*
 * How a scenario triggers: always, pulse or activity. Always is zero.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum ScenarioTriggeringMode
	{

		Always,

		Pulse,

		Activity,
	}
}

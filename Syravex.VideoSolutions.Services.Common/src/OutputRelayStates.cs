/*
 * Output relay state. UNKNOWN is zero, so default values read unknown.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum OutputRelayStates
	{
		UNKNOWN = 0,

		OFF = 1,

		ON = 2,
	}
}

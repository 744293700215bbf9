namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Values are fixed explicitly, so they stay stable when stored or sent.
	/// </summary>
	public enum ScenarioType {

		Simple	= 0, // One command for a one event

		Complex	= 1, // All event/command trigger pairs should happen at the same time

		Activity= 2, // All event/command trigger pairs form queue

    }
}
